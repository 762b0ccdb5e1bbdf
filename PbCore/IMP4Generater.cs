/*
 * Internal contract taking an owner window handle, then displaying through Show.
 */
using System;


namespace PbCore
{
    ///<summary>
    ///  IMP4Generater接口 
    ///</summary>
    internal interface IMP4Generater
    {
        void SetWindowHandle(IntPtr hwnd);

        void Show();
    }

}
