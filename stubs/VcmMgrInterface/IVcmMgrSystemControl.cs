// Stand-in for the VCM manager COM service (PbServiceCore.SamuraiComRef.VcmMgrInterface, the content-metadata
// service that the program pauses while it runs): the system-control interface that VcmMgrControl calls.
namespace PbServiceCore.SamuraiComRef.VcmMgrInterface
{
    public interface IVcmMgrSystemControl
    {
        void RegisterProcess(uint processId, object param);
        object SystemRequest(uint processId, VCM_MGR_SYSTEM_CONTROL request, bool pause);
        void UnRegisterProcess(uint processId, object param);
    }
}
