/*
 * Relative image paths for the file and folder icons.
 */
namespace Musikplayer.Resources

{
    public static class Paths

    {
        public static string FileImagePath = "Resources/Images/file.png";
        public static string FolderImagePath = "Resources/Images/folder.png";
    }
}
