/*
 * Runs one background dispatcher thread that drains a shared task list in batches and hands each
 * task to one of five worker slots. Start signals the dispatcher, which copies and clears the list
 * under a lock. It then gives each task to an idle worker, or to the next slot in rotation when
 * all are busy, and starts that worker. A task that ends without being cancelled or removed goes
 * back to the task manager, so tasks can run repeatedly. End sets both signals so the loop wakes
 * up and stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PbCore
{
    /// <summary>
    /// 线程控制类
    /// </summary>
    internal class ThreadDispatcher
    {
        /// <summary>
        /// 线程工作线程的最大个数
        /// </summary>
        private const int THREADCOUNT_MAX = 5;

        /// <summary>
        /// 任务处理事件信号ID
        /// </summary>
        private  const int TASKEVENT_ID = 0;

        /// <summary>
        /// 结束事件信号ID
        /// </summary>
        private  const int ENDEVENT_ID = 1;

        /// <summary>
        /// 任务队列
        /// </summary>
        private IList<ITaskCommand> m_Tasklist = null;

        /// <summary>
        /// 线程对象
        /// </summary>
        private Thread m_Thread = null;

        /// <summary>
        /// 空闲线程的索引
        /// </summary>
        private int m_IdelIndex;

        /// <summary>
        /// 工作线程的状态事件
        /// </summary>
        private ManualResetEvent[] m_ThreadEvents = null;

        /// <summary>
        /// 工作线程数组
        /// </summary>
        private IWorkingThread[] m_Threads = null;

        /// <summary>
        /// 线程管理对象
        /// </summary>
        private ThreadTaskManager m_TaskManager = null;

        /// <summary>
        /// 自身的信号事件
        /// </summary>
        private ManualResetEvent[] m_SelfEvents = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        internal ThreadDispatcher(ThreadTaskManager manager, IList<ITaskCommand> taskList)
        {
            m_TaskManager = manager;

            m_Tasklist = taskList;
            // OnInit is virtual and runs inside the constructor, so an override executes before a
            // derived class's own constructor body.
            OnInit();
        }

        /// <summary>
        /// Start操作
        /// </summary>
        public void Start()
        {
            // The task event is set on every call, so calling Start again wakes a waiting
            // dispatcher; only the first call creates the thread.
            m_SelfEvents[TASKEVENT_ID].Set();

            if (null != m_Thread)
            {
                return;
            }

            m_Thread = new Thread(ThreadProcess);
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        #region private methods

        /// <summary>
        /// 初始化
        /// </summary>
        protected virtual void OnInit()
        {
            InitCore();
        }

        /// <summary>
        /// 初始化核心调度内容
        /// </summary>
        private void InitCore()
        {
            m_SelfEvents = new ManualResetEvent[2];

            m_SelfEvents[TASKEVENT_ID] = new ManualResetEvent(false);
            m_SelfEvents[ENDEVENT_ID] = new ManualResetEvent(false);

            m_Threads = new IWorkingThread[THREADCOUNT_MAX];
            m_ThreadEvents = new ManualResetEvent[THREADCOUNT_MAX];

            for (int index = 0; index < THREADCOUNT_MAX; index++)
            {
                // The slot events start signalled, so WaitAny treats every slot as free at first.
                m_ThreadEvents[index] = new ManualResetEvent(true);
            }
        }

        /// <summary>
        /// 轮流获取线程的索引值
        /// </summary>
        /// <returns></returns>
        private int GetRandomThreadIndex()
        {
            // This is plain rotation: with m_IdelIndex at 4 it returns 4 and stores 5, and the
            // next call wraps to 0.
            m_IdelIndex %= THREADCOUNT_MAX;
            return m_IdelIndex++;
        }

        /// <summary>
        /// 线程处理方法
        /// </summary>
        private void ThreadProcess()
        {
            TimeSpan timespan = new TimeSpan(0);

            // The end event is polled without waiting; after End, the current batch is finished
            // before the loop sees it.
            while (!m_SelfEvents[ENDEVENT_ID].WaitOne(new TimeSpan(0), true))
            {
                m_SelfEvents[TASKEVENT_ID].WaitOne();

                IList<ITaskCommand> tempCache = null;

                lock (m_Tasklist)
                {
                    tempCache = new List<ITaskCommand>(m_Tasklist);
                    m_Tasklist.Clear();

                    // The reset comes after the copy, so a Start call made later signals again and
                    // wakes the next round.
                    m_SelfEvents[TASKEVENT_ID].Reset();
                }

                while (0 < tempCache.Count)
                {
                    ITaskCommand currentTask = tempCache[0];

                    // A zero timeout makes this a poll: it returns the lowest-indexed signalled
                    // slot, or WaitTimeout when all five are busy.
                    int index = WaitHandle.WaitAny(m_ThreadEvents, timespan, true);

                    IWorkingThread workingThread = null;

                    if (WaitHandle.WaitTimeout == index)
                    {
                        // With all slots busy, the task is still added to a rotating slot instead
                        // of waiting for one to free up.
                        int idleIndex = GetRandomThreadIndex();
                        if (null == m_Threads[idleIndex])
                        {
                            // Workers are created lazily per slot; each shares the dispatcher's
                            // end event and gets its own slot's state event.
                            m_Threads[idleIndex] = new WorkThreadInternval(m_SelfEvents[ENDEVENT_ID], m_ThreadEvents[idleIndex]);
                        }

                        workingThread = m_Threads[idleIndex];
                    }
                    else
                    {
                        if (null == m_Threads[index])
                        {
                            m_Threads[index] = new WorkThreadInternval(m_SelfEvents[ENDEVENT_ID], m_ThreadEvents[index]);
                        }

                        workingThread = m_Threads[index];
                    }

                    // The handler is subscribed before the task runs so its end is always seen,
                    // and it unsubscribes itself.
                    currentTask.TaskWorkEnded += new TaskWorkEndedEventHandler(Current_TaskWorkEnded);

                    workingThread.AddTask(currentTask);

                    workingThread.Execute();

                    tempCache.RemoveAt(0);
                }
            }
        }

        private void Current_TaskWorkEnded(object sender, TaskWorkEndedEventArgs e)
        {
            ITaskCommand task = sender as ITaskCommand;
            if (null == task)
            {
                return;
            }

            // A task that finished normally and is not marked for removal goes back to the
            // manager, so it is scheduled again.
            if (!e.IsCancel && !task.IsRemove)
            {
                m_TaskManager.AddCommand(task);
            }

            // Removing with a new delegate instance works because delegates with the same target
            // and method compare equal.
            task.TaskWorkEnded -= new TaskWorkEndedEventHandler(Current_TaskWorkEnded);
        }

        #endregion

        #region public methods

        /// <summary>
        /// 中止的方法
        /// </summary>
        public void End()
        {
            // The task event is also set so that a dispatcher blocked waiting for work wakes up
            // and re-checks the end event.
            m_SelfEvents[ENDEVENT_ID].Set();
            m_SelfEvents[TASKEVENT_ID].Set();
        }
        #endregion
    }
}
