/*
 * Schedules local notifications when the app goes to the background and clears them when it
 * returns. OnApplicationPause drives this: pausing calls ScheduleNotifications, resuming calls
 * CancelNotifications, and Start also cancels so nothing queued earlier is left once the game is
 * open. Scheduling builds localized title and opening-phrase arrays from LanguageController. It
 * queues quest reminders through SetQuestNotification and income summaries through
 * SetStandardNotification, whose amounts come from MoneyController.CalculateIncome. Both helpers
 * end in SetNotification, which passes a filled NotificationParams to NotificationManager.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

/// <summary>
/// This class encapsulates all of our notification logic.
/// </summary>
public class NotificationController : MonoBehaviour
{
    private static NotificationController _instance;
    /// <summary>
    /// Candidate titles and opening phrases for income notifications; SetStandardNotification picks
    /// one of each at random, so Start or ScheduleNotifications must fill them first.
    /// </summary>
    private string[] titles;
    private string[] fronts;

    public static NotificationController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<NotificationController>();
            }
            return _instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Clears anything queued when the app last went to the background.
        CancelNotifications();

        titles = new []
        {
            LanguageController.Instance.NOTIFY_TITLE1,
            LanguageController.Instance.NOTIFY_TITLE2,
            LanguageController.Instance.NOTIFY_TITLE3,
            LanguageController.Instance.NOTIFY_TITLE4
        };

        fronts = new[]
        {
            LanguageController.Instance.NOTIFY_FRONT1,
            LanguageController.Instance.NOTIFY_FRONT2,
            LanguageController.Instance.NOTIFY_FRONT3,
            LanguageController.Instance.NOTIFY_FRONT4
        };
    }

    public void CancelNotifications()
    {
        NotificationManager.CancelAll();
    }

    public void ScheduleNotifications()
    {
        // Rebuilt here rather than reusing the arrays from Start, so a language change made during
        // play appears in the next batch.
        titles = new[]
        {
            LanguageController.Instance.NOTIFY_TITLE1,
            LanguageController.Instance.NOTIFY_TITLE2,
            LanguageController.Instance.NOTIFY_TITLE3,
            LanguageController.Instance.NOTIFY_TITLE4
        };

        fronts = new[]
        {
            LanguageController.Instance.NOTIFY_FRONT1,
            LanguageController.Instance.NOTIFY_FRONT2,
            LanguageController.Instance.NOTIFY_FRONT3,
            LanguageController.Instance.NOTIFY_FRONT4
        };
        var fourHours = TimeSpan.FromHours(4);
        // Each "ago" time is now minus the delay, so CalculateIncome measures exactly that delay.
        // For example, with rpps 2 and an office bonus of 50, the 4-hour call gives 14400 s × 2 ×
        // 0.5 = 14400 research points.
        var fourHoursAgo = DateTime.Now - fourHours;

        var twentyThreeHours = TimeSpan.FromHours(23);
        var twentyThreeHoursAgo = DateTime.Now - twentyThreeHours;

        var seventyTwoHours = TimeSpan.FromHours(72);
        // CalculateIncome caps elapsed time at 24 hours, so the 72-hour notification reports the
        // same amounts as a 24-hour absence.
        var seventyTwoHoursAgo = DateTime.Now - seventyTwoHours;

        var oneHour = TimeSpan.FromHours(1);
        var nineteenHours = TimeSpan.FromHours(19);

        // Quest reminders at 1 and 19 hours are skipped while the current quest is still
        // FirstLogin.
        if (QuestController.Instance.currentQuest != QuestController.Quests.FirstLogin)
        {
            //1 hr
            SetQuestNotification(oneHour);
            //19 hr
            SetQuestNotification(nineteenHours);
        }

        // Only the income notifications need these singletons; if any is missing, those are
        // skipped while the quest reminders above stay queued.
        if (MoneyController.Instance != null && StateController.Instance != null && StateController.Instance.Office != null)
        {
            //4 hr
            SetStandardNotification(fourHours,
                MoneyController.Instance.CalculateIncome(fourHoursAgo, MoneyController.Instance.rpps, StateController.Instance.Office.CurrentBonus),
                MoneyController.Instance.CalculateIncome(fourHoursAgo, MoneyController.Instance.mps, StateController.Instance.Office.CurrentBonus));

            //23 hr
            SetStandardNotification(twentyThreeHours, MoneyController.Instance.CalculateIncome(twentyThreeHoursAgo, MoneyController.Instance.rpps, StateController.Instance.Office.CurrentBonus),
                MoneyController.Instance.CalculateIncome(twentyThreeHoursAgo, MoneyController.Instance.mps, StateController.Instance.Office.CurrentBonus));
            //72 hr
            SetStandardNotification(seventyTwoHours,
                MoneyController.Instance.CalculateIncome(seventyTwoHoursAgo, MoneyController.Instance.rpps, StateController.Instance.Office.CurrentBonus),
                MoneyController.Instance.CalculateIncome(seventyTwoHoursAgo, MoneyController.Instance.mps, StateController.Instance.Office.CurrentBonus));
        }
    }

    private bool TimeBetween(DateTime datetime, TimeSpan start, TimeSpan end)
    {
        // convert datetime to a TimeSpan
        TimeSpan now = datetime.TimeOfDay;
        // see if start comes before end
        if (start < end)
            return start <= now && now <= end;
        // start is after end, so do the inverse comparison
        return !(end < now && now < start);
    }

    /// <summary>
    /// This specified a notification that comes when the player has a next
    /// quest requirement pending and has been away from the game for defined amount of time.
    /// </summary>
    /// <param name="delay"></param>
    void SetQuestNotification(TimeSpan delay)
    {
        var title = LanguageController.Instance.NOTIFY_QUEST_WAITING_TITLE;
        var text = LanguageController.Instance.NOTIFY_QUEST_WAITING_TEXT;
        SetNotification(delay, title, text);
    }

    /// <summary>
    /// Sets the standard notification. This notification contains info about the currency earned
    /// during the specified amount of time spend away.
    /// </summary>
    /// <param name="delay"></param>
    /// <param name="rp"></param>
    /// <param name="money"></param>
    void SetStandardNotification(TimeSpan delay, double rp, double money)
    {
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to Length
        // - 1 can come up; title and front are picked independently.
        var title = titles[UnityEngine.Random.Range(0, titles.Length)];

        var front = fronts[UnityEngine.Random.Range(0, fronts.Length)];
        var middle = string.Empty;


        // Which amounts are non-zero selects the template. For example, rp 0 with money 500 takes
        // the money-only branch, and both zero gives NOTIFY_MIDDLENONE.
        if (rp != 0 && money != 0)
        {
            middle = string.Format(LanguageController.Instance.NOTIFY_MIDDLERPMONEY, rp.ToGoodString(true), money.ToGoodString(true));
        }
        else if (rp != 0)
        {
            middle = string.Format(LanguageController.Instance.NOTIFY_MIDDLERP, rp.ToGoodString(true));
        }
        else if (money != 0)
        {
            middle = string.Format(LanguageController.Instance.NOTIFY_MIDDLEMONEY, money.ToGoodString(true));
        }
        else
        {
            middle = LanguageController.Instance.NOTIFY_MIDDLENONE;
        }

        // The closing phrase is dropped when there is nothing to report, leaving only the front
        // and the no-earnings text.
        var back = middle == LanguageController.Instance.NOTIFY_MIDDLENONE ? string.Empty : LanguageController.Instance.NOTIFY_BACK;

        string finalMessage = string.Format("{0} {1} {2}", front, middle, back);

        SetNotification(delay, title, finalMessage);
    }

    /// <summary>
    /// Sets the notification.
    /// </summary>
    /// <param name="delay"></param>
    /// <param name="title"></param>
    /// <param name="text"></param>
    void SetNotification(TimeSpan delay, string title, string text)
    {
        // The Id is drawn at random for each notification and not stored; removal goes through
        // CancelAll rather than individual ids.
        NotificationParams np = new NotificationParams
        {
            Id = UnityEngine.Random.Range(0, int.MaxValue),
            Delay = delay,
            Title = title,
            Message = text,
            Ticker = "Formula Clicker",
            Sound = true,
            Vibrate = true,
            Light = true,
            SmallIcon = NotificationIcon.Message,
            SmallIconColor = new Color(0.65f, 0.65f, 0.65f),
            LargeIcon = "app_icon",
        };

        NotificationManager.SendCustom(np);
    }

    void OnApplicationPause(bool pause)
    {
        if (Instance != null)
        {
            // True when the app loses focus, so notifications are queued with delays counted from
            // now; false on return clears them all.
            if (pause)
            {
                ScheduleNotifications();
            }
            else
            {
                CancelNotifications();
            }
        }
    }
}
