using System;
using System.Windows.Threading;
using Qualeno.EngineFacade;
using Qualeno.DataSource;
using ProjectData = Qualeno.DataSource.ProjectData;
using PbCore;

namespace PbCore
{
    #region Focuser
    /// <summary>
    /// Moves keyboard focus to the message's parent window, falling back to the application's main
    /// window.
    /// </summary>
    internal static class FocusParentAffterShown
    {
        /// <summary>
        /// Focus to message parent or mainwindow.
        /// </summary>
        /// <param name="parent"></param>
        internal static void Focus(IMessageBoxParent parent)
        {
            if (null != parent && null != parent.WPFWindow)
            {
                System.Windows.Input.Keyboard.Focus(parent.WPFWindow);
            }
            else
            {
                // Application.Current is null when no WPF application is running; the empty catch
                // stops that from throwing here.
                try
                {
                    if (null != System.Windows.Application.Current.MainWindow)
                    {
                        System.Windows.Input.Keyboard.Focus(System.Windows.Application.Current.MainWindow);
                    }
                }
                catch { }
            }
        }
    }
    #endregion

    #region Simple messager
    /// <summary>
    /// As a DispatcherObject, it belongs to the thread that created it. Notify moves the call onto
    /// that thread with a blocking Invoke at Send priority.
    /// </summary>
    public class ErrorMessager : DispatcherObject, IProjectTrack, ICloneable
    {
        #region Members
        IMessageBoxParent m_MessageParent = null;
        ProjectData.LoadHandler m_LoadEvent;
        #endregion

        #region Public Static
        /// <summary>
        /// The constructor is protected, so instances come only from here or from Clone.
        /// </summary>
        public static ErrorMessager CreateErrorMessager()
        {
            return new ErrorMessager();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Mesage parent, plus the Dispatcher of the parent.
        /// </summary>
        public IMessageBoxParent MessageParent
        {
            get { return m_MessageParent; }
            set { m_MessageParent = value; }
        }
        #endregion

        #region Constructor
        protected ErrorMessager()
        {
            // Each instance gets its own load handler. It is created once and only exposed
            // read-only.
            m_LoadEvent = new ProjectData.LoadHandler();
        }
        #endregion

        #region IProjectTrack methods
        /// <summary>
        /// Notify
        /// </summary>
        /// <param name="fex"></param>
        public void Notify(FacadeException fex)
        {
            // Notify method should be call in UI thread, or the message box can't be shown in parent.
            if (Dispatcher.CheckAccess())
            {
                // A null exception shows nothing. The check runs only after the call has reached
                // the UI thread.
                if (null != fex)
                {
                    if (FacadeError.E_NOT_EXIST == fex.ErrorID)
                    {
                        // A not-exist error also marks the project load as missing audio, before
                        // the message is shown.
                        PbProjectMgr.IsLoadProjectMissAudio = true;
                    }

                    //error_id error_description error_caption style
                    ErrorCase.ShowErrorMessage(fex.ErrorID, m_MessageParent);
                }
            }
            else
            {
                // notify in ui thread
                Dispatcher.Invoke(DispatcherPriority.Send, new NotifiyEventHandler(Notify), fex);
            }
        }

        /// <summary>
        /// Load Event to indicate pd loading.
        /// </summary>
        public ProjectData.LoadHandler LoadEvent
        {
            get { return m_LoadEvent; }
        }


        /// <summary>
        /// Returns a fresh messager: MessageParent is not copied and a new load handler is made.
        /// </summary>
        public object Clone()
        {
            return (new ErrorMessager());
        }

        #endregion
    }
    #endregion
}
