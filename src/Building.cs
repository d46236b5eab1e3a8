using System;
using System.Linq;

/// <summary>
/// A building bought level by level, in research points or money as CostInRP says. Its model
/// changes at the threshold levels.
/// </summary>
public class Building {
    public Buildings Type { get; set; }
    public string ResourcesName { get; set; }
    public double BaseCost { get; set; }
    public bool CostInRP { get; set; }

    protected int _level;
    private int[] thresholds = new int[0];

    public delegate void OnBuildingLevelChangedEvent(Buildings building);

    public static event OnBuildingLevelChangedEvent OnBuildingLevelChanged;

    /// <summary>
    /// Once the save has loaded, a new level swaps the model at a threshold and raises
    /// OnBuildingLevelChanged. During load the levels are set one by one while the other
    /// buildings and parts do not exist yet, so nothing is raised then.
    /// </summary>
    public int Level {
        get => _level;
        set {
            _level = value;
            if (SaveController.Instance.loadedEverything) {
                BuildingModelController.Instance.ChangeModel(this);
                OnBuildingLevelChanged?.Invoke(Type);
            }
        }
    }

    /// <summary>
    /// Each level raises the price by 25%, as for sponsors.
    /// </summary>
    public virtual double CurrentCost
     => Math.Round(BaseCost * GameController.Instance.YearMultiplier * Math.Pow(1.25f, _level));

    public virtual bool CanBeBought
     => (CostInRP ? MoneyController.Instance.researchPoints : MoneyController.Instance.money) >= CurrentCost;

    public virtual void Buy() {
        if (CanBeBought) {
            if (CostInRP)
                MoneyController.Instance.researchPoints -= CurrentCost;
            else
                MoneyController.Instance.money -= CurrentCost;

            // Paid before the level rises, as the cost depends on the level. MoneyController
            // recomputes the rates on OnBuildingLevelChanged.
            Level++;
            if (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.UpgradedGarage && Type == Buildings.Office)
                TutorialController.Instance.stepDone = true;
            UIController.Instance.UpdateParts();
            if (Level == 1 || (Level % 10 == 0) && Level <= 100)
                PluginsController.Instance.LogProgress("BOUGHT_" + Type.ToString().ToUpper() + "_LEVEL_" + Level);
        }
    }

    public void SetThresholds(int[] levels) {
        thresholds = levels;
    }

    public bool IsThreshold() => thresholds.Contains(_level);

    /// <summary>
    /// 1 plus the thresholds reached: the model BuildingModelController shows.
    /// </summary>
    public int GetModelNumber() => 1 + thresholds.Count(t => _level >= t);
}
