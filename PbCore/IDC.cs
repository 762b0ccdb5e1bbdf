/*
 * Standard Win32 cursor ids as integers; despite [Flags] they share bits, e.g. IDC_ARROW 32512
 * with bit 1 set is IDC_IBEAM 32513, so compare with ==.
 */
using System;

namespace PbCore
{
    /// <summary>
    /// IDC 列挙
    /// </summary>
    [Flags]
    public enum IDC : int
    {
        IDC_ARROW = (int)32512,
        IDC_IBEAM = (int)32513,
        IDC_WAIT = (int)32514,
        IDC_CROSS = (int)32515,
        IDC_UPARROW = (int)32516,
        IDC_SIZE = (int)32640,
        IDC_ICON = (int)32641,
        IDC_SIZENWSE = (int)32642,
        IDC_SIZENESW = (int)32643,
        IDC_SIZEWE = (int)32644,
        IDC_SIZENS = (int)32645,
        IDC_SIZEALL = (int)32646,
        IDC_NO = (int)32648,
        IDC_APPSTARTING = (int)32650,
        IDC_HELP = (int)32651,
    }
}
