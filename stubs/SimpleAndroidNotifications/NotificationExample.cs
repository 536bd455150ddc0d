// Stands in for the Simple Android Notifications plugin: prints when the stock reminder would show.
using System;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationExample
    {
        public void notificationCall(int seconds)
        {
            Console.WriteLine("notification: stock reminder in " + seconds + " s");
        }
    }
}
