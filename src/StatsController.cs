using System;
using UnityEngine;

/// <summary>
/// Holds the lifetime Stats (saved inside SaveClass) and keeps up its time in game and its
/// research per part and money per sponsor. Taps are counted where they happen (TouchControl).
/// </summary>
public class StatsController : MonoBehaviour {
    private static StatsController _instance;
    public static StatsController Instance {
        get {
            if (!_instance) {
                _instance = FindObjectOfType<StatsController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The Stats field of each part's research, in Parts order.
    /// </summary>
    private static readonly string[] PartFields = {
        "FTiresTotalRP", "FSuspensionTotalRPn", "SteeringTotalRP", "ExhaustTotalRP", "RSuspensionTotalRP", "ElectronicsTotalRP",
        "RTiresTotalRP", "CoolingTotalRP", "ChasisTotalRP", "FWingTotalRP", "FluidsTotalRP", "BrakesTotalRP", "GearboxTotalRP",
        "RWingTotalRP", "ERSTotalRP", "AerodynamicsTotalRP", "EngineTotalRP", "TurboTotalRP", "DiffuserTotalRP" };

    public Stats Stats { get; set; } = new Stats();

    private float sinceCounted;

    /// <summary>
    /// Counts once the save has loaded. Part and sponsor totals are added once a second, at their
    /// current rates, as MoneyController pays them.
    /// </summary>
    void Update() {
        if (!SaveController.Instance.loadedEverything)
            return;
        Stats.timeSpentInGame += Time.deltaTime;
        sinceCounted += Time.deltaTime;
        if (sinceCounted >= 1f) {
            AddEarnings(perSecond => perSecond * sinceCounted);
            sinceCounted = 0;
        }
    }

    /// <summary>
    /// Adds to each part's and sponsor's total what it earned while the player was away since the
    /// given time, worked out as the offline reward is (MoneyController.CalculateIncome).
    /// </summary>
    public void AddIncomeWhileGone(DateTime since) {
        float bonus = StateController.Instance.Office.CurrentBonus;
        AddEarnings(perSecond => MoneyController.Instance.CalculateIncome(since, perSecond, bonus));
    }

    private void AddEarnings(Func<double, double> earned) {
        foreach (Part part in StateController.Instance.AllCarParts)
            Add(PartFields[(int)part.Type], earned(part.CurrentRPPS));
        foreach (Sponsor sponsor in StateController.Instance.AllSponsors)
            Add("S" + (sponsor.ID + 1) + "TotalMoney", earned(sponsor.CurrentMPS));
    }

    private void Add(string field, double amount) {
        var info = typeof(Stats).GetField(field);
        info.SetValue(Stats, (double)info.GetValue(Stats) + amount);
    }
}
