/*
 * Runs queued task commands one at a time on a dedicated above-normal-priority thread. AddTask
 * appends under a lock on the command list, and Execute starts the thread only if none is running.
 * The thread takes item 0, calls the abstract Run and removes the item, and exits when the list
 * empties or the end event is set. The self event is reset while the thread works and set when it
 * finishes, after which WokingFinished is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PbResource;

namespace PbCore
{
    public abstract class WorkThreadBase : IWorkingThread
    {

        /// <summary>
        /// Index of the caller-supplied event that asks the loop to stop; it is polled with a zero
        /// timeout before each task.
        /// </summary>
        private const int ENDEVENT_ID = 0;
        private const int SELFEVENT_ID = 1;
        private ManualResetEvent[] m_Events;
        private IList<ITaskCommand> m_CommandList = new List<ITaskCommand>();
        private IList<ITaskCommand> m_Tasklist;
        private int m_MaxTaskCount;
        private bool m_IsTaskFull;

        public event WorkingFinishedEventHandler WokingFinished;

        protected abstract void Run(ITaskCommand CurrentCommand);

        /// <summary>
        /// Default capacity is 10000 tasks.
        /// </summary>
        protected internal WorkThreadBase(ManualResetEvent EndEvent, ManualResetEvent SelfEvent)
            : this(10000, EndEvent, SelfEvent)
        {
        }

        protected internal WorkThreadBase(int maxTaskCount, ManualResetEvent EndEvent, ManualResetEvent SelfEvent)
        {
            m_Events = new ManualResetEvent[2];
            m_Events[0] = EndEvent;
            m_Events[1] = SelfEvent;
            m_Tasklist = new List<ITaskCommand>();
            m_MaxTaskCount = maxTaskCount;
        }

        protected IList<ITaskCommand> CommandList { get { return m_CommandList; } }

        #region implement TaskManager Interface
        public int MaxTaskCount { get { return m_MaxTaskCount; } }

        public int TaskCount { get { return m_CommandList.Count; } }

        public bool IsTaskFull { get { return m_IsTaskFull; } }

        public void AddTask(ITaskCommand command)
        {
            if (command == null) { return; }

            lock (m_CommandList)
            {
                OnAddTask(command);
                // The flag turns on only when the count equals the limit exactly; AddTask does not
                // refuse tasks beyond it.
                if (m_CommandList.Count == MaxTaskCount)
                { m_IsTaskFull = true; }
            }
            command.ThreadContext = this;
        }

        private Thread m_Thread = null;

        public void Execute()
        {
            lock (m_CommandList)
            {
                // Checked under the same lock that RunCore uses to clear m_Thread, so a task added
                // after the loop has seen an empty list and exited gets a new thread instead of
                // waiting.
                if (m_Thread == null)
                {
                    m_Thread = new Thread(Start);
                    m_Thread.Priority = ThreadPriority.AboveNormal;
                    m_Thread.Start();
                }
            }
        }

        #endregion

        #region interface - event
        protected virtual void OnWorkingFinished(EventArgs e)
        {
            if (WokingFinished != null)
            {
                WokingFinished(this, e);
            }
        }
        #endregion

        #region coummand operation holder
        protected virtual ITaskCommand OnSelectTaskToExcute(int index)
        {
            return m_CommandList[index];
        }

        protected virtual void OnRemoveTask(int index)
        {
            m_CommandList.RemoveAt(index);
        }
        #endregion

        protected virtual void OnAddTask(ITaskCommand command)
        {
            m_CommandList.Add(command);
        }

        protected virtual void Runing()
        {
            if (m_Events[SELFEVENT_ID] != null)
            {
                m_Events[SELFEVENT_ID].Reset();
            }
        }

        protected virtual void Runed()
        {
            if (m_Events[SELFEVENT_ID] != null)
            {
                m_Events[SELFEVENT_ID].Set();
            }
            lock (m_CommandList)
            {
                // RunCore already clears m_Thread when the list empties; this check leaves the
                // field alone if Execute has since started a newer thread.
                if (m_Thread == Thread.CurrentThread) { m_Thread = null; }
            }
            OnWorkingFinished(EventArgs.Empty);
        }

        private void Start()
        {
            Runing();
            RunCore();
            Runed();
        }

        private void RunCore()
        {
            ITaskCommand CurrentCommand = null;
            // The end event is checked only between tasks, so a running command is never
            // interrupted.
            while (!m_Events[ENDEVENT_ID].WaitOne(new TimeSpan(0), true))
            {
                CurrentCommand = OnSelectTaskToExcute(0);
                if (CurrentCommand != null)
                {
                    Run(CurrentCommand);
                }
                lock (m_CommandList)
                {
                    // Removal looks the command up with IndexOf rather than assuming index 0, so
                    // an override of OnSelectTaskToExcute or OnAddTask that reorders the list
                    // still removes the command just run.
                    OnRemoveTask(m_CommandList.IndexOf(CurrentCommand));
                    if (MaxTaskCount > m_CommandList.Count)
                    {
                        m_IsTaskFull = false;
                    }
                    if (m_CommandList.Count == 0) { m_Thread = null; break; }
                }
            }
        }
    }
}
