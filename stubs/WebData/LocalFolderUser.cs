// Stands in for the account at a web video service of the native helper service (Qualeno.DataSource.WebData): the
// storage of the local folder is the disk it is on.
using System.IO;

namespace Qualeno.DataSource.WebData
{
    internal class LocalFolderUser : IUserInfo
    {
        #region Fields
        private readonly DriveInfo m_Drive;
        #endregion

        #region Constructor
        internal LocalFolderUser(string folder)
        {
            m_Drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder)));
        }
        #endregion

        #region IUserInfo Members
        public double MaxStorage
        {
            get { return m_Drive.TotalSize; }
        }

        public double UsedSpace
        {
            get { return m_Drive.TotalSize - m_Drive.AvailableFreeSpace; }
        }
        #endregion
    }
}
