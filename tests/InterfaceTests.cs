/*
 * Drives the running game through scripted taps, calls, presses and waits, then checks on-screen
 * texts and controller state. Covered: building and paint panels, the timed drive, rate and reset
 * offers, the year reset, the welcome-back reward, quests and the shadows setting. The helpers
 * build a save that earns while away and back-date it, so a later Play.Start finds time has
 * passed. Play.Start then shows the welcome-back panel, so tests that restart press OK or back
 * before tapping the scene. Purchases are made with fields set directly, so exact costs can be
 * traced from the texts.
 */
using System;
using UnityEngine;
using Xunit;

public class InterfaceTests
{
    /// <summary>
    /// These read Instance on every use rather than caching it, so they always return whatever
    /// instance is current after a restart.
    /// </summary>
    static MoneyController Money => MoneyController.Instance;
    static StateController State => StateController.Instance;
    static ModalPanelController Modal => ModalPanelController.Instance;

    /// <summary>
    /// A save that earns 1 RP and 1 money a second, 1% of it while away (the office's level).
    /// </summary>
    static string SaveAway(int tickets)
    {
        // A fresh folder keeps this save apart from other tests, and the tutorial stays on because
        // nothing here taps the scene.
        string save = Play.NewSaveFolder();
        Play.Start(save);
        Money.researchPoints = 1e6;
        // Part 0 gives the 1 RP a second, building 4 is the office at level 1 (the 1% kept while
        // away), and sponsor 0 gives the 1 money a second; the 1e6 RP set just before covers all
        // three prices.
        Play.Do("call UIController.BuyPart 0", "call UIController.BuyBuilding 4", "call UIController.BuySponsor 0");
        TicketsController.Instance.NumberOfTicketsLeft = tickets;
        // Pausing writes the save that the next Play.Start reads.
        Play.Do("pause");
        return save;
    }

    /// <summary>
    /// Dates the save the given minutes back, as if the player had been away that long.
    /// </summary>
    static void Age(int minutes)
    {
        // Only the "sc" slot is edited; the date is written with DateTime.ToString, so it uses the
        // current culture's format.
        Play.EditSave("sc", sc => sc.DateString = DateTime.Now.AddMinutes(-minutes).ToString());
    }

    [Fact]
    public void ATappedBuildingShowsItsPanelAndListAndALockedOneItsPriceUntilBought()
    {
        Play.StartWithoutTutorial();
        Assert.Equal(("0", "0", "5 per tap", "0 per sec"), (Play.Shown("ResearchPointsText"), Play.Shown("MoneyText"), Play.Shown("RPPerTapText"), Play.Shown("MoneyPerSecondText")));
        Assert.Null(Play.Shown("Part 0"));
        // The wait lets the panel finish sliding in before its lines are read.
        Play.Do("tap Garage", "wait 3");
        Assert.Equal("Front Tires  Lvl 0  Cost: 450 Research points  Now: 0/s  Next: +1/s", Play.Shown("Part 0"));
        Assert.Equal("Garage  Lvl 0  Cost: 900 Research points  Now: 5/tap", Play.Shown("Garage"));
        Assert.Null(Play.Shown("Sponsor 0"));
        Play.Do("back", "wait 3");
        Assert.Null(Play.Shown("Part 0"));

        Play.Do("tap Dyno", "wait 3");
        // A locked building shows its unlock price instead of its stats until it is bought.
        Assert.EndsWith("Cost: 200K Money", Play.Shown("DynoUnlockText"));
        Assert.Null(Play.Shown("StatsText"));
        Money.money = 200000;
        // Buying sets the dyno to level 1 and spends exactly the 200K, which the stats panel then
        // reports as total money spent.
        Play.Do("call UIController.BuyBuilding 2");
        Assert.Null(Play.Shown("DynoUnlockText"));
        Assert.StartsWith("Dyno  Lvl 1  Cost: 250K Money  Bonus now: x1.02", Play.Shown("Dyno"));
        Assert.Contains("totalMoneySpent: 200K", Play.Shown("StatsText"));
    }

    [Fact]
    public void TheOfficeListsRedrawAsTheyBuyAndASponsorShowsOnceAllBeforeItAreSigned()
    {
        Play.StartWithoutTutorial();
        Money.researchPoints = 1e6;
        Play.Do("tap Office", "wait 3");
        Assert.StartsWith("SCHEL  Lvl 0  Cost: 50K Research points", Play.Shown("Sponsor 0"));
        Assert.Null(Play.Shown("Sponsor 1"));
        // Buying sponsor 0 raises its cost from 50K to 62.5K (×1.25) and reveals sponsor 1, but
        // not sponsor 2.
        Play.Do("call UIController.BuySponsor 0", "call UIController.BuyBuilding 4");
        Assert.Equal("SCHEL  Lvl 1  Cost: 62.5K Research points  Now: 1/s  Next: +1/s", Play.Shown("Sponsor 0"));
        Assert.StartsWith("PDS  Lvl 0", Play.Shown("Sponsor 1"));
        Assert.Null(Play.Shown("Sponsor 2"));
        Assert.Equal("Office  Lvl 1  Cost: 31.25K Research points  Earned while away: 1%", Play.Shown("Office"));
        // The single sponsor level earns 1 money a second.
        Assert.Equal("1 per sec", Play.Shown("MoneyPerSecondText"));
    }

    [Fact]
    public void ThePaintShopsButtonsTryOnAPaintJobCancelItAndBuyItOnlyWhenPaid()
    {
        Play.StartWithoutTutorial();
        Money.money = 1.5e6;
        // Unlocking building 1 (the paint shop) costs 500K: the 1.5M set here leaves the 1M
        // checked later.
        Play.Do("tap Paint", "wait 3", "call UIController.BuyBuilding 1", "call UIController.ChoosePaint 2");
        // The trailing "<" marks the job being tried on; cancelling removes the mark.
        Assert.Equal("#3  Cost: 2M Money  <", Play.Shown("Paint 2"));
        Play.Do("call UIController.CancelPaint");
        Assert.Equal("#3  Cost: 2M Money", Play.Shown("Paint 2"));

        Play.Do("call UIController.ChoosePaint 2", "call UIController.BuyPaint");
        // With 1M against a 2M price, BuyPaint changes nothing: no job is set and no money is
        // spent.
        Assert.Equal((0, 1e6), (State.paintJobNumber, Money.money));
        Money.money = 3e6;
        Play.Do("call UIController.BuyPaint");
        // With 3M the 2M job is paid, leaving 1M, and job 2 becomes the current one, shown as a
        // tick.
        Assert.Equal((2, 1e6), (State.paintJobNumber, Money.money));
        Assert.Equal("#3  \u2713", Play.Shown("Paint 2"));
    }

    [Fact]
    public void TheDriveOfferSlidesInAfterItsWaitAndItsButtonStartsTheRace()
    {
        Play.StartWithoutTutorial();
        // Garage level 20 and the office bought here fix the drive's prize; the 3000 money is
        // exactly its 3K cost, so the drive leaves 0.
        State.Garage.Level = 20;
        Money.researchPoints = 1e6;
        Money.money = 3000;
        Play.Do("call UIController.BuyBuilding 4", "wait 7");
        Assert.Null(Play.Shown("DriveOfferText"));
        // A first session's first offer comes four times sooner: 7.5 to 15 seconds, not 30 to 60.
        Play.Do("wait 9");
        // Both checks fall inside the 7.5 to 15 second window: none at 7 s, an offer by 16 s.
        Assert.Equal("Drive  Cost: 3K Money  +658K Research points", Play.Shown("DriveOfferText"));
        Play.Do("call GameController.Drive");
        Assert.Null(Play.Shown("DriveOfferText"));
        Assert.Equal((GameState.DriveToRace, 0d), (GameController.Instance.gameState, Money.money));
        // In the race, a second without a tap shows the hands; the race's end hides them.
        Play.Do("wait 15");
        Assert.Equal((GameState.Race, "TAP!"), (GameController.Instance.gameState, Play.Shown("DrivingHands")));
        Play.Do("wait 60");
        // A further 60 seconds is enough for the race to end.
        Assert.Null(Play.Shown("DrivingHands"));
    }

    [Fact]
    public void TheRateAndResetOffersSlideInAfterTheirWaitsAndTheirButtonsRateAndReset()
    {
        Play.StartWithoutTutorial();
        // The RP earned and a bought front wing make a reset worth offering, at x1.2; the reset
        // later sets the wing back to level 0.
        StatsController.Instance.Stats.totalRPEarned = 2e7;
        State.FWing.Level = 1;
        Play.Do("wait 175");
        // At 175 s neither offer is shown yet, and by 365 s both are.
        Assert.Null(Play.Shown("RateOfferText") ?? Play.Shown("ResetBonusText"));
        Play.Do("wait 190");
        Assert.Equal("Great to have you on the team!", Play.Shown("RateOfferText"));
        Assert.Equal("Reset for a bonus: x1.2", Play.Shown("ResetBonusText"));

        // Printed returns the log of the call, which records the store link being opened.
        Assert.Contains("OpenURL market://", Play.Printed("call UIController.RateGame"));
        Assert.True(GameController.Instance.ratedGame);
        Assert.Null(Play.Shown("RateOfferText"));

        Play.Do("call UIController.DismissResetBonusOffer");
        Assert.False(GameController.Instance.showingResetBonus);
        Assert.Null(Play.Shown("ResetBonusText"));
        // A dismissed reset offer comes back after the next wait.
        Play.Do("wait 245");
        Assert.NotNull(Play.Shown("ResetBonusText"));
        // Claiming swaps the offer for a confirmation panel; its OK makes the reset.
        Play.Do("call UIController.ClaimResetBonus", "wait 1");
        Assert.Null(Play.Shown("ResetBonusText"));
        Assert.Equal("ARE YOU SURE?", Play.Shown("title"));
        Play.Do("press ModalPanelController.OKButton", "wait 3");
        Assert.Equal((1, 1.2f, 0), (GameController.Instance.noOfResets, GameController.Instance.resetBonus, State.FWing.Level));
    }

    [Fact]
    public void TheYearResetGoesThroughItsExplosionTo2017()
    {
        Play.StartWithoutTutorial();
        State.Gearbox.Level = 1;
        // The first OK closes the year help panel and leads to the confirmation; the second
        // confirms, and 5 seconds let the explosion finish.
        Play.Do("tap HelpYear", "press ModalPanelController.OKButton", "wait 0.5", "press ModalPanelController.OKButton", "wait 5");
        Assert.Equal(2017, GameController.Instance.year);
    }

    [Fact]
    public void ComingBackAfterAMinuteShowsWhatWasEarnedAndPaysItOnceButUnderAMinuteHidesTheAmounts()
    {
        string save = SaveAway(0);
        Age(10);
        Play.Start(save);
        // Trace: 10 minutes at 1 RP a second is 600 RP, and the office keeps 1% of it, so 6 is
        // shown; money works the same way.
        Assert.Equal(("WELCOME BACK!", "WHILE YOU WERE AWAY, YOUR TEAM EARNED:", "6"), (Play.Shown("title"), Play.Shown("question"), Play.Shown("RPText")));
        Assert.True(Modal.AdButton.gameObject.activeSelf && Modal.MoneyPlace.activeSelf);
        double rp = Money.researchPoints, money = Money.money;
        // Back takes it, as OK does.
        Play.Do("back");
        // The small margin above 6 covers income earned in the frames after the panel opens.
        Assert.InRange(Money.researchPoints - rp, 6, 6.1);
        Assert.InRange(Money.money - money, 6, 6.1);
        rp = Money.researchPoints;
        Play.Do("press ModalPanelController.OKButton", "pause");
        // This second OK finds the reward already paid, so RP barely moves.
        Assert.InRange(Money.researchPoints - rp, 0, 0.1);

        // Restarting at once, under a minute away, still opens the panel but with no question,
        // amounts or ad button.
        Play.Start(save);
        Assert.Equal("WELCOME BACK!", Play.Shown("title"));
        Assert.Null(Play.Shown("question"));
        Assert.False(Modal.RPPlace.activeSelf || Modal.MoneyPlace.activeSelf || Modal.AdButton.gameObject.activeSelf);
    }

    [Fact]
    public void TheWelcomeBackAdButtonDoublesTheRewardSpendingOneTicketOrElseAVideo()
    {
        string save = SaveAway(1);
        // The first return spends the ticket; the second, with none left, plays the video.
        for (int i = 0; i < 2; i++)
        {
            Age(10);
            Play.Start(save);
            // The ad doubles the start reward: 2 × 6 = 12 RP on top of what was held.
            double rp = Money.researchPoints + 2 * GameController.Instance.StartRPReward;
            Play.Do("press ModalPanelController.AdButton", "wait 0.6");
            // The 0.7 margin covers the 0.6 second wait at 1 RP a second.
            Assert.InRange(Money.researchPoints - rp, 0, 0.7);
            Assert.Equal(("HERE'S YOUR REWARD:", "12"), (Play.Shown("question"), Play.Shown("RPText")));
            // The first pass spends the one ticket; the second finds 0 and stays at 0.
            Assert.Equal(0, TicketsController.Instance.NumberOfTicketsLeft);
            Assert.False(GameController.Instance.AdFromStart);
            Assert.Null(Play.Shown("LoadingAdPanel"));
            Play.Do("press ModalPanelController.OKButton", "pause");
        }
    }

    [Fact]
    public void TheGarageQuestCompletesAtLevel20AndPaysOnlyThenAndTheDriveQuestFollows()
    {
        Play.StartWithoutTutorial();
        Assert.Null(Play.Shown("questText"));
        Money.researchPoints = 1e9;
        Play.Do("call UIController.BuyBuilding 0", "call QuestUIController.ShowQuestPanel", "press ModalPanelController.OKButton");
        Assert.Equal("Quest: Upgrade your garage to level 20.", Play.Shown("questText"));
        // Only the garage's 900 RP level-1 cost is spent; opening and accepting the quest charges
        // nothing.
        Assert.Equal(1e9 - 900, Money.researchPoints);

        // Buying one level at a time stops exactly at level 20, where the quest completes.
        while (State.Garage.Level < 20)
            Play.Do("call UIController.BuyBuilding 0");
        Assert.Equal("Quest: Upgrade your garage to level 20.  Claim!", Play.Shown("questText"));
        double rp = Money.researchPoints;
        Play.Do("call QuestUIController.ShowQuestPanel");
        // The claim panel shows 105 × 300 = 31,500 RP, which OK then pays.
        Assert.Equal(("QUEST", "31.5K", "Claim"), (Play.Shown("title"), Play.Shown("RPText"), Play.Shown("OKButtonText")));
        Play.Do("press ModalPanelController.OKButton");
        Assert.Equal(rp + 105 * 300, Money.researchPoints);
        Assert.Equal("Quest: Drive your car in a race.", Play.Shown("questText"));

        Money.money = 3000;
        // 90 seconds lets the drive and race finish, which completes the drive quest.
        Play.Do("call GameController.Drive", "wait 90");
        Assert.Equal("Quest: Drive your car in a race.  Claim!", Play.Shown("questText"));
        Play.Do("call QuestUIController.ShowQuestPanel", "press ModalPanelController.OKButton");
        // After the drive quest is claimed no next quest is shown.
        Assert.Null(Play.Shown("questText"));
    }

    [Fact]
    public void TheShadowsSettingSwitchesTheShadowsAndIsSaved()
    {
        Play.StartWithoutTutorial();
        // PlayerPrefs.Folder is the current save folder, so the restart reads this run's save.
        string save = PlayerPrefs.Folder;
        GameObject shadows = GraphicsController.Instance.shadowsObject;
        Assert.False(shadows.activeSelf);
        // Setting the property switches the shadows object at once, with no frame waited.
        GraphicsController.Instance.showShadows = true;
        Assert.True(shadows.activeSelf);
        Play.Do("pause");
        Play.Start(save);
        Assert.True(GraphicsController.Instance.showShadows && GraphicsController.Instance.shadowsObject.activeSelf);
    }
}
