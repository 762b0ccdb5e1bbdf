/*
 * Signals between processes through a named, manual-reset system event. SetSharedData opens that
 * event by name and sets it. StartListening runs a thread that waits on the same named event or on
 * a private stop event. Each signal raises DataReceived on the listener thread, and the named
 * event is then reset. StopListening sets the stop flag and the stop event so the wait returns and
 * the loop ends.
 */
using System;
using System.Threading;
using System.Windows;

namespace PbCore
{
    public class DataReceivedEventArgs : EventArgs
    {
    }

    public class PbProcessSharer
    {
        private const string PBPROCESSSHARER_APPLICATION = "PBPROCESSSHARER_APPLICATION";

        public void StartListening()
        {
            Thread trd = new Thread(Listening);
            // IsBackground is not set, so this thread keeps the process alive until StopListening
            // ends the loop.
            trd.Priority = ThreadPriority.BelowNormal;
            trd.Start();
        }

        public void StopListening()
        {
            m_isStop = true;
            m_stopHandle.Set();
        }

        public void SetSharedData(Object data)
        {
            // It uses the same name as Listening, so this opens or creates the system-wide event
            // the listener waits on, which may be in another process.
            m_waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, PBPROCESSSHARER_APPLICATION);
            if (m_waitHandle != null)
            {
                m_waitHandle.Set();
            }
        }

        public event DataReceivedEventHandler DataReceived;

        private void OnDataRecevied(DataReceivedEventArgs e)
        {
            if (DataReceived != null)
            {
                DataReceived(this, e);
            }
        }

        private void Listening()
        {
            m_waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, PBPROCESSSHARER_APPLICATION);
            while (true)
            {
                if (m_waitHandle != null)
                {
                    // The wait returns when either handle is signaled. m_isStop is checked next to
                    // tell which one it was.
                    WaitHandle.WaitAny(new WaitHandle[] { m_waitHandle, m_stopHandle });

                    if (m_isStop)
                    {
                        break;
                    }

                    // The event is raised on the listener thread, so handlers that touch WPF
                    // elements must marshal the call to the UI dispatcher.
                    OnDataRecevied(new DataReceivedEventArgs());

                    // A manual-reset event stays signaled until reset; without this line the wait
                    // would return at once in a loop. Signals that arrive before this reset merge
                    // into one notification.
                    m_waitHandle.Reset();
                }
            }
        }

        private bool m_isStop = false;

        private EventWaitHandle m_waitHandle;

        private readonly EventWaitHandle m_stopHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
    }
}
