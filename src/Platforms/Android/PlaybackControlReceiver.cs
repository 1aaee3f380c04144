/*
 * Handles broadcasts from the playback notification's buttons by matching the intent action
 * against ActionStrings and calling Player. When Player has no media element it returns at once.
 * Stop hides the pause button through SharedViewModel, clears the service's started flag, stops
 * the track and the foreground service, then opens the home screen. Play and pause also post
 * MessagingCenter messages; forward and backward only call Player. Any other action is ignored.
 */
using Microsoft.Maui.ApplicationModel;
using CommunityToolkit.Maui.Views;
using Android.Content;
using Android.App;
using AndroidX.Core.App;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Musikplayer.Models;

namespace Musikplayer.Platforms.Android
{
    /// <summary>
    /// Exported = false, so only broadcasts from this app, such as the notification's
    /// PendingIntents, reach it.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = false)]
    public class PlaybackControlReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            MediaElement mediaPlayer = Player.GetMediaPlayer();

            if (mediaPlayer is null)
            {
                return;
            }

            if (ActionStrings.ACTION_STOP_MUSIC.Equals(intent.Action))
            {
                // Hide the pause button
                MauiApplication.Current.Services.GetService<SharedViewModel>().TriggerPauseButtonHidden();
                // Clears the flag on the instance resolved from the service container, so
                // IsServiceStarted on that instance reports false afterwards.
                MauiApplication.Current.Services.GetService<IMyForegroundServiceStarter>().SetIsStarted(false);

                Player.StopTrack();

                Intent serviceIntent = new Intent(context, typeof(PLaybackControlForegroundService));
                context.StopService(serviceIntent);

                // Starting the home launcher sends the app to the background. NewTask is required
                // because a receiver's Context is not an activity.
                Intent startMain = new Intent(Intent.ActionMain);
                startMain.AddCategory(Intent.CategoryHome);
                startMain.SetFlags(ActivityFlags.NewTask);
                context.StartActivity(startMain);
            }
            else if (ActionStrings.ACTION_PlAY_MUSIC.Equals(intent.Action))
            {
                MessagingCenter.Send<object>(this, "ACTION_PlAY_MUSIC");
                mediaPlayer.Play();
            }
            else if (ActionStrings.ACTION_FORWARD_TITEL.Equals(intent.Action))
            {
                Player.PlayNextTrack();
            }
            else if (ActionStrings.ACTION_BACKWARD_TITEL.Equals(intent.Action))
            {
                Player.PlayLastTrack();
            }

            else if (ActionStrings.ACTION_PAUSE_MUSIK.Equals(intent.Action))
            {
                MessagingCenter.Send<object>(this, "ACTION_PAUSE_MUSIK");
                Player.Pause();
            }
            
        }
    }
}
