/*
 * Queries the device's MediaStore audio collection for entries whose file path ends in ".mp3" and
 * turns each row into a MediaApiServiceHelper. The constructor stores a Context, and its
 * ContentResolver runs the query. GetMediaFiles builds a column projection and a LIKE filter, then
 * walks the cursor, copying columns by their looked-up indexes. An exception anywhere in the query
 * or the reading ends the scan, and the rows collected so far are returned, which may be an empty
 * list.
 */
namespace Musikplayer.Platforms.Android
{
    using global::Android.Content;
    using global::Android.Database;
    using global::Android.Provider;
    using Musikplayer.Interfaces;
    using Musikplayer.Models;

    internal class MediaApiService : IMediaApiService
    {
        private readonly global::Android.Content.Context _context;

        public MediaApiService(Context context)
        {
            _context = context;
        }

        public List<MediaApiServiceHelper> GetMediaFiles()
        {
            // Every column listed here is looked up below with GetColumnIndexOrThrow, so one
            // missing from the result makes the lookup throw and ends in the catch.
            string[] projection =
            {
                MediaStore.IMediaColumns.Id,
                MediaStore.IMediaColumns.DisplayName,
                MediaStore.IMediaColumns.Data,
                MediaStore.IAudioColumns.Author,
                MediaStore.IAudioColumns.Size,
                MediaStore.IAudioColumns.RelativePath,
                MediaStore.IAudioColumns.TitleResourceUri
            };
            string selection = $"{MediaStore.IMediaColumns.Data} LIKE ?";
            // This gives the pattern "%.mp3", which matches any path ending in .mp3. SQLite LIKE
            // ignores ASCII case, so ".MP3" matches too.
            string[] selectionArgs = new[] { "%" + ".mp3" };

            var mediaFiles = new List<MediaApiServiceHelper>();
            try
            {
                // If Query returns null, the first index lookup throws, and the catch returns the
                // still-empty list.
                using (ICursor cursor = _context.ContentResolver.Query(
                    MediaStore.Audio.Media.ExternalContentUri,
                    projection,
                    selection,
                    selectionArgs,
                    null))
                {
                    // Indexes are looked up once before the loop and reused for every row.
                    int indexID = cursor.GetColumnIndexOrThrow(MediaStore.IMediaColumns.Id);
                    int indexName = cursor.GetColumnIndexOrThrow(MediaStore.IMediaColumns.DisplayName);
                    int indexData = cursor.GetColumnIndexOrThrow(MediaStore.IMediaColumns.Data);
                    int indexAuthor = cursor.GetColumnIndexOrThrow(MediaStore.IAudioColumns.Author);
                    int indexSize = cursor.GetColumnIndexOrThrow(MediaStore.IAudioColumns.Size);
                    int indexRelativePath = cursor.GetColumnIndexOrThrow(MediaStore.IAudioColumns.RelativePath);
                    int indexTitleResourceUri = cursor.GetColumnIndexOrThrow(MediaStore.IAudioColumns.TitleResourceUri);

                    // The cursor starts before the first row; with no matching files MoveToNext is
                    // false at once and the list stays empty.
                    while (cursor.MoveToNext())
                    {
                        long id = cursor.GetLong(indexID);
                        string displayName = cursor.GetString(indexName);
                        string data = cursor.GetString(indexData);
                        string author = cursor.GetString(indexAuthor);
                        // The numeric size column is read as text, for example "3145728".
                        string size = cursor.GetString(indexSize);
                        string relativePath = cursor.GetString(indexRelativePath);
                        string titleResourceUri = cursor.GetString(indexTitleResourceUri);

                        mediaFiles.Add(new MediaApiServiceHelper
                        {
                            Id = id,
                            DisplayName = displayName,
                            Data = data,
                            Author = author,
                            Size = size,
                            RelativePath = relativePath,
                            TitleResourceUri = titleResourceUri
                        });
                    }
                }
            }
            catch (System.Exception)
            {
            }

            // Holds every row read before any exception, possibly none.
            return mediaFiles;
        }
    }
}
