using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The interface: the counters, the building panels with their upgrade lists and buy handlers,
/// the offers that slide in, the drive panel and the reward panels. List entries are Texts the
/// scene places under each building's panel; a list button calls its handler with the entry's
/// number.
/// </summary>
public class UIController : MonoBehaviour {
    // Counters.
    public Text ResearchPointsText;
    public Text MoneyText;
    public Text RPPerSecondText;
    public Text RPPerTapText;
    public Text MoneyPerSecondText;

    // The "+N" texts a tap sends flying, built at Start from the prefab under the parent.
    public UIPoolSystem PlusTexts;
    public GameObject PlusTextPrefab;
    public GameObject PlusTextParent;
    public int plusTextPoolSize = 20;

    // Building panels, one root each; Paint and Dyno show their unlock text until bought.
    public GameObject GaragePanel;
    public GameObject PaintPanel;
    public GameObject DynoPanel;
    public GameObject AeroPanel;
    public GameObject OfficePanel;
    public GameObject ShopPanel;
    public Text PaintUnlockText;
    public Text DynoUnlockText;

    // List entries: parts in Parts order, buildings in Buildings order, people by ID, sponsors
    // in AllSponsors order, paint jobs by number; the dyno's stats.
    public Text[] partEntries = new Text[0];
    public Text[] buildingEntries = new Text[0];
    public Text[] peopleEntries = new Text[0];
    public Text[] sponsorEntries = new Text[0];
    public Text[] paintEntries = new Text[0];
    public Text StatsText;
    /// <summary>
    /// Money price of each paint job, scaled by the year; the one on the car is free.
    /// </summary>
    public double[] paintCosts = { 0, 5e5, 2e6, 8e6, 3e7, 1e8 };

    // Offers.
    public GameObject AdOfferPanel;
    public Text AdRewardText;
    public Text TicketsText;
    public GameObject BuyOfferPanel;
    public GameObject RateOfferPanel;
    public Text RateOfferText;
    public GameObject ResetBonusOfferPanel;
    public Text ResetBonusText;
    public GameObject DriveOfferPanel;
    public Text DriveOfferText;

    // The race.
    public GameObject DrivePanel;
    public Text DriveScoreText;
    public Text DriveTimeText;
    public Text DrivePrizeText;
    public Image ProgressBarFill;
    public GameObject DrivingHands;
    // This drive's goal: a win raises GameController.DriveGoal for the next drive.
    private double driveGoal;

    public GameObject LoadingAdPanel;

    private Buildings? shownBuilding;

    private static UIController _instance;
    public static UIController Instance {
        get {
            if (!_instance) {
                _instance = FindObjectOfType<UIController>();
            }
            return _instance;
        }
    }

    private static LanguageController L => LanguageController.Instance;

    void Start() {
        PlusTexts = new UIPoolSystem(plusTextPoolSize, PlusTextPrefab, PlusTextParent);
    }

    void Update() {
        MoneyController m = MoneyController.Instance;
        ResearchPointsText.text = m.researchPoints.ToGoodString(true);
        MoneyText.text = m.money.ToGoodString(true);
        RPPerSecondText.text = m.rpps.ToGoodString(true) + " " + L.UPGRADEPANELS_PER_SEC;
        RPPerTapText.text = m.rppt.ToGoodString(true) + " " + L.UPGRADEPANELS_PER_TAP;
        MoneyPerSecondText.text = m.mps.ToGoodString(true) + " " + L.UPGRADEPANELS_PER_SEC;

        if (DrivePanel.activeSelf) {
            GameController g = GameController.Instance;
            DriveScoreText.text = string.Format(L.INGAME_YOU_SCORED, g.currentDriveScore.ToGoodString(true) + " / " + driveGoal.ToGoodString(true));
            DriveTimeText.text = g.driveElapsed.ToString("0.00") + " s";
            DrivePrizeText.text = "+" + g.currentDrivePrize.ToGoodString(true) + " " + L.INGAME_RESEARCH_POINTS;
            ProgressBarFill.fillAmount = (float)Math.Min(1, g.currentDriveScore / driveGoal);
        }
    }

    public void FlashResearchPointsText() {
        StartCoroutine(Flash(ResearchPointsText));
    }

    public void FlashMoneyText() {
        StartCoroutine(Flash(MoneyText));
    }

    public void FlashProgressBarFill() {
        StartCoroutine(Flash(ProgressBarFill));
    }

    private IEnumerator Flash(Graphic graphic) {
        graphic.color = new Color(1f, 0.8f, 0.2f);
        yield return new WaitForSeconds(0.15f);
        graphic.color = new Color(1f, 1f, 1f);
    }

    // ---- Building panels and lists ----

    /// <summary>
    /// A tapped building gets its lists drawn; its panel slides in when the camera arrives
    /// (SlideOutUIForBuilding) and goes when the camera is back up.
    /// </summary>
    public void ShowHidePanel(Buildings building, bool show) {
        if (show) {
            UpdateEverything();
        } else {
            shownBuilding = null;
            SetPanel(building, false);
        }
    }

    public void SlideOutUIForBuilding(Buildings building) {
        shownBuilding = building;
        SetPanel(building, true);
    }

    private void SetPanel(Buildings building, bool show) {
        Text unlock = building == Buildings.Paint ? PaintUnlockText : building == Buildings.Dyno ? DynoUnlockText : null;
        bool locked = unlock != null && BuildingOf(building).Level == 0;
        new[] { GaragePanel, PaintPanel, DynoPanel, AeroPanel, OfficePanel, ShopPanel }[(int)building].SetActive(show && !locked);
        if (unlock != null) {
            unlock.gameObject.SetActive(show && locked);
            unlock.text = L.INGAME_BUYBUILDING + ": " + BuildingName(building) + "\n"
                + (building == Buildings.Paint ? L.INGAME_BUILDING_UNLOCK_TEXT_PAINT : L.INGAME_BUILDING_UNLOCK_TEXT_DYNO) + "\n"
                + Cost(BuildingOf(building).CurrentCost, BuildingOf(building).CostInRP);
        }
    }

    /// <summary>
    /// Redraws every list, the open panel and the offers shown. Also runs from LanguageController
    /// before any save is loaded, when there is nothing to draw yet.
    /// </summary>
    public void UpdateEverything() {
        if (StateController.Instance == null || StateController.Instance.Garage == null)
            return;
        UpdateParts();
        for (int i = 0; i < buildingEntries.Length; i++)
            buildingEntries[i].text = BuildingLine(BuildingOf((Buildings)i));
        FillPeopleCosts();
        for (int i = 0; i < sponsorEntries.Length; i++) {
            Sponsor s = StateController.Instance.AllSponsors[i];
            sponsorEntries[i].gameObject.SetActive(s.IsVisible);
            sponsorEntries[i].text = s.Name + "  " + Lvl(s.Level) + "  " + Cost(s.CurrentCost, true) + "  "
                + string.Format(L.UPGRADEPANELS_CURRENT_PS, s.CurrentMPS.ToGoodString(true)) + "  "
                + string.Format(L.UPGRADEPANELS_NEXT_BONUS_PER_SEC, s.SingleMPS.ToGoodString(true));
        }
        FillPaintCosts();
        Stats stats = StatsController.Instance.Stats;
        StatsText.text = string.Join("\n", typeof(Stats).GetFields().Select(f => f.Name + ": "
            + (f.GetValue(stats) is double d ? d.ToGoodString(true) : f.GetValue(stats))));
        if (shownBuilding != null)
            SetPanel(shownBuilding.Value, true);
        if (QuestUIController.Instance.questWidget.activeSelf)
            QuestUIController.Instance.ActivateQuest(true);
        // The offers on screen are written again, as after a language switch.
        if (AdOfferPanel.activeSelf)
            SlideAdOffer(true);
        if (BuyOfferPanel.activeSelf)
            IAPController.Instance.WriteBuyOfferText();
        if (RateOfferPanel.activeSelf)
            SlideRateOffer(true);
        if (ResetBonusOfferPanel.activeSelf)
            SlideResetBonusOfferOut(true);
        if (DriveOfferPanel.activeSelf)
            SlideDriveOffer(true);
    }

    public void UpdateParts() {
        for (int i = 0; i < partEntries.Length; i++) {
            Part p = StateController.Instance.AllCarParts[i];
            partEntries[i].text = PartName(p.Type) + "  " + Lvl(p.Level) + "  " + Cost(p.CurrentCost, true) + "  "
                + string.Format(L.UPGRADEPANELS_CURRENT_PS, p.CurrentRPPS.ToGoodString(true)) + "  "
                + string.Format(L.UPGRADEPANELS_NEXT_BONUS_PER_SEC, p.NextRPPS.ToGoodString(true));
        }
    }

    /// <summary>
    /// Staff: the part each one serves, the part level needed, the bonus and the cost (a tick once
    /// hired). Costs follow the year, so this runs again after a year reset.
    /// </summary>
    public void FillPeopleCosts() {
        for (int i = 0; i < peopleEntries.Length; i++) {
            Person p = StateController.Instance.AllPeople[i];
            peopleEntries[i].text = PartName(p.PartToUpgrade) + " " + Lvl(p.LvlThreshold) + ": x" + p.BonusToGet + "  "
                + (p.bought ? "\u2713" : Cost(p.CurrentCost, true));
        }
    }

    /// <summary>
    /// Paint jobs: the one on the car is ticked, the one being tried on is marked.
    /// </summary>
    public void FillPaintCosts() {
        StateController s = StateController.Instance;
        for (int i = 0; i < paintEntries.Length; i++)
            paintEntries[i].text = "#" + (i + 1) + "  " + (i == s.paintJobNumber ? "\u2713" : Cost(PaintCost(i), false))
                + (s.tempPaintJob && i == s.tempPaintJobNumber ? "  <" : "");
    }

    private string BuildingLine(Building b) {
        // The paint shop is bought once: then its line shows no cost.
        string line = BuildingName(b.Type) + "  " + Lvl(b.Level) + (b.Type == Buildings.Paint && b.Level > 0 ? "" : "  " + Cost(b.CurrentCost, b.CostInRP));
        switch (b.Type) {
            case Buildings.Garage:
                return line + "  " + string.Format(L.UPGRADEPANELS_CURRENT_PT, StateController.Instance.Garage.CurrentRPPT.ToGoodString(true));
            case Buildings.Office:
                return line + "  " + string.Format(L.OFFICE_UPGRADE_CURRENT_BONUS, StateController.Instance.Office.CurrentBonus);
            case Buildings.Dyno:
                return line + "  " + string.Format(L.UPGRADEPANELS_CURRENT_BONUS, StateController.Instance.Dyno.Multiplier.ToString("0.##"));
            case Buildings.Aero:
                return line + "  " + string.Format(L.UPGRADEPANELS_CURRENT_BONUS, StateController.Instance.WindTunnel.multiplier.ToString("0.##")) + "  "
                    + string.Format(L.UPGRADEPANELS_ADD, "+" + (StateController.Instance.WindTunnel.NextMultiplier * 100).ToString("0") + "%");
        }
        return line;
    }

    private static Building BuildingOf(Buildings type) {
        return StateController.Instance.AllBuildings.Find(b => b.Type == type);
    }

    private static string BuildingName(Buildings type) {
        return new[] { L.BUILDING_UPGRADES_GARAGE, L.BUILDING_UPGRADES_PAINT_GARAGE, L.BUILDING_UPGRADES_DYNO, L.BUILDING_UPGRADES_WIND_TUNNEL, L.BUILDING_UPGRADES_OFFICE }[(int)type];
    }

    private static string PartName(Parts part) {
        return new[] { L.CAR_UPGRADE_PANEL_FTIRES, L.CAR_UPGRADE_PANEL_FSUS, L.CAR_UPGRADE_PANEL_STEERING, L.CAR_UPGRADE_PANEL_EXHAUST,
            L.CAR_UPGRADE_PANEL_RSUS, L.CAR_UPGRADE_PANEL_ELECTRONICS, L.CAR_UPGRADE_PANEL_RTIRES, L.CAR_UPGRADE_PANEL_COOLING,
            L.CAR_UPGRADE_PANEL_CHASSIS, L.CAR_UPGRADE_PANEL_FWING, L.CAR_UPGRADE_PANEL_FLUIDS, L.CAR_UPGRADE_PANEL_BRAKES,
            L.CAR_UPGRADE_PANEL_GEARBOX, L.CAR_UPGRADE_PANEL_RWING, L.CAR_UPGRADE_PANEL_ERS, L.CAR_UPGRADE_PANEL_AERODYNAMICS,
            L.CAR_UPGRADE_PANEL_ENGINE, L.CAR_UPGRADE_PANEL_TURBO, L.CAR_UPGRADE_PANEL_DIFFUSER }[(int)part];
    }

    private static string Lvl(int level) {
        return string.Format(L.UPGRADEPANELS_LVL, level);
    }

    private static string Cost(double cost, bool inRP) {
        return string.Format(L.INGAME_COST, cost.ToGoodString(true) + " " + (inRP ? L.INGAME_RESEARCH_POINTS : L.INGAME_MONEY));
    }

    private double PaintCost(int paint) {
        return paint == StateController.Instance.paintJobNumber ? 0 : paintCosts[paint] * GameController.Instance.YearMultiplier;
    }

    // ---- The list buttons ----

    public void BuyPart(int part) {
        StateController.Instance.AllCarParts[part].Buy();
        UpdateParts();
    }

    public void BuyBuilding(int building) {
        BuildingOf((Buildings)building).Buy();
        UpdateEverything();
    }

    public void HirePerson(int id) {
        StateController.Instance.AllPeople[id].Buy();
        FillPeopleCosts();
        UpdateParts();
    }

    public void BuySponsor(int sponsor) {
        StateController.Instance.AllSponsors[sponsor].Buy();
        UpdateEverything();
    }

    /// <summary>
    /// Tries a paint job on the car, with the paint shop's particles and sound.
    /// </summary>
    public void ChoosePaint(int paint) {
        StateController.Instance.tempPaintJob = true;
        StateController.Instance.tempPaintJobNumber = paint;
        ParticlesController.Instance.PlayParticlesForCarPaint(paint);
        SoundsController.Instance.PlayPaintSound();
        CarModelController.Instance.SetPaintJob(true);
        FillPaintCosts();
    }

    /// <summary>
    /// Keeps the paint job being tried on, paid in money.
    /// </summary>
    public void BuyPaint() {
        StateController s = StateController.Instance;
        double cost = PaintCost(s.tempPaintJobNumber);
        if (!s.tempPaintJob || MoneyController.Instance.money < cost)
            return;
        MoneyController.Instance.money -= cost;
        s.paintJobNumber = s.tempPaintJobNumber;
        s.tempPaintJob = false;
        CarModelController.Instance.SetPaintJob(true);
        FillPaintCosts();
    }

    public void CancelPaint() {
        StateController.Instance.CancelPaint();
        FillPaintCosts();
    }

    // ---- Offers ----

    public void SlideAdOffer(bool show) {
        AdOfferPanel.SetActive(show);
        int tickets = TicketsController.Instance.NumberOfTicketsLeft;
        TicketsText.gameObject.SetActive(tickets > 0);
        TicketsText.text = string.Format(L.TICKETS_OFFER_PANEL_REMAINING, tickets);
    }

    /// <summary>
    /// The ad offer's button: the video (or a ticket) pays the reward shown.
    /// </summary>
    public void WatchAd() {
        SlideAdOffer(false);
        AdController.Instance.ShowVideoAd();
    }

    /// <summary>
    /// Closes the ad offer; the next one comes after a new wait.
    /// </summary>
    public void DismissAdOffer() {
        AdController.Instance.showingAdOffer = false;
        SlideAdOffer(false);
        AdController.Instance.WaitForNewAdEndWaiting();
    }

    public void SlideBuyOffer(bool show) {
        BuyOfferPanel.SetActive(show);
    }

    public void SlideRateOffer(bool show) {
        RateOfferPanel.SetActive(show);
        RateOfferText.text = L.INGAME_GREAT_TO_HAVE_YOU;
    }

    /// <summary>
    /// The rate offer's button: opens the store page; the offer is not shown again.
    /// </summary>
    public void RateGame() {
        PluginsController.Instance.RateGame();
        GameController.Instance.ratedGame = true;
        DismissRateOffer();
    }

    public void DismissRateOffer() {
        GameController.Instance.showingRateOffer = false;
        SlideRateOffer(false);
    }

    public void SlideResetBonusOfferOut(bool show) {
        ResetBonusOfferPanel.SetActive(show);
        if (show) {
            float bonus = GameController.Instance.CurrentSingleResetBonus;
            ResetBonusText.text = L.INGAME_RESET_BONUS + ": " + (bonus < 1.01f ? L.INGAME_NO_BONUS : "x" + bonus.ToString("0.##"));
        }
    }

    /// <summary>
    /// The reset offer's button: asks to reset for the bonus.
    /// </summary>
    public void ClaimResetBonus() {
        DismissResetBonusOffer();
        GameController.Instance.ConfirmReset(false);
    }

    public void DismissResetBonusOffer() {
        GameController.Instance.showingResetBonus = false;
        SlideResetBonusOfferOut(false);
    }

    /// <summary>
    /// The drive offer: its button is GameController.Drive.
    /// </summary>
    public void SlideDriveOffer(bool show) {
        DriveOfferPanel.SetActive(show);
        GameController g = GameController.Instance;
        DriveOfferText.text = L.INGAME_DRIVE + "  " + Cost(g.DriveCost, false) + "  +" + g.DrivePrize.ToGoodString(true) + " " + L.INGAME_RESEARCH_POINTS;
    }

    /// <summary>
    /// The drive can't be paid: the cost flashes and the money offer opens.
    /// </summary>
    public void FlashCostAndOpenPanel() {
        StartCoroutine(Flash(DriveOfferText));
        ModalPanelController.Instance.Choice(string.Format(L.SHOP_PANEL_GET_MONEY, IAPController.Instance.MoneyToBuy[(int)Money.small].ToGoodString(true)),
            Cost(GameController.Instance.DriveCost, false), null, delegate {
            }, null, 0, GameController.Instance.DriveCost, null, -1, delegate {
                IAPController.Instance.BuyProduct((int)ProductID.smallMoney);
            });
    }

    public void DrivePanelSetActive(bool active) {
        if (active)
            driveGoal = GameController.Instance.DriveGoal;
        DrivePanel.SetActive(active);
    }

    public void DrivingHandsSetActive(bool active) {
        DrivingHands.SetActive(active);
    }

    // ---- Rewards ----

    /// <summary>
    /// fromAd: a video's reward, paid here. Otherwise what was earned while away, paid by the
    /// panel's buttons (ShowEarnedPointsFromStartAd): OK (and back) takes it, the ad button doubles it.
    /// Under a minute away the amounts and the ad button are hidden.
    /// </summary>
    public void ShowEarnedPoints(double rp, double money, bool fromAd, bool showAmount = true) {
        ModalPanelController modal = ModalPanelController.Instance;
        if (fromAd) {
            MoneyController.Instance.researchPoints += rp;
            MoneyController.Instance.money += money;
            FlashResearchPointsText();
            modal.Choice(L.INGAME_AD_REWARD, L.INGAME_HERES_YOUR_REWARD, null, delegate {
            }, delegate {
            }, rp, money, L.INGAME_THANKS);
            return;
        }
        // The panel closes before the ad plays, so the reward that follows can show.
        modal.AdButton.onClick.RemoveAllListeners();
        modal.AdButton.onClick.AddListener(modal.ClosePanel);
        modal.AdButton.onClick.AddListener(GameController.Instance.GetStartAdReward);
        int tickets = TicketsController.Instance.NumberOfTicketsLeft;
        modal.Choice(L.INGAME_WELCOME_BACK, showAmount ? L.INGAME_YOU_EARNED_WHILE_GONE
            + (tickets > 0 ? " " + string.Format(L.TICKETS_OFFER_PANEL_REMAINING, tickets) : "") : "",
            null, GameController.Instance.CancelAdReward, GameController.Instance.CancelAdReward, showAmount ? rp : 0, showAmount ? money : 0,
            null, -1, null, 0.99f, showAmount);
    }

    /// <summary>
    /// Pays what was earned while away, doubled when the ad was watched or a ticket spent, and
    /// ends the start-ad flow so that GameController.DoEndStuff does not pay it again.
    /// </summary>
    public void ShowEarnedPointsFromStartAd(bool success) {
        GameController g = GameController.Instance;
        // The ticket path (GetStartAdReward) spends its ticket here; the video path has none.
        if (success && !g.AdFromStart)
            TicketsController.Instance.NumberOfTicketsLeft--;
        double rp = g.StartRPReward * (success ? 2 : 1);
        double money = g.StartMoneyReward * (success ? 2 : 1);
        MoneyController.Instance.researchPoints += rp;
        MoneyController.Instance.money += money;
        g.StartRPReward = 0;
        g.StartMoneyReward = 0;
        g.AdFromStart = false;
        SetLoadingAdPanelActive(false);
        FlashResearchPointsText();
        FlashMoneyText();
        if (success)
            ModalPanelController.Instance.Choice(L.INGAME_WELCOME_BACK, L.INGAME_HERES_YOUR_REWARD, null, delegate {
            }, delegate {
            }, rp, money, L.INGAME_THANKS);
    }

    public void ShowNoAdPanel() {
        ModalPanelController.Instance.Choice(L.INGAME_SORRY, L.INGAME_NOTHING, null, delegate {
        }, delegate {
        }, 0, 0, L.INGAME_OH_OK);
    }

    public void SetLoadingAdPanelActive(bool active) {
        LoadingAdPanel.SetActive(active);
    }
}
