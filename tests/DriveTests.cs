/*
 * Plays whole game runs through the Play helper, which starts a game, runs scripted commands such
 * as call, tap, wait, back, swipe and pause, and reads the text a named UI element shows or the
 * text printed while a command runs. Each test begins with its own Play.Start or
 * StartWithoutTutorial. It then drives the car to the race, the paint shop or the dyno and checks
 * the state, money, lap record and ghost lap. The shortcuts Game, Car and Cam re-read each
 * controller's Instance on every use, so after a second Play.Start they reach the new run's
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The car, the player's touch and the race: CarMoveController, TouchControl,
/// GameServicesController and the drive in GameController.
/// </summary>
public class DriveTests
{
    // The example's race path: (60, -40) to (120, -40), (120, 40), (60, 40) and back, 280 long.
    const float RaceLength = 280f;

    static GameController Game => GameController.Instance;
    static CarMoveController Car => CarMoveController.Instance;
    static CameraMoveController Cam => CameraMoveController.Instance;

    /// <summary>
    /// Leaves exactly the drive's cost, so one drive can be paid and the money then reads 0; the
    /// second test shows that one unit less is refused.
    /// </summary>
    static void StartWithDriveMoney()
    {
        Play.StartWithoutTutorial();
        MoneyController.Instance.money = Game.DriveCost;
    }

    [Fact]
    public void ADriveRacesRoundTheTrackAndPaysThePrizeWhenTheGoalIsBeaten()
    {
        StartWithDriveMoney();
        Play.Do("call GameController.Drive");
        Assert.Equal("0", Play.Shown("MoneyText"));
        Assert.Equal("You scored 0 / 200K!", Play.Shown("DriveScoreText"));

        Play.Do("wait 14");
        Assert.Equal(GameState.Race, Game.gameState);
        // Fourteen seconds in, the car is racing, and each tap adds rppt to the drive score: two
        // taps at the 200K goal show 2 × 200K = 400K.
        MoneyController.Instance.rppt = Game.DriveGoal;
        Play.Do("tap Car", "tap Car");
        Assert.Equal("You scored 400K / 200K!", Play.Shown("DriveScoreText"));

        string printed = "";
        // Waiting in half-second steps until the race ends collects everything printed, so the
        // lap-record post is found whenever it happens.
        while (Game.gameState == GameState.Race)
            printed += Play.Printed("wait 0.5");
        // While the won score drains into the prize, the panel keeps this drive's goal.
        printed += Play.Printed("wait 2");
        Assert.EndsWith(" / 200K!", Play.Shown("DriveScoreText"));
        // Forty more seconds let the won score finish draining into the prize and the car get back
        // to its idle spot at (0, 0, -12).
        printed += Play.Printed("wait 40");
        Assert.Equal(GameState.None, Game.gameState);
        // The prize offered for this drive is the one paid, not the next drive's.
        Assert.Equal("658K", Play.Shown("ResearchPointsText"));
        Assert.Equal(1, Game.noOfSuccessfulDrives);
        Assert.Equal(new Vector3(0, 0, -12), Car.transform.position);
        Assert.True(Cam.IsCameraUp && Cam.canMove);
        // The first lap beats the new game's record: it is reported and kept as the ghost.
        Assert.InRange(Game.trackRecord, 27f, 31f);
        // The leaderboard takes the lap in milliseconds: a 28.4 s record would be posted as 28400.
        Assert.Contains("score " + Math.Round(Game.trackRecord * 1000d) + " posted to LEADERBOARD_LAP_RECORDS", printed);
        // The ghost's largest recorded race position is a full lap, within 0.1 of RaceLength.
        Assert.InRange(Game.ghostCarPositions.Values.Max(), RaceLength - 0.1f, RaceLength + 0.1f);
        // The save posts the research points' total too.
        Assert.Contains("score " + (long)StatsController.Instance.Stats.totalRPEarned + " posted to LEADERBOARD_TOTAL_RESEARCH_POINTS", Play.Printed("pause"));
        // The 658K prize alone takes the total past 6e5.
        Assert.True(StatsController.Instance.Stats.totalRPEarned > 6e5);
    }

    [Fact]
    public void ADriveShortOfTheGoalPaysNothingAndASlowerLapRacesTheGhostButKeepsTheRecord()
    {
        StartWithDriveMoney();
        // One unit short of the cost, the drive is refused: the state stays None and the question
        // shows the 3K cost.
        MoneyController.Instance.money -= 1;
        Play.Do("call GameController.Drive");
        Assert.Equal(GameState.None, Game.gameState);
        Assert.Equal("COST: 3K MONEY", Play.Shown("question"));

        MoneyController.Instance.money += 1;
        // No taps are made, so the score stays 0, below the goal; 54 s covers the whole drive and
        // the return, and nothing is paid.
        Play.Do("call GameController.Drive", "wait 54");
        Assert.Equal(GameState.None, Game.gameState);
        Assert.Equal("0", Play.Shown("ResearchPointsText"));
        Assert.Equal(0, Game.noOfSuccessfulDrives);

        // The ghost dictionary is kept by reference. The record is lowered by one second, so the
        // next lap, driven the same way, does not beat it.
        Dictionary<float, float> ghost = Game.ghostCarPositions;
        float record = Game.trackRecord - 1;
        Game.trackRecord = record;
        MoneyController.Instance.money = Game.DriveCost;
        Play.Do("call GameController.Drive", "wait 20");
        // Half way round, the ghost of the same lap is where the car is.
        Assert.Equal(GameState.Race, Game.gameState);
        Assert.True(Game.ghostCar.activeSelf);
        Assert.InRange((Game.ghostCar.transform.position - Car.transform.position).magnitude, 0f, 1f);

        string printed = Play.Printed("wait 40");
        Assert.Equal(GameState.None, Game.gameState);
        Assert.Equal(record, Game.trackRecord);
        // Assert.Same checks for the very same dictionary object, so the slower lap neither
        // replaced nor rebuilt the ghost, and its time is not posted.
        Assert.Same(ghost, Game.ghostCarPositions);
        Assert.DoesNotContain("LEADERBOARD_LAP_RECORDS", printed);
    }

    [Fact]
    public void TheDrivesToPaintAndDynoParkTheCarThereAndTheDrivesBackEndIdle()
    {
        // The paint shop and the dyno take the car once the second car is there; a saved game
        // brings them without their upgrade's model change.
        string save = Play.NewSaveFolder();
        Play.Start(save);
        TutorialController.Instance.showTutorial = false;
        // Any garage level from 20 on brings the second car, as the economy tests show, so 1000
        // only makes sure of it.
        StateController.Instance.Garage.Level = 1000;
        StateController.Instance.PaintGarage.Level = 1;
        StateController.Instance.Dyno.Level = 1;
        Play.Do("pause");
        Play.Start(save);
        TutorialController.Instance.showTutorial = false;

        Play.Do("press ModalPanelController.OKButton", "tap Paint", "wait 6");
        Assert.Equal(GameState.PhotoMode, Game.gameState);
        Assert.Equal(new Vector3(0, 0, 18), Car.transform.position);
        float heading = Car.transform.eulerAngles.y;
        Play.Do("wait 1");
        // A second later the heading has changed, so the car keeps turning while in photo mode.
        Assert.NotEqual(heading, Car.transform.eulerAngles.y);

        // Going back passes through DriveFromPaint with gettingBack set, and ends in None at the
        // idle spot once the car has arrived.
        Play.Do("back", "wait 2");
        Assert.Equal(GameState.DriveFromPaint, Game.gameState);
        Assert.True(Car.gettingBack);
        Play.Do("wait 5");
        Assert.Equal(GameState.None, Game.gameState);
        Assert.False(Car.gettingBack);
        Assert.Equal(new Vector3(0, 0, -12), Car.transform.position);

        Play.Do("tap Dyno", "wait 8");
        // Eight seconds after the dyno tap the state is still DriveToDyno: the car stays in that
        // state while it is parked at (25, 0, 18) with speed 0.
        Assert.Equal(GameState.DriveToDyno, Game.gameState);
        Assert.Equal(0f, Car.speed);
        Assert.Equal(new Vector3(25, 0, 18), Car.transform.position);
        // Parked on the rollers, the wheels spin.
        Quaternion wheel = Car.wheels[0].rotation;
        Play.Do("wait 0.1");
        Assert.NotEqual(wheel, Car.wheels[0].rotation);
        // Coming back from the dyno ends in None at the idle spot, as it does from the paint shop.
        Play.Do("back", "wait 8");
        Assert.Equal(GameState.None, Game.gameState);
        Assert.Equal(new Vector3(0, 0, -12), Car.transform.position);
    }

    [Fact]
    public void ARacePositionIsMeasuredAlongTheRacePathAndStopsAtItsEnd()
    {
        Play.StartWithoutTutorial();
        Assert.Equal(new Vector3(60, 0, -40), Car.GetRacePosition(0));
        // Position 70 runs past the 60-long first leg, from x 60 to 120, and goes 10 along the
        // second leg, from z -40 toward 40, giving (120, 0, -30); 330 is past the 280-long path
        // and gives its end, which is also its start.
        Assert.Equal(new Vector3(120, 0, -30), Car.GetRacePosition(70));
        Assert.Equal(new Vector3(60, 0, -40), Car.GetRacePosition(RaceLength + 50));
    }

    [Fact]
    public void TouchesReachTheirSubscribers()
    {
        Play.StartWithoutTutorial();
        Stats stats = StatsController.Instance.Stats;
        SoundsController sounds = SoundsController.Instance;
        GameObject touched = null;
        // The handler records the touched object: the car after a car tap, and null after a touch
        // on empty screen.
        TouchControl.Instance.OnTouch += (g, at) => touched = g;

        Play.Do("tap Car", "wait 1");
        // One tap on the car at the start gives 5 research points and counts both as a tap and as
        // a car tap; the click sound and the touch particles near the car follow.
        Assert.Equal("5", Play.Shown("ResearchPointsText"));
        Assert.Equal((1, 1), (stats.taps, stats.tapsOnCar));
        Assert.Equal(Car.gameObject, touched);
        Assert.Contains(sounds.soundsAudioSource.clip, sounds.clickSounds);
        Assert.InRange((ParticlesController.Instance.TouchParticles.transform.position - Car.transform.position).magnitude, 0f, 4f);

        // Tapping the garage lowers the camera and opens its panel, and it counts as a tap but not
        // as a car tap.
        Play.Do("tap Garage", "wait 1");
        Assert.True(Cam.IsCameraDown);
        Assert.True(UIController.Instance.GaragePanel.activeSelf);

        // A touch where the camera sees nothing gives null: the garage's handler raises the camera.
        TouchAt(Vector2.zero);
        Play.Do("wait 1");
        Assert.Null(touched);
        Assert.Same(sounds.tapOnGroundSound, sounds.soundsAudioSource.clip);
        // Taps went from 1 to 3: the garage tap and the empty touch each counted once.
        Assert.Equal((3, 1), (stats.taps, stats.tapsOnCar));
        Assert.True(Cam.IsCameraUp);
        Assert.False(UIController.Instance.GaragePanel.activeSelf);

        Vector3 before = Cam.transform.position;
        // A 100-pixel swipe in x moves the camera toward higher x and is not counted as a tap.
        Play.Do("swipe 100 0", "wait 1");
        Assert.True(Cam.transform.position.x > before.x);
        Assert.Equal(3, stats.taps);
    }

    /// <summary>
    /// Feeds one tap by hand: a Began touch and then an Ended touch at the same point with finger
    /// 0, each followed by one frame, so that each phase is seen in a frame of its own.
    /// </summary>
    static void TouchAt(Vector2 at)
    {
        Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
        Host.Frame();
        Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Ended });
        Host.Frame();
    }
}
