// Stand-in for the Simple Android Notifications plug-in: records what was scheduled instead of posting it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell = 0 }

    public static class NotificationManager
    {
        public static readonly List<(TimeSpan delay, string title, string message)> sent = new List<(TimeSpan delay, string title, string message)>();

        static NotificationManager()
        {
            EngineLoop.ResetHooks += sent.Clear;
        }

        /// <summary>
        /// Ignores the icon colour and icon; keeps only delay, title and message.
        /// </summary>
        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            sent.Add((delay, title, message));
            return sent.Count;
        }
    }
}
