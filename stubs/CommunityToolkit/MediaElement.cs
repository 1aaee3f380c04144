// Stand-in for CommunityToolkit.Maui's MediaElement, which no registry here serves: the player device.
// It opens the file it is given and keeps a playback state; it plays no sound.
using CommunityToolkit.Maui.Core.Primitives;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkitMediaElement(this MauiAppBuilder builder) => builder;
    }
}

namespace CommunityToolkit.Maui.Core.Primitives
{
    public enum MediaElementState { None, Playing, Paused, Stopped, Failed }
}

namespace CommunityToolkit.Maui.Views
{
    public class MediaElement : View
    {
        private string _source;

        public bool ShouldAutoPlay { get; set; }
        public bool ShouldShowPlaybackControls { get; set; }
        public MediaElementState CurrentState { get; private set; }

        public event EventHandler MediaOpened;
        public event EventHandler MediaFailed;
        public event EventHandler MediaEnded;

        /// <summary>
        /// Opens the file at the path from its start.
        /// </summary>
        public string Source
        {
            get => _source;
            set
            {
                _source = value;
                if (!File.Exists(value))
                {
                    CurrentState = MediaElementState.Failed;
                    MediaFailed?.Invoke(this, EventArgs.Empty);
                    return;
                }
                MediaOpened?.Invoke(this, EventArgs.Empty);
                CurrentState = ShouldAutoPlay ? MediaElementState.Playing : MediaElementState.Stopped;
            }
        }

        public void Play() => CurrentState = MediaElementState.Playing;

        public void Pause() => CurrentState = MediaElementState.Paused;

        public void Stop() => CurrentState = MediaElementState.Stopped;

        /// <summary>
        /// The phone's side: the playing track reaches its end.
        /// </summary>
        internal void End()
        {
            CurrentState = MediaElementState.Stopped;
            MediaEnded?.Invoke(this, EventArgs.Empty);
        }
    }
}
