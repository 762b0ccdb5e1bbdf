/*
 * Binding converter that yields true for a non-empty string and false otherwise. It converts one
 * way only, since ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Briradex.QualeNo.Area.BackgroundMusic
{
    public class ConvertFilePathToBool : IValueConverter
    {

        #region IValueConverter Members

        /// <summary>
        /// convert file path to bool
        /// </summary>        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool visible = true;

            // A non-string value becomes null through the as cast, so it also yields false.
            if (string.IsNullOrEmpty(value as string))
            {
                visible = false;
            }

            return visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

}
