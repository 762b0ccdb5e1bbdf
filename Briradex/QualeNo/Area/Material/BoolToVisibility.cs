/*
 * Converts bool to Visibility for WPF bindings: true gives Visible, while false, null or any
 * non-bool value gives Collapsed, because the failed cast is caught.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Briradex.QualeNo.Area.Material
{
    public class BoolToVisibility : IValueConverter
    {
        #region IValueConverter ļ

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibility = Visibility.Collapsed;
            try
            {
                if ((bool)value)
                {
                    visibility = Visibility.Visible;
                }
            }
            catch
            {
            }
            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isVisibility = false;
            try
            {
                // Only Visible maps back to true; Hidden, Collapsed and values that are not
                // Visibility give false.
                isVisibility = (Visibility)value == Visibility.Visible ? true : false;
            }
            catch
            {
            }
            return isVisibility;
        }

        #endregion
    }
}
