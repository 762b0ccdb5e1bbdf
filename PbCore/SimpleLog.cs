using System.Diagnostics;

namespace PbCore
{
    /// <summary>
    /// Writes the program's errors that are not shown to the user to the trace listeners (the debugger's output)
    /// </summary>
    public static class SimpleLog
    {
        /// <summary>
        /// Writes an error
        /// </summary>
        public static void LogError(string message)
        {
            // Written to every configured Trace listener. Calls to Trace are compiled only when
            // TRACE is defined.
            Trace.TraceError(message);
        }
    }
}
