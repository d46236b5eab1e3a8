using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// Responsible for calculating various stats,
/// as well as recalculating them on demand.
/// </summary>
public class MoneyController : MonoBehaviour
{
    /// <summary>
    /// Cached singleton. The Unity null check also treats a destroyed instance as missing, so the
    /// next access searches the scene again. The result is null if no MoneyController exists.
    /// </summary>
    private static MoneyController _instance;
    public double _researchPoints;
    public double rpps;
    public double rppt;
    public double _money;
    public double mps;
    public static MoneyController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<MoneyController>();
            }

            return _instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The rates start at zero until these run, and per-second income is worth nothing until
        // then.
        RecalculateRPPT();
        RecalculateRPPS();
        RecalculateMPS();

        if (GameController.Instance.showEveryDayReward)
        {
            GameController.Instance.SetEveryDayReward();
        }

        // This is a static event, so any building's level change reaches this instance and
        // refreshes all three rates.
        Building.OnBuildingLevelChanged += OnBuildingLevelChanged;
    }

    private void OnBuildingLevelChanged(Buildings building)
    {
        RecalculateRPPT();
        RecalculateRPPS();
        RecalculateMPS();
    }

    public double researchPoints
    {
        get
        {
            return _researchPoints;
        }
        set
        {
            // Stats change only after the save has finished loading, so values restored from the
            // save are not counted as earned or spent.
            if (SaveController.Instance.loadedEverything)
            {
                //set stats
                if (_researchPoints < value)
                {
                    // Each change is split by direction. For example, going from 100 to 70 adds 30
                    // to totalRPSpent, and going from 70 to 100 adds 30 to totalRPEarned. Setting
                    // the same value changes neither.
                    StatsController.Instance.Stats.totalRPEarned += value - _researchPoints;
                }
                else if (_researchPoints > value)
                {
                    StatsController.Instance.Stats.totalRPSpent += _researchPoints - value;
                }

                if (value > StatsController.Instance.Stats.maxRPs)
                {
                    StatsController.Instance.Stats.maxRPs = value;
                }
            }
            _researchPoints = value;
        }
    }

    public double money
    {
        get
        {
            return _money;
        }
        set
        {
            if (SaveController.Instance.loadedEverything)
            {
                //set stats
                if (_money < value)
                {
                    StatsController.Instance.Stats.totalMoneyEarned += value - _money;
                }
                else if (_money > value)
                {
                    StatsController.Instance.Stats.totalMoneySpent += _money - value;
                }

                if (value > StatsController.Instance.Stats.maxMoney)
                {
                    StatsController.Instance.Stats.maxMoney = value;
                }
            }
            _money = value;
        }
    }

    void Update()
    {
        researchPoints += (rpps * Time.deltaTime);
        money += (mps * Time.deltaTime);

    }

    // Used for tapping play button during race
    public void AddTapPoints(double amount, bool rp)
    {
        if (rp)
        {
            // An amount of -1 means "use the current per-tap rate". The money branch has no such
            // shortcut.
            researchPoints += amount == -1 ? rppt : amount;
        }
        else
        {
            money += amount;
        }
    }

    /// <summary>
    /// Recalculates all the research stats
    /// </summary>
    public void RecalculateEverything()
    {
        RecalculateRPPS();
        RecalculateRPPT();
        RecalculateMPS();
    }

    /// <summary>
    /// Recalculates the researchPointsPerSecond field.
    /// </summary>
    public void RecalculateRPPS()
    {
        rpps = StateController.Instance.AllCarParts.Sum(c => c.CurrentRPPS);
    }

    /// <summary>
    /// Recalculates the researchPointsPerTap field.
    /// </summary>
    public void RecalculateRPPT()
    {
        // The garage must recompute its earnings before CurrentRPPT is read, or the previous value
        // would be copied.
        StateController.Instance.Garage.RecalculateCurrencyEarnings();
        rppt = StateController.Instance.Garage.CurrentRPPT;
    }

    public void RecalculateMPS()
    {
        mps = StateController.Instance.AllSponsors.Sum(s => s.CurrentMPS);
    }

    /// <summary>
    /// Calculates the income gained since the given time, capped at 24 hours.
    /// </summary>
    public double CalculateIncome(System.DateTime old, double ps, float percent)
    {
        // The bonus is capped at 100 percent, then turned into a factor. For example, 50 becomes
        // 0.5.
        float bonus = percent > 100f ? 100f : percent;

        bonus /= 100.0f;
        var timeDiff = DateTime.Now - old;

        double total = timeDiff.TotalSeconds;
        // Offline time counts for at most 24 hours. For example, 30 hours away at ps 2 and 50
        // percent gives 86400 * 2 * 0.5 = 86400.
        if (total > (60 * 60 * 24))
        {
            total = (60 * 60 * 24);
        }

        //money that would be made while being offline
        return total * ps * bonus;
    }

    /// <summary>
    /// Simulates the race ammount and gives money that would have been gained in the time
    /// specified. Calculations are sort of innacurate because they don't take into considerations
    /// inflation nor people trying to earn money.
    /// </summary>
    /// <param name="seconds"></param>
    public void AddTimeTravelEarnings(int seconds)
    {
        //calculate how much you would make after a race lasting ammount of seconds
        researchPoints += rpps * seconds;
        // Unlike CalculateIncome, this adds the full time with no 24 hour cap and no office bonus.
        money += mps * seconds;
    }

    public void Reset()
    {
        // Backing fields are written directly so that wiping the balance does not count as
        // spending in the stats.
        _researchPoints = 0;
        _money = 0;
        RecalculateEverything();
    }

}
