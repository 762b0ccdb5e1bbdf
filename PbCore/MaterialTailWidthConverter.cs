/*
 * Multi-binding converter that takes an animation style and an actual width, and returns that
 * width made 4 units narrower when the style is Tail. If the style binding has no value yet, the
 * width passes through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace PbCore
{
    [ValueConversion(typeof(bool), typeof(double))]  
    public class MaterialTailWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] is the style and values[1] the width as a double; an unset style returns
            // values[1] as it is, even if that is unset too.
            if (values[0] == DependencyProperty.UnsetValue)
            {
                return values[1];
            }

            AnimationStyleEnum animatinStyle = (AnimationStyleEnum)values[0];
            double actualWidth = (double)values[1];

            if (AnimationStyleEnum.Tail == animatinStyle)
            {
                actualWidth -= 4.0d;
            }

            return actualWidth;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
