using Qualeno.DataSource.TemplateData;

namespace PbCore
{
    /// <summary>
    /// A copy of a template's titles as the template list first showed them, so that what a project changed
    /// in them can be taken back (PbTemplateMgr.CopyTemplate, ResetAllCheckInTemplate)
    /// </summary>
    public class TemporaryTemplate : ITemplateCloneable
    {
        #region Fields

        private string m_Uuid = string.Empty;
        private TemporaryTitleCollection m_Titles = new TemporaryTitleCollection();

        #endregion

        #region ITemplateCloneable Members

        public string Uuid
        {
            get { return m_Uuid; }
            set { m_Uuid = value; }
        }

        /// <summary>
        /// A copy of this copy
        /// </summary>
        public object Clone()
        {
            TemporaryTemplate clone = new TemporaryTemplate();
            clone.m_Uuid = m_Uuid;
            foreach (TemporaryTitle title in m_Titles)
            {
                // The title copies are shared, not copied again. They are never changed after they
                // are made.
                clone.m_Titles.Add(title);
            }
            return clone;
        }

        /// <summary>
        /// A copy of the template's titles
        /// </summary>
        public object Clone(TemplateAdvance template)
        {
            TemporaryTemplate clone = new TemporaryTemplate();
            // This instance is not read. template.Template must not be null, because a splittor
            // makes the foreach throw.
            clone.m_Uuid = template.Uuid;
            foreach (ITitle title in template.Template)
            {
                clone.m_Titles.Add(new TemporaryTitle(title));
            }
            return clone;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gives the template's titles the copied texts and fonts back
        /// </summary>
        public static void ResetClone(TemplateAdvance template, TemporaryTemplate clone)
        {
            if (null == clone || null == template.Template)
            {
                return;
            }
            // Titles are matched by position, and only as many as both sides have are reset. A
            // null clone or a splittor changes nothing.
            for (int i = 0; i < clone.m_Titles.Count && i < template.Template.Count; i++)
            {
                clone.m_Titles[i].CopyTo(template.Template[i]);
            }
        }

        #endregion
    }
}
