using System;
using System.Windows;
using System.Windows.Interop;

namespace PreviewControls
{
    /// <summary>
    /// 存储鼠标加载信息的接口
    /// </summary>
    public interface IMouseStore
    {

        /// <summary>
        /// Gets Name of the stream file.
        /// </summary>
        /// <value>Name of the stream file.</value>
        string StreamFileName { get;}

        /// <summary>
        /// Sets the mouse cursor.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        void SetMouseCursor(String fileName);

        /// <summary>
        /// Sets the mouse cursor.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="cursorHost">The cursor host.</param>
        void SetMouseCursor(String fileName, FrameworkElement cursorHost);

        /// <summary>
        /// 捕获鼠标
        /// </summary>
        /// <param name="mouseHost">The mouse host.</param>
        void CaptureMouse(UIElement mouseHost);

        /// <summary>
        /// 捕获鼠标
        /// </summary>
        /// <param name="mouseHost">The mouse host.</param>
        void CaptureMouse(HwndHost mouseHost);

        /// <summary>
        /// 释放鼠标钩子
        /// </summary>
        /// <param name="mouseHost">The mouse host.</param>
        void ReleaseMouseCapture(UIElement mouseHost);

        /// <summary>
        /// 释放鼠标钩子
        /// </summary>
        /// <param name="mouseHost">The mouse host.</param>
        void ReleaseMouseCapture(HwndHost mouseHost);
    }
}
