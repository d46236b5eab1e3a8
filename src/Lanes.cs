/// <summary>
/// Four lanes named by side and position; TopRight is 0.
/// </summary>
public enum Lanes
{
    TopRight,
    BottomRight,
    TopLeft,
    BottomLeft
}
