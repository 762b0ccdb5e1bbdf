/*
 * Listener signature for CFileList's SelectionChanged event.
 */
namespace Qualeno.FileSelect
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
