/*
 * Binding converter that turns a bound ImageSource into a display width of at most 83. Landscape
 * and square images get the full width, and portrait images are narrowed by their width-to-height
 * ratio.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace Briradex.QualeNo.Area.Material
{
    public class WidthCoverter : IValueConverter
    {
        private const int MaxWidth = 83;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values that are not an ImageSource, including null, keep this full width.
            double width = MaxWidth;
            ImageSource imageSource = value as ImageSource;
            if (imageSource != null)
            {
                if (imageSource.Width >= imageSource.Height)
                {
                    width = MaxWidth;
                }
                else
                {
                    // For example, a 100 by 200 image gives 83 × 0.5 = 41.5.
                    width = MaxWidth * (imageSource.Width / imageSource.Height);
                }
            }

            return width;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
