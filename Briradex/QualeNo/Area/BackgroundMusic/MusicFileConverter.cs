/*
 * Binding converter that shows an element only when the bound string names an existing file and
 * collapses it otherwise; it converts one way only.
 */
using System;
using System.Windows.Data;
using System.IO;
using System.Windows;

namespace Briradex.QualeNo.Area.BackgroundMusic
{
    public class MusicFileConverter : IValueConverter
    {

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibility = Visibility.Collapsed;

            // A non-string value becomes null, and File.Exists(null) returns false, so the element
            // stays collapsed.
            String content = value as String;

            if (File.Exists(content))
            {
                visibility = Visibility.Visible;
            }

            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
