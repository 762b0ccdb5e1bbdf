using System;

namespace PreviewControls
{
    /// <summary>
    /// 按钮单击后产生的效果(鼠标形状)
    /// </summary>
    [FlagsAttribute]
    public enum ButtonClickEffect
    {
        /// <summary>
        /// 没有任何鼠标形状处理
        /// </summary>
        None=0x00000000,
        
        /// <summary>
        /// 等待鼠标
        /// </summary>
        WaitCursor = 0x00000001
    }
}
