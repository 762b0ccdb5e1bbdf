/*
 * Answers every interface member with a fixed value and calls no device service; the factory
 * returns it for any user choice besides the 3D panel and NVIDIA 3D Vision.
 */
namespace PbCore
{
    /// <summary>
    /// No 3D display: nothing is initialised or connected, the display is never changed
    /// </summary>
    public class S3DNo3DDevicePlayHelper : IStereo3DPlayHelper
    {
        #region IStereo3DPlayHelper Members

        public bool IsInit
        {
            get { return false; }
        }

        public bool IsConnected
        {
            get { return false; }
        }

        public bool IsDeviceDisplayStateNormal
        {
            get { return true; }
        }

        public double DisplayOption
        {
            get { return (double)EnumStereo3DDevice.NONE; }
        }

        public bool IsNeedAlwaysKeepActive
        {
            get { return false; }
        }

        public bool IsNeedCloseUI
        {
            get { return false; }
        }

        public bool ChangeDisplaySettingFor3DPlay()
        {
            // Fails every time: there is no display setting to switch to 3D.
            return false;
        }

        public bool RestoreDisplaySettingFor3DPlay()
        {
            // Succeeds, since nothing was changed that needs restoring.
            return true;
        }

        #endregion
    }
}
