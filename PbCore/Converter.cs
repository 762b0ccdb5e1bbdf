/*
 * Two one-way WPF value converters turn a ulong tick count into a display string of minutes and
 * seconds. Both split the ticks with TimeStringConverter.StringToMinSec, load localized text from
 * the global string loader, and left-pad the seconds with spaces when the minute count is zero.
 * They differ in the resource keys they read, the format they build and the width of that padding.
 */
#region Using Directives

using System;
using System.Text;
using System.Windows.Data;
using System.Globalization;
using Qualeno.DataSource.ProjectData;
using Qualeno.EngineFacade;
using Qualeno.DataSource.PreviewData;
using PbResource;

#endregion

namespace PbCore
{
    [ValueConversion(typeof(ulong), typeof(string))]
    public class TemplateLengthConverter : IValueConverter
    {
        private const string HEXBYTE_STRING = " ";

        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a boxed ulong; any other type throws InvalidCastException
            // here.
            ulong ticks = (ulong)value;

            string length = PbResource.StringLoader.GlobalStringLoader.GetString("M_CRT_01_STR_20_2");
			int min = 0;
            int sec = 0;
            TimeStringConverter.StringToMinSec((long)ticks, out min, out sec);
            string strTimeHandle = string.Empty;
			// When minutes is zero the seconds go in as a string with one leading space, so 0 min
			// 7 sec passes (0, " 7") to the format; otherwise the plain number is passed.
			if(min > 0)
			{
				strTimeHandle = string.Format(length, min, sec);
			}
			else
			{
				strTimeHandle = string.Format(length, min, (HEXBYTE_STRING + sec.ToString()));
			}
            return strTimeHandle;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Convert is usable; binding back to the source throws.
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }

    public class TemplateLengthRowConverter : IValueConverter
    {
        private const string HEXBYTE_STRING = "  ";

        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ulong ticks = (ulong)value;

            string length = PbResource.StringLoader.GlobalStringLoader.GetString("D_CRT_02_STR_14");
			string spanLength = PbResource.StringLoader.GlobalStringLoader.GetString("D_CRT_02_STR_16");

			// The {1,2} item right-aligns the seconds to width two, so 3 min 5 sec gives "3 " +
			// length + "  5 " + spanLength; with zero minutes the two-space prefix makes "  5",
			// already wider than two, so no further padding is added.
			string lengthSpan = "{0} " + length + " {1,2} " + spanLength;

            int min = 0;
            int sec = 0;
            TimeStringConverter.StringToMinSec((long)ticks, out min, out sec);
            string strTimeHandle = string.Empty;
			if(min > 0)
			{
				strTimeHandle = string.Format(lengthSpan, min, sec);
			}
			else
			{
				strTimeHandle = string.Format(lengthSpan, min, (HEXBYTE_STRING + sec.ToString()));
			}
            return strTimeHandle;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
