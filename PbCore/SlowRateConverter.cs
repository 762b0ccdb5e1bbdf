/*
 * A WPF one-way converter that shows a localized slow-rate label when an ITimelinePreviewRate has
 * a Rate above 2. Otherwise it returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using PbResource;

namespace PbCore
{
    #region Preview
    /// <summary>
    /// The declared source type is object, but Convert casts the value to ITimelinePreviewRate.
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class SlowRateConverter : IValueConverter
    {
        #region IValueConverter メンバ

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value of another type throws InvalidCastException; null passes the cast and yields
            // an empty string.
            ITimelinePreviewRate previewRate = (ITimelinePreviewRate)value;
            string tempString = string.Empty;
            if (previewRate != null)
            {
                // Strictly above 2: a rate of 4 fills the C_PREV_STR_2 resource with "4", while a
                // rate of 2 or less gives an empty string.
                if (previewRate.Rate > 2)
                {
                    tempString = StringLoader.GlobalStringLoader.GetString("C_PREV_STR_2");

                    return string.Format(tempString, previewRate.Rate.ToString());
                }
            }
            return string.Empty;
        }

    	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    	{
    		// Always throws, so bindings must not push values back through this converter.
    		throw new Exception("The method or operation is not implemented.");
		}

    	#endregion
    }
    #endregion
}
