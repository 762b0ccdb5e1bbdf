/*
 * Coordinates instances of the application across processes through named kernel objects and a
 * shared storage block. A named auto-reset event acts as a cross-process gate. A shared storage
 * created through the helper facade carries one string in slot 0, which ReadData consumes and
 * clears. A named global mutex is opened and passed through once. All state lives in static
 * fields, so every caller in the process shares the same handles.
 */
using System.Collections.ObjectModel;
using System.Threading;
using Qualeno.HelperFacade;
using System.Diagnostics;

namespace PbCore
{
    public class PbGuestMgr : PbManagerBase
    {
        #region members
        private static Mutex m_GuestMutex = null;
        private static IShareStorageManager m_shareStorageHelper = null;
        private static IShareStorage m_shareStorage = null;
        private static readonly string SHARESTORAGENAME = "VMSTORY_PbShareStorage";
        private static readonly string GUESTHANDLE_KEY = "GUESTHANDLE_KEY";
        /// <summary>
        /// Passed together with 1 to CreateShareStorage when the storage is first created.
        /// </summary>
        private static uint MATHLENGTH = 260;
        private static EventWaitHandle m_guestHandle = null;

        #endregion

        /// <summary>
        /// /会塞内在做自己的任务的时候一直等待
        /// </summary>
        public static void WaitGuestHandle()
        {
            // Opening a named event that already exists ignores the initial state, so only the
            // process that creates it starts signaled. Because it is auto-reset, each successful
            // WaitOne lets one waiter through and resets the event.
            m_guestHandle = new EventWaitHandle(true, EventResetMode.AutoReset, GUESTHANDLE_KEY);
            if (m_guestHandle != null)
            {
                m_guestHandle.WaitOne();
            }
        }
        public static void SetGuestHandle()
        {
            // A new handle object is opened on every call and replaces the field; Set releases one
            // waiter in any process using the same name.
            m_guestHandle = new EventWaitHandle(true, EventResetMode.AutoReset, GUESTHANDLE_KEY);
            if (m_guestHandle != null)
            {
                m_guestHandle.Set();
            }
        }
        /// <summary>
        /// share 内存的得到读信息都有访问那里
        /// </summary>
        /// <returns></returns>
        public static IShareStorage GetShareStorage()
        {
            // Helper and storage are created lazily once and then reused; DestoryShareStorage does
            // not clear these fields.
            if (m_shareStorageHelper == null)
            {
                m_shareStorageHelper = PbFacadeManager.CreateHelperFacde().CreatShareStorageManager();
            }
            if (m_shareStorage == null)
            {
                m_shareStorage = m_shareStorageHelper.CreateShareStorage(SHARESTORAGENAME, MATHLENGTH, 1);
            }
            return m_shareStorage;
        }
        public static void DestoryShareStorage()
        {
            if (m_shareStorage != null && m_shareStorageHelper != null)
            {
                m_shareStorageHelper.DestoryShareStorage(m_shareStorage);
            }
        }
        /// <summary>
        /// guest可读可写
        /// </summary>
        /// <param name="value"></param>
        public static void WriteData(string value)
        {
            if (m_shareStorage == null)
            {
                GetShareStorage();
            }
            if (m_shareStorage != null)
            {
                if (value != null)
                {
                    if (m_shareStorage.Writer != null)
                    {
                        // Writes to slot 0 and overwrites whatever an earlier writer left there;
                        // null values are skipped.
                        m_shareStorage.Writer.WriteData(0, value);
                    }
                }
            }
        }
        /// <summary>
        /// 只guest有读函数
        /// </summary>
        /// <returns></returns>
        public static ReadOnlyCollection<string> ReadData()
        {
            ReadOnlyCollection<string> ret = null;
            string readStr = string.Empty;
            if (m_shareStorage == null)
            {
                GetShareStorage();
            }
            if (m_shareStorage != null)
            {
                if (m_shareStorage.Reader != null)
                {
                    // Slot 0 is emptied right after reading, so the same message is not returned
                    // twice.
                    readStr = m_shareStorage.Reader.ReadData(0);
                    //心需要读完后reset一次
                    m_shareStorage.Writer.WriteData(0, string.Empty);
                }
            }
            //返回空的没有外部传到guest不发消息，为了处理两次消息
            if (!string.IsNullOrEmpty(readStr))
            {
                // An empty read returns null rather than an empty collection, so callers must
                // check for null.
                ret = new ReadOnlyCollection<string>(new string[] { readStr });
            }
            return ret;
        }
        //每次开了一个guest都会析构一次mutiex引起本身的bug
        public static System.Threading.Mutex GuestMutext
        {
            get { return m_GuestMutex; }
        }

        /// <summary>
        /// 解决每开一个guest就会让由原有的guest效果不能使用
        /// </summary>
        public static void MakeGuestUsable()
        {
            bool created;//returned to tell us whether the named mutex was created
            System.Security.AccessControl.MutexSecurity mutexsecurity = new System.Security.AccessControl.MutexSecurity();
            System.Security.Principal.SecurityIdentifier identifier = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
            mutexsecurity.AddAccessRule(new System.Security.AccessControl.MutexAccessRule(identifier, System.Security.AccessControl.MutexRights.Synchronize | System.Security.AccessControl.MutexRights.Modify, System.Security.AccessControl.AccessControlType.Allow));

            // The access rule lets any account synchronize with and modify the mutex, so processes
            // running under other users can open it too.
            m_GuestMutex = new Mutex(false, @"Global\.net clr networking", out created, mutexsecurity);
            // Waiting with no timeout and then releasing at once blocks only until any current
            // owner releases the mutex; this process does not keep ownership.
            m_GuestMutex.WaitOne(-1, false);
            m_GuestMutex.ReleaseMutex();
        }
        public static bool IsHasAnotherAppInstance()
        {
            // Counts running processes with this process's name. The current process is included,
            // so a count above one means another instance, whatever path it was started from.
            bool blnRet = false;
            //get the collection of processes
            Process[] processes = System.Diagnostics.Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            //check it there is
            blnRet = processes.Length > 1 ? true : false;

            return blnRet;
        }
    }
}
