using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;


namespace PbCore
{
    /// <summary>
    /// IChannelAdvance
    /// </summary>
    public interface IChannelAdvance : INotifyPropertyChanged
    {
        /// <summary>
        /// Type
        /// </summary>
        ChannalEnum Type
        {
            // Type is a ChannalEnum bit. MCC_All leaves out MCC_MerryChristmas, while APP_AND_MCC
            // sets all 64 bits.
            get;
        }

        /// <summary>
        /// Name
        /// </summary>
        String Name
        {
            get;
        }

        /// <summary>
        /// ImageSource
        /// </summary>
        ImageSource ImageSource
        {
            get;
            set;
        }
    }
}
