using System;

namespace PreviewControls
{
    /// <summary>
    /// 中心区域显示状态事件
    /// </summary>
    public class CenterPointAdornerActivedEventArgs : EventArgs
    {
        /// <summary>
        /// 布尔值,激活状态
        /// </summary>
        private bool m_isAdornerActived;

        /// <summary>
        /// Initializes a new instance of the <see cref="CenterPointAdornerActivedEventArgs"/> class.
        /// </summary>
        /// <param name="isAdornerActived">if set to <c>true</c> [is adorner actived].</param>
        public CenterPointAdornerActivedEventArgs(bool isAdornerActived)
        {
            // The state is fixed at construction and there is no setter, so every handler of one
            // raise sees the same value.
            m_isAdornerActived = isAdornerActived;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is adorner actived.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is adorner actived; otherwise, <c>false</c>.
        /// </value>
        public bool IsAdornerActived
        {
            get
            {
                return m_isAdornerActived;
            }
        }
    }
}
