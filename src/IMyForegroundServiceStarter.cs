/*
 * Contract for starting a foreground service and for reading or setting whether it counts as
 * started.
 */
using Android.OS;
using Musikplayer.Models;
using Musikplayer.Platforms.Android;



public interface IMyForegroundServiceStarter
{
    void StartService();
    bool IsServiceStarted();

    void SetIsStarted(bool isStarted);
}
