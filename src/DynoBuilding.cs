using System;

public class DynoBuilding : Building {
    /// <summary>
    /// Multiplies sponsor income; each level compounds a 2% bonus, as the wind tunnel does.
    /// </summary>
    public double Multiplier => Math.Pow(1.02f, Level);
}
