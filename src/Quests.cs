/// <summary>
/// NoQuest is 0, the value of any unset Quests field.
/// </summary>
public enum Quests
{
    NoQuest,
    UpgradeGarage,
    DriveCar
}
