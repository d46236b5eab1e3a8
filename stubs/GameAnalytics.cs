// Stands in for the GameAnalytics SDK: prints each event it is sent.
using System;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) { Console.WriteLine("[GameAnalytics] design event " + eventName); }

        public static void NewErrorEvent(GAErrorSeverity severity, string message) { Console.WriteLine("[GameAnalytics] error event " + severity + ": " + message); }

        /// <summary>
        /// The receipt and signature are dropped here, while the real SDK sends them with the event
        /// for validation.
        /// </summary>
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Console.WriteLine(string.Format("[GameAnalytics] business event {0} {1} {2} {3} {4}", currency, amount, itemType, itemId, cartType));
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Console.WriteLine(string.Format("[GameAnalytics] resource event {0} {1} {2} {3} {4}", flowType, currency, amount, itemType, itemId));
        }
    }
}
