// Stands in for SimpleAndroidNotifications' NotificationManager (the device's notifications):
// keeps the scheduled ones and prints each with its delay; CancelAll clears them.
using System;
using System.Collections.Generic;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        private static readonly List<NotificationParams> scheduled = new List<NotificationParams>();

        public static int SendCustom(NotificationParams notificationParams)
        {
            scheduled.Add(notificationParams);
            Console.WriteLine(string.Format("[Notifications] in {0}h: {1} - {2}", notificationParams.Delay.TotalHours, notificationParams.Title, notificationParams.Message));
            return notificationParams.Id;
        }

        public static void CancelAll()
        {
            Console.WriteLine("[Notifications] " + scheduled.Count + " cancelled");
            scheduled.Clear();
        }
    }
}
