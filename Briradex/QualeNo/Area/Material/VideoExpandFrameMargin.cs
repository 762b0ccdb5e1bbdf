/*
 * WPF value converter that picks a top or bottom margin for a video frame from its aspect ratio.
 * The bound value must be a boxed double, and the parameter "Top" selects the top margin, while
 * any other string selects the bottom one. Ratios at or below the 4:3 threshold give -3 top or -7
 * bottom, and wider ones give 4 top or 0 bottom. It converts one way only.
 */
using System;
using System.Windows.Data;

namespace Briradex.QualeNo.Area.Material
{
    public class VideoExpandFrameMargin : IValueConverter
    {
        /// <summary>
        /// Threshold for the comparison: 16/9 ≈ 1.78 is above it, and 4/3 falls at or below it.
        /// </summary>
        const double Aspact_4_3 = 1.333334;
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter must be a non-null string, or type.Equals throws; value is unboxed, so
            // a non-double such as an int throws InvalidCastException.
            string type = parameter as string;
            double aspactRatio = (double)value;

            if (type.Equals("Top"))
            {
                if (aspactRatio <= Aspact_4_3)
                {
                    return new System.Windows.Thickness(0, -3, 0, 0);
                }
                else
                {
                    return new System.Windows.Thickness(0, 4, 0, 0);
                }
            }
            else
            {
                if (aspactRatio <= Aspact_4_3)
                {
                    return new System.Windows.Thickness(0, 0, 0, -7);
                }
                else
                {
                    return new System.Windows.Thickness(0, 0, 0, 0);
                }
            }

        }

        /// <summary>
        /// Bindings using this converter must be one-way, because converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
