/*
 * Tracks whether the current project's background music and media files are still reachable as
 * drives and the network come and go. Three sources feed it: WM_DEVICECHANGE messages from a hook
 * on a registered window, NetworkChange events, and a timer that polls removable drives. Each
 * source reduces its event to a path prefix and calls PortDisconnectProcess or
 * PortRecoveryProcess, which update IsAvailablePath and the music flag under one lock. Disconnects
 * raise PortStatusChanged and ShowDisconnectMessage once each, until ShowDisconnectInfo confirms
 * recovery or the user quits.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Interop;
using System.Collections.Generic;
using System.IO;
using Qualeno.DataSource.ProjectData;
using System.Runtime.InteropServices;
using System.Threading;

namespace PbCore
{
    public class PortStateManager
    {
        #region windows消息空间
        //设备状态改变消息
        private const int WM_DEVICECHANGE = 0x0219;
        //内存卡插入消息
        private const int DBT_DEVICEARRIVAL = 0x8000;
        //内存卡移除消息
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        //通讯消息结构的dbcv_devicetype值
        private const int DBT_DEVTYP_VOLUME = 0x02;
        /// <summary>
        /// 磁盘因弹出而没有立即安装（如光盘驱动器中没有光盘时）
        /// </summary>
        private const int DBTF_MEDIA = 0x0001;

        /// <summary>
        /// 设备改变信息广播结构体,1-2版
        /// 当设备插拔时传入C#程序的消息存储结构
        /// </summary>
        private struct DEV_BROADCAST_HDR
        {
            public uint dbch_size;
            public uint dbch_devicetype;
            public uint dbch_reserved;
        }
        /// <summary>
        /// 设备改变信息广播结构体(Logic VolumeMessage)3-5版
        /// </summary>
        private struct DEV_BROADCAST_VOLUME
        {
            /// <summary>
            /// Field order and widths follow the Win32 DEV_BROADCAST_VOLUME layout, because
            /// Marshal.PtrToStructure copies lParam into this struct by position.
            /// </summary>
            public uint dbcv_size;
            public uint dbcv_devicetype;
            public uint dbcv_reserved;
            /// <summary>
            /// Holds one bit per drive letter, with bit 0 for A.
            /// </summary>
            public uint dbcv_unitmask;
            public UInt16 dbcv_flags;
        }
        #endregion
        /// <summary>
        /// 可用端口发生变化的事件
        /// </summary>
        public event PortStatusChangedEventHandler PortStatusChanged;
        /// <summary>
        /// 可用端口状态发送事件
        /// </summary>
        public event RoutedEventHandler ShowDisconnectMessage;
        /// <summary>
        /// 定时发送消息时的监视集合
        /// </summary>
        private List<DriveWatcher> m_DriveCollect = new List<DriveWatcher>();

        /// <summary>
        /// Lock shared by the four path-checking and path-marking methods. The network event may
        /// arrive on a different thread from the window hook and the timer.
        /// </summary>
        private object m_Object = new object();
        /// <summary>
        /// 是否第一次网络变化标志
        /// </summary>
        private bool m_IsFirstNetworkRecovery = true;
        /// <summary>
        /// Drives are polled every 5000 ms until the first readiness change. After that, polling
        /// switches to 500 ms and stays there.
        /// </summary>
        private const int TIMER_INTERVAL_CLASS_A = 5000;
        private const int TIMER_INTERVAL_CLASS_B = 500;
        /// <summary>
        /// Milliseconds that SetAvailablePath sleeps, only on the first network recovery.
        /// </summary>
        private const int TIME_NETWORK_WAIT = 5000;

        /// <summary>
        /// UNC paths begin with two backslashes, so this prefix matches every material stored on a
        /// network share.
        /// </summary>
        private const string NETWORE_PORT_NUM = @"\\";

        private static bool m_IsInstance;
        private static PortStateManager m_PortStateManager;

        /// <summary>
        /// Network and removable-drive monitoring start as soon as the instance exists. Only
        /// device-change messages wait for RegisterWindow.
        /// </summary>
        private PortStateManager()
        {
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChangedProcess);
            MSCardWatcherInitial();
        }
        /// <summary>
        /// 获得端口状态管理器
        /// </summary>
        public static PortStateManager GetPortStateManager()
        {
            if (m_IsInstance == false)
            {
                m_IsInstance = true;
                m_PortStateManager = new PortStateManager();
            }
            return m_PortStateManager;
        }
        /// <summary>
        /// 注册消息Owner，将Hook挂接到windows消息队列中
        /// </summary>
        public void RegisterWindow(Window win)
        {
            // A null window is ignored. Any window already hooked is released first, so at most
            // one window is hooked at a time.
            if (win == null)
            {
                return;
            }
            if (m_CurrentWindow != null)
            {
                ReleaseHookResource();
            }
            InitialHook(win);            
        }
        /// <summary>
        /// 撤销HOOK
        /// </summary>
        public void UnregisterWindow()
        {
            if (m_CurrentWindow != null)
            {
                ReleaseHookResource();
            }
        }
        /// <summary>
        /// 设置消息框Owner
        /// </summary>
        public void SetMessageOwnerWindow(Window win)
        {
            // Null is ignored. RegisterWindow overwrites this owner and releasing the hook clears
            // it, so call this after RegisterWindow.
            if (win != null)
            {
                m_MessageOwnerWindow = win;
            }
        }
        /// <summary>
        /// 暂时监控文件可用状态
        /// </summary>
        public void SuspendMonitor()
        {
            // While suspended, disconnects still mark paths invalid but raise neither event and
            // leave the send-once flags unset.
            m_IsSuspend = true;
        }
 
        /// <summary>
        /// 恢复监控文件可用状态
        /// </summary>
        public void ResumeMonitor()
        {
            m_IsSuspend = false;
            // Anything lost while suspended is reported here once, with a null sender and null
            // arguments, whatever the state of the send-once flags.
            if (JudgeFileAvailable() == false)
            {
                if (ShowDisconnectMessage != null)
                {
                    ShowDisconnectMessage(null, null);
                }
            }    
        }
   
        /// <summary>
        /// 释放资源
        /// </summary>
        public void ReleaseResource()
        {
            // A new delegate for the same instance method compares equal to the subscribed one, so
            // this unsubscribes it.
            NetworkChange.NetworkAvailabilityChanged -= new NetworkAvailabilityChangedEventHandler(NetworkChangedProcess);
            MSCardReleaseResource();
            ReleaseHookResource();
        }

        /// <summary>
        /// Kept so the same delegate added to the HwndSource can be removed later.
        /// </summary>
        private HwndSourceHook m_HwndSourceHook;
        private HwndSource m_HwndSource;
        private Window m_CurrentWindow;
        private Window m_MessageOwnerWindow;

        private bool m_IsHasInvalidMusicFile;
        private bool m_IsMessageShowed;
        private bool m_IsSuspend;
        private bool m_IsExit;

        private bool m_IsTimeProcess;
        private bool m_IsQuickWatcher;
        /// <summary>
        /// A Windows Forms timer, so Tick is raised through the message loop of the thread that
        /// created it.
        /// </summary>
        private System.Windows.Forms.Timer m_Timer;

        #region 注册管理

        private void InitialHook(Window win)
        {
            m_CurrentWindow = win;
            m_MessageOwnerWindow = win;
            IntPtr hWnd = GetWindowHandle(m_CurrentWindow);
            // WindowInteropHelper returns IntPtr.Zero before the window has an HWND. In that case
            // m_CurrentWindow is still set but no hook is added, so register the window after its
            // handle exists.
            if (hWnd != IntPtr.Zero)
            {
                m_HwndSource = HwndSource.FromHwnd(hWnd);
                if (m_HwndSource != null)
                {
                    m_HwndSourceHook = new HwndSourceHook(MessageHook);
                    m_HwndSource.AddHook(m_HwndSourceHook);
                }
            }
        }

        private void ReleaseHookResource()
        {
            // Removes the hook only if one was added. Both window references are cleared either
            // way.
            if (m_HwndSourceHook != null && m_HwndSource != null)
            {
                m_HwndSource.RemoveHook(m_HwndSourceHook);
                m_HwndSource = null;                
            }
            m_CurrentWindow = null;
            m_MessageOwnerWindow = null;
        }
        #endregion

        #region  动态侦测
        /// <summary>
        /// 判断当前使用的资源是否可用
        /// </summary>
        public bool JudgeFileAvailable()
        {
            // Returns false if the music was flagged invalid, if a port error arrived since the
            // flag was last cleared (the flag is consumed here), or if any material is
            // unavailable. That flag is read inside the loop, so with an empty material list it is
            // neither read nor cleared.
            bool result = true;
            MaterialAdvanceCollection materialList = PbMaterialMgr.GetMaterialCollection();
            lock (m_Object)
            {
                if (m_IsHasInvalidMusicFile)
                {
                    result = false;
                }
                if (result == true)
                {
                    foreach (IMaterialAdvanceBase obj in materialList)
                    {
                        if (m_IsNewPortError)
                        {
                            m_IsNewPortError = false;
                            result = false;
                            break;
                        }
                        if (obj.IsAvailablePath == false)
                        {
                            result = false;
                            break;
                        }
                    }
                }   
            }
            return result;
        }
        /// <summary>
        /// 弹出端口断开消息
        /// </summary>
        public void ShowDisconnectInfo()
        {
            // Reentry guard: a nested call returns at once and leaves the decision to the loop
            // already running.
            if (m_IsMessageShowed)
            {
                return;
            }
            bool exit = false;
            MessageBoxResult result = MessageBoxResult.None;
            m_IsMessageShowed = true;  
            while(exit == false)
            {
                // Cleared before each prompt, so only a port error arriving while the dialog is
                // open makes the next check fail even when the paths look fine.
                m_IsNewPortError = false;
                result = PbMessageBox.ShowPortDisconnectInfo((IMessageBoxParent)m_MessageOwnerWindow);
                if (MessageBoxResult.OK == result)
                {
                    // If the user answers OK and everything is reachable, both send-once flags are
                    // reset so the next disconnect raises its events again, and
                    // PortStatusChanged(true) announces recovery. Otherwise the prompt repeats.
                    exit = JudgeFileAvailable();
                    if (exit)
                    {
                        m_IsSendedPortErrorEvent = false;
                        m_IsSendedShowMessageEvent = false;
                        if (PortStatusChanged != null)
                        {
                            PortStatusChanged(null, new PortStatusChangedEventArgs(true));
                        }
                    }                                        
                }
                else
                {
                    // Any other answer marks exit, calls PbProjectMgr.ResetProjectChanged, stops
                    // all monitoring and shuts the application down.
                    exit = true;
                    m_IsExit = true;
                    PbProjectMgr.ResetProjectChanged();
                    ReleaseResource();
                    Application.Current.Shutdown();                    
                }
            }
            m_IsMessageShowed = false;
        }
        /// <summary>
        /// 是否退出后的标志
        /// </summary>
        public bool IsExit
        {
            get { return m_IsExit; }
        }

        /// <summary>
        ///  获取窗体句柄
        /// </summary>
        private IntPtr GetWindowHandle(Window window)
        {
            WindowInteropHelper helper = new WindowInteropHelper(window);
            return helper.Handle;
        }
        /// <summary>
        /// 消息处理
        /// </summary>
        private IntPtr MessageHook(IntPtr hwnd, int msg,IntPtr wParam,IntPtr lParam,ref bool handled)
        {
            // Only WM_DEVICECHANGE is inspected. Zero is returned and handled stays false, so
            // every message still reaches normal processing.
            switch (msg)
            {
                case WM_DEVICECHANGE:
                    JudgeDeviceState(hwnd, wParam, lParam);
                    break;
            }
            return IntPtr.Zero;
        }
        /// <summary>
        /// 判断是否有磁盘设备移除
        /// </summary>
        private void JudgeDeviceState(IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            //没有数据
            if (lParam == IntPtr.Zero)
            {
                return;
            }
            // Any exception while reading the broadcast or updating state is swallowed here, so it
            // does not escape the window procedure.
            try
            {
                char letter;//盘符
                //设备改变信息广播结构体(Logic VolumeMessage),3-5版
                DEV_BROADCAST_VOLUME volumeMessage = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(lParam, typeof(DEV_BROADCAST_VOLUME));
                // wParam carries the event type. lParam is read as a volume struct before its type
                // is known, so dbcv_devicetype is checked before the mask is used.
                switch (wParam.ToInt32())
                {
                    //收到USB磁盘上线消息
                    case DBT_DEVICEARRIVAL:
                        //检测消息类型是否符合条件
                        if (volumeMessage.dbcv_devicetype == DBT_DEVTYP_VOLUME)
                        {
                            // Only the lowest drive letter in the mask is handled, even if the
                            // broadcast covers several volumes.
                            letter = FirstDriveFromMask(volumeMessage.dbcv_unitmask);
                            PortRecoveryProcess(letter.ToString());
                        }
                        break;
                    //收到USB磁盘下线消息,此时U盘实际上已被移除
                    case DBT_DEVICEREMOVECOMPLETE:
                        if (volumeMessage.dbcv_devicetype == DBT_DEVTYP_VOLUME)
                        {
                            letter = FirstDriveFromMask(volumeMessage.dbcv_unitmask);
                            PortDisconnectProcess(letter.ToString());
                        }
                        break;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region MSCardWatcher

        /// <summary>
        /// 创建移动盘轮询机制管理器
        /// </summary>
        private void MSCardWatcherInitial() 
        {
            //枚举驱动器
            DriveInfo[] drives = DriveInfo.GetDrives();
            DriveWatcher driveWatcher;
            //将驱动器的类型为移动盘的对象进行存储
            foreach (DriveInfo item in drives)
            {
                // Only drives that are removable at construction are polled. Drives added later
                // are seen only through device-change messages.
                if (DriveType.Removable == item.DriveType)
                {
                    // The current IsReady is the baseline, so a drive already absent at start does
                    // not trigger a disconnect.
                    driveWatcher = new DriveWatcher(item, item.IsReady);
                    m_DriveCollect.Add(driveWatcher);
                }
            }
            //如果发现移动盘
            if (m_DriveCollect.Count > 0)
            {
                // The timer is created only when a removable drive was found. Otherwise m_Timer
                // stays null, which MSCardReleaseResource checks for.
                m_Timer = new System.Windows.Forms.Timer();
                m_Timer.Interval = TIMER_INTERVAL_CLASS_A;
                m_Timer.Tick += new EventHandler(TimerEventProcessor);
                m_Timer.Start();
            }
        }
        /// <summary>
        /// 销毁移动盘轮询机制管理器
        /// </summary>
        private void MSCardReleaseResource()
        {
            if (m_Timer != null)
            {
                m_Timer.Stop();
                m_Timer.Tick -= new EventHandler(TimerEventProcessor);
            }
            m_DriveCollect.Clear();
        }

        #endregion

        #region 数据预处理（通讯,提炼）
        /// <summary>
        /// 从掩码中获取输出端口
        /// </summary>
        private char FirstDriveFromMask(uint unitmask)
        {
            // Returns 'A' plus the index of the lowest set bit among the low 26. Example: mask 0x4
            // shifts twice before bit 0 is set, so i is 2 and the result is 'C'. Mask 0x18 gives
            // 'D'. A mask with none of these bits set ends at i = 26, one past 'Z'.
            char first = 'A';
            uint i = 0;
            for (; i < 26; ++i)
            {
                if ((unitmask & 0x1) == 0x1)
                {
                    break;
                }
                unitmask = unitmask >> 1;
            }
            return (char)(i + first);
        }
        /// <summary>
        /// 处理网络收发变化
        /// </summary>
        private void NetworkChangedProcess(object sender, NetworkAvailabilityEventArgs e)
        {
            if (e.IsAvailable)
            {
                PortRecoveryProcess(NETWORE_PORT_NUM);                
            }
            else
            { 
                PortDisconnectProcess(NETWORE_PORT_NUM);
            }
        }
        /// <summary>
        /// 处理端口断开
        /// </summary>
        private void PortDisconnectProcess(string port)
        {

            // Acts only if the music or a material lies on this prefix, or if a material is
            // already unavailable. It sets the new-error flag and raises PortStatusChanged(false),
            // then marks the paths and raises ShowDisconnectMessage, so handlers of the message
            // see the marks. Each event fires at most once until ShowDisconnectInfo resets its
            // flag, and neither fires while suspended.
            if (QuickTestAvailablePath(port))
            {
                m_IsNewPortError = true;
                if (PortStatusChanged != null && m_IsSendedPortErrorEvent == false&&m_IsSuspend==false)
                {
                    m_IsSendedPortErrorEvent = true;
                    PortStatusChanged(null, new PortStatusChangedEventArgs(false));
                }           
                SetInvalidPath(port);
                if (ShowDisconnectMessage != null && m_IsSendedShowMessageEvent == false&&m_IsSuspend==false)
                {
                    m_IsSendedShowMessageEvent = true;
                    ShowDisconnectMessage(null, null);
                }                
            }
        }
        /// <summary>
        /// 处理端口恢复
        /// </summary>
        private void PortRecoveryProcess(string port)
        {
            // Recovery only re-marks paths and raises no event. Recovery is announced from
            // ShowDisconnectInfo after the user confirms.
            SetAvailablePath(port);     
        }

        /// <summary>
        /// 快速测试路径有效性
        /// </summary>
        private bool QuickTestAvailablePath(string pathHead)
        {
            // Returns true if the music path or any material path starts with pathHead, for
            // example a path beginning E:\ with prefix "E". It also returns true as soon as any
            // material is already unavailable.
            bool result = false;
            MaterialAdvanceCollection materialList = PbMaterialMgr.GetMaterialCollection();
            lock (m_Object)
            {
                if (string.IsNullOrEmpty(PbProjectMgr.CurrentPlayBGMPath) == false)
                {
                    if (PbProjectMgr.CurrentPlayBGMPath.StartsWith(pathHead))
                    {
                        result = true;
                    }
                }
                if (result == false)
                {
                    foreach (IMaterialAdvanceBase obj in materialList)
                    {
                        if (obj.IsAvailablePath == false)
                        {
                            result = true;
                            break;
                        }
                        if (obj.FilePath.StartsWith(pathHead))
                        {
                            result = true;
                            break;
                        }
                    }
                }   
            }
            return result;
        }
        /// <summary>
        /// 标记失效端口
        /// </summary>
        private void SetInvalidPath(string pathHead)
        {
            // Flags the music if its path starts with pathHead and turns off IsAvailablePath for
            // every available material on that prefix.
            MaterialAdvanceCollection materialList = PbMaterialMgr.GetMaterialCollection();
            lock (m_Object)
            {
                if (string.IsNullOrEmpty(PbProjectMgr.CurrentPlayBGMPath) == false)
                {
                    if (PbProjectMgr.CurrentPlayBGMPath.StartsWith(pathHead))
                    {
                        m_IsHasInvalidMusicFile = true;
                    }
                }
                foreach (IMaterialAdvanceBase obj in materialList)
                {
                    if (obj.IsAvailablePath == true)
                    {
                        if (obj.FilePath.StartsWith(pathHead))
                        {
                            obj.IsAvailablePath = false;
                        }
                    }
                }
            }   
        }
        /// <summary>
        /// 标记可用端口
        /// </summary>
        private void SetAvailablePath(string pathHead)
        {
            string playFile = PbProjectMgr.CurrentProject.AudioFile;
            MaterialAdvanceCollection materialList = PbMaterialMgr.GetMaterialCollection();
            lock (m_Object)
            {
                // The music flag clears only if the music path is on this prefix and its file
                // exists again.
                if (m_IsHasInvalidMusicFile == true)
                {
                    if (string.IsNullOrEmpty(PbProjectMgr.CurrentPlayBGMPath) == false)
                    {
                        if (PbProjectMgr.CurrentPlayBGMPath.StartsWith(pathHead))
                        {
                            if (System.IO.File.Exists(PbProjectMgr.CurrentPlayBGMPath))
                            {
                                m_IsHasInvalidMusicFile = false;
                            }
                        }
                    }
                }
                // The sleep runs inside the lock, so the other locked checks wait for it as well.
                if (m_IsFirstNetworkRecovery == true&&pathHead.Equals(NETWORE_PORT_NUM))
                {
                    m_IsFirstNetworkRecovery = false;
                    Thread.Sleep(TIME_NETWORK_WAIT);
                }
                // A material is re-enabled only if it is on this prefix and File.Exists finds it.
                // A reconnected drive that lacks the file therefore keeps it unavailable.
                foreach (IMaterialAdvanceBase obj in materialList)
                {
                    if (obj.IsAvailablePath == false)
                    {
                        if (obj.FilePath.StartsWith(pathHead))
                        {
                            if (System.IO.File.Exists(obj.FilePath))
                            {
                                obj.IsAvailablePath = true;
                            }
                        }
                    }
                }   
            }
        }
        #endregion

        #region Condition

        /// <summary>
        /// 是否已经重新发生端口不可用的标志
        /// </summary>
        private bool m_IsNewPortError;
        /// <summary>
        /// 是否送发过端口可用性改变事件的标志
        /// </summary>
        private bool m_IsSendedPortErrorEvent;
        /// <summary>
        /// 是否送发过全局窗口管理消息的标志
        /// </summary>
        private bool m_IsSendedShowMessageEvent;

        #endregion

        /// <summary>
        /// 处理时间消息
        /// </summary>
        private void TimerEventProcessor(object sender, EventArgs e)
        {
            // Reentry guard, cleared in finally even when processing throws.
            if (m_IsTimeProcess)
            {
                return;
            }
            try
            {
                m_IsTimeProcess = true;
                foreach (DriveWatcher item in m_DriveCollect)
                {
                    // The stored state is updated before the change is handled, so each flip is
                    // handled once.
                    if (item.DriveInformation.IsReady != item.LastDriveState)
                    {
                        item.LastDriveState = item.DriveInformation.IsReady;
                        // The first change on any drive switches polling to 500 ms for good.
                        if (m_IsQuickWatcher == false)
                        {
                            m_IsQuickWatcher = true;
                            m_Timer.Stop();
                            m_Timer.Interval = TIMER_INTERVAL_CLASS_B;
                            m_Timer.Start();
                        }
                        if (item.DriveInformation.IsReady == true)
                        {
                            // A Name such as E:\ gives the prefix "E", the same form
                            // FirstDriveFromMask produces.
                            PortRecoveryProcess(item.DriveInformation.Name.Substring(0, 1));
                        }
                        else
                        {
                            PortDisconnectProcess(item.DriveInformation.Name.Substring(0, 1));
                        }

                    }
                }
            }
            catch
            {
            }
            finally
            {
                m_IsTimeProcess = false;
            }
        }
    }
}
