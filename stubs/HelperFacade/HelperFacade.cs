// Stands in for the native helper service (Qualeno.HelperFacade). The usage log and the shutdown, sleep and
// screen saver switches do nothing; Sony PMB is not installed; there is no 3D device; the file dialog is the
// Windows Forms one; the shared storage is a memory-mapped file; IsSonyPelvovan answers false (no hardware check is
// passed). The web video services are replaced by one service, a local folder named by the registry value
// UploadFolder (HKCU, UPLOAD_KEY; default: a folder in My Videos): an upload copies the file there and answers its address.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using Microsoft.Win32;
using Qualeno.DataSource.PMBData;
using Qualeno.DataSource.WebData;

namespace Qualeno.HelperFacade
{
    public class HelperFacade : IHelperFacade
    {
        #region Constants
        private const string UPLOAD_KEY = @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\WEB";
        private const string UPLOAD_VALUE = "UploadFolder";
        #endregion

        #region Fields
        private string m_UploadTitle = null;
        #endregion

        #region Constructor
        public static IHelperFacade CreateInstance()
        {
            return new HelperFacade();
        }

        private HelperFacade()
        {
        }
        #endregion

        #region Properties
        /// <summary>The folder the upload service copies to</summary>
        public static string UploadFolder
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(UPLOAD_KEY))
                {
                    string folder = null == key ? null : key.GetValue(UPLOAD_VALUE) as string;
                    return string.IsNullOrEmpty(folder)
                        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), "PELVOVAN Movie Creator Uploads")
                        : folder;
                }
            }
        }
        #endregion

        #region Usage log
        public void SubmitEventEntry(uint id)
        {
        }

        public void SubmitEventEntry(uint id, string value)
        {
        }

        public void SubmitEventTemplateEntry(uint id, string movieFile)
        {
        }

        public void SubmitSettingEntry(uint id)
        {
        }
        #endregion

        #region Shutdown and power
        public void AttachHandle(IntPtr hwnd)
        {
        }

        public void EnableShutDown(bool enable, string reason)
        {
        }

        public void EnableSleep(bool enable)
        {
        }

        public void EnableScreenProtect(bool enable)
        {
        }
        #endregion

        #region System
        public void StartVOFS2(string programName, bool isVista)
        {
        }

        public void ReleaseVOFS()
        {
        }

        public void BuBuCalibration()
        {
        }

        public bool IsSonyPelvovan()
        {
            return false;
        }

        public bool CheckAdminGroupUser()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        public IList OpenFileDialog(FileDialogOption option)
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = option.Filter;
                dialog.InitialDirectory = option.InitDir;
                dialog.Title = option.Title;
                dialog.Multiselect = option.MutiSelect;
                if (System.Windows.Forms.DialogResult.OK != dialog.ShowDialog())
                {
                    return null;
                }
                return dialog.FileNames;
            }
        }

        public IShareStorageManager CreatShareStorageManager()
        {
            return new ShareStorageManager();
        }
        #endregion

        #region Sony PMB
        public IPMBInfo GetInfoFromPMB(string file)
        {
            return null;
        }

        public bool IsRegisteredPath(string folder)
        {
            return false;
        }
        #endregion

        #region 3D devices
        public uint GetAvailableStereo3DDevices()
        {
            return 0;
        }

        public bool IsDeviceInitialized(uint device)
        {
            return false;
        }

        public bool IsDeviceDisplayStateNormal(uint device)
        {
            return false;
        }

        public bool IsDeviceConnected(uint device)
        {
            return false;
        }

        public bool ChangeDisplaySettingFor3DPlay(uint device)
        {
            return false;
        }

        public bool RestoreDisplaySettingFor3DPlay()
        {
            return true;
        }
        #endregion

        #region Web video services
        public IList<IServicesInfo> GetAllServiceInfo()
        {
            return new List<IServicesInfo> { new LocalFolderService(UploadFolder) };
        }

        public bool PrepareUpload(string serviceId, string title, string uploadType)
        {
            m_UploadTitle = null;
            if (LocalFolderService.SERVICE_ID != serviceId)
            {
                return false;
            }
            try
            {
                Directory.CreateDirectory(UploadFolder);
            }
            catch (Exception e)
            {
                if (e is IOException || e is UnauthorizedAccessException)
                {
                    return false;
                }
                throw;
            }
            m_UploadTitle = string.IsNullOrEmpty(title) ? "Movie" : title;
            return true;
        }

        public bool Is3Dto2D()
        {
            return true;
        }

        public IUserInfo GetUserInfo()
        {
            return new LocalFolderUser(UploadFolder);
        }

        public string UploadFile(string file)
        {
            if (null == m_UploadTitle)
            {
                return null;
            }
            string name = string.Join("_", m_UploadTitle.Split(Path.GetInvalidFileNameChars()));
            string target = Path.Combine(UploadFolder, name + Path.GetExtension(file));
            for (int i = 2; File.Exists(target); i++)
            {
                target = Path.Combine(UploadFolder, name + " (" + i + ")" + Path.GetExtension(file));
            }
            try
            {
                File.Copy(file, target);
            }
            catch (IOException)
            {
                return null;
            }
            return new Uri(target).AbsoluteUri;
        }
        #endregion
    }
}
