using System.Windows;
using System.Windows.Controls;

namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// The seek bar of the timeline player: a slider over the frames of the movie
    /// </summary>
    public class TimelinePlaySeekBar : Slider
    {
        #region Constants
        /// <summary>
        /// NaN is Auto in WPF, so in the window the layout decides the height. In full screen it is
        /// fixed at 30.
        /// </summary>
        private const double NORMAL_HEIGHT = double.NaN;
        private const double FULLSCREEN_HEIGHT = 30;
        #endregion

        #region Constructor
        public TimelinePlaySeekBar()
        {
            Minimum = 0;
            // A click moves the thumb straight to that point instead of paging.
            IsMoveToPointEnabled = true;
            VerticalAlignment = VerticalAlignment.Center;
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Sizes the bar for the window or for the control bar of the full screen
        /// </summary>
        public void ChangeSeekBarStyle(SeekBarStyle style)
        {
            Height = (SeekBarStyle.FullScreen == style) ? FULLSCREEN_HEIGHT : NORMAL_HEIGHT;
        }
        #endregion
    }
}
