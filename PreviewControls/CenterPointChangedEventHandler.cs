using System;

namespace PreviewControls
{
    /// <summary>
    /// 中心位置改变的方法
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="PreviewControls.CenterPointChangedEventArgs"/> instance containing the event data.</param>
    public delegate void CenterPointChangedEventHandler(Object sender, CenterPointChangedEventArgs e);
}
