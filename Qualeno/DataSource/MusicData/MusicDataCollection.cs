/*
 * Holds a list of music items plus a processing state and a ManualResetEvent that threads can Wait
 * on. AddItem and ClearData change the list under a lock and then tell one registered listener.
 * Clone either returns this same instance or builds a new collection holding the same elements.
 */
using System;
using System.Threading;
using System.Reflection;

namespace Qualeno.DataSource.MusicData
{
    [DefaultMember("Item")]
    class MusicDataCollection : IMusicDataCollection, IDisposable
    {
        MusicDataState m_State = MusicDataState.BEFORE_PROCESSING;
        /// <summary>
        /// Starts signaled, so Wait does not block until UnSigned resets it.
        /// </summary>
        ManualResetEvent m_hEvent = new ManualResetEvent(true);
        object m_pCritical = new object();
        ICollectionChangeEvent m_pEvent;

        void DisposeCore()
        {
            if (m_hEvent != null)
                m_hEvent.Close();
        }

        /// <summary>
        /// A deep clone adds each element in index order to a fresh collection; the elements
        /// themselves are not cloned. It uses Add, not AddItem, so no listener is told, and the
        /// copy has no listener and starts in BEFORE_PROCESSING.
        /// </summary>
        public override IMusicDataCollection Clone(bool IsDept)
        {
            IMusicDataCollection Clone;
            if (IsDept)
            {
                MusicDataCollection Data = new MusicDataCollection();

                int Count = this.Count;
                for (int index = 0; index < Count; index++)
                {
                    Data.Add(this[index]);
                }
                Clone = Data;
            }
            else
            {
                Clone = this;
            }
            return Clone;
        }

        public void Wait()
        {
            m_hEvent.WaitOne();
        }

        public void Signed()
        {
            Monitor.Enter(m_pCritical);
            m_hEvent.Set();
            m_State = MusicDataState.AFTER_PROCESSING;
            Monitor.Exit(m_pCritical);
        }

        public void UnSigned()
        {
            Monitor.Enter(m_pCritical);
            m_hEvent.Reset();
            m_State = MusicDataState.PROCESSING;
            Monitor.Exit(m_pCritical);
        }

        /// <summary>
        /// The listener is told while the lock is still held, so its OnClear runs under the same
        /// lock.
        /// </summary>
        public void ClearData()
        {
            Monitor.Enter(m_pCritical);
            this.Clear();
            if (m_pEvent != null)
            {
                m_pEvent.OnClear();
            }
            Monitor.Exit(m_pCritical);
        }

        /// <summary>
        /// Callers that use the plain Add instead, as ChannelData.AddMusicData does, skip the OnAdd
        /// notice.
        /// </summary>
        public void AddItem(IMusicData item)
        {
            Monitor.Enter(m_pCritical);
            this.Add(item);
            if (m_pEvent != null)
            {
                m_pEvent.OnAdd();
            }
            Monitor.Exit(m_pCritical);
        }

        /// <summary>
        /// Only one listener is kept; a later call replaces the earlier one.
        /// </summary>
        public void RegistEvent(ICollectionChangeEvent Event)
        {
            m_pEvent = Event;
        }

        public MusicDataState State
        {
            get
            {
                Monitor.Enter(m_pCritical);
                Monitor.Exit(m_pCritical);
                return m_State;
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
