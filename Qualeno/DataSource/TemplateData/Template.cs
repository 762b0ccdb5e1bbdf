/*
 * Holds one template's ids, its movie, music and picture files, a stereoscopic flag and its
 * titles. The fields start as empty strings, zero and "false" rather than null, and each setter
 * stores what it is given. Titles are appended through AddTitle and read back in that order both
 * by index and by enumeration, which use the same list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Qualeno.DataSource.TemplateData
{
    /// <summary>A template and its titles, in the order the template shows them</summary>
    public class Template : ITemplate, IEnumerable<ITitle>
    {
        #region Fields
        private string m_Id = string.Empty;
        /// <summary>
        /// A number kept apart from the string Id; the two are set separately and never checked
        /// against each other.
        /// </summary>
        private uint m_ID = 0;
        private string m_CategoryId = string.Empty;
        private string m_Name = string.Empty;
        private string m_MovieFile = string.Empty;
        private string m_AudioFile = string.Empty;
        private string m_PictureFile = string.Empty;
        /// <summary>
        /// Kept as text rather than bool; since a 3D template is marked by "true", this default
        /// marks a new template as not 3D.
        /// </summary>
        private string m_Stereoscopic = "false";
        private readonly List<ITitle> m_Titles = new List<ITitle>();
        #endregion

        #region ITemplate Members
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public uint ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public string CategoryId
        {
            get { return m_CategoryId; }
            set { m_CategoryId = value; }
        }

        public string MovieFile
        {
            get { return m_MovieFile; }
            set { m_MovieFile = value; }
        }

        public string Stereoscopic
        {
            get { return m_Stereoscopic; }
            set { m_Stereoscopic = value; }
        }

        public int Count
        {
            get { return m_Titles.Count; }
        }

        public ITitle this[int index]
        {
            // Titles are indexed by position in the order added; an index outside 0 to Count - 1
            // throws ArgumentOutOfRangeException, as List does.
            get { return m_Titles[index]; }
        }
        #endregion

        #region Properties
        /// <summary>Name shown in the template list</summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>The template's music file</summary>
        public string AudioFile
        {
            get { return m_AudioFile; }
            set { m_AudioFile = value; }
        }

        /// <summary>The template's picture file</summary>
        public string PictureFile
        {
            get { return m_PictureFile; }
            set { m_PictureFile = value; }
        }
        #endregion

        #region IEnumerable Members
        public IEnumerator<ITitle> GetEnumerator()
        {
            // Enumerates the live list, so adding a title while a loop runs over it makes the
            // enumerator throw InvalidOperationException.
            return m_Titles.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic form returns the same list's enumerator, so both kinds of loop see
            // the same titles in the same order.
            return m_Titles.GetEnumerator();
        }
        #endregion

        #region Methods
        /// <summary>Adds a title after the others</summary>
        public void AddTitle(ITitle title)
        {
            m_Titles.Add(title);
        }
        #endregion
    }
}
