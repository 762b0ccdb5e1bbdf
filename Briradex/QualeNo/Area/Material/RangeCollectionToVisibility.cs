/*
 * One-way binding converter that shows an element only when the bound text is non-empty and, after
 * trimming, differs from the localized string TRAY_LIST_05_1. Any other value collapses it.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Windows;

namespace Briradex.QualeNo.Area.Material
{
    public class RangeCollectionToVisibility : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // The string is loaded on every conversion, and both sides are trimmed, so surrounding
            // spaces do not affect the match.
            String resumeStr = PbResource.StringLoader.GlobalStringLoader.GetString("TRAY_LIST_05_1").Trim();
            // The branch below always replaces this default, so Hidden is never returned.
            Visibility visibility = Visibility.Hidden;

            string str = value as string;

            if (!String.IsNullOrEmpty(str) && !str.Trim().Equals(resumeStr))
            {
                visibility = Visibility.Visible;
            }
            else
            {
                visibility = Visibility.Collapsed;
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
