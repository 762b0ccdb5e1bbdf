using System;
using System.Windows;

namespace PbCore
{
    /// <summary>
    /// A window whose position PositonItemContainer limits: it asks (PositionChanging) when it is first placed and
    /// each time it moves, and is moved to the forced point when the limit says so. Its lifetime ends after the first
    /// placement (AfterSourceInitialized), when the window closes (AfterClosed) or never (Infinite).
    /// </summary>
    internal class PositionItem : IPositionItem
    {
        #region Fields

        private Window m_Window;
        private ItemLifetime m_Lifetime;

        #endregion

        #region Constructor

        /// <summary>
        /// Watches the window's position for the given lifetime.
        /// </summary>
        /// <param name="window">The window</param>
        /// <param name="lifeTime">How long the position is limited</param>
        public PositionItem(Window window, ItemLifetime lifeTime)
        {
            m_Window = window;
            m_Lifetime = lifeTime;

            // All three are removed together in EndLife.
            m_Window.SourceInitialized += new EventHandler(window_SourceInitialized);
            m_Window.LocationChanged += new EventHandler(window_LocationChanged);
            m_Window.Closed += new EventHandler(window_Closed);
        }

        #endregion

        #region IPositionItem

        public ItemLifetime Lifetime
        {
            get { return m_Lifetime; }
        }

        public event PositionChangingEventHandler PositionChanging;
        public event PositionChangedEventHandler PositionChanged;
        public event ItemLifeEndedEventHandler ItemLifeEnded;

        #endregion

        #region Event handlers

        private void window_SourceInitialized(object sender, EventArgs e)
        {
            CheckPosition();
            // The position is checked before the life ends, so the first placement is still
            // limited.
            if (ItemLifetime.AfterSourceInitialized == m_Lifetime)
            {
                EndLife();
            }
        }

        private void window_LocationChanged(object sender, EventArgs e)
        {
            CheckPosition();
            if (null != PositionChanged)
            {
                PositionChanged(this, EventArgs.Empty);
            }
        }

        private void window_Closed(object sender, EventArgs e)
        {
            // With Infinite, the handlers stay attached after the window closes.
            if (ItemLifetime.Infinite != m_Lifetime)
            {
                EndLife();
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Asks whether the window may stay where it is (top left in device-independent units, bottom right in
        /// screen pixels, as LimitPositon takes them) and moves it to the forced point when not.
        /// </summary>
        private void CheckPosition()
        {
            Rectangle rect;
            // Nothing is checked when there is no PositionChanging handler, when the window is
            // minimized or maximized, or when its rectangle can't be read.
            if (null == PositionChanging || WindowState.Normal != m_Window.WindowState
                || !APIs.GetWindowRect(WindowHandleGetter.GetWindowHandle(m_Window), out rect))
            {
                return;
            }

            PositionChangingEventArgs args = new PositionChangingEventArgs(
                new Point(m_Window.Left, m_Window.Top), new Point(rect.Right, rect.Bottom));
            PositionChanging(this, args);
            // Cancel means the position is refused, and the window goes to ForcePoint.
            if (args.Cancel)
            {
                // Setting Left and Top moves the window, which raises LocationChanged and runs
                // this check again.
                m_Window.Left = args.ForcePoint.X;
                m_Window.Top = args.ForcePoint.Y;
            }
        }

        private void EndLife()
        {
            // Removal with new delegates works because delegates with the same target and method
            // are equal.
            m_Window.SourceInitialized -= new EventHandler(window_SourceInitialized);
            m_Window.LocationChanged -= new EventHandler(window_LocationChanged);
            m_Window.Closed -= new EventHandler(window_Closed);

            if (null != ItemLifeEnded)
            {
                ItemLifeEnded(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
