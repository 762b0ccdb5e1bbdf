using System;
using System.Threading;

namespace PbCore
{
    /// <summary>
    /// A named (system-wide) mutex created through PbMutexManager
    /// </summary>
    public class MutexStruct
    {
        #region Fields

        private Mutex m_Mutex;
        private string m_Guid;
        private bool m_IsNew;
        private bool m_HasWaited;
        private bool m_IsOwned;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the mutex of the given name; a new mutex is owned by the calling thread
        /// </summary>
        internal MutexStruct(string name)
        {
            // Ownership is asked for but granted only when the mutex is created here. When one of
            // that name already exists, m_IsNew is false and the thread owns nothing until
            // WaitOne.
            m_Mutex = new Mutex(true, name, out m_IsNew);
            m_IsOwned = m_IsNew;
            // The key is not derived from the name, so two instances with the same name get
            // different keys.
            m_Guid = System.Guid.NewGuid().ToString();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Key of this mutex in PbMutexManager
        /// </summary>
        public string Guid
        {
            get
            {
                return m_Guid;
            }
        }

        /// <summary>
        /// True when no one (in any process) held a mutex of this name: the caller owns it
        /// </summary>
        public bool IsNew
        {
            get
            {
                return m_IsNew;
            }
        }

        /// <summary>
        /// True once WaitOne was called
        /// </summary>
        public bool HasWaited
        {
            get
            {
                return m_HasWaited;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Waits until the mutex is free and takes it
        /// </summary>
        public void WaitOne()
        {
            // Set before the wait, so HasWaited is already true while the thread is still blocked.
            m_HasWaited = true;
            // There is no timeout: this blocks until the holder, in any process, releases the
            // mutex.
            m_Mutex.WaitOne();
            m_IsOwned = true;
        }

        /// <summary>
        /// Gives the mutex up and closes it
        /// </summary>
        public void Release()
        {
            ReleaseNotClose();
            Close();
        }

        /// <summary>
        /// Gives the mutex up and keeps it open
        /// </summary>
        public void ReleaseNotClose()
        {
            // ReleaseMutex throws on a thread that does not own the mutex; the flag makes a second
            // release do nothing. It must run on the thread that took ownership.
            if (m_IsOwned)
            {
                m_IsOwned = false;
                m_Mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Closes the mutex
        /// </summary>
        public void Close()
        {
            m_Mutex.Close();
        }

        #endregion
    }
}
