/*
 * Supplies bindings for material thumbnails. Two converters turn a width-to-height ratio into a
 * fixed thumbnail height or board-side width, one turns a pixel height into the visibility of an
 * HD mark, and a template selector picks the DataTemplate for still pictures, normal animations or
 * other animations from templates held on MaterialArea.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

using PbCore;

namespace Briradex.QualeNo.Area.Material
{
    #region VideoHeightConverter

    /// <summary>
    /// データバインディング：アニメーションのサムネイルHEIGHT
    /// </summary>
    public class VideoHeightConverter : IValueConverter
    {
        /// <summary>
        /// Threshold just above 4/3 (1.33333…), so a ratio of exactly 4:3 still counts as the
        /// narrow case despite floating-point rounding.
        /// </summary>
        private const double Aspact_4_3 = 1.333334;
        #region IValueConverter メンバ

        /// <summary>
        /// データバインディング：アニメーションのサムネイルWIDTH
        /// </summary>
        /// <param name="value">元値</param>
        /// <param name="targetType">型</param>
        /// <param name="parameter">パラメータ</param>
        /// <param name="culture">言語</param>
        /// <returns>変換値</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double rType = 0;
            // value must be a boxed double; anything else, including
            // DependencyProperty.UnsetValue, makes this cast throw.
            double fWidthHeightRatio = (double)value;
            // 4:3 or narrower gets 62 and wider gets 48; for example 16/9 ≈ 1.778 returns 48,
            // while 4/3 returns 62.
            if (fWidthHeightRatio <= Aspact_4_3)
            {
                rType = 62;
            }
            else
            {
                rType = 48;
            }
            return rType;

        }

        /// <summary>
        /// データバインディング解除
        /// </summary>
        /// <param name="value">元値</param>
        /// <param name="targetType">型</param>
        /// <param name="parameter">パラメータ</param>
        /// <param name="culture">言語</param>
        /// <returns>変換値</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: binding back from target to source throws NotSupportedException.
            throw new NotSupportedException();
        }
        #endregion
    }
    #endregion

    #region OpenVideoWidthConverter
    /// <summary>
    /// データバインディング：アニメーションのサムネイルボード側WIDTH
    /// </summary>
    public class OpenVideoWidthConverter : IValueConverter
    {
        private const double Aspact_4_3 = 1.333334;
        #region IValueConverter メンバ

        /// <summary>
        /// アニメーションのサムネイルボード側WIDTH
        /// </summary>
        /// <param name="value">元値</param>
        /// <param name="targetType">型</param>
        /// <param name="parameter">パラメータ</param>
        /// <param name="culture">言語</param>
        /// <returns>変換値</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double rType = 0;
            double fWidthHeightRatio = (double)value;
            // Same threshold, opposite trend: 4:3 or narrower gives 83, and a wider ratio such as
            // 16:9 gives 86.
            if (fWidthHeightRatio <= Aspact_4_3)
            {
                rType = 83;
            }
            else
            {
                rType = 86;
            }
            return rType;

        }

        /// <summary>
        /// データバインディング解除
        /// </summary>
        /// <param name="value">元値</param>
        /// <param name="targetType">型</param>
        /// <param name="parameter">パラメータ</param>
        /// <param name="culture">言語</param>
        /// <returns>変換値</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
    #endregion

    #region MaterialTemplateSelector

    /// <summary>
    /// テンプレートに区別する方法：静止画・アニメーション
    /// </summary>
    public class MaterialTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// テンプレートを選択する
        /// </summary>
        /// <param name="item">バインディングに渡された対象</param>
        /// <param name="container">バインディングターゲット</param>
        /// <returns>セレクトされたテンプレート</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate template = null;

            // Still pictures are tested first, so an item that implements both interfaces gets the
            // still template.
            if (item is IStillPicture)
            {
                template = MaterialArea.StillPictureTemplate;
            }
            else if (item is IAnimation)
            {
                // フォルダアニメーション
                if (AnimationStyleEnum.AnimationNormal == ((IAnimation)item).StyleEnum)
                {
                    // AnimationNormal selects AnimationTemplate; every other animation style
                    // selects AnimationExtendTemplate.
                    template = MaterialArea.AnimationTemplate;
                }
                else // アニメーション
                {
                    template = MaterialArea.AnimationExtendTemplate;
                }
            }

            // Items of neither type, or a MaterialArea template that is null, fall back to the
            // base selector.
            if (template == null)
            {
                return base.SelectTemplate(item, container);
            }

            return template;
        }
    }
    #endregion

    #region HeightToHDVisibility

    /// <summary>
    /// データバインディング：HDFlagのVisibility
    /// </summary>
    public class HeightToHDVisibility : IValueConverter
    {
        #region IValueConverter メンバ

        /// <summary>
        /// データバインディング：HDFlagのVisibility
        /// </summary>
        /// <param name="value">元値</param>
        /// <param name="targetType">型</param>
        /// <param name="parameter">パラメータ</param>
        /// <param name="culture">言語</param>
        /// <returns>変換値</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility returnValue = Visibility.Hidden;
            // An unset source value yields Hidden, which keeps the mark's space; any other value
            // must be a boxed double.
            if (DependencyProperty.UnsetValue != value)
            {
                double fHeight = (double)value;
                // At 700 or more the HD mark shows. For example, 720 gives Visible and 480 gives
                // Collapsed, so lower heights take no layout space.
                if (fHeight >= 700)
                {
                    returnValue = Visibility.Visible;
                }
                else
                {
                    returnValue = Visibility.Collapsed;
                }
            }

            return returnValue;

        }

        /// <summary>
        /// データバインディング：解除
        /// </summary>
        /// <param name="value">元値</param>
        /// <param name="targetType">型</param>
        /// <param name="parameter">パラメータ</param>
        /// <param name="culture">言語</param>
        /// <returns>変換値</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
    #endregion
}
