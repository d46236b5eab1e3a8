/*
 * Holds the whole saved game as one flat set of public fields that JsonUtility turns into JSON and
 * back. It covers resources and their rates, counters, levels of car parts, buildings and the S
 * fields, purchase flags, settings and tutorial progress.
 */
using System;
using UnityEngine;

/// <summary>
/// Everything SaveController keeps, as public fields so that JsonUtility writes and reads them.
/// </summary>
[Serializable]
public class SaveClass {
    public double RP, Money, RPps, Moneyps;
    public int noOfDrives, noOfSuccessfulDrives, noOfResets, noOfResetsInYear;
    public double resetBonus, yearMultiplier;
    public int year;
    public bool clickedYear;

    /// <summary>
    /// Nineteen part levels, as many as the part entries Scene lays out. The two bought sets below
    /// have eighteen each, with no Diffuser.
    /// </summary>
    public int FTiresLvl, FSusLvl, SteeringLvl, ExhaustLvl, RSusLvl, ElectronicsLvl, RTiresLvl, CoolingLvl, ChasisLvl, FWingLvl,
        FluidsLvl, BrakesLvl, GearboxLvl, RWingLvl, ERSLvl, AerodynamicsLvl, EngineLvl, TurboLvl, DiffuserLvl;
    public int GarageLvl, PaintGarageLvl, DynoLvl, WindTunnelLvl, OfficeLvl;

    public bool FTires1ManBought, FSus1ManBought, Steering1ManBought, Exhaust1ManBought, RSus1ManBought, Electronics1ManBought,
        RTires1ManBought, Cooling1ManBought, Chasis1ManBought, FWing1ManBought, Fluids1ManBought, Brakes1ManBought,
        Gearbox1ManBought, RWing1ManBought, ERS1ManBought, Aerodynamics1ManBought, Engine1ManBought, Turbo1ManBought;
    public bool FTires2ManBought, FSus2ManBought, Steering2ManBought, Exhaust2ManBought, RSus2ManBought, Electronics2ManBought,
        RTires2ManBought, Cooling2ManBought, Chasis2ManBought, FWing2ManBought, Fluids2ManBought, Brakes2ManBought,
        Gearbox2ManBought, RWing2ManBought, ERS2ManBought, Aerodynamics2ManBought, Engine2ManBought, Turbo2ManBought;

    /// <summary>
    /// Twenty levels, the same count as the sponsor entries Scene builds.
    /// </summary>
    public int S1Lvl, S2Lvl, S3Lvl, S4Lvl, S5Lvl, S6Lvl, S7Lvl, S8Lvl, S9Lvl, S10Lvl,
        S11Lvl, S12Lvl, S13Lvl, S14Lvl, S15Lvl, S16Lvl, S17Lvl, S18Lvl, S19Lvl, S20Lvl;

    public int PaintJobNumber;
    public bool FoundSteam;
    public string DateString;
    /// <summary>
    /// Stats must itself be serializable for JsonUtility to write its fields.
    /// </summary>
    public Stats Stats;

    /// <summary>
    /// Purchase flags: paint, dyno, drive for free, earnings bonus, money, paint and dyno,
    /// everything, tickets, time travel.
    /// </summary>
    public bool bp, bd, bdf, bb, bm, bpd, be, bt, btt;
    public bool shownFirstOffer;
    public int ticketsLeft;
    public float trackRecord;
    /// <summary>
    /// JsonUtility writes each Vector3 as an object with x, y and z.
    /// </summary>
    public Vector3 cameraPos, cameraRot;
    public bool ratedGame;
    public int noOfDaysInARow;

    public bool showTutorial;
    public int tutorialStep;
    public bool tutorialUsedGarageReward, tutorialUsedOfficeReward, tutorialUsedTwoCarsReward;

    public float music, sounds;
    public string lastTimeAdShowed;
    public bool shadows;
    public string currCulture;

    /// <summary>
    /// When a save lacks a field, JsonUtility leaves it at its default of 0, false or null. A field
    /// added here therefore reads that way from older saves, and a renamed field loses its saved
    /// value.
    /// </summary>
    public bool StartedWithVer2017083Up, StartedWithVer20Up, StartedWithVer235Up, StartedWithVer236Up;
}
