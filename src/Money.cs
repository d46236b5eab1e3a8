/// <summary>
/// Five money tiers, from small (0) to extreme (4).
/// </summary>
public enum Money
{
    small,
    medium,
    big,
    veryBig,
    extreme
}
