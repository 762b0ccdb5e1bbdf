/*
 * One-way WPF converter that shows an element only when the bound AnimationStyleEnum is FLASH. It
 * collapses the element for any other value and for an unset binding.
 */
using System;
using System.Windows;
using System.Windows.Data;
using PbCore;

namespace Briradex.QualeNo.Area.Material
{
    public class BodayToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;

            if (value != DependencyProperty.UnsetValue)
            {
                // Apart from UnsetValue, the value must be a boxed AnimationStyleEnum, because
                // unboxing null or any other type throws.
                AnimationStyleEnum values = (AnimationStyleEnum)value;
                if (AnimationStyleEnum.FLASH == values)
                {
                    result = Visibility.Visible;
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
