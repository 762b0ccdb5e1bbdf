using Qualeno.DataSource.TemplateData;

namespace PbCore
{
    /// <summary>
    /// The movie aspect as the settings store it ("16:9", "4:3", "1:1") and as the project holds it (AspectType)
    /// </summary>
    public static class MovieAspectConverter
    {
        #region Constants

        public const string ASPECT_16X9 = "16:9";
        public const string ASPECT_4X3 = "4:3";
        public const string ASPECT_1X1 = "1:1";

        #endregion

        #region Methods

        /// <summary>
        /// The stored setting as one of the aspect texts; 16:9 when it is none of them
        /// </summary>
        public static string ConvertFromString(string value)
        {
            // Null becomes empty and surrounding spaces are trimmed. So " 4:3 " gives "4:3", and
            // null or "21:9" gives "16:9".
            string aspect = null == value ? string.Empty : value.Trim();
            if (ASPECT_4X3 == aspect || ASPECT_1X1 == aspect)
            {
                return aspect;
            }
            return ASPECT_16X9;
        }

        /// <summary>
        /// The aspect of the text; 16:9 for any other text
        /// </summary>
        public static AspectType ConvertAspectType(string value)
        {
            // Goes through ConvertFromString, so null and unknown texts land on the default
            // branch.
            switch (ConvertFromString(value))
            {
                case ASPECT_4X3:
                    return AspectType.Aspect4x3;
                case ASPECT_1X1:
                    return AspectType.Aspect1x1;
                default:
                    return AspectType.AspectHD;
            }
        }

        /// <summary>
        /// The text of the aspect (a 3D movie is 16:9)
        /// </summary>
        public static string AspectTypeConvertString(AspectType aspect)
        {
            switch (aspect)
            {
                case AspectType.Aspect4x3:
                    return ASPECT_4X3;
                case AspectType.Aspect1x1:
                    return ASPECT_1X1;
                // Every AspectType but Aspect4x3 and Aspect1x1 gives "16:9". Only those two and
                // AspectHD come back unchanged through ConvertAspectType.
                default:
                    return ASPECT_16X9;
            }
        }

        #endregion
    }
}
