/*
 * A building whose multiplier is 1.02 to the power of its level, with cost rising 20% per level
 * times the year multiplier. Buying pays in RP or money, refreshes the parts UI and RP per second,
 * and logs level 1 and each tenth level up to 100.
 */
using System;

public class WindTunnelBonusBuilding : Building {
    public double multiplier => Math.Pow(1.02f, Level);

    public override double CurrentCost
     => BaseCost * GameController.Instance.YearMultiplier * System.Math.Pow(1.2f, _level);

    public double NextMultiplier => 1.02f - 1;

    public override void Buy() {
        if (CanBeBought) {
            if (CostInRP)
                MoneyController.Instance.researchPoints -= CurrentCost;
            else
                MoneyController.Instance.money -= CurrentCost;

            Level++;
            UIController.Instance.UpdateParts();
            MoneyController.Instance.RecalculateRPPS();
            if (Level == 1 || (Level % 10 == 0) && Level <= 100)
                PluginsController.Instance.LogProgress("BOUGHT_WIND_TUNNEL_LEVEL_" + Level);
        }
    }

}
