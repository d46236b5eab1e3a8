using System;

public class GarageBuilding : Building {
    public double BaseRPPT { get; set; }

    /// <summary>
    /// Research points per tap, as of the last RecalculateCurrencyEarnings.
    /// </summary>
    public double CurrentRPPT { get; private set; }

    /// <summary>
    /// Each level adds BaseRPPT to a tap, e.g. 5 at level 0 and 15 at level 2, times the reset
    /// bonus.
    /// </summary>
    public void RecalculateCurrencyEarnings() {
        CurrentRPPT = Math.Round(BaseRPPT * (Level + 1) * GameController.Instance.resetBonus);
    }
}
