// Stand-in for CCreateWindow, the native 12-byte record with which CFileTree and CFileList have the shell
// folder tree / file list window created (Module1.Window_Create) and receive its handle.
using System.Runtime.InteropServices;

/// <summary>ウィンドウ作成情報</summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public unsafe struct CCreateWindow
{
    /// <summary>作成されたウィンドウ</summary>
    public NativeWindowHandle* m_hWnd;

    /// <summary>1=フォルダツリー/0=ファイル一覧</summary>
    public int m_bTree;
}
