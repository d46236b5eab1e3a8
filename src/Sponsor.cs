/*
 * Models one sponsor bought with research points: cost grows 25% per level times the year
 * multiplier, and each level's income grows 3% times the global multiplier. Setting Level raises a
 * static event with the ID; Reset writes the field directly and raises nothing.
 */
using System;
using System.Linq;
using UnityEngine;

public class Sponsor {
    public int ID { get; set; }
    public double BaseCost { get; set; }
    public double BaseMPS { get; set; }
    public string Name { get; set; }

    private int _level;

    public double CurrentMPS {
        get {
            double currentMps = 0;
            // Sums each bought level's rounded income; with BaseMPS 10, multiplier 1 and level 2
            // this is 10 + round(10.3) = 20.
            for (int i = 0; i < _level; i++) {
                currentMps += Math.Round(BaseMPS * Math.Pow(1.03f, i) * Multiplier);
            }

            return currentMps;
        }
    }

    public double Multiplier
     => GameController.Instance.resetBonus * StateController.Instance.Dyno.Multiplier * IAPController.Instance.EarningsBonus;

    public double CurrentCost
     => Math.Round(BaseCost * GameController.Instance.YearMultiplier * Math.Pow(1.25f, _level));

    public double SingleMPS
     => Math.Round(BaseMPS * Math.Pow(1.03f, _level) * Multiplier);

    public delegate void OnSponsorBoughtEvent(int id);

    public static event OnSponsorBoughtEvent OnSponsorBought;

    public int Level {
        get => _level;

        set {
            _level = value;
            if (OnSponsorBought != null) {
                OnSponsorBought(ID);
            }
        }
    }

    public bool CanBeBought
     => MoneyController.Instance.researchPoints >= CurrentCost;

    /// <summary>
    /// Visible only once every sponsor with a lower ID has a level above 0, so the lowest ID is
    /// always visible.
    /// </summary>
    public bool IsVisible {
        get {
            //Sponsorlarin gorunurlugu before parts
            var before = StateController.Instance.AllSponsors.Where(s => s.ID < ID);
            var bought = before.Where(s => s.Level > 0);
            return before.Count() == bought.Count();
        }
    }

    public void Reset() {
        _level = 0;
    }

    public void Buy() {
        if (CanBeBought) {
            MoneyController.Instance.researchPoints -= CurrentCost;
            Level++;
            MoneyController.Instance.RecalculateMPS();

            // Logs level 1 and every tenth level up to 100.
            if (Level == 1 || Level % 10 == 0 && Level <= 100) {
                PluginsController.Instance.LogProgress("BOUGHT_SPONSOR_" + Name + "_LEVEL_" + Level);
            }
        }
    }
}
