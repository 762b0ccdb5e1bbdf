using System;

namespace Briradex.QualeNo.Area.TemplateView
{
    /// <summary>
    /// Carries the mute state and trackbar value. NewValue starts at 50, not 0, so a handler
    /// reading it before it is set sees 50.
    /// </summary>
    public class BottomAreaEventArgs : EventArgs
    {
        /// <summary>
        /// Record mute mode
        /// </summary>
        private bool m_IsMute;

        /// <summary>
        /// Starts false, so a handler should treat NewValue as meaningful only once this has been
        /// set to true.
        /// </summary>
        private bool m_IsValueChanged;

		/// <summary>
        /// Record mute level
        /// </summary>
        private double m_NewValue = 50.0f;

        public BottomAreaEventArgs()
            : base()
        {
        }

        /// <summary>
        /// IsMute getter/setter
        /// </summary>
        public bool IsMute
        {
            get
            {
                return this.m_IsMute;
            }
            set
            {
                this.m_IsMute = value;
            }
        }

        /// <summary>
        /// New value in mute level trackbar
        /// </summary>
        public double NewValue
        {
            get
            {
                return this.m_NewValue;
            }
            set
            {
                this.m_NewValue = value;
            }
        }

        /// <summary>
        /// Whether muteLevel trackbar value changed
        /// </summary>
        public bool IsValueChanged
        {
            get
            {
                return this.m_IsValueChanged;
            }
            set
            {
                this.m_IsValueChanged = value;
            }
        }

    }
}
