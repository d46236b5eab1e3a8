/// <summary>
/// Four motion phases; Accelerate is 0 and Stop is 3, following declaration order.
/// </summary>
public enum AccelerationState
{
    Accelerate,
    ConstantSpeed,
    Decelerate,
    Stop
}
