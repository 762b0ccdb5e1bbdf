using System.Windows.Input;
using System.Windows;

namespace PreviewControls
{
    /// <summary>
    /// 可获得焦点的对象类
    /// </summary>
    public interface IFocusReplaceObject
    {
        /// <summary>
        /// 按键按下事件
        /// </summary>
        event KeyEventHandler KeyDown;

        /// <summary>
        /// 按键松开事件
        /// </summary>
        event KeyEventHandler KeyUp;

        /// <summary>
        /// 获得激活状态事件
        /// </summary>
        event RoutedEventHandler GotFocus;

        /// <summary>
        /// 失去激活状态事件
        /// </summary>
        event RoutedEventHandler LostFocus;

        /// <summary>
        /// 获得焦点
        /// </summary>
        bool Focus();

        /// <summary>
        /// 激活状态
        /// </summary>
        /// <value><c>true</c> if this instance is focused; otherwise, <c>false</c>.</value>
        bool IsFocused { get;}
    }
}
