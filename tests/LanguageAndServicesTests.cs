/*
 * Checks the game's texts and the services behind its panels: help panels, a language switch that
 * persists, ad rewards paid by video or ticket, reminders scheduled on pause, the lap record with
 * its ghost, the ground-tap sound, the daily streak and back-button navigation. Many checks read
 * Play.Printed, the log produced by one scripted step, to see which service calls a step made.
 * Tests that need a second run pause to save, then Play.Start the same folder. The first panel
 * after that start is the welcome-back one, closed with OK before anything else.
 */
using System;
using System.Linq;
using GameDevWare.Serialization;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's texts, and the jobs that go through the SDK stand-ins: help panels, ads, reminders,
/// the lap record, sounds, the daily reward and the building panels.
/// </summary>
public class LanguageAndServicesTests
{
    [Fact]
    public void EveryHelpIconOpensItsPanelInEnglishWithThePartLevelsFilledIn()
    {
        Play.StartWithoutTutorial();
        // Each HelpUIs value has an icon named "Help" plus the value, so a new value needs a
        // matching icon.
        foreach (HelpUIs help in Enum.GetValues(typeof(HelpUIs)))
        {
            Play.Do("tap Help" + help);
            Assert.False(string.IsNullOrEmpty(Play.Shown("title")), help + " opens no panel");
            // A leftover "{0}" means a level was not filled into the text; a panel without a
            // question counts as empty.
            Assert.DoesNotContain("{0}", Play.Shown("question") ?? "");
            Play.Do("press ModalPanelController.OKButton");
            Assert.Null(Play.Shown("title"));
        }
        Play.Do("tap HelpFTires");
        Assert.Equal("FRONT TIRES", Play.Shown("title"));
        Assert.Equal("EACH LEVEL EARNS YOU MORE RESEARCH POINTS EVERY SECOND. THE PART GETS A NEW LOOK AT LEVELS "
            + StateController.Instance.FTires.Thresholds + ".", Play.Shown("question"));
        Play.Do("press ModalPanelController.OKButton");

        // Only the year panel acts: with the gearbox bought its OK leads to the year reset.
        StateController.Instance.Gearbox.Level = 1;
        Play.Do("tap HelpYear", "press ModalPanelController.OKButton", "wait 0.5");
        Assert.Equal("ARE YOU SURE?", Play.Shown("title"));
        Assert.StartsWith("MOVE ON TO THE 2017 SEASON?", Play.Shown("question"));
    }

    [Fact]
    public void TheLanguageButtonTurnsTheTextsPolishAndTheNextRunKeepsIt()
    {
        Play.StartWithoutTutorial();
        string save = PlayerPrefs.Folder;
        // ChangeLanguage true moves to the next language, which here is Polish.
        Play.Do("call LanguageController.ChangeLanguage true", "tap HelpRP");
        Assert.Equal("Polski", Play.Shown("currentLanguage"));
        Assert.Equal("5 na dotknięcie", Play.Shown("RPPerTapText"));
        // The Polish title is kept so that the later switch can be shown to leave it as it is.
        string title = Play.Shown("title");
        Assert.NotEqual("RESEARCH POINTS", title);
        Play.Do("pause");

        Play.Start(save);
        Assert.Equal("Polski", Play.Shown("currentLanguage"));
        Assert.Equal("5 na dotknięcie", Play.Shown("RPPerTapText"));
        // A language without texts keeps the current ones.
        Play.Do("press ModalPanelController.OKButton", "call LanguageController.ChangeLanguage true", "tap HelpRP");
        Assert.Equal(title, Play.Shown("title"));
    }

    [Fact]
    public void AnAdOffersVideoPaysItsRewardAndATicketPaysWithoutAVideo()
    {
        Play.StartWithoutTutorial();
        // After 130 seconds an ad offer is showing with its RP amount.
        Play.Do("wait 130");
        string offered = Play.Shown("AdRewardText");
        Assert.NotNull(offered);
        double before = MoneyController.Instance.researchPoints;
        string log = Play.Printed("call UIController.WatchAd");
        double reward = MoneyController.Instance.researchPoints - before;
        Assert.True(reward > 0);
        // The shown offer is the paid reward formatted by ToGoodString, so the text and the
        // payment must match exactly.
        Assert.Equal(offered, reward.ToGoodString(true));
        Assert.Contains("rewarded video played", log);
        // The logged amount is the reward cast to float, as the resource event records it.
        Assert.Contains("resource event Source RP " + (float)reward + " adReward offeredAd", log);
        Assert.Equal("VIDEO REWARD", Play.Shown("title"));
        Play.Do("press ModalPanelController.OKButton");

        TicketsController.Instance.NumberOfTicketsLeft = 1;
        Play.Do("wait 130");
        Assert.Equal("Tickets left: 1", Play.Shown("TicketsText"));
        before = MoneyController.Instance.researchPoints;
        log = Play.Printed("call UIController.WatchAd");
        Assert.True(MoneyController.Instance.researchPoints > before);
        Assert.DoesNotContain("rewarded video played", log);
        // With a ticket the reward is paid without any video, and the ticket count drops from 1 to
        // 0.
        Assert.Equal(0, TicketsController.Instance.NumberOfTicketsLeft);
        // After a ticket the offers go on, as after a video.
        Play.Do("press ModalPanelController.OKButton", "wait 130");
        Assert.NotNull(Play.Shown("AdRewardText"));
    }

    [Fact]
    public void PausingSchedulesTheRemindersWithTheIncomeAndResumingCancelsThem()
    {
        Play.StartWithoutTutorial();
        // One part earns 1 RP a second; an office at level 50 keeps half of it while away.
        MoneyController.Instance.researchPoints = 1000;
        StateController.Instance.Office.Level = 50;
        Play.Do("call UIController.BuyPart 0");
        string log = Play.Printed("pause");
        // Each reminder line has the form "[Notifications] in 4h: …", so the third word is its
        // delay.
        string[] reminders = log.Split('\n').Where(l => l.StartsWith("[Notifications] in ")).ToArray();
        Assert.Equal(new[] { "4h:", "23h:", "72h:" }, reminders.Select(l => l.Split(' ')[2]));
        // Away time counts for a day at most.
        Assert.Equal(new[] { "7.2K", "41.4K", "43.2K" }, reminders.Select(l => l.Split("You have ")[1].Split(' ')[0]));
        // Resuming cancels all three reminders scheduled on pause.
        Assert.Contains("[Notifications] 3 cancelled", Play.Printed("resume"));
    }

    [Fact]
    public void ALapRecordAndItsGhostAreKeptAcrossRuns()
    {
        Play.StartWithoutTutorial();
        string save = PlayerPrefs.Folder;
        MoneyController.Instance.money = 1000000;
        // A million money covers the drive, and 60 seconds let the lap finish so a record and
        // ghost path are stored.
        Play.Do("call GameController.Drive", "wait 60");
        float record = GameController.Instance.trackRecord;
        Assert.True(record > 0 && record < 999);
        // The ghost is compared as serialized JSON, so each position must survive the save
        // unchanged.
        string ghost = Json.SerializeToString(GameController.Instance.ghostCarPositions);
        Play.Do("pause");

        Play.Start(save);
        Assert.Equal(record, GameController.Instance.trackRecord);
        Assert.Equal(ghost, Json.SerializeToString(GameController.Instance.ghostCarPositions));
        MoneyController.Instance.money = 1000000;
        Play.Do("press ModalPanelController.OKButton", "call GameController.Drive", "wait 15");
        // On the next drive the ghost car appears within 15 seconds.
        Assert.True(GameController.Instance.ghostCar.activeSelf);
    }

    [Fact]
    public void ATapOnTheGroundSoundsItsClip()
    {
        Play.StartWithoutTutorial();
        Play.Do("tap driveToRacetrackPath point 1");
        SoundsController sounds = SoundsController.Instance;
        Assert.Same(sounds.tapOnGroundSound, sounds.soundsAudioSource.clip);
        Assert.True(sounds.soundsAudioSource.isPlaying);
    }

    [Fact]
    public void TheDailyRewardOpensWithItsAmountAndPaysItAndAMissedDayEndsTheStreak()
    {
        Play.StartWithoutTutorial();
        string save = PlayerPrefs.Folder;
        // One day ago continues the streak, making this day 2 in a row.
        StartSavedDaysAgo(save, 1);
        // Behind the welcome-back panel a tap reaches no scene object: the bonus waits.
        Play.Do("tap everyDayBonus", "tap Car");
        Assert.True(Host.Find("everyDayBonus").activeSelf);
        Assert.Equal(0, StatsController.Instance.Stats.tapsOnCar);
        Play.Do("press ModalPanelController.OKButton", "tap everyDayBonus");
        Assert.Equal("YOU'RE BACK FOR DAY 2 IN A ROW! HERE'S YOUR DAILY BONUS.", Play.Shown("question"));
        Assert.Equal("1M", Play.Shown("RPText"));
        Assert.Equal("Thanks!", Play.Shown("OKButtonText"));
        Play.Do("press ModalPanelController.OKButton", "wait 1");
        // The 1M reward is added to RP that started at 0, so the total shown is exactly 1M.
        Assert.Equal("1M", Play.Shown("ResearchPointsText"));
        Assert.Null(Play.Shown("title"));

        StartSavedDaysAgo(save, 2);
        // Two days away breaks the streak: the count resets to 1 and no bonus is offered.
        Assert.False(Host.Find("everyDayBonus").activeSelf);
        Assert.Equal(1, GameController.Instance.noOfDaysInARow);
    }

    [Fact]
    public void TappingTheGarageBringsItsPanelOutAndBackRaisesTheCamera()
    {
        Play.StartWithoutTutorial();
        Play.Do("tap Garage", "wait 2");
        Assert.StartsWith("Front Tires", Play.Shown("Part 0"));
        Assert.False(CameraMoveController.Instance.IsCameraUp);
        Play.Do("back", "wait 2");
        Assert.Null(Play.Shown("Part 0"));
        // The first back only closes the panel and raises the camera; a second back, with nothing
        // open, requests quit.
        Assert.False(EngineHost.QuitRequested);
        Assert.True(CameraMoveController.Instance.IsCameraUp);
        Play.Do("back");
        Assert.True(EngineHost.QuitRequested);
    }

    /// <summary>
    /// Saves the run as if it were the given number of days ago, and starts the next run on it.
    /// </summary>
    static void StartSavedDaysAgo(string save, int days)
    {
        Play.Do("pause");
        // Only slots present in PlayerPrefs are edited, with their keys passed through
        // EncryptDecrypt as the save stores them, so all copies carry the same date.
        foreach (string slot in new[] { "sc", "scAuto", "scAuto2" }.Where(s => PlayerPrefs.HasKey(s.EncryptDecrypt())))
            Play.EditSave(slot, sc => sc.DateString = DateTime.Now.AddDays(-days).ToString());
        Play.Start(save);
    }
}
