using System;


namespace PbCore
{
    /// <summary>
    /// IWindowConfigureObject
    /// </summary>
    public interface IWindowConfigureObject
    {
        /// <summary>
        /// Width
        /// </summary>
        Double Width
        {
            // Width, Height, Top and Left are Double, matching the size and position properties of
            // a WPF Window.
            get;
            set;
        }

        /// <summary>
        /// Height
        /// </summary>
        Double Height
        {
            get;
            set;
        }

        /// <summary>
        /// Top
        /// </summary>
        Double Top
        {
            get;
            set;
        }

        /// <summary>
        /// Left
        /// </summary>
        Double Left
        {
            get;
            set;
        }

        /// <summary>
        /// WindowMaximize
        /// </summary>
        String WindowMaximize
        {
            // WindowMaximize is a String, not a Boolean, so callers parse it. This interface does
            // not fix the values it may hold.
            get;
            set;
        }
    }
}
