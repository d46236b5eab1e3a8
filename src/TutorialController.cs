using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Leads a new game through its first minutes, one TutorialSteps step at a time. Each step shows its
/// text in the tutorial panel; a step that explains moves on when the panel's button is pressed, a
/// step that asks for an action when the game sets stepDone. The gates tell the other controllers
/// what the player may do at this step; once the tutorial is over they allow everything.
/// </summary>
public class TutorialController : MonoBehaviour
{
    public GameObject tutorialPanel;
    public Text titleText;
    public Text bodyText;
    public Button nextButton;

    public delegate void OnNewStepEvent();
    /// <summary>
    /// Raised when the tutorial moves on to a step played outside the buildings: ClickHandle then
    /// closes the building the player is in and raises the camera.
    /// </summary>
    public event OnNewStepEvent OnNewStep;

    public bool showTutorial;
    public TutorialSteps currentStep;
    /// <summary>
    /// Set by SaveController after currentStep: the step came from a save, so the pick-up text comes
    /// first. A save keeps the camera up and no drive running, so a step inside a building resumes
    /// at the tap that enters it, and a step of the drive at the drive's offer.
    /// </summary>
    public bool fromSave
    {
        get { return _fromSave; }
        set
        {
            _fromSave = value;
            if (value && InBuilding(currentStep))
                currentStep = currentStep < TutorialSteps.ClosePartPanel ? TutorialSteps.ClickGarage
                    : currentStep < TutorialSteps.ExitedOffice ? TutorialSteps.ClickOffice
                    : currentStep == TutorialSteps.AeroDescription ? TutorialSteps.ClickAero : TutorialSteps.ClickShop;
            else if (value && currentStep >= TutorialSteps.ClickedDrive && currentStep <= TutorialSteps.Drive)
                currentStep = TutorialSteps.OfferedDrive;
        }
    }
    private bool _fromSave;
    public bool driveSucceeded;
    // The step's panel is held back until the camera is up again.
    public bool waitingForCameraUp;
    public bool garageRewardUsed;
    public bool officeRewardUsed;
    public bool twoCarsRewardUsed;

    private static TutorialController _instance;
    public static TutorialController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<TutorialController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Set true by the code where the player did what the step asks; moves on exactly one step.
    /// </summary>
    public bool stepDone
    {
        set
        {
            if (value)
                NextStep();
        }
    }

    public bool canClickUI => !showTutorial || InBuilding(currentStep) || currentStep >= TutorialSteps.UpgradeGarage;
    // Inside a building the camera stays put until the tutorial itself raises it.
    public bool canMoveCamera => !showTutorial || waitingForCameraUp || !InBuilding(currentStep);
    public bool canShowAd => !showTutorial;
    public bool canDrive => !showTutorial || currentStep >= TutorialSteps.OfferedDrive;

    private void Start()
    {
        nextButton.onClick.AddListener(NextStep);
        CameraMoveController.Instance.OnCameraUp += OnCameraUp;
    }

    private void OnCameraUp()
    {
        waitingForCameraUp = false;
    }

    /// <summary>
    /// The steps between the tap on a building and the step that leaves it.
    /// </summary>
    private static bool InBuilding(TutorialSteps s)
    {
        return s >= TutorialSteps.OpenPartPanel && s < TutorialSteps.ClosePartPanel
            || s >= TutorialSteps.OfficeDescription && s < TutorialSteps.ExitedOffice
            || s == TutorialSteps.AeroDescription || s == TutorialSteps.ShopDescription;
    }

    /// <summary>
    /// The steps that ask for an action and wait for stepDone; the others explain.
    /// </summary>
    private static bool AsksForAction(TutorialSteps s)
    {
        return s is TutorialSteps.ClickGarage or TutorialSteps.ClickCar or TutorialSteps.ClickTill450 or TutorialSteps.BuyPart
            or TutorialSteps.ClickGarageButton or TutorialSteps.ClickOffice or TutorialSteps.ClickSponsors or TutorialSteps.ClickHire
            or TutorialSteps.ClickAero or TutorialSteps.ClickShop or TutorialSteps.UpgradeGarage or TutorialSteps.UpgradedGarage
            or TutorialSteps.OfferedDrive or TutorialSteps.Drive;
    }

    private void NextStep()
    {
        currentStep++;
        // A step that explains before a step with no text of its own (a tap, the race) asks for
        // that step's action in its text, so it is passed straight on to it.
        if (!AsksForAction(currentStep) && currentStep + 1 < TutorialSteps.End && OwnText(currentStep + 1) == null)
            currentStep++;
        fromSave = false;
        if (currentStep == TutorialSteps.End)
            showTutorial = false;
        if (!InBuilding(currentStep))
        {
            waitingForCameraUp = CameraMoveController.Instance.IsCameraDown;
            if (OnNewStep != null)
                OnNewStep();
        }
        ShowPanel();
    }

    private void Update()
    {
        if (showTutorial)
        {
            GiveRewards();
            TutorialSteps s = currentStep;
            GameState state = GameController.Instance.gameState;
            // The steps whose action shows in the game's state: enough research points for the
            // first part, the second car, the car at the track (its countdown waits for the step
            // Drive) and the race's end (EndDriving then reads DriveEnded).
            if (s == TutorialSteps.ClickTill450 && MoneyController.Instance.researchPoints >= StateController.Instance.FTires.CurrentCost
             || s == TutorialSteps.UpgradeGarage && StateController.Instance.HaveTwoCars
             || s == TutorialSteps.OfferedDrive && state == GameState.CountdownToRace
             || s == TutorialSteps.Drive && state == GameState.DriveFromRace)
                stepDone = true;
        }

        ShowPanel();
    }

    private void ShowPanel()
    {
        // The drive's result is shown once the car is back, when EndDriving has set driveSucceeded.
        bool show = showTutorial && !waitingForCameraUp
            && (currentStep != TutorialSteps.DriveEnded || GameController.Instance.gameState == GameState.None);
        tutorialPanel.SetActive(show);
        if (show)
        {
            titleText.text = LanguageController.Instance.TUTORIAL_TITLE;
            bodyText.text = (fromSave ? LanguageController.Instance.TUTORIAL_LETS_PICK_UP + "\n" : "") + StepText(currentStep);
            nextButton.gameObject.SetActive(!AsksForAction(currentStep));
        }
    }

    /// <summary>
    /// The one-off rewards: at the steps that ask for the garage's upgrade, the second car (the
    /// garage's second model, each level on the way) and the office's upgrade, a balance short of
    /// the cost is raised to it, once.
    /// </summary>
    private void GiveRewards()
    {
        Building garage = StateController.Instance.Garage;
        if (currentStep == TutorialSteps.UpgradeGarage)
        {
            if (StateController.Instance.HaveTwoCars)
                twoCarsRewardUsed = true;
            else if (garage.Level == 0 && !garageRewardUsed)
                garageRewardUsed = TopUp(garage);
            else if (garage.Level > 0 && !twoCarsRewardUsed)
                TopUp(garage);
        }
        if (currentStep == TutorialSteps.UpgradedGarage && !officeRewardUsed)
            officeRewardUsed = TopUp(StateController.Instance.Office);
    }

    private static bool TopUp(Building building)
    {
        if (building.CanBeBought)
            return false;
        if (building.CostInRP)
            MoneyController.Instance.researchPoints = building.CurrentCost;
        else
            MoneyController.Instance.money = building.CurrentCost;
        return true;
    }

    /// <summary>
    /// A step with no text of its own shows the text of the step before it, which asked for it.
    /// </summary>
    private string StepText(TutorialSteps s)
    {
        return OwnText(s) ?? OwnText(s - 1);
    }

    private string OwnText(TutorialSteps s)
    {
        LanguageController l = LanguageController.Instance;
        return s switch
        {
            TutorialSteps.Greetings => l.TUTORIAL_GREETINGS,
            TutorialSteps.ClickGarage => l.TUTORIAL_CLICK_GARAGE,
            TutorialSteps.ClickCar => l.TUTORIAL_CLICK_CAR,
            TutorialSteps.YouEarned => l.TUTORIAL_YOU_EARNED,
            TutorialSteps.ClickTill450 => l.TUTORIAL_CLICK_TILL_450,
            TutorialSteps.BuyPart => l.TUTORIAL_BUY_PART,
            TutorialSteps.ScrollToSeeParts => l.TUTORIAL_SCROLL_TO_SEE_PARTS,
            TutorialSteps.ClickGarageButton => l.TUTORIAL_CLICK_GARAGE_BUTTON,
            TutorialSteps.GarageDescription => l.TUTORIAL_GARAGE_DESCRIPTION,
            TutorialSteps.LetsSeeYourOffice => l.TUTORIAL_LETS_SEE_YOUR_OFFICE,
            TutorialSteps.OfficeDescription => l.TUTORIAL_OFFICE_DESCRIPTION,
            TutorialSteps.SponsorsDescription => l.TUTORIAL_SPONSORS_DESCRIPTION,
            TutorialSteps.HireDescription => l.TUTORIAL_HIRE_DESCRIPTION,
            TutorialSteps.ExitedOffice => l.TUTORIAL_EXITED_OFFICE,
            TutorialSteps.LetsSeeAero => l.TUTORIAL_LETS_SEE_AERO,
            TutorialSteps.AeroDescription => l.TUTORIAL_AERO_DESCRIPTION,
            TutorialSteps.ExitedAero => l.TUTORIAL_EXITED_AERO,
            TutorialSteps.LetsSeePaintAndDyno => l.TUTORIAL_LETS_SEE_PAINT_AND_DYNO,
            TutorialSteps.PaintDescription => l.TUTORIAL_PAINT_DESCRIPTION,
            TutorialSteps.DynoDescription => l.TUTORIAL_DYNO_DESCRIPTION,
            TutorialSteps.LetsSeeShop => l.TUTORIAL_LETS_SEE_SHOP,
            TutorialSteps.ShopDescription => l.TUTORIAL_SHOP_DESCRIPTION,
            TutorialSteps.ExitedShop => l.TUTORIAL_EXITED_SHOP,
            // Outside the garage, then inside it.
            TutorialSteps.UpgradeGarage => CameraMoveController.Instance.IsCameraDown ? l.TUTORIAL_UPGRADE_GARAGE_2 : l.TUTORIAL_UPGRADE_GARAGE,
            TutorialSteps.UpgradedGarage => l.TUTORIAL_UPGRADED_GARAGE,
            TutorialSteps.OfferedDrive => l.TUTORIAL_OFFERED_DRIVE,
            TutorialSteps.ClickedDrive => l.TUTORIAL_CLICKED_DRIVE,
            TutorialSteps.DriveTutorial1 => l.TUTORIAL_DRIVE_TUTORIAL_1,
            TutorialSteps.DriveTutorial2 => l.TUTORIAL_DRIVE_TUTORIAL_2,
            TutorialSteps.DriveEnded => driveSucceeded ? l.TUTORIAL_DRIVE_ENDED_SUCCESS : l.TUTORIAL_DRIVE_ENDED_NO_SUCCESS,
            TutorialSteps.TutorialEnded => l.TUTORIAL_TUTORIAL_ENDED,
            _ => null
        };
    }
}
