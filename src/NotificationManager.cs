/*
 * Schedules and cancels Android local notifications through the notification library. On pause, if
 * DataManager has notifications enabled, reminders are queued at delays from one hour to 72 hours;
 * on resume all of them are cancelled.
 */
using UnityEngine;

public class NotificationManager
{

    public NotificationManager(){}

    public static void init() {
    }

    public static void SetNotificationAtSleep()
    {
        if (!DataManager.LoadNotificationEnabled())
        {
            return;
        }

        // The one-hour and six-hour reminders are left out while the camera is active; those from
        // 12 hours on are queued either way.
        if (!DataManager.IsActiveCamera())
        {
            addNotification(1, "社長！売上が出ました！", "社長！売上はこまめに回収しないと損します！", 60 * 60);
            addNotification(2, "社長！お時間ございますか？", "社長！次の投資先をご指示ください！", 6 * 60 * 60);
        }
        addNotification(3, "社長！そろそろ会社に…", "社長！放置し過ぎると会社が倒産します…", 12 * 60 * 60);
        addNotification(4, "社長！社員が混乱してます！", "社長！方針頂けないと会社が回りません！", 18 * 60 * 60);
        addNotification(5, "社長！もう…限界です…", "社長…限界です…今すぐ会社に戻ってください！", 23 * 60 * 60);
        // An id of its own, so it does not take the place of the 23 hour reminder.
        addNotification(8, "社長！倒産しました…", "社長…会社が潰れてしまいました…", 23 * 60 * 60 + 60*1);
        addNotification(6, "もう戻らないのですか？", "社長！今ならまだやり直せます…", 48 * 60 * 60);
        addNotification(7, "社員が路頭に…", "元社員達が路頭に迷ってます…助けて！", 72 * 60 * 60);
    }

    public static void addNotification(int id,string titleAndroid, string message, int delaySeconds)
    {
        // TimeSpan's hours-minutes-seconds constructor carries seconds over, so 21600 becomes six
        // hours.
        System.TimeSpan delay = new System.TimeSpan(0, 0, delaySeconds);

        Area730.Notifications.NotificationBuilder builder =
            new Area730.Notifications.NotificationBuilder(id, titleAndroid, message);
        builder.setDelay(delay);
        Area730.Notifications.AndroidNotifications.scheduleNotification(builder.build());
    }

    public static void cancelAllNotification()
    {
        Area730.Notifications.AndroidNotifications.cancelAll();
    }
}
