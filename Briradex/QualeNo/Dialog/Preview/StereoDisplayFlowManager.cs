using System.Collections.Generic;
using System.Windows;
using PbCore;

namespace Briradex.QualeNo.Dialog.Preview
{
    /// <summary>
    /// The choice of the 3D display before a 3D movie is previewed in full screen: the device chosen
    /// (PbProjectMgr.Selected3DDevice) must be one of the 3D displays the computer offers
    /// (PbPreviewMgr.Get3DDisplayDeviceList); when it is not, the first offered one is taken, or none when the
    /// computer offers none, and the movie is then previewed in 2D.
    /// </summary>
    public class StereoDisplayFlowManager
    {
        #region Fields
        private bool m_Is3DSCancel;
        #endregion

        #region Properties
        /// <summary>
        /// True when the user gave up the 3D preview; the choice above asks nothing, so it stays false
        /// </summary>
        public bool Is3DSCancel
        {
            get { return m_Is3DSCancel; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Checks the 3D display once a session, or each time when isAlwaysCheck
        /// </summary>
        /// <param name="owner">The window the preview runs in</param>
        /// <param name="isAlwaysCheck">Check even when checked before in this session</param>
        public void DisplayStereoSetting(Window owner, bool isAlwaysCheck)
        {
            // Reset on each call, including calls that return early.
            m_Is3DSCancel = false;
            if (!isAlwaysCheck && PbProjectMgr.Is3DPreviewSelectShowed)
            {
                return;
            }
            // Marked before the device list is read, so even a computer with no 3D display is
            // checked only once a session.
            PbProjectMgr.Is3DPreviewSelectShowed = true;

            List<UserSelectDevice> devices = PbPreviewMgr.Get3DDisplayDeviceList();
            if (!devices.Contains(PbProjectMgr.Selected3DDevice))
            {
                // With no offered display this becomes None, which means a 2D preview.
                PbProjectMgr.Selected3DDevice = (0 == devices.Count) ? UserSelectDevice.None : devices[0];
            }
        }
        #endregion
    }
}
