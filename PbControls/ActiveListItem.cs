using System.Windows.Controls;

namespace PbControls
{
    /// <summary>
    /// The item container of ActiveListView.
    /// </summary>
    public class ActiveListItem : ListViewItem
    {
    }
}
