/*
 * Schedules local Android notifications: an optional fuel-full alert at a delay the caller gives,
 * plus four reminders at fixed delays from now. Each notification has its own fixed ID.
 */
using UnityEngine;
using Unity.Notifications.Android;

public class NotificationManager : MonoBehaviour
{
    #region Late Notifications time
    
    /// <summary>
    /// Delays are in milliseconds. The largest, five days, is 432,000,000, which fits in an int.
    /// </summary>
    private static int TwelveHours = 12 * 60 * 60 * 1000;
    private static int AfterOneDay = 1 * 24 * 60 * 60 * 1000;
    private static int AfterTwoDay = 2 * 24 * 60 * 60 * 1000;
    private static int AfterFiveDays = 5 * 24 * 60 * 60 * 1000;

    #endregion

    public static void fullGasAfter(int afterTime, bool fuel)
    {
        if (fuel)
        {
            Notification(1, "Fuel tank is full!", "Pilot, we refueled your gas tank, Time to ride!", afterTime);
        }

        Notification(2, "Wakeup Call!", "Man! Check all those beautiful crystals", TwelveHours);

        Notification(3, "Car theft detected", "Someone is trying to hijack your car, hurry!", AfterOneDay);

        Notification(4, "Duty time", "All pilots go to the main area for FREE 750 crystals", AfterTwoDay);

        Notification(5, "Check your engine", "Don't let your engine get rusty, 1250 crystals prize", AfterFiveDays);
    }

    private static void Notification(int Id, string Head, string body, int time)
    {
        AndroidNotification notification = new AndroidNotification();
        notification.Title = Head;
        notification.Text = body;
        // The fire time is the local clock time plus the delay. For example, TwelveHours adds
        // 43,200,000 ms.
        notification.FireTime = System.DateTime.Now.AddMilliseconds(time);

        AndroidNotificationCenter.SendNotificationWithExplicitID(notification, "default", Id);
    }
}
