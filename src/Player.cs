using CommunityToolkit.Maui.Views;
using Microsoft.Extensions.DependencyInjection;
using Musikplayer.Interfaces;
using Musikplayer.Models;

namespace Musikplayer;

/// <summary>
/// Plays a folder's songs as a playlist through the page's media element; a song plays only while
/// the app holds the audio focus.
/// </summary>
public static class Player
{
    /// <summary>
    /// Set by MainPage; null until a page has been built.
    /// </summary>
    public static MediaElement MediaElement;

    /// <summary>
    /// Set for a new playlist, so it starts at its chosen song instead of moving on.
    /// </summary>
    public static bool _firstStart;

    private static IServiceProvider _serviceProvider;
    private static List<SongModel> _playList;
    private static int _currentIndex;
    private static bool _replaySong;

    public static void SetServiceProvider(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public static MediaElement GetMediaPlayer()
    {
        return MediaElement;
    }

    public static List<SongModel> GetPlayList()
    {
        return _playList;
    }

    /// <summary>
    /// The current song is the one at path, or the first when path is null.
    /// </summary>
    public static void SetPlayList(FolderModel folder, string path, bool shuffle)
    {
        _playList = shuffle ? folder.Songs.OrderBy(song => Random.Shared.Next()).ToList() : folder.Songs.ToList();
        _currentIndex = Math.Max(0, _playList.FindIndex(song => song.Path == path));
    }

    public static void SetReplaySong(bool replaySong)
    {
        _replaySong = replaySong;
    }

    public static void PlayTheListFromFolder()
    {
        var serviceStarter = _serviceProvider.GetService<IMyForegroundServiceStarter>();
        if (!serviceStarter.IsServiceStarted())
        {
            serviceStarter.StartService();
        }

        if (_firstStart)
        {
            _firstStart = false;
            PlaySong();
        }
        else
        {
            PlayNextTrack();
        }
    }

    /// <summary>
    /// Called when a track has ended.
    /// </summary>
    public static void PlayTrack()
    {
        if (_replaySong)
        {
            PlaySong();
        }
        else
        {
            PlayNextTrack();
        }
    }

    public static void PlayNextTrack()
    {
        MoveBy(1);
    }

    public static void PlayLastTrack()
    {
        MoveBy(-1);
    }

    public static void PlayCurrentTrack()
    {
        if (_playList != null && MediaElement != null && FocusChangeService().RequestAudioFocus())
        {
            MediaElement.Play();
        }
    }

    public static void Pause()
    {
        MediaElement?.Pause();
    }

    public static void StopTrack()
    {
        MediaElement?.Stop();
        FocusChangeService().AbandonAudioFocus();
        MessagingCenter.Send<object>(typeof(Player), "ACTION_STOP_MUSIC");
    }

    /// <summary>
    /// The list wraps around at both ends.
    /// </summary>
    private static void MoveBy(int step)
    {
        if (_playList == null)
        {
            return;
        }
        _currentIndex = (_currentIndex + step + _playList.Count) % _playList.Count;
        PlaySong();
    }

    /// <summary>
    /// Setting the source opens the song from its start; the page's element plays it at once.
    /// </summary>
    private static void PlaySong()
    {
        if (MediaElement != null && FocusChangeService().RequestAudioFocus())
        {
            MediaElement.Source = _playList[_currentIndex].Path;
        }
    }

    private static IFocusChangeService FocusChangeService()
    {
        return _serviceProvider.GetService<IFocusChangeService>();
    }
}
