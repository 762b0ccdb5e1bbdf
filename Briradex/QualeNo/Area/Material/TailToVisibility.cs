/*
 * A one-way WPF value converter that turns an AnimationStyleEnum value into a Visibility. Only
 * TailOnEffect gives Visible. Every other value gives Collapsed, and so does
 * DependencyProperty.UnsetValue, which a binding passes while it has no value. Converting back is
 * not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using PbCore;

namespace Briradex.QualeNo.Area.Material
{
    #region public class TailToVisibility : IValueConverter
    /// <summary>
    /// 表示非表示値変換処理クラス
    /// </summary>
    public class TailToVisibility : IValueConverter
    {
        #region IValueConverter メンバ（自動計算）

        /// <summary>
        /// 画像素材データの値を用いて表示・非表示状態の値を返す
        /// </summary>
        /// <param name="value">変換する画像素材データの値</param>
        /// <param name="targetType">不要</param>
        /// <param name="parameter">不要</param>
        /// <param name="culture">不要</param>
        /// <returns>変換して表示・非表示状態の値</returns>
        /// <remarks>自動計算時の表示判断のみ。
        /// 詳細は呼び出し元
        /// </remarks>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //とりあえず非表示
            Visibility returnValue = Visibility.Collapsed;

            // UnsetValue means the binding has no value yet, so the default Collapsed is returned
            // and no cast is tried.
            if (DependencyProperty.UnsetValue != value)
            {
                // This is a direct unboxing cast, so a boxed value of another type throws
                // InvalidCastException, and null throws NullReferenceException.
                AnimationStyleEnum tempValue = (AnimationStyleEnum)value;
                if (AnimationStyleEnum.TailOnEffect == tempValue)
                {
                    returnValue = Visibility.Visible;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// このメソッドは使われません
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter is only for one-way bindings, so any attempt to write back throws.
            throw new NotSupportedException();
        }

        #endregion
    }
    #endregion
}
