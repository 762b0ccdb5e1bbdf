/*
 * Wraps one music library channel's data as an item of the channel list. Type and name are read
 * from the wrapped data on each get, so they follow any change to it. The image is held here
 * instead, and setting it raises PropertyChanged so a bound list can redraw it. GetData returns
 * the same data object given to the constructor.
 */
using System.ComponentModel;
using System.Windows.Media;
using Qualeno.DataSource.MusicData;

namespace PbCore
{
    /// <summary>
    /// A music channel of the music library in the channel list
    /// </summary>
    public class ChannelAdvance : IChannelAdvance, IHasChannelData
    {
        #region Fields

        private IChannelData m_Data;
        private ImageSource m_ImageSource = null;

        #endregion

        #region Constructor

        public ChannelAdvance(IChannelData data)
        {
            m_Data = data;
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IChannelAdvance Members

        /// <summary>
        /// The channel's bit
        /// </summary>
        public ChannalEnum Type
        {
            // The channel bit is cast straight to the enum, so a bit with no matching member still
            // gives a ChannalEnum value and does not throw.
            get { return (ChannalEnum)m_Data.ChannelBit; }
        }

        public string Name
        {
            get { return m_Data.Name; }
        }

        public ImageSource ImageSource
        {
            get { return m_ImageSource; }
            set
            {
                // The event is raised on every set, even when the same image is set again.
                m_ImageSource = value;
                // The handler is copied to a local first, so a handler removed between the null
                // check and the call cannot cause a null reference.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("ImageSource"));
                }
            }
        }

        #endregion

        #region IHasChannelData Members

        public IChannelData GetData()
        {
            return m_Data;
        }

        #endregion
    }
}
