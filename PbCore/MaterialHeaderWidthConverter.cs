/*
 * Multi-value binding converter that passes the second bound value through unchanged as the header
 * width.
 */
using System;
using System.Windows.Data;

namespace PbCore
{
    /// <summary>
    /// アイテム表示枠長さ
    /// </summary>
    [ValueConversion(typeof(bool), typeof(double))]
    public class MaterialHeaderWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only values[1] is read, and it must be a boxed double or the cast throws. Fewer than
            // two values throws.
            double systemWidth = (double)values[1];

            return systemWidth;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }
}
