using System;

namespace Musikplayer.Platforms.Android
{
    /*
   * ACTION_STOP_MUSIC: Stopt das Abspielen der Musik
   * ACTION_PAUSE_MUSIK: Für die automatischen Aktionen beim Pausieren (andere App)
   * ACTION_PlAY_MUSIC: Spielt die Musik ab
   * ACTION_FORWARD_TITEL; Spiel den Nächsten Track ab
   * ACTION_BACKWARD_TITEL: Spielt den Vorherigen Track ab
   * 
   * CHANNEL_ID_PLAYER_ADMINISTRATION: Notification Kanal für die Spez. Player Funktionen wird etwa beim Setzen des Notification Channels verwendet
   * PERMISSIONS_ACCEPTED: Ist ein String, der von der Android MainActivity an die Xaml Seite gesendet wird
   * 
   * ------------ BackGround Player for Media ------------
   * Alle folgenden Parameter sind für Pending Intents der Notification notwendig.
   * 
   */
    public class ActionStrings
    {
        public const string ACTION_STOP_MUSIC = "ACTION_STOP_MUSIC";
        public const string ACTION_PlAY_MUSIC = "ACTION_PlAY_MUSIC";
        public const string ACTION_FORWARD_TITEL = "ACTION_FORWARD_TITEL";
        public const string ACTION_BACKWARD_TITEL = "ACTION_BACKWARD_TITEL";
        public const string ACTION_PAUSE_MUSIK = "ACTION_PAUSE_MUSIK";
        public const string CHANNEL_ID_PLAYER_ADMINISTRATION = "CHANNEL_ID_PLAYER_ADMINISTRATION";
        public const string PERMISSIONS_ACCEPTED = "PERMISSIONS_ACCEPTED";
     
    }
}
