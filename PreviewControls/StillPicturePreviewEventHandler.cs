using System;

namespace PreviewControls
{
    /// <summary>
    /// 静态图片事件
    /// </summary>
    public delegate void StillPicturePreviewEventHandler(object sender, EventArgs e);
}
