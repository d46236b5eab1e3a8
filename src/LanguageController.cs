/*
 * Picks the game's display language at startup and keeps a large set of translated UI strings in
 * public fields for other scripts to read. Awake registers OnLanguageChange with the
 * SmartLocalization LanguageManager. It then picks a language from the device's Chinese variant,
 * the device culture or defaultLanguage, falls back to English, and asks the manager to switch.
 * When the manager raises its change event, OnLanguageChange refills the string fields from the
 * loaded resource and asks UIController to redraw. Start shows the chosen language name and begins
 * a one-second poll that forces English if no language name was set. currentPair is the state
 * every method shares, and stepping through languages works only while it equals an element of
 * availableLanguages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;
using System;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Other scripts reach this component through the static Instance property, which searches the
/// scene for it, and then read the translated string fields below.
/// </summary>
public class LanguageController : MonoBehaviour
{
    /// <summary>
    /// Cached result of the scene search done in Instance; it stays unset until Instance is first
    /// read.
    /// </summary>
    private static LanguageController _instance;
    /// <summary>
    /// Language code paired with the name shown to the player, written in that language. The order
    /// matters: index 0 is the English fallback used by SetLanguage and CheckIfLanguageLoaded, and
    /// ChangeLanguage steps through this order with wrap-around. Codes are bare primary languages
    /// except the two Chinese entries, which keep their region suffix to match how Awake builds the
    /// code.
    /// </summary>
    public KeyValuePair<string, string>[] availableLanguages =
    {
        new KeyValuePair<string, string>(                  "en","English"),
        new KeyValuePair<string, string>(                  "pl","Polski"),
        new KeyValuePair<string, string>(                  "de","Deutsch"),
        new KeyValuePair<string, string>(                  "nl","Nederlands"),
        new KeyValuePair<string, string>(                  "it","Italiano"),
        new KeyValuePair<string, string>(                  "pt","Português"),
        new KeyValuePair<string, string>(                  "es","Español"),
        new KeyValuePair<string, string>(                  "ru","Pусский"),
        new KeyValuePair<string, string>(                  "tr","Türkçe"),
        new KeyValuePair<string, string>(                  "fr","Français"),
        new KeyValuePair<string, string>(                  "uk","Yкраїнський"),
        new KeyValuePair<string, string>(                  "ko","한국어"),
        new KeyValuePair<string, string>(                  "id","bahasa Indonesia"),
        new KeyValuePair<string, string>("zh-CN","中文 (简体)"),
        new KeyValuePair<string, string>("zh-TW", "中文(繁體)")
    };
    /// <summary>
    /// The selected entry. ChangeLanguage finds its position with Array.IndexOf, which compares
    /// both key and value, so it must hold the same code and name as one array element. A default
    /// pair with a null key and value means no language was chosen.
    /// </summary>
    public KeyValuePair<string, string> currentPair;
    /// <summary>
    /// Code used instead of the device culture when startWithDefaultLanguage is set; Awake keeps
    /// only the part before the first '-', except for codes beginning with "zh", so "de-AT" ends up
    /// as "de".
    /// </summary>
    public string defaultLanguage;
    /// <summary>
    /// When true, Awake skips both Chinese system-language checks and the device culture lookup and
    /// uses defaultLanguage directly.
    /// </summary>
    public bool startWithDefaultLanguage;
    /// <summary>
    /// Label that shows the current language's native name. Start, ChangeLanguage, SetLanguage,
    /// OnLanguageChange and the fallback coroutine all write to it, so it must be assigned before
    /// any of them run.
    /// </summary>
    public Text currentLanguage;

    /// <summary>
    /// Translated strings, hidden from the Inspector but still public for other scripts. They are
    /// filled only in OnLanguageChange, so before the first language change event they hold
    /// whatever value was serialized, and readers should not rely on them until then.
    /// </summary>
    [HideInInspector]
    public string BUILDING_UPGRADES_PAINT_GARAGE;
    [HideInInspector]
    public string BUILDING_UPGRADES_DYNO;
    [HideInInspector]
    public string BUILDING_UPGRADES_GARAGE;
    [HideInInspector]
    public string BUILDING_UPGRADES_WIND_TUNNEL;
    [HideInInspector]
    public string BUILDING_UPGRADES_OFFICE;
    [HideInInspector]
    public string UPGRADEPANELS_CURRENT_PS;
    [HideInInspector]
    public string UPGRADEPANELS_CURRENT_PT;
    [HideInInspector]
    public string UPGRADEPANELS_NEXT_BONUS_PER_SEC;
    [HideInInspector]
    public string UPGRADEPANELS_NEXT_BONUS_PER_TAP;
    [HideInInspector]
    public string UPGRADEPANELS_CURRENT_BONUS;
    [HideInInspector]
    public string UPGRADEPANELS_LVL;
    [HideInInspector]
    public string UPGRADEPANELS_ADD;
    [HideInInspector]
    public string UPGRADEPANELS_BUY;
    [HideInInspector]
    public string UPGRADEPANELS_PER_TAP;
    [HideInInspector]
    public string UPGRADEPANELS_PER_SEC;
    [HideInInspector]
    public string OFFICE_UPGRADE_CURRENT_BONUS;
    [HideInInspector]
    public string OFFICE_UPGRADE_ADD_BONUS;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_FTIRES;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_FSUS;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_STEERING;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_EXHAUST;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_RSUS;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_ELECTRONICS;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_RTIRES;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_COOLING;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_CHASSIS;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_FWING;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_FLUIDS;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_BRAKES;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_GEARBOX;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_RWING;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_ERS;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_AERODYNAMICS;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_ENGINE;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_TURBO;
    [HideInInspector]
    public string CAR_UPGRADE_PANEL_DIFFUSER;


    /// <summary>
    /// In-game dialog and message strings; like the groups above, each is set from one resource key
    /// in OnLanguageChange.
    /// </summary>
    [HideInInspector]
    public string INGAME_NO;
    [HideInInspector]
    public string INGAME_BUILDING_UNLOCK_TEXT_PAINT;
    [HideInInspector]
    public string INGAME_BUILDING_UNLOCK_TEXT_DYNO;
    [HideInInspector]
    public string INGAME_WELCOME_AGAIN;
    [HideInInspector]
    public string INGAME_THANKS;
    [HideInInspector]
    public string INGAME_SORRY;
    [HideInInspector]
    public string INGAME_NEED_TWO_CARS_PAINT;
    [HideInInspector]
    public string INGAME_NEED_TWO_CARS_DYNO;
    [HideInInspector]
    public string INGAME_BUYBUILDING;
    [HideInInspector]
    public string INGAME_COST;
    [HideInInspector]
    public string INGAME_NOTHING;
    [HideInInspector]
    public string INGAME_STEAM;
    [HideInInspector]
    public string INGAME_OH_OK;
    [HideInInspector]
    public string INGAME_WELCOME_BACK;
    [HideInInspector]
    public string INGAME_YOU_EARNED_WHILE_GONE;
    [HideInInspector]
    public string INGAME_HERES_YOUR_REWARD;
    [HideInInspector]
    public string INGAME_AD_REWARD;
    [HideInInspector]
    public string INGAME_ITS_ANOTHER_DAY;
    [HideInInspector]
    public string INGAME_BUY_OFFER_1;
    [HideInInspector]
    public string INGAME_BUY_OFFER_1_NEW;
    [HideInInspector]
    public string INGAME_BUY_OFFER_2;
    [HideInInspector]
    public string INGAME_BUY_OFFER_3;
    [HideInInspector]
    public string INGAME_BUY_OFFER_4;
    [HideInInspector]
    public string INGAME_OFFER_FOR_YOU;
    [HideInInspector]
    public string INGAME_GREAT_TO_HAVE_YOU;
    [HideInInspector]
    public string INGAME_YOU_SCORED;
    [HideInInspector]
    public string INGAME_YEAH_SURE;
    [HideInInspector]
    public string INGAME_SURE;
    [HideInInspector]
    public string INGAME_RESET_BONUS;
    [HideInInspector]
    public string INGAME_NO_BONUS;
    [HideInInspector]
    public string INGAME_ARE_YOU_SURE;
    [HideInInspector]
    public string INGAME_ARE_YOU_SURE_TO_RESET;
    [HideInInspector]
    public string INGAME_ARE_YOU_SURE_TO_RESET_NO_BONUS;
    [HideInInspector]
    public string INGAME_GIVE_ME_BONUS;
    [HideInInspector]
    public string INGAME_RESEARCH_POINTS;
    [HideInInspector]
    public string INGAME_MONEY;
    [HideInInspector]
    public string INGAME_DRIVE;
    [HideInInspector]
    public string INGAME_ARE_YOU_SURE_TO_RESET_YEAR;
    [HideInInspector]
    public string INGAME_YOUR_ONDA_BROKE_DOWN_AGAIN;
    [HideInInspector]
    public string INGAME_DRIVE_WAIT_EXPLAIN;
    //Help UI
    [HideInInspector]
    public string HELPUI_RESEARCH_POINTS;
    [HideInInspector]
    public string HELPUI_MONEY;
    [HideInInspector]
    public string HELPUI_GARAGE;
    [HideInInspector]
    public string HELPUI_WIND_TUNNEL;
    [HideInInspector]
    public string HELPUI_OFFICE;
    [HideInInspector]
    public string HELPUI_DRIVE;
    [HideInInspector]
    public string HELPUI_FTIRES;
    [HideInInspector]
    public string HELPUI_FSUS;
    [HideInInspector]
    public string HELPUI_RSUS;
    [HideInInspector]
    public string HELPUI_RTIRES;
    [HideInInspector]
    public string HELPUI_FWING;
    [HideInInspector]
    public string HELPUI_RWING;
    [HideInInspector]
    public string HELPUI_AERODYNAMICS;
    [HideInInspector]
    public string HELPUI_PART;
    //2016/2017 SWITCH
    [HideInInspector]
    public string HELPUI_YEAR2016NO;
    [HideInInspector]
    public string HELPUI_YEAR2016YES;
    [HideInInspector]
    public string HELPUI_YEAR2017;

    //MODAL PANEL
    [HideInInspector]
    public string MODAL_PANEL_YES;
    [HideInInspector]
    public string MODAL_PANEL_OK;

    //SHOP
    [HideInInspector]
    public string SHOP_PANEL_BUY;
    [HideInInspector]
    public string SHOP_PANEL_GET_MONEY;

    //+ $ BONUS
    [HideInInspector]
    public string MONEY_OFFER_PANEL_AMOUNT;
    /// <summary>
    /// Notification title and body fragments, also refilled on every language change.
    /// </summary>
    [HideInInspector]
    public string NOTIFY_TITLE1;
    [HideInInspector]
    public string NOTIFY_TITLE2;
    [HideInInspector]
    public string NOTIFY_TITLE3;
    [HideInInspector]
    public string NOTIFY_TITLE4;
    [HideInInspector]
    public string NOTIFY_MIDDLERP;
    [HideInInspector]
    public string NOTIFY_MIDDLEMONEY;
    [HideInInspector]
    public string NOTIFY_MIDDLERPMONEY;
    [HideInInspector]
    public string NOTIFY_MIDDLENONE;
    [HideInInspector]
    public string NOTIFY_BACK;
    [HideInInspector]
    public string NOTIFY_FRONT1;
    [HideInInspector]
    public string NOTIFY_FRONT2;
    [HideInInspector]
    public string NOTIFY_FRONT3;
    [HideInInspector]
    public string NOTIFY_FRONT4;
    [HideInInspector]
    public string NOTIFY_QUEST_WAITING_TITLE;
    [HideInInspector]
    public string NOTIFY_QUEST_WAITING_TEXT;
    //TUTORIAL
    [HideInInspector]
    public string TUTORIAL_TITLE;
    [HideInInspector]
    public string TUTORIAL_GREETINGS;
    [HideInInspector]
    public string TUTORIAL_CLICK_GARAGE;
    [HideInInspector]
    public string TUTORIAL_CLICK_CAR;
    [HideInInspector]
    public string TUTORIAL_YOU_EARNED;
    [HideInInspector]
    public string TUTORIAL_CLICK_TILL_450;
    [HideInInspector]
    public string TUTORIAL_BUY_PART;
    [HideInInspector]
    public string TUTORIAL_SCROLL_TO_SEE_PARTS;
    [HideInInspector]
    public string TUTORIAL_CLICK_GARAGE_BUTTON;
    [HideInInspector]
    public string TUTORIAL_GARAGE_DESCRIPTION;
    [HideInInspector]
    public string TUTORIAL_LETS_SEE_YOUR_OFFICE;
    [HideInInspector]
    public string TUTORIAL_OFFICE_DESCRIPTION;
    [HideInInspector]
    public string TUTORIAL_SPONSORS_DESCRIPTION;
    [HideInInspector]
    public string TUTORIAL_HIRE_DESCRIPTION;
    [HideInInspector]
    public string TUTORIAL_EXITED_OFFICE;
    [HideInInspector]
    public string TUTORIAL_LETS_SEE_AERO;
    [HideInInspector]
    public string TUTORIAL_AERO_DESCRIPTION;
    [HideInInspector]
    public string TUTORIAL_EXITED_AERO;
    [HideInInspector]
    public string TUTORIAL_LETS_SEE_PAINT_AND_DYNO;
    [HideInInspector]
    public string TUTORIAL_PAINT_DESCRIPTION;
    [HideInInspector]
    public string TUTORIAL_DYNO_DESCRIPTION;
    [HideInInspector]
    public string TUTORIAL_LETS_SEE_SHOP;
    [HideInInspector]
    public string TUTORIAL_SHOP_DESCRIPTION;
    [HideInInspector]
    public string TUTORIAL_EXITED_SHOP;
    [HideInInspector]
    public string TUTORIAL_UPGRADE_GARAGE;
    [HideInInspector]
    public string TUTORIAL_UPGRADE_GARAGE_2;
    [HideInInspector]
    public string TUTORIAL_UPGRADED_GARAGE;
    [HideInInspector]
    public string TUTORIAL_OFFERED_DRIVE;
    [HideInInspector]
    public string TUTORIAL_CLICKED_DRIVE;
    [HideInInspector]
    public string TUTORIAL_DRIVE_TUTORIAL_1;
    [HideInInspector]
    public string TUTORIAL_DRIVE_TUTORIAL_2;
    [HideInInspector]
    public string TUTORIAL_DRIVE_ENDED_SUCCESS;
    [HideInInspector]
    public string TUTORIAL_DRIVE_ENDED_NO_SUCCESS;
    [HideInInspector]
    public string TUTORIAL_TUTORIAL_ENDED;
    [HideInInspector]
    public string TUTORIAL_LETS_PICK_UP;


    //TICKETS
    [HideInInspector]
    public string TICKETS_OFFER_PANEL_REMAINING;
    [HideInInspector]
    public string TICKETS_OFFER_PANEL_TICKETS;

    //QUESTS
    [HideInInspector]
    public string QUEST_MODAL_PANEL_TITLE;
    [HideInInspector]
    public string QUEST_MODAL_PANEL_QUEST_LVL_20;
    [HideInInspector]
    public string QUEST_MODAL_PANEL_QUEST_DRIVE_CAR;
    [HideInInspector]
    public string QUEST_MODAL_PANEL_CLAIM;

    /// <summary>
    /// Lazily resolves the single controller. Unity's overloaded bool test treats a destroyed
    /// object as false, so a destroyed instance triggers a new search. If no LanguageController is
    /// in the scene the result is null and callers would fail on use.
    /// </summary>
    public static LanguageController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<LanguageController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Chooses and applies the starting language. Only Chinese needs the system-language checks,
    /// because both Chinese variants share the primary code "zh" and are told apart by their region
    /// suffix.
    /// </summary>
    void Awake()
    {
        // If any step in this block throws, for example when defaultLanguage is null and Split is
        // called on it, the catch below discards the exception and currentPair may be left at its
        // default. CheckIfLanguageLoaded later detects that state.
        try
        {
            // Subscribed before any ChangeLanguage call, so the language chosen below can reach
            // OnLanguageChange and fill the string fields.
            LanguageManager.Instance.OnChangeLanguage += OnLanguageChange;
            // Application.systemLanguage is an enum; its name is lower-cased and searched for the
            // Traditional Chinese variant, which maps to the "zh-TW" entry.
            if (!startWithDefaultLanguage && Application.systemLanguage.ToString().ToLower().Contains("chinesetraditional"))
            {
                LanguageManager.Instance.ChangeLanguage("zh-TW");
                // Taken from the array rather than built anew, so ChangeLanguage's IndexOf can
                // find it.
                currentPair = availableLanguages.Where(al => al.Key == "zh-TW").FirstOrDefault();
            }
            else
            if (!startWithDefaultLanguage && Application.systemLanguage.ToString().ToLower().Contains("chinesesimplified"))
            {
                LanguageManager.Instance.ChangeLanguage("zh-CN");
                currentPair = availableLanguages.Where(al => al.Key == "zh-CN").FirstOrDefault();
            }
            else
            {
                // Either the configured default or the culture code that the localization library
                // reports for the device. The code may carry a region, such as "pt-BR".
                string languageCode = (startWithDefaultLanguage) ? defaultLanguage : LanguageManager.Instance.GetDeviceCultureIfSupported().languageCode;
                // Takes the text before the first hyphen: "pt-BR" gives "pt", and a code without a
                // hyphen is kept whole.
                string primaryLanguage = languageCode.Split('-')[0];
                // Non-Chinese codes are reduced to their primary part. "zh" codes keep their
                // region so they can match "zh-CN" or "zh-TW". Any other Chinese region, such as
                // "zh-HK", matches no entry and falls to English.
                if (primaryLanguage != "zh")
                {
                    languageCode = primaryLanguage;
                }
                string languageKey = string.Empty;
                // Linear search for an exact key match. The keys are distinct, so at most one
                // entry sets languageKey.
                foreach (KeyValuePair<string, string> availableLanguage in availableLanguages)
                {
                    if (availableLanguage.Key == languageCode)
                    {
                        languageKey = availableLanguage.Key;
                    }
                }

                // No entry matched, so English is used. Example: a device culture of "sv-SE"
                // becomes "sv", which is not in the table.
                if (languageKey == string.Empty)
                {
                    Debug.Log("Language not supported. Switching to english.");
                    languageKey = "en";
                }

                // Builds the pair from the matched key and that entry's name. Because languageKey
                // is either a matched key or "en", the lookup finds an entry, and the new pair
                // equals that array element for IndexOf.
                currentPair = new KeyValuePair<string, string>(languageKey, availableLanguages.Where(al => al.Key == languageKey).FirstOrDefault().Value);
                // Called after currentPair is set, so OnLanguageChange, when the manager raises
                // its event, displays the new name.
                LanguageManager.Instance.ChangeLanguage(languageKey);
            }
        }
        catch
        {
        }

    }

    /// <summary>
    /// Runs for the life of the component, checking once per second. As long as currentPair has a
    /// non-empty name it keeps waiting. The first time the name is null or empty, it switches to
    /// English, shows that name and ends. A later empty name would therefore not be corrected.
    /// </summary>
    IEnumerator CheckIfLanguageLoaded()
    {
        // One WaitForSeconds is created and reused on every loop pass, so no new wait object is
        // allocated each second.
        WaitForSeconds wait = new WaitForSeconds(1f);
        while (true)
        {
            yield return wait;
            // A null or empty name means Awake did not finish choosing a language, for example
            // after an exception inside its try block.
            if (currentPair.Value == null || currentPair.Value == string.Empty)
            {
                LanguageManager.Instance.ChangeLanguage("en");
                // Takes the array element rather than a new pair, so later stepping with
                // ChangeLanguage starts from index 0.
                currentPair = availableLanguages[0];
                currentLanguage.text = currentPair.Value;
                // Leaves the loop, which ends the coroutine after the single fallback.
                break;
            }

        }
    }

    /// <summary>
    /// Runs after every Awake in the scene, so currentPair already reflects Awake's choice here.
    /// </summary>
    void Start()
    {
        // Shows the chosen name straight away, even before any change event has refreshed the
        // label.
        currentLanguage.text = currentPair.Value;
        StartCoroutine(CheckIfLanguageLoaded());
    }

    /// <summary>
    /// Steps to the next or previous entry in availableLanguages and wraps at both ends; it is
    /// meant for arrow buttons in the UI. Example with the fifteen entries: from "zh-TW" at index
    /// 14, next gives 15, which wraps to 0, "en"; from "en", previous gives -1, which wraps to 14.
    /// </summary>
    public void ChangeLanguage(bool next)
    {
        // IndexOf returns -1 when currentPair matches no element, such as a default pair. In that
        // case next lands on index 0, and previous gives -2, which wraps to the last entry.
        int currentIndex = System.Array.IndexOf(availableLanguages, currentPair);
        currentIndex += next ? 1 : -1;
        // Only one step is taken per call, so checking a single overflow or underflow is enough to
        // keep the index in range.
        if (currentIndex >= availableLanguages.Length)
        {
            currentIndex = 0;
        }
        else if (currentIndex < 0)
        {
            currentIndex = availableLanguages.Length - 1;
        }
        currentPair = availableLanguages[currentIndex];
        // Switching the manager's language is what makes it raise the change event that reloads
        // every string field and refreshes the UI.
        LanguageManager.Instance.ChangeLanguage(currentPair.Key);
        currentLanguage.text = currentPair.Value;
    }

    /// <summary>
    /// Selects a language by exact code, such as "de" or "zh-CN". Unknown, null and empty codes all
    /// fall back to English at index 0. Region codes are not reduced here, so "de-DE" also gives
    /// English.
    /// </summary>
    public void SetLanguage(string languageKey)
    {
        // The empty check comes first, but both checks use ==, so a null languageKey does not throw.
        if (languageKey == string.Empty || languageKey == null)
        {
            currentPair = availableLanguages[0];
        }
        else
        {
            // FirstOrDefault on a KeyValuePair sequence returns a default pair with a null key and
            // value when nothing matches, which the next check catches.
            currentPair = availableLanguages.Where(al => al.Key == languageKey).FirstOrDefault();
            // A null key means the lookup failed. The empty-string test also covers an entry with
            // an empty key, although the table has none.
            if (currentPair.Key == string.Empty || currentPair.Key == null)
            {
                currentPair = availableLanguages[0];
            }
        }
        // The label is set here, and OnLanguageChange writes the same name again when the manager
        // raises its event.
        currentLanguage.text = currentPair.Value;
        LanguageManager.Instance.ChangeLanguage(currentPair.Key);
    }
    /// <summary>
    /// Handler for the manager's language change event. It reads every translated string for the
    /// new language into its field by resource key and then asks UIController to redraw. The key
    /// strings must match the resource exactly; a missing key gives whatever GetTextValue returns
    /// for it.
    /// </summary>
    void OnLanguageChange(LanguageManager thisLanguageManager)
    {
        // Refreshes the label from currentPair, which the callers set before switching the
        // manager.
        currentLanguage.text = currentPair.Value;

        // Each field is set from one key. Adding a new string needs a field above and a line here,
        // or the field keeps its old value.
        BUILDING_UPGRADES_PAINT_GARAGE = thisLanguageManager.GetTextValue("BuildingUpgrades.PaintGarage");
        BUILDING_UPGRADES_DYNO = thisLanguageManager.GetTextValue("BuildingUpgrades.Dyno");
        BUILDING_UPGRADES_GARAGE = thisLanguageManager.GetTextValue("BuildingUpgrades.Garage");
        BUILDING_UPGRADES_WIND_TUNNEL = thisLanguageManager.GetTextValue("BuildingUpgrades.WindTunnel");
        BUILDING_UPGRADES_OFFICE = thisLanguageManager.GetTextValue("BuildingUpgrades.Office");
        UPGRADEPANELS_CURRENT_PS = thisLanguageManager.GetTextValue("UpgradePanels.CurrentPS");
        UPGRADEPANELS_CURRENT_PT = thisLanguageManager.GetTextValue("UpgradePanels.CurrentPT");
        UPGRADEPANELS_NEXT_BONUS_PER_SEC = thisLanguageManager.GetTextValue("UpgradePanels.NextBonusPerSec");
        UPGRADEPANELS_NEXT_BONUS_PER_TAP = thisLanguageManager.GetTextValue("UpgradePanels.NextBonusPerTap"); ;
        UPGRADEPANELS_CURRENT_BONUS = thisLanguageManager.GetTextValue("UpgradePanels.CurrentBonus");
        UPGRADEPANELS_LVL = thisLanguageManager.GetTextValue("UpgradePanels.Lvl");
        UPGRADEPANELS_ADD = thisLanguageManager.GetTextValue("UpgradePanels.Add");
        UPGRADEPANELS_BUY = thisLanguageManager.GetTextValue("UpgradePanels.Buy");
        OFFICE_UPGRADE_CURRENT_BONUS = thisLanguageManager.GetTextValue("OfficeUpgradePanel.CurrentBonus");
        OFFICE_UPGRADE_ADD_BONUS = thisLanguageManager.GetTextValue("OfficeUpgradePanel.AddBonus");
        UPGRADEPANELS_PER_TAP = thisLanguageManager.GetTextValue("UpgradePanels.PerTap");
        UPGRADEPANELS_PER_SEC = thisLanguageManager.GetTextValue("UpgradePanels.PerSec");

        CAR_UPGRADE_PANEL_STEERING = thisLanguageManager.GetTextValue("CarUpgradePanel.Steering");
        CAR_UPGRADE_PANEL_EXHAUST = thisLanguageManager.GetTextValue("CarUpgradePanel.Exhaust");
        CAR_UPGRADE_PANEL_ELECTRONICS = thisLanguageManager.GetTextValue("CarUpgradePanel.Electronics");
        CAR_UPGRADE_PANEL_COOLING = thisLanguageManager.GetTextValue("CarUpgradePanel.Cooling");
        // The key is spelled "Chasis" while the field says CHASSIS. Lookup goes by the key string,
        // so it must keep matching the resource's spelling.
        CAR_UPGRADE_PANEL_CHASSIS = thisLanguageManager.GetTextValue("CarUpgradePanel.Chasis");
        CAR_UPGRADE_PANEL_FLUIDS = thisLanguageManager.GetTextValue("CarUpgradePanel.Fluids");
        CAR_UPGRADE_PANEL_BRAKES = thisLanguageManager.GetTextValue("CarUpgradePanel.Brakes");
        CAR_UPGRADE_PANEL_GEARBOX = thisLanguageManager.GetTextValue("CarUpgradePanel.Gearbox");
        CAR_UPGRADE_PANEL_ERS = thisLanguageManager.GetTextValue("CarUpgradePanel.ERS");
        CAR_UPGRADE_PANEL_ENGINE = thisLanguageManager.GetTextValue("CarUpgradePanel.Engine");
        CAR_UPGRADE_PANEL_TURBO = thisLanguageManager.GetTextValue("CarUpgradePanel.Turbo");
        CAR_UPGRADE_PANEL_DIFFUSER = thisLanguageManager.GetTextValue("CarUpgradePanel.Diffuser");
        CAR_UPGRADE_PANEL_FTIRES = thisLanguageManager.GetTextValue("CarUpgradePanel.FrontTires");
        CAR_UPGRADE_PANEL_FSUS = thisLanguageManager.GetTextValue("CarUpgradePanel.FrontSus");
        CAR_UPGRADE_PANEL_RSUS = thisLanguageManager.GetTextValue("CarUpgradePanel.RearSus");
        CAR_UPGRADE_PANEL_RTIRES = thisLanguageManager.GetTextValue("CarUpgradePanel.RearTires");
        CAR_UPGRADE_PANEL_FWING = thisLanguageManager.GetTextValue("CarUpgradePanel.FrontWing");
        CAR_UPGRADE_PANEL_RWING = thisLanguageManager.GetTextValue("CarUpgradePanel.RearWing");
        CAR_UPGRADE_PANEL_AERODYNAMICS = thisLanguageManager.GetTextValue("CarUpgradePanel.Aerodynamics");

        INGAME_NO = thisLanguageManager.GetTextValue("Ingame.No");
        INGAME_BUILDING_UNLOCK_TEXT_PAINT = thisLanguageManager.GetTextValue("Ingame.BuildingUnlockTextPaint");
        INGAME_BUILDING_UNLOCK_TEXT_DYNO = thisLanguageManager.GetTextValue("Ingame.BuildingUnlockTextDyno");
        INGAME_WELCOME_AGAIN = thisLanguageManager.GetTextValue("Ingame.WelcomeAgain");
        INGAME_THANKS = thisLanguageManager.GetTextValue("Ingame.Thanks");
        INGAME_BUYBUILDING = thisLanguageManager.GetTextValue("Ingame.BuyBuilding");
        INGAME_SORRY = thisLanguageManager.GetTextValue("Ingame.Sorry");
        INGAME_NEED_TWO_CARS_PAINT = thisLanguageManager.GetTextValue("Ingame.NeedTwoCarsPaint");
        INGAME_NEED_TWO_CARS_DYNO = thisLanguageManager.GetTextValue("Ingame.NeedTwoCarsDyno");
        INGAME_COST = thisLanguageManager.GetTextValue("Ingame.Cost");
        INGAME_NOTHING = thisLanguageManager.GetTextValue("Ingame.Nothing");
        INGAME_STEAM = thisLanguageManager.GetTextValue("Ingame.Steam");
        INGAME_OH_OK = thisLanguageManager.GetTextValue("Ingame.OhOk");
        INGAME_WELCOME_BACK = thisLanguageManager.GetTextValue("Ingame.WelcomeBack");
        INGAME_YOU_EARNED_WHILE_GONE = thisLanguageManager.GetTextValue("Ingame.YouEarnedWhileGone");
        INGAME_HERES_YOUR_REWARD = thisLanguageManager.GetTextValue("Ingame.HeresYourReward");
        INGAME_AD_REWARD = thisLanguageManager.GetTextValue("Ingame.AdReward");
        INGAME_ITS_ANOTHER_DAY = thisLanguageManager.GetTextValue("Ingame.ItsAnotherDay");
        INGAME_BUY_OFFER_1 = thisLanguageManager.GetTextValue("Ingame.BuyOffer1");
        INGAME_BUY_OFFER_1_NEW = thisLanguageManager.GetTextValue("Ingame.BuyOffer1NEW");
        INGAME_BUY_OFFER_2 = thisLanguageManager.GetTextValue("Ingame.BuyOffer2");
        INGAME_BUY_OFFER_3 = thisLanguageManager.GetTextValue("Ingame.BuyOffer3");
        INGAME_BUY_OFFER_4 = thisLanguageManager.GetTextValue("Ingame.BuyOffer4");
        INGAME_OFFER_FOR_YOU = thisLanguageManager.GetTextValue("Ingame.OfferForYou");
        INGAME_GREAT_TO_HAVE_YOU = thisLanguageManager.GetTextValue("Ingame.GreatToHaveYou");
        INGAME_YEAH_SURE = thisLanguageManager.GetTextValue("Ingame.YeahSure");
        INGAME_YOU_SCORED = thisLanguageManager.GetTextValue("Ingame.YouScored");
        INGAME_SURE = thisLanguageManager.GetTextValue("Ingame.Sure");
        INGAME_RESET_BONUS = thisLanguageManager.GetTextValue("Ingame.ResetBonus");
        INGAME_NO_BONUS = thisLanguageManager.GetTextValue("Ingame.NoBonus");
        INGAME_ARE_YOU_SURE = thisLanguageManager.GetTextValue("Ingame.AreYouSure");
        INGAME_ARE_YOU_SURE_TO_RESET = thisLanguageManager.GetTextValue("Ingame.AreYouSureToReset");
        INGAME_ARE_YOU_SURE_TO_RESET_NO_BONUS = thisLanguageManager.GetTextValue("Ingame.AreYouSureToResetNoBonus");
        INGAME_GIVE_ME_BONUS = thisLanguageManager.GetTextValue("Ingame.GiveMeBonus");
        INGAME_RESEARCH_POINTS = thisLanguageManager.GetTextValue("Ingame.ResearchPoints");
        INGAME_MONEY = thisLanguageManager.GetTextValue("Ingame.Money");
        INGAME_DRIVE = thisLanguageManager.GetTextValue("Ingame.Drive");
        INGAME_ARE_YOU_SURE_TO_RESET_YEAR = thisLanguageManager.GetTextValue("Ingame.AreYouSureToResetYear");
        INGAME_YOUR_ONDA_BROKE_DOWN_AGAIN = thisLanguageManager.GetTextValue("Ingame.YourOndaBrokeDownAgain");
        INGAME_DRIVE_WAIT_EXPLAIN = thisLanguageManager.GetTextValue("Ingame.DriveWaitExplain");

        HELPUI_RESEARCH_POINTS = thisLanguageManager.GetTextValue("HelpUI.ResearchPoints");
        HELPUI_MONEY = thisLanguageManager.GetTextValue("HelpUI.Money");
        HELPUI_GARAGE = thisLanguageManager.GetTextValue("HelpUI.Garage");
        HELPUI_WIND_TUNNEL = thisLanguageManager.GetTextValue("HelpUI.WindTunnel");
        HELPUI_OFFICE = thisLanguageManager.GetTextValue("HelpUI.Office");
        HELPUI_DRIVE = thisLanguageManager.GetTextValue("HelpUI.Drive");
        HELPUI_FTIRES = thisLanguageManager.GetTextValue("HelpUI.FTires");
        HELPUI_FSUS = thisLanguageManager.GetTextValue("HelpUI.FSus");
        HELPUI_RSUS = thisLanguageManager.GetTextValue("HelpUI.RSus");
        HELPUI_RTIRES = thisLanguageManager.GetTextValue("HelpUI.RTires");
        HELPUI_FWING = thisLanguageManager.GetTextValue("HelpUI.FWing");
        HELPUI_RWING = thisLanguageManager.GetTextValue("HelpUI.RWing");
        HELPUI_AERODYNAMICS = thisLanguageManager.GetTextValue("HelpUI.Aerodynamics");
        HELPUI_PART = thisLanguageManager.GetTextValue("HelpUI.Part");
        //2016/2017 SWITCH
        HELPUI_YEAR2016NO = thisLanguageManager.GetTextValue("HelpUI.Year2016No");
        HELPUI_YEAR2016YES = thisLanguageManager.GetTextValue("HelpUI.Year2016Yes");
        HELPUI_YEAR2017 = thisLanguageManager.GetTextValue("HelpUI.Year2017");
        //MODAL PANEL
        MODAL_PANEL_OK = thisLanguageManager.GetTextValue("ModalPanel.OK");
        MODAL_PANEL_YES = thisLanguageManager.GetTextValue("ModalPanel.Yes");

        //SHOP
        SHOP_PANEL_BUY = thisLanguageManager.GetTextValue("ShopPanel.Buy");
        SHOP_PANEL_GET_MONEY = thisLanguageManager.GetTextValue("ShopPanel.GetMoney");

        //MONEY OFFER PANEL
        MONEY_OFFER_PANEL_AMOUNT = thisLanguageManager.GetTextValue("MoneyOfferPanel.Ammount");

        //NOTIFY
        NOTIFY_TITLE1 = thisLanguageManager.GetTextValue("Notify.Title1");
        NOTIFY_TITLE2 = thisLanguageManager.GetTextValue("Notify.Title2");
        NOTIFY_TITLE3 = thisLanguageManager.GetTextValue("Notify.Title3");
        NOTIFY_TITLE4 = thisLanguageManager.GetTextValue("Notify.Title4");
        NOTIFY_MIDDLERP = thisLanguageManager.GetTextValue("Notify.MiddleRP");
        NOTIFY_MIDDLEMONEY = thisLanguageManager.GetTextValue("Notify.MiddleMoney");
        NOTIFY_MIDDLERPMONEY = thisLanguageManager.GetTextValue("Notify.MiddleRPMoney"); ;
        NOTIFY_BACK = thisLanguageManager.GetTextValue("Notify.Back");
        NOTIFY_FRONT1 = thisLanguageManager.GetTextValue("Notify.Front1");
        NOTIFY_FRONT2 = thisLanguageManager.GetTextValue("Notify.Front2");
        NOTIFY_FRONT3 = thisLanguageManager.GetTextValue("Notify.Front3");
        NOTIFY_FRONT4 = thisLanguageManager.GetTextValue("Notify.Front4");
        NOTIFY_MIDDLENONE = thisLanguageManager.GetTextValue("Notify.MiddleNone");
        NOTIFY_QUEST_WAITING_TITLE = thisLanguageManager.GetTextValue("Notify.QuestWaitingTitle");
        NOTIFY_QUEST_WAITING_TEXT = thisLanguageManager.GetTextValue("Notify.QuestWaitingText");

        //TUTORIAL
        TUTORIAL_TITLE = thisLanguageManager.GetTextValue("Tutorial.Title");
        TUTORIAL_GREETINGS = thisLanguageManager.GetTextValue("Tutorial.Greetings");
        TUTORIAL_CLICK_GARAGE = thisLanguageManager.GetTextValue("Tutorial.ClickGarage");
        TUTORIAL_CLICK_CAR = thisLanguageManager.GetTextValue("Tutorial.ClickCar");
        TUTORIAL_YOU_EARNED = thisLanguageManager.GetTextValue("Tutorial.YouEarned");
        TUTORIAL_CLICK_TILL_450 = thisLanguageManager.GetTextValue("Tutorial.ClickTill450");
        TUTORIAL_BUY_PART = thisLanguageManager.GetTextValue("Tutorial.BuyPart");
        TUTORIAL_SCROLL_TO_SEE_PARTS = thisLanguageManager.GetTextValue("Tutorial.ScrollToSeeParts");
        TUTORIAL_CLICK_GARAGE_BUTTON = thisLanguageManager.GetTextValue("Tutorial.ClickGarageButton");
        TUTORIAL_GARAGE_DESCRIPTION = thisLanguageManager.GetTextValue("Tutorial.GarageDescription");
        TUTORIAL_LETS_SEE_YOUR_OFFICE = thisLanguageManager.GetTextValue("Tutorial.LetsSeeYourOffice");
        TUTORIAL_OFFICE_DESCRIPTION = thisLanguageManager.GetTextValue("Tutorial.OfficeDescription");
        TUTORIAL_SPONSORS_DESCRIPTION = thisLanguageManager.GetTextValue("Tutorial.SponsorsDescription");
        TUTORIAL_HIRE_DESCRIPTION = thisLanguageManager.GetTextValue("Tutorial.HireDescription");
        TUTORIAL_EXITED_OFFICE = thisLanguageManager.GetTextValue("Tutorial.ExitedOffice");
        TUTORIAL_LETS_SEE_AERO = thisLanguageManager.GetTextValue("Tutorial.LetsSeeAero");
        TUTORIAL_AERO_DESCRIPTION = thisLanguageManager.GetTextValue("Tutorial.AeroDescription");
        TUTORIAL_EXITED_AERO = thisLanguageManager.GetTextValue("Tutorial.ExitedAero");
        TUTORIAL_LETS_SEE_PAINT_AND_DYNO = thisLanguageManager.GetTextValue("Tutorial.LetsSeePaintAndDyno");
        TUTORIAL_PAINT_DESCRIPTION = thisLanguageManager.GetTextValue("Tutorial.PaintDescription");
        TUTORIAL_DYNO_DESCRIPTION = thisLanguageManager.GetTextValue("Tutorial.DynoDescription");
        TUTORIAL_LETS_SEE_SHOP = thisLanguageManager.GetTextValue("Tutorial.LetsSeeShop");
        TUTORIAL_SHOP_DESCRIPTION = thisLanguageManager.GetTextValue("Tutorial.ShopDescription");
        TUTORIAL_EXITED_SHOP = thisLanguageManager.GetTextValue("Tutorial.ExitedShop");
        TUTORIAL_UPGRADE_GARAGE = thisLanguageManager.GetTextValue("Tutorial.UpgradeGarage");
        TUTORIAL_UPGRADE_GARAGE_2 = thisLanguageManager.GetTextValue("Tutorial.UpgradeGarage2");
        TUTORIAL_UPGRADED_GARAGE = thisLanguageManager.GetTextValue("Tutorial.UpgradedGarage");
        TUTORIAL_OFFERED_DRIVE = thisLanguageManager.GetTextValue("Tutorial.OfferedDrive");
        TUTORIAL_CLICKED_DRIVE = thisLanguageManager.GetTextValue("Tutorial.ClickedDrive");
        TUTORIAL_DRIVE_TUTORIAL_1 = thisLanguageManager.GetTextValue("Tutorial.DriveTutorial1");
        TUTORIAL_DRIVE_TUTORIAL_2 = thisLanguageManager.GetTextValue("Tutorial.DriveTutorial2");
        TUTORIAL_DRIVE_ENDED_SUCCESS = thisLanguageManager.GetTextValue("Tutorial.DriveEndedSuccess");
        TUTORIAL_DRIVE_ENDED_NO_SUCCESS = thisLanguageManager.GetTextValue("Tutorial.DriveEndedNoSuccess");
        TUTORIAL_TUTORIAL_ENDED = thisLanguageManager.GetTextValue("Tutorial.TutorialEnded");
        TUTORIAL_LETS_PICK_UP = thisLanguageManager.GetTextValue("Tutorial.LetsPickUp");
        //TICKETS
        TICKETS_OFFER_PANEL_REMAINING = thisLanguageManager.GetTextValue("TicketsOfferPanel.Remaining");
        TICKETS_OFFER_PANEL_TICKETS = thisLanguageManager.GetTextValue("TicketsOfferPanel.Tickets");

        //QUESTS
        QUEST_MODAL_PANEL_TITLE = thisLanguageManager.GetTextValue("QuestModalPanel.Title");
        QUEST_MODAL_PANEL_QUEST_LVL_20 = thisLanguageManager.GetTextValue("QuestModalPanel.QuestLvl20");
        QUEST_MODAL_PANEL_QUEST_DRIVE_CAR = thisLanguageManager.GetTextValue("QuestModalPanel.QuestDriveCar");
        QUEST_MODAL_PANEL_CLAIM = thisLanguageManager.GetTextValue("QuestModalPanel.Claim");

        // Runs after every field is assigned, so the redraw reads the new language's strings. The
        // resulting UI update depends on how UIController reads these fields.
        UIController.Instance.UpdateEverything();        
    }

    


}
