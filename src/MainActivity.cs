/*
 * Runs the startup permission flow and passes back presses to the pages. On creation it checks
 * notifications first, opening the app's notification settings screen when they are off, then
 * requests READ_MEDIA_AUDIO if it is not yet granted. The permission callback records an audio
 * grant in a static flag and shows a toast on denial. It then posts "PERMISSIONS_ACCEPTED" through
 * MessagingCenter once both audio access and notifications are on, or runs the check again. The
 * static flags are shared by every instance of the activity.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Microsoft.Maui.ApplicationModel;

namespace Musikplayer;

[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity
{
    /// <summary>
    /// Set to true only in OnRequestPermissionsResult when the audio grant arrives, and read by
    /// CheckNotificationPermission when deciding whether to post PERMISSIONS_ACCEPTED.
    /// </summary>
    public static bool IsReadAudioAllowed = false;
    /// <summary>
    /// Starts as true so the first trip to the notification settings posts no message. It is
    /// cleared after the first time notifications are found to be off.
    /// </summary>
    public static bool IsFirstQuery = true;
    public static event System.Action OnBackButtonPressed;


    /// <summary>
    /// Base is not called, so back never finishes the activity on its own; subscribers decide what
    /// happens, and with none attached back does nothing.
    /// </summary>
    public override void OnBackPressed()
    {
        OnBackButtonPressed?.Invoke();
    }

    protected override void OnCreate(Bundle? savedInstanceState)
    {
        CheckNotificationPermission();
        base.OnCreate(savedInstanceState);
        Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);
    }

    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
    {
        base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        // The current grant state is read from the system rather than from grantResults, so the
        // decision below holds even when this callback was for some other request.
        Permission result = ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadMediaAudio);

        
        // Android delivers empty arrays when the request dialog is interrupted; in that case no
        // toast is shown and the flag is left unchanged.
        if (grantResults.Length > 0)
        {
            for (int i = 0; i < permissions.Length; i++)
            {
                if (permissions[i] == Manifest.Permission.ReadMediaAudio)
                {
                    if (grantResults[i] == Permission.Denied)
                    {
                        Toast.MakeText(this, "Berechtigung zum Lesen von Mediendateien ist erforderlich und der benachrichtigungen sind erforderlich", ToastLength.Long)?.Show();
                    }
                    else if (grantResults[i] == Permission.Granted)
                    {
                        IsReadAudioAllowed = true;
                    }
                }
            }
        }
        NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
        bool areNotificationsEnabled = notificationManager.AreNotificationsEnabled();

        // Pages are told only when both audio access and notifications are on; otherwise the check
        // repeats, which may reopen the settings screen, unless audio access is denied for good.
        if (areNotificationsEnabled && result == Permission.Granted)
        {
            MessagingCenter.Send<object>(this,"PERMISSIONS_ACCEPTED");
        }
        else if (result == Permission.Granted || ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.ReadMediaAudio))
        {
            CheckNotificationPermission();
        }
    }

    private void CheckNotificationPermission()
    {
        NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);

        bool areNotificationsEnabled = notificationManager.AreNotificationsEnabled();

        if (!areNotificationsEnabled)
        {
            Intent intent = new Intent("android.settings.APP_NOTIFICATION_SETTINGS");
            intent.PutExtra("android.provider.extra.APP_PACKAGE", PackageName);
            StartActivity(intent);
            // The message is posted here only on a later pass with notifications still off, after
            // the audio grant was already recorded. On the first pass IsFirstQuery holds it back.
            if (IsReadAudioAllowed && !IsFirstQuery)
            {
                MessagingCenter.Send<object>(this, "PERMISSIONS_ACCEPTED");
            }

            IsFirstQuery = false;

        }

        Permission result = ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadMediaAudio);
        if (result != Permission.Granted)
        {
            // Request code 0. The answer arrives in OnRequestPermissionsResult, which may call
            // this method again.
            ActivityCompat.RequestPermissions(this, new[] { Manifest.Permission.ReadMediaAudio }, 0);
        }
    }
}
