using Facebook.Unity;
using GameAnalyticsSDK;
using UnityEngine;
/// <summary>
/// Deals with all the plugins nd third-party tools used in Formula Clicker
/// </summary>
public class PluginsController : MonoBehaviour
{
    private static PluginsController _instance;

    public CartType CartType;

    public static PluginsController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<PluginsController>();
            }

            return _instance;
        }
    }

    // Use this for initialization
    private void Awake()
    {
        // Init may already have run, for example after a scene reload. In that case only the
        // activation event is sent.
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    public string lapRecordsLeadID = "LEADERBOARD_ID_LAP_RECORDS";
    public string totalRPLeadID = "LEADERBOARD_ID_TOTAL_RP";
    public string totalMoneyLeadID = "LEADERBOARD_ID_TOTAL_MONEY";

    public void SetCartType(int no)
    {
        // The cast does no range check, so an int that matches no named CartType is still stored.
        this.CartType = (CartType)no;
    }

    public string acheivOneTimeID = "ACHIEVEMENT_ID_ONE_TIME";

    public string acheiv10KTimesID = "ACHIEVEMENT_ID_10K_TIMES";

    public string acheiv100KTimesID = "ACHIEVEMENT_ID_100K_TIMES";

    public string acheivMillionID = "ACHIEVEMENT_ID_MILLION";

    public string acheivBillionID = "ACHIEVEMENT_ID_BILLION";

    public string acheivTillionID = "ACHIEVEMENT_ID_TRILLION";

    public string acheivRichieID = "ACHIEVEMENT_ID_RICHIE";

    public string acheivRichestID = "ACHIEVEMENT_ID_RICHEST";

    /// <summary>
    /// Simple function used to register a custom event in GameAnalytics
    /// </summary>
    /// <param name="message"></param>
    public void RegisterCustom(string message)
    {
        // Each message is sent twice, once as a design event and once as an Info-level error
        // event.
        GameAnalytics.NewDesignEvent(message);
        GameAnalytics.NewErrorEvent(GAErrorSeverity.Info, message);
    }

    public void RegisterRPValue(bool start, double rpValue, double moneyValue)
    {
    }

    /// <summary>
    /// Tracks progress (money, RP, etc. milestones, levels gained) in GameAnalytics.
    /// </summary>
    /// <param name="id"></param>
    public void LogProgress(string id)
    {
        // Progress events are sent only for saves marked by StartedWithVer235Up. Other players
        // produce none.
        if (SaveController.Instance.StartedWithVer235Up) {
            GameAnalytics.NewDesignEvent(id);
        }
    }

    public void RegisterCurrencyEvent(GAResourceFlowType flowType, string currency, float amount, string type, string id)
    {
        GameAnalytics.NewResourceEvent(flowType, currency, amount, type, id);
    }

    /// <summary>
    /// Tracks IAP transactions in GameAnalytics
    /// </summary>
    /// <param name="currency"></param>
    /// <param name="cost"></param>
    /// <param name="type"></param>
    /// <param name="id"></param>
    public void RegisterBuy(string currency, int cost, string type, string id, string receipt = null, string signature = "")
    {
        // The current CartType's name is sent as the cart type, so SetCartType should be called
        // before a purchase is logged.
        GameAnalytics.NewBusinessEventGooglePlay(currency, cost, type, id, this.CartType.ToString(), receipt, signature);
    }

    public void RegisterReset()
    {
    }

    /// <summary>
    /// Links to google playstore
    /// </summary>
    public void RateGame()
    {
        Application.OpenURL("market://details?id=com.example.formulaclicker");
    }

}
