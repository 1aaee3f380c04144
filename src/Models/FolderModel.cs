/*
 * A folder entry that holds its songs; IsFolder is always true and IsSong always false.
 */
namespace Musikplayer.Models
{
    public class FolderModel
    {
        public string Name { get; set; }
        public List<SongModel> Songs { get; set; }
        public bool IsFolder { get { return true; } }
        public bool IsSong { get { return false; } }
    }
}
