namespace PbControls
{
    /// <summary>
    /// The list view of the materials (MaterialArea).
    /// </summary>
    public class MaterialListView : ActiveListView
    {
    }
}
