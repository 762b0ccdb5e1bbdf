/*
 * Pairs a DriveInfo with the readiness recorded when it was last checked. PortStateManager's timer
 * compares the live IsReady with LastDriveState and acts only when the value flips. Both
 * properties are plain settable fields with no checks.
 */
using System.IO;

namespace PbCore
{
    /// <summary>
    /// 驱动器监控器
    /// </summary>
    public class DriveWatcher
    {
        /// <summary>
        /// 当前驱动器信息
        /// </summary>
        private DriveInfo driveInfo;
        /// <summary>
        /// 上一驱动器状态
        /// </summary>
        private bool lastDriveState;

        /// <summary>
        /// state is the drive's IsReady at creation and serves as the baseline for the first
        /// comparison.
        /// </summary>
        public DriveWatcher(DriveInfo drive, bool state)
        {
            driveInfo = drive;
            lastDriveState = state;
        }
        /// <summary>
        /// 驱动器信息
        /// </summary>
        public DriveInfo DriveInformation
        {
            get { return driveInfo; }
            set { driveInfo = value; }
        }
        /// <summary>
        /// 上一驱动器状态
        /// </summary>
        public bool LastDriveState
        {
            get { return lastDriveState; }
            set { lastDriveState = value; }
        }
    }
}
