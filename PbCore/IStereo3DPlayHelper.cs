namespace PbCore
{
    /// <summary>
    /// The 3D display the timeline preview plays on in 3D
    /// </summary>
    public interface IStereo3DPlayHelper
    {
        /// <summary>
        /// True when the device's driver is initialised
        /// </summary>
        bool IsInit
        {
            // Kept separate from IsConnected. A caller that needs a usable device checks both.
            get;
        }

        /// <summary>
        /// True when the device is connected
        /// </summary>
        bool IsConnected
        {
            get;
        }

        /// <summary>
        /// True when the display is set for 3D play already
        /// </summary>
        bool IsDeviceDisplayStateNormal
        {
            get;
        }

        /// <summary>
        /// The device, as the preview's 2D/3D command gives it to the engine
        /// </summary>
        double DisplayOption
        {
            // A double rather than EnumStereo3DDevice, because it is the value handed on in the
            // command as it is.
            get;
        }

        /// <summary>
        /// True when the full-screen 3D preview must stay the active window
        /// </summary>
        bool IsNeedAlwaysKeepActive
        {
            get;
        }

        /// <summary>
        /// True when going back to 2D closes the full-screen preview (the display setting is restored)
        /// </summary>
        bool IsNeedCloseUI
        {
            // When true, switching back to 2D ends the full-screen preview instead of keeping it
            // open.
            get;
        }

        /// <summary>
        /// Sets the display for 3D play; false when it cannot
        /// </summary>
        bool ChangeDisplaySettingFor3DPlay();

        /// <summary>
        /// Sets the display back after 3D play
        /// </summary>
        bool RestoreDisplaySettingFor3DPlay();
    }
}
