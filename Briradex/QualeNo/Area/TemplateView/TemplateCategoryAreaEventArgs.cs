/*
 * Event data carrying a selected category index and a 3D-template flag. Both are fixed in the
 * constructor and exposed through getters only, so handlers can read them but not change them.
 */
using System;

namespace Briradex.QualeNo.Area.TemplateView
{
    public class TemplateCategoryAreaEventArgs : EventArgs
    {
        private int m_selectedCategoryIndex;
        private bool m_Is3DTemplate;
        public TemplateCategoryAreaEventArgs(int categoryIndex, bool is3DTemplate)
            : base()
        {
            this.m_selectedCategoryIndex = categoryIndex;
            this.m_Is3DTemplate = is3DTemplate;
        }

        public int SelectedCategoryIndex
        {
            get
            {
                return this.m_selectedCategoryIndex;
            }
        }

        public bool Is3DTemplate
        {
            get
            {
                return this.m_Is3DTemplate;
            }
        }
    }
}
