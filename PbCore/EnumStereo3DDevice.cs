/*
 * Bit-flag device codes: low bits name device kinds and side-by-side, the upper sixteen bits HDMI
 * vendors, which HDMI_MASK isolates.
 */
namespace PbCore
{
	public enum EnumStereo3DDevice : uint
	{
		NONE = 0,

		NVIDIA_3D_VISION = 0x01,
		PELVOVAN_3D_PANEL = 0x02,
		SUPER_D = 0x04,
		DEV_NVIDIA_3D = NVIDIA_3D_VISION,	// name in PreviewDlg
		DEV_3D_MONITOR = PELVOVAN_3D_PANEL,	// name in PreviewDlg


		HDMI_NVIDIA = 0x00010000,
		HDMI_INTEL = 0x00020000,
		HDMI_AMD = 0x00040000,
		HDMI_MASK = 0xFFFF0000,

		SIDEBYSIDE = 0x08

	}

}
