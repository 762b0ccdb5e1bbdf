/*
 * Drives an IVcmMgrSystemControl COM interface to send a clean request on behalf of the current
 * process. EnsureControl obtains the interface lazily on the first Start or Pause, and Dispose
 * releases it once. Every failure, including failing to obtain the interface, is swallowed, so
 * callers get no result.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;
using PbServiceCore.SamuraiComRef.VcmMgrInterface;

namespace PbApplication
{
    public class VcmMgrControl : IDisposable
    {
        private IntPtr m_controlPtr = IntPtr.Zero;
        private IVcmMgrSystemControl m_control;


        public void Start()
        {
            try
            {
                EnsureControl();
                if (m_control != null)
                {
                    object result = new object();
                    uint id = (uint)Process.GetCurrentProcess().Id;

                    // Registers under the current process id, sends the clean request with false,
                    // and then unregisters, passing the object the request returned.
                    m_control.RegisterProcess(id, result);
                    result = m_control.SystemRequest(id, VCM_MGR_SYSTEM_CONTROL.VCMMGR_REQUESTCLEAN, false);
                    m_control.UnRegisterProcess(id, result);
                }
            }
            catch
            {
            }
        }


        public void Pause()
        { 
            try
            {
                EnsureControl();

                if (m_control != null)
                {
                    object comParam = new object();
                    uint pGuid = (uint)Process.GetCurrentProcess().Id;
                    m_control.RegisterProcess(pGuid, comParam);
                    // Sends the same request with true; unlike Start, the process stays registered
                    // afterwards.
                    comParam = m_control.SystemRequest(pGuid, VCM_MGR_SYSTEM_CONTROL.VCMMGR_REQUESTCLEAN, true);
                }
            }
            catch
            {
            }
        }

        private void EnsureControl()
        {
            // The interface and its pointer are obtained only once, and later calls reuse them.
            if (m_control == null)
                VcmMgrInterfaceAPI.GetIVcmMgrSystemControl(ref m_controlPtr, ref m_control);
        }

        private bool m_dispose = false;
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // This flag makes repeated Dispose calls release the interface only once.
            if (!m_dispose)
            {
                if (disposing)
                {
                    VcmMgrInterfaceAPI.ReleaseIVcmMgrSystemControl(m_controlPtr, m_control);
                }
                m_dispose = true;
            }
        }
    }
}
