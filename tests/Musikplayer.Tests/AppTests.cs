/*
 * Each test runs the app on the simulated phone against its own temporary storage tree, then
 * checks the text that Phone.Screen returns, line by line. Start writes the files, starts the app,
 * may grant the audio permission, and returns the first screen. After runs a step and reads the
 * screen straight afterwards, so every assertion sees the state that step left. The app keeps
 * static state, so the tests in this class run one at a time, and Dispose deletes each test's
 * directory.
 */
using Android;
using Xunit;

namespace Musikplayer.Tests;

/// <summary>
/// Each test drives the phone as a user would. The app keeps static state, so the
/// tests stay in this one class and run one at a time.
/// </summary>
public class AppTests : IDisposable
{
    /// <summary>
    /// Ending an expected "rows:" line with this value shows that nothing follows it. For example,
    /// "rows: c.MP3" plus a line end proves that Jazz lists only c.MP3.
    /// </summary>
    private static readonly string NewLine = Environment.NewLine;
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets a fresh directory from
    /// this initializer.
    /// </summary>
    private readonly string _storage = Directory.CreateTempSubdirectory("musikplayer").FullName;

    /// <summary>
    /// Writes the storage, starts the app on the phone and, unless told otherwise, allows reading audio.
    /// </summary>
    private string Start(bool allow = true, bool notifications = true)
    {
        // Rock appears under both Music and Other, Jazz holds an upper-case extension, and Docs
        // holds no mp3. The tests expect "Jazz | Rock", so folders with the same name share one
        // row and Docs gets none.
        foreach (var file in new[] { "Music/Rock/a.mp3", "Music/Rock/b.mp3", "Music/Jazz/c.MP3", "Other/Rock/d.mp3", "Docs/notes.txt" })
        {
            // WriteAllText overwrites, so a test can call Start again on the same directory.
            Write(file);
        }
        Phone.Start(_storage, notifications);
        if (allow)
        {
            Phone.Answer(true);
        }
        return Phone.Screen();
    }

    private void Write(string file)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(_storage, file)));
        File.WriteAllText(Path.Combine(_storage, file), file);
    }

    private static string After(Action action)
    {
        action();
        return Phone.Screen();
    }

    /// <summary>
    /// The player line carries the full path under _storage, and the line end shows nothing follows
    /// the path.
    /// </summary>
    private string Playing(string file) => $"player: Playing {Path.Combine(_storage, file)}{NewLine}";

    public void Dispose() => Directory.Delete(_storage, true);

    [Fact]
    public void StartAsksForAudioAndOpensNotificationSettingsWhenOff()
    {
        // Until audio is allowed, the permission dialog is open and no settings screen is shown.
        var screen = Start(allow: false);
        Assert.Contains("dialog: android.permission.READ_MEDIA_AUDIO", screen);
        Assert.DoesNotContain("screen:", screen);
        Assert.Contains("rows: Jazz | Rock", After(() => Phone.Answer(true)));

        Start(allow: false);
        // Refusing once shows a toast and asks again with an empty folder list. Refusing a second
        // time shows the toast and no further dialog.
        screen = After(() => Phone.Answer(false));
        Assert.Contains("toast: Berechtigung zum Lesen von Mediendateien ist erforderlich", screen);
        Assert.Contains("dialog: android.permission.READ_MEDIA_AUDIO", screen);
        Assert.Contains($"rows: {NewLine}", screen);
        screen = After(() => Phone.Answer(false));
        Assert.Contains("toast: Berechtigung", screen);
        Assert.DoesNotContain("dialog:", screen);

        // With notifications off, startup opens the notification settings screen, and granting
        // audio still fills the folder list.
        Assert.Contains("screen: android.settings.APP_NOTIFICATION_SETTINGS", Start(allow: false, notifications: false));
        screen = After(() => Phone.Answer(true));
        Assert.Contains("screen: android.settings.APP_NOTIFICATION_SETTINGS", screen);
        Assert.Contains("rows: Jazz | Rock", screen);
    }

    [Fact]
    public void FolderListHasOneRowPerFolderNameHoldingMp3Files()
    {
        // A.mp3 at the storage root has an empty folder name. Its row comes first as an empty
        // entry, and tapping "" lists it.
        Write("A.mp3");
        Assert.Contains($"rows: {NewLine}", Start(allow: false));
        Assert.Contains($"rows:  | Jazz | Rock{NewLine}", After(() => Phone.Answer(true)));
        Assert.Contains($"rows: A.mp3{NewLine}", After(() => Phone.Tap("")));
    }

    [Fact]
    public void TappingAFolderListsItsSongsAndBackReturns()
    {
        Start();
        // The Rock row joins both Rock folders: a.mp3 and b.mp3 from Music, and d.mp3 from Other.
        Assert.Contains("rows: a.mp3 | b.mp3 | d.mp3", After(() => Phone.Tap("Rock")));
        Assert.Contains("rows: Jazz | Rock", After(Phone.Back));
        Assert.Contains($"rows: c.MP3{NewLine}", After(() => Phone.Tap("Jazz")));
        // The reversefolder button returns to the folder list, as Back does.
        Assert.Contains("rows: Jazz | Rock", After(() => Phone.Press("reversefolder")));
    }

    [Fact]
    public void TappingASongPlaysItWithNotificationAndFocus()
    {
        Start();
        Phone.Tap("Rock");
        var screen = After(() => Phone.Tap("b.mp3"));
        Assert.Contains(Playing("Music/Rock/b.mp3"), screen);
        Assert.Contains("buttons: repeatno shuffle pausebutton backward", screen);
        Assert.Contains("notification: shown", screen);
        Assert.Contains("audio focus: app", screen);
    }

    [Fact]
    public void ShufflePlaysEachSongOfTheOpenedFolderOnce()
    {
        Start();
        // With no folder opened, shuffle changes the buttons but sets no source.
        Assert.Contains("buttons: repeatno shuffle backward forward reversefolder", After(() => Phone.Press("shuffle")));
        Assert.Null(Player.GetMediaPlayer().Source);

        Phone.Tap("Rock");
        var played = new List<string>();
        foreach (var button in new[] { "shuffle", "forward", "forward" })
        {
            Phone.Press(button);
            played.Add(Path.GetRelativePath(_storage, Player.GetMediaPlayer().Source));
        }
        // Order() sorts the three sources, so the check passes for any shuffle order only if each
        // song played exactly once.
        Assert.Equal(["Music/Rock/a.mp3", "Music/Rock/b.mp3", "Other/Rock/d.mp3"], played.Order());
    }

    [Fact]
    public void PauseAndPlaySwapTheButtons()
    {
        Start();
        Phone.Tap("Rock");
        Phone.Tap("a.mp3");
        var screen = After(() => Phone.Press("pausebutton"));
        Assert.Contains("player: Paused", screen);
        Assert.Contains("buttons: repeatno shuffle playbutton backward", screen);
        screen = After(() => Phone.Press("playbutton"));
        Assert.Contains(Playing("Music/Rock/a.mp3"), screen);
        Assert.Contains("buttons: repeatno shuffle pausebutton backward", screen);
    }

    [Fact]
    public void ForwardAndBackwardWrapAroundThePlaylist()
    {
        Start();
        Phone.Tap("Rock");
        Phone.Tap("a.mp3");
        // Going back from the first song wraps to the last, d.mp3, and going forward from there
        // wraps to a.mp3.
        Assert.Contains(Playing("Other/Rock/d.mp3"), After(() => Phone.Press("backward")));
        Assert.Contains(Playing("Music/Rock/a.mp3"), After(() => Phone.Press("forward")));
        Assert.Contains(Playing("Music/Rock/b.mp3"), After(() => Phone.Press("forward")));
    }

    [Fact]
    public void TrackEndPlaysTheNextOrWithRepeatTheSameSong()
    {
        Start();
        Assert.Contains("buttons: repeatno shuffle", After(() => Phone.Press("repeatno")));
        Phone.Tap("Rock");
        Phone.Tap("a.mp3");
        // With the first repeat setting, a track end moves on to the next song. After two more
        // repeat presses, the end of b.mp3 plays b.mp3 again.
        Assert.Contains(Playing("Music/Rock/b.mp3"), After(Phone.EndTrack));
        Phone.Press("repeatno");
        Assert.Contains("buttons: repeatno shuffle", After(() => Phone.Press("repeatone")));
        Assert.Contains(Playing("Music/Rock/b.mp3"), After(Phone.EndTrack));
    }

    [Fact]
    public void NotificationButtonsControlPlaybackAndStopEndsTheService()
    {
        Start();
        Phone.Tap("Rock");
        Phone.Tap("a.mp3");
        var screen = After(() => Phone.PressNotification("pause"));
        Assert.Contains("player: Paused", screen);
        Assert.Contains("buttons: repeatno shuffle playbutton", screen);
        Assert.Contains(Playing("Music/Rock/a.mp3"), After(() => Phone.PressNotification("play")));
        Assert.Contains(Playing("Music/Rock/b.mp3"), After(() => Phone.PressNotification("forward")));
        Assert.Contains(Playing("Music/Rock/a.mp3"), After(() => Phone.PressNotification("backward")));

        Phone.PressNotification("pause");
        // Stop goes to the home screen, stops the player, and drops both the notification and the
        // audio focus. Tapping a song afterwards shows the notification again.
        screen = After(() => Phone.PressNotification("stop"));
        Assert.Contains("screen: android.intent.category.HOME", screen);
        Assert.Contains("player: Stopped", screen);
        Assert.Contains("buttons: repeatno shuffle backward forward reversefolder", screen);
        Assert.Contains("notification: none", screen);
        Assert.Contains("audio focus: none", screen);
        Assert.Contains("notification: shown", After(() => Phone.Tap("b.mp3")));
    }

    [Fact]
    public void LosingTheAudioFocusPausesAndItsReturnResumes()
    {
        Start();
        Phone.Tap("Rock");
        Phone.Tap("a.mp3");
        // Losing the focus pauses playback and shows the play button. Getting it back resumes the
        // same song.
        var screen = After(Phone.TakeFocus);
        Assert.Contains("player: Paused", screen);
        Assert.Contains("buttons: repeatno shuffle playbutton", screen);
        screen = After(Phone.GiveFocusBack);
        Assert.Contains(Playing("Music/Rock/a.mp3"), screen);
        Assert.Contains("buttons: repeatno shuffle pausebutton", screen);
    }

    [Fact]
    public void ResumeReadsTheFolderListAgain()
    {
        Start();
        Write("Pop/e.mp3");
        // Resume reads the storage again, and the new Pop folder is listed after the existing
        // ones.
        Assert.Contains("rows: Jazz | Rock | Pop", After(Phone.Resume));
    }

    [Fact]
    public void WithoutAPlaylistForwardBackwardAndPlayDoNothing()
    {
        Start();
        // Before any folder is opened there is no playlist, so these calls leave the player at
        // None and take no audio focus.
        Player.PlayNextTrack();
        Player.PlayLastTrack();
        Player.PlayCurrentTrack();
        var screen = Phone.Screen();
        Assert.Contains("player: None", screen);
        Assert.Contains("audio focus: none", screen);
    }
}
