// Stand-in for HWND__, the native window handle that the file selection's shell tree/list windows (CFileTree, CFileList) pass
// to the Win32 window functions of Module1: an opaque type, only its pointer is used.

/// <summary>ウィンドウハンドル</summary>
public struct NativeWindowHandle
{
}
