/*
 * Base class for opening an MP4 file. Show calls the overridable CoreShow, whose default asks the
 * Windows shell to open MP4Name with its associated program. The shell call uses the window handle
 * set through SetWindowHandle.
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.Resources;

namespace PbCore
{
    public abstract class MP4NormalGenerater :IMP4Generater
    {
        /// <summary>
        /// Stays IntPtr.Zero unless SetWindowHandle is called, in which case the shell call has no
        /// owner window.
        /// </summary>
        private IntPtr m_hwnd = IntPtr.Zero;
        private string m_mp4Name = string.Empty;
        protected MP4NormalGenerater(string mp4Name)
        {
            m_mp4Name = mp4Name;
        }
        /// <summary>
        /// 获得MP4媒体素材的文件名(完整的路径名)
        /// </summary>
        public virtual string MP4Name
        {
            get { return m_mp4Name; }
        }
        /// <summary>
        /// 播放MP4
        /// </summary>
        public void Show()
        {
            CoreShow();
        }

        public void SetWindowHandle(IntPtr hwnd)
        {
            m_hwnd = hwnd;
        }
        
        protected virtual void CoreShow()
        {
            int iRe = APIs.ShellExecute(m_hwnd, "open", m_mp4Name, "", "", (int)APIs.ShowWindowCommands.SW_SHOW);
            // ShellExecute returns a value below 32 on failure. The system text for the last error
            // is then formatted into a 200-character buffer and shown in a message box.
            if (iRe < 32)
            {
                StringBuilder sb = new StringBuilder(200);
                APIs.FormatMessage(APIs.FORMAT_MESSAGE_FROM_SYSTEM, IntPtr.Zero, APIs.GetLastError(), 0, sb, 200, 0);
                PbMessageBox.ShowMP4ShellMessage(sb.ToString());
            }
        }
    }
}
