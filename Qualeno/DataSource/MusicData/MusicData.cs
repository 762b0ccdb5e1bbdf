/*
 * Holds one track's metadata: names, file, album, thumbnail, track number, duration, protection
 * flag, codec type and its channel bit and mask objects. Only MusicName and Filename raise
 * PropertyChanged when set. The ChannelBit it exposes is what ChannelDataCollection.AddMusicData
 * compares against each channel's bits to decide where the track is listed. Disposal releases the
 * channel collection and then the mask and bit objects.
 */
using System;
using System.ComponentModel;

namespace Qualeno.DataSource.MusicData
{
    class MusicData : IMusicData, IDisposable
    {
        /// <summary>
        /// Raised through Fire_PropertyChanged, which checks for subscribers before calling
        /// raise_PropertyChanged.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        string m_MusicName;
        string m_Artist;
        string m_Filename;
        string m_Album;
        string m_ThumbnailPath;

        IChannelDataCollection m_pChannels;

        /// <summary>
        /// Readonly reference: callers change the bits through its mccBit and appBit setters rather
        /// than by replacing the object.
        /// </summary>
        readonly ChannelBit m_ChannelBit = new ChannelBit();
        readonly ChannelMask m_ChannelMask = new ChannelMask();
        string m_strContentID;
        int m_TrackNum = 0;
        double m_Length = 0.0;
        bool m_Protected = false;
        AudioCodecType m_CodecAudioType = AudioCodecType.Codec_Audio_WMF;

        /// <summary>
        /// Disposes the channel collection only if the object implements IDisposable; a null
        /// reference is skipped by the as-cast.
        /// </summary>
        void DisposeCore()
        {
            IDisposable pchans = (m_pChannels as IDisposable);
            if (pchans != null)
                pchans.Dispose();
        }

        public string ContentID
        {
            get { return m_strContentID; }
            set { m_strContentID = value; }
        }

        /// <summary>
        /// Setting this raises PropertyChanged even when the new value equals the old one.
        /// </summary>
        public virtual string MusicName
        {
            get { return m_MusicName; }
            set
            {
                m_MusicName = value;
                Fire_PropertyChanged("MusicName");
            }
        }

        public virtual string Artist
        {
            get { return m_Artist; }
            set { m_Artist = value; }
        }

        public virtual string Filename
        {
            get { return m_Filename; }
            set
            {
                m_Filename = value;
                Fire_PropertyChanged("Filename");
            }
        }

        public virtual string Album
        {
            get { return m_Album; }
            set { m_Album = value; }
        }

        public ChannelBit ChannelDataBit
        {
            get { return m_ChannelBit; }
        }

        public ChannelMask ChannelDataMask
        {
            get { return m_ChannelMask; }
        }

        public virtual IChannelDataCollection Channels
        {
            get { return m_pChannels; }
        }

        public virtual int TrackNum
        {
            get { return m_TrackNum; }
            set { m_TrackNum = value; }
        }

        public virtual double Duration
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        public virtual bool Protected
        {
            get { return m_Protected; }
            set { m_Protected = value; }
        }

        public virtual AudioCodecType CodecAudioType
        {
            get { return m_CodecAudioType; }
            set { m_CodecAudioType = value; }
        }

        public virtual string ThumbnailPath
        {
            get { return m_ThumbnailPath; }
            set { m_ThumbnailPath = value; }
        }

        /// <summary>
        /// The nested finally blocks make sure the mask and then the bit object are disposed even
        /// if disposing the channels throws.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeCore();
                }
                finally
                {
                    try
                    {
                        m_ChannelMask.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_ChannelBit.Dispose();
                        }
                        finally
                        {
                        }
                    }
                }
            }
            else
            {
                // The finalization path releases only the channel collection; the mask and bit
                // objects are left alone.
                DisposeCore();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Invokes the handlers without a null check, so calling it directly with no subscribers
        /// throws NullReferenceException.
        /// </summary>
        public virtual void raise_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged(sender, e);
        }

        private void Fire_PropertyChanged(string propertyName)
        {
            PropertyChangedEventArgs ev = null;

            ev = new PropertyChangedEventArgs(propertyName);
            if (null != PropertyChanged)
            {
                this.raise_PropertyChanged(this, ev);
            }
        }
    };
}
