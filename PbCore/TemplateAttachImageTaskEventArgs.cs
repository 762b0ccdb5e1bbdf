using System.Windows.Media;

namespace PbCore
{
    /// <summary>
    /// TemplateImageAttachTaskCommand read the picture of one template
    /// </summary>
    public class TemplateAttachImageTaskEventArgs : TaskWorkingEventArgs
    {
        #region Fields

        private TemplateAdvance m_Template;
        private ImageSource m_Image;

        #endregion

        #region Constructor

        /// <summary>
        /// Raised on the work thread. The picture is frozen, so the UI thread may use it. Setting
        /// it on the template is left to the handler.
        /// </summary>
        public TemplateAttachImageTaskEventArgs(TemplateAdvance template, ImageSource image)
        {
            m_Template = template;
            m_Image = image;
        }

        #endregion

        #region Properties

        public TemplateAdvance Template
        {
            get { return m_Template; }
        }

        /// <summary>
        /// The picture, null when it cannot be read
        /// </summary>
        public ImageSource Image
        {
            get { return m_Image; }
        }

        #endregion
    }
}
