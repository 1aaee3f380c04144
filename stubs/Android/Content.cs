// Stand-in for Android's Android.Content, Android.Content.PM, Android.Database and Android.Provider:
// the context, intents, broadcast receivers, permissions and the MediaStore audio table of the phone's
// storage, which an in-memory SQLite database answers. This machine has no Android.
using System.Data;
using System.Text.RegularExpressions;
using Android.App;
using Android.Database;
using Microsoft.Data.Sqlite;

namespace Android.Content
{
    public class Context
    {
        public const string NotificationService = "notification";
        public const string AudioService = "audio";

        public string PackageName => Phone.PackageName;

        public ContentResolver ContentResolver { get; } = new();

        /// <summary>
        /// In this stub any name other than the audio one gives the notification manager, unlike
        /// Android, which returns null for a name it does not know.
        /// </summary>
        public object GetSystemService(string name) => name == AudioService ? Phone.AudioManager : Phone.NotificationManager;

        /// <summary>
        /// This stub starts no activity; the intent only adds a line to the phone's screen text.
        /// </summary>
        public void StartActivity(Intent intent) => Phone.Show($"screen: {intent.Category ?? intent.Action} {string.Join(" ", intent.Extras.Values)}".TrimEnd());

        /// <summary>
        /// This stub does not check that the service calls StartForeground soon after, which
        /// Android requires of a foreground service.
        /// </summary>
        public void StartForegroundService(Intent service) => StartService(service);

        /// <summary>
        /// Creates the service that the intent names, unless it runs already, and hands it the intent.
        /// </summary>
        public void StartService(Intent service)
        {
            Phone.Service ??= (Service)Activator.CreateInstance(service.Component);
            Phone.Service.OnStartCommand(service, StartCommandFlags.None, 1);
        }

        /// <summary>
        /// Ends the service, and with it its notification.
        /// </summary>
        public bool StopService(Intent service)
        {
            var running = Phone.Service?.GetType() == service.Component;
            if (running)
            {
                Phone.Service = null;
                Phone.Notification = null;
            }
            return running;
        }
    }

    public class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryHome = "android.intent.category.HOME";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; private set; }
        public string Category { get; private set; }
        public Type Component { get; }
        public Dictionary<string, string> Extras { get; } = new();

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            Extras[name] = value;
            return this;
        }

        /// <summary>
        /// This stub keeps only the last category, unlike Android, where an intent holds a set of
        /// categories.
        /// </summary>
        public Intent AddCategory(string category)
        {
            Category = category;
            return this;
        }

        /// <summary>
        /// This stub ignores the flags, whereas Android stores them on the intent.
        /// </summary>
        public Intent SetFlags(ActivityFlags flags) => this;
    }

    [Flags]
    public enum ActivityFlags { NewTask = 268435456 }

    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }

    public class ContentResolver
    {
        /// <summary>
        /// Answers from the audio table of the files under the phone's storage: empty until the app may
        /// read audio, as Android shows an app no other app's files.
        /// </summary>
        public ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            // This stub does not read the uri, so every query answers from the same audio table.
            var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = "CREATE TABLE audio (_id INTEGER PRIMARY KEY, _display_name TEXT, _data TEXT, _size INTEGER, relative_path TEXT, author TEXT, title_resource_uri TEXT)";
            command.ExecuteNonQuery();
            command.CommandText = "INSERT INTO audio (_display_name, _data, _size, relative_path) VALUES ($name, $data, $size, $relativePath)";
            var files = Phone.Granted.Contains(Manifest.Permission.ReadMediaAudio) ? Directory.GetFiles(Phone.Storage, "*", SearchOption.AllDirectories) : [];
            foreach (var file in files.Order())
            {
                command.Parameters.Clear();
                command.Parameters.AddWithValue("$name", Path.GetFileName(file));
                command.Parameters.AddWithValue("$data", file);
                command.Parameters.AddWithValue("$size", new FileInfo(file).Length);
                // As Android has it: "Music/Rock/" for a file in Music/Rock, "/" for one at the top of the storage.
                command.Parameters.AddWithValue("$relativePath", Path.GetDirectoryName(Path.GetRelativePath(Phone.Storage, file)) + "/");
                command.ExecuteNonQuery();
            }

            // Microsoft.Data.Sqlite binds '?' only when numbered.
            var number = 0;
            command.Parameters.Clear();
            command.CommandText = $"SELECT {string.Join(", ", projection)} FROM audio"
                + (selection == null ? "" : " WHERE " + Regex.Replace(selection, @"\?", _ => "?" + ++number))
                + (sortOrder == null ? "" : " ORDER BY " + sortOrder);
            for (var i = 0; i < selectionArgs?.Length; i++)
            {
                command.Parameters.AddWithValue("?" + (i + 1), selectionArgs[i]);
            }
            return new Cursor(command.ExecuteReader(CommandBehavior.CloseConnection));
        }

        private class Cursor(SqliteDataReader reader) : ICursor
        {
            public int GetColumnIndexOrThrow(string columnName) => reader.GetOrdinal(columnName);
            public bool MoveToNext() => reader.Read();
            public long GetLong(int columnIndex) => reader.GetInt64(columnIndex);
            public string GetString(int columnIndex) => reader.IsDBNull(columnIndex) ? null : reader.GetString(columnIndex);
            public void Dispose() => reader.Dispose();
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, Density = 4096 }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int GetColumnIndexOrThrow(string columnName);
        bool MoveToNext();
        long GetLong(int columnIndex);
        string GetString(int columnIndex);
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public interface IMediaColumns
        {
            const string Id = "_id";
            const string DisplayName = "_display_name";
            const string Data = "_data";
        }

        public interface IAudioColumns
        {
            const string Author = "author";
            const string Size = "_size";
            const string RelativePath = "relative_path";
            const string TitleResourceUri = "title_resource_uri";
        }

        public static class Audio
        {
            public static class Media
            {
                public static Uri ExternalContentUri { get; } = new("content://media/external/audio/media");
            }
        }
    }
}
