/*
 * Forwards music additions and removals to every registered container, in registration order.
 * Updates are accepted but not passed on.
 */
using System;
using System.Collections.Generic;
using StringUtilities;

namespace Qualeno.DataSource.MusicData
{
    class MusicMonitor : IMusicMonitor, IDisposable
    {
        readonly List<IMusicContainer> m_Observer = new List<IMusicContainer>();

        public MusicMonitor()
        {
        }

        public virtual void NotifyMusicAdd(IMusicData item)
        {
            AddNotify(item);
        }

        public virtual void NotifyMusicRemove(IMusicData item)
        {
            RemoveNotify(item);
        }

        /// <summary>
        /// Does nothing; containers are not told about updates.
        /// </summary>
        public virtual void NotifyMusicUpdate(IMusicData item)
        {
        }

        /// <summary>
        /// Duplicates are allowed, so a container registered twice is notified twice.
        /// </summary>
        public void Register(IMusicContainer pItem)
        {
            m_Observer.Add(pItem);
        }

        /// <summary>
        /// Removes only the first matching registration.
        /// </summary>
        public void UnRegister(IMusicContainer pItem)
        {
            m_Observer.Remove(pItem);
        }

        private void AddNotify(IMusicData item)
        {
            IMusicContainer pBe = null;

            // A container that registers or unregisters during this loop changes the list being
            // enumerated, and List then throws InvalidOperationException.
            foreach (var item2 in m_Observer)
            {
                pBe = item2;
                pBe.AddMusicData(item);
            }
        }

        private void RemoveNotify(IMusicData item)
        {
            IMusicContainer pBe = null;

            foreach (var item2 in m_Observer)
            {
                pBe = item2;
                pBe.RemoveMusicData(item);
            }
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
    }
}
