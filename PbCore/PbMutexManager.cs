using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// Creates named mutexes and keeps them by their Guid
    /// </summary>
    public static class PbMutexManager
    {
        #region Fields

        /// <summary>
        /// Name of the mutex of the program's launch
        /// </summary>
        private const string LAUNCH_MUTEX_NAME = "Sony_PELVOVANMovieStory_Launch_Mutex";

        /// <summary>
        /// Dictionary is not thread-safe, so every read and write of this map goes through lock
        /// (m_Mutexes).
        /// </summary>
        private static Dictionary<string, MutexStruct> m_Mutexes = new Dictionary<string, MutexStruct>();

        #endregion

        #region Methods

        /// <summary>
        /// Creates the launch mutex of the program
        /// </summary>
        public static MutexStruct CreateMutex()
        {
            return CreateMutex(LAUNCH_MUTEX_NAME);
        }

        /// <summary>
        /// Creates (or opens) the mutex of the given name and keeps it under its Guid
        /// </summary>
        public static MutexStruct CreateMutex(string name)
        {
            MutexStruct mutex = new MutexStruct(name);
            lock (m_Mutexes)
            {
                // Add throws ArgumentException if a mutex with the same Guid is already kept, and
                // nothing is stored.
                m_Mutexes.Add(mutex.Guid, mutex);
            }

            return mutex;
        }

        /// <summary>
        /// The mutex kept under guid (null if none); isRemove takes it out of the manager
        /// </summary>
        public static MutexStruct PopMutex(string guid, bool isRemove)
        {
            MutexStruct mutex = null;
            lock (m_Mutexes)
            {
                // A null or empty guid returns null without a lookup. With isRemove false the
                // entry stays, so later calls return the same instance.
                if (!string.IsNullOrEmpty(guid) && m_Mutexes.TryGetValue(guid, out mutex) && isRemove)
                {
                    m_Mutexes.Remove(guid);
                }
            }

            return mutex;
        }

        #endregion
    }
}
