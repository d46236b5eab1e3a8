/*
 * Checks the idle economy through the same Play helper: buying parts, buildings and sponsors with
 * UIController calls, hiring staff, the cost formulas, research and money per second, and what a
 * save keeps. Most tests set levels and balances directly on StateController and MoneyController,
 * run commands, and then compare the text a UI element shows, so both the numbers and their
 * formatting are checked. Saves are tested by pausing, restarting from the same folder with
 * Play.Start, and backdating a slot's date with Play.EditSave. The last test only checks that the
 * string cipher undoes itself.
 */
using System;
using UnityEngine;
using Xunit;

public class EconomyTests
{
    static StateController State => StateController.Instance;
    static MoneyController Money => MoneyController.Instance;

    [Fact]
    public void BuyPartButtonBuysTheFrontTiresAt450ResearchPointsAndResearchPerSecondRises()
    {
        Play.StartWithoutTutorial();
        // 449 is one short of the 450 that the first front-tire level costs, so nothing is bought.
        Money.researchPoints = 449;
        Play.Do("call UIController.BuyPart 0");
        Assert.Equal(0, State.FTires.Level);

        Money.researchPoints = 450;
        Play.Do("call UIController.BuyPart 0");
        Assert.Equal(1, State.FTires.Level);
        Assert.Equal("0", Play.Shown("ResearchPointsText"));
        Assert.Equal("1 per sec", Play.Shown("RPPerSecondText"));
        Play.Do("tap Garage", "wait 3");
        // The next level costs a quarter more: 450 × 1.25 = 562.5, shown as 562.
        Assert.StartsWith("Front Tires  Lvl 1  Cost: 562 ", Play.Shown("Part 0"));
    }

    [Fact]
    public void TheGaragesLevelRaisesResearchPerTap()
    {
        Play.StartWithoutTutorial();
        // 900 research points are enough for the first garage level, which raises each tap from 5
        // to 10.
        Money.researchPoints = 900;
        Play.Do("call UIController.BuyBuilding 0");
        Assert.Equal("10 per tap", Play.Shown("RPPerTapText"));
        Play.Do("tap Car", "wait 1");
        Assert.Equal("10", Play.Shown("ResearchPointsText"));
    }

    [Fact]
    public void ASponsorPaidInResearchPointsBringsMoneyPerSecond()
    {
        Play.StartWithoutTutorial();
        // The first sponsor takes all 50000 research points and pays money instead of research.
        Money.researchPoints = 50000;
        Play.Do("call UIController.BuySponsor 0");
        Assert.Equal(1, State.S1.Level);
        Assert.Equal("0", Play.Shown("ResearchPointsText"));
        Assert.Equal("1 per sec", Play.Shown("MoneyPerSecondText"));
        // At 1 money per second, 5.1 s gives 5 money.
        Play.Do("wait 5.1");
        Assert.Equal("5", Play.Shown("MoneyText"));
    }

    [Fact]
    public void AHireNeedsItsPartsLevelAndThenDoublesThatPartsResearch()
    {
        Play.StartWithoutTutorial();
        Money.researchPoints = 1e6;
        for (int i = 0; i < 4; i++)
            Play.Do("call UIController.BuyPart 0");
        // Four front-tire levels are too few for the first hire, so it is refused; the fifth level
        // lets it through. Five levels give 5 per second, one each, and the hire doubles that to
        // 10.
        Play.Do("call UIController.HirePerson 0");
        Assert.False(State.FTires1Guy.bought);

        Play.Do("call UIController.BuyPart 0");
        string before = Play.Shown("RPPerSecondText");
        Play.Do("call UIController.HirePerson 0");
        Assert.True(State.FTires1Guy.bought);
        Assert.Equal("5 per sec", before);
        Assert.Equal("10 per sec", Play.Shown("RPPerSecondText"));
        Play.Do("tap Office", "wait 3");
        // The office row for this hire ends with its x2 bonus and a check mark.
        Assert.EndsWith("x2  \u2713", Play.Shown("Person 0"));
    }

    [Fact]
    public void AGarageLevelReachingItsThresholdSwapsTheModelAndBringsTheSecondCar()
    {
        Play.StartWithoutTutorial();
        // Level 19 is one below the threshold of 20, so a single purchase crosses it and swaps the
        // garage model.
        State.Garage.Level = 19;
        Money.researchPoints = 1e6;
        Play.Do("tap Garage", "wait 3", "call UIController.BuyBuilding 0", "wait 3");
        Assert.Equal(20, State.Garage.Level);
        Assert.False(Host.Find("Garage Model 1").activeSelf);
        Assert.True(Host.Find("Garage Model 2").activeSelf);
        Assert.True(Host.Find("garageLeft").activeSelf);
        Assert.True(State.HaveTwoCars);
    }

    [Fact]
    public void PauseSavesAndANewRunBringsBackLevelsBalancesStaffAndStats()
    {
        string save = Play.NewSaveFolder();
        Play.Start(save);
        TutorialController.Instance.showTutorial = false;
        Money.researchPoints = 1e6;
        Money.money = 1e6;
        // At 19, the building purchase below takes the garage to 20, so the second car is there
        // before the save.
        State.Garage.Level = 19;
        Play.Do("tap Car", "wait 1", "call UIController.BuyBuilding 0", "call UIController.BuySponsor 0", "call UIController.BuyBuilding 2");
        // The hire below comes after the five front-tire levels it needs; RTires is set to 10
        // directly, without buying.
        for (int i = 0; i < 5; i++)
            Play.Do("call UIController.BuyPart 0");
        State.RTires.Level = 10;
        Play.Do("call UIController.HirePerson 0", "wait 2", "pause");
        string rp = Play.Shown("ResearchPointsText"), money = Play.Shown("MoneyText");
        Stats stats = StatsController.Instance.Stats;

        Play.Start(save);
        // Garage 20 comes from building 0, Dyno level 1 from building 2, and S1 from sponsor 0.
        Assert.Equal((5, 20, 1, 1, true), (State.FTires.Level, State.Garage.Level, State.Dyno.Level, State.S1.Level, State.FTires1Guy.bought));
        Assert.Equal(rp, Play.Shown("ResearchPointsText"));
        Assert.Equal(money, Play.Shown("MoneyText"));
        Assert.True(Host.Find("Garage Model 2").activeSelf);
        // Each part shows the model of its loaded level.
        Assert.Equal("Models/F1/Materials/Tire Model 2", CarModelController.Instance.RearRightTiresModelR.GetComponent<MeshRenderer>().material.name);
        Assert.True(State.CanDriveToDyno);
        Stats loaded = StatsController.Instance.Stats;
        // One car tap gives tapsOnCar 1, and the two Play.Start calls give two game starts; the
        // waits of 1 and 2 seconds give at least 3 s in game.
        Assert.Equal((1, 2), (loaded.tapsOnCar, loaded.noOfGameStarts));
        Assert.Equal(stats.totalRPSpent, loaded.totalRPSpent);
        Assert.True(loaded.FTiresTotalRP > 0 && loaded.timeSpentInGame >= 3);
    }

    [Fact]
    public void TheNewestOfTheSaveSlotsIsLoaded()
    {
        string save = Play.NewSaveFolder();
        Play.Start(save);
        Money.researchPoints = 100;
        // Two slots are written, first with 100 and then with 300; after slot sc is backdated by
        // five minutes, the test expects the 300 saved last to be loaded as the newest.
        SaveController.Instance.Save();
        Money.researchPoints = 300;
        SaveController.Instance.Save(true, true);
        Play.EditSave("sc", sc => sc.DateString = DateTime.Now.AddMinutes(-5).ToString());

        Play.Start(save);
        Assert.Equal("300", Play.Shown("ResearchPointsText"));
    }

    [Fact]
    public void OfflineIncomeCountsAtMost24HoursAndAtMostTheFullOfficeBonus()
    {
        string save = Play.NewSaveFolder();
        Play.Start(save);
        Money.researchPoints = 1012;
        // 1012 = 450 + 562, exactly two front-tire levels, which give 2 per second.
        Play.Do("call UIController.BuyPart 0", "call UIController.BuyPart 0");
        State.Office.Level = 150;
        Play.Do("pause");
        Play.EditSave("sc", sc => sc.DateString = DateTime.Now.AddHours(-30).ToString());

        Play.Start(save);
        // The save is dated 30 hours back, but only 24 hours count: 24 × 3600 × 2 = 172800, shown
        // as 172.8K, and the same sum is added to the front tires' research total.
        Assert.Equal(24 * 3600 * 2, GameController.Instance.StartRPReward);
        Assert.Equal("172.8K", Play.Shown("RPText"));
        Assert.Equal(24 * 3600 * 2, StatsController.Instance.Stats.FTiresTotalRP, 1);
    }

    [Fact]
    public void ALevelCostsAQuarterMoreThanTheLastTimesTheYearAndTheWindTunnelAFifthUnrounded()
    {
        Play.StartWithoutTutorial();
        GameController.Instance.year = 2017;
        GameController.Instance.yearMultiplier = 2;
        State.FTires.Level = 2;
        State.WindTunnel.Level = 1;
        State.Office.Level = 1;
        // With a year multiplier of 2, front tires at level 2 cost 450 × 2 × 1.25² = 1406.25,
        // rounded to 1406. The wind tunnel's level 1 costs 1e6 × 2 × 1.2 = 2.4e6 with no rounding,
        // with 1.2f widened to double and compared to 6 places. The office's level 1 costs 25000 ×
        // 2 × 1.25 = 62500.
        Assert.Equal(Math.Round(450 * 2 * 1.5625), State.FTires.CurrentCost);
        Assert.Equal(1e6 * 2 * Math.Pow(1.2f, 1), State.WindTunnel.CurrentCost, 6);
        Assert.Equal(Math.Round(25000 * 2 * 1.25), State.Office.CurrentCost);
        // The first front-tire hire is expected to cost 12600 under these settings.
        Assert.Equal(12600, State.FTires1Guy.CurrentCost);
    }

    [Fact]
    public void PartResearchSumsItsLevelsTimesEachHireAndTheWindTunnel()
    {
        Play.StartWithoutTutorial();
        State.FTires.Level = 20;
        State.FTires1Guy.bought = true;
        State.FTires2Guy.bought = true;
        Money.money = 1e9;
        // Building 3 is bought ten times with money; each purchase is a wind tunnel level.
        for (int i = 0; i < 10; i++)
            Play.Do("call UIController.BuyBuilding 3");

        // Levels add round(1.03^i) for i from 0 to 19: 1.03^13 ≈ 1.47 rounds to 1 and 1.03^14 ≈
        // 1.51 rounds to 2, so the sum is 14 × 1 + 6 × 2 = 26. That sum is doubled for the first
        // hire, multiplied by the second hire's bonus, and multiplied by 1.02 for each of the ten
        // wind tunnel levels.
        double levels = 0;
        for (int i = 0; i < 20; i++)
            levels += Math.Round(Math.Pow(1.03f, i));
        Assert.Equal(levels * 2 * State.FTires2Guy.BonusToGet * Math.Pow(1.02f, 10), Money.rpps, 6);
    }

    [Fact]
    public void APrestigeResetPutsPartsStaffSponsorsAndBuildingsBackToTheirStart()
    {
        Play.StartWithoutTutorial();
        State.Garage.Level = 20;
        State.FTires.Level = 10;
        State.FTires1Guy.bought = true;
        State.S1.Level = 3;
        // The reset goes ahead only once the modal panel's OK button confirms it, and five seconds
        // let it finish.
        Play.Do("call GameController.ConfirmReset false", "wait 1", "press ModalPanelController.OKButton", "wait 5");
        Assert.Equal((0, 0, false, 0), (State.Garage.Level, State.FTires.Level, State.FTires1Guy.bought, State.S1.Level));
        Assert.True(Host.Find("Garage Model 1").activeSelf);
        Assert.False(Host.Find("garageLeft").activeSelf);
        // Part.totalSpeedBonus is static, so the reset itself must put it back to 1; with the
        // sponsor back at level 0, no money comes per second.
        Assert.Equal(1f, Part.totalSpeedBonus);
        Assert.Equal("0 per sec", Play.Shown("MoneyPerSecondText"));
    }

    [Fact]
    public void EncryptDecryptTwiceGivesTheInputBack()
    {
        string json = "{\"RP\":12.5,\"DateString\":\"1/2/2024 10:00:00\"}";
        // One pass must change the text and a second pass must give it back exactly, so the cipher
        // is its own inverse.
        Assert.NotEqual(json, json.EncryptDecrypt());
        Assert.Equal(json, json.EncryptDecrypt().EncryptDecrypt());
    }
}
