// Stand-in for the Resource class that Android's build makes from Platforms/Android/Resources and the
// app icon.
namespace Musikplayer
{
    public partial class Resource
    {
        public static class Layout
        {
            public const int notification_layout = 0x7f0c0000;
        }

        public static class Id
        {
            public const int backward = 0x7f090000;
            public const int forward = 0x7f090001;
            public const int pause = 0x7f090002;
            public const int play = 0x7f090003;
            public const int stop = 0x7f090004;
        }

        public static class Mipmap
        {
            public const int appicon = 0x7f0e0000;
        }
    }
}
