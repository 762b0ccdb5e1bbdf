/*
 * Wraps the source and destination indexes in a new SourceSwitchCommand, typed as
 * SourceCommandBase; no range check happens here.
 */
#region Using Directives


#endregion

namespace PbCore
{
    #region SourceCommandFactory

    /// <summary>
    /// Creates source switch commands.
    /// </summary>
    public static class SourceCommandFactory
    {
        public static SourceCommandBase Create(int srcIndex, int descIndex)
        {
            return new SourceSwitchCommand(srcIndex, descIndex);
        }
    }
    #endregion
}
