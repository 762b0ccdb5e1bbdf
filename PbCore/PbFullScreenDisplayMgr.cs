/*
 * Hides the play control area after two seconds without input from a window and shows it again on
 * the next input. Preview mouse and key events on the window, and mouse moves of at least two
 * units on either axis, all go to MouseKeyboardProcess, which either restarts the countdown or
 * raises ShowPlayArea. The timer's Tick raises HidePlayArea and stops the timer. m_IsEnable gates
 * both paths, and Stop forces the area visible before disabling.
 */
using System.Windows;
using System.Windows.Input;
using Forms = System.Windows.Forms;

namespace PbCore
{
    public class PbFullScreenDisplayMgr
    {
        /// <summary>
        /// Idle time in milliseconds before HidePlayArea is raised.
        /// </summary>
        private const int MOUSE_INTERVAL_TIME = 2000;
        /// <summary>
        /// A mouse move smaller than this on both axes is ignored: a jump from (10,10) to (11,11)
        /// does nothing, but one from (10,10) to (12,10) counts as input.
        /// </summary>
        private const int MOUSE_SMALL_CHANGE = 2;

        private System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        private Window m_CurrentWin;
        private Point m_LastPoint;

        /// <summary>
        /// True while the play area is treated as visible; it starts true, so the first timeout
        /// hides it.
        /// </summary>
        private bool m_isPlayAreaShow;
        private bool m_IsEnable = true;

        public PbFullScreenDisplayMgr(Window win)
        {
            // With a null window no input handlers are attached, and neither is the Tick handler,
            // since both are added in RegisterEvents.
            if (win != null)
            {
                m_CurrentWin = win;
                RegisterEvents();
            }
            m_isPlayAreaShow = true;
            m_Timer.Interval = MOUSE_INTERVAL_TIME;
            m_Timer.Start();
        }

        public void Start()
        {
            RegisterEvents();
            m_Timer.Start();
            m_IsEnable = true;
        }

        public void Stop()
        {
            UnregisterEvents();
            // Called while still enabled, so a hidden play area is shown again before input
            // tracking stops.
            MouseKeyboardProcess(null, null);
            m_Timer.Stop();
            m_IsEnable = false;
        }

        /// <summary>
        /// 这个函数提供给界面屏蔽后清事件槽的函数
        /// </summary>
        public void ShowPlayControlArea()
        {
            MouseKeyboardProcess(null, null);
        }
        /// <summary>
        /// Detaches the handlers, then disposes the timer and sets its field to null, so no other
        /// method of this object may be called afterwards.
        /// </summary>
        public void ReleaseResource()
        {
            UnregisterEvents();
            m_CurrentWin = null;
            m_Timer.Stop();
            m_Timer.Dispose();
            m_Timer = null;
        }

        private void win_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //Mouse double click also throw previewmousemove and changes the position of mouse,
            //so need to bypass this by prev-pos chk.

            Point currentPoint = e.GetPosition(m_CurrentWin);
            // Compares against the last accepted point, not the previous event, so slow drift
            // builds up until it reaches the threshold.
            if (System.Math.Abs(currentPoint.X - m_LastPoint.X) >= MOUSE_SMALL_CHANGE || System.Math.Abs(currentPoint.Y - m_LastPoint.Y) >= MOUSE_SMALL_CHANGE)
            {
                MouseKeyboardProcess(sender, null);
                m_LastPoint = currentPoint;

            }
        }
        void m_CurrentWin_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MouseKeyboardProcess(sender, null);
        }

        void m_CurrentWin_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MouseKeyboardProcess(sender, null);
        }

        void m_CurrentWin_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            MouseKeyboardProcess(sender, null);
        }

        private void win_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            MouseKeyboardProcess(sender, null);
        }

        // hide or show the play control area.
        private void MouseKeyboardProcess(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!m_IsEnable) { return; }
            // While the area is shown, stopping and starting the timer resets its two-second
            // countdown.
            if (m_isPlayAreaShow)
            {
                m_Timer.Stop();
                m_Timer.Start();
            }
            else
            {
                if (ShowPlayArea != null)
                {
                    ShowPlayArea(sender, null);
                }
                m_isPlayAreaShow = true;
                // Starting the timer after showing begins a fresh countdown, because Tick had
                // stopped it.
                m_Timer.Start();
            }
        }

        private void m_Timer_Tick(object sender, System.EventArgs e)
        {
            if (!m_IsEnable) { return; }
            // Stopping first makes the hide a one-shot event until input restarts the timer.
            m_Timer.Stop();

            if (HidePlayArea != null)
            {
                HidePlayArea(sender, null);
            }
            m_isPlayAreaShow = false;
        }

        void RegisterEvents()
        {
            if (m_CurrentWin != null)
            {
                m_CurrentWin.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(win_PreviewMouseMove);
                m_CurrentWin.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(m_CurrentWin_PreviewMouseLeftButtonDown);
                m_CurrentWin.PreviewMouseRightButtonDown += new MouseButtonEventHandler(m_CurrentWin_PreviewMouseRightButtonDown);
                m_CurrentWin.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(m_CurrentWin_PreviewMouseWheel);
                m_CurrentWin.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(win_PreviewKeyDown);
            }
            m_Timer.Tick += new System.EventHandler(m_Timer_Tick);
        }

        void UnregisterEvents()
        {
            if (m_CurrentWin != null)
            {
                // Removing a newly created delegate works because delegate equality compares the
                // target and the method.
                m_CurrentWin.PreviewMouseMove -= new System.Windows.Input.MouseEventHandler(win_PreviewMouseMove);
                m_CurrentWin.PreviewMouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(m_CurrentWin_PreviewMouseLeftButtonDown);
                m_CurrentWin.PreviewMouseRightButtonDown -= new MouseButtonEventHandler(m_CurrentWin_PreviewMouseRightButtonDown);
                m_CurrentWin.PreviewMouseWheel -= new System.Windows.Input.MouseWheelEventHandler(m_CurrentWin_PreviewMouseWheel);
                m_CurrentWin.PreviewKeyDown -= new System.Windows.Input.KeyEventHandler(win_PreviewKeyDown);
            }
            m_Timer.Tick -= new System.EventHandler(m_Timer_Tick);
        }

        public event System.Windows.RoutedEventHandler ShowPlayArea;
        public event System.Windows.RoutedEventHandler HidePlayArea;

        #region members

        /// <summary>
        /// Static holder shared by all instances; nothing in this class invokes it.
        /// </summary>
        private static SeefrontFaceDetectHandler _seefrontFaceDetectDelegate;
        public static SeefrontFaceDetectHandler SeefrontFaceDetectDelegate
        {
            get { return _seefrontFaceDetectDelegate; }
            set { _seefrontFaceDetectDelegate = value; }
        }

        public delegate void SeefrontFaceDetectHandler(object sender, bool isFaceValid);

        #endregion
    }
}
