/*
 * Wraps Android's AudioManager to request and release audio focus for music playback, with one
 * listener shared by both calls. RequestAudioFocus builds a transient focus request tagged as
 * media and music, and reports whether Android granted it. The nested listener reacts to focus
 * changes: on loss it pauses through Player, and on regain it resumes a paused track. Each of
 * these also posts a MessagingCenter message so pages can update. The Context given to the
 * constructor must supply the audio system service.
 */
using Android.Content;
using Android.Media;
using Android.OS;
using Microsoft.Maui.ApplicationModel;
using Musikplayer.Interfaces;

namespace Musikplayer.Platforms.Android
{
    internal class FocusChangeService : IFocusChangeService
    {
        private AudioManager _audioManager;
        /// <summary>
        /// The same instance is passed to the request and to the release, because AbandonAudioFocus
        /// identifies the focus holder by this listener.
        /// </summary>
        private AudioManager.IOnAudioFocusChangeListener _audioFocusChangeListener;

        public FocusChangeService(Context context)
        {
            _audioManager = (AudioManager)context.GetSystemService(Context.AudioService);
            InitializeAudioFocusChangeListener();
        }

        
        private void InitializeAudioFocusChangeListener()
        {
            _audioFocusChangeListener = new AudioFocusChangeListener();
        }

        public bool RequestAudioFocus()
        {
            var audioAttributes = new AudioAttributes.Builder()
             .SetUsage(AudioUsageKind.Media)
             .SetContentType(AudioContentType.Music)
             .Build();

            // GainTransient asks for temporary focus; AudioFocusRequestClass itself exists only
            // from API 26 on.
            var audioFocusRequest = new AudioFocusRequestClass.Builder(AudioFocus.GainTransient)
                .SetAudioAttributes(audioAttributes)
                .SetOnAudioFocusChangeListener(_audioFocusChangeListener)
                .Build();

            var result = _audioManager.RequestAudioFocus(audioFocusRequest);

            // Any result other than Granted, for example Failed, gives false.
            if (result == AudioFocusRequest.Granted)
            {
                return true;
            }
            return false;
        }

        public void AbandonAudioFocus()
        {
            // Releases focus by the listener held in _audioFocusChangeListener rather than by the
            // request object built in RequestAudioFocus.
            _audioManager.AbandonAudioFocus(_audioFocusChangeListener);
        }

        private class AudioFocusChangeListener : Java.Lang.Object, AudioManager.IOnAudioFocusChangeListener
        {
            public void OnAudioFocusChange(AudioFocus focusChange)
            {
                switch (focusChange)
                {
                    // Permanent and temporary loss fall through to the same branch: post
                    // ACTION_PAUSE_MUSIK, then call Player.Pause.
                    case AudioFocus.Loss:
                        //ist das der Focus komplett verloren?
                    case AudioFocus.LossTransient:
                        //wird Focus vorrübergehend verloren
                        MessagingCenter.Send<Object>(this, "ACTION_PAUSE_MUSIK");
                        Player.Pause();
                        break;
                    // Playback resumes only if the MediaElement is in the Paused state, so a
                    // stopped or idle player is not restarted when focus returns.
                    case AudioFocus.Gain:
                        // perfekt, wenn wir wieder Focus bekommen und pausiert wurde von uns wird weitergespielt.
                        // wird nach Pausieren und wieder Play Drücken ausgelöst
                        if (Player.GetMediaPlayer().CurrentState == CommunityToolkit.Maui.Core.Primitives.MediaElementState.Paused)
                        {
                            Player.PlayCurrentTrack();
                            MessagingCenter.Send<Object>(this, "ACTION_PlAY_MUSIC");
                        }
                        break;
                    // Ducking and the transient-gain cases fall through to default and are
                    // ignored.
                    case AudioFocus.LossTransientCanDuck:
                        // Anderer Player sagt er arbeitet im Hintergrund
                    case AudioFocus.GainTransientExclusive:
                        //neuer Player spielt max 15 Sec?
                    case AudioFocus.GainTransient:
                        //dem neuen Player wird aufmerksamkeit geschenkt.
                    case AudioFocus.GainTransientMayDuck:
                        //Kurze aufmerksamkeit für Player
                    default:
                        break;
                }
            }
        }
    }
}
