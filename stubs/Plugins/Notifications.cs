// Stand-in for the local notification plug-in (Area730.Notifications): the schedule is kept here
// by id (a later notification replaces one of the same id), and each change is logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Area730.Notifications
{
    public sealed class Notification
    {
        public int Id { get; internal set; }
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public TimeSpan Delay { get; internal set; }
    }

    public sealed class NotificationBuilder
    {
        readonly Notification notification;

        public NotificationBuilder(int id, string title, string body)
        {
            notification = new Notification { Id = id, Title = title, Message = body };
        }

        public NotificationBuilder setDelay(TimeSpan delay)
        {
            notification.Delay = delay;
            return this;
        }

        public Notification build()
        {
            return notification;
        }
    }

    public static class AndroidNotifications
    {
        static readonly SortedDictionary<int, Notification> schedule = new SortedDictionary<int, Notification>();

        /// <summary>What is scheduled now, by id.</summary>
        public static IReadOnlyDictionary<int, Notification> Scheduled { get { return schedule; } }

        public static void scheduleNotification(Notification notification)
        {
            schedule[notification.Id] = notification;
            Debug.Log("notification " + notification.Id + " in " + notification.Delay + ": " + notification.Title);
        }

        internal static void Reset()
        {
            schedule.Clear();
        }

        public static void cancelAll()
        {
            schedule.Clear();
            Debug.Log("notifications: all cancelled");
        }
    }
}
