/*
 * WPF converter that maps a bool to a margin: left 0, right 5, bottom 3, and top 18 when true or
 * 22 when false.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace PbCore
{
    [ValueConversion(typeof(Boolean), typeof(Thickness))]
    public class ExpandButtonMarginConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isSetted = (bool)value;
            Thickness margin = new Thickness(0, 22, 5, 3);
            if (isSetted)
            {
                margin.Top = 18;
            }
            return margin;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back is not supported, so any binding that pushes a value back through
            // this converter throws.
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
