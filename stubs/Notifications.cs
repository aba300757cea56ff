// Stand-in for the device's local notifications (Unity.Notifications.Android): it keeps and prints
// each notification scheduled.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
    public class AndroidNotification
    {
        public string Title;
        public string Text;
        public DateTime FireTime;
    }

    public static class AndroidNotificationCenter
    {
        public static readonly Dictionary<int, AndroidNotification> Scheduled = new Dictionary<int, AndroidNotification>();

        public static void SendNotificationWithExplicitID(AndroidNotification notification, string channelId, int id)
        {
            // The channelId argument is ignored here; Unity posts the notification on that
            // channel.
            Scheduled[id] = notification;
            Console.WriteLine($"Notification {id} at {notification.FireTime:u}: {notification.Title} - {notification.Text}");
        }
    }
}
