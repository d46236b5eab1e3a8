using System;

/// <summary>
/// A staff member hired once, in research points, when the part it serves has reached
/// LvlThreshold; once hired, that part's research per second is multiplied by BonusToGet.
/// </summary>
public class Person {
    public int ID { get; set; }
    public double BaseCost { get; set; }
    public Parts PartToUpgrade { get; set; }
    public float BonusToGet { get; set; }
    public int LvlThreshold { get; set; }
    public bool bought { get; set; }

    public double CurrentCost => Math.Round(BaseCost * GameController.Instance.YearMultiplier);

    public bool CanBeBought
     => !bought && StateController.Instance.AllCarParts[(int)PartToUpgrade].Level >= LvlThreshold
        && MoneyController.Instance.researchPoints >= CurrentCost;

    public void Buy() {
        if (CanBeBought) {
            MoneyController.Instance.researchPoints -= CurrentCost;
            bought = true;
            MoneyController.Instance.RecalculateRPPS();
            UIController.Instance.UpdateParts();
        }
    }
}
