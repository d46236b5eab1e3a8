/// <summary>
/// Nineteen car part kinds; FrontTires is 0, and inserting a new member renumbers every part after
/// it.
/// </summary>
public enum Parts
{
    FrontTires,
    FrontSuspension,
    Steering,
    Exhaust,
    RearSuspension,
    Electronics,
    RearTires,
    Cooling,
    Chasis,
    FrontWing,
    Fluids,
    Brakes,
    Gearbox,
    RearWing,
    ERS,
    Aerodynamics,
    Engine,
    Turbo,
    Diffuser
}
