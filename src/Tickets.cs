/// <summary>
/// small is 0, medium is 1, big is 2.
/// </summary>
public enum Tickets
{
    small,
    medium,
    big 
}
