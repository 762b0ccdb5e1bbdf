/*
 * Computes the primary screen's work area, the part not covered by the taskbar. CreateInstance
 * returns one shared instance. GetWorkArea must run before the properties are read: it finds the
 * taskbar window and its edge, then derives width, height and the top-left and bottom-right
 * corners from the primary screen bounds minus the taskbar size. The results stay cached in fields
 * until the next GetWorkArea call.
 */
using System.Windows;
using System.Windows.Forms;
using PbApplication;

namespace PbCore
{
    public class WorkArea
    {
        /// <summary>
        /// Taskbar size assumed until GetWindowRect supplies a real rectangle.
        /// </summary>
        const int TASK_BAR_HEIGHT_DEFAULT = 32;
        const int TASK_BAR_WIDTH_DEFAULT = 32;

        /// <summary>
        /// Shared instance, created on the first CreateInstance call.
        /// </summary>
        static WorkArea m_instance = null;

        /// <summary>
        /// Both corners stay at 0,0 until GetWorkArea runs.
        /// </summary>
        private Point m_TopLeftPoint = new Point(0, 0);
        private Point m_RightBottomPoint = new Point(0, 0);
        TaskBarShowLocation m_location;
        public TaskBarShowLocation Location
        {
            get
            {
                return m_location;
            }
        }

        int m_Height;
        public int Height
        {
            get
            {
                return m_Height;
            }
        }

        int m_Width;
        public int Width
        {
            get
            {
                return m_Width;
            }
        }

        bool m_IsShown;
        public bool IsShown
        {
            get
            {
                return m_IsShown;
            }
        }

        private int m_TaskBarWidth = 0;
        private int m_TaskBarHeight = 0;
        /// <summary>
        /// Static and assigned when the instance is constructed.
        /// </summary>
        private static ISystemInfo m_systemInfo = null;

        private WorkArea()
        {
            m_systemInfo = SystemInfoManager.CreateInstance();
        }

        /// <summary>
        /// Later calls return the same object without recomputing the area.
        /// </summary>
        public static WorkArea CreateInstance()
        {
            if (m_instance == null)
            {
                m_instance = new WorkArea();
            }
            return m_instance;
        }

        public System.Windows.Point TopLeft
        {
            get
            {
                return m_TopLeftPoint;
            }
        }

        public System.Windows.Point RightBottom
        {
            get
            {
                return m_RightBottomPoint;
            }
        }

        /// <summary>
        /// Picks the taskbar edge from its window rectangle. Left and top at or below 0 mean top if
        /// the rectangle reaches the screen width, otherwise left. Left at or below 0 with a
        /// positive top means bottom, and a positive left means right. Example on a 1920x1080
        /// screen: the rectangle (0,1040)-(1920,1080) is bottom, with height 40.
        /// </summary>
        private void GetTaskBarShowLocation()
        {
            TaskBarShowLocation value = TaskBarShowLocation.ShowBottom;
            m_TaskBarHeight = TASK_BAR_HEIGHT_DEFAULT;
            m_TaskBarWidth = TASK_BAR_WIDTH_DEFAULT;
            m_IsShown = true;

            // Shell_TrayWnd is the window class of the Windows taskbar; when it is not found, the
            // taskbar counts as hidden.
            System.IntPtr hWnd = APIs.FindWindow("Shell_TrayWnd", null);
            if (hWnd == System.IntPtr.Zero)
            {
                value = TaskBarShowLocation.ShowBottom;
                m_IsShown = false;
            }

            Rectangle rect;

            if (true == APIs.GetWindowRect(hWnd, out rect))
            {
                if (0 >= rect.Left)
                {
                    if (0 >= rect.Top)
                    {
                        if (rect.Right >= System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)
                        {
                            value = TaskBarShowLocation.ShowTop;
                            m_TaskBarWidth = rect.Right;
                            m_TaskBarHeight = rect.Bottom - rect.Top;
                        }
                        else
                        {
                            value = TaskBarShowLocation.ShowLeft;
                            m_TaskBarWidth = rect.Right;
                            m_TaskBarHeight = rect.Bottom;
                        }
                    }
                    else
                    {
                        value = TaskBarShowLocation.ShowBottom;
                        m_TaskBarWidth = rect.Right;
                        m_TaskBarHeight = rect.Bottom - rect.Top;
                    }
                }
                else
                {
                    value = TaskBarShowLocation.ShowRight;
                    m_TaskBarWidth = rect.Right - rect.Left;
                    m_TaskBarHeight = rect.Bottom;
                }

                // Example on a 1080-pixel-high screen: a bottom taskbar whose top is at 1078 or
                // lower counts as hidden, so the full screen height is used.
                switch (value)
                {
                    case TaskBarShowLocation.ShowTop:
                        {
                            // タスクバーが開いている サイズが 2pix より小さい場合は 閉じているものとして扱う
                            if (rect.Bottom <= 2)
                            {
                                m_IsShown = false;
                            }
                        }
                        break;

                    case TaskBarShowLocation.ShowLeft:
                        {
                            // タスクバーが開いている サイズが 2pix より小さい場合は 閉じているものとして扱う
                            if (rect.Right <= 2)
                            {
                                m_IsShown = false;
                            }
                        }
                        break;

                    case TaskBarShowLocation.ShowRight:
                        {
                            // タスクバーが開いている サイズが 2pix より小さい場合は 閉じているものとして扱う
                            if ((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 2) <= rect.Left)
                            {
                                m_IsShown = false;
                            }
                        }
                        break;

                    case TaskBarShowLocation.ShowBottom:
                        {
                            // タスクバーが開いている サイズが 2pix より小さい場合は 閉じているものとして扱う
                            if ((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 2) <= rect.Top)
                            {
                                m_IsShown = false;
                            }
                        }
                        break;
                }
            }

            // The edge is stored even when the taskbar is hidden, and the size and position steps
            // read it.
            m_location = value;
        }

        /// <summary>
        /// Only a shown taskbar on the left or right reduces the width. Example: 1920 minus a
        /// 60-pixel left bar gives 1860.
        /// </summary>
        private void GetWindowScreenWidth()
        {
            int val = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;

            switch (m_location)
            {
                case TaskBarShowLocation.ShowTop:
                    {

                    }
                    break;

                case TaskBarShowLocation.ShowLeft:
                case TaskBarShowLocation.ShowRight:
                    {
                        if (m_IsShown)
                        {
                            val = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - m_TaskBarWidth;
                        }
                    }
                    break;

                case TaskBarShowLocation.ShowBottom:
                    {

                    }
                    break;

                default:
                    break;
            }
            m_Width = val;
        }
        /// <summary>
        /// Only a shown taskbar on the top or bottom reduces the height. Example: 1080 minus a
        /// 40-pixel bar gives 1040.
        /// </summary>
        private void GetWindowScreenHeight()
        {
            int val = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

            switch (m_location)
            {
                case TaskBarShowLocation.ShowTop:
                case TaskBarShowLocation.ShowBottom:
                    {
                        if (m_IsShown)
                        {
                            val = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - m_TaskBarHeight;
                        }
                    }
                    break;

                default:
                    {

                    }
                    break;
            }
            m_Height = val;
        }

        /// <summary>
        /// A top or left taskbar moves the top-left corner by its size; right or bottom keep the
        /// origin at 0,0. Example: a 60-pixel left bar on 1920x1080 gives (60,0) to (1920,1080).
        /// </summary>
        private void GetWorkAreaPosition()
        {
            switch (m_location)
            {
                case TaskBarShowLocation.ShowTop:
                    {
                        m_TopLeftPoint.X = 0;
                        m_TopLeftPoint.Y = m_TaskBarHeight;
                        m_RightBottomPoint.X = m_Width;
                        m_RightBottomPoint.Y = m_Height + m_TaskBarHeight;
                    }
                    break;

                case TaskBarShowLocation.ShowLeft:
                    {
                        m_TopLeftPoint.X = m_TaskBarWidth;
                        m_TopLeftPoint.Y = 0;
                        m_RightBottomPoint.X = m_Width + m_TaskBarWidth;
                        m_RightBottomPoint.Y = m_Height;
                    }
                    break;

                case TaskBarShowLocation.ShowRight:
                case TaskBarShowLocation.ShowBottom:
                    {
                        m_TopLeftPoint.X = 0;
                        m_TopLeftPoint.Y = 0;
                        m_RightBottomPoint.X = m_Width;
                        m_RightBottomPoint.Y = m_Height;
                    }
                    break;

                default:
                    break;
            }
        }

        #region Public Method
        /// <summary>
        /// The order is required: the first step sets the edge and taskbar size, which the height
        /// and width steps use, and the position step needs both results.
        /// </summary>
        public void GetWorkArea()
        {
            GetTaskBarShowLocation();
            GetWindowScreenHeight();
            GetWindowScreenWidth();
            GetWorkAreaPosition();
        }
        #endregion
    }
}
