using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// Queue of the task commands run in the background by ThreadDispatcher
    /// </summary>
    public class ThreadTaskManager : ITaskPriorityComparer
    {
        #region Fields

        private static ThreadTaskManager m_Instance = null;
        private static readonly object m_SyncRoot = new object();

        /// <summary>
        /// Commands waiting for a work thread, in the order they run
        /// </summary>
        private IList<ITaskCommand> m_TaskList = new List<ITaskCommand>();
        private TaskPrioritySortter m_Sortter = new TaskPrioritySortter();
        private ThreadDispatcher m_Dispatcher = null;

        #endregion

        #region Constructor

        private ThreadTaskManager()
        {
            // The dispatcher gets this same list instance, not a copy.
            m_Dispatcher = new ThreadDispatcher(this, m_TaskList);
        }

        #endregion

        #region Public

        /// <summary>
        /// The one queue of the program
        /// </summary>
        public static ThreadTaskManager Instance
        {
            get
            {
                // Locks on every read, so only one instance is ever made, even when threads race.
                lock (m_SyncRoot)
                {
                    if (null == m_Instance)
                    {
                        m_Instance = new ThreadTaskManager();
                    }
                }

                return m_Instance;
            }
        }

        /// <summary>
        /// Queues the command by its priority (after those of the same priority) and wakes the dispatcher
        /// </summary>
        public void AddCommand(ITaskCommand command)
        {
            // Null commands are ignored.
            if (null == command)
            {
                return;
            }

            // The same list object the dispatcher locks when it takes commands, so inserting and
            // taking never interleave.
            lock (m_TaskList)
            {
                m_Sortter.InsertTask(m_TaskList, command, this);
                // Called inside the lock; see ThreadDispatcher's Reset under the same lock.
                m_Dispatcher.Start();
            }
        }

        #endregion

        #region ITaskPriorityComparer

        int ITaskPriorityComparer.Compare(ITaskCommand x, ITaskCommand y)
        {
            // Orders by the enum's integer value. With Normal the only value, all commands compare
            // equal and keep the order they were added in.
            return ((int)x.Priority).CompareTo((int)y.Priority);
        }

        #endregion
    }
}
