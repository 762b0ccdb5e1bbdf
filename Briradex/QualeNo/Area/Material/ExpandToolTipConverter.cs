/*
 * Turns a bool expand state into localized tooltip text for a one-way WPF binding. The converter
 * parameter picks the mapping: "Default" gives one string pairing, and any other string swaps the
 * two strings.
 */
namespace Briradex.QualeNo.Area.Material
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using PbResource;

    public class ExpandToolTipConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Returns the localized tooltip text for the expand state.
        /// </summary>
        /// <returns>The localized tooltip text.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing needs a bool: a value of another type throws InvalidCastException and null
            // throws NullReferenceException.
            bool bExpanded = (bool)value;
            string strTargetType = parameter as string;

            // The default tooltip.
            string strToolTipMsg = string.Empty;

            // With "Default", collapsed shows D_TLINE_TRAY_TIP_7 and expanded shows
            // D_TLINE_TRAY_TIP_7_1. Any other parameter reverses this, so it must be a non-null
            // string.
            if (strTargetType.Equals("Default"))
            {
                if(false == bExpanded)
                {
                    strToolTipMsg = StringLoader.GlobalStringLoader.GetString("D_TLINE_TRAY_TIP_7");
                }
                else
                {
                    strToolTipMsg = StringLoader.GlobalStringLoader.GetString("D_TLINE_TRAY_TIP_7_1");
                }
            }
            else 
            {
                if (false == bExpanded)
                {
                    strToolTipMsg = StringLoader.GlobalStringLoader.GetString("D_TLINE_TRAY_TIP_7_1");
                }
                else
                {
                    strToolTipMsg = StringLoader.GlobalStringLoader.GetString("D_TLINE_TRAY_TIP_7");
                }
            }

            return strToolTipMsg;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding back from the tooltip is not supported.
            throw new NotSupportedException();
        }

        #endregion
    }
}
