namespace PbCore
{
    /// <summary>
    /// Creates the items of the template list
    /// </summary>
    public static class TemplateAdvanceFactory
    {
        /// <summary>
        /// The template at templateIndex of the category at categoryIndex of PbTemplateMgr's categories
        /// </summary>
        public static TemplateAdvance CreateTemplateItem(string categoryName, int categoryIndex, int templateIndex)
        {
            // Both indexes must be valid for PbTemplateMgr's current category collection at the
            // time of the call.
            return new TemplateAdvance(PbTemplateMgr.GetCategoryCollection()[categoryIndex][templateIndex], categoryName, categoryIndex, templateIndex);
        }

        /// <summary>
        /// A splittor heading the templates of the category
        /// </summary>
        public static TemplateAdvance CreateTemplateSplittor(string categoryName)
        {
            return new TemplateAdvance(categoryName);
        }
    }
}
