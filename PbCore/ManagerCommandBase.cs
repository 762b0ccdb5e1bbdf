namespace PbCore
{
    /// <summary>
    /// Base of the commands a manager carries out forward and back (undo)
    /// </summary>
    public abstract class ManagerCommandBase : IManagerCommand
    {
        /// <summary>
        /// Carries the command out
        /// </summary>
        public abstract void ForwardExcute();

        /// <summary>
        /// Takes the command back
        /// </summary>
        public abstract void RearwardExcute();
    }
}
