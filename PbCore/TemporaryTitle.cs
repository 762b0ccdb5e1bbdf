using Qualeno.DataSource.TemplateData;

namespace PbCore
{
    /// <summary>
    /// A copy of what a project may change in a template's title: its text and font
    /// </summary>
    public class TemporaryTitle
    {
        #region Fields

        private string m_Description;
        private string m_Font;

        #endregion

        #region Constructor

        public TemporaryTitle(ITitle title)
        {
            // Taken at construction, so later edits to the title do not reach this copy.
            m_Description = title.Description;
            m_Font = title.Font;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gives the title the copied text and font back
        /// </summary>
        public void CopyTo(ITitle title)
        {
            title.Description = m_Description;
            title.Font = m_Font;
        }

        #endregion
    }
}
