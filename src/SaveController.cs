/*
 * Saves and restores one player's game state through PlayerPrefs, using a single SaveClass
 * snapshot that mirrors values held by many other controllers. Save copies live values into the
 * shared snapshot, converts it to JSON, passes both key and payload through EncryptDecrypt, and
 * writes to one of three slots: a manual slot and two autosave slots that the AutoSave coroutine
 * alternates between. Load reads every slot that exists, keeps the one with the newest DateString,
 * and hands it to FillValues. FillValues rebuilds all staff, buildings, parts and sponsors with
 * fixed tuning values and the saved levels, pushes every other saved value back, and then sets
 * loadedEverything. Save does nothing until that flag is set, so Load must finish before any save
 * is written.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using GameDevWare.Serialization;

/// <summary>
/// Scene component reached through the static Instance property; it keeps the loaded snapshot in sc
/// between Load and later Save calls.
/// </summary>
public class SaveController : MonoBehaviour
{

    //Public
    public int autoSaveTime = 90;
    /// <summary>
    /// When false, Load skips all stored slots and FillValues starts a new game even if save data
    /// exists.
    /// </summary>
    public bool loadFromPrefs = true;
    /// <summary>
    /// Paint job number given to StateController on a new game; loaded games use the saved number.
    /// </summary>
    public int defaultPaint = 0;

    /// <summary>
    /// Cached result of the scene search in Instance; it stays null until Instance is first read.
    /// </summary>
    private static SaveController _instance;
    /// <summary>
    /// Lazy accessor: the first read searches the scene, and later reads return the cached
    /// component.
    /// </summary>
    public static SaveController Instance
    {
        get
        {
            // Unity's overloaded bool check is false for a destroyed component as well as for
            // null, so a destroyed instance also triggers a new search.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(SaveController)) as SaveController;
            }
            return _instance;
        }
    }

    /// <summary>
    /// Set only at the end of FillValues. Save checks it, so any save requested before loading
    /// finishes, including an early autosave, writes nothing.
    /// </summary>
    public bool loadedEverything;
    /// <summary>
    /// These flags only ever turn true here, when the chosen snapshot has them set; a new game sets
    /// all of them on the snapshot first.
    /// </summary>
    public bool StartedWithVer2017083Up;
    public bool StartedWithVer235Up;
    public bool StartedWithVer236Up;

    /// <summary>
    /// Snapshot shared by Load and Save. Save writes into the same object that Load chose or
    /// created, so any SaveClass field that Save does not assign, such as the StartedWith flags, is
    /// carried over unchanged from the loaded data into every later save.
    /// </summary>
    private SaveClass sc;

    /// <summary>
    /// The autosave loop starts with the component, but its saves are skipped until
    /// loadedEverything is true.
    /// </summary>
    void Start()
    {
        StartCoroutine(AutoSave());
    }

    /// <summary>
    /// Endless loop that alternates between the two autosave slots. With autoSaveTime at 90, scAuto
    /// is written at 90 s, scAuto2 at 180 s, scAuto at 270 s, and so on, so the two slots hold the
    /// latest two autosaves. WaitForSeconds uses scaled time, so pausing Time.timeScale also pauses
    /// autosaving.
    /// </summary>
    IEnumerator AutoSave()
    {
        while (true)
        {
            yield return new WaitForSeconds(autoSaveTime);
            // first = true selects the scAuto key inside Save.
            Save(true, true);
            yield return new WaitForSeconds(autoSaveTime);
            // first = false selects the scAuto2 key, so two autosaves in a row never overwrite
            // each other.
            Save(true, false);
        }
    }

    /// <summary>
    /// auto chooses between the manual slot and the autosave slots, and first chooses which
    /// autosave slot. The whole method is a no-op while loadedEverything is false, which also keeps
    /// it from touching sc before Load has created it.
    /// </summary>
    public void Save(bool auto = false, bool first = false)
    {
        if (loadedEverything)
        {
            // Both scores are reported on every successful save, including autosaves.
            GameServicesController.Instance.ReportRPScore();
            GameServicesController.Instance.ReportMoneyScore();
            // The RP and money totals go to the plugin only on manual saves. FillValues makes the
            // matching call with true after a loaded game.
            if (!auto)
                PluginsController.Instance.RegisterRPValue(false, StatsController.Instance.Stats.totalRPEarned, StatsController.Instance.Stats.totalMoneyEarned);
            sc.RP = MoneyController.Instance.researchPoints;
            sc.Money = MoneyController.Instance.money;

            // The per-second rates are stored because FillValues later passes them to
            // CalculateIncome to work out what was earned while the game was closed.
            sc.RPps = MoneyController.Instance.rpps;
            sc.Moneyps = MoneyController.Instance.mps;

            sc.noOfDrives = GameController.Instance.noOfDrives;
            sc.noOfSuccessfulDrives = GameController.Instance.noOfSuccessfulDrives;

            sc.noOfResets = GameController.Instance.noOfResets;
            sc.noOfResetsInYear = GameController.Instance.noOfResetsInYear;
            sc.resetBonus = GameController.Instance.resetBonus;
            sc.yearMultiplier = GameController.Instance.yearMultiplier;

            sc.year = GameController.Instance.year;

            sc.clickedYear = GameController.Instance.ClickedYear;

            // Levels of the car parts, read from the Part objects that FillValues builds from
            // these same fields.
            sc.FWingLvl = StateController.Instance.FWing.Level;
            sc.FTiresLvl = StateController.Instance.FTires.Level;
            sc.FSusLvl = StateController.Instance.FSuspension.Level;
            sc.SteeringLvl = StateController.Instance.Steering.Level;
            sc.ExhaustLvl = StateController.Instance.Exhaust.Level;
            sc.RSusLvl = StateController.Instance.RSuspension.Level;
            sc.ElectronicsLvl = StateController.Instance.Electronics.Level;
            sc.RTiresLvl = StateController.Instance.RTires.Level;
            sc.CoolingLvl = StateController.Instance.Cooling.Level;
            sc.ChasisLvl = StateController.Instance.Chasis.Level;
            sc.FWingLvl = StateController.Instance.FWing.Level;
            sc.FluidsLvl = StateController.Instance.Fluids.Level;
            sc.BrakesLvl = StateController.Instance.Brakes.Level;
            sc.GearboxLvl = StateController.Instance.Gearbox.Level;
            sc.RWingLvl = StateController.Instance.RWing.Level;
            sc.ERSLvl = StateController.Instance.ERS.Level;
            sc.AerodynamicsLvl = StateController.Instance.Aerodynamics.Level;
            sc.EngineLvl = StateController.Instance.Engine.Level;
            sc.TurboLvl = StateController.Instance.Turbo.Level;
            sc.DiffuserLvl = StateController.Instance.Diffuser.Level;

            sc.GarageLvl = StateController.Instance.Garage.Level;
            sc.PaintGarageLvl = StateController.Instance.PaintGarage.Level;
            sc.DynoLvl = StateController.Instance.Dyno.Level;
            sc.WindTunnelLvl = StateController.Instance.WindTunnel.Level;
            sc.OfficeLvl = StateController.Instance.Office.Level;

            // Purchase flags for the first tier of staff (IDs 0–17 in FillValues); the second tier
            // follows at IDs 18–35.
            sc.FTires1ManBought = StateController.Instance.FTires1Guy.bought;
            sc.FSus1ManBought = StateController.Instance.FSuspension1Guy.bought;
            sc.Steering1ManBought = StateController.Instance.Steering1Guy.bought;
            sc.Exhaust1ManBought = StateController.Instance.Exhaust1Guy.bought;
            sc.RSus1ManBought = StateController.Instance.RSuspension1Guy.bought;
            sc.Electronics1ManBought = StateController.Instance.Electronics1Guy.bought;
            sc.RTires1ManBought = StateController.Instance.RTires1Guy.bought;
            sc.Cooling1ManBought = StateController.Instance.Cooling1Guy.bought;
            sc.Chasis1ManBought = StateController.Instance.Chasis1Guy.bought;
            sc.FWing1ManBought = StateController.Instance.FWing1Guy.bought;
            sc.Fluids1ManBought = StateController.Instance.Fluids1Guy.bought;
            sc.Brakes1ManBought = StateController.Instance.Brakes1Guy.bought;
            sc.Gearbox1ManBought = StateController.Instance.Gearbox1Guy.bought;
            sc.RWing1ManBought = StateController.Instance.RWing1Guy.bought;
            sc.ERS1ManBought = StateController.Instance.ERS1Guy.bought;
            sc.Aerodynamics1ManBought = StateController.Instance.Aerodynamics1Guy.bought;
            sc.Engine1ManBought = StateController.Instance.Engine1Guy.bought;
            sc.Turbo1ManBought = StateController.Instance.Turbo1Guy.bought;


            sc.FTires2ManBought = StateController.Instance.FTires2Guy.bought;
            sc.FSus2ManBought = StateController.Instance.FSuspension2Guy.bought;
            sc.Steering2ManBought = StateController.Instance.Steering2Guy.bought;
            sc.Exhaust2ManBought = StateController.Instance.Exhaust2Guy.bought;
            sc.RSus2ManBought = StateController.Instance.RSuspension2Guy.bought;
            sc.Electronics2ManBought = StateController.Instance.Electronics2Guy.bought;
            sc.RTires2ManBought = StateController.Instance.RTires2Guy.bought;
            sc.Cooling2ManBought = StateController.Instance.Cooling2Guy.bought;
            sc.Chasis2ManBought = StateController.Instance.Chasis2Guy.bought;
            sc.FWing2ManBought = StateController.Instance.FWing2Guy.bought;
            sc.Fluids2ManBought = StateController.Instance.Fluids2Guy.bought;
            sc.Brakes2ManBought = StateController.Instance.Brakes2Guy.bought;
            sc.Gearbox2ManBought = StateController.Instance.Gearbox2Guy.bought;
            sc.RWing2ManBought = StateController.Instance.RWing2Guy.bought;
            sc.ERS2ManBought = StateController.Instance.ERS2Guy.bought;
            sc.Aerodynamics2ManBought = StateController.Instance.Aerodynamics2Guy.bought;
            sc.Engine2ManBought = StateController.Instance.Engine2Guy.bought;
            sc.Turbo2ManBought = StateController.Instance.Turbo2Guy.bought;

            // Levels of the twenty sponsors S1–S20, restored in the Sponsor initializers in
            // FillValues.
            sc.S1Lvl = StateController.Instance.S1.Level;
            sc.S2Lvl = StateController.Instance.S2.Level;
            sc.S3Lvl = StateController.Instance.S3.Level;
            sc.S4Lvl = StateController.Instance.S4.Level;
            sc.S5Lvl = StateController.Instance.S5.Level;
            sc.S6Lvl = StateController.Instance.S6.Level;
            sc.S7Lvl = StateController.Instance.S7.Level;
            sc.S8Lvl = StateController.Instance.S8.Level;
            sc.S9Lvl = StateController.Instance.S9.Level;
            sc.S10Lvl = StateController.Instance.S10.Level;
            sc.S11Lvl = StateController.Instance.S11.Level;
            sc.S12Lvl = StateController.Instance.S12.Level;
            sc.S13Lvl = StateController.Instance.S13.Level;
            sc.S14Lvl = StateController.Instance.S14.Level;
            sc.S15Lvl = StateController.Instance.S15.Level;
            sc.S16Lvl = StateController.Instance.S16.Level;
            sc.S17Lvl = StateController.Instance.S17.Level;
            sc.S18Lvl = StateController.Instance.S18.Level;
            sc.S19Lvl = StateController.Instance.S19.Level;
            sc.S20Lvl = StateController.Instance.S20.Level;

            // Paint job number; a new game uses defaultPaint instead.
            sc.PaintJobNumber = StateController.Instance.paintJobNumber;

            sc.FoundSteam = SteamClickHandle.Instance.foundSteam;

            // Local time in the current culture's default format. Load orders slots by
            // DateTime.Parse of this string, and FillValues uses it for streaks and offline
            // income, so it only round-trips while the culture used to parse it matches the one
            // that wrote it.
            sc.DateString = DateTime.Now.ToString();

            // The whole stats object is stored as one field. FillValues restores it, or creates a
            // new Stats for a new game.
            sc.Stats = StatsController.Instance.Stats;

            // Purchase flags are stored under short field names; FillValues reads them back in the
            // same pairing, e.g. bp with BoughtPaint.
            sc.bp = IAPController.Instance.BoughtPaint;
            sc.bd = IAPController.Instance.BoughtDyno;
            sc.bdf = IAPController.Instance.BoughtDriveForFree;
            sc.bb = IAPController.Instance.BoughtEarningsBonus;
            sc.bm = IAPController.Instance.BoughtMoneyEver;
            sc.bpd = IAPController.Instance.BoughtPaintAndDyno;
            sc.be = IAPController.Instance.BoughtEverythingFlag;
            sc.bt = IAPController.Instance.BoughtTicketsEver;
            sc.btt = IAPController.Instance.BoughtTimeTravelEver;

            sc.shownFirstOffer = IAPController.Instance.shownFirstOffer;

            sc.ticketsLeft = TicketsController.Instance.NumberOfTicketsLeft;

            sc.trackRecord = GameController.Instance.trackRecord;

            // The camera position is restored in FillValues only when it is not Vector3.zero, so a
            // zero vector here means the scene's own camera position is kept.
            sc.cameraPos = CameraMoveController.Instance.cameraPosition;
            sc.cameraRot = CameraMoveController.Instance.cameraRotation;
            sc.ratedGame = GameController.Instance.ratedGame;

            sc.noOfDaysInARow = GameController.Instance.noOfDaysInARow;

            // The tutorial counts as still showing while it waits for the camera, so a save taken
            // at that moment resumes the tutorial.
            sc.showTutorial = TutorialController.Instance.showTutorial || TutorialController.Instance.waitingForCameraUp;
            // The enum is saved as its int value, and FillValues casts it back, so reordering
            // TutorialSteps would change the step that loaded saves resume at.
            sc.tutorialStep = (int)TutorialController.Instance.currentStep;
            sc.tutorialUsedGarageReward = TutorialController.Instance.garageRewardUsed;
            sc.tutorialUsedOfficeReward = TutorialController.Instance.officeRewardUsed;
            sc.tutorialUsedTwoCarsReward = TutorialController.Instance.twoCarsRewardUsed;

            sc.music = SoundsController.Instance.musicVolume;
            sc.sounds = SoundsController.Instance.soundsVolume;

            // Saved as text and read back with DateTime.TryParse in FillValues.
            sc.lastTimeAdShowed = AdController.Instance.lastTimeAdShown.ToString();

            sc.shadows = GraphicsController.Instance.showShadows;

            // Only the key of the current language pair is stored; FillValues passes it to
            // SetLanguage on loaded games only.
            sc.currCulture = LanguageController.Instance.currentPair.Key;



            // The whole snapshot becomes one JSON string. Unity's JsonUtility writes only the
            // fields it can serialize.
            string saveFileJson = JsonUtility.ToJson(sc);
            // The keys are passed through EncryptDecrypt too, so Load must look them up with the
            // same transformed keys. For example, an autosave with first = true stores under the
            // transformed "scAuto".
            if (auto)
                PlayerPrefs.SetString((first ? "scAuto" : "scAuto2").EncryptDecrypt(), saveFileJson.EncryptDecrypt());
            else
                PlayerPrefs.SetString("sc".EncryptDecrypt(), saveFileJson.EncryptDecrypt());

            //SAVING HISTORY

            try
            {
                // The ghost-car record goes into its own key and is written only when it is
                // non-empty, so an empty in-memory record leaves an earlier stored record
                // unchanged.
                if (GameController.Instance.ghostCarPositions != null && GameController.Instance.ghostCarPositions.Count > 0)
                {
                    // Uses the GameDevWare serializer, not JsonUtility, for the Dictionary<float,
                    // float>; the empty catch means a failure here still lets PlayerPrefs.Save
                    // below run.
                    string recordJson = Json.SerializeToString<Dictionary<float, float>>(GameController.Instance.ghostCarPositions);
                    PlayerPrefs.SetString("record".EncryptDecrypt(), recordJson.EncryptDecrypt());
                }
            }
            catch { }

            // Flushes every key set above, the snapshot and the record, to storage in one call.
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Picks the newest stored snapshot, or decides on a new game, and always ends in FillValues.
    /// FillValues creates sc for a new game, so Save cannot run against a null snapshot once this
    /// has finished.
    /// </summary>
    public void Load()
    {
        bool newGame = false;

        // A new game is chosen when loading is turned off or none of the three slot keys exist. If
        // even one exists, the slots are read.
        if (!loadFromPrefs || (!PlayerPrefs.HasKey("sc".EncryptDecrypt()) && !PlayerPrefs.HasKey("scAuto".EncryptDecrypt()) && !PlayerPrefs.HasKey("scAuto2".EncryptDecrypt())))
        {
            newGame = true;
        }
        else
        {
            // Each slot is read back by passing its stored string through EncryptDecrypt again
            // before parsing, so reading relies on that call undoing the transform applied in
            // Save. A missing key gives null.
            SaveClass sc1 = PlayerPrefs.HasKey("sc".EncryptDecrypt()) ? JsonUtility.FromJson<SaveClass>(PlayerPrefs.GetString("sc".EncryptDecrypt()).EncryptDecrypt()) : null;

            SaveClass sc2 = PlayerPrefs.HasKey("scAuto".EncryptDecrypt()) ? JsonUtility.FromJson<SaveClass>(PlayerPrefs.GetString("scAuto".EncryptDecrypt()).EncryptDecrypt()) : null;
            SaveClass sc3 = PlayerPrefs.HasKey("scAuto2".EncryptDecrypt()) ? JsonUtility.FromJson<SaveClass>(PlayerPrefs.GetString("scAuto2".EncryptDecrypt()).EncryptDecrypt()) : null;


            // The order is manual, then scAuto, then scAuto2. It matters when timestamps tie, as
            // noted below.
            SaveClass[] sList = { sc1, sc2, sc3 };

            // Counts the slots that produced an object. This decides among three cases: use the
            // only one, pick the newest, or start a new game.
            int countNotNull = sList.Count(s => s != null);

            // With exactly one snapshot, it is used as it is and no date parsing is done.
            if (countNotNull == 1)
            {
                sc = sList.FirstOrDefault(s => s != null);
            }
            else if (countNotNull > 1)
            {
                // Newest DateString wins. Example: manual at 10:00:00, scAuto at 10:01:30, scAuto2
                // at 10:03:00 gives scAuto2. OrderByDescending is stable, so on equal times the
                // earlier entry in sList wins, meaning the manual slot comes before both
                // autosaves.
                sc = sList.Where(s => s != null).OrderByDescending(s => DateTime.Parse(s.DateString)).FirstOrDefault();
            }
            else if (countNotNull < 1)
            {
                // Keys were present, but none of them produced a snapshot, so the game starts
                // fresh.
                newGame = true;
            }
        }

        // Runs in every case; newGame tells it whether to use sc or the new-game defaults.
        FillValues(newGame);
    }

    /// <summary>
    /// Rebuilds every piece of game state from sc, or from fixed defaults when newGame is true.
    /// Tuning values such as costs, bonuses and thresholds are always set from the literals here,
    /// and only levels, flags and counters come from the save. It ends with loadedEverything, which
    /// turns on Save, and, for loaded games, the daily-streak check and the offline income.
    /// </summary>
    void FillValues(bool newGame)
    {
        // A new snapshot is needed even for a new game, because later steps read sc directly: the
        // StartedWith flags, resetBonus, ratedGame and lastTimeAdShowed.
        if (newGame)
            sc = new SaveClass();

        // Most assignments below follow this pattern: on a new game a fixed default is used and
        // the saved field is ignored.
        StateController.Instance.paintJobNumber = newGame ? defaultPaint : sc.PaintJobNumber;

        MoneyController.Instance.researchPoints = newGame ? 0 : sc.RP;
        MoneyController.Instance.money = newGame ? 0 : sc.Money;

        // New games start in 2016.
        GameController.Instance.year = newGame ? 2016 : sc.year;
        // Only 2016 and 2017 are accepted. Any other saved year, such as 0 from a snapshot without
        // the field, is reset to 2016.
        if (GameController.Instance.year != 2016 && GameController.Instance.year != 2017)
            GameController.Instance.year = 2016;

        GameController.Instance.noOfDrives = newGame ? 0 : sc.noOfDrives;
        GameController.Instance.noOfSuccessfulDrives = newGame ? 0 : sc.noOfSuccessfulDrives;

        // A new game marks itself as started on every listed version. The flags are written into
        // sc, so Save carries them into later saves.
        if (newGame)
        {
            sc.StartedWithVer2017083Up = true;
            sc.StartedWithVer20Up = true;
            sc.StartedWithVer235Up = true;
            sc.StartedWithVer236Up = true;

        }

        // These component flags are only ever set to true here, never cleared, so they stay false
        // for a snapshot that lacks them.
        if (sc.StartedWithVer2017083Up)
            StartedWithVer2017083Up = true;

        if (sc.StartedWithVer235Up)
            StartedWithVer235Up = true;
        if (sc.StartedWithVer236Up)
            StartedWithVer236Up = true;



        // The first staff tier has 18 people, IDs 0–17, one for each car part from front tires to
        // turbo. Each has BonusToGet 2 and LvlThreshold 5, except Engine and Turbo, which use
        // threshold 2. Only bought comes from the save.
        StateController.Instance.FTires1Guy = new Person()
        {
            ID = 0,
            BaseCost = 6300,
            PartToUpgrade = Parts.FrontTires,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.FTires1ManBought
        };
        StateController.Instance.FSuspension1Guy = new Person()
        {
            ID = 1,
            BaseCost = 44100,
            PartToUpgrade = Parts.FrontSuspension,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.FSus1ManBought
        };
        StateController.Instance.Steering1Guy = new Person()
        {
            ID = 2,
            BaseCost = 346500,
            PartToUpgrade = Parts.Steering,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.Steering1ManBought
        };
        StateController.Instance.Exhaust1Guy = new Person()
        {
            ID = 3,
            BaseCost = 3060000,
            PartToUpgrade = Parts.Exhaust,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.Exhaust1ManBought
        };
        StateController.Instance.RSuspension1Guy = new Person()
        {
            ID = 4,
            BaseCost = 30280000,
            PartToUpgrade = Parts.RearSuspension,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.RSus1ManBought
        };
        StateController.Instance.Electronics1Guy = new Person()
        {
            ID = 5,
            BaseCost = 329600000,
            PartToUpgrade = Parts.Electronics,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.Electronics1ManBought
        };
        StateController.Instance.RTires1Guy = new Person()
        {
            ID = 6,
            BaseCost = 3900000000,
            PartToUpgrade = Parts.RearTires,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.RTires1ManBought
        };
        StateController.Instance.Cooling1Guy = new Person()
        {
            ID = 7,
            BaseCost = 50620000000,
            PartToUpgrade = Parts.Cooling,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.Cooling1ManBought
        };
        StateController.Instance.Chasis1Guy = new Person()
        {
            ID = 8,
            BaseCost = 705000000000,
            PartToUpgrade = Parts.Chasis,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.Chasis1ManBought
        };
        StateController.Instance.FWing1Guy = new Person()
        {
            ID = 9,
            BaseCost = 9850000000000,
            PartToUpgrade = Parts.FrontWing,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.FWing1ManBought
        };
        StateController.Instance.Fluids1Guy = new Person()
        {
            ID = 10,
            BaseCost = 147000000000000,
            PartToUpgrade = Parts.Fluids,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.Fluids1ManBought
        };
        StateController.Instance.Brakes1Guy = new Person()
        {
            ID = 11,
            BaseCost = 2200000000000000,
            PartToUpgrade = Parts.Brakes,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.Brakes1ManBought
        };
        StateController.Instance.Gearbox1Guy = new Person()
        {
            ID = 12,
            BaseCost = 3.516e+16,
            PartToUpgrade = Parts.Gearbox,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.Gearbox1ManBought
        };
        StateController.Instance.RWing1Guy = new Person()
        {
            ID = 13,
            BaseCost = 5.953e+17,
            PartToUpgrade = Parts.RearWing,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.RWing1ManBought
        };
        StateController.Instance.ERS1Guy = new Person()
        {
            ID = 14,
            BaseCost = 1.07e+19,
            PartToUpgrade = Parts.ERS,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.ERS1ManBought
        };
        StateController.Instance.Aerodynamics1Guy = new Person()
        {
            ID = 15,
            BaseCost = 2.022e+20,
            PartToUpgrade = Parts.Aerodynamics,
            BonusToGet = 2f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.Aerodynamics1ManBought
        };
        // Engine and Turbo use LvlThreshold 2 in this tier, unlike the 5 used by the earlier
        // first-tier entries.
        StateController.Instance.Engine1Guy = new Person()
        {
            ID = 16,
            BaseCost = 4.03e+21,
            PartToUpgrade = Parts.Engine,
            BonusToGet = 2f,
            LvlThreshold = 2,
            bought = newGame ? false : sc.Engine1ManBought
        };
        StateController.Instance.Turbo1Guy = new Person()
        {
            ID = 17,
            BaseCost = 7.95e+22,
            PartToUpgrade = Parts.Turbo,
            BonusToGet = 2f,
            LvlThreshold = 2,
            bought = newGame ? false : sc.Turbo1ManBought
        };
        // The second tier has 18 people, IDs 18–35, covering the same parts in the same order.
        // Each has BonusToGet 10 and LvlThreshold 10, except Turbo2, and costs about eight times
        // the matching first-tier cost, e.g. 50400 against 6300.
        StateController.Instance.FTires2Guy = new Person()
        {
            ID = 18,
            BaseCost = 50400,
            PartToUpgrade = Parts.FrontTires,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.FTires2ManBought
        };
        StateController.Instance.FSuspension2Guy = new Person()
        {
            ID = 19,
            BaseCost = 353000,
            PartToUpgrade = Parts.FrontSuspension,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.FSus2ManBought
        };
        StateController.Instance.Steering2Guy = new Person()
        {
            ID = 20,
            BaseCost = 2770000,
            PartToUpgrade = Parts.Steering,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.Steering2ManBought
        };
        StateController.Instance.Exhaust2Guy = new Person()
        {
            ID = 21,
            BaseCost = 25000000,
            PartToUpgrade = Parts.Exhaust,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.Exhaust2ManBought
        };
        StateController.Instance.RSuspension2Guy = new Person()
        {
            ID = 22,
            BaseCost = 242000000,
            PartToUpgrade = Parts.RearSuspension,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.RSus2ManBought
        };
        StateController.Instance.Electronics2Guy = new Person()
        {
            ID = 23,
            BaseCost = 2630000000,
            PartToUpgrade = Parts.Electronics,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.Electronics2ManBought
        };
        StateController.Instance.RTires2Guy = new Person()
        {
            ID = 24,
            BaseCost = 31000000000,
            PartToUpgrade = Parts.RearTires,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.RTires2ManBought
        };
        StateController.Instance.Cooling2Guy = new Person()
        {
            ID = 25,
            BaseCost = 405000000000,
            PartToUpgrade = Parts.Cooling,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.Cooling2ManBought
        };
        StateController.Instance.Chasis2Guy = new Person()
        {
            ID = 26,
            BaseCost = 5600000000000,
            PartToUpgrade = Parts.Chasis,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.Chasis2ManBought
        };
        StateController.Instance.FWing2Guy = new Person()
        {
            ID = 27,
            BaseCost = 78800000000000,
            PartToUpgrade = Parts.FrontWing,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.FWing2ManBought
        };
        StateController.Instance.Fluids2Guy = new Person()
        {
            ID = 28,
            BaseCost = 1100000000000000,
            PartToUpgrade = Parts.Fluids,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.Fluids2ManBought
        };
        StateController.Instance.Brakes2Guy = new Person()
        {
            ID = 29,
            BaseCost = 1.765e+16,
            PartToUpgrade = Parts.Brakes,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.Brakes2ManBought
        };
        StateController.Instance.Gearbox2Guy = new Person()
        {
            ID = 30,
            BaseCost = 2.8128e+17,
            PartToUpgrade = Parts.Gearbox,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.Gearbox2ManBought
        };
        StateController.Instance.RWing2Guy = new Person()
        {
            ID = 31,
            BaseCost = 4.76e+18,
            PartToUpgrade = Parts.RearWing,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.RWing2ManBought
        };
        StateController.Instance.ERS2Guy = new Person()
        {
            ID = 32,
            BaseCost = 8.543e+19,
            PartToUpgrade = Parts.ERS,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.ERS2ManBought
        };
        StateController.Instance.Aerodynamics2Guy = new Person()
        {
            ID = 33,
            BaseCost = 1.6e+21,
            PartToUpgrade = Parts.Aerodynamics,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.Aerodynamics2ManBought
        };
        StateController.Instance.Engine2Guy = new Person()
        {
            ID = 34,
            BaseCost = 3.22e+22,
            PartToUpgrade = Parts.Engine,
            BonusToGet = 10f,
            LvlThreshold = 10,
            bought = newGame ? false : sc.Engine2ManBought
        };
        // The last second-tier entry uses LvlThreshold 5 rather than the tier's 10.
        StateController.Instance.Turbo2Guy = new Person()
        {
            ID = 35,
            BaseCost = 6.79e+23,
            PartToUpgrade = Parts.Turbo,
            BonusToGet = 10f,
            LvlThreshold = 5,
            bought = newGame ? false : sc.Turbo2ManBought
        };


        // Called only after all 36 people above have been assigned with their bought flags.
        StateController.Instance.CreateAllPeople();


        //DEFINING BUILDING ATTRIBUTES;

        StateController.Instance.PaintGarage = new PaintGarageBonusBuilding()
        {
            Type = Buildings.Paint,
            ResourcesName = "Paint Garage Model",
            BaseCost = 500000,
            CostInRP = false,
        };
        // Each building is built, given its thresholds, and then given its saved level. Parts
        // follow the same order. PaintGarage and Dyno have a single threshold of 1.
        StateController.Instance.PaintGarage.SetThresholds(new int[] { 1 });
        StateController.Instance.PaintGarage.Level = newGame ? 0 : sc.PaintGarageLvl;

        StateController.Instance.WindTunnel = new WindTunnelBonusBuilding()
        {
            Type = Buildings.Aero,
            ResourcesName = "Wind Tunnel Model",
            BaseCost = 1000000,
            CostInRP = false,
        };
        // Three thresholds: 50, 200 and 350.
        StateController.Instance.WindTunnel.SetThresholds(new int[] { 50, 200, 350 });
        StateController.Instance.WindTunnel.Level = newGame ? 0 : sc.WindTunnelLvl;

        StateController.Instance.Dyno = new DynoBuilding()
        {
            Type = Buildings.Dyno,
            ResourcesName = "Dyno Garage Model",
            BaseCost = 200000,
            CostInRP = false,

        };
        StateController.Instance.Dyno.SetThresholds(new int[] { 1 });
        StateController.Instance.Dyno.Level = newGame ? 0 : sc.DynoLvl;

        StateController.Instance.Office = new OfficeBuilding()
        {
            Type = Buildings.Office,
            ResourcesName = "Office Model",
            BaseCost = 25000,
            CostInRP = true,
        };

        // The Office and the Garage are priced in research points (CostInRP = true). The Paint
        // Garage, Wind Tunnel and Dyno are not.
        StateController.Instance.Office.SetThresholds(new int[] { 10, 25, 60 });
        StateController.Instance.Office.Level = newGame ? 0 : sc.OfficeLvl;

        StateController.Instance.Garage = new GarageBuilding()
        {
            Type = Buildings.Garage,
            ResourcesName = "Garage Model",
            BaseRPPT = 5,
            BaseCost = 900,
            CostInRP = true,
        };
        // The Garage is the only building given a BaseRPPT here.
        StateController.Instance.Garage.SetThresholds(new int[] { 20, 200, 500 });
        StateController.Instance.Garage.Level = newGame ? 0 : sc.GarageLvl;

        //DEFINING PARTS ATTRIBUTES;

        StateController.Instance.FTires = new Part()
        {
            Type = Parts.FrontTires,
            ResourcesName = "Tire Model",
            BaseCost = 450,
            BaseRPPS = 1,
        };
        // Each of the 19 parts gets five rising thresholds. The top one shrinks along the list,
        // from 350 for front tires to 70 for the diffuser.
        StateController.Instance.FTires.SetThresholds(new int[] { 10, 50, 100, 200, 350 });
        StateController.Instance.FTires.Level = newGame ? 0 : sc.FTiresLvl;

        StateController.Instance.FSuspension = new Part()
        {
            Type = Parts.FrontSuspension,
            ResourcesName = "Front Suspension Model",
            BaseCost = 3780,
            BaseRPPS = 8,

        };
        StateController.Instance.FSuspension.SetThresholds(new int[] { 10, 50, 100, 200, 350 });
        StateController.Instance.FSuspension.Level = newGame ? 0 : sc.FSusLvl;

        StateController.Instance.Steering = new Part()
        {
            Type = Parts.Steering,
            ResourcesName = "Steering Model",
            BaseCost = 36280,
            BaseRPPS = 75,
        };
        StateController.Instance.Steering.SetThresholds(new int[] { 10, 50, 100, 200, 340 });
        StateController.Instance.Steering.Level = newGame ? 0 : sc.SteeringLvl;

        StateController.Instance.Exhaust = new Part()
        {
            Type = Parts.Exhaust,
            ResourcesName = "Exhaust Model",
            BaseCost = 402790,
            BaseRPPS = 691,
        };
        StateController.Instance.Exhaust.SetThresholds(new int[] { 10, 50, 100, 200, 330 });
        StateController.Instance.Exhaust.Level = newGame ? 0 : sc.ExhaustLvl;

        StateController.Instance.RSuspension = new Part()
        {
            Type = Parts.RearSuspension,
            ResourcesName = "Rear Suspension Model",
            BaseCost = 5230000,
            BaseRPPS = 7600,
        };
        StateController.Instance.RSuspension.SetThresholds(new int[] { 10, 50, 100, 200, 320 });
        StateController.Instance.RSuspension.Level = newGame ? 0 : sc.RSusLvl;

        StateController.Instance.Electronics = new Part()
        {
            Type = Parts.Electronics,
            ResourcesName = "Electronics Model",
            BaseCost = 78540000,
            BaseRPPS = 91240,
        };
        StateController.Instance.Electronics.SetThresholds(new int[] { 10, 50, 100, 200, 310 });
        StateController.Instance.Electronics.Level = newGame ? 0 : sc.ElectronicsLvl;

        // Rear tires reuse the "Tire Model" resource name of the front tires.
        StateController.Instance.RTires = new Part()
        {
            Type = Parts.RearTires,
            ResourcesName = "Tire Model",
            BaseCost = 1330000000,
            BaseRPPS = 1180000,
        };
        StateController.Instance.RTires.SetThresholds(new int[] { 10, 50, 100, 200, 300 });
        StateController.Instance.RTires.Level = newGame ? 0 : sc.RTiresLvl;


        StateController.Instance.Cooling = new Part()
        {
            Type = Parts.Cooling,
            ResourcesName = "Cooling Model",
            BaseCost = 26700000000,
            BaseRPPS = 16600000,
        };
        StateController.Instance.Cooling.SetThresholds(new int[] { 10, 50, 100, 175, 280 });
        StateController.Instance.Cooling.Level = newGame ? 0 : sc.CoolingLvl;

        StateController.Instance.Chasis = new Part()
        {
            Type = Parts.Chasis,
            ResourcesName = "Chasis Model",
            BaseCost = 640930000000,
            BaseRPPS = 249080000,
        };
        StateController.Instance.Chasis.SetThresholds(new int[] { 10, 50, 100, 175, 270 });
        StateController.Instance.Chasis.Level = newGame ? 0 : sc.ChasisLvl;

        StateController.Instance.FWing = new Part()
        {
            Type = Parts.FrontWing,
            ResourcesName = "Front Wing Model",
            BaseCost = 18500000000000,
            BaseRPPS = 4000000000,
        };
        StateController.Instance.FWing.SetThresholds(new int[] { 10, 50, 100, 150, 250 });
        StateController.Instance.FWing.Level = newGame ? 0 : sc.FWingLvl;

        StateController.Instance.Fluids = new Part()
        {
            Type = Parts.Fluids,
            ResourcesName = "Fluids Model",
            BaseCost = 632000000000000,
            BaseRPPS = 67750000000,
        };
        StateController.Instance.Fluids.SetThresholds(new int[] { 10, 50, 100, 150, 240 });
        StateController.Instance.Fluids.Level = newGame ? 0 : sc.FluidsLvl;

        StateController.Instance.Brakes = new Part()
        {
            Type = Parts.Brakes,
            ResourcesName = "Brakes Model",
            BaseCost = 24620000000000000,
            BaseRPPS = 1220000000000,
        };
        StateController.Instance.Brakes.SetThresholds(new int[] { 10, 50, 100, 150, 220 });
        StateController.Instance.Brakes.Level = newGame ? 0 : sc.BrakesLvl;

        StateController.Instance.Gearbox = new Part()
        {
            Type = Parts.Gearbox,
            ResourcesName = "Gearbox Model",
            BaseCost = 1109000000000000000,
            BaseRPPS = 23170000000000,
        };
        StateController.Instance.Gearbox.SetThresholds(new int[] { 10, 50, 75, 125, 200 });
        StateController.Instance.Gearbox.Level = newGame ? 0 : sc.GearboxLvl;

        StateController.Instance.RWing = new Part()
        {
            Type = Parts.RearWing,
            ResourcesName = "Rear Wing Model",
            BaseCost = 5.767e+19,
            BaseRPPS = 463400000000000,
        };
        StateController.Instance.RWing.SetThresholds(new int[] { 10, 50, 75, 125, 190 });
        StateController.Instance.RWing.Level = newGame ? 0 : sc.RWingLvl;

        StateController.Instance.ERS = new Part()
        {
            Type = Parts.ERS,
            ResourcesName = "ERS Model",
            BaseCost = 3.46e+21,
            BaseRPPS = 9730000000000000,
        };
        StateController.Instance.ERS.SetThresholds(new int[] { 10, 30, 50, 100, 170 });
        StateController.Instance.ERS.Level = newGame ? 0 : sc.ERSLvl;

        StateController.Instance.Aerodynamics = new Part()
        {
            Type = Parts.Aerodynamics,
            ResourcesName = "Body Model",
            BaseCost = 2.4222e+23,
            BaseRPPS = 214000000000000000,
        };
        StateController.Instance.Aerodynamics.SetThresholds(new int[] { 5, 25, 50, 100, 150 });
        StateController.Instance.Aerodynamics.Level = newGame ? 0 : sc.AerodynamicsLvl;

        StateController.Instance.Engine = new Part()
        {
            Type = Parts.Engine,
            ResourcesName = "Engine Model",
            BaseCost = 1.986e+25,
            BaseRPPS = 5000000000000000000,
        };
        StateController.Instance.Engine.SetThresholds(new int[] { 5, 25, 50, 80, 130 });
        StateController.Instance.Engine.Level = newGame ? 0 : sc.EngineLvl;

        StateController.Instance.Turbo = new Part()
        {
            Type = Parts.Turbo,
            ResourcesName = "Turbo Model",
            BaseCost = 9.999e+27,
            BaseRPPS = 9.999e+20,
        };
        StateController.Instance.Turbo.SetThresholds(new int[] { 5, 15, 30, 60, 100 });
        StateController.Instance.Turbo.Level = newGame ? 0 : sc.TurboLvl;

        // The diffuser has a Part and a saved level, but no staff entry among the Person objects
        // above.
        StateController.Instance.Diffuser = new Part()
        {
            Type = Parts.Diffuser,
            ResourcesName = "Diffuser Model",
            BaseCost = 1e+31,
            BaseRPPS = 3e+23,
        };
        StateController.Instance.Diffuser.SetThresholds(new int[] { 5, 10, 25, 40, 70 });
        StateController.Instance.Diffuser.Level = newGame ? 0 : sc.DiffuserLvl;


        //DEFINING SPONSORS ATTRIBUTES;

        StateController.Instance.S1 = new Sponsor() { ID = 0, Name = "SCHEL", BaseCost = 50000, BaseMPS = 1, Level = newGame ? 0 : sc.S1Lvl };
        // Twenty sponsors, IDs 0–19. Each sets its level directly in the initializer and has no
        // thresholds. BaseCost grows from 50000 up to 1e+27, and BaseMPS from 1 up to 2e+21.
        StateController.Instance.S2 = new Sponsor() { ID = 1, Name = "PDS", BaseCost = 350000, BaseMPS = 6, Level = newGame ? 0 : sc.S2Lvl };
        StateController.Instance.S3 = new Sponsor() { ID = 2, Name = "CHEF", BaseCost = 2800000, BaseMPS = 42, Level = newGame ? 0 : sc.S3Lvl };
        StateController.Instance.S4 = new Sponsor() { ID = 3, Name = "DOORS", BaseCost = 24900000, BaseMPS = 336, Level = newGame ? 0 : sc.S4Lvl };
        StateController.Instance.S5 = new Sponsor() { ID = 4, Name = "PURELLO", BaseCost = 252000000, BaseMPS = 3020, Level = newGame ? 0 : sc.S5Lvl };
        StateController.Instance.S6 = new Sponsor() { ID = 5, Name = "ROBIL 2", BaseCost = 2770000000, BaseMPS = 31000, Level = newGame ? 0 : sc.S6Lvl };
        StateController.Instance.S7 = new Sponsor() { ID = 6, Name = "CONNECTED OUT", BaseCost = 33260000000, BaseMPS = 332640, Level = newGame ? 0 : sc.S7Lvl };
        StateController.Instance.S8 = new Sponsor() { ID = 7, Name = "DOMO MINO", BaseCost = 432430000000, BaseMPS = 4000000, Level = newGame ? 0 : sc.S8Lvl };
        StateController.Instance.S9 = new Sponsor() { ID = 8, Name = "BOSF", BaseCost = 6050000000000, BaseMPS = 51900000, Level = newGame ? 0 : sc.S9Lvl };
        StateController.Instance.S10 = new Sponsor() { ID = 9, Name = "HEART INC.", BaseCost = 90810000000000, BaseMPS = 725000000, Level = newGame ? 0 : sc.S10Lvl };
        StateController.Instance.S11 = new Sponsor() { ID = 10, Name = "BEAST", BaseCost = 1450000000000000, BaseMPS = 10170000000, Level = newGame ? 0 : sc.S11Lvl };
        StateController.Instance.S12 = new Sponsor() { ID = 11, Name = "SAIL", BaseCost = 24700000000000000, BaseMPS = 152500000000, Level = newGame ? 0 : sc.S12Lvl };
        StateController.Instance.S13 = new Sponsor() { ID = 12, Name = "DEUTCHE FLUGZEUG", BaseCost = 444600000000000000, BaseMPS = 2290000000000, Level = newGame ? 0 : sc.S13Lvl };
        StateController.Instance.S14 = new Sponsor() { ID = 13, Name = "PETROWAS", BaseCost = 8440000000000000000, BaseMPS = 36600000000000, Level = newGame ? 0 : sc.S14Lvl };
        StateController.Instance.S15 = new Sponsor() { ID = 14, Name = "CCB TV", BaseCost = 1.6895e+20, BaseMPS = 622450000000000, Level = newGame ? 0 : sc.S15Lvl };
        StateController.Instance.S16 = new Sponsor() { ID = 15, Name = "STAR CLOTHES", BaseCost = 3.55e+21, BaseMPS = 11200000000000000, Level = newGame ? 0 : sc.S16Lvl };
        StateController.Instance.S17 = new Sponsor() { ID = 16, Name = "PICTUREBOOK", BaseCost = 7.805e+22, BaseMPS = 212800000000000000, Level = newGame ? 0 : sc.S17Lvl };
        StateController.Instance.S18 = new Sponsor() { ID = 17, Name = "ADD DAS", BaseCost = 1.8e+24, BaseMPS = 4200000000000000000, Level = newGame ? 0 : sc.S18Lvl };
        StateController.Instance.S19 = new Sponsor() { ID = 18, Name = "TOY PLEASE", BaseCost = 4.3e+25, BaseMPS = 9e+19, Level = newGame ? 0 : sc.S19Lvl };
        StateController.Instance.S20 = new Sponsor() { ID = 19, Name = "PEAR", BaseCost = 1e+27, BaseMPS = 2e+21, Level = newGame ? 0 : sc.S20Lvl };


        // Called after all twenty sponsors have been assigned.
        StateController.Instance.CreateAllSponsors();

        //PARTS STUFF
        StateController.Instance.CreateAllCarParts();
        // A static recalculation that runs after every part has its final saved level, and before
        // the buildings are created.
        Part.RecalculateTotalSpeedBonus();
        // Buildings are created after the parts and sponsors, though their objects and levels were
        // already set earlier in this method.
        StateController.Instance.CreateAllBuildings();
        //EVERYTHING ELSE

        SteamClickHandle.Instance.foundSteam = newGame ? false : sc.FoundSteam;

        // A loaded game reuses the saved stats object. A new game starts from a new Stats.
        StatsController.Instance.Stats = newGame ? new Stats() : sc.Stats;


        IAPController.Instance.BoughtPaint = newGame ? false : sc.bp;
        IAPController.Instance.BoughtDyno = newGame ? false : sc.bd;
        IAPController.Instance.BoughtDriveForFree = newGame ? false : sc.bdf;
        IAPController.Instance.BoughtEarningsBonus = newGame ? false : sc.bb;
        IAPController.Instance.BoughtMoneyEver = newGame ? false : sc.bm;

        IAPController.Instance.BoughtTicketsEver = newGame ? false : sc.bt;

        IAPController.Instance.BoughtPaintAndDyno = newGame ? false : sc.bpd;
        IAPController.Instance.BoughtEverythingFlag = newGame ? false : sc.be;

        IAPController.Instance.BoughtTimeTravelEver = newGame ? false : sc.btt;

        IAPController.Instance.shownFirstOffer = newGame ? false : sc.shownFirstOffer;

        TicketsController.Instance.NumberOfTicketsLeft = newGame ? 0 : sc.ticketsLeft;
        GameController.Instance.trackRecord = newGame ? 999 : sc.trackRecord;

        GameController.Instance.noOfDaysInARow = newGame ? 1 : sc.noOfDaysInARow;

        GameController.Instance.noOfResets = newGame ? 0 : sc.noOfResets;
        GameController.Instance.noOfResetsInYear = newGame ? 0 : sc.noOfResetsInYear;
        // A saved reset bonus of 0, for example from a snapshot without the field, is treated as
        // 1. This also writes the 1 back into sc.
        if (sc.resetBonus == 0)
            sc.resetBonus = 1;
        GameController.Instance.resetBonus = newGame ? 1 : sc.resetBonus;
        // A new game starts at 1.
        GameController.Instance.yearMultiplier = newGame ? 1d : sc.yearMultiplier;

        // The multiplier has a floor of 1. For example, a saved 0.5 or a missing value of 0 both
        // become 1.
        if (GameController.Instance.yearMultiplier < 1)
            GameController.Instance.yearMultiplier = 1;

        if (!newGame)
        {
            // The saved camera position is applied only for loaded games and only when it is not
            // zero. Otherwise the camera stays where the scene placed it.
            if (sc.cameraPos != Vector3.zero)
                CameraMoveController.Instance.transform.position = sc.cameraPos;
        }
        // The source position and START_CAMERA_HEIGHT are read after the possible restore, so they
        // always follow the camera's final starting position.
        CameraMoveController.Instance.sourcePosition = CameraMoveController.Instance.transform.position;

        // This global height comes from whichever position the camera ended up at above.
        Constants.START_CAMERA_HEIGHT = CameraMoveController.Instance.transform.position.y;

        // Unlike its neighbours this has no newGame branch; a new game takes the value from the
        // SaveClass created at the start of this method.
        GameController.Instance.ratedGame = sc.ratedGame;

        GameController.Instance.ClickedYear = newGame ? false : sc.clickedYear;

        // The hand object is only switched on here, once the gearbox has at least one level.
        // Nothing in this method switches it off.
        if (StateController.Instance.Gearbox.Level > 0)
            GameController.Instance.Hand3D.SetActive(true);

        try
        {
            // The ghost record is read back through EncryptDecrypt and the GameDevWare
            // deserializer, matching how Save wrote it. Any exception is swallowed, leaving the
            // current record in place.
            Dictionary<float, float> fromSave = PlayerPrefs.HasKey("record".EncryptDecrypt()) ? Json.Deserialize<Dictionary<float, float>>(PlayerPrefs.GetString("record".EncryptDecrypt()).EncryptDecrypt()) : null;
            // An empty or missing stored record leaves ghostCarPositions as it was.
            if (fromSave != null && fromSave.Count > 0)
            {
                GameController.Instance.ghostCarPositions = fromSave;
            }
        }
        catch { }

        // Counts this start in the stats object just restored or created, so Save stores the
        // incremented value.
        StatsController.Instance.Stats.noOfGameStarts++;

        //TUTORIAL
        TutorialController.Instance.currentStep = (TutorialSteps)(newGame ? 0 : sc.tutorialStep);
        // A new game starts the tutorial from step 0 and shows it. A loaded game resumes the saved
        // step and visibility.
        TutorialController.Instance.showTutorial = newGame ? true : sc.showTutorial;
        // This tells the tutorial whether the state came from a save. It is true for every loaded
        // game.
        TutorialController.Instance.fromSave = newGame ? false : true;
        TutorialController.Instance.garageRewardUsed = newGame ? false : sc.tutorialUsedGarageReward;
        TutorialController.Instance.officeRewardUsed = newGame ? false : sc.tutorialUsedOfficeReward;
        TutorialController.Instance.twoCarsRewardUsed = newGame ? false : sc.tutorialUsedTwoCarsReward;

        QuestController.Instance.ActivateQuest();

        // A new game starts with music and sound volumes both at 1.
        SoundsController.Instance.SetSounds(newGame ? 1 : sc.music, newGame ? 1 : sc.sounds);

        DateTime lastTimeAdShowed = DateTime.Now;

        // TryParse always assigns the out value: the parsed time on success, DateTime.MinValue on
        // failure, so the DateTime.Now initializer above is replaced either way. A new game
        // ignores the result on the next line.
        DateTime.TryParse(sc.lastTimeAdShowed, out lastTimeAdShowed);

        // A new game sets the last ad time to now.
        AdController.Instance.lastTimeAdShown = newGame ? DateTime.Now : lastTimeAdShowed;


        // The saved language is applied only for loaded games. A new game keeps the language
        // already selected.
        if (!newGame)
        {
            LanguageController.Instance.SetLanguage(sc.currCulture);
        }

        GraphicsController.Instance.showShadows = newGame ? false : sc.shadows;

        // From here on Save writes data, so the autosave loop and manual saves start to take
        // effect.
        loadedEverything = true;

        if (!newGame)
        {
            // The streak and offline-income steps below use the snapshot's save time, parsed with
            // the current culture.
            DateTime savedTime = DateTime.Parse(sc.DateString);
            // A save made earlier on the same calendar day leaves the streak and the daily reward
            // untouched.
            if (savedTime.Year == DateTime.Now.Year && savedTime.DayOfYear == DateTime.Now.DayOfYear)
            {
                //Not streaking, same day.
            }
            else
            {
                // Adding one day to the save time lets the check handle the year boundary. A save
                // on 31 December checked on 1 January gives the same year and day-of-year 1, so
                // the reward is shown.
                if (savedTime.AddDays(1).Year == DateTime.Now.Year)
                {
                    // When the day after the save is today, the daily reward is flagged. The
                    // streak counter is not increased in this method.
                    if (savedTime.AddDays(1).DayOfYear == DateTime.Now.DayOfYear)
                    {
                        //Operation for new Day.
                        GameController.Instance.showEveryDayReward = true;
                    }
                    else
                    {
                        // A gap of more than one day within the same year resets the streak to 1.
                        // For example, a save on 3 March loaded on 5 March.
                        GameController.Instance.noOfDaysInARow = 1;
                    }
                }
                else
                {
                    GameController.Instance.noOfDaysInARow = 1;
                }
            }
            // Offline income is worked out from the save time, the per-second rates stored in that
            // snapshot and the current office bonus, not from the rates rebuilt above.
            GameController.Instance.StartRPReward = MoneyController.Instance.CalculateIncome(savedTime, sc.RPps, StateController.Instance.Office.CurrentBonus);
            GameController.Instance.StartMoneyReward = MoneyController.Instance.CalculateIncome(savedTime, sc.Moneyps, StateController.Instance.Office.CurrentBonus);

            // The amount is shown only after at least a full minute away. For example, a return
            // after 30 seconds passes false.
            bool showAmount = (DateTime.Now - savedTime).TotalMinutes >= 1;

            UIController.Instance.ShowEarnedPoints(
                GameController.Instance.StartRPReward,
                GameController.Instance.StartMoneyReward,
                false,
                showAmount);
            // The loaded-game form of the plugin call; Save makes the same call with false on
            // manual saves.
            PluginsController.Instance.RegisterRPValue(true, StatsController.Instance.Stats.totalRPEarned, StatsController.Instance.Stats.totalMoneyEarned);

            // Stats get the time spent away, counted from the same save time used for the rewards
            // above.
            StatsController.Instance.AddIncomeWhileGone(savedTime);
        }
    }
}
