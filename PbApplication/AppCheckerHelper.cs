namespace PbApplication
{
    /// <summary>
    /// Sizes for WindowScreenChecker: the smallest screen the program's window needs and the screen's resolution
    /// </summary>
    public static class AppCheckerHelper
    {
        /// <summary>
        /// The recommended resolution named by the small-screen message (1024 x 768)
        /// </summary>
        private const int PB_WIN_MIN_WIDTH = 1024;
        private const int PB_WIN_MIN_HEIGHT = 768;

        public static int GetPBWinMinWidth()
        {
            return PB_WIN_MIN_WIDTH;
        }

        public static int GetPBWinMinHeight()
        {
            return PB_WIN_MIN_HEIGHT;
        }

        public static int GetWindowScreenWidth()
        {
            // Full bounds of the primary screen in pixels, task bar area included; other monitors
            // are not considered.
            return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
        }

        public static int GetWindowScreenHeight()
        {
            return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
        }
    }
}
