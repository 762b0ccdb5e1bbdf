/*
 * Finds a template by category id and template id, matching both with ordinal, case-sensitive
 * string equality; the first match is returned, and null when nothing matches.
 */
using System.Collections.ObjectModel;

namespace Qualeno.DataSource.TemplateData
{
    /// <summary>The template categories the engine found</summary>
    public class CategoryCollection : Collection<ICategory>
    {
        /// <summary>The template with the ids, or null</summary>
        public Template FindTemplate(string categoryId, string templateId)
        {
            foreach (ICategory category in this)
            {
                // The category test sits in the loop condition, so a category with another id is
                // passed over without looking at any of its templates.
                for (int i = 0; category.Id == categoryId && i < category.Count; i++)
                {
                    if (category[i].Id == templateId)
                    {
                        return category[i];
                    }
                }
            }
            return null;
        }
    }
}
