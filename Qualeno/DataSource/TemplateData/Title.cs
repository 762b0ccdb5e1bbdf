/*
 * Holds the text, font and shown flag of one template title or a clip's comment, and owns a
 * TitleEx with its look and timeline place. The strings start empty, so a new title never returns
 * null text unless a setter stores null. EngineFacade copies titles and sets their points through
 * the TitleEx.
 */
namespace Qualeno.DataSource.TemplateData
{
    /// <summary>A title of a template, or the comment of a clip</summary>
    public class Title : ITitle
    {
        #region Fields
        /// <summary>
        /// Every string field starts as string.Empty rather than null.
        /// </summary>
        private string m_Id = string.Empty;
        private string m_Name = string.Empty;
        private string m_Description = string.Empty;
        private string m_Font = string.Empty;
        private string m_Comment = string.Empty;
        private bool m_IsUsed = false;
        /// <summary>
        /// Created with the title and never replaced, so TitleEx always returns this same object
        /// and callers change the look and points through it.
        /// </summary>
        private readonly TitleEx m_TitleEx = new TitleEx();
        #endregion

        #region ITitle Members
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public string Font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public TitleEx TitleEx
        {
            get { return m_TitleEx; }
        }
        #endregion

        #region Properties
        /// <summary>Comment the user wrote for the clip</summary>
        public string Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; }
        }

        /// <summary>True when the title is shown</summary>
        public bool IsUsed
        {
            get { return m_IsUsed; }
            set { m_IsUsed = value; }
        }
        #endregion
    }
}
