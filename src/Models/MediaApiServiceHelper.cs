/*
 * One MediaStore audio row as filled in by MediaApiService. Size keeps the text that the cursor
 * returned, and any field may be null.
 */
namespace Musikplayer.Models
{
    internal class MediaApiServiceHelper
    {
        public long Id { get; set; }
        public string DisplayName { get; set; }
        public string Data { get; set; }
        public string Author { get; set; }
        public string Size { get; set; }
        public string RelativePath { get; set; }
        public string TitleResourceUri { get; set; }
    }
}
