/*
 * Converts between millisecond counts, frame numbers, tick counts and display strings such as
 * MM:SS, HH:MM:SS and H:MM:SS.FF, and parses those strings back to milliseconds. Most conversions
 * scale milliseconds by MsecToTicks into a TimeSpan and read its components. MsecToString takes
 * its unit labels from a string loader that the static constructor caches, so the loader must be
 * ready before the class is first used. A second class is a WPF multi-value converter that shows
 * or hides the play and pause controls from a play status and a visibility.
 */
using System;
using PbResource;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
/********************************************************************
    Purpose   :  コンバータ
				 
    Note      :  None
*********************************************************************/

namespace PbCore
{
    public class TimeStringConverter
    {
        //============================================================
        // 				          に       定義
        //------------------------------------------------------------ 
        // なし
        //============================================================
        // 				          数　       定義
        //------------------------------------------------------------ 
        
        const ulong				FALF_SEC			= 500;
		const int				MIN_TO_SEC			= 60;
		const int				SEC_TO_MSEC			= 1000;
		const int				MIN_TO_HOUR			= 60;
		const long				MsecToTicks			= 10000;				// ミリ秒の1タイック分にあたるブツ

        /// <summary>
        /// Shared by every call to MsecToString to look up the minute and second unit labels.
        /// </summary>
        static StringLoader     loader;
		//============================================================
		// 				          メンバ       の実装
		//------------------------------------------------------------ 
        #region 	○ メンバ       の実装
		static TimeStringConverter()
		{
			//static変数初期化
            loader = StringLoader.GlobalStringLoader;
		}

        public static Int64 DateTimeToTicks(string dateTime)
        {
            DateTime time;
            // Parses with the current culture; any unparseable text yields 0 rather than an
            // exception.
            if (DateTime.TryParse(dateTime, out time))
            {
                return time.Ticks;
            }
            return 0;
        }

        public static ulong ConvertFromInt64(int min ,int sec)
		{
			//1分 = 60秒
			//1秒 = 1000ミリ秒
			int time = 0;
			// The sum is built in an int before the cast, so 2 min 5 s gives 125000.
			time += min * MIN_TO_SEC * SEC_TO_MSEC;
			time += sec * SEC_TO_MSEC;
			return (ulong)time;
		}

		public static string MsecToString(ulong msec)
		{
            //TimeSpanに単位ミリ秒を変換。TimeSpanは単位ticks(100ナノ秒)。
			TimeSpan	ts		= new TimeSpan((long)msec * MsecToTicks);
            string		strMinutes		= loader.GetString( "D_CRT_02_STR_14" );
            string		strSeconds		= loader.GetString( "D_CRT_02_STR_16" );
			// Shows only the Minutes and Seconds components of the span, each padded to two digits
			// and followed by its localized label.
			return string.Format("{0:00}{1}{2:00}{3}"
									, ts.Minutes
									, strMinutes
									, ts.Seconds
									, strSeconds);
		}
		public static string MsecToHHMMSS(ulong msec)
		{
            //TimeSpanに単位ミリ秒を変換。TimeSpanは単位ticks(100ナノ秒)。
			TimeSpan	ts		= new TimeSpan((long)msec * MsecToTicks);
			return string.Format("{0:00}:{1:00}:{2:00}"
									, ts.Hours
									, ts.Minutes
									, ts.Seconds);
		}
		public static string FrameToHHMMSSFF(ulong frame, uint framerate, uint framebase, Boolean IstotalFrame)
		{
			string str = "";
			
			// FPSの指定時に0除算を防ぐ
			if( framerate != 0 && framebase != 0 )
			{
				double FPS = (double)framerate / (double)framebase;
				// The frame count is divided by the fps and scaled to milliseconds, then truncated
				// to a whole millisecond by the cast.
				ulong totalMsec = (ulong)(frame / FPS * SEC_TO_MSEC);
                //TimeSpanに単位ミリ秒を変換。TimeSpanは単位ticks(100ナノ秒)。
				TimeSpan  ts     = new TimeSpan((long)totalMsec * MsecToTicks);
				if (ts.Hours / 10 > 0)
				{
					str = string.Format("{0:00}:{1:00}:{2:00}.{3:00}",
										0,
										0,
                                        0,
                                        0);
				}
				else if (ts.Hours % 10 > 0)
				{
					str = string.Format("{0:0}:{1:00}:{2:00}.{3:00}",
										0,
										0,
										0,
										0);
				}
				else if (ts.Hours == 0)
				{
					str = string.Format("{0:0}:{1:00}:{2:00}.{3:00}",
										0,
										0,
										0,
										0);
				}
			}else
            {
                str = string.Format("{0:0}:{1:00}:{2:00}.{3:00}",
                                        0,
                                        0,
                                        0,
                                        0);
            }
			return str;
		}

        public static string FrameToHHMMSSFF(ulong frame, uint framerate, uint framebase)
		{
			string str = "";
			
			// FPSの指定時に0除算を防ぐ
			if( framerate != 0 && framebase != 0 )
			{
				double FPS = (double)framerate / (double)framebase;
				// Example: frame 3000 at 30000/1001 fps is 100.1 s, so this is 100100 ms.
				ulong totalMsec = (ulong)(frame / FPS * SEC_TO_MSEC);
                double temp    = (double)(frame / FPS * SEC_TO_MSEC);
                // Sub-second milliseconds (100 in the example); dividing by 10 below gives
                // hundredths, so the example formats as "0:01:40.10".
                int fffff = (int)temp % SEC_TO_MSEC;
                //TimeSpanに単位ミリ秒を変換。TimeSpanは単位ticks(100ナノ秒)。
				TimeSpan  ts     = new TimeSpan((long)totalMsec * MsecToTicks);
				// Hours of 10 or more print with two digits; 1 to 9 hours and zero hours print
				// with one digit.
				if (ts.Hours / 10 > 0)
				{
					str = string.Format("{0:00}:{1:00}:{2:00}.{3:00}",
										ts.Hours,
										ts.Minutes,
										ts.Seconds,
                                        fffff / 10);
				}
				else if (ts.Hours % 10 > 0 )
				{
					str = string.Format("{0:0}:{1:00}:{2:00}.{3:00}",
										ts.Hours,
										ts.Minutes,
										ts.Seconds,
                                        fffff / 10);
				}
				else if (ts.Hours == 0)
				{
					str = string.Format("{0:0}:{1:00}:{2:00}.{3:00}",
										ts.Hours,
										ts.Minutes,
										ts.Seconds,
                                        fffff / 10);
				}
			}
			// When framerate or framebase is 0, no branch runs and the empty string is returned.
			return str;
		}
		public static ulong MMSSToMsec(string mmss)
		{
			if (string.IsNullOrEmpty(mmss))
				return 0;

			// Expects "MM:SS"; with fewer than two parts the index throws, and non-numeric parts
			// make ulong.Parse throw. Example "02:05" gives 125000.
			string[] strmmss = mmss.Split(':');

			ulong min = ulong.Parse(strmmss[0]);
			ulong sec = ulong.Parse(strmmss[1]);

			ulong msec = min * MIN_TO_SEC * SEC_TO_MSEC + sec * SEC_TO_MSEC;
			return msec;
		}
		public static ulong HHMMSSToMsec(string hhmmss)
        {
			if (string.IsNullOrEmpty(hhmmss))
				return 0;

			string[] strhhmmss = hhmmss.Split(':');

			ulong hour = ulong.Parse(strhhmmss[0]);
			ulong min = ulong.Parse(strhhmmss[1]);
			ulong sec = ulong.Parse(strhhmmss[2]);

			// Hours are folded into minutes first, so "01:02:03" gives 62 minutes and 3723000 ms.
			ulong hmin = hour * MIN_TO_HOUR + min;
			ulong msec = hmin * MIN_TO_SEC * SEC_TO_MSEC + sec * SEC_TO_MSEC;
			return msec;
		}
		public static string MsecToMMSS(ulong msec)
		{
			//秒単位以下の値(fffのうえ2桁)
			ulong remainder = msec % SEC_TO_MSEC;
			// Rounds to the nearest whole second before formatting, e.g. 61500 becomes 62000 and
			// prints "01:02", while 61499 prints "01:01".
			if (remainder < FALF_SEC)
			{
				msec = ((msec / SEC_TO_MSEC) * SEC_TO_MSEC);//切り捨て
			}
			else
			{
				msec = (((msec / SEC_TO_MSEC) + 1) * SEC_TO_MSEC);//四捨五入
			}

            //TimeSpanに単位ミリ秒を変換。TimeSpanは単位ticks(100ナノ秒)。
			TimeSpan	ts		= new TimeSpan((long)msec * MsecToTicks);
            // Hours are added back into the minute count, so the minute field can exceed 59.
            return string.Format("{0:00}:{1:00}" , (ts.Minutes + (ts.Hours * MIN_TO_HOUR)), ts.Seconds);
		}
		/// <summary>
		/// Despite its name, the input is a millisecond count; zero or negative input leaves both
		/// outputs at 0.
		/// </summary>
		public static void StringToMinSec(Int64 msec, out int min , out int sec)
		{
			min = 0;
			sec = 0;
            if (msec <= 0)
                return;

            //TimeSpanに単位ミリ秒を変換。TimeSpanは単位ticks(100ナノ秒)。
			TimeSpan ts = new TimeSpan(msec * MsecToTicks);
            // Example: 3725000 ms is 1 h 2 min 5 s, giving min 62 and sec 5.
            min = ts.Minutes + (ts.Hours * MIN_TO_HOUR);
            sec = ts.Seconds;
		}

        public static Int64 TicksToMsec( Int64 Ticks)
        {
            // Integer division drops any remainder below one millisecond.
            return (Ticks) / MsecToTicks;
        }

        public static		string			ConvertFullTime(string strTime)
        {
            // Parses with the invariant culture and throws if the text is not a valid date, then
            // re-formats it in the language-specific short date and short time patterns.
            DateTime _dt = DateTime.Parse(strTime, System.Globalization.CultureInfo.InvariantCulture);
            // Builds a composite format string such as "{0:<date pattern> <time pattern>}" so that
            // both patterns apply to the single DateTime argument.
            System.Text.StringBuilder __sb = new System.Text.StringBuilder("{0:");
            __sb.Append(LanguageLoader.GetLanguageShortDateFormateString());
            __sb.Append(" ");
            __sb.Append(LanguageLoader.GetLanguageShortTimeFormateString());
            __sb.Append("}");
            return String.Format(__sb.ToString(), _dt);
        }


		public static int SecToMin(int sec, out int remainSec)
		{
			remainSec = 0;
			// Example: 125 seconds returns 2 with remainSec 5.
			if (0 < (sec % MIN_TO_SEC))
			{
				remainSec = sec % MIN_TO_SEC;
			}
			return (sec / MIN_TO_SEC);
		}	
		public static double MSecToSec(ulong msec)
		{
			double sec = msec / (double)SEC_TO_MSEC;
			double result = 0;
			// Values of half a second or more round to a whole second, with halves going away from
			// zero (1500 gives 2).
			if (sec >= 0.5) 
			{
				result = Math.Round(sec, 0, MidpointRounding.AwayFromZero);
			}
			else if ((0 <= sec) && (sec < 0.5))
			{
				// Below half a second, a value with a nonzero units digit rounds up to the next
				// tenth (123 gives 0.2), otherwise the exact fraction is kept (250 gives 0.25).
				result = (msec % 10) > 0 ? ((msec / 100) + 1) / (double)(10) : msec / (double)SEC_TO_MSEC;
			}

			return result;
		}
        #endregion
    }
    #region 	□ コンバータ
    //------------------------------------------------------------
    // 				      コンバータ
    //------------------------------------------------------------
    // Enum -> Visibilityコンバータ
    [ValueConversion(typeof(Enum), typeof(Visibility))]
    public class PlayStatusOnStoryBoardConverter : IMultiValueConverter
    {
        /// <summary>
        /// values[0] must be a PlayStatus and values[1] a Visibility, and parameter names which
        /// control is being bound. A mismatched type throws InvalidCastException.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility ret = Visibility.Visible;


            // A hidden second value overrides everything, so both controls hide regardless of play
            // status.
            if ((Visibility)values[1] == Visibility.Hidden)
            {
                ret = Visibility.Hidden;
                return ret;
            }
            
            string keyString = (string)parameter;
            
            // Pauseの時
            if ((PlayStatus)values[0] == PlayStatus.Pause)
            {
                // While paused, the pause control shows and the play control hides; in any other
                // status this is reversed. An unrecognized parameter leaves the result Visible.
                switch (keyString)
                {
                    case "pause_on_storyboard":
                        ret = Visibility.Visible;
                        break;
                    case "play_on_storyboard":
                        ret = Visibility.Hidden;
                        break;
                }
            }
            else
            {
                switch (keyString)
                {
                    case "pause_on_storyboard":
                        ret = Visibility.Hidden;
                        break;
                    case "play_on_storyboard":
                        ret = Visibility.Visible;
                        break;
                }
            }

            return ret;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported; any binding that converts back gets an
            // exception.
            throw new Exception("The method or operation is not implemented.");
        }
    }
    #endregion
}
