/// <summary>
/// Four scrollable panel kinds; Car is 0 and is therefore the default value.
/// </summary>
public enum ScrollablePanels
{
    Car,
    Hire,
    Sponsors,
    Shop
}
