// Stand-in for the rest of the Android and AndroidX API that the app calls: Android.OS, Android.Runtime,
// Android.Widget, Android.Manifest, Java.Lang, AndroidX.Core.App and AndroidX.Core.Content.
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadMediaAudio = "android.permission.READ_MEDIA_AUDIO";
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public interface IBinder
    {
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// This stub always reports API level 34, whereas Android reports the level of the
            /// device it runs on.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
        }
    }

    public enum BuildVersionCodes { O = 26, UpsideDownCake = 34 }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0 }

    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.Widget
{
    public class Toast
    {
        private string _text;

        public static Toast MakeText(Context context, string text, ToastLength duration) => new() { _text = text };

        public void Show() => Phone.Show("toast: " + _text);
    }

    public enum ToastLength { Long = 1 }

    public class RemoteViews(string packageName, int layoutId)
    {
        public Dictionary<int, PendingIntent> ClickIntents { get; } = new();

        public void SetOnClickPendingIntent(int viewId, PendingIntent pendingIntent) => ClickIntents[viewId] = pendingIntent;
    }
}

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        /// <summary>
        /// Opens the permission dialog and returns; the user's answer comes later.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => Phone.OpenDialog(activity, permissions, requestCode);

        /// <summary>
        /// True after the user has denied the permission once, and false again once it is denied for good.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => Phone.Denials.GetValueOrDefault(permission) == 1;
    }

    public static class NotificationCompat
    {
        public class Builder(Context context, string channelId)
        {
            private readonly Notification _notification = new();

            /// <summary>
            /// This stub ignores the icon; Android refuses to post a notification that has no valid
            /// small icon.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetOngoing(bool ongoing) => this;

            public Builder SetCustomContentView(Android.Widget.RemoteViews contentView)
            {
                _notification.ContentView = contentView;
                return this;
            }

            public Notification Build() => _notification;
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => Phone.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
    }
}
