/*
 * Registers a high-importance notification channel with a description. The work is done only from
 * API 26 on, and earlier versions get nothing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Microsoft.Maui.ApplicationModel;

namespace Musikplayer.Platforms.Android.Notifications
{

    public class Create
    {
        public static void NotificationChannel(Context context, string channelId, string channelName, string channelDescription)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                NotificationChannel channel = new NotificationChannel(channelId, channelName, NotificationImportance.High)
                {
                    Description = channelDescription
                };

                // Calling this again with an existing channel id updates its name and description
                // but leaves its importance unchanged.
                NotificationManager notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
                notificationManager.CreateNotificationChannel(channel);
            }
        }
    }
}
