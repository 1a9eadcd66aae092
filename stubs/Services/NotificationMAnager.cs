// Stand-in for the device's local-notification plug-in (NotificationMAnager), not the device: it
// keeps the scheduled notifications (id, delay, title, text) and logs them.
using System.Collections.Generic;
using UnityEngine;

public static class NotificationMAnager
{
    public class Notification
    {
        public long delaySeconds;
        public string title;
        public string message;
    }

    public static readonly Dictionary<int, Notification> Scheduled = new Dictionary<int, Notification>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, string soundName)
    {
        Scheduled[id] = new Notification { delaySeconds = delay, title = title, message = message };
        Debug.Log("Notification " + id + " in " + delay + " s: " + title + " - " + message);
    }

    public static void CancelNotification(int id)
    {
        Scheduled.Remove(id);
    }
}
