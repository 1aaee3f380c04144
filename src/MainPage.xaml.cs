/*
 * Shows the device's music folders in one list and plays songs through a shared static Player. The
 * constructor loads the folders, binds the list and wires the media element, button messages and
 * the back button. Tapping a folder swaps the list to its songs and remembers it as the current
 * folder, and song taps or Shuffle build a playlist from that folder. Each playback handler keeps
 * the play and pause buttons in step, with at most one of them visible.
 */
using Musikplayer.Models;
using Musikplayer.Services;
using CommunityToolkit.Maui.Views;
namespace Musikplayer;

public partial class MainPage : ContentPage
{
    private readonly SharedViewModel _sharedViewModel;
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// Folders keyed by string; its Values collection is both the top-level list source and what
    /// GoUpOneDirectory compares against to tell whether songs are showing.
    /// </summary>
    private Dictionary<string, FolderModel> _foldersAndFiles;

    /// <summary>
    /// Set only when a folder is opened and read by FileItemTapped and Shuffle; it stays null until
    /// the first folder tap.
    /// </summary>
    private FolderModel _currentFolder;

    public MainPage(SharedViewModel sharedViewModel ,IServiceProvider serviceProvider)
    {
        _sharedViewModel = sharedViewModel;
        _serviceProvider = serviceProvider;
        
        
        // Must run before anything below touches folderListView, mediaElement or the buttons,
        // since those are created by the XAML.
        InitializeComponent();
        

        _foldersAndFiles = new MediaService(_serviceProvider).GetFolderWithSongs();
        folderListView.ItemsSource = _foldersAndFiles.Values;

        VisibilityButtonsFirstStart();
        
        // The page's media element is handed to Player before its events are subscribed through
        // Player.MediaElement.
        Player.MediaElement = mediaElement;
        _sharedViewModel.PauseButtonHidden += OnPauseButtonHidden;
        
        Player.MediaElement.MediaOpened += OnMediaOpened;
        Player.MediaElement.MediaFailed += OnMediaFailed;

        // The pause message only swaps the buttons when the element is actually playing, so a
        // pause while stopped leaves both buttons as they are.
        MessagingCenter.Subscribe<object>(this, "ACTION_PAUSE_MUSIK", sender =>
        {
            if (Player.MediaElement.CurrentState == CommunityToolkit.Maui.Core.Primitives.MediaElementState.Playing)
            {
                pauseButton.IsVisible = false;
                playButton.IsVisible = true;
            }
        });

        MessagingCenter.Subscribe<object>(this, "ACTION_PlAY_MUSIC", sender =>
        {
            pauseButton.IsVisible = true;
            playButton.IsVisible = false;
        });

        MessagingCenter.Subscribe<object>(this, "ACTION_STOP_MUSIC", sender =>
        {
            pauseButton.IsVisible = false;
            playButton.IsVisible = false;
        });
        
        
        MessagingCenter.Subscribe<object>(this,"PERMISSIONS_ACCEPTED",  sender =>
        {
            // Permission approval rebuilds the whole page so the constructor scans the device
            // again; this page lets go of its messages and events first.
            MessagingCenter.Unsubscribe<object>(this, "ACTION_PAUSE_MUSIK");
            MessagingCenter.Unsubscribe<object>(this, "ACTION_PlAY_MUSIC");
            MessagingCenter.Unsubscribe<object>(this, "ACTION_STOP_MUSIC");
            MessagingCenter.Unsubscribe<object>(this, "PERMISSIONS_ACCEPTED");
            MainActivity.OnBackButtonPressed -= GoUpOneDirectory;
            _sharedViewModel.PauseButtonHidden -= OnPauseButtonHidden;
            Application.Current.MainPage = new MainPage(_sharedViewModel, _serviceProvider);
        });
        // The hardware back button goes up to the folder list instead of leaving the page.
        MainActivity.OnBackButtonPressed += GoUpOneDirectory;
    }
    

    private void OnMediaOpened(object sender, EventArgs e)
    {
        Console.WriteLine("Media successfully opened.");
    }

    private void OnMediaFailed(object sender, EventArgs e)
    {
        Console.WriteLine("Failed to load media.");
    }
    private void OnPauseButtonHidden()
    {
        pauseButton.IsVisible = false; // UI-Änderung
    }

    private void FolderTapped(object sender, EventArgs e)
    {
        var grid = sender as Grid;

        if (!grid.IsVisible)
        {
            return;
        }

        // The tapped row carries its FolderModel as the CommandParameter of its first gesture
        // recognizer.
        var folder = (grid.GestureRecognizers.FirstOrDefault() as TapGestureRecognizer).CommandParameter as FolderModel;
        folderListView.ItemsSource = folder.Songs;
        
        
        _currentFolder = folder;

    }

    public void FileItemTapped(object sender , EventArgs e)
    {
        var grid = sender as Grid;

        if (!grid.IsVisible)
        {
            return;
        }
        
        var song = (grid.GestureRecognizers.FirstOrDefault() as TapGestureRecognizer).CommandParameter as SongModel;
        
        var pathToMusik = song.Path;
        pauseButton.IsVisible = true;
        playButton.IsVisible = false;
        
        // Set before the playlist is built, the same order Shuffle uses.
        Player._firstStart = true;
        
        // The tapped song's path picks the starting track within the current folder, with shuffle
        // off.
        Player.SetPlayList(_currentFolder, pathToMusik, false);
        Player.PlayTheListFromFolder();
    }
    

    public void GetParent(object sender, EventArgs e)
    {
        GoUpOneDirectory();
    }

    private void Repeat(object sender, EventArgs e)
    {
        if (Player.GetPlayList() == null)
        {
            return;
        }
        
        // Both icons are flipped together; because the first-start setup shows repeatNo and hides
        // repeatOne, exactly one stays visible after each tap.
        repeatNo.IsVisible = !repeatNo.IsVisible;
        repeatOne.IsVisible = !repeatOne.IsVisible;

        if (repeatNo.IsVisible)
        {
            Player.SetReplaySong(true);
        }
        else if (repeatOne.IsVisible)
        {
            Player.SetReplaySong(false);
        }
    }

    public void Shuffle(object sender, EventArgs e)
    {
        // Nothing to shuffle until a folder has been opened.
        if (_currentFolder == null)
        {
            return;
        }

        pauseButton.IsVisible = true;
        playButton.IsVisible = false;
        
        Player._firstStart = true;
        // No start path is given and shuffle is on.
        Player.SetPlayList(_currentFolder, null, true);
        Player.PlayTheListFromFolder();
    }

    private void GoUpOneDirectory()
    {
        // If the list already shows the folder collection, nothing changes; otherwise a song list
        // is replaced by the folders.
        if (folderListView.ItemsSource.Equals(_foldersAndFiles.Values))
        {
            return;
        }
        folderListView.ItemsSource = _foldersAndFiles.Values;
    }

    public void Play(object sender, EventArgs e)
    {
        Player.PlayCurrentTrack();
        pauseButton.IsVisible = true;
        playButton.IsVisible = false;
    }

    public void Pause(object sender, EventArgs e)
    {
        Player.Pause();
        pauseButton.IsVisible = false;
        playButton.IsVisible = true;
    }

    /// <summary>
    /// Rescans the device and rebinds, so a later GoUpOneDirectory compares against the new folder
    /// collection.
    /// </summary>
    public void RefreshData()
    {
        _foldersAndFiles = new MediaService(_serviceProvider).GetFolderWithSongs();
        folderListView.ItemsSource = _foldersAndFiles.Values;
    }

    private void OnMediaEnded(object sender, EventArgs e)
    {
         // When a track ends, playback moves on through Player.PlayTrack.
         Player.PlayTrack();
        
    }

    private void OnForwardClicked(object sender, EventArgs e)
    {
        Player.PlayNextTrack();
        pauseButton.IsVisible = true;
        playButton.IsVisible = false;
    }

    private void OnBackwardClicked(object sender, EventArgs e)
    {
        Player.PlayLastTrack();
        pauseButton.IsVisible = true;
        playButton.IsVisible = false;
    }

    /// <summary>
    /// Both playback buttons are hidden until something plays, and the repeat icons start in the
    /// repeatNo state that Repeat toggles from.
    /// </summary>
    private void VisibilityButtonsFirstStart()
    {
        playButton.IsVisible = false;
        pauseButton.IsVisible = false;
        repeatOne.IsVisible = false;
        repeatNo.IsVisible = true;
    }
}
