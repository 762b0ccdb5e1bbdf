using System;

namespace PbCore
{
    /// <summary>
    /// IWorkingThread
    /// </summary>
    public interface IWorkingThread
    {
        /// <summary>
        /// タスクコマンドを追加する
        /// </summary>
        /// <param name="command">コマンド</param>
        void AddTask(ITaskCommand command);

        /// <summary>
        /// 処理を開始
        /// </summary>
        void Execute();

        /// <summary>
        /// MaxTaskCount
        /// </summary>
        Int32 MaxTaskCount
        {
            get;
        }

        /// <summary>
        /// TaskCount
        /// </summary>
        Int32 TaskCount
        {
            get;
        }

        /// <summary>
        /// IsTaskFull
        /// </summary>
        Boolean IsTaskFull
        {
            // IsTaskFull is exposed apart from TaskCount and MaxTaskCount. This interface does not
            // say whether AddTask refuses a command while it is true.
            get;
        }

        /// <summary>
        /// 全てのタスク終了イベント
        /// </summary>
        event WorkingFinishedEventHandler WokingFinished;
    }
}
