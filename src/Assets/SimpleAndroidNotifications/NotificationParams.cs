/*
 * Plain data holder with everything needed to schedule one Android notification: id, delay, texts,
 * icons and alert switches.
 */
using UnityEngine;
using System;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationParams
    {
        public int Id;
        /// <summary>
        /// Sound, vibration and light all start enabled, so a caller must turn each one off
        /// explicitly.
        /// </summary>
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
    }
}
