using System.Threading;
using System.Windows.Threading;
using PbCore;

namespace Briradex.QualeNo.NotifyWindows
{
    /// <summary>
    /// Hands the command line of a later start to the running program: the running program listens with a
    /// hidden window (GuestHideWindow) on its own thread; a later start writes its arguments into the guest
    /// shared storage (PbGuestMgr) and notifies that window.
    /// </summary>
    public class PbGuestProcessSharer
    {
        #region Fields

        /// <summary>
        /// Joins the arguments in the one string the shared storage holds
        /// </summary>
        internal const char ARGS_SEPARATOR = '|';

        /// <summary>
        /// The named event that AppStartEntry.Main waits on before it starts the application
        /// </summary>
        private const string LISTENER_STARTED_EVENT_SIGNAL = "listener_started_event_signal";

        /// <summary>
        /// Manual reset: once set, it stays set, so every waiter passes, however late it starts
        /// waiting.
        /// </summary>
        private EventWaitHandle m_HideWindowShowedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        private GuestHideWindow m_Window;
        private Dispatcher m_Dispatcher;

        #endregion

        #region Properties

        /// <summary>
        /// Set once the hidden window has been created and listens
        /// </summary>
        public EventWaitHandle HideWindowShowedEvent
        {
            get { return m_HideWindowShowedEvent; }
        }

        #endregion

        #region Public

        /// <summary>
        /// Running program: creates the hidden window on a thread of its own
        /// </summary>
        public void StartListening()
        {
            Thread thread = new Thread(Listening);
            // The hidden window is a WPF window, and a thread that creates WPF windows must be
            // STA.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive when the application exits.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Running program: closes the hidden window and its thread
        /// </summary>
        public void StopListening()
        {
            // This is null until Listening has run on its own thread, so a stop before that does
            // nothing.
            if (m_Dispatcher != null)
            {
                // Shutting down makes Dispatcher.Run in Listening return, and Listening then
                // destroys the shared storage.
                m_Dispatcher.BeginInvokeShutdown(DispatcherPriority.Send);
            }
        }

        /// <summary>
        /// Later start: hands its arguments to the running program
        /// </summary>
        /// <param name="args">the command line</param>
        public void SetSharedData(string[] args)
        {
            PbGuestMgr.WaitGuestHandle();
            // An argument that itself contains ARGS_SEPARATOR cannot be told apart from two
            // arguments once joined.
            PbGuestMgr.WriteData(string.Join(ARGS_SEPARATOR.ToString(), args));
            // The guest handle is set again here only when the running program did not take the
            // notification.
            if (!GuestHideWindow.NotifyGuestReceived())
            {
                PbGuestMgr.SetGuestHandle();
            }
        }

        #endregion

        #region Private

        private void Listening()
        {
            // hold the storage open while listening, so that a writer that exits at once does not take it along
            PbGuestMgr.GetShareStorage();

            m_Window = new GuestHideWindow();
            m_Dispatcher = Dispatcher.CurrentDispatcher;
            // The event is named, so any process that opens the same name sees it set. Disposing
            // closes only this handle; the event stays set while another handle is open.
            using (EventWaitHandle listenerStarted = new EventWaitHandle(false, EventResetMode.ManualReset, LISTENER_STARTED_EVENT_SIGNAL))
            {
                listenerStarted.Set();
            }
            // This is set only after m_Window and m_Dispatcher are assigned, so a waiter that
            // passes it can call StopListening and have it take effect.
            m_HideWindowShowedEvent.Set();

            // This pumps messages for the hidden window and blocks until StopListening shuts the
            // dispatcher down.
            Dispatcher.Run();

            PbGuestMgr.DestoryShareStorage();
        }

        #endregion
    }
}
