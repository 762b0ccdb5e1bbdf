using System;
using System.Windows.Input;

namespace PreviewControls
{
    /// <summary>
    /// 鼠标事件
    /// </summary>
    public class HookMouseButtonEventArgs : EventArgs
    {
        /// <summary>
        /// 鼠标键值
        /// </summary>
        private MouseButtonState m_LeftButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="HookMouseButtonEventArgs"/> class.
        /// </summary>
        /// <param name="leftButton">The left button.</param>
        public HookMouseButtonEventArgs(MouseButtonState leftButton)
        {
            // Only the left button is carried. The state is a snapshot taken when the args are
            // built, not a live reading of the mouse.
            m_LeftButton = leftButton;
        }

        /// <summary>
        /// Gets the state of the left button.
        /// </summary>
        /// <value>The state of the left button.</value>
        public MouseButtonState LeftButton
        {
            get
            {
                return m_LeftButton;
            }
        }
    }
}
