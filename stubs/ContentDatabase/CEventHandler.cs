// Stand-in for CEventHandler, the native event sink through which the "Vep" content database reports
// created, deleted and updated contents to the music library's IVepUpdate (DataManager).
using System;
using System.Runtime.InteropServices;

/// <summary>コンテンツDBの更新通知の受け口</summary>
public struct CEventHandler
{
    /// <summary>通知先 (IVepUpdate) のハンドル</summary>
    internal IntPtr m_hUpdate;

    /// <summary>通知先</summary>
    public IVepUpdate Update
    {
        get { return (IVepUpdate)GCHandle.FromIntPtr(m_hUpdate).Target; }
    }
}
