// Stand-in for std::wstring, the native string in which the shell file selection reports the selected item to
// IFileOpenManagerUpdate: an opaque type, only its pointer is used.

/// <summary>ワイド文字列</summary>
public struct NativeWideString
{
}
