/*
 * Converts the opening-movie setting between its stored form, "1" or "0", and a bool. Parsing
 * treats only "0" as false, so null, empty or any other text reads as true, and writing gives "1"
 * for true and "0" for false.
 */
namespace PbCore
{
    public class EnvironmentValueConverter
    {
        private const string OPENINGMOVIE_TRUE_VALUE = "1";        
        private const string OPENINGMOVIE_FALSE_VALUE = "0";

        public static bool OpeningMovieConvertFromString(string value)
        {
            bool ret = true;
            if( OPENINGMOVIE_FALSE_VALUE == value && !string.IsNullOrEmpty(value) )
            {
                ret = false;
            }

            return ret;
        }

        public static string ConvertToOpeningMovie( bool isOpened )
        {
            string ret = OPENINGMOVIE_TRUE_VALUE;
            if( !isOpened )
            {
                ret = OPENINGMOVIE_FALSE_VALUE;
            }
            return ret;
        }
    }
}
