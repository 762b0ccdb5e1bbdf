// Part of the stand-in for the native video engine (Qualeno.EngineFacade): the pictures it gives. A still picture is
// read from its file (WPF decodes it) and turned as its orientation says; a movie frame or a timeline frame is a
// black picture of the asked size.
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Qualeno.DataSource.ProjectData;

namespace Qualeno.EngineFacade
{
    internal static class EngineImages
    {
        #region Constants
        private const int DEFAULT_WIDTH = 160;
        private const int DEFAULT_HEIGHT = 90;
        /// <summary>Clockwise turn in degrees of each StillOrientationEnum by its number: unset, normal, turned left, upside down, turned right</summary>
        private static readonly double[] TURN_ANGLES = { 0, 0, 270, 180, 90 };
        #endregion

        #region Methods
        /// <summary>The picture file decoded to the width (0: its own size) and turned as the orientation says, or null when WPF cannot read it</summary>
        internal static BitmapSource ReadPicture(string file, uint width, StillOrientationEnum orientation)
        {
            try
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.DecodePixelWidth = (int)width;
                image.UriSource = new Uri(Path.GetFullPath(file));
                image.EndInit();
                image.Freeze();
                int turn = (int)orientation;
                BitmapSource turned = new TransformedBitmap(image, new RotateTransform(turn < TURN_ANGLES.Length ? TURN_ANGLES[turn] : 0));
                turned.Freeze();
                return turned;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>A black picture of the size (a default size where 0)</summary>
        internal static BitmapSource Blank(uint width, uint height)
        {
            int w = 0 == width ? DEFAULT_WIDTH : (int)width;
            int h = 0 == height ? DEFAULT_HEIGHT : (int)height;
            int stride = w * 3;
            BitmapSource blank = BitmapSource.Create(w, h, 96, 96, PixelFormats.Bgr24, null, new byte[stride * h], stride);
            blank.Freeze();
            return blank;
        }
        #endregion
    }
}
