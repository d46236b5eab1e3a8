/// <summary>
/// HOURS_6 is 0 and DAYS_14 is 4, in declaration order.
/// </summary>
public enum TimeTravel
{
    HOURS_6,
    DAYS_1,
    DAYS_3,
    DAYS_7,
    DAYS_14
}
