// Stand-in for the VCM manager COM service (PbServiceCore.SamuraiComRef.VcmMgrInterface): hands out a
// system-control object that accepts the calls and does nothing (no VCM service runs here).
using System;

namespace PbServiceCore.SamuraiComRef.VcmMgrInterface
{
    public static class VcmMgrInterfaceAPI
    {
        public static void GetIVcmMgrSystemControl(ref IntPtr controlPtr, ref IVcmMgrSystemControl control)
        {
            control = new VcmMgrSystemControl();
        }

        public static void ReleaseIVcmMgrSystemControl(IntPtr controlPtr, IVcmMgrSystemControl control)
        {
        }
    }
}
