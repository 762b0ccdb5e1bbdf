/*
 * Converts the animation display interval between its text form, a count of seconds, and
 * milliseconds. Both directions use the same fixed set of five values: 1, 5, 10, 60 and 300
 * seconds. Any input outside that set, in either direction, falls back to 10 seconds.
 */
namespace PbCore
{
    /// <summary>
    /// アニメーション掲載時間文字列to数値or数値to文字列
    /// </summary>
    public class AnimationExtendIntervalConverter
    {
        /// <summary>
        /// アニメーション掲載時間の文字列を数値に変換する
        /// </summary>
        /// <param name="interval">掲載時間(文字列)</param>
        /// <returns>アニメーション掲載時間(ms) 数字変換に失敗した場合、デフォルトの10秒</returns>
        public static ulong ConvertStringToUlong( string interval )
        {
            ulong result = 0;

            // Maps seconds to milliseconds only by exact text match. The empty string, a null
            // interval and any unlisted text, such as "2" or " 10", all give 10000.
            switch( interval )
            {
                case @"":
                case @"10":
                    result = 10000;
                    break;
                case @"1":
                    result = 1000;
                    break;
                case @"5":
                    result = 5000;
                    break;
                case @"60":
                    result = 60000;
                    break;
                case @"300":
                    result = 300000;
                    break;
                default:
                    result = 10000;
                    break;
            }            

            return result;
        }

        /// <summary>
        /// アニメーション掲載時間の数値を文字列に変換する
        /// </summary>
        /// <param name="interval">掲載時間(ms)</param>
        /// <returns>掲載時間(文字列) 該当しない場合、デフォルトの10秒</returns>
        public static string ConvertUlongToString( ulong interval )
        {
            string result = string.Empty;

            // Reverses the table above. Any value other than the five listed, such as 2000, comes
            // back as "10", so converting an unknown value to text and back yields 10000.
            switch( interval )
            {
                case 1000:
                    result = @"1";
                    break;
                case 5000:
                    result = @"5";
                    break;
                case 10000:
                    result = @"10";
                    break;
                case 60000:
                    result = @"60";
                    break;
                case 300000:
                    result = @"300";
                    break;
                default:
                    result = @"10";
                    break;
            }

            return result;
        }
    }
}
