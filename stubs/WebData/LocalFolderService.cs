// Stands in for a web video service of the native helper service (Qualeno.DataSource.WebData): the one service is a
// local folder (HelperFacade.UploadFolder); its limits are those of a file on disk.
namespace Qualeno.DataSource.WebData
{
    internal class LocalFolderService : IServicesInfo
    {
        #region Constants
        internal const string SERVICE_ID = "localfolder";
        #endregion

        #region Fields
        private readonly string m_Folder;
        #endregion

        #region Constructor
        internal LocalFolderService(string folder)
        {
            m_Folder = folder;
        }
        #endregion

        #region IServicesInfo Members
        public string ServiceId
        {
            get { return SERVICE_ID; }
        }

        public string Name
        {
            get { return m_Folder; }
        }

        public string ContentType
        {
            get { return "video"; }
        }

        public int Order
        {
            get { return 0; }
        }

        public uint MaxDuration
        {
            get { return 24 * 60 * 60; }
        }

        public double MaxSize
        {
            get { return 4d * 1024 * 1024 * 1024; }
        }

        public int MaxWidth
        {
            get { return 0; }
        }

        public int MaxHeight
        {
            get { return 0; }
        }
        #endregion
    }
}
