using System;

namespace PreviewControls
{
    /// <summary>
    /// 更改大小的相应方法
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="PreviewControls.HookSizeChangedEventArgs"/> instance containing the event data.</param>
    public delegate void HookSizeChangedEventHandler(Object sender,HookSizeChangedEventArgs e);
}
