/*
 * Groups templates under a category id and name, both fixed at construction. Templates are
 * appended one by one through Add and read back by index in the order they were added. The list is
 * never replaced, so Count and the indexer always describe the same templates.
 */
using System.Collections.Generic;

namespace Qualeno.DataSource.TemplateData
{
    /// <summary>A category and its templates, in the order the category file lists them</summary>
    public class Category : ICategory
    {
        #region Fields
        private readonly string m_Id;
        private readonly string m_Name;
        private readonly List<Template> m_Templates = new List<Template>();
        #endregion

        #region Constructor
        public Category(string id, string name)
        {
            m_Id = id;
            m_Name = name;
        }
        #endregion

        #region ICategory Members
        public string Id
        {
            get { return m_Id; }
        }

        public string Name
        {
            get { return m_Name; }
        }

        public int Count
        {
            get { return m_Templates.Count; }
        }

        public Template this[int index]
        {
            // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException, as List does.
            get { return m_Templates[index]; }
        }
        #endregion

        #region Methods
        /// <summary>Adds a template after the others</summary>
        public void Add(Template template)
        {
            m_Templates.Add(template);
        }
        #endregion
    }
}
