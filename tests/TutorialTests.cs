/*
 * Plays a new game through the tutorial with scripted Play actions, checking each step's panel
 * text from LanguageController along with the flags and balances the tutorial sets. Some tests set
 * currentStep or researchPoints directly to jump ahead, then pause to save and restart from the
 * same folder to see where a loaded game resumes.
 */
using System.Linq;
using Xunit;

public class TutorialTests
{
    const string Next = "press TutorialController.nextButton";

    static LanguageController L => LanguageController.Instance;
    static TutorialController Tutorial => TutorialController.Instance;

    static string[] Times(int n, string action) => Enumerable.Repeat(action, n).ToArray();

    /// <summary>
    /// The panel shows the text, then the player does what it asks.
    /// </summary>
    static void See(string text, params string[] actions)
    {
        // The text is checked before the actions run, so a mismatch fails at the step whose text
        // was wrong.
        Assert.Equal(text, Play.Shown("bodyText"));
        Play.Do(actions);
    }

    [Fact]
    public void ANewGamePlaysThroughTheWholeTutorialByDoingWhatEachTextAsks()
    {
        Play.Start();
        Assert.Equal(L.TUTORIAL_TITLE, Play.Shown("titleText"));
        See(L.TUTORIAL_GREETINGS, Next);
        See(L.TUTORIAL_CLICK_GARAGE, "tap Garage", "wait 1");
        See(L.TUTORIAL_CLICK_CAR, "tap Car");
        See(L.TUTORIAL_YOU_EARNED, Next);
        // A tap gives five research points, as StartTests shows, so 90 taps reach the 450 the text
        // asks for: 90 × 5 = 450.
        See(L.TUTORIAL_CLICK_TILL_450, Times(90, "tap Car").Append("wait 1").ToArray());
        See(L.TUTORIAL_BUY_PART, "call UIController.BuyPart 0");
        See(L.TUTORIAL_SCROLL_TO_SEE_PARTS, Next);
        See(L.TUTORIAL_CLICK_GARAGE_BUTTON, "call AnimationController.ToggleGarageUpgradesPanel");
        See(L.TUTORIAL_GARAGE_DESCRIPTION, Next, "wait 1");
        See(L.TUTORIAL_LETS_SEE_YOUR_OFFICE, "tap Office", "wait 1");
        See(L.TUTORIAL_OFFICE_DESCRIPTION, "call AnimationController.ToggleSponsorUpgradesPanel");
        See(L.TUTORIAL_SPONSORS_DESCRIPTION, "call AnimationController.ToggleHireUpgradesPanel");
        See(L.TUTORIAL_HIRE_DESCRIPTION, Next, "wait 1");
        See(L.TUTORIAL_EXITED_OFFICE, Next);
        See(L.TUTORIAL_LETS_SEE_AERO, "tap Aero", "wait 1");
        See(L.TUTORIAL_AERO_DESCRIPTION, Next, "wait 1");
        See(L.TUTORIAL_EXITED_AERO, Next);
        See(L.TUTORIAL_LETS_SEE_PAINT_AND_DYNO, Next);
        See(L.TUTORIAL_PAINT_DESCRIPTION, Next);
        See(L.TUTORIAL_DYNO_DESCRIPTION, Next);
        See(L.TUTORIAL_LETS_SEE_SHOP, "tap Shop", "wait 1");
        See(L.TUTORIAL_SHOP_DESCRIPTION, Next, "wait 1");
        See(L.TUTORIAL_EXITED_SHOP, Next);
        See(L.TUTORIAL_UPGRADE_GARAGE, "tap Garage", "wait 1", "call AnimationController.ToggleGarageUpgradesPanel");
        Assert.False(AnimationController.Instance.GarageUpgradesPanelAnimator.GetBool("isHidden"));
        // The tutorial tops the balance up to each level on the way to the second car.
        See(L.TUTORIAL_UPGRADE_GARAGE_2, Times(20, "call UIController.BuyBuilding 0").Append("wait 2").ToArray());
        Assert.True(StateController.Instance.HaveTwoCars);
        // The long wait after buying building 4 in the office gives the drive offer time to
        // appear.
        See(L.TUTORIAL_UPGRADED_GARAGE, "tap Office", "wait 1", "call UIController.BuyBuilding 4", "wait 60");
        Assert.NotNull(Play.Shown("DriveOfferText"));
        See(L.TUTORIAL_OFFERED_DRIVE, "call GameController.Drive", "wait 12");
        Assert.Equal(0, MoneyController.Instance.money);
        See(L.TUTORIAL_CLICKED_DRIVE, Next);
        See(L.TUTORIAL_DRIVE_TUTORIAL_1, Next);
        // Taps during the drive, then a long wait until it ends, which must count as a success.
        See(L.TUTORIAL_DRIVE_TUTORIAL_2, Times(150, "tap Car").Append("wait 40").ToArray());
        See(L.TUTORIAL_DRIVE_ENDED_SUCCESS, Next);
        See(L.TUTORIAL_TUTORIAL_ENDED, Next);

        // Once the tutorial ends the body text is gone and every gate it held closed is open.
        Assert.Null(Play.Shown("bodyText"));
        Assert.False(Tutorial.showTutorial);
        Assert.True(Tutorial.canClickUI && Tutorial.canMoveCamera && Tutorial.canShowAd && Tutorial.canDrive);
    }

    [Fact]
    public void TheTutorialOffersNoAdOpensNoPanelOutsideAndKeepsTheCameraInTheGarageUntilItRaisesIt()
    {
        Play.Start();
        // During a long wait with no tutorial input, no ad reward appears, and toggling the garage
        // panel leaves it hidden.
        Play.Do("wait 130", "call AnimationController.ToggleGarageUpgradesPanel");
        Assert.Null(Play.Shown("AdRewardText"));
        Assert.True(AnimationController.Instance.GarageUpgradesPanelAnimator.GetBool("isHidden"));

        // Going back twice from the car lowers the camera but does not advance the step past the
        // earned-points text.
        Play.Do(Next, "tap Garage", "wait 1", "tap Car", "back", "back", "wait 1");
        Assert.True(CameraMoveController.Instance.IsCameraDown);
        Assert.Equal(L.TUTORIAL_YOU_EARNED, Play.Shown("bodyText"));

        // A step played outside raises the camera, and its text waits until the camera is up.
        Tutorial.currentStep = TutorialSteps.GarageDescription;
        Play.Do(Next);
        Assert.Null(Play.Shown("bodyText"));
        Play.Do("wait 1");
        Assert.True(CameraMoveController.Instance.IsCameraUp);
        Assert.Equal(L.TUTORIAL_LETS_SEE_YOUR_OFFICE, Play.Shown("bodyText"));
    }

    [Fact]
    public void AnActionDoneMovesTheTutorialOnExactlyOneStep()
    {
        Play.Start();
        Play.Do(Next, "tap Garage", "wait 1", "tap Car", Next);
        // A balance far above 450 lets the step pass the 450 target after one wait, landing on
        // BuyPart.
        MoneyController.Instance.researchPoints = 100000;
        Play.Do("wait 1");
        Assert.Equal(TutorialSteps.BuyPart, Tutorial.currentStep);

        // Both purchases go through, leaving the front tires at level 2, yet the step moves only
        // once, to ScrollToSeeParts.
        Play.Do("call UIController.BuyPart 0", "call UIController.BuyPart 0");
        Assert.Equal(2, StateController.Instance.FTires.Level);
        Assert.Equal(TutorialSteps.ScrollToSeeParts, Tutorial.currentStep);
        Assert.Equal(L.TUTORIAL_SCROLL_TO_SEE_PARTS, Play.Shown("bodyText"));
    }

    [Fact]
    public void TheRewardsAreGivenOnceAndASaveResumesAtItsStepWithThePickUpTextAndNoDriveYet()
    {
        string save = Play.NewSaveFolder();
        Play.Start(save);
        MoneyController m = MoneyController.Instance;
        Tutorial.currentStep = TutorialSteps.UpgradeGarage;
        Play.Do("wait 1");
        // Entering UpgradeGarage sets the balance to the garage's current cost; a later 100
        // sticks, so the grant is not repeated.
        Assert.Equal(StateController.Instance.Garage.CurrentCost, m.researchPoints);
        m.researchPoints = 100;
        Play.Do("wait 1");
        Assert.Equal(100, m.researchPoints);

        // Past the first level the balance is topped up at each level until the second car.
        m.researchPoints = StateController.Instance.Garage.CurrentCost;
        Play.Do(Times(20, "call UIController.BuyBuilding 0"));
        Play.Do("wait 1");
        Assert.Equal(TutorialSteps.UpgradedGarage, Tutorial.currentStep);
        // Reaching UpgradedGarage grants the office's cost; zeroing it before the save lets the
        // restart show whether the grant comes back.
        Assert.Equal(StateController.Instance.Office.CurrentCost, m.researchPoints);
        m.researchPoints = 0;
        Play.Do("pause");

        Play.Start(save);
        Play.Do("wait 70");
        // After the restart the balance stays zero and no drive is offered; the text joins the
        // pick-up line and the saved step's text with a slash.
        Assert.Equal(0, MoneyController.Instance.researchPoints);
        Assert.Null(Play.Shown("DriveOfferText"));
        Assert.Equal(L.TUTORIAL_LETS_PICK_UP + " / " + L.TUTORIAL_UPGRADED_GARAGE, Play.Shown("bodyText"));
    }

    [Fact]
    public void ASaveInsideABuildingOrTheDriveResumesAtTheActionThatLeadsThere()
    {
        string save = Play.NewSaveFolder();
        Play.Start(save);
        // The game is saved right after the car tap, while still inside the garage.
        Play.Do(Next, "tap Garage", "wait 1", "tap Car", "pause");

        Play.Start(save);
        // The resumed text points to tapping the garage, the action that leads back inside.
        Assert.Equal(L.TUTORIAL_LETS_PICK_UP + " / " + L.TUTORIAL_CLICK_GARAGE, Play.Shown("bodyText"));
        Play.Do("press ModalPanelController.OKButton", "tap Garage", "wait 1");
        Assert.Equal(L.TUTORIAL_CLICK_CAR, Play.Shown("bodyText"));

        // A save made during Drive resumes at the drive offer text.
        Tutorial.currentStep = TutorialSteps.Drive;
        Play.Do("pause");
        Play.Start(save);
        Assert.Equal(L.TUTORIAL_LETS_PICK_UP + " / " + L.TUTORIAL_OFFERED_DRIVE, Play.Shown("bodyText"));
    }
}
