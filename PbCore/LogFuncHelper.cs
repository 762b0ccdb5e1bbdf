using System;
using System.Diagnostics;
using System.Reflection;

namespace PbCore
{
    /// <summary>
    /// Log of one function: each line goes to the trace listeners with the name of the function that created it
    /// </summary>
    public class LogFuncHelper : IDisposable
    {
        private string m_FuncName;

        public LogFuncHelper()
        {
            // Frame 1 is the function that constructs this object, so the helper must be created
            // directly in the function whose name the lines should carry.
            MethodBase caller = new StackFrame(1).GetMethod();
            m_FuncName = caller.DeclaringType.Name + "." + caller.Name;
        }

        /// <summary>
        /// Normal log line
        /// </summary>
        public void LogNormal(string message)
        {
            Trace.TraceInformation("{0}: {1}", m_FuncName, message);
        }

        /// <summary>
        /// Error log line
        /// </summary>
        public void LogError(string message)
        {
            Trace.TraceError("{0}: {1}", m_FuncName, message);
        }

        /// <summary>
        /// Does nothing; it only lets the helper sit in a using block.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
