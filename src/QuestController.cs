using UnityEngine;

/// <summary>
/// The quest the player is on. The save keeps no quest, so it is worked out from the game's state
/// at load: none yet while the first game's tutorial runs, then the garage to level 20, then a
/// drive. A quest done pays its reward when the player claims it.
/// </summary>
public class QuestController : MonoBehaviour {
    /// <summary>
    /// NoQuest is 0, the value of any unset Quests field: every quest is claimed.
    /// </summary>
    public enum Quests {
        NoQuest,
        FirstLogin,
        UpgradeGarage,
        DriveCar
    }

    public Quests currentQuest { get; private set; } = Quests.FirstLogin;
    public bool completed { get; private set; }
    private int drivesAtStart;

    private static QuestController _instance;
    public static QuestController Instance {
        get {
            if (!_instance) {
                _instance = FindObjectOfType<QuestController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Five minutes of research per second and 300 taps' worth.
    /// </summary>
    public double Reward => MoneyController.Instance.rpps * 300 + MoneyController.Instance.rppt * 300;

    void Awake() {
        Building.OnBuildingLevelChanged += building => {
            if (building == Buildings.Garage)
                UpdateQuest();
        };
    }

    public void ActivateQuest() {
        currentQuest = TutorialController.Instance.showTutorial ? Quests.FirstLogin
            : StateController.Instance.Garage.Level < 20 ? Quests.UpgradeGarage : Quests.DriveCar;
        completed = false;
        drivesAtStart = GameController.Instance.noOfDrives;
        QuestUIController.Instance.ActivateQuest(true);
    }

    /// <summary>
    /// Checks the current quest: after the first tutorial the first quest begins.
    /// </summary>
    public void UpdateQuest() {
        if (currentQuest == Quests.FirstLogin && !TutorialController.Instance.showTutorial)
            ActivateQuest();
        else if (currentQuest == Quests.UpgradeGarage && StateController.Instance.Garage.Level >= 20
            || currentQuest == Quests.DriveCar && GameController.Instance.noOfDrives > drivesAtStart) {
            completed = true;
            QuestUIController.Instance.ActivateQuest(true);
        }
    }

    /// <summary>
    /// Pays a completed quest's reward in research points and moves on to the next quest.
    /// </summary>
    public void ClaimQuestReward() {
        if (!completed)
            return;
        MoneyController.Instance.researchPoints += Reward;
        UIController.Instance.FlashResearchPointsText();
        currentQuest = currentQuest == Quests.UpgradeGarage ? Quests.DriveCar : Quests.NoQuest;
        completed = false;
        drivesAtStart = GameController.Instance.noOfDrives;
        QuestUIController.Instance.ActivateQuest(true);
    }
}
