using System;

namespace PreviewControls
{
    /// <summary>
    /// 中心位置装饰器方法
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="PreviewControls.CenterPointAdornerActivedEventArgs"/> instance containing the event data.</param>
    public delegate void CenterPointAdornerActivedEventHandle(Object sender, CenterPointAdornerActivedEventArgs e);
}
