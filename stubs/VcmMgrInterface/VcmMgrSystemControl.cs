// Stand-in for the VCM manager COM service (PbServiceCore.SamuraiComRef.VcmMgrInterface): the system-control
// object; it accepts the register, pause/resume and unregister calls and does nothing.
namespace PbServiceCore.SamuraiComRef.VcmMgrInterface
{
    internal class VcmMgrSystemControl : IVcmMgrSystemControl
    {
        public void RegisterProcess(uint processId, object param)
        {
        }

        public object SystemRequest(uint processId, VCM_MGR_SYSTEM_CONTROL request, bool pause)
        {
            return null;
        }

        public void UnRegisterProcess(uint processId, object param)
        {
        }
    }
}
