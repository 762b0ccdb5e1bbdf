/*
 * Defines the channel model: a named, typed base property, a channel that owns its list of music,
 * and the bit and mask holders used to match music to channels. A ChannelData keeps its music
 * twice, in a MusicDataCollection and in a dictionary keyed by file name that rejects repeats.
 * Each add or remove recomputes HasMusic and MusicCount from the collection's count. The channel
 * registers itself as its collection's change listener, so AddItem and ClearData on that
 * collection set MusicsLoaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace Qualeno.DataSource.MusicData
{
    /// <summary>
    /// Dispose does no work here; it exists so derived classes can override Dispose(bool).
    /// </summary>
    class MusicProperty : IMusicProperty, IDisposable
    {
        CategoryType m_Type;
        string m_Name;

        public MusicProperty()
        { }

        public virtual CategoryType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
            else
            {
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    };

    /// <summary>
    /// Channel bits live in the 64-bit ChannelBit value, whose upper half ChannelDataCollection
    /// matches against a track's mccBit.
    /// </summary>
    class ChannelData : MusicProperty, IChannelData, ICollectionChangeEvent
    {
        uint m_ChannelId = 0;
        ulong m_ChannelBit = 0;
        string m_ChannelName = null;
        string m_Description = null;
        bool m_MusicsLoaded = false;
        IMusicDataCollection m_pMusics = null;
        /// <summary>
        /// Maps Filename to the stored instance and is the only check against adding the same file
        /// twice.
        /// </summary>
        readonly Dictionary<string, IMusicData> m_MusicDic = new Dictionary<string, IMusicData>();
        bool m_HasMusic = false;
        uint m_MusicCount = 0;

        /// <summary>
        /// If creating or registering the collection throws, the base is disposed before the
        /// exception leaves the constructor.
        /// </summary>
        public ChannelData()
        {
            bool fCreated = false;
            try
            {
                m_pMusics = new MusicDataCollection();
                (m_pMusics as MusicDataCollection).RegistEvent(this);
                fCreated = true;
            }
            finally
            {
                if (!fCreated)
                {
                    base.Dispose(true);
                }
            }
        }

        public virtual uint ChannelId
        {
            get { return m_ChannelId; }
            set { m_ChannelId = value; }
        }

        public virtual ulong ChannelBit
        {
            get { return m_ChannelBit; }
            set { m_ChannelBit = value; }
        }

        public virtual string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public virtual IMusicDataCollection Musics
        {
            get { return m_pMusics; }
        }

        public virtual bool HasMusic
        {
            get { return m_HasMusic; }
            set { m_HasMusic = value; }
        }

        public virtual uint MusicCount
        {
            get { return m_MusicCount; }
            set { m_MusicCount = value; }
        }

        public virtual bool MusicsLoaded
        {
            get { return m_MusicsLoaded; }
            set { m_MusicsLoaded = value; }
        }

        /// <summary>
        /// Called by the owned collection's ClearData and AddItem; AddMusicData and RemoveMusicData
        /// use Add and Remove directly and leave this flag alone.
        /// </summary>
        public virtual void OnClear()
        {
            m_MusicsLoaded = false;
        }

        public virtual void OnAdd()
        {
            m_MusicsLoaded = true;
        }

        /// <summary>
        /// A second item with a Filename already present is ignored, even if it is a different
        /// object. A null Filename makes the dictionary throw ArgumentNullException.
        /// </summary>
        public void AddMusicData(IMusicData item)
        {
            if (m_MusicDic.ContainsKey(item.Filename))
            {
                return;
            }
            m_MusicDic.Add(item.Filename, item);
            m_pMusics.Add(item);
            if (m_pMusics.Count != 0)
            {
                m_HasMusic = true;
            }
            m_MusicCount = (uint)m_pMusics.Count;
        }
        /// <summary>
        /// Removes the instance stored under the file name, which may be a different object from
        /// the argument when both share a Filename.
        /// </summary>
        public void RemoveMusicData(IMusicData item)
        {
            IMusicData data = null;

            if (!m_MusicDic.ContainsKey(item.Filename))
            {
                return;
            }
            data = m_MusicDic[item.Filename];
            m_MusicDic.Remove(item.Filename);
            m_pMusics.Remove(data);
            if (m_pMusics.Count <= 0)
            {
                m_HasMusic = false;
            }
            m_MusicCount = (uint)m_pMusics.Count;
        }

        /// <summary>楽曲の削除(ファイル名の変わった楽曲もインスタンスで削除する)</summary>
        public void RemoveMusicDataEx(MusicData item)
        {
            // Enumerates a copy because removing from a Dictionary while enumerating it throws
            // InvalidOperationException; every key mapped to the instance is removed.
            foreach (KeyValuePair<string, IMusicData> pair in new List<KeyValuePair<string, IMusicData>>(m_MusicDic))
            {
                if (pair.Value == item)
                {
                    m_MusicDic.Remove(pair.Key);
                }
            }
            // Removal from the collection is by instance, so it works even when no dictionary key
            // matched.
            m_pMusics.Remove(item);
            m_HasMusic = (m_pMusics.Count > 0);
            m_MusicCount = (uint)m_pMusics.Count;
        }

        /// <summary>
        /// Disposes the music collection first; the finally makes sure the base is disposed even if
        /// that throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeCore();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    DisposeCore();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        void DisposeCore()
        {
            IDisposable data = (m_pMusics as IDisposable);
            if (data != null)
                data.Dispose();
        }
    };

    /// <summary>
    /// Holds two 64-bit bit sets; both default to zero with the parameterless constructor, and
    /// Dispose does no work.
    /// </summary>
    class ChannelBit : IDisposable
    {
        private ulong m_mccBit;
        private ulong m_appBit;

        public ChannelBit(ulong mccBit, ulong appBit)
        {
            m_mccBit = mccBit;
            m_appBit = appBit;
        }

        public ChannelBit()
        { }

        public ulong mccBit
        {
            get { return m_mccBit; }
            set { m_mccBit = value; }
        }
        public ulong appBit
        {
            get { return m_appBit; }
            set { m_appBit = value; }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
            else
            {
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    };

    /// <summary>
    /// Holds two 32-bit masks, zero by default; Dispose does no work.
    /// </summary>
    class ChannelMask : IDisposable
    {
        uint m_mccMask;
        uint m_appMask;

        public ChannelMask(uint mccMask, uint appMask)
        {
            m_mccMask = mccMask;
            m_appMask = appMask;
        }

        public ChannelMask()
        {
        }

        public uint mccMask
        {
            get { return m_mccMask; }
            set { m_mccMask = value; }
        }
        public uint appMask
        {
            get { return m_appMask; }
            set { m_appMask = value; }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
            else
            {
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    };
}
