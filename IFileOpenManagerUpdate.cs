/// <summary>
/// Callbacks that native code uses to report a list selection, a list double-click, and a tree
/// selection with its icon.
/// </summary>
public interface IFileOpenManagerUpdate
{
    unsafe void OnChangeSelectedItemList(NativeWideString* strSelectedItem);
    unsafe void OnDoubleClickItemList(NativeWideString* strSelectedItem);
    unsafe void OnChangeSelectedItemTree(NativeWideString* strSelectedItem, HICON__* hIcon);
}
