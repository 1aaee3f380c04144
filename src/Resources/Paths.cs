namespace Musikplayer.Resources

{
    /// <summary>
    /// Relative paths for list icons of files and folders.
    /// </summary>
    public static class Paths

    {
        public static string FileImagePath = "Ressources/Images/file.png";
        public static string FolderImagePath = "Ressources/Images/folder.png";
    }
}
