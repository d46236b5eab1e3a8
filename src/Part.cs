using System;
using System.Linq;

/// <summary>
/// A car part bought level by level in research points; each level adds research per second.
/// </summary>
public class Part {
    public Parts Type { get; set; }
    public string ResourcesName { get; set; }
    public double BaseCost { get; set; }
    public double BaseRPPS { get; set; }
    public int Level { get; set; }

    private int[] thresholds = new int[0];

    /// <summary>
    /// 1 plus a tenth per model change reached over all parts; never 0, as it divides.
    /// </summary>
    public static float totalSpeedBonus = 1f;

    public delegate void OnPartLevelChangedEvent(Parts part);

    public static event OnPartLevelChangedEvent OnPartLevelChanged;

    /// <summary>
    /// The threshold levels as the help text shows them, e.g. "10, 50, 100, 200, 350".
    /// </summary>
    public string Thresholds => string.Join(", ", thresholds);

    /// <summary>
    /// The part's hired staff (each BonusToGet), the wind tunnel and the reset bonus, multiplied.
    /// </summary>
    private double Multiplier
     => StateController.Instance.AllPeople.Where(p => p.bought && p.PartToUpgrade == Type).Aggregate(1d, (m, p) => m * p.BonusToGet)
        * StateController.Instance.WindTunnel.multiplier * GameController.Instance.resetBonus;

    /// <summary>
    /// Sums every bought level's research, level i earning BaseRPPS * 1.03^i rounded, as sponsors
    /// sum their money, then times Multiplier, so a hire with BonusToGet 2 doubles it exactly.
    /// </summary>
    public double CurrentRPPS {
        get {
            double rpps = 0;
            for (int i = 0; i < Level; i++)
                rpps += Math.Round(BaseRPPS * Math.Pow(1.03f, i));
            return rpps * Multiplier;
        }
    }

    /// <summary>
    /// What the next level adds to CurrentRPPS.
    /// </summary>
    public double NextRPPS => Math.Round(BaseRPPS * Math.Pow(1.03f, Level)) * Multiplier;

    /// <summary>
    /// Each level raises the price by 25%, as for sponsors.
    /// </summary>
    public double CurrentCost
     => Math.Round(BaseCost * GameController.Instance.YearMultiplier * Math.Pow(1.25f, Level));

    /// <summary>
    /// Not while a part's model change is under way.
    /// </summary>
    public bool CanBeBought
     => MoneyController.Instance.researchPoints >= CurrentCost && !CarModelController.Instance.changingPart;

    public void Buy() {
        if (CanBeBought) {
            MoneyController.Instance.researchPoints -= CurrentCost;
            Level++;
            if (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.BuyPart)
                TutorialController.Instance.stepDone = true;
            RecalculateTotalSpeedBonus();
            MoneyController.Instance.RecalculateRPPS();
            UIController.Instance.UpdateParts();
            CarModelController.Instance.ChangeModel(this);
            OnPartLevelChanged?.Invoke(Type);
            if (Level == 1 || (Level % 10 == 0) && Level <= 100)
                PluginsController.Instance.LogProgress("BOUGHT_PART_" + Type + "_LEVEL_" + Level);
        }
    }

    public void SetThresholds(int[] levels) {
        thresholds = levels;
    }

    public bool IsThreshold() => thresholds.Contains(Level);

    /// <summary>
    /// 1 plus the thresholds reached: the model shown, 1 to 6.
    /// </summary>
    public int GetModelNumber() => 1 + thresholds.Count(t => Level >= t);

    public static void RecalculateTotalSpeedBonus() {
        totalSpeedBonus = 1f + StateController.Instance.AllCarParts.Sum(p => p.GetModelNumber() - 1) / 10f;
    }
}
