using System.Globalization;

namespace PbResource
{
    /// <summary>
    /// The language of the program's texts and its date and time formats.
    /// </summary>
    public static class LanguageLoader
    {
        #region Methods
        /// <summary>
        /// The language of the string table (a culture name such as "en-US").
        /// </summary>
        public static string GetLanguageName()
        {
            return StringLoader.GlobalStringLoader.Language;
        }

        /// <summary>
        /// The language's short date format (a .NET custom date format).
        /// </summary>
        public static string GetLanguageShortDateFormateString()
        {
            return GetCulture().DateTimeFormat.ShortDatePattern;
        }

        /// <summary>
        /// The language's short time format (a .NET custom time format).
        /// </summary>
        public static string GetLanguageShortTimeFormateString()
        {
            return GetCulture().DateTimeFormat.ShortTimePattern;
        }

        private static CultureInfo GetCulture()
        {
            return CultureInfo.GetCultureInfo(GetLanguageName());
        }
        #endregion
    }
}
