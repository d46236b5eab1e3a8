/*
 * Opens and closes per-building upgrade panels and drives HUD animations by writing bool
 * parameters on Animators. Each panel has a normal and a pressed button object, and after a toggle
 * or hide the active one mirrors the panel's isHidden value. Toggling a panel also hides the
 * sibling panels passed with it, so opening one closes the others of the same building. Some
 * toggles also mark a tutorial step done. ArePanelsHidden and HideBuildingPanel give callers a
 * per-building view of the same panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationController : MonoBehaviour {
	public Animator CarUpgradesPanelAnimator; 
	public Animator GarageUpgradesPanelAnimator;

	public GameObject CarUpgradesButtonNormal;
	public GameObject CarUpgradesButtonPressed;
	public GameObject GarageUpgradesButtonNormal;
	public GameObject GarageUpgradesButtonPressed;

	public Animator PaintGarageUpgradesPanelAnimator;
	public GameObject PaintGarageButtonNormal;
	public GameObject PaintGarageButtonPressed;

	public Animator PaintCarPanelAnimator; 
	public GameObject PaintCarButtonNormal;
	public GameObject PaintCarButtonPressed;

	public Animator DynoGarageUpgradesPanelAnimator; 
	public Animator StatsPanelAniamtor;

	public GameObject DynoButtonNormal;
	public GameObject DynoButtonPressed;
	public GameObject StatsButtonNormal;
	public GameObject StatsButtonPressed;

	public Animator AeroUpgradesPanelAnimator; 

	public GameObject AeroButtonNormal;
	public GameObject AeroButtonPressed;

	public Animator OfficeUpgradesPanelAnimator;
	public Animator HireUpgradesPanelAnimator;
	public Animator SponsorUpgradesPanelAnimator;

	public GameObject OfficeButtonNormal;
	public GameObject OfficeButtonPressed;
	public GameObject HireButtonNormal;
	public GameObject HireButtonPressed;
	public GameObject SponsorsButtonNormal;
	public GameObject SponsorsButtonPressed;

	public Animator ShopPanelAnimator;

	public GameObject ShopButtonNormal;
	public GameObject ShopButtonPressed;

	public Animator TopPanelAnimator;

	public Animator BonusTextAnimator;
	public Animator CameraVignetteAnimator;

	public Animator ProgressPanelAnimator;

	public Animator TimeTextAnimator;
	public Animator TimeContainerAnimator;
	public Animator ScoreTextAnimator;

	// This class uses singleton pattern
	private static AnimationController _instance;
	/// <summary>
	/// Searched for with FindObjectOfType whenever no instance is cached.
	/// </summary>
	public static AnimationController Instance {
		get {
			if (!_instance)
				_instance = (AnimationController)FindObjectOfType (typeof(AnimationController));
			return _instance;
		}
	}

	/// <summary>
	/// Does nothing while the camera tween plays or the tutorial blocks UI clicks. The flag is
	/// flipped and then read back: an open panel (isHidden false) becomes hidden, so the normal
	/// button shows and the pressed one hides. Each optional panel is closed with HidePanel only
	/// when it is not null, and in that case its two button objects must be given too.
	/// </summary>
	public void TogglePanel(Animator panelToToggle, GameObject buttonNormal, GameObject buttonPressed, Animator panelToHide1 = null, GameObject buttonNormal1 = null, GameObject buttonPressed1 = null, Animator panelToHide2 = null, GameObject buttonNormal2 = null, GameObject buttonPressed2 = null) {
		if (!CameraMoveController.Instance.playingTween && TutorialController.Instance.canClickUI) {
			SetBuildingIsHiddenValue (panelToToggle, !panelToToggle.GetBool ("isHidden"));
			bool IsPanelHidden = panelToToggle.GetBool ("isHidden");
			buttonNormal.SetActive (IsPanelHidden);
			buttonPressed.SetActive (!IsPanelHidden);
			if (panelToHide1 != null) 
				HidePanel (panelToHide1, buttonNormal1, buttonPressed1);
			if (panelToHide2 != null)
				HidePanel (panelToHide2, buttonNormal2, buttonPressed2);
		}
	}

	public void ToggleCarUpgradesPanel() {
		TogglePanel (CarUpgradesPanelAnimator, CarUpgradesButtonNormal, CarUpgradesButtonPressed, GarageUpgradesPanelAnimator, GarageUpgradesButtonNormal, GarageUpgradesButtonPressed);
	}

	/// <summary>
	/// Opens the garage panel only when it is hidden and never closes it. Going through the toggle
	/// keeps its guards, so a blocked click leaves the panel hidden.
	/// </summary>
	public void SetGarageUpgradesPanelActive() {
		if (GarageUpgradesPanelAnimator.GetBool ("isHidden"))
			ToggleGarageUpgradesPanel ();
	}

	public void ToggleGarageUpgradesPanel() {
		TogglePanel (GarageUpgradesPanelAnimator, GarageUpgradesButtonNormal, GarageUpgradesButtonPressed, CarUpgradesPanelAnimator, CarUpgradesButtonNormal, CarUpgradesButtonPressed);
		// The tutorial step is marked done even when TogglePanel ignored the click or closed the
		// panel.
		if (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.ClickGarageButton)
			TutorialController.Instance.stepDone = true;
	}

	/// <summary>
	/// Nothing happens unless the paint panel is active.
	/// </summary>
	public void TogglePaintGarageUpgradesPanel() {
		if (UIController.Instance.PaintPanel.activeSelf)
			TogglePanel (PaintGarageUpgradesPanelAnimator, PaintGarageButtonNormal, PaintGarageButtonPressed, PaintCarPanelAnimator, PaintCarButtonNormal, PaintCarButtonPressed);
	
	}

	public void TogglePaintCarPanel() {
		if (UIController.Instance.PaintPanel.activeSelf) {
			// With fewer than two cars, a modal with only an OK button explains why instead; both
			// of its callbacks are empty.
			if (StateController.Instance.HaveTwoCars)
				TogglePanel (PaintCarPanelAnimator, PaintCarButtonNormal, PaintCarButtonPressed, PaintGarageUpgradesPanelAnimator, PaintGarageButtonNormal, PaintGarageButtonPressed);
			else
				ModalPanelController.Instance.Choice (LanguageController.Instance.INGAME_SORRY, LanguageController.Instance.INGAME_NEED_TWO_CARS_PAINT, null, delegate() {
				}, delegate() {
				}, 0, 0, LanguageController.Instance.MODAL_PANEL_OK, -1, null);
		}
	}

	/// <summary>
	/// Runs only while the dyno panel is active; the stats panel is the sibling this toggle closes.
	/// </summary>
	public void ToggleDynoGarageUpgradesPanel() {
		if (UIController.Instance.DynoPanel.activeSelf)
			TogglePanel (DynoGarageUpgradesPanelAnimator, DynoButtonNormal, DynoButtonPressed, StatsPanelAniamtor, StatsButtonNormal, StatsButtonPressed);
	
	}

	/// <summary>
	/// Follows the same two-car rule as the paint car panel, using the dyno message.
	/// </summary>
	public void ToggleDynoStatsPanel() {
		if (UIController.Instance.DynoPanel.activeSelf) {
			if (StateController.Instance.HaveTwoCars)
				TogglePanel (StatsPanelAniamtor, StatsButtonNormal, StatsButtonPressed, DynoGarageUpgradesPanelAnimator, DynoButtonNormal, DynoButtonPressed);
			else
				ModalPanelController.Instance.Choice (LanguageController.Instance.INGAME_SORRY, LanguageController.Instance.INGAME_NEED_TWO_CARS_DYNO, null, delegate() {
				}, delegate() {
				}, 0, 0, LanguageController.Instance.MODAL_PANEL_OK, -1, null);
		}
	}

	/// <summary>
	/// The aero and shop panels have no siblings, so nothing else is closed.
	/// </summary>
	public void ToggleAeroUpgradesPanel() {
		TogglePanel (AeroUpgradesPanelAnimator, AeroButtonNormal, AeroButtonPressed);
	}

	/// <summary>
	/// The office group has three panels, and each of its toggles closes the other two.
	/// </summary>
	public void ToggleOfficeUpgradesPanel() {
		TogglePanel (OfficeUpgradesPanelAnimator, OfficeButtonNormal, OfficeButtonPressed, HireUpgradesPanelAnimator, HireButtonNormal, HireButtonPressed, SponsorUpgradesPanelAnimator, SponsorsButtonNormal, SponsorsButtonPressed);
	}

	public void ToggleHireUpgradesPanel() {
		TogglePanel (HireUpgradesPanelAnimator, HireButtonNormal, HireButtonPressed, OfficeUpgradesPanelAnimator, OfficeButtonNormal, OfficeButtonPressed, SponsorUpgradesPanelAnimator, SponsorsButtonNormal, SponsorsButtonPressed);
		// As with the garage, the hire and sponsor tutorial steps complete on any click of these
		// toggles, whatever the panel ends up doing.
		if (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.ClickHire)
			TutorialController.Instance.stepDone = true;
	}

	public void ToggleSponsorUpgradesPanel() {
		TogglePanel (SponsorUpgradesPanelAnimator, SponsorsButtonNormal, SponsorsButtonPressed, OfficeUpgradesPanelAnimator, OfficeButtonNormal, OfficeButtonPressed, HireUpgradesPanelAnimator, HireButtonNormal, HireButtonPressed);
		if (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.ClickSponsors)
			TutorialController.Instance.stepDone = true;
	}

	public void ToggleShopPanel() {
		TogglePanel (ShopPanelAnimator, ShopButtonNormal, ShopButtonPressed);
	}

	/// <summary>
	/// Skips the guards that TogglePanel has, so it also works during camera tweens. A panel that
	/// is already hidden, and its buttons, are left as they are.
	/// </summary>
	public void HidePanel(Animator panel, GameObject buttonNormal, GameObject buttonPressed) {
		if (!panel.GetBool ("isHidden")) {
			panel.SetBool ("isHidden", true);
			buttonPressed.SetActive (false);
			buttonNormal.SetActive (true);
		}
	}
	
	private void SetBuildingIsHiddenValue(Animator animator, bool isHidden) {
		animator.SetBool ("isHidden", isHidden);
	}

	/// <summary>
	/// Returns true only when every panel of the building is hidden; Office, for example, needs all
	/// three. Any building not listed returns false.
	/// </summary>
	public bool ArePanelsHidden(Buildings building) {
		switch (building) {
			case Buildings.Garage:
				if (CarUpgradesPanelAnimator.GetBool ("isHidden") &&
					GarageUpgradesPanelAnimator.GetBool ("isHidden"))
					return true;
				break;
			case Buildings.Paint:
				if (PaintCarPanelAnimator.GetBool ("isHidden") &&
					PaintGarageUpgradesPanelAnimator.GetBool ("isHidden"))
					return true;
				break;
			case Buildings.Dyno:
				if (StatsPanelAniamtor.GetBool ("isHidden") &&
					DynoGarageUpgradesPanelAnimator.GetBool ("isHidden"))
					return true;
				break;
			case Buildings.Aero:
				if (AeroUpgradesPanelAnimator.GetBool ("isHidden"))
					return true;
				break;
			case Buildings.Office:
				if (OfficeUpgradesPanelAnimator.GetBool ("isHidden") &&
					HireUpgradesPanelAnimator.GetBool ("isHidden") &&
					SponsorUpgradesPanelAnimator.GetBool ("isHidden"))
					return true;
				break;
			case Buildings.Shop:
				if (ShopPanelAnimator.GetBool ("isHidden"))
					return true;
				break;
			default:
				break;
		}
		return false;
	}

	/// <summary>
	/// Paint and dyno panels are hidden only while their parent panel is active; the others are
	/// hidden unconditionally.
	/// </summary>
	public void HideBuildingPanel(Buildings building) {
		switch (building) {
			case Buildings.Garage:
				HidePanel (CarUpgradesPanelAnimator, CarUpgradesButtonNormal, CarUpgradesButtonPressed);
				HidePanel (GarageUpgradesPanelAnimator, GarageUpgradesButtonNormal, GarageUpgradesButtonPressed);
				break;
			case Buildings.Paint:
				if (UIController.Instance.PaintPanel.activeSelf) {
					HidePanel (PaintGarageUpgradesPanelAnimator, PaintGarageButtonNormal, PaintGarageButtonPressed);
					HidePanel (PaintCarPanelAnimator, PaintCarButtonNormal, PaintCarButtonPressed);
				}
				break;
			case Buildings.Dyno:
				if (UIController.Instance.DynoPanel.activeSelf) {
					HidePanel (DynoGarageUpgradesPanelAnimator, DynoButtonNormal, DynoButtonPressed);
					HidePanel (StatsPanelAniamtor, StatsButtonNormal, StatsButtonPressed);
				}
				break;
			case Buildings.Aero:
				HidePanel (AeroUpgradesPanelAnimator, AeroButtonNormal, AeroButtonPressed);
				break;
			case Buildings.Office:
				HidePanel (OfficeUpgradesPanelAnimator, OfficeButtonNormal, OfficeButtonPressed);
				HidePanel (HireUpgradesPanelAnimator, HireButtonNormal, HireButtonPressed);
				HidePanel (SponsorUpgradesPanelAnimator, SponsorsButtonNormal, SponsorsButtonPressed);
				break;
			case Buildings.Shop:
				HidePanel (ShopPanelAnimator, ShopButtonNormal, ShopButtonPressed);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Each parameter is written only when it differs. With showBonusText false, the bonus text
	/// keeps its state while the vignette still follows hide.
	/// </summary>
	public void SetBonusAnimationValue(bool hide, bool showBonusText = true) {
		if (CameraVignetteAnimator.GetBool ("Hide") != hide)
			CameraVignetteAnimator.SetBool ("Hide", hide);
		if (BonusTextAnimator.GetBool ("Hide") != hide && showBonusText)
			BonusTextAnimator.SetBool ("Hide", hide);
	}

	public void SetProgressPanelAnimationValue(bool hide) {
		if (ProgressPanelAnimator.GetBool ("isHidden") != hide)
			ProgressPanelAnimator.SetBool ("isHidden", hide);
	}

	/// <summary>
	/// Visibility goes on the container animator and the flow flag on the text animator.
	/// </summary>
	public void SetTimeTextAnimationValues(bool hide, bool flow) {
		if (TimeContainerAnimator.GetBool ("isHidden") != hide)
			TimeContainerAnimator.SetBool ("isHidden", hide);
		if (TimeTextAnimator.GetBool ("timeFlow") != flow)
			TimeTextAnimator.SetBool ("timeFlow", flow);
	}

	/// <summary>
	/// Unlike the time text, score visibility and flow are both parameters of one animator.
	/// </summary>
	public void SetScoreTextAnimationValues(bool hide, bool flow) {
		if (ScoreTextAnimator.GetBool ("isHidden") != hide)
			ScoreTextAnimator.SetBool ("isHidden", hide);
		if (ScoreTextAnimator.GetBool ("timeFlow") != flow)
			ScoreTextAnimator.SetBool ("timeFlow", flow);
	}

	/// <summary>
	/// Writes the parameter on every call, with no change check.
	/// </summary>
	public void HideTopPanel(bool hidden) {
		TopPanelAnimator.SetBool ("isHidden", hidden);
	}
}
