// Stand-in for Android's Android.Media audio focus: the phone's audio manager grants the focus to the
// listener of each request, and tells it when another app takes the focus or gives it back.
namespace Android.Media
{
    public class AudioManager
    {
        public interface IOnAudioFocusChangeListener
        {
            void OnAudioFocusChange(AudioFocus focusChange);
        }

        /// <summary>
        /// The app's listener that holds the focus; null while no one or another app holds it.
        /// </summary>
        public IOnAudioFocusChangeListener Holder { get; internal set; }

        /// <summary>
        /// The app's listener that lost the focus for a while to another app.
        /// </summary>
        public IOnAudioFocusChangeListener Waiting { get; internal set; }

        public AudioFocusRequest RequestAudioFocus(AudioFocusRequestClass focusRequest)
        {
            Holder = focusRequest.Listener;
            Waiting = null;
            return AudioFocusRequest.Granted;
        }

        public AudioFocusRequest AbandonAudioFocus(IOnAudioFocusChangeListener listener)
        {
            if (Holder == listener)
            {
                Holder = null;
            }
            if (Waiting == listener)
            {
                Waiting = null;
            }
            return AudioFocusRequest.Granted;
        }
    }

    public class AudioFocusRequestClass
    {
        public AudioManager.IOnAudioFocusChangeListener Listener { get; private set; }

        public class Builder(AudioFocus focusGain)
        {
            private readonly AudioFocusRequestClass _request = new();

            public Builder SetAudioAttributes(AudioAttributes attributes) => this;

            public Builder SetOnAudioFocusChangeListener(AudioManager.IOnAudioFocusChangeListener listener)
            {
                _request.Listener = listener;
                return this;
            }

            public AudioFocusRequestClass Build() => _request;
        }
    }

    public class AudioAttributes
    {
        public class Builder
        {
            public Builder SetUsage(AudioUsageKind usage) => this;
            public Builder SetContentType(AudioContentType contentType) => this;
            public AudioAttributes Build() => new();
        }
    }

    public enum AudioFocus { LossTransientCanDuck = -3, LossTransient = -2, Loss = -1, Gain = 1, GainTransient = 2, GainTransientMayDuck = 3, GainTransientExclusive = 4 }

    public enum AudioFocusRequest { Granted = 1 }

    public enum AudioUsageKind { Media = 1 }

    public enum AudioContentType { Music = 2 }
}
