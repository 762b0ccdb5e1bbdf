/*
 * Event arguments that hold one command line, set once by the constructor and only read
 * afterwards.
 */
using System;
using System.Collections.ObjectModel;

namespace PbCore
{
    /// <summary>
    /// 後から起動したプログラムから受け取ったコマンドライン
    /// </summary>
    public class GuestReceivedArgs : EventArgs
    {
        private ReadOnlyCollection<string> m_CommandLine;

        public GuestReceivedArgs(ReadOnlyCollection<string> commandLine)
        {
            // Kept as given, so a null collection reaches CommandLine unchanged.
            m_CommandLine = commandLine;
        }

        /// <summary>
        /// コマンドライン（引数がなければ null）
        /// </summary>
        public ReadOnlyCollection<string> CommandLine
        {
            get { return m_CommandLine; }
        }
    }
}
