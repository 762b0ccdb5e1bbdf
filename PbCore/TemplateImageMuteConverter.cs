/*
 * Converts the template image mute flag between a bool and its stored text, "1" for muted and "0"
 * for not muted.
 */
namespace PbCore
{
    /// <summary>
    /// 画像ミュートコンバータ
    /// </summary>
    public static class TemplateImageMuteConverter
    {
        /// <summary>
        /// 画像ミュートである文字列
        /// </summary>
        public const string IS_MUTE_STRING = @"1";

        /// <summary>
        /// 画像ミュートでない文字列
        /// </summary>
        public const string NO_MUTE_STRING = @"0";

        /// <summary>
        /// 文字列 → 画像ミュート
        /// </summary>
        /// <param name="templateImageMute">画像ミュート文字列</param>
        /// <returns>true:画像ミュート false:画像ミュートでない</returns>
        public static bool ConvertFromString( string templateImageMute )
        {
            bool result = false;
            
            // Only the exact text "1" gives true. Null, empty, "0" and any other text, such as "
            // 1" or "true", give false.
            if ( IS_MUTE_STRING == templateImageMute &&
                 !string.IsNullOrEmpty( templateImageMute ) )
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// 画像ミュート → 文字列
        /// </summary>
        /// <param name="templateImageMute">画像ミュートかどうかを表すBool値</param>
        /// <returns>true:画像ミュート文字列 false:画像ミュートでない文字列</returns>
        public static string ConvertToString( bool templateImageMute )
        {
            // Every true maps to "1" and every false to "0", so
            // ConvertFromString(ConvertToString(x)) returns x.
            string result = IS_MUTE_STRING;

            if ( !templateImageMute )
            {
                result = NO_MUTE_STRING;
            }

            return result ;
        }
    }
}
