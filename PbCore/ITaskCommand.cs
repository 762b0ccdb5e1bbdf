using System;
using System.Threading;


namespace PbCore
{
    /// <summary>
    /// ITaskCommand
    /// </summary>
    public interface ITaskCommand
    {
        /// <summary>
        /// タスクコマンドに使われるスレッド
        /// </summary>
        IWorkingThread ThreadContext
        {
            // IWorkingThread.AddTask accepts an ITaskCommand, and ThreadContext points back to an
            // IWorkingThread.
            get;
            set;
        }

        /// <summary>
        /// 自ハンドル
        /// </summary>
        ManualResetEvent SelfWaitHanlde
        {
            // A ManualResetEvent stays signalled until Reset is called, so every waiting thread is
            // released, not just one.
            get;
        }
        /// <summary>
        /// このタスクのステータス
        /// </summary>
        TaskCommandStatus Status
        {
            get;
        }
        /// <summary>
        /// 処理終わったらリストから削除する場合Trueをセットする
        /// </summary>
        Boolean IsRemove
        {
            // IsRemove is settable, and TaskCommandStatus is read-only, exposed through Status.
            get;
            set;
        }

        /// <summary>
        /// タスクの優先度
        /// </summary>
        TaskPriority Priority
        {
            get;
            set;
        }

        /// <summary>
        /// タスク　作業開始
        /// </summary>
        event TaskWorkBeginEventHandler TaskWorkBegin;
        /// <summary>
        /// タスク　作業中
        /// </summary>
        event TaskWorkingEventHandler TaskWorking;
        /// <summary>
        /// 完成イベント
        /// </summary>
        event TaskWorkEndedEventHandler TaskWorkEnded;
        /// <summary>
        /// タスクの処理を行う
        /// </summary>
        void Execute();
        /// <summary>
        /// タスクの処理を止める
        /// </summary>
        void Stop();

    }
}
