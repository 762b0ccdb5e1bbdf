using System.Threading;

namespace PbCore
{
    /// <summary>
    /// A work thread of ThreadDispatcher: runs its task commands one after the other
    /// </summary>
    internal class WorkThreadInternval : WorkThreadBase
    {
        /// <param name="endEvent">set when the dispatcher ends</param>
        /// <param name="selfEvent">set while the thread is idle</param>
        internal WorkThreadInternval(ManualResetEvent endEvent, ManualResetEvent selfEvent)
            : base(endEvent, selfEvent)
        {
        }

        /// <summary>
        /// Runs on the work thread. Exceptions from Execute are not caught in this class.
        /// </summary>
        protected override void Run(ITaskCommand CurrentCommand)
        {
            CurrentCommand.Execute();
        }
    }
}
