using System;
using System.Text;

using System.Windows.Data;

namespace PbCore
{
    /// <summary>
    /// 短縮モードフラグを文字列に変換
    /// </summary>
    [ValueConversion(typeof(int), typeof(string))]
    public class PlayRateTextConverter : IValueConverter
    {
        /// <summary>
        /// 昇格操作
        /// </summary>
        /// <param name="value">BindingSourceプロパティの値 </param>
        /// <param name="targetType">Bindingターゲットプロパティ</param>
        /// <param name="parameter">int値</param>
        /// <param name="culture">適用する言語と参照カルチャ</param>
        /// <returns>短縮モードフラグを文字列に変換した値 デフォルト短縮モードに移行していないため、空文字列</returns>
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // The value must be a boxed int; any other type makes the cast throw.
            int shortenedValue = (int)value;

            // Only values greater than 1 produce text, formatted with the original value as the
            // argument. 1, 0 and negatives give an empty string.
            if ( 1 < shortenedValue )
            {
                return string.Format( PbResource.StringLoader.GlobalStringLoader.GetString( @"D_PREV_STR_9" ), value ); ;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 降格操作 未実装
        /// </summary>
        /// <param name="value">扱わない</param>
        /// <param name="targetType">扱わない</param>
        /// <param name="parameter">扱わない</param>
        /// <param name="culture">扱わない</param>
        /// <returns>扱わない</returns>
        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // ConvertBack always throws, so the binding must stay one-way.
            throw new System.Exception( "The method or operation is not implemented." );
        }

    }
}
