/*
 * Runs the drive minigame and the reset cycle around it. A timed offer leads to Drive(), which
 * charges DriveCost and moves the camera; PrepareToRace then sets gameState, whose setter switches
 * paths, panels and coroutines for each stage. During Race, Update and OnTouch raise
 * currentDriveScore, Timer counts driveElapsed, RecordRace samples distances and DriveGhost
 * replays the stored best run. EndDriving compares the score with DriveGoal, pays the prize into
 * researchPoints and clears the drive state. Resets multiply resetBonus or set yearMultiplier, and
 * offline income is computed on resume from the time saved on pause.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using System.Linq;
using UnityEngine.Events;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Finds the scene's GameController on first access and caches it, so later reads skip the
    /// search; it yields null while no such object exists.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (!_instance)
                _instance = UnityEngine.Object.FindObjectOfType<GameController>();

            return GameController._instance;
        }
    }

    private static GameController _instance;

    /// <summary>
    /// Both map elapsed race seconds to distance along the race path; ghostCarPositions is the run
    /// DriveGhost replays, and null or empty means no ghost is shown.
    /// </summary>
    public Dictionary<float, float> ghostCarPositions;
    public Dictionary<float, float> recordedCarPositions;

    public GameObject ghostCar;

    public GameObject racePath;

    /// <summary>
    /// Seconds between samples in RecordRace; a smaller step gives more keys and a smoother ghost.
    /// </summary>
    public float ghostCarStep = 0.1f;

    public GameObject driveToRacetrackPath;
    public GameObject driveFromRacetrackPath;
    public GameObject driveToPaintPath;
    public GameObject driveFromPaintPath;
    public GameObject driveToDynoPath;
    public GameObject driveFromDynoPath;

    public GameObject raceLights;

    public Vector3 raceCameraPosition;
    public Vector3 raceCameraRotation;

    public GameObject[] rollers;

    public GameObject newRecordText;

    public GameObject Hand3D;

    public GameObject everyDayBonus;

    public bool showEveryDayReward = false;
    public double everyDayBonusReward = 0;

    /// <summary>
    /// While year is 2016 this is 1 whatever yearMultiplier holds; after a year reset sets year to
    /// 2017, the value ResetGame computed takes effect in DriveCost.
    /// </summary>
    public double YearMultiplier
    {
        get
        {
            if (year == 2016)
                return 1;
            else
                return yearMultiplier;
        }
    }
    public double yearMultiplier = 1;
    public int year;

    public bool showingResetBonus = false;
    public bool showingRateOffer = false;

    public int noOfDrives = 0;
    public int noOfSuccessfulDrives = 0;
    public int noOfDaysInARow = 0;
    public int noOfResets = 0;
    public int noOfResetsInYear = 0;

    private bool OfferingDrive = false;

    public bool ratedGame = false;

    public double resetBonus;
    public float minRateOfferWait = 180;
    public float maxRateOfferWait = 360;
    public float minResetBonusOfferWait = 180;
    public float maxResetBonusOfferWait = 240;

    public bool ClickedYear
    {
        get
        {
            return _clickedYear;
        }
        set
        {
            // Setting true hides the hand only while the gearbox level is 0, but with year 2017 it
            // is hidden on any set; the null checks let this run before StateController and its
            // Gearbox exist.
            if ((value && StateController.Instance != null && StateController.Instance.Gearbox != null 
                && StateController.Instance.Gearbox.Level == 0) || year == 2017)
                Hand3D.SetActive(false);
            _clickedYear = value;
        }
    }
    private bool _clickedYear = false;

    public float CurrentSingleResetBonus
    {
        get
        {
            float currentBonus = 1f;
            // The base comes from the first part in this chain with a level above 0, not from the
            // largest value, then its excess over 1 is divided by resets this year plus one.
            // Example: Engine level 1 and noOfResetsInYear 1 give (4 - 1) / 2 + 1 = 2.5; with no
            // parts it stays 1, which StartConfirmation treats as no bonus.
            if (StateController.Instance.Engine.Level > 0)
                currentBonus = 4f;
            else if (StateController.Instance.Aerodynamics.Level > 0)
                currentBonus = 3.5f;
            else if (StateController.Instance.ERS.Level > 0)
                currentBonus = 3f;
            else if (StateController.Instance.RWing.Level > 0)
                currentBonus = 2.5f;
            else if (StateController.Instance.Gearbox.Level > 0)
                currentBonus = 2f;
            else if (StateController.Instance.Brakes.Level > 0)
                currentBonus = 1.6f;
            else if (StateController.Instance.Fluids.Level > 0)
                currentBonus = 1.4f;
            else if (StateController.Instance.FWing.Level > 0)
                currentBonus = 1.2f;
            else if (StateController.Instance.Chasis.Level > 0)
                currentBonus = 1.1f;

            currentBonus = (currentBonus - 1) / (noOfResetsInYear + 1) + 1;

            return currentBonus;
        }
    }
    
    public double currentDriveScore = 0;
    public double currentDrivePrize = 0;
    public double DriveGoal
    {
        get
        {
            // The 1.88f float literal is widened to double, so the base is close to but not
            // exactly 1.88. Example: 0 successes give 200000; 2 give about 706880.
            return (200000 * Math.Pow(1.88f, noOfSuccessfulDrives));
        }
    }
    public double DriveCost
    {
        get
        {
            if (IAPController.Instance.BoughtDriveForFree)
                return 0;
            // Example: one success and YearMultiplier 1 give 3000 * 1.94 = about 5820; a bought
            // free drive makes every drive cost 0.
            return 3000 * YearMultiplier * Math.Pow(1.94f, noOfSuccessfulDrives);
        }
    }
    public double TutorialDrivePrize
    {
        get
        {
            // rpps times 60 plus rppt times 300, so the tutorial prize scales with current income
            // instead of with the success count.
            return MoneyController.Instance.rpps * 60 + MoneyController.Instance.rppt * 60 * 5;
        }
    }

    public double DrivePrize
    {
        get
        {
            // Before the reset and earnings bonuses this is 3.29 times DriveGoal at every success
            // count, since both grow by the same base.
            return 658000 * Math.Pow(1.88f, noOfSuccessfulDrives) * Instance.resetBonus * IAPController.Instance.EarningsBonus;
        }
    }
    
    public float minDriveOfferWait;
    public float maxDriveOfferWait;
    public float DriveOfferWait
    {
        get
        {
            // Only on the first game start, before any offer has been shown, is the range
            // quartered: with limits 60 and 120 the first wait falls between 15 and 30 seconds.
            float wait = 1f;
            if (StatsController.Instance.Stats.noOfGameStarts != 1 || showedFirstOffer)
                wait = UnityEngine.Random.Range(minDriveOfferWait, maxDriveOfferWait);
            else
                wait = UnityEngine.Random.Range(minDriveOfferWait / 4f, maxDriveOfferWait / 4f);

			return wait;
		}
	}

	public double StartRPReward = 0;
	public double StartMoneyReward = 0;

	public bool AdFromStart = false;

	public float driveElapsed = 0f;
	public float trackRecord = 0f;

	/// <summary>
	/// lastCoroutine holds the running Timer so StopTimer can stop it; driveCoroutine holds a
	/// pending WaitForDriveOffer and is cleared when that finishes, which Start checks before
	/// starting another.
	/// </summary>
	private Coroutine lastCoroutine;
	private Coroutine driveCoroutine;

	private DateTime prevDate;
	/// <summary>
	/// driving is true from Drive() until EndDriving starts and keeps OnCameraUp and CheckTaps
	/// active; tapping is set by OnTouch and cleared by CheckTaps each second.
	/// </summary>
	private bool driving;
	private bool tapping;
	private bool showedFirstOffer = false;

	private GameState _gameState = GameState.None;
	
	public GameState gameState
	{
		get { return _gameState; }
		set
		{
			// Nothing happens when the same state is set again. _gameState is assigned only after
			// the switch, so coroutines started in a case run their first step while the old state
			// is still visible.
			if (_gameState != value)
			{
				switch (value)
				{
					case GameState.None:
						// Offers that were slid away when a drive began are slid back if their
						// flags still mark them as showing; the paint, dyno and from-race paths
						// are switched off.
						if (AdController.Instance.showingAdOffer)
							UIController.Instance.SlideAdOffer(true);
						if (IAPController.Instance.ShowingBuyOffer)
							UIController.Instance.SlideBuyOffer(true);
						if (showingRateOffer)
							UIController.Instance.SlideRateOffer(true);
						if (showingResetBonus)
							UIController.Instance.SlideResetBonusOfferOut(true);
                        driveToPaintPath.SetActive(false);
                        driveFromPaintPath.SetActive(false);
                        driveToDynoPath.SetActive(false);
                        driveFromDynoPath.SetActive(false);
                        driveFromRacetrackPath.SetActive(false);
                        break;
					case GameState.DriveToRace:
						// Entering the drive hides every offer and the quest, switches to the
						// drive camera, hides the timer, progress and top panels, and points the
						// car at the path to the racetrack.
						UIController.Instance.DrivePanelSetActive(true);
						UIController.Instance.SlideAdOffer(false);
						UIController.Instance.SlideBuyOffer(false);
						UIController.Instance.SlideRateOffer(false);
						UIController.Instance.SlideResetBonusOfferOut(false);
						QuestUIController.Instance.ActivateQuest(false);

						CameraMoveController.Instance.SetDriveCamera(true);
						AnimationController.Instance.SetTimeTextAnimationValues(false, false);
						AnimationController.Instance.SetProgressPanelAnimationValue(false);
						AnimationController.Instance.HideTopPanel(true);
						
						driveToRacetrackPath.SetActive(true);

						CarMoveController.Instance.activePath = ActivePath.DriveToRacetrackPath;
						break;
					case GameState.CountdownToRace:
						// While the tutorial is at OfferedDrive, the countdown waits until the
						// tutorial reaches the Drive step or ends.
						if (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.OfferedDrive)
							StartCoroutine(WaitForTutorialToEnd());
						else
							StartCountdown();
						break;
					case GameState.Race:
						// RecordRace and DriveGhost start while the old state is still set, which
						// is why each begins by waiting for the state to change.
						CameraMoveController.Instance.canMove = false;
						AnimationController.Instance.SetBonusAnimationValue(false, false);
						AnimationController.Instance.SetTimeTextAnimationValues(false, true); 
						StartCoroutine(CheckTaps());
						StartCoroutine(RecordRace());
						StartCoroutine(DriveGhost());
						racePath.SetActive(true);
						CarMoveController.Instance.activePath = ActivePath.RacePath;
						StartTimer();
						break;
					case GameState.DriveFromRace:
						StartCoroutine(EndDriving());
						break;
                    // Each paint and dyno case turns off the other three paint and dyno paths
                    // before enabling its own, leaving at most one of those four active; the
                    // racetrack paths are left alone.
                    case GameState.DriveToPaint:
                        driveFromPaintPath.SetActive(false);
                        driveToDynoPath.SetActive(false);
                        driveFromDynoPath.SetActive(false);
                        driveToPaintPath.SetActive(true);
                        CarMoveController.Instance.activePath = ActivePath.DriveToPaintPath;
                        break;
                    case GameState.DriveFromPaint:
                        driveToPaintPath.SetActive(false);
                        driveToDynoPath.SetActive(false);
                        driveFromDynoPath.SetActive(false);
                        driveFromPaintPath.SetActive(true);
                        CarMoveController.Instance.activePath = ActivePath.DriveFromPaintPath;
                        break;
                    case GameState.DriveToDyno:
                        driveFromDynoPath.SetActive(false);
                        driveToPaintPath.SetActive(false);
                        driveFromPaintPath.SetActive(false);
                        driveToDynoPath.SetActive(true);
                        CarMoveController.Instance.activePath = ActivePath.DriveToDynoPath;
                        break;
                    case GameState.DriveFromDyno:
                        driveToDynoPath.SetActive(false);
                        driveToPaintPath.SetActive(false);
                        driveFromPaintPath.SetActive(false);
                        driveFromDynoPath.SetActive(true);
                        CarMoveController.Instance.activePath = ActivePath.DriveFromDynoPath;
                        break;
                    default:
						break;
				}
				_gameState = value;
			}
		}
	}

	/// <summary>
	/// The first entry (0, 0) gives DriveGhost a starting point to interpolate from. The
	/// ContainsKey check skips a sample when driveElapsed has not moved since the last one, since
	/// Add throws on a duplicate key.
	/// </summary>
	IEnumerator RecordRace()
	{
		recordedCarPositions = new Dictionary<float, float>();
		recordedCarPositions.Add(0, 0);
		while (gameState == GameState.CountdownToRace)
			yield return null;
		while (gameState == GameState.Race)
		{			
			yield return new WaitForSeconds(ghostCarStep);
			if (!recordedCarPositions.ContainsKey(driveElapsed))
			{
				recordedCarPositions.Add(driveElapsed, CarMoveController.Instance.GetRaceDistance());
			}
		}
	}

	/// <summary>
	/// The ghost is placed by linear interpolation between the two samples around driveElapsed.
	/// Example: samples (1.0, 20) and (1.1, 23) at driveElapsed 1.05 give 20 + 3 * 0.5 = 21.5. It
	/// is moved only when the distance grows, and it is hidden once driveElapsed passes the last
	/// recorded time.
	/// </summary>
	IEnumerator DriveGhost()
	{
		if (ghostCarPositions != null && ghostCarPositions.Count != 0)
		{
			while(gameState != GameState.Race)
				yield return null;
			ghostCar.transform.position = CarMoveController.Instance.GetRacePosition(0);
			ghostCar.SetActive(true);
			float currDist = 0;
            yield return null;
			KeyValuePair<float, float> prevTarget = new KeyValuePair<float, float>(0f, 0f);
			// Entries are read in enumeration order and are treated as rising in time; the target
			// is the first sample later than the current elapsed time.
			KeyValuePair<float, float> target = ghostCarPositions.FirstOrDefault(kv => kv.Key > driveElapsed);
			while (driveElapsed < ghostCarPositions.Last().Key)
			{
				if(target.Key <= driveElapsed)
				{
					prevTarget = target;
					target = ghostCarPositions.FirstOrDefault(kv => kv.Key > driveElapsed);
				}
				float prevDist = currDist;
				currDist = prevTarget.Value + (target.Value - prevTarget.Value) * ((driveElapsed - prevTarget.Key) / (target.Key - prevTarget.Key));
				if (currDist > prevDist)
				{
					ghostCar.transform.position = CarMoveController.Instance.GetRacePosition(currDist);
					// Aiming at the race position one unit past the target distance turns the
					// ghost along the path ahead of it.
					ghostCar.transform.LookAt(CarMoveController.Instance.GetRacePosition(target.Value + 1));
				}

				yield return null;
			}
			ghostCar.SetActive(false);
		}
	}

	/// <summary>
	/// Runs the whole end of a drive in timed steps: camera and path switch, result check, a
	/// 2-second score drain and prize count-up, panel animations, paying the prize, then clearing
	/// the drive state.
	/// </summary>
	IEnumerator EndDriving()
	{
		driving = false;
		noOfDrives++;
		QuestController.Instance.UpdateQuest();
		QuestUIController.Instance.ActivateQuest(true);
        UIController.Instance.DrivingHandsSetActive(false);


        CameraMoveController.Instance.SetDriveCamera(false);
		AnimationController.Instance.SetTimeTextAnimationValues(false, false);
		AnimationController.Instance.SetBonusAnimationValue(true, false);

		racePath.SetActive(false);
		driveFromRacetrackPath.SetActive(true);
		CarMoveController.Instance.activePath = ActivePath.DriveFromRacePath;
		yield return new WaitForSeconds(1f);

		float waitTime = 2f;
		float currTime = 0f;
		bool success = false;
		// The prize and the goal are this drive's, read before a success raises them.
		double prize = TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.DriveEnded 
							? TutorialDrivePrize : DrivePrize;
		// Success needs the score to exceed the goal strictly. The score is clamped to the goal so
		// the drain starts from the goal; in the tutorial's DriveEnded step a success sets
		// driveSucceeded instead of raising noOfSuccessfulDrives.
		if (currentDriveScore > DriveGoal)
		{
			success = true;
			AnimationController.Instance.SetScoreTextAnimationValues(false, true);
			PluginsController.Instance.LogProgress("DRIVE_SUCCESSFUL");
			currentDriveScore = DriveGoal;
			if (!TutorialController.Instance.showTutorial || TutorialController.Instance.currentStep != TutorialSteps.DriveEnded)
				noOfSuccessfulDrives++;
			else
				TutorialController.Instance.driveSucceeded = success;
		}
		else
		{
			PluginsController.Instance.LogProgress("DRIVE_FAILED");
			AnimationController.Instance.SetScoreTextAnimationValues(false, false);
		}

		if(TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.Drive)
			TutorialController.Instance.stepDone = true;

		// Over waitTime seconds the score falls linearly to zero and, on success, the prize rises
		// to its full value. Example: startScore 1000 and a 0.02 s frame take 10 off the score.
		double startScore = currentDriveScore;
		while (waitTime > currTime)
		{
			currentDriveScore -= Time.deltaTime / waitTime * startScore;
			if(success)
			{
				currentDrivePrize += Time.deltaTime / waitTime * prize; 
			}
			currTime += Time.deltaTime;
			yield return null;
		}

		// Summed frame steps rarely hit the exact totals, so the end values are set directly.
		currentDriveScore = 0;
		if(success)
		{
			currentDrivePrize = prize;
		}

		AnimationController.Instance.SetScoreTextAnimationValues(false, false);
		AnimationController.Instance.SetProgressPanelAnimationValue(true);
		AnimationController.Instance.HideTopPanel(false);

		yield return new WaitForSeconds(2f);

		AnimationController.Instance.SetScoreTextAnimationValues(true, false);

		yield return new WaitForSeconds(0.5f);

		UIController.Instance.FlashResearchPointsText();
		// currentDrivePrize is still 0 after a failed drive, since it is zeroed at the end of
		// every drive, so a failure adds nothing.
		MoneyController.Instance.researchPoints += currentDrivePrize;
		StatsController.Instance.Stats.RPEarnedFromDriving += currentDrivePrize;

		if(success)
		{
            // The analytics call takes a float, so prizes above float.MaxValue are capped rather
            // than cast, which would give infinity.
            float analyticsMoney = currentDrivePrize > float.MaxValue ? float.MaxValue : (float)currentDrivePrize;
			PluginsController.Instance.RegisterCurrencyEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "RP", analyticsMoney, "ingame", "drive");
		}


		yield return new WaitForSeconds(2.5f);

		AnimationController.Instance.SetTimeTextAnimationValues(true, false);

		yield return new WaitForSeconds(1f);

		newRecordText.SetActive(false);

		currentDrivePrize = 0;
		// driveElapsed returns to 0 so the next Timer counts the new race from zero; StopTimer has
		// already compared it with the record.
		driveElapsed = 0;
		UIController.Instance.DrivePanelSetActive(false);
	}
	
	/// <summary>
	/// Adds frame time forever; only StopTimer, through lastCoroutine, or StopAllCoroutines ends
	/// it.
	/// </summary>
	IEnumerator Timer()
	{
		while (true)
		{
			driveElapsed += Time.deltaTime;
			yield return null;
		}
	}
	
	IEnumerator WaitForDriveOffer()
	{
		// After the random delay, the offer also waits until no drive stage is active and the
		// tutorial allows driving; showedFirstOffer then makes later waits use the full range.
		yield return new WaitForSeconds(DriveOfferWait);
		
		while (gameState != GameState.None || !TutorialController.Instance.canDrive)
			yield return null;

		showedFirstOffer = true;
		UIController.Instance.SlideDriveOffer(true);
		driveCoroutine = null;
	}

	/// <summary>
	/// Once a second, the driving hands are shown if there was no tap during that second and the
	/// goal is not yet reached; the loop ends when EndDriving clears driving.
	/// </summary>
	IEnumerator CheckTaps()
	{
		while (driving)
		{
            if (!tapping && currentDriveScore < DriveGoal)
                UIController.Instance.DrivingHandsSetActive(true);
            else
                UIController.Instance.DrivingHandsSetActive(false);
            
			tapping = false;
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// The drive starts only after the camera can move and the car has stopped getting back, so the
	/// drive path never starts mid-transition.
	/// </summary>
	IEnumerator PrepareToRace()
	{
		Debug.Log("canMove = " + CameraMoveController.Instance.canMove);
		while (!CameraMoveController.Instance.canMove)
		{
			yield return null;
		}
		Debug.Log("gettingBack = " + CarMoveController.Instance.gettingBack);
		while (CarMoveController.Instance.gettingBack)
		{
			yield return null;
		}
		gameState = GameState.DriveToRace;
	}

	IEnumerator OfferRateGame()
	{
		if(ratedGame)
			yield return null;
		else
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(minRateOfferWait, maxRateOfferWait));
			// The rate offer needs at least 10,000,000 total RP earned and no drive stage active;
			// if the game was rated, nothing is shown.
			while (StatsController.Instance.Stats.totalRPEarned < 10000000f || 
					(gameState == GameState.Race || gameState == GameState.DriveToRace || gameState == GameState.CountdownToRace || gameState == GameState.DriveFromRace))
			{
				yield return null;
			}
			showingRateOffer = true;
			UIController.Instance.SlideRateOffer(true);
		}
	}

	IEnumerator WaitForTutorialToEnd()
	{
		// Compares TutorialSteps by enum order, so it waits for any step before Drive.
		while (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep < TutorialSteps.Drive)
			yield return null;

		StartCountdown();
	}

	/// <summary>
	/// Subscribes to camera, touch, building and part events; these singletons are resolved here in
	/// Awake.
	/// </summary>
	private void Awake()
	{
		CameraMoveController.Instance.OnCameraUp += OnCameraUp;
		TouchControl.Instance.OnTouch += OnTouch;
		Building.OnBuildingLevelChanged += OnBuildingLevelChanged;
        Part.OnPartLevelChanged += OnPartLevelChanged;
    }

    private void OnPartLevelChanged(Parts part)
    {
        // In year 2016, a level change on Chasis or any part after it in enum order shows the hand
        // once the gearbox has a level.
        if(year == 2016 && part >= Parts.Chasis && StateController.Instance.Gearbox.Level > 0)
        {
            Hand3D.SetActive(true);
        }
    }

    private void Start()
	{
		// Loading comes first so HaveTwoCars and paintJobNumber reflect the saved game. Without
		// two cars no offer starts here; OnBuildingLevelChanged can start it later.
		SaveController.Instance.Load();

		if(StateController.Instance.HaveTwoCars && driveCoroutine == null)
		{
			OfferingDrive = true;
			driveCoroutine = StartCoroutine(WaitForDriveOffer());
		}

		StartCoroutine(CheckIfPlayedEnoughForReset());
		StartCoroutine(OfferRateGame());

		// A 10 percent chance per start, only when paintJobNumber is 4.
		if (StateController.Instance.paintJobNumber == 4 && UnityEngine.Random.value < 0.1f)
			StartCoroutine(BreakOndaCar());

		AdController.Instance.CheckIfBought();
	}
	
	/// <summary>
	/// Hides the path to the racetrack and shows the race lights; the move to the Race state is not
	/// made here.
	/// </summary>
	private void StartCountdown()
	{
		CameraMoveController.Instance.canMove = false;

		driveToRacetrackPath.SetActive(false);
		raceLights.SetActive(true);
	}

	private void OnBuildingLevelChanged(Buildings building)
	{
		// OfferingDrive stops every later office upgrade from starting another waiting offer.
		if (!OfferingDrive && building == Buildings.Office && StateController.Instance.HaveTwoCars)
		{
			OfferingDrive = true;
			driveCoroutine = StartCoroutine(WaitForDriveOffer());
		}
	}

	private void OnTouch(GameObject g, Vector2 coordinates)
	{
		if (gameState == GameState.Race)
		{
			// A tap adds the larger of rpps / 4 and rppt. Example: rpps 100 and rppt 10 give 25;
			// in the tutorial's Drive step a tap adds a 200th of the goal.
			double additionalScore = MoneyController.Instance.rpps / 4d > MoneyController.Instance.rppt ? MoneyController.Instance.rpps / 4d : MoneyController.Instance.rppt;
			if(TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.Drive)
			{
				additionalScore = DriveGoal / 200d;
			}
			UIController.Instance.FlashProgressBarFill();
			currentDriveScore += additionalScore;
			tapping = true;
		}
	}

	private void Update()
	{
		if (gameState == GameState.Race)
		{
			// Passive gain is rpps per second. In the tutorial's Drive step a 50th of the goal is
			// added each second, so the goal is passed within about 50 seconds even without taps.
			currentDriveScore += MoneyController.Instance.rpps * Time.deltaTime;
			if (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.Drive)
			{
				currentDriveScore += DriveGoal / 50 * Time.deltaTime;
			}
		}
	}

	private void OnCameraUp()
	{
		// Only reacts while a drive is pending, which is when Drive() had to raise the camera
		// first.
		if (driving)
		{
			StartCoroutine(PrepareToRace());
		}
	}

	public void StartNewDriveWait()
	{
		driveCoroutine = StartCoroutine(WaitForDriveOffer());
	}

	public void Drive()
	{
		// In the tutorial's OfferedDrive step the drive is free and no money is taken. The next
		// offer wait starts at once, so offers keep coming after this drive.
		if (MoneyController.Instance.money >= DriveCost || (TutorialController.Instance.showTutorial && TutorialController.Instance.currentStep == TutorialSteps.OfferedDrive))
		{
			UIController.Instance.DriveOfferPanel.SetActive(false);
			StartNewDriveWait();
			if(!TutorialController.Instance.showTutorial || TutorialController.Instance.currentStep != TutorialSteps.OfferedDrive)
			{
				MoneyController.Instance.money -= DriveCost;
				StatsController.Instance.Stats.moneySpentOnDriving +=  DriveCost;
			}
			driving = true;
			if (!CameraMoveController.Instance.IsCameraUp)
			{
				CameraMoveController.Instance.ResetPosition();
				CameraMoveController.Instance.GoUp();
			}
			else
			{
				CameraMoveController.Instance.GoToStartPosition();
				StartCoroutine(PrepareToRace());
			}
		}
		else if (MoneyController.Instance.money < DriveCost)
		{
			UIController.Instance.FlashCostAndOpenPanel();
		}
	}

	public void SpinRollers(float speed)
	{
		int dia = 4;
		// Each roller turns about x by speed * deltaTime / 4 * 180 degrees. Example: speed 8 and a
		// 0.02 s frame give 7.2 degrees.
		Vector3 rot = new Vector3(speed * Time.deltaTime / dia * 180f, 0, 0);
		foreach(GameObject o in rollers)
		{
			o.transform.Rotate(rot);
		}
	}

	private void StartTimer()
	{
		lastCoroutine = StartCoroutine(Timer());
	}

	public void StopTimer()
	{
		// A lower time is a record. The current recording becomes the ghost by reference; the next
		// RecordRace allocates a new dictionary instead of reusing it.
		if(driveElapsed < trackRecord)
		{
			trackRecord = driveElapsed;
			GameServicesController.Instance.ReportTimeScore();
			newRecordText.SetActive(true);
			ghostCarPositions = recordedCarPositions;
		}
		if(lastCoroutine != null)
			StopCoroutine(lastCoroutine);

	}

	public void SetEveryDayReward()
	{
		noOfDaysInARow++;
		// The integer Range excludes 300, so the factor runs from 250 to 299. Example: 260 * 3
		// days * 100 rpps = 78,000, which the floor raises to 1,000,000.
		everyDayBonusReward = UnityEngine.Random.Range(250, 300) * noOfDaysInARow * MoneyController.Instance.rpps;
		if (everyDayBonusReward < 1000000)
			everyDayBonusReward = 1000000;
		everyDayBonus.SetActive(true);
	}

	public void DoEndStuff()
	{
		// A pending start-ad reward is added before saving so it is stored, and prevDate marks
		// when the app went away for the resume income.
		if(AdFromStart)
		{
			MoneyController.Instance.researchPoints += StartRPReward;
			MoneyController.Instance.money += StartMoneyReward;
		}
		SaveController.Instance.Save();
		prevDate = DateTime.Now;
	}

	public void GetStartAdReward()
	{
		// With no tickets left the reward needs a video ad and AdFromStart is set; otherwise the
		// reward panel opens after half a second.
		if(TicketsController.Instance.NumberOfTicketsLeft == 0)
		{
			AdFromStart = true;
			UIController.Instance.SetLoadingAdPanelActive(true);
			AdController.Instance.ShowVideoAd();
		}
		else
		{
			StartCoroutine(GiveRewardFromTickets());
		}
	}

	public void CancelAdReward()
	{
		UIController.Instance.ShowEarnedPointsFromStartAd(false);
	}

	public void Travel(TimeTravel amount)
	{
		// Example totals: HOURS_6 21600 seconds, DAYS_1 86400, DAYS_7 604800, DAYS_14 1209600; an
		// unlisted value stays at one hour.
		int seconds = 3600;
		switch (amount)
		{
			case TimeTravel.HOURS_6:
				seconds = seconds * 6;
				break;
			case TimeTravel.DAYS_1:
				seconds = seconds * 24;
				break;
			case TimeTravel.DAYS_3:
				seconds = seconds * 24 * 3;
				break;
			case TimeTravel.DAYS_7:
				seconds = seconds * 24 * 7;
				break;
			case TimeTravel.DAYS_14:
				seconds = seconds * 24 * 14;
				break;
			default:
				break;
		}

		StartCoroutine(GiveRewardFromTimeTravel(seconds));
	}

	/// <summary>
	/// The day streak restarts at 1, not 0. showedFirstOffer stays true so later offers use the
	/// full wait, and the None state runs the setter's None case if the state changes.
	/// </summary>
	private void Reset()
	{
		showEveryDayReward = false;
		everyDayBonusReward = 0;
		showingResetBonus = false;
		showingRateOffer = false;
		noOfSuccessfulDrives = 0;
		noOfDaysInARow = 1;
		OfferingDrive = false;
		showedFirstOffer = true;
		gameState = GameState.None;
	}

	public void ConfirmReset(bool resetYear)
	{
		StartCoroutine(StartConfirmation(resetYear));
	}

	private IEnumerator StartConfirmation(bool resetYear)
	{
		yield return new WaitForSeconds(0.2f);
		string text = string.Empty;
		string OKButtonText = LanguageController.Instance.INGAME_GIVE_ME_BONUS;
		if(!resetYear)
		{
			// The bonus is shown as a percentage, so 2.5 becomes 250; below 1.01 the no-bonus text
			// is used, and a year reset uses its own text with an OK button.
			if(CurrentSingleResetBonus < 1.01f)
			{
				text = LanguageController.Instance.INGAME_ARE_YOU_SURE_TO_RESET_NO_BONUS;
			}
			else
			{
				text = string.Format(LanguageController.Instance.INGAME_ARE_YOU_SURE_TO_RESET, CurrentSingleResetBonus * 100);
			}
		}
		else
		{
			text = LanguageController.Instance.INGAME_ARE_YOU_SURE_TO_RESET_YEAR;
			OKButtonText = "OK";
		}
		UnityAction okAction = delegate ()
		{
			StartCoroutine(BeginResetGame(resetYear));
			return;
		};


		ModalPanelController.Instance.Choice(LanguageController.Instance.INGAME_ARE_YOU_SURE, text,
			null, delegate () { return; }, okAction, 0, 0, OKButtonText, -1, null);
	}

	private IEnumerator BeginResetGame(bool resetYear)
	{
		// The reset waits until the camera is fully up before any effect or state change.
		if (CameraMoveController.Instance.IsCameraDown)
			CameraMoveController.Instance.GoUp();

		while (!CameraMoveController.Instance.IsCameraUp)
			yield return null;

		if(resetYear)
		{
			CameraMoveController.Instance.SetYearCameraPosition();
			ExplosionController.Instance.StartExplosion();
			// Setting year to 2017 here, before ResetGame, makes YearMultiplier return
			// yearMultiplier from then on.
			year = 2017;
		}
        else if (!resetYear && CameraMoveController.Instance.twirlComponent != null)
            CameraMoveController.Instance.StartTwirl();

		yield return new WaitForSeconds(0.5f);
		
		// This stops every coroutine on this component, including timers, offers and this one; the
		// next two calls still run in this step because no yield follows.
		StopAllCoroutines();
		StartCoroutine(ResetGame(resetYear));

		PluginsController.Instance.RegisterReset();
	}

	/// <summary>
	/// Shows the message 70 seconds after start at the earliest, and only once no modal panel is
	/// open plus 2 more seconds; both buttons do nothing.
	/// </summary>
	private IEnumerator BreakOndaCar()
	{
		yield return new WaitForSeconds(70f);

		while (ModalPanelController.Instance.modalPanelObject.activeSelf)
			yield return null;

		yield return new WaitForSeconds(2f);

		ModalPanelController.Instance.Choice(":(", LanguageController.Instance.INGAME_YOUR_ONDA_BROKE_DOWN_AGAIN, null,
			delegate () { return; }, delegate () { return; }, 0, 0, null);
	}
	
	private IEnumerator ResetGame(bool resetYear)
	{
		// The bonus is read before the counters rise, since a higher noOfResetsInYear would shrink
		// it. Example: resetBonus 1 and a current bonus of 4 give 4.
		if(!resetYear)
		{
			resetBonus *= CurrentSingleResetBonus;
			noOfResets += 1;
			noOfResetsInYear += 1;
		}
		else
		{
			Hand3D.SetActive(false);
			// A year reset keeps resetBonus and turns half its excess into the year multiplier:
			// resetBonus 5 gives (5 - 1) / 2 + 1 = 3; the yearly reset count restarts.
			yearMultiplier = (resetBonus - 1) / 2 + 1;
			noOfResetsInYear = 0;
		}
		// The yields spread the reset over frames, in a fixed order: stop ad and IAP coroutines,
		// reset ads and local flags, hide offers, reset state, refresh costs and UI, reset money,
		// restore purchases, restart the offers stopped earlier, then save.
		yield return null;

		AdController.Instance.StopAllCoroutines();
		IAPController.Instance.StopAllCoroutines();

		yield return null;

		AdController.Instance.ResetGame();
		
		Reset();

		yield return null;

		UIController.Instance.SlideAdOffer(false);
		UIController.Instance.SlideBuyOffer(false);
		UIController.Instance.SlideDriveOffer(false);
		UIController.Instance.SlideRateOffer(false);

		yield return null;

		StateController.Instance.Reset();

		yield return null;

		if(resetYear)
		{
			UIController.Instance.FillPeopleCosts();
			UIController.Instance.FillPaintCosts();
		}

		yield return null;
		
		UIController.Instance.UpdateEverything();

		yield return null;

		MoneyController.Instance.Reset();
		IAPController.Instance.Restore();
		IAPController.Instance.CalculateMoneyToBuy();

		yield return null;

		// The drive offer is not restarted here; OfferingDrive is false again, so the next office
		// upgrade with two cars starts it.
		StartCoroutine(CheckIfPlayedEnoughForReset());
		StartCoroutine(OfferRateGame());

		yield return null;

		IAPController.Instance.StartAllCoroutines();
		AdController.Instance.WaitForNewAd();

		yield return null;

		SaveController.Instance.Save();
	}

	/// <summary>
	/// Polls every 5 seconds until the front wing has a level, then hands over to
	/// ShowResetBonusOffer and stops.
	/// </summary>
	IEnumerator CheckIfPlayedEnoughForReset()
	{
		while (true)
		{
			yield return new WaitForSeconds(5f);

			if(StateController.Instance.FWing.Level > 0)
			{
				StartCoroutine(ShowResetBonusOffer());
				break;
			}
		}
	}
	
	/// <summary>
	/// Loops for good: each cycle waits a random time, then waits for no drive stage to be active,
	/// then slides the reset bonus offer out again.
	/// </summary>
	IEnumerator ShowResetBonusOffer()
	{
		while (true)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(minResetBonusOfferWait, maxResetBonusOfferWait));
	
			while (gameState == GameState.DriveToRace || gameState == GameState.CountdownToRace
					|| gameState == GameState.Race || gameState == GameState.DriveFromRace)
				yield return null;
			
			UIController.Instance.SlideResetBonusOfferOut(true);
			showingResetBonus = true;
		}
	}

	private void OnApplicationPause(bool pause)
    {
		if (Instance != null && AdController.Instance != null && SaveController.Instance != null)
		{
			// Pausing saves and stamps prevDate. On resume, offline income is computed from
			// prevDate only when no ad is showing, no start-ad reward is pending, time has moved
			// forward and the save is loaded.
			if (pause)
			{
				DoEndStuff();
			}
			else if (!AdController.Instance.showingAd && !AdFromStart
				&& prevDate.Year >= 2016 && DateTime.Now > prevDate && SaveController.Instance.loadedEverything)
			{
				StartRPReward = MoneyController.Instance.CalculateIncome(prevDate, MoneyController.Instance.rpps, StateController.Instance.Office.CurrentBonus);
				StartMoneyReward = MoneyController.Instance.CalculateIncome(prevDate, MoneyController.Instance.mps, StateController.Instance.Office.CurrentBonus);
                // The amounts are displayed only after at least a minute away.
                bool showAmount = (DateTime.Now - prevDate).TotalMinutes >= 1;
				UIController.Instance.ShowEarnedPoints(StartRPReward, StartMoneyReward, false, showAmount);
				StatsController.Instance.AddIncomeWhileGone(prevDate);
			}
		}
	}

	private IEnumerator GiveRewardFromTickets()
	{
		yield return new WaitForSeconds(0.5f);
		UIController.Instance.ShowEarnedPointsFromStartAd(true);
	}

	private IEnumerator GiveRewardFromTimeTravel(int seconds)
	{
        // The camera twirl starts first and the earnings are added half a second later.
        CameraMoveController.Instance.StartTwirl();
		yield return new WaitForSeconds(0.5f);
		MoneyController.Instance.AddTimeTravelEarnings(seconds);
	}
}
