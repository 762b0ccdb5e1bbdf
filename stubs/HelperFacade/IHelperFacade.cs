// Stands in for the contract of the native helper service (Qualeno.HelperFacade): usage log, shutdown and power
// switches, Sony PMB, 3D devices, the file dialog, shared memory, web video services and the hardware check.
using System;
using System.Collections;
using System.Collections.Generic;
using Qualeno.DataSource.PMBData;
using Qualeno.DataSource.WebData;

namespace Qualeno.HelperFacade
{
    /// <summary>The services of the helper</summary>
    public interface IHelperFacade
    {
        #region Usage log
        void SubmitEventEntry(uint id);

        void SubmitEventEntry(uint id, string value);

        void SubmitEventTemplateEntry(uint id, string movieFile);

        void SubmitSettingEntry(uint id);
        #endregion

        #region Shutdown and power
        /// <summary>The window that shows the shutdown block</summary>
        void AttachHandle(IntPtr hwnd);

        /// <summary>Lets Windows shut down, or blocks it with the reason</summary>
        void EnableShutDown(bool enable, string reason);

        void EnableSleep(bool enable);

        void EnableScreenProtect(bool enable);
        #endregion

        #region System
        /// <summary>Starts the helper's virtual file system for the program</summary>
        void StartVOFS2(string programName, bool isVista);

        void ReleaseVOFS();

        /// <summary>Calibrates the helper's timer</summary>
        void BuBuCalibration();

        /// <summary>True on Sony PELVOVAN hardware</summary>
        bool IsSonyPelvovan();

        /// <summary>True when the user belongs to the administrators</summary>
        bool CheckAdminGroupUser();

        /// <summary>The chosen files, or null when the dialog was cancelled</summary>
        IList OpenFileDialog(FileDialogOption option);

        IShareStorageManager CreatShareStorageManager();
        #endregion

        #region Sony PMB
        /// <summary>What PMB knows of the file, or null</summary>
        IPMBInfo GetInfoFromPMB(string file);

        /// <summary>True when the folder is registered in PMB</summary>
        bool IsRegisteredPath(string folder);
        #endregion

        #region 3D devices
        /// <summary>Bits of the 3D devices found</summary>
        uint GetAvailableStereo3DDevices();

        bool IsDeviceInitialized(uint device);

        bool IsDeviceDisplayStateNormal(uint device);

        bool IsDeviceConnected(uint device);

        bool ChangeDisplaySettingFor3DPlay(uint device);

        bool RestoreDisplaySettingFor3DPlay();
        #endregion

        #region Web video services
        IList<IServicesInfo> GetAllServiceInfo();

        /// <summary>Signs in to the service and gets it ready for a movie of the title ("2D", "3D" or "" upload type)</summary>
        bool PrepareUpload(string serviceId, string title, string uploadType);

        /// <summary>True when the prepared service takes a 3D movie as 2D</summary>
        bool Is3Dto2D();

        /// <summary>The user's storage at the prepared service</summary>
        IUserInfo GetUserInfo();

        /// <summary>Uploads the file to the prepared service and answers its address, or null when it failed</summary>
        string UploadFile(string file);
        #endregion
    }
}
