/*
 * WPF value converter that turns a remaining time into the localized progress-bar text. It builds
 * the text from resource strings for the lead text and for the hour, minute and second units. A
 * negative value yields the localized string for a time still being calculated, and ConvertBack is
 * not supported and throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using PbResource;

namespace PbCore
{
    [ValueConversion(typeof(Int32), typeof(String))]  
    /// <summary>
    /// 編集ファイル保存時のprogressbar Textの編集クラス
    /// </summary>
    public class MakingTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        { 
            // The boxed value is unboxed as long, so the bound source must hold exactly a long.
            long time = (long)value;

            string remainTimeStr = string.Empty;
            if (0 <= time)
            {
                int min = 0;
                int sec = 0;

                // TimeStringConverter splits the value into whole minutes and seconds; the input
                // unit is defined there.
                TimeStringConverter.StringToMinSec(time, out min, out sec);

                remainTimeStr = StringLoader.GlobalStringLoader.GetString("PB_PROGRESS_REMAIN_TIME");
                // Which units appear depends on size: hours only at 60 minutes or more, minutes
                // only above zero, and seconds always. Example: 125 minutes and 7 seconds becomes
                // 2 hours, 5 minutes and 7 seconds.
                if (0 < min)
                {
                    if (59 < min)
                    {
                        int hour = min / 60;
                        min %= 60;
                        remainTimeStr += string.Format("{0} ", hour) + StringLoader.GlobalStringLoader.GetString("PB_PROGRESS_REMAIN_TIME_HR")
                                    + string.Format("{0} ", min) + StringLoader.GlobalStringLoader.GetString("PB_PROGRESS_REMAIN_TIME_MIN")
                                    + string.Format("{0} ", sec) + StringLoader.GlobalStringLoader.GetString("PB_PROGRESS_REMAIN_TIME_SEC");
                    }
                    else
                    {
                        remainTimeStr += string.Format("{0} ", min) + StringLoader.GlobalStringLoader.GetString("PB_PROGRESS_REMAIN_TIME_MIN")
                                    + string.Format("{0} ", sec) + StringLoader.GlobalStringLoader.GetString("PB_PROGRESS_REMAIN_TIME_SEC");
                    }
                }
                else
                {
                    remainTimeStr += string.Format("{0} ", sec) + StringLoader.GlobalStringLoader.GetString("PB_PROGRESS_REMAIN_TIME_SEC");
                }
            }
            else
            {
                // Any negative time, not just one sentinel value, shows this text.
                remainTimeStr = StringLoader.GlobalStringLoader.GetString("PB_PROGRESS_REMAIN_TIME_CALCULATE");                
            }
            return remainTimeStr;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
