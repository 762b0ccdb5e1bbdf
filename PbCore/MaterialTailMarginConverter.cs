/*
 * WPF converter that returns a margin for a material's animation style. The margin is zero on
 * every side, except for a right margin of 4 when the style is AnimationStyleEnum.Tail.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using Qualeno.HelperFacade;

namespace PbCore
{
    [ValueConversion(typeof(Boolean), typeof(Thickness))]
    public class MaterialTailMarginConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding can deliver DependencyProperty.UnsetValue before its source is resolved.
            // Returning a zero margin here keeps the enum cast below from throwing.
            if (value == DependencyProperty.UnsetValue)//DataType未确定时
            {
                return new Thickness(0, 0, 0, 0);
            }
            AnimationStyleEnum animationStyle = (AnimationStyleEnum)value;
            Thickness margin = new Thickness(0, 0, 0, 0);
            if (animationStyle == AnimationStyleEnum.Tail)
            {
                margin.Right = 4;
            }                    
            return margin;            
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Not supported; the binding must stay one-way.
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
