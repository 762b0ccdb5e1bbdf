using System;
using System.Threading;
using System.Windows.Threading;

namespace PbCore
{
    public abstract class TaskCommandBase : DispatcherObject, ITaskCommand
    {
        private bool m_IsRemove = true;
        private TaskPriority m_priority = TaskPriority.Normal;
        protected const int PARENTEVENT_ID = 0;
        protected const int SELFEVENT_ID = 1;
        protected ManualResetEvent[] m_Events;
        private IWorkingThread m_ThreadContext = null;

        #region protected ctor

        protected internal TaskCommandBase() : this(null) { }
        protected internal TaskCommandBase(ManualResetEvent parentEvent)
        {
            m_Events = new ManualResetEvent[2];
            m_Events[PARENTEVENT_ID] = parentEvent;
            m_Events[SELFEVENT_ID] = new ManualResetEvent(true); 
        }

        #endregion

        protected abstract void Run();

        #region ITaskCommand 메버

        public IWorkingThread ThreadContext
        {
            get
            {
                return m_ThreadContext;
            }
            set
            {
                m_ThreadContext = value;
            }
        }
        private TaskCommandStatus m_Status = TaskCommandStatus.Init;
        public TaskCommandStatus Status
        {
            get
            {
                return m_Status;
            }
        }

        public bool IsRemove
        {
            get
            {
                return m_IsRemove;
            }
            set
            {
                m_IsRemove = value;
            }
        }

        public abstract event TaskWorkingEventHandler TaskWorking;

        public ManualResetEvent SelfWaitHanlde
        {
            get
            {
                return m_Events[SELFEVENT_ID];
            }
        }

        public ManualResetEvent ParentWaitHandle
        {
            get
            {
                return m_Events[PARENTEVENT_ID];
            }
        }

        public TaskPriority Priority
        {
            get
            {
                return m_priority;
            }
            set
            {
                m_priority = value;
            }
        }
        #endregion
        protected virtual bool CheckContinue()
        {
            if (false == SelfWaitHanlde.WaitOne(new TimeSpan(0), false))
            {
                SelfWaitHanlde.Set();
                return false;
            }

            return true;
        }
        protected virtual void OnExecuting()
        {
            OnTaskWorkBegin(new TaskWorkBeginEventArgs());
            m_Status = TaskCommandStatus.Runing;
        }

        protected virtual void OnExecuted()
        {
            m_Status = TaskCommandStatus.Init;
            m_Events[SELFEVENT_ID].Set();  // self event set
            OnTaskWorkEnded(new TaskWorkEndedEventArgs());
        }

        protected virtual void Cancel()
        {
            SelfWaitHanlde.Reset();

            switch (m_Status)
            {
                case TaskCommandStatus.Init:
                    break;
                case TaskCommandStatus.Runing:
                    SelfWaitHanlde.WaitOne(-1, false);
                    break;
            }
        }

        #region Event Member
        private TaskWorkEndedEventHandler m_TaskWorkEndedEventHandler;
        private TaskWorkBeginEventHandler m_TaskWorkBeginEventHandler;
        public void Execute()
        {
            this.OnExecuting();
            this.Run();
            this.OnExecuted();
        }
        public void Stop()
        {
            Cancel();
        }
        public event TaskWorkEndedEventHandler TaskWorkEnded
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_TaskWorkEndedEventHandler = (TaskWorkEndedEventHandler)System.Delegate.Combine(m_TaskWorkEndedEventHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_TaskWorkEndedEventHandler = (TaskWorkEndedEventHandler)System.Delegate.Remove(m_TaskWorkEndedEventHandler, value);
            }
        }
        protected virtual void OnTaskWorkEnded(TaskWorkEndedEventArgs e)
        {
            if (m_TaskWorkEndedEventHandler != null)
            {
                m_TaskWorkEndedEventHandler(this, e);
            }
        }
        public event TaskWorkBeginEventHandler TaskWorkBegin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_TaskWorkBeginEventHandler = (TaskWorkBeginEventHandler)System.Delegate.Combine(m_TaskWorkBeginEventHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_TaskWorkBeginEventHandler = (TaskWorkBeginEventHandler)System.Delegate.Remove(m_TaskWorkBeginEventHandler, value);
            }
        }
        protected virtual void OnTaskWorkBegin(TaskWorkBeginEventArgs e)
        {
            if (m_TaskWorkBeginEventHandler != null)
            {
                m_TaskWorkBeginEventHandler(this, e);
            }
        }
        #endregion

    }
}
