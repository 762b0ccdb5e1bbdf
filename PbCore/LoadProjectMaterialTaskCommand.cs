/*
 * Loads project materials on a worker thread. Producers call AddMaterial to queue IMaterial
 * objects into a list. Run, entered through the base class's Execute, reads that list from the
 * front, registers each item with PbMaterialMgr, and raises TaskWorking with progress and a
 * remaining-time estimate. The loop ends when the added count reaches the count given to the
 * constructor, when Abort forces that count, or when CheckContinue reports a stop request. The
 * list is the state shared between threads, and every access to it takes a lock on the list
 * itself.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Threading;
using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    public class LoadProjectMaterialTaskCommand : TaskCommandBase
    {
        /// <summary>
        /// Pending materials, filled by AddMaterial from any thread and consumed from the front by
        /// Run.
        /// </summary>
        private ArrayList m_materialList = new ArrayList();
        private ManualResetEvent m_waitHandle;
        /// <summary>
        /// Taken at construction, so any time that passes before Execute starts is counted as
        /// loading time in the estimate.
        /// </summary>
        private long m_startTime;
        /// <summary>
        /// Number of items Run processes before it stops.
        /// </summary>
        private long m_MaterialCount;
        /// <summary>
        /// Items processed so far, including queued objects that were not IMaterial and so were not
        /// registered.
        /// </summary>
        private long m_AddedCount;

        public LoadProjectMaterialTaskCommand(long materialCount)
        {
            m_waitHandle = new ManualResetEvent(false);
            m_MaterialCount = materialCount;
            m_startTime = DateTime.Now.Ticks;
        }

        public void AddMaterial(IMaterial material)
        {
            lock (m_materialList)
            {
                m_materialList.Add(material);
            }
        }

        /// <summary>
        /// Created unsignaled in the constructor; no code in this class signals it.
        /// </summary>
        public ManualResetEvent WaitHandle
        {
            get
            {
                return m_waitHandle;
            }
        }
        
        #region Event member
        private TaskWorkingEventHandler m_taskWorkingEventHander;
        public override event TaskWorkingEventHandler TaskWorking
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_taskWorkingEventHander = (TaskWorkingEventHandler)System.Delegate.Combine(m_taskWorkingEventHander, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_taskWorkingEventHander = (TaskWorkingEventHandler)System.Delegate.Remove(m_taskWorkingEventHander, value);
            }
        }
        protected virtual void OnTaskWorking(LoadProjectMaterialWorkingEventArgs e)
        {
            if (m_taskWorkingEventHander != null)
            {
                // The handler is started with BeginInvoke, so Run goes on without waiting for it
                // and never reads back the args' IsCancel.
                m_taskWorkingEventHander.BeginInvoke(this, e, null, null);
            }
        }
        #endregion

        /// <summary>
        /// Makes the loop condition in Run false, so it exits before the next item; anything still
        /// queued stays in the list.
        /// </summary>
        public void Abort()
        {
            m_AddedCount = m_MaterialCount;
        }

        protected override void Run()
        {
            while (m_AddedCount < m_MaterialCount)
            {
                // A Stop call resets the self event; CheckContinue then sets it again and returns
                // false, which ends the loop and releases the thread waiting in Cancel.
                if (false == CheckContinue())
                {
                    break;
                }

                bool isEmpty;
                object head = null;
                // Only peeks at the head under the lock; the item stays queued while it is
                // processed and is removed afterwards.
                lock (m_materialList)
                {
                    isEmpty = (0 == m_materialList.Count);
                    if (false == isEmpty)
                    {
                        head = m_materialList[0];
                    }
                }

                if (isEmpty)
                {
                    // Yields the time slice and polls again while the producer has not yet queued
                    // the next item.
                    Thread.Sleep(0);
                    continue;
                }
                    
                // A head that is not IMaterial is still counted, and its event carries a null
                // Material.
                IMaterial data = head as IMaterial;
                
                MaterialAdvanceBase material = null;
                if (null != data)
                {
                    material = PbMaterialMgr.AddMaterial(data);
                }

                m_AddedCount++;
                
                DateTime endTime = DateTime.Now;
                // m_AddedCount is at least 1 here. Ticks divided by 10000 give milliseconds, so
                // this is the average per item. Example: 3 items after 6000 ms give 2000 ms each;
                // with 10 in total, 7 remain and leftTime is 14000 ms.
                long eachTime = ((endTime.Ticks / 10000) - (m_startTime / 10000)) / m_AddedCount;
                long leftTime = eachTime * (m_MaterialCount - m_AddedCount);
                OnTaskWorking(new LoadProjectMaterialWorkingEventArgs(material, m_MaterialCount, m_AddedCount, leftTime));

                // Drops the processed head; the count check avoids RemoveAt on an empty list.
                lock (m_materialList)
                {
                    if (0 < m_materialList.Count)
                    {
                        m_materialList.RemoveAt(0);
                    }
                }
            }
        }
    }
}
