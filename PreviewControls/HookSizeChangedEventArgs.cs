using System;
using System.Windows;

namespace PreviewControls
{
    /// <summary>
    /// 大小改变的事件参数
    /// </summary>
    public class HookSizeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 新的大小
        /// </summary>
        private Size m_newSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="HookSizeChangedEventArgs"/> class.
        /// </summary>
        /// <param name="newSize">New size.</param>
        public HookSizeChangedEventArgs(Size newSize)
        {
            // Only the new size is carried. Handlers that need the previous size must track it
            // themselves.
            m_newSize = newSize;
        }

        /// <summary>
        /// Gets the new size.
        /// </summary>
        /// <value>The new size.</value>
        public Size NewSize
        {
            get
            {
                return m_newSize;
            }
        }
    }
}
