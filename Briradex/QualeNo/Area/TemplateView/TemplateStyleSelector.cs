/*
 * Two style selectors that ignore the item and return a shared static style: the category style
 * set by TemplateCategoryArea, and TemplateListArea.TemplateStyle.
 */
using System.Windows;
using System.Windows.Controls;

namespace Briradex.QualeNo.Area.TemplateView
{
    class TemplateStyleSelector1 : StyleSelector
    {
        /// <summary>
        /// selector styles
        /// </summary>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Null until a TemplateCategoryArea has been constructed, and null again after its
            // Dispose.
            return TemplateCategoryArea.TemplateCategoryStyle;
        }
    }

    class TemplateStyleSelector2 : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            return TemplateListArea.TemplateStyle;
        }
    }
}
