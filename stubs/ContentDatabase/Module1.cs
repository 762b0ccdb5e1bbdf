// Stand-in for the native functions of the C++/CLI module (Module1) that the music library (Qualeno.MusicAccessFacade) calls:
// the BSTR length and the Win32 events (the real oleaut32/kernel32 behaviour: SysStringLen reads the BSTR's
// length prefix, the event functions are the kernel32 ones), and the creation and deletion of the "Vep"
// content database's proxy and event handler (see CVepProxy, CEventHandler).
using System;
using System.Runtime.InteropServices;

/// <summary>ネイティブ関数</summary>
internal static unsafe partial class Module1
{
    /// <summary>BSTRの文字数</summary>
    public static uint SysStringLen(char* bstr)
    {
        // In oleaut32, SysStringLen of a null BSTR gives 0. This stub reads the four bytes before
        // the pointer instead, so it needs a non-null BSTR.
        return (uint)(Marshal.ReadInt32((IntPtr)bstr, -4) / sizeof(char));
    }

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    public static extern void* CreateEventW(void* lpEventAttributes, int bManualReset, int bInitialState, char* lpName);

    [DllImport("kernel32.dll")]
    public static extern int SetEvent(void* hEvent);

    [DllImport("kernel32.dll")]
    public static extern int ResetEvent(void* hEvent);

    [DllImport("kernel32.dll")]
    public static extern int CloseHandle(void* hObject);

    /// <summary>更新通知の受け口を作成する</summary>
    /// <param name="update">通知先</param>
    public static CEventHandler* CreateEventHandler(IVepUpdate update)
    {
        CEventHandler* pHandler = (CEventHandler*)Marshal.AllocHGlobal(sizeof(CEventHandler));
        pHandler->m_hUpdate = GCHandle.ToIntPtr(GCHandle.Alloc(update));
        return pHandler;
    }

    /// <summary>更新通知の受け口を削除する</summary>
    public static void DeleteEventHandler(CEventHandler* pHandler)
    {
        GCHandle.FromIntPtr(pHandler->m_hUpdate).Free();
        Marshal.FreeHGlobal((IntPtr)pHandler);
    }

    /// <summary>コンテンツDBのプロキシを作成する</summary>
    /// <param name="pHandler">更新通知の受け口</param>
    public static CVepProxy* CreateVepProxy(CEventHandler* pHandler)
    {
        CVepProxy* pProxy = (CVepProxy*)Marshal.AllocHGlobal(sizeof(CVepProxy));
        pProxy->m_pEventHandler = pHandler;
        return pProxy;
    }

    /// <summary>コンテンツDBのプロキシを削除する</summary>
    /// <param name="flags">削除フラグ (1=解放する)</param>
    public static void DeleteVepProxy(CVepProxy* pProxy, uint flags)
    {
        Marshal.FreeHGlobal((IntPtr)pProxy);
    }
}
