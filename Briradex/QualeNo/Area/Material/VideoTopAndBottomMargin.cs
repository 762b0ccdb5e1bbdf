/*
 * Turns a bound double into a Thickness with a -7 margin on one edge when the value is at most
 * 1.333334, and no margin otherwise; the converter parameter picks the edge.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace Briradex.QualeNo.Area.Material
{
    public class VideoTopAndBottomMargin : IValueConverter
    {
        private const double Aspact_4_3 = 1.333334;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Thickness resultValue;
            string param = parameter as string;

            // value must be a boxed double, since the unboxing cast throws for any other type.
            double height = ((double)value);

            // parameter must be a non-null string; "Top" selects the top edge and any other string
            // selects the bottom edge.
            if (param.Equals("Top"))
            {
                if (height <= Aspact_4_3)
                {
                    resultValue = new Thickness(0, -7, 0, 0);
                }
                else
                {
                    resultValue = new Thickness(0, 0, 0, 0);
                }
            }
            else
            {
                if (height <= Aspact_4_3)
                {
                    resultValue = new Thickness(0, 0, 0, -7);
                }
                else
                {
                    resultValue = new Thickness(0, 0, 0, 0);
                }
            }

            return resultValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
