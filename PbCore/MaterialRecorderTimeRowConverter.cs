/*
 * Binding converter for one-way display of a material's recording time, passing the string through
 * TimeStringConverter.ConvertFullTime. The converter parameter and the culture are ignored.
 */
using System;
using System.Windows.Data;
using PbResource;

namespace PbCore
{
    /// <summary>
    /// 素材撮影時間の書式を変換するクラス
    /// </summary>
    public class MaterialRecorderTimeRowConverter : IValueConverter
    {
        #region IValueConverter メンバ

        /// <summary>
        /// 素材撮影時間をxx年xx月xx日xx:xx:xxの書式に変換する
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter">なし</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hard cast: a bound value that is not a string throws InvalidCastException, while
            // null passes through the cast as null.
            string strRecorderTime = (string)value;

            // 撮影時刻を日本語の書式に変換する
            strRecorderTime = TimeStringConverter.ConvertFullTime(strRecorderTime);

            return strRecorderTime;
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
