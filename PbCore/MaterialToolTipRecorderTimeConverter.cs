/*
 * Binding converter that reformats a material's recording time and inserts it into a localized
 * template. The resource ID of that template arrives as the converter parameter and is looked up
 * in the global string loader.
 */
using System;
using System.Windows.Data;
using PbResource;

namespace PbCore
{
    /// <summary>
    /// 素材撮影時間の書式を変換するクラス
    /// </summary>
    [ValueConversionAttribute(typeof(string), typeof(string))]
    public class MaterialToolTipRecorderTimeConverter : IValueConverter
    {
        #region IValueConverter メンバ

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter parameter must be a string resource ID; any other type throws
            // InvalidCastException.
            string strResourceID = (string)parameter;
            string strRecorderTime = (string)value;

            // 撮影時刻を日本語の書式に変換する
            strRecorderTime = TimeStringConverter.ConvertFullTime(strRecorderTime);

            // 書式文字列を取得する
            string format = StringLoader.GlobalStringLoader.GetString(strResourceID);
           
            // The loaded text is a composite format, and the converted time replaces its {0}
            // placeholder.
            return string.Format(format, strRecorderTime);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always throws, so this converter works only in one-way bindings.
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

    }
}
