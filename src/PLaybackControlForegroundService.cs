using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidX.Core.App;
using Microsoft.Maui.ApplicationModel;
using Musikplayer.Platforms.Android;


namespace Musikplayer;

/*
* In der Android-Klasse wird ein ForegroundService erstellt. Dieser Service reagiert auf die von der Benutzeroberfläche gesendeten Nachrichten, um Musiksteuerungsaktionen (Pause, Nächster Track, Vorheriger Track) auszuführen.
*
* Instanzvariablen:
*  
* bool IsStarted: Legt fest, ob der Dienst gestartet wurde.
* 
* Funktionen:
* 
* --OnBind(Intent intent)
*       ->Überschreibt die OnBind-Methode der Diensteklasse. Funktion lediglich zum Abruf verschiedener Dienstparameter 
*
* --OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
*      ->Überschreibt die OnStartCommand-Methode der Diensteklasse, um sie im Vordergrund zu starten.
*      -> erstellt eine Benachrichtigung, indem ein Channel, eine Notification und die PendingIntent definiert werden. Die Pending Intents sind extrem wichtig, da diese dafür benötigt werden um nach dem Klicken der Schaltflächen den BroadcastReceiver aufzurufen
* 
* 
* --StartService()
*      ->Startet den ForegroundService mit den StartCommandFlags.START_STICKY und StartCommand.START_STICKY
*      
* --CreatePendingIntent(string intentString)
*       ->Funktion dient dazu Codezeilen zu sparen.
*       ->wichtig ist zu erwähnen, dass flags: PendingIntentFlags.Immutable benötig wird um dann Intents zu setzen
*       
* --IsServiceStarted();
*       -> Abrufmethode ob der Dienst Gestartet ist 
*       
* --SetIsStarted(bool isStarted);
*       ->diese Methode hat keine getter funktion und setzt lediglich die Instanzvariable isStarted
*       
* 
*/
[Service]
public class PLaybackControlForegroundService : Service, IMyForegroundServiceStarter
{
    /// <summary>
    /// Set to true only by StartService on API 26 and up, and set back to false by the stop button
    /// in PlaybackControlReceiver.
    /// </summary>
    public bool IsStarted = false;
    
    /// <summary>
    /// Started, not bound, service; returning null refuses binding.
    /// </summary>
    public override IBinder OnBind(Intent intent)
    {
       
        return null;
    }

    //Wird gestartet wenn die Funktion StartService der Spezifikation IMyForegroundServiceStarter aufgerufen wird
    public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
    {
        // Creating a channel that already exists with this id does nothing, so running this on
        // every start command is harmless. Channels exist from API 26 on only.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
        {
            NotificationChannel notifChannel = new NotificationChannel(ActionStrings.CHANNEL_ID_PLAYER_ADMINISTRATION, "Player_Administration", NotificationImportance.High);
            NotificationManager manager = (NotificationManager)GetSystemService(NotificationService);
            manager.CreateNotificationChannel(notifChannel);
        }

        PendingIntent pendingIntentStop = CreatePendingIntent(ActionStrings.ACTION_STOP_MUSIC);
        PendingIntent pendingIntentPlay = CreatePendingIntent(ActionStrings.ACTION_PlAY_MUSIC);
        PendingIntent pendingIntentForward = CreatePendingIntent(ActionStrings.ACTION_FORWARD_TITEL);
        PendingIntent pendingIntentBackward = CreatePendingIntent(ActionStrings.ACTION_BACKWARD_TITEL);
        PendingIntent pendingIntentPause = CreatePendingIntent(ActionStrings.ACTION_PAUSE_MUSIK);


        // The notification uses a custom layout; each button id below must exist in
        // notification_layout.
        RemoteViews remoteViews = new RemoteViews(PackageName, Resource.Layout.notification_layout);
        remoteViews.SetOnClickPendingIntent(Resource.Id.play, pendingIntentPlay);
        remoteViews.SetOnClickPendingIntent(Resource.Id.forward, pendingIntentForward);
        remoteViews.SetOnClickPendingIntent(Resource.Id.backward, pendingIntentBackward);
        remoteViews.SetOnClickPendingIntent(Resource.Id.pause, pendingIntentPause);
        remoteViews.SetOnClickPendingIntent(Resource.Id.stop, pendingIntentStop);

        // SetOngoing keeps the notification from being swiped away while the service runs.
        Notification notification = new NotificationCompat.Builder(this,ActionStrings.CHANNEL_ID_PLAYER_ADMINISTRATION).SetSmallIcon(Resource.Mipmap.appicon).SetOngoing(true).SetCustomContentView(remoteViews).Build();
        // Must be called soon after StartForegroundService, otherwise the system stops the app; id
        // 1 is the id of this service's notification.
        StartForeground(1, notification);
        // Sticky asks the system to recreate the service after it is killed, with a null intent,
        // which is not used here.
        return StartCommandResult.Sticky;
    }


    /// <summary>
    /// Starts the service through the application context, so it can be called on an instance the
    /// system did not create.
    /// </summary>
    public void StartService()
    {
        var serviceIntent = new Intent(Android.App.Application.Context, typeof(PLaybackControlForegroundService));

        //Klappt nach API 26 nicht mehr vom Hintergrund aus den Service zu starten.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
        {
            Android.App.Application.Context.StartForegroundService(serviceIntent);
            IsStarted = true;
        }
        else
        {
            Android.App.Application.Context.StartService(serviceIntent);
        }
    }

    public Android.App.PendingIntent CreatePendingIntent(string intentString)
    {
        Intent intent = new Intent(this, typeof(PlaybackControlReceiver));
        intent.SetAction(intentString);
        // All five intents use request code 0 but differ in action, so each button keeps its own
        // PendingIntent and they do not replace each other.
        return PendingIntent.GetBroadcast(this, 0, intent, PendingIntentFlags.Immutable);
    }

    public bool IsServiceStarted()
    {
        return IsStarted;
    }

    public void SetIsStarted(bool isStarted)
    {
        IsStarted = isStarted;
    }
}
