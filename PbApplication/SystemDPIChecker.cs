/*
 * Passes only when the current system DPI equals the default DPI, both read from one system-info
 * object made along with the checker.
 */
namespace PbApplication
{
    /// <summary>
    /// Fails when the display scaling is not 100 %
    /// </summary>
    public class SystemDPIChecker : IAppChecker
    {
        private PbCore.ISystemInfo m_systemInfo;

        public SystemDPIChecker()
        {
            m_systemInfo = PbCore.SystemInfoManager.CreateInstance();
        }

        #region IAppChecker Members

        public bool Check()
        {
            // Any DPI that differs from the default, higher or lower, fails the check.
            return m_systemInfo.DefaultDPIValue == m_systemInfo.DPIValue;
        }

        public CheckerType CheckerType
        {
            get { return CheckerType.SystemDPIChecker; }
        }

        #endregion
    }
}
