// Stand-in for HICON__, the native icon handle of the folder selected in the shell folder tree
// (IFileOpenManagerUpdate.OnChangeSelectedItemTree): an opaque type, only its pointer is used.

/// <summary>アイコンハンドル</summary>
public struct HICON__
{
}
