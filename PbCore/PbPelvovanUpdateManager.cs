/*
 * Runs update-service requests on one background worker thread. Public methods enqueue a
 * CommandObject and wake the worker, which dequeues commands in order, calls the matching
 * PELVOVANUpdate function and reports the outcome through static events with a null sender.
 * CreateCommandThread must run first, because it creates the queue, both wait handles, and the
 * application id and title that every call passes on. CloseCommandThread stops the loop. All state
 * is static and shared between caller threads and the worker, so event handlers run on the worker
 * thread. GoToHomePageByID and InstallUpdating run directly on the caller's thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System.Threading;

using SEnv = PbCore.PBEnvironment;
using PbResource;

namespace PbCore
{
    /// <summary>
    /// pelvovanUpdate控制逻辑处理
    /// </summary>
    public class PbPelvovanUpdateManager
    {
        /// <summary>
        /// FAILED, IS_OK, OPER_SUCCEED and S_VU_OK are all 0. Each comparison with them below is
        /// therefore a test for a zero or nonzero result.
        /// </summary>
        private const Int16 FAILED = 0; 
        private const Int16 IS_OK = 0; //pelvovan update介面回传成功码
        private const Int16 OPER_SUCCEED = 0; 
        private const Int16 E_UV_FAIL = 3;
        private const Int16 S_VU_UNKNOWN = 10;
        private const Int16 S_VU_OK = 0;

        /// <summary>
        /// GetPelvovanUpdateString accepts these string ids: 2000 selects the update menu name and
        /// 2001 the home page menu name. INVALID_ID marks commands that carry no string id. In
        /// DownLoadInfo it also marks a manual check interval.
        /// </summary>
        private const int PELVOVAN_UPDATE_ID = 2000;
        private const int PELVOVAN_HOME_PAGE_ID = 2001;
        private const int INVALID_ID = -1;

        /// <summary>
        /// Name of a machine-wide mutex, shown by the Global\ prefix. InstallUpdating treats its
        /// existence as an update install in progress.
        /// </summary>
        private const string UPDATE_MUTEX_NAME = @"Global\PELVOVAN_CREATION_COMMON";
        private const string TITLE_FORMAT = "{0} {1}";

        /// <summary>
        /// m_WaitHandle wakes the worker when work arrives. m_InstallHandle is manual-reset and is
        /// set after each InstallInfo run, so it stays signalled until someone calls Reset.
        /// </summary>
        private static EventWaitHandle m_WaitHandle;
        private static EventWaitHandle m_InstallHandle;
        private static string m_AppId; //id
        private static string m_AppTitle; //名称
        /// <summary>
        /// The queue is shared with the worker and is locked on itself for every enqueue, dequeue
        /// and clear.
        /// </summary>
        private static Queue<CommandObject> m_CommandQueue; //命令队列

        #region DLL Import
        /// <summary>
        /// Entry points of PELVOVANUpdate.dll, called with the cdecl convention. Strings cross as
        /// BSTRs, and the ref Int16 parameters receive output values.
        /// </summary>
        [DllImport("PELVOVANUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int16 DetectPELVOVANUpdataAvailable();

        [DllImport("PELVOVANUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int16 DetectPELVOVANUpdataInstalled();

        [DllImport("PELVOVANUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int16 GotoHomePage(IntPtr hWnd, [MarshalAs(UnmanagedType.BStr)]string strApplicationID, [MarshalAs(UnmanagedType.BStr)]string bstrAppTitle);

        [DllImport("PELVOVANUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.BStr)]
        private static extern string GetUpdataMenuName();

        [DllImport("PELVOVANUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.BStr)]
        private static extern string GetHomePageMenuName();

        [DllImport("PELVOVANUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int16 DetectHomepageAvailable([MarshalAs(UnmanagedType.BStr)]string bstrApplicationID, ref Int16 vbValid);

        [DllImport("PELVOVANUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int16 CheckforUpdata(IntPtr hWnd, [MarshalAs(UnmanagedType.BStr)]string bstrApplicationID, [MarshalAs(UnmanagedType.BStr)]string bstrAppTitle, [MarshalAs(UnmanagedType.BStr)] string bstrMsg);

        [DllImport("PELVOVANUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int16 GetSupportInfo([MarshalAs(UnmanagedType.BStr)]string bstrApplicationID, ref Int16 vbDownload);

        [DllImport("PELVOVANUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int16 ShowUpdataInfo(IntPtr hWnd, [MarshalAs(UnmanagedType.BStr)]string bstrAppID, [MarshalAs(UnmanagedType.BStr)]string bstrAppTitle, [MarshalAs(UnmanagedType.BStr)] string bstrMsg);

        [DllImport("PELVOVANUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int16 CancelUpdata([MarshalAs(UnmanagedType.BStr)]string bstrApplicationID);

        [DllImport("PELVOVANUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int16 GetUndoCheckState(ref Int16 vbUndoCheck);

        #endregion

        #region Event

        /// <summary>
        /// 发送检查更新链接文本
        /// </summary>
        public static event EventHandler<StringEventArgs> GetStringed;

        /// <summary>
        /// 菜单状态获取链接
        /// </summary>
        public static event EventHandler<MenuItemEventArgs> MenuItemed;

        /// <summary>
        /// 操作失败截获连接
        /// </summary>
        public static event EventHandler<ErrorEventArgs> OccurErrored;

        /// <summary>
        /// 下载取消开始连接
        /// </summary>
        public static event EventHandler<DownloadCancelEventArgs> Canceled;
        #endregion

        #region Creat and Close Thread
        /// <summary>
        /// CreateCommandThread sets this true and CloseCommandThread sets it false. The worker loop
        /// runs only while it is true, and a repeated CreateCommandThread call does nothing while
        /// it is true.
        /// </summary>
        private static bool m_IsInit = false;
        /// <summary>
        /// 创建命令处理线程
        /// </summary>
        public static void CreateCommandThread()
        {
            if (!m_IsInit)
            {
                // The worker is a background thread, so it does not keep the process alive at
                // exit. The queue, handles and flag are all set before Start, so the loop finds
                // them ready on its first pass.
                Thread commandThread = new Thread(CommandManage);

                m_WaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
                m_InstallHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
                commandThread.IsBackground = true;
                m_CommandQueue = new Queue<CommandObject>();
                m_IsInit = true;
                m_AppId = SEnv.ApplicationId;
                // The title is the two loaded strings joined by one space, so "A" and "B" give "A
                // B". It is passed as the application title on every dialog call.
                m_AppTitle = string.Format(TITLE_FORMAT, StringLoader.GlobalStringLoader.GetString("D_VER_STR_4"), StringLoader.GlobalStringLoader.GetString("PB_CMMN_PROGRAM_NAME"));

                commandThread.Start();
            }
        }

        /// <summary>
        /// 关闭线程等待
        /// </summary>
        public static void CloseCommandThread()
        {
            // Clearing the flag first lets the worker leave its loop at its next check. Waiting
            // commands are dropped. If none are waiting, the worker may be blocked in WaitOne, so
            // it is signalled to wake, see the cleared flag and exit.
            m_IsInit = false;

            lock (m_CommandQueue)
            if (m_CommandQueue.Count > 0)
            {
                m_CommandQueue.Clear();
            }
            else
            {
                m_WaitHandle.Set();
            }

            // The handle is closed right after signalling; the worker thread is not joined.
            m_WaitHandle.Close();
        }

        #endregion

        #region 线程命令管理

        /// <summary>
        /// 获取入队操作
        /// </summary>
        public static void GetPelvovanUpdateStringByID(int strID)
        {
            // The worker blocks only when the queue is empty, so a signal is needed only when this
            // enqueue makes an empty queue non-empty. With the AutoReset handle, one Set releases
            // one wait. Both branches enqueue the same command.
            lock (m_CommandQueue)
            if (m_CommandQueue.Count > 0)
            {
                m_CommandQueue.Enqueue(new CommandObject(strID, PelvovanUpdateCommand.GetStringCommand, IntPtr.Zero));
            }
            else
            {
                m_CommandQueue.Enqueue(new CommandObject(strID, PelvovanUpdateCommand.GetStringCommand, IntPtr.Zero));

                m_WaitHandle.Set();
            }
        }

        /// <summary>
        /// 打开HomePage
        /// </summary>
        /// <param name="hWnd"></param>
        public static void GoToHomePageByID(IntPtr hWnd)
        {
            // Runs synchronously on the calling thread rather than through the queue. The caller
            // blocks until GotoHomePage returns, and OccurErrored is raised on this thread.
            GoToHomePage(hWnd);
        }

        /// <summary>
        /// 最新ソフトウェア確認後，下载程序
        /// </summary>
        /// <param name="hWnd">应用程序的重绘窗口handle，用来作为确认检查更新菜单对话框的Owner</param>
        public static void UpdateSoftWareByID(IntPtr hWnd)
        {
            // Same enqueue-and-signal pattern as GetPelvovanUpdateStringByID. hWnd travels with
            // the command and becomes the owner of the update check dialog.
            lock (m_CommandQueue)
            if (m_CommandQueue.Count > 0)
            {
                m_CommandQueue.Enqueue(new CommandObject(INVALID_ID, PelvovanUpdateCommand.UpdateCommand, hWnd));
            }
            else
            {
                m_CommandQueue.Enqueue(new CommandObject(INVALID_ID, PelvovanUpdateCommand.UpdateCommand, hWnd));
                m_WaitHandle.Set();
            }
        }

        /// <summary>
        /// 打开HomePage后，Download对话框出现
        /// </summary>
        public static void DownLoadInfoByID()
        {
            // Queues a support-info query that respects the auto-check interval. The result comes
            // back through OccurErrored with DownloadCommand.
            lock (m_CommandQueue)
            if (m_CommandQueue.Count > 0)
            {
                m_CommandQueue.Enqueue(new CommandObject(INVALID_ID, PelvovanUpdateCommand.DownloadCommand, IntPtr.Zero));
            }
            else
            {
                m_CommandQueue.Enqueue(new CommandObject(INVALID_ID, PelvovanUpdateCommand.DownloadCommand, IntPtr.Zero));
                m_WaitHandle.Set();
            }
        }

        /// <summary>
        /// 下载Download后打开安装窗口
        /// </summary>
        public static void InstallInfoByID(IntPtr hWnd)
        {
            // Queues the update info dialog owned by hWnd. Completion is signalled through
            // m_InstallHandle rather than an event.
            lock (m_CommandQueue)
            if (m_CommandQueue.Count > 0)
            {
                m_CommandQueue.Enqueue(new CommandObject(INVALID_ID, PelvovanUpdateCommand.InstallCommand, hWnd));
            }
            else
            {
                m_CommandQueue.Enqueue(new CommandObject(INVALID_ID, PelvovanUpdateCommand.InstallCommand, hWnd));

                m_WaitHandle.Set();
            }
        }

        /// <summary>
        /// 取消download操作
        /// </summary>
        public static void CancelDownLoadByID()
        {

        }

        /// <summary>
        /// 菜单状态获取入队
        /// </summary>
        public static void MenuItemEnable()
        {
            // Queues the four capability checks; the answer arrives through MenuItemed.
            lock (m_CommandQueue)
            if (m_CommandQueue.Count > 0)
            {
                m_CommandQueue.Enqueue(new CommandObject(INVALID_ID, PelvovanUpdateCommand.MenuEnableCommand, IntPtr.Zero));
            }
            else
            {
                m_CommandQueue.Enqueue(new CommandObject(INVALID_ID, PelvovanUpdateCommand.MenuEnableCommand, IntPtr.Zero));
                m_WaitHandle.Set();
            }
        }

        /// <summary>
        /// 检查是否正在安装更新
        /// </summary>
        public static bool InstallUpdating
        {
            get
            {
                bool createdMutex;
                // Requests ownership of the named mutex. createdMutex is false when the mutex
                // already exists, and the property then returns true. The handle is closed at
                // once, because only the mutex's existence is tested.
                Mutex m = new Mutex(true, UPDATE_MUTEX_NAME, out createdMutex);

                m.Close();

                return !createdMutex;
            }
        }

        #endregion

        /// <summary>
        /// 线程处理方法
        /// </summary>
        private static void CommandManage()
        {
            // Loops until CloseCommandThread clears m_IsInit. When the queue looks empty, the
            // thread blocks on the AutoReset handle. After waking it dequeues under the lock and
            // may still find nothing, for example after CloseCommandThread cleared the queue. In
            // that case command stays null and the loop re-checks the flag.
            while (m_IsInit)
            {
                if (m_CommandQueue.Count == 0)
                {
                    m_WaitHandle.WaitOne();
                }
                CommandObject command = null;
                lock (m_CommandQueue)
                {
                    if (m_CommandQueue.Count > 0)
                    {
                        command = m_CommandQueue.Dequeue();
                    }
                }
                if (command != null)
                {
                    // Each command runs to completion before the next is dequeued, so commands
                    // execute one at a time in enqueue order.
                    switch (command.Command)
                    {
                        case PelvovanUpdateCommand.GetStringCommand:
                            GetPelvovanUpdateString(command.StrID);
                            break;

                        case PelvovanUpdateCommand.HomePageCommand:
                            GoToHomePage(command.Wind);
                            break;

                        case PelvovanUpdateCommand.DownloadCommand:
                            DownLoadInfo();
                            break;

                        case PelvovanUpdateCommand.InstallCommand:
                            InstallInfo(command.Wind);
                            break;

                        case PelvovanUpdateCommand.MenuEnableCommand:
                            MenuEnable();
                            break;

                        case PelvovanUpdateCommand.UpdateCommand:
                            UpdateSoftWare(command.Wind);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 检查当前用户是否属于管理员组
        /// </summary>
        private static bool CheckAmdinGroupUser()
        {
            // Delegates to the helper facade. MenuEnable uses the answer to decide whether the
            // update menu can be enabled.
            return PbFacadeManager.CreateHelperFacde().CheckAdminGroupUser();
        }

        /// <summary>
        /// 检查vaio update是否安装
        /// </summary>
        private static bool CheckPelvovanUpdateInstalled()
        {
            // An exception is treated like a zero result. Only a nonzero return reports the
            // service as installed; for example, 1 gives true and 0 gives false.
            Int16 result = FAILED;

            try
            {
                result = PELVOVANUpdate.DetectPELVOVANUpdataInstalled();
            }
            catch (Exception)
            {
                result = FAILED;
            }


            return !(result == FAILED);
        }

        /// <summary>
        /// 检查当前机种vaio update能否用
        /// </summary>
        private static bool CheckPELVOVANUpdataAvailable()
        {
            // Same rule as the installed check: a nonzero return means available, and zero or an
            // exception means not.
            Int16 result = FAILED;

            try
            {
                result = PELVOVANUpdate.DetectPELVOVANUpdataAvailable();
            }
            catch (Exception)
            {
                result = FAILED;
            }

            return !(result == FAILED);
        }

        /// <summary>
        /// 检查当前机种HomePage有否登录
        /// </summary>
        private static bool DetectHomepageAvailable()
        {
            // The return value is ignored and the vbValid output decides. A nonzero flag means the
            // home page is registered; a zero flag or an exception means it is not.
            Int16 result = FAILED;

            try
            {
                PELVOVANUpdate.DetectHomepageAvailable(m_AppId, ref result);
            }
            catch (Exception)
            {
                result = FAILED;
            }

            return !(result == FAILED);
        }

        /// <summary>
        /// 打开HomePage
        /// </summary>
        private static void GoToHomePage(IntPtr appWnd)
        {
            // Starts as E_UV_FAIL, so an exception reports 3. OccurErrored fires after every
            // attempt, success included, with GotoHomePage's raw return code.
            Int16 result = E_UV_FAIL;

            try
            {
                result = PELVOVANUpdate.GotoHomePage(appWnd, m_AppId, m_AppTitle);
            }
            catch (Exception)
            { }

            if (OccurErrored != null)
            {
                OccurErrored(null, new ErrorEventArgs(PelvovanUpdateCommand.HomePageCommand, result));
            }
        }

        /// <summary>
        /// 检查最新的版本，更新检查
        /// </summary>
        private static void UpdateSoftWare(IntPtr appWnd)
        {
            // The reported result is 0 only when CheckforUpdata returns 0 and GetUndoCheckState
            // then writes 0. A nonzero undo state or any exception gives E_UV_FAIL (3). A nonzero
            // CheckforUpdata return, such as 5, is passed on unchanged.
            Int16 result = E_UV_FAIL;

            try
            {
                string message = StringLoader.GlobalStringLoader.GetString("CMN_VSSU_STR_1");
                result = PELVOVANUpdate.CheckforUpdata(appWnd, m_AppId, m_AppTitle, message);

                if (result == OPER_SUCCEED)
                {
                    PELVOVANUpdate.GetUndoCheckState(ref result);

                    if (result == IS_OK)
                    {
                        result = OPER_SUCCEED;
                    }
                    else
                    {
                        result = E_UV_FAIL;
                    }
                }
            }
            catch (Exception)
            {
                result = E_UV_FAIL;
            }

            if (OccurErrored != null)
            {
                OccurErrored(null, new ErrorEventArgs(PelvovanUpdateCommand.UpdateCommand, result));
            }
        }

        /// <summary>
        /// 取消下载
        /// </summary>
        private static void CancelDownLoad()
        {
            // A nonzero CancelUpdata return passes true to DownloadCancelEventArgs, and zero
            // passes false. Exceptions from CancelUpdata are not caught here.
            Int16 result = PELVOVANUpdate.CancelUpdata(m_AppId);

            if (Canceled != null)
            {
                if (result != OPER_SUCCEED)
                {
                    Canceled(null, new DownloadCancelEventArgs(true));
                }
                else
                {
                    Canceled(null, new DownloadCancelEventArgs(false));
                }
            }
        }

        /// <summary>
        /// 获取创建更新菜单名称
        /// </summary>
        private static void GetPelvovanUpdateString(int strId)
        {
            string resultString = string.Empty;
            try
            {
                // Only ids 2000 and 2001 fetch a name; any other id leaves the string empty.
                switch (strId)
                {
                    case PELVOVAN_UPDATE_ID:
                        resultString = PELVOVANUpdate.GetUpdataMenuName();
                        break;
                    case PELVOVAN_HOME_PAGE_ID:
                        resultString = PELVOVANUpdate.GetHomePageMenuName();
                        break;
                    default:
                        break;
                }

            }
            catch (Exception)
            {
                resultString = string.Empty;
            }


            // No event is raised for an empty or null name or a failed call, so subscribers get
            // nothing back in those cases. The id is echoed so a handler can tell which menu the
            // text belongs to.
            if (!string.IsNullOrEmpty(resultString) && GetStringed != null)
            {
                GetStringed(null, new StringEventArgs(resultString, strId));
            }
        }

        /// <summary>
        /// 打开HomePage,连携确认时间判断
        /// </summary>
        private static void DownLoadInfo()
        {
            Int16 resultFlag = FAILED;
            // AutoCheckInterval is used as a number of hours, and -1 means manual checking, which
            // skips the query.
            int cycle = SEnv.AutoCheckInterval;
           //Returns: System.DateTime The last polled date and time.
            DateTime difference = PBEnvironment.LastCheckDateTime;

            try
            {   //当更新时间间隔设置为manual时，不启用时间监控
                if (cycle != INVALID_ID)
                {
                    // The query runs when at least cycle hours have passed since the last check.
                    // With cycle 24 and a last check 30 hours ago, cycleTime lies 6 hours after
                    // it, so CompareTo is positive and GetSupportInfo is called. With a last check
                    // 2 hours ago the query is skipped.
                    DateTime cycleTime = DateTime.Now.AddHours((double)(-cycle));

                    if (cycleTime.CompareTo(difference) >= 0)
                    {
                        Int16 result = S_VU_UNKNOWN;
                        result = PELVOVANUpdate.GetSupportInfo(m_AppId, ref resultFlag);
                        if (result != S_VU_OK)
                        {
                            // The last check time is stamped only when GetSupportInfo returns
                            // nonzero.
                            UpdateLastCheckTime();
                        }
                    }
                }
            }
            catch (Exception)
            {
                resultFlag = FAILED;
            }


            // Inverts the download flag for the event. A nonzero vbDownload reports 0, while a
            // zero flag, a skipped query or an exception reports E_UV_FAIL (3).
            if (resultFlag != S_VU_OK)
            {
                resultFlag = S_VU_OK;
            }
            else
            {
                resultFlag = E_UV_FAIL;
            }

            if (OccurErrored != null)
            {
                OccurErrored(null, new ErrorEventArgs(PelvovanUpdateCommand.DownloadCommand, resultFlag));
            }
        }

        /// <summary>
        /// 打开下载确认对话框
        /// </summary>
        private static void InstallInfo(IntPtr appWnd)
        {
            // No event is raised from here; waiters learn of completion through m_InstallHandle.
            // UpdateLastCheckTime runs only when the dialog and undo-state calls finish without
            // throwing.
            try
            {
                string message = StringLoader.GlobalStringLoader.GetString("CMN_VSSU_STR_1");
                Int16 result = PELVOVANUpdate.ShowUpdataInfo(appWnd, m_AppId, m_AppTitle, message);

                if (result == OPER_SUCCEED)
                {
                    PELVOVANUpdate.GetUndoCheckState(ref result);

                    if (result == IS_OK)
                    {
                        result = OPER_SUCCEED;
                    }
                    else
                    {
                        result = E_UV_FAIL;
                    }
                }

                UpdateLastCheckTime();
            }
            catch (Exception)
            {
            }

            // Set even when the dialog call throws, so anything waiting on m_InstallHandle is
            // always released.
            m_InstallHandle.Set();
        }

        /// <summary>
        /// 打开菜单状态可用
        /// </summary>
        private static void MenuEnable()
        {
            // All four checks run every time, even when an earlier one already rules the menus
            // out.
            bool systemRight = CheckAmdinGroupUser();
            bool isInstalled = CheckPelvovanUpdateInstalled();
            bool isAvailable = CheckPELVOVANUpdataAvailable();
            bool isLoged = DetectHomepageAvailable();

            if (MenuItemed != null)
            {
                // The update menu needs admin rights, installation and availability. The home page
                // menu needs installation, availability and a registered home page, but not admin
                // rights. For example, a non-admin user with everything else in place gets (false,
                // true).
                MenuItemed(null, new MenuItemEventArgs((!systemRight || !isInstalled || !isAvailable) ? false : true, (!isInstalled || !isAvailable) ? false : isLoged));
            }
        }

        private static void UpdateLastCheckTime()
        {
            // DownLoadInfo's interval test compares against this stored time.
            PBEnvironment.LastCheckDateTime = DateTime.Now;
        }
    }

    /// <summary>
    /// 命令处理类
    /// </summary>
    public class CommandObject
    {
        /// <summary>
        /// m_StrID is a menu-string id only for GetStringCommand and INVALID_ID otherwise. m_Wind
        /// is the owner window for UpdateCommand and InstallCommand and IntPtr.Zero for the others.
        /// </summary>
        private int m_StrID;    //界面返回名称ID
        private PelvovanUpdateCommand m_CommandType;  //命令类型
        private IntPtr m_Wind;  //画面参数

        public CommandObject(int id, PelvovanUpdateCommand type, IntPtr wind)
        {
            m_StrID = id;
            m_CommandType = type;
            m_Wind = wind;
        }

        public int StrID
        {
            get { return m_StrID; }
            set { m_StrID = value; }
        }

        public PelvovanUpdateCommand Command
        {
            get { return m_CommandType; }
            set { m_CommandType = value; }
        }

        public IntPtr Wind
        {
            get { return m_Wind; }
            set { m_Wind = value; }
        }
    }

    /// <summary>
    /// 返回字符串类事件
    /// </summary>
    public class StringEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the name returned by the update service and the id, 2000 or 2001, it was requested
        /// with.
        /// </summary>
        private string m_StrContent;    //返回字符串
        private int m_strId;    //返回字符串ID

        public StringEventArgs(string content, int strId)
        {
            m_StrContent = content;
            m_strId = strId;
        }

        /// <summary>
        /// 返回文本内容
        /// </summary>
        public string Content
        {
            get { return m_StrContent; }
            set { m_StrContent = value; }
        }

        /// <summary>
        /// 返回文本id
        /// </summary>
        public int STRId
        {
            get { return m_strId; }
            set { m_strId = value; }
        }
    }

    /// <summary>
    /// 更新菜单项目类事件
    /// </summary>
    public class MenuItemEventArgs : EventArgs
    {
        /// <summary>
        /// Enable states computed by MenuEnable from the admin, install, availability and home page
        /// checks.
        /// </summary>
        private bool m_UpdateMenuEnable;//更新菜单
        private bool m_HomePageEnable;//HomePage菜单

        public MenuItemEventArgs(bool update, bool homepage)
        {
            m_UpdateMenuEnable = update; //更新菜单
            m_HomePageEnable = homepage; //HomePage菜单
        }

        /// <summary>
        /// 更新菜单Enable状态
        /// </summary>
        public bool UpdateEnable
        {
            get { return m_UpdateMenuEnable; }
            set { m_UpdateMenuEnable = value; }
        }

        /// <summary>
        /// Home Page菜单Enable状态
        /// </summary>
        public bool HomePageEnable
        {
            get { return m_HomePageEnable; }
            set { m_HomePageEnable = value; }
        }
    }

    /// <summary>
    /// 操作失败事件
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// For home page and update commands, 0 means success. For DownloadCommand, 0 means the
        /// support query reported a download flag, and 3 covers all other outcomes.
        /// </summary>
        private Int16 m_ErrorCode;//错误码
        private PelvovanUpdateCommand m_Command;//错误命令

        public ErrorEventArgs(PelvovanUpdateCommand command, Int16 errorCode)
        {
            m_ErrorCode = errorCode;
            m_Command = command;
        }

        /// <summary>
        /// 返回的命令错误
        /// </summary>
        public PelvovanUpdateCommand Command
        {
            get { return m_Command; }
            set { m_Command = value; }
        }

        /// <summary>
        /// 返回的错误码
        /// </summary>
        public Int16 ErrorCode
        {
            get { return m_ErrorCode; }
            set { m_ErrorCode = value; }
        }
    }

    /// <summary>
    /// 停止下载事件
    /// </summary>
    public class DownloadCancelEventArgs : EventArgs
    {
        /// <summary>
        /// Receives true when CancelUpdata returned nonzero and false when it returned zero.
        /// </summary>
        private bool m_Succeed;

        public DownloadCancelEventArgs(bool succeed)
        {
            m_Succeed = succeed;
        }
        
        /// <summary>
        /// Cancel 成功
        /// </summary>
        public bool Succeed
        {
            get { return m_Succeed; }
            set { m_Succeed = value; }
        }
    }
}
