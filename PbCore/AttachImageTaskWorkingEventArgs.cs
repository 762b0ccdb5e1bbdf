using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    /// <summary>
    /// AttachImageTaskCommand got the picture of one material
    /// </summary>
    public class AttachImageTaskWorkingEventArgs : TaskWorkingEventArgs
    {
        #region Fields

        private IMaterialAdvanceBase m_Material;
        private IThumbnailImage m_ImageSource;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the values as given. Neither is checked for null, and image may be null when no
        /// picture was got.
        /// </summary>
        public AttachImageTaskWorkingEventArgs(IMaterialAdvanceBase material, IThumbnailImage image)
        {
            m_Material = material;
            m_ImageSource = image;
        }

        #endregion

        #region Properties

        public IMaterialAdvanceBase Material
        {
            get { return m_Material; }
        }

        /// <summary>
        /// The picture, null when the engine gave none
        /// </summary>
        public IThumbnailImage ImageSource
        {
            get { return m_ImageSource; }
        }

        #endregion
    }
}
