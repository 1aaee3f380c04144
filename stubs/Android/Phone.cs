// Stand-in for the phone: Android itself (it starts the app as its manifest says and keeps the storage, the
// permissions and their dialog, the notification and the audio focus) and the touch screen, which passes
// on the user's actions and shows the screen as text.
using System.Reflection;
using Android.App;
using Android.Content.PM;
using Android.Media;
using Android.Runtime;
using CommunityToolkit.Maui.Core.Primitives;
using CommunityToolkit.Maui.Views;

namespace Android
{
    public static class Phone
    {
        public const string PackageName = "com.companyname.musikplayer";

        private static Dictionary<FieldInfo, object> _loaded;
        private static Activity _activity;
        private static (Activity Activity, string[] Permissions, int RequestCode)? _dialog;
        private static List<string> _shown;

        public static string Storage { get; private set; }
        public static bool NotificationsOn { get; private set; }
        public static HashSet<string> Granted { get; private set; }
        public static Dictionary<string, int> Denials { get; private set; }
        public static NotificationManager NotificationManager { get; private set; }
        public static AudioManager AudioManager { get; private set; }
        public static Service Service { get; internal set; }
        public static Notification Notification { get; internal set; }

        /// <summary>
        /// Starts the app on a fresh phone, as Android does: a new process, then the application and the
        /// launcher activity that the manifest names, created and resumed.
        /// </summary>
        public static void Start(string storage, bool notificationsOn)
        {
            NewProcess();
            Storage = storage;
            NotificationsOn = notificationsOn;
            Granted = [];
            Denials = new();
            NotificationManager = new();
            AudioManager = new();
            Service = null;
            Notification = null;
            _dialog = null;
            _shown = [];

            var types = typeof(Phone).Assembly.GetTypes();
            var application = (Android.App.Application)Activator.CreateInstance(types.Single(type => type.IsDefined(typeof(ApplicationAttribute))), IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            application.OnCreate();
            _activity = (Activity)Activator.CreateInstance(types.Single(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
            _activity.Create(null);
            _activity.Resume();
        }

        /// <summary>
        /// A new process: every static field of the app's assembly, the stand-ins' among them, gets back the
        /// value it had when the first start read it.
        /// </summary>
        private static void NewProcess()
        {
            _loaded ??= typeof(Phone).Assembly.GetTypes()
                .Where(type => type != typeof(Phone) && !type.ContainsGenericParameters)
                .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(field => !field.IsLiteral && !field.IsInitOnly)
                .ToDictionary(field => field, field => field.GetValue(null));
            foreach (var (field, value) in _loaded)
            {
                field.SetValue(null, value);
            }
        }

        internal static void Show(string text) => _shown.Add(text);

        /// <summary>
        /// Opens the dialog, unless the user has denied each permission twice: then, as from Android 11, they
        /// are denied for good and the answer comes at once.
        /// </summary>
        internal static void OpenDialog(Activity activity, string[] permissions, int requestCode)
        {
            if (permissions.All(permission => Denials.GetValueOrDefault(permission) >= 2))
            {
                activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => Permission.Denied).ToArray());
                return;
            }
            _dialog = (activity, permissions, requestCode);
            Show("dialog: " + string.Join(" ", permissions));
        }

        /// <summary>
        /// The user answers the open permission dialog.
        /// </summary>
        public static void Answer(bool allow)
        {
            if (_dialog is not { } dialog)
            {
                Show("no permission dialog is open");
                return;
            }
            _dialog = null;
            foreach (var permission in dialog.Permissions)
            {
                if (allow)
                {
                    Granted.Add(permission);
                }
                else
                {
                    Denials[permission] = Denials.GetValueOrDefault(permission) + 1;
                }
            }
            dialog.Activity.OnRequestPermissionsResult(dialog.RequestCode, dialog.Permissions, dialog.Permissions.Select(_ => allow ? Permission.Granted : Permission.Denied).ToArray());
        }

        /// <summary>
        /// Taps the row of the page's list that shows the name.
        /// </summary>
        public static void Tap(string name)
        {
            var row = Rows().FirstOrDefault(row => RowName(row) == name);
            if (row == null)
            {
                Show("no row " + name);
                return;
            }
            var tap = row.GestureRecognizers.OfType<TapGestureRecognizer>().Single();
            typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tap, [row, null]);
        }

        /// <summary>
        /// Presses the visible page button that shows the image.
        /// </summary>
        public static void Press(string image)
        {
            var button = Views<ImageButton>().FirstOrDefault(button => button.IsVisible && ImageName(button) == image);
            if (button == null)
            {
                Show("no visible button " + image);
                return;
            }
            ((IButton)button).Clicked();
        }

        public static void Back() => _activity.OnBackPressed();

        /// <summary>
        /// Presses a button of the shown notification: its pending intent's broadcast.
        /// </summary>
        public static void PressNotification(string button)
        {
            var id = typeof(Musikplayer.Resource.Id).GetField(button)?.GetValue(null);
            if (Notification == null || id == null || !Notification.ContentView.ClickIntents.TryGetValue((int)id, out var pendingIntent))
            {
                Show("no notification button " + button);
                return;
            }
            pendingIntent.Send();
        }

        public static void EndTrack()
        {
            var player = Views<MediaElement>().Single();
            if (player.CurrentState != MediaElementState.Playing)
            {
                Show("no track is playing");
                return;
            }
            player.End();
        }

        /// <summary>
        /// Another app takes the audio focus for a while; the app's listener loses it until it comes back.
        /// </summary>
        public static void TakeFocus()
        {
            if (AudioManager.Holder is not { } holder)
            {
                Show("the app does not hold the audio focus");
                return;
            }
            AudioManager.Holder = null;
            AudioManager.Waiting = holder;
            holder.OnAudioFocusChange(AudioFocus.LossTransient);
        }

        public static void GiveFocusBack()
        {
            if (AudioManager.Waiting is not { } waiting)
            {
                Show("no app waits for the audio focus");
                return;
            }
            AudioManager.Waiting = null;
            AudioManager.Holder = waiting;
            waiting.OnAudioFocusChange(AudioFocus.Gain);
        }

        /// <summary>
        /// The app comes back to the foreground.
        /// </summary>
        public static void Resume() => _activity.Resume();

        /// <summary>
        /// What has shown since the last look (toasts, screens, dialogs), then the page and the phone's state.
        /// </summary>
        public static string Screen()
        {
            var player = Views<MediaElement>().Single();
            string[] lines =
            [
                .. _shown,
                "rows: " + string.Join(" | ", Rows().Select(RowName)),
                "buttons: " + string.Join(" ", Views<ImageButton>().Where(button => button.IsVisible).Select(ImageName)),
                $"player: {player.CurrentState} {player.Source}".TrimEnd(),
                "notification: " + (Notification == null ? "none" : "shown"),
                "audio focus: " + (AudioManager.Holder != null ? "app" : AudioManager.Waiting != null ? "another app" : "none"),
            ];
            _shown.Clear();
            return string.Join(Environment.NewLine, lines);
        }

        private static IEnumerable<T> Views<T>() => Microsoft.Maui.Controls.Application.Current.Windows[0].Page.GetVisualTreeDescendants().OfType<T>();

        /// <summary>
        /// The list's rows as the list makes them from its template, each by its visible grid.
        /// </summary>
        private static IEnumerable<Grid> Rows() => Views<ListView>().Single().TemplatedItems.Cast<ViewCell>().Select(cell => ((Grid)cell.View).Children.OfType<Grid>().Single(grid => grid.IsVisible));

        private static string RowName(Grid row) => row.Children.OfType<Label>().Single().Text;

        private static string ImageName(ImageButton button) => Path.GetFileNameWithoutExtension(((FileImageSource)button.Source).File);
    }
}
