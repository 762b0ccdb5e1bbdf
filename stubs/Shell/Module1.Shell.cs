// Stand-in for the native shell functions of the C++/CLI module (Module1) that the file selection windows
// (CFileTree, CFileList) and CMusicInfo call. The native memory and the Win32 window functions are the real
// ones (the process heap, user32). There is no shell folder tree or file list: Window_Create makes a blank
// child window in their place. There is no shell property reader: a property reads as an empty string.
using System;
using System.Runtime.InteropServices;

/// <summary>ネイティブ関数 (シェル)</summary>
internal static unsafe partial class Module1
{
    private const uint WS_CHILD = 0x40000000;
    private const uint WS_VISIBLE = 0x10000000;

    /// <summary>ネイティブメモリを確保する</summary>
    public static void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    /// <summary>ネイティブメモリを解放する</summary>
    public static void delete(void* p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    [DllImport("user32.dll")]
    public static extern int DestroyWindow(NativeWindowHandle* hWnd);

    [DllImport("user32.dll")]
    public static extern NativeWindowHandle* SetFocus(NativeWindowHandle* hWnd);

    [DllImport("user32.dll")]
    public static extern NativeWindowHandle* GetWindow(NativeWindowHandle* hWnd, uint uCmd);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern NativeWindowHandle* CreateWindowExW(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle,
        int x, int y, int nWidth, int nHeight, NativeWindowHandle* hWndParent, void* hMenu, void* hInstance, void* lpParam);

    /// <summary>フォルダツリー/ファイル一覧のウィンドウを作成する (空白の子ウィンドウ)</summary>
    /// <param name="pCreate">作成情報 (作成されたウィンドウを受け取る)</param>
    /// <param name="hParent">親ウィンドウ</param>
    /// <returns>0=成功</returns>
    public static int Window_Create(CCreateWindow* pCreate, NativeWindowHandle* hParent)
    {
        pCreate->m_hWnd = CreateWindowExW(0, "STATIC", null, WS_CHILD | WS_VISIBLE, 0, 0, 0, 0, hParent, null, null, null);
        return (pCreate->m_hWnd != null) ? 0 : 1;
    }

    /// <summary>シェルのプロパティ読み取りを終了する</summary>
    public static void CShellProxy_Final(CShellProxy* pProxy)
    {
    }

    /// <summary>シェルのプロパティを読む (読み取りがないので空文字列)</summary>
    public static object CShellProxy_GetItemField(CShellProxy* pProxy, MusicInfoPropertyID propertyID)
    {
        return string.Empty;
    }
}
