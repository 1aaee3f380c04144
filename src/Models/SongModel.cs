/*
 * A song entry with path, name and length as text. Its fixed flags are the opposite of
 * FolderModel's.
 */
namespace Musikplayer.Models
{
    public class SongModel
    {
        public string Path { get; set; }
        public string Name { get; set; }
        public string Length { get; set; }
        public bool IsSong { get { return true; } }
        public bool IsFolder { get { return false; } }
    }
}
