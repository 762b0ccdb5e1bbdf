using System;
using System.Collections.Generic;
using System.Threading;

namespace Qualeno.DataSource.MusicData
{
    public class ChannelDataCollection : IChannelDataCollection, IMusicContainer, IDisposable
    {
        IList<IChannelData> m_plist = new List<IChannelData>();
        readonly Dictionary<int, IChannelData> m_dataList = new Dictionary<int, IChannelData>();
        ChannelDataState m_State = ChannelDataState.BEFORE_PROCESSING;
        ManualResetEvent m_hEvent = new ManualResetEvent(true);
        object m_pCritical = new object();

        public ChannelDataCollection() : base(new List<IChannelData>())
        {
            m_plist = Items;
        }

        void DisposeCore()
        {
            foreach (var item in m_plist)
            {
                IDisposable d = item as IDisposable;
                if (d != null)
                    d.Dispose();
            }
            IDisposable disposable = m_plist as IDisposable;
            if (disposable != null)
                disposable.Dispose();

            if (m_hEvent != null)
                m_hEvent.Close();
        }

        public void AddItem(int index, IChannelData item)
        {
            m_dataList.Add(index, item);
            m_plist.Add(item);
        }

        public void AddItem(IChannelData item)
        {
            m_plist.Add(item);
        }

        public override IChannelData GetIChannelData(int index)
        {
            IChannelData data = null;
            data = null;
            m_dataList.TryGetValue(index, out data);
            return data;
        }

        public virtual void AddMusicData(IMusicData item)
        {
            foreach (var obj in m_plist)
            {
                ulong fch = (obj as ChannelData).ChannelBit;
                uint fch_l = (uint)(fch & (ulong)0xFFFFFFFF);
                uint fch_h = (uint)(((fch) & (ulong)0xFFFFFFFF00000000) >> 32);
                if (0 != fch_h)
                {
                    if (fch_h == (fch_h & ((item as MusicData).ChannelDataBit.appBit >> 32)))
                    {
                        (obj as ChannelData).AddMusicData(item);
                    }
                }
                else if (fch_l == (fch_l & (item as MusicData).ChannelDataBit.mccBit))
                {
                    (obj as ChannelData).AddMusicData(item);
                }
            }
        }

        public virtual void RemoveMusicData(IMusicData item)
        {
            foreach (var n in m_plist)
            {
                (n as ChannelData).RemoveMusicData(item);
            }
        }

        public void Wait()
        {
            m_hEvent.WaitOne();
        }

        public void Signed()
        {
            Monitor.Enter(m_pCritical);
            m_hEvent.Set();
            m_State = ChannelDataState.AFTER_PROCESSING;
            Monitor.Exit(m_pCritical);
        }

        public void UnSigned()
        {
            Monitor.Enter(m_pCritical);
            m_hEvent.Reset();
            m_State = ChannelDataState.PROCESSING;
            Monitor.Exit(m_pCritical);
        }

        public bool Exist(int index)
        {
            bool fRet;
            IChannelData data = null;
            data = null;
            m_dataList.TryGetValue(index, out data);
            if (data == null)
            {
                fRet = false;
            }
            else
            {
                fRet = true;
            }
            return fRet;
        }

        public ChannelDataState State
        {
            get
            {
                Monitor.Enter(m_pCritical);
                Monitor.Exit(m_pCritical);
                return m_State;
            }
        }

        public virtual IChannelData this[int index]
        {
            get
            {
                IChannelData data = null;
                data = null;
                m_dataList.TryGetValue(index, out data);
                return data;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeCore();
            }
            else
            {
                DisposeCore();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    };
}
