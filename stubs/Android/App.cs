// Stand-in for Android's Android.App (activities, the application, services, notifications and
// pending intents) as the phone in Phone.cs runs them. This machine has no Android.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace Android.App
{
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public sealed class ApplicationAttribute : Attribute
    {
    }

    public sealed class ServiceAttribute : Attribute
    {
    }

    public class Activity : Context
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        public virtual void OnBackPressed()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        internal void Create(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        internal void Resume() => OnResume();
    }

    public class Application : Context
    {
        /// <summary>
        /// The application object, once the phone has created it.
        /// </summary>
        public static Context Context { get; private set; }

        public Application(IntPtr handle, JniHandleOwnership ownership)
        {
            Context = this;
        }

        public virtual void OnCreate()
        {
        }
    }

    public abstract class Service : Context
    {
        public abstract IBinder OnBind(Intent intent);

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        /// <summary>
        /// Shows the notification, unless the app's notifications are off.
        /// </summary>
        public void StartForeground(int id, Notification notification)
        {
            if (Phone.NotificationManager.AreNotificationsEnabled())
            {
                Phone.Notification = notification;
            }
        }
    }

    public class Notification
    {
        public RemoteViews ContentView { get; set; }
    }

    public class NotificationChannel(string id, string name, NotificationImportance importance)
    {
        public string Id { get; } = id;
        public string Description { get; set; }
    }

    public class NotificationManager
    {
        public Dictionary<string, NotificationChannel> Channels { get; } = new();

        public bool AreNotificationsEnabled() => Phone.NotificationsOn;

        /// <summary>
        /// In this stub a channel whose id is already there is kept as it was, whereas Android
        /// updates the name and description of an existing channel.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel) => Channels.TryAdd(channel.Id, channel);
    }

    public class PendingIntent
    {
        public Intent Intent { get; private init; }

        /// <summary>
        /// This stub ignores the request code and flags; Android uses the request code, together
        /// with the intent, to tell pending intents apart.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new() { Intent = intent };

        /// <summary>
        /// Delivers the broadcast to a new instance of the receiver class that the intent names.
        /// </summary>
        public void Send() => ((BroadcastReceiver)Activator.CreateInstance(Intent.Component)).OnReceive(Application.Context, Intent);
    }

    public enum NotificationImportance { High = 4 }

    [Flags]
    public enum PendingIntentFlags { Immutable = 67108864 }

    public enum StartCommandResult { Sticky = 1 }

    [Flags]
    public enum StartCommandFlags { None = 0 }
}
