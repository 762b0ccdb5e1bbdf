/*
 * Shows a dash for every bound value, whatever it is; converting back throws
 * NotImplementedException.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace PbCore
{
    public class DatumConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "-";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }

    }
}
