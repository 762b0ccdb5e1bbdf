namespace PbCore
{
    /// <summary>
    /// A 3D display reached through the helper service (PbStereo3DMgr). The full-screen 3D preview stays the
    /// active window; on the PC's 3D panel the display setting is changed for 3D play, so going back to 2D
    /// closes the full-screen preview.
    /// </summary>
    public class S3DDevicePlayHelper : IStereo3DPlayHelper
    {
        #region Fields

        private EnumStereo3DDevice m_Device;

        #endregion

        #region Constructor

        public S3DDevicePlayHelper(EnumStereo3DDevice device)
        {
            m_Device = device;
        }

        #endregion

        #region IStereo3DPlayHelper Members

        public bool IsInit
        {
            get { return PbStereo3DMgr.IsDeviceInit(m_Device); }
        }

        public bool IsConnected
        {
            get { return PbStereo3DMgr.IsDeviceConnected(m_Device); }
        }

        public bool IsDeviceDisplayStateNormal
        {
            get { return PbStereo3DMgr.IsDeviceDisplayStateNormal(m_Device); }
        }

        public double DisplayOption
        {
            // The device's enum value as a number. S3DNo3DDevicePlayHelper gives NONE the same
            // way, so callers can tell the two apart.
            get { return (double)m_Device; }
        }

        public bool IsNeedAlwaysKeepActive
        {
            // True for every device: the full-screen 3D preview must stay the active window.
            get { return true; }
        }

        public bool IsNeedCloseUI
        {
            // Only the 3D panel changes the display setting, so only it closes the full-screen
            // preview on going back to 2D.
            get { return EnumStereo3DDevice.PELVOVAN_3D_PANEL == m_Device; }
        }

        public bool ChangeDisplaySettingFor3DPlay()
        {
            return PbStereo3DMgr.ChangeDisplaySettingFor3D(m_Device);
        }

        public bool RestoreDisplaySettingFor3DPlay()
        {
            // Takes no device: the helper service restores whatever it changed.
            return PbStereo3DMgr.RestoreDisplaySettingFor3D();
        }

        #endregion
    }
}
