/// <summary>
/// Six building kinds; Garage is 0 and is therefore the default value.
/// </summary>
public enum Buildings
{
    Garage,
    Paint,
    Dyno,
    Aero,
    Office,
    Shop
}
