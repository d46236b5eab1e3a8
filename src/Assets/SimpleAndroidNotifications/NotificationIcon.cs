/*
 * Six built-in small icons an Android notification can show, selected through
 * NotificationParams.SmallIcon.
 */
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
        Clock,
        Event,
        Heart,
        Message,
        Star,
    }
}
