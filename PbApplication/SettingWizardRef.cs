using System;

using PbCore;

namespace PbApplication
{
    /// <summary>
    /// SettingWizard 類別庫參考
    /// </summary>
    /// <value type="string">
    /// NAMESPACE       = "Sony.PELVOVAN.Utility.Entertainment.SettingWizard"
    /// CLASSNAME       = "SettingWizard"
    /// METHOD_NAME     = "Setting"
    /// DOUBLE_QUOTES   = "\""
    /// BLANK_SPACE     = ""
    /// </value>
    public class SettingWizardRef : IDisposable
    {
        /// <summary>
        /// 使用類別庫時,相關參數設定
        /// </summary>
        private const string NAMESPACE = "Sony.PELVOVAN.Utility.Entertainment.SettingWizard";
        /// <summary>
        /// CLASSNAME and SETTINGWIZARD_METHOD_NAME are passed as strings, so a rename in the loaded
        /// library is not caught at compile time.
        /// </summary>
        private const string CLASSNAME = "SettingWizard";
        private const string SETTINGWIZARD_METHOD_NAME = "Setting";

        /// <summary>
        /// 修改引用類別庫時的錯誤
        /// </summary>
        private const string DOUBLE_QUOTES = "\"";
        private const string BLANK_SPACE = "";

        /// <summary>
        /// 取得Proxy物件
        /// </summary>
        private IDllObjectProxyResult m_proxyObj = null;

        /// <summary>
        /// SettingWizard 類別庫初始化是否成功
        /// </summary>
        private bool m_InitIsSuccussed = false;

        /// <summary>
        /// 控制Dispose是否執行過
        /// </summary>
        private bool m_dispose = false;

        /// <summary>
        /// 建構 SettingWizardRef 的新執行個體
        /// </summary>
        public SettingWizardRef()
        {
            // Load failures never escape the constructor. They are recorded in m_InitIsSuccussed
            // instead.
            InitializeRef();
        }

        /// <summary>
        /// SettingWizard 類別庫的Setting方法。預設啟動 Help 與 滿版頁。
        /// </summary>
        /// <param name="strApplicationName">需要顯示的應用程式名稱</param>
        /// <returns>SettingWizard 類別庫回傳結果</returns>
        /// <example>
        /// 使用範例 :
        /// <code>
        /// string appName = "家庭劇院 Experience"; //應用程式名稱
        /// int displayPage = DisplayPage.TutorialForHelp; //頁面啟動設定內容= Help
        /// 
        /// SettingWizardRef swRef = new SettingWizardRef ();
        /// PELVOVANOriginalResault resault = swRef.Setting ( appName );
        ///
        /// ...略...
        /// </code>
        /// </example>
        public PELVOVANOriginalResault Setting(string strApplicationName)
        {
            try
            {
                // When initialization failed, this returns before m_proxyObj is touched, so a
                // proxy that was never created is never called.
                if (m_InitIsSuccussed == false)
                {
                    return PELVOVANOriginalResault.StartUpFail;
                }

                // The Type array selects the Setting(string) overload by signature. The return
                // value must be a boxed int, or the unboxing cast throws and is caught below.
                int result = (int)m_proxyObj.Excute(SETTINGWIZARD_METHOD_NAME,
                                new Type[] { typeof(string) }, new object[] { strApplicationName });

                // Enum.Parse on numeric text accepts any integer. A code with no named member
                // therefore comes back as an unnamed PELVOVANOriginalResault value instead of
                // failing.
                return (PELVOVANOriginalResault)Enum.Parse(typeof(PELVOVANOriginalResault),
                    result.ToString());
            }
            catch
            {
                // Any failure in the call, the cast or the parse is reported as StartUpFail, and
                // the exception itself is discarded.
                return PELVOVANOriginalResault.StartUpFail;
            }
        }

        /// <summary>
        /// SettingWizard 類別庫的Setting方法。
        /// </summary>
        /// <param name="strApplicationName">需要顯示的應用程式名稱</param>
        /// <param name="displayPage">執行應用程式時需要啟動的頁面，可以使用 Or 下去個別啟動</param>
        /// <returns>SettingWizard 類別庫回傳結果</returns>
        /// <example>
        /// 使用範例 :
        /// <code>
        /// string appName = "家庭劇院 Experience"; //應用程式名稱
        /// int displayPage = DisplayPage.TutorialForChoose + DisplayPage.TutorialForHelp + DisplayPage.TutorialForInstall ; //頁面啟動設定內容
        /// 
        /// SettingWizardRef swRef = new SettingWizardRef ();
        /// PELVOVANOriginalResault resault = swRef.Setting ( appName , displaypage );
        ///
        /// ...略...
        /// </code>
        /// </example>
        public PELVOVANOriginalResault Setting(string strApplicationName, int displayPage)
        {
            try
            {
                if (m_InitIsSuccussed == false)
                {
                    return PELVOVANOriginalResault.StartUpFail;
                }

                // Same as Setting(string), but selects the (string, int) overload. displayPage is
                // passed through unchanged, flags included.
                int result = (int)m_proxyObj.Excute(SETTINGWIZARD_METHOD_NAME,
                                new Type[] { typeof(string), typeof(int) },
                                new object[] { strApplicationName, displayPage });
                return (PELVOVANOriginalResault)Enum.Parse(typeof(PELVOVANOriginalResault), result.ToString());
            }
            catch
            {
                return PELVOVANOriginalResault.StartUpFail;
            }
        }

        /// <summary>
        /// SettingWizard類別庫的Setting方法。
        /// </summary>
        /// <param name="strApplicationName">需要顯示的應用程式名稱</param>
        /// <param name="displayPage">執行應用程式時需要啟動的頁面，可以使用 Or 下去個別啟動</param>
        /// <param name="forcePage">強制啟動啟動的頁面。可以輸入 DisplayPage </param>
        /// <returns>SettingWizard 類別庫回傳結果</returns>
        /// <example>
        /// 使用範例 :
        /// <code>
        /// string appName = "家庭劇院 Experience"; //應用程式名稱
        /// int displayPage = DisplayPage.TutorialForChoose + DisplayPage.TutorialForHelp + DisplayPage.TutorialForInstall ; //頁面啟動設定
        /// int forcePage = DisplayPage.Entrance + DisplayPage.ExitPage ; //強制啟動
        /// 
        /// SettingWizardRef swRef = new SettingWizardRef ();
        /// PELVOVANOriginalResault resault = swRef.Setting ( appName , displaypage , forcePage );
        ///
        /// ...略...
        /// </code>
        /// </example>
        public PELVOVANOriginalResault Setting(string strApplicationName, int displayPage, int forcePage)
        {
            try
            {
                if (m_InitIsSuccussed == false)
                {
                    return PELVOVANOriginalResault.StartUpFail;
                }

                // Selects the (string, int, int) overload. displayPage and forcePage are passed
                // through unchanged.
                int result = (int)m_proxyObj.Excute(SETTINGWIZARD_METHOD_NAME,
                                new Type[] { typeof(string), typeof(int), typeof(int) },
                                new object[] { strApplicationName, displayPage, forcePage });
                return (PELVOVANOriginalResault)Enum.Parse(typeof(PELVOVANOriginalResault), result.ToString());
            }
            catch
            {
                return PELVOVANOriginalResault.StartUpFail;
            }
        }

        /// <summary>
        /// SettingWizard類別庫初始化
        /// </summary>
        private void InitializeRef()
        {
            try
            {
                // Double quotes in the configured path are replaced with BLANK_SPACE before
                // loading. Any exception here leaves m_InitIsSuccussed false, and every Setting
                // overload then returns StartUpFail.
                m_proxyObj = DllProxyObjectMgr.CreateInstance(
                        PBEnvironment.PELVOVANOriginalDllPath.Replace(DOUBLE_QUOTES, BLANK_SPACE),
                        NAMESPACE,
                        CLASSNAME
                      );
                m_InitIsSuccussed = true;
            }
            catch
            {

                m_InitIsSuccussed = false;
            }
        }

        /// <summary>
        /// 釋放非受控資源 ( ICLRDisposable 的成員)
        /// </summary>
        public void Dispose()
        {
            // 進行與釋放或重設非受控資源相關聯的應用程式定義工作。
            Dispose(true /* by user */);
            //告知垃圾收集行程，不必對這個(ICLRDisposable 之衍生自型別的)物件，呼叫 ISystemBase 的 Finalize 方法。
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 釋放非受控資源
        /// </summary>
        /// <param name="disposing">是否由其他執行個體呼叫。是為 ture, 否為 false</param>
        private void Dispose(bool disposing)
        {
            // Once a call has completed, later calls return here.
            if (m_dispose)

                // 已執行過 Dispose 方法。
                return;

            // Only Dispose() calls this, always passing true, and this class has no finalizer that
            // would pass false.
            if (disposing)
            {
                DllProxyObjectMgr.ReleaseInstance(m_proxyObj);
            }

            // Set after the release, so if ReleaseInstance throws, the instance is not marked
            // disposed and a later Dispose tries again.
            m_dispose = true;

        }
    }
}
