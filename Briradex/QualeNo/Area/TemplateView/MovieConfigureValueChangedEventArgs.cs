using System;

namespace Briradex.QualeNo.Area.TemplateView
{
    /// <summary>
    /// A movie setting changed in MovieSetter2
    /// </summary>
    public class MovieConfigureValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// NewValue's runtime type depends on ValueOption (see MovieConfigureValueOption), so
        /// handlers cast by option, e.g. a long for TimeValue.
        /// </summary>
        private MovieConfigureValueOption m_ValueOption;
        private object m_NewValue;

        public MovieConfigureValueChangedEventArgs(MovieConfigureValueOption valueOption, object newValue)
            : base()
        {
            this.m_ValueOption = valueOption;
            this.m_NewValue = newValue;
        }

        /// <summary>
        /// The setting that changed
        /// </summary>
        public MovieConfigureValueOption ValueOption
        {
            get
            {
                return this.m_ValueOption;
            }
        }

        /// <summary>
        /// Its new value (type: see MovieConfigureValueOption)
        /// </summary>
        public object NewValue
        {
            get
            {
                // Boxed, so a uint for MixRateValue must be unboxed as uint, not as int.
                return this.m_NewValue;
            }
        }
    }
}
