using System;

namespace PreviewControls
{
    /// <summary>
    /// 鼠标事件
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="PreviewControls.HookMouseButtonEventArgs"/> instance containing the event data.</param>
    public delegate void HookMouseButtonEventHandler(Object sender,HookMouseButtonEventArgs e);
}
