/// <summary>
/// Two achievement kinds, with Click as 0 and Score as 1.
/// </summary>
public enum AchievementType
{
    Click,
    Score
}
