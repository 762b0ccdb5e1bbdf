/*
 * Binding converter that turns a VoiceType into its localized label from the global string loader,
 * for one-way display. The converter parameter and the culture are ignored.
 */
using System;
using System.Windows.Data;
using Qualeno.DataSource.TemplateData;
using PbResource;

namespace PbCore
{
    public class VoiceChoiceConverter : IValueConverter
    {
        #region IValueConverter メンバ

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing cast: a null value throws here.
            VoiceType voiceType = (VoiceType)value;

            // A VoiceType other than the three listed falls through and yields an empty string.
            string retVoice = string.Empty;
            switch (voiceType)
            {
                case VoiceType.Male:
                    retVoice = StringLoader.GlobalStringLoader.GetString("M_CRT_01_STR_35_2");
                    break;
                case VoiceType.Female:
                    retVoice = StringLoader.GlobalStringLoader.GetString("M_CRT_01_STR_35_3");
                    break;
                case VoiceType.Neutrality:
                    retVoice = StringLoader.GlobalStringLoader.GetString("M_CRT_01_STR_35_1");
                    break;
            }

            return retVoice;
        }

        /// <summary>
        /// Always throws, so this converter works only in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
