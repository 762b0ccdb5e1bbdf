/*
 * Computes the preview height that fits a box of the given width and height while keeping the
 * timeline's aspect ratio.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Qualeno.DataSource;

namespace PbCore
{
    [ValueConversion(typeof(double[]), typeof(double))]
    public class PreviewHeightConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] is the width and values[1] the height. If either is not a double, the
            // result is 0.
            if (values[0] is double && values[1] is double)
            {
                double width = (double)values[0];

                double height = (double)values[1];
                double rt;
                if (System.Math.Abs(height) > 0)
                {
                    AspectEntry se = PbProjectMgr.TimelineAspect;
                    rt = se.Width / PbProjectMgr.TimelineAspect.Height;
                    // A box narrower than the timeline ratio is limited by its width. With 16:9,
                    // width 320 and height 240 give 1.33 < 1.78, so the result is 320 × 9 / 16 =
                    // 180. Width 640 and height 240 return 240.
                    if (width / height < rt)
                    {
                        return width * PbProjectMgr.TimelineAspect.Height / PbProjectMgr.TimelineAspect.Width;
                    }
                    else if (width / height > rt)
                    {

                        return height;
                    }
                    else
                    {
                        return height;
                    }
                }
                else
                {
                    // A zero height skips the ratio test and is returned as is.
                    return height;
                }
            }
            else
            {
                return 0;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
