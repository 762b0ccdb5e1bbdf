namespace PbControls
{
    /// <summary>
    /// The list view of the template categories (TemplateCategoryArea).
    /// </summary>
    public class TemplateListView : ActiveListView
    {
    }
}
