namespace PbCore
{
    /// <summary>
    /// Creates the 3D play helper of the display the user chose
    /// </summary>
    public static class S3DDevicePlayerHelperFactory
    {
        /// <summary>
        /// The 3D panel, NVIDIA 3D Vision, or no 3D display for any other choice
        /// </summary>
        public static IStereo3DPlayHelper CreateS3DDevicePlayerHelper(UserSelectDevice device)
        {
            // Each listed choice maps to its device value by hand. Any other choice, including one
            // added later to UserSelectDevice, gets the no-3D helper.
            switch (device)
            {
                case UserSelectDevice.PELVOVAN_3D_PANEL:
                    return new S3DDevicePlayHelper(EnumStereo3DDevice.PELVOVAN_3D_PANEL);
                case UserSelectDevice.NVIDIA_3D_VISION_ETC:
                    return new S3DDevicePlayHelper(EnumStereo3DDevice.NVIDIA_3D_VISION);
                default:
                    return new S3DNo3DDevicePlayHelper();
            }
        }
    }
}
