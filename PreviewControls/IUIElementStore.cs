using System.Windows.Controls;
using PbControls;

namespace PreviewControls
{
    /// <summary>
    /// ui对象集合
    /// </summary>
    public interface IUIElementStore
    {

        /// <summary>
        /// 图像预览控件
        /// </summary>
        /// <value>The image preview.</value>
        ReleaseableImage ImagePreview { get;}

        /// <summary>
        /// 播放体区域
        /// </summary>
        /// <value>The play area.</value>
        Border PlayArea { get;}

        /// <summary>
        /// 获得焦点可替换对象
        /// </summary>
        /// <value>The focus replace object.</value>
        IFocusReplaceObject FocusReplaceObject { get;}
    }
}
