/*
 * Listener signature for CFileTree's SelectionChanged event, receiving the selected TreeItem.
 */
namespace Qualeno.FileSelect
{
    public delegate void TreeSelectionChangedEventHandler(object sender, SelectionChangedEventArgsTree e);
}
