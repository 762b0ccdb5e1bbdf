namespace PbCore
{
    /// <summary>
    /// A file of a PMB playlist with its user-set 3D flag
    /// </summary>
    public sealed class PMBDataItem
    {
        private string m_Files;
        private bool m_Is3D;

        /// <summary>
        /// Both values are fixed here and the type has no setters, so an item never changes after
        /// it is built.
        /// </summary>
        public PMBDataItem(string files, bool is3D)
        {
            m_Files = files;
            m_Is3D = is3D;
        }

        /// <summary>
        /// Path of the file
        /// </summary>
        public string Files
        {
            get
            {
                return m_Files;
            }
        }

        /// <summary>
        /// True when the user marked the file as 3D
        /// </summary>
        public bool Is3D
        {
            get
            {
                return m_Is3D;
            }
        }
    }
}
