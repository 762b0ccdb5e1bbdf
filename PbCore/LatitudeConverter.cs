/*
 * Formats a latitude given in decimal degrees as hemisphere, whole degrees, whole minutes and
 * seconds. It places these four parts into a format string loaded with the converter parameter as
 * its resource key.
 */
using System.Text;
using System.Windows.Data;
using System;
using System.Globalization;

namespace PbCore
{
    public class LatitudeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                string strSampleRotationMatrix = string.Empty;
                string strDegree = string.Empty;
                string strMinute = string.Empty;
                string strSecond = string.Empty;

                // The value must be a boxed double; other types throw on this cast. Zero and
                // positive values count as north.
                double degree = (double)value;
                if (degree >= 0)
                {
                    strSampleRotationMatrix = "N";
                }
                else
                {
                    strSampleRotationMatrix = "S";
                }

                strDegree = ((int)Math.Abs(degree)).ToString();

                // Example: 12.5125 gives degrees 12 and a fraction of 0.5125. Minutes are
                // (int)30.75 = 30, and seconds are 60 × 0.75 = 45. Seconds keep their fractional
                // digits.
                double tempMinute = Math.Abs(degree) - (int)Math.Abs(degree);
                strMinute = ((int)(60 * tempMinute)).ToString();

                double tempSecond = 60 * (60 * tempMinute - (int)(60 * tempMinute));
                strSecond = tempSecond.ToString();


                string str = parameter as string;
                string contat = PbResource.StringLoader.GlobalStringLoader.GetString(str);

                // Placeholders {0} to {3} in the loaded string receive hemisphere, degrees,
                // minutes and seconds.
                return (string.Format(contat, strSampleRotationMatrix, strDegree, strMinute, strSecond));

            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        { 
            throw new System.NotImplementedException();
        }
    }
}
