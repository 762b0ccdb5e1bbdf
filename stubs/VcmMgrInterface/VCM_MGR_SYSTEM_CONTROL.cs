// Stand-in for the VCM manager COM service (PbServiceCore.SamuraiComRef.VcmMgrInterface): the request VcmMgrControl sends.
namespace PbServiceCore.SamuraiComRef.VcmMgrInterface
{
    public enum VCM_MGR_SYSTEM_CONTROL
    {
        VCMMGR_REQUESTCLEAN
    }
}
