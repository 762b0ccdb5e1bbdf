using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace PreviewControls
{
    /// <summary>
    /// 可获取焦点的对象类
    /// </summary>
    class FocusReplaceObject:IFocusReplaceObject
    {
        /// <summary>
        /// 按键按下事件
        /// </summary>
        public event KeyEventHandler KeyDown;

        /// <summary>
        /// 按键松开事件
        /// </summary>
        public event KeyEventHandler KeyUp;

        /// <summary>
        /// 获得焦点事件
        /// </summary>
        public event RoutedEventHandler GotFocus;

        /// <summary>
        /// 失去焦点事件
        /// </summary>
        public event RoutedEventHandler LostFocus;

        /// <summary>
        /// 可获取焦点的UIElement
        /// </summary>
        private Border m_focusReplaceObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="FocusReplaceObject"/> class.
        /// </summary>
        /// <param name="focusReplaceObject">The focus replace object.</param>
        public FocusReplaceObject(Border focusReplaceObject)
        {
            // The Border must not be null. The subscriptions below dereference it, so the null
            // checks in Focus and IsFocused never see a null from this constructor.
            m_focusReplaceObject = focusReplaceObject;
            // The four handlers re-raise the Border's events with this wrapper as sender, so
            // listeners see the IFocusReplaceObject, not the Border. The subscriptions are never
            // removed, so the Border holds a reference to this object for its whole life.
            m_focusReplaceObject.KeyDown += new KeyEventHandler(m_focusReplaceObject_KeyDown);
            m_focusReplaceObject.KeyUp += new KeyEventHandler(m_focusReplaceObject_KeyUp);
            m_focusReplaceObject.GotFocus += new RoutedEventHandler(m_focusReplaceObject_GotFocus);
            m_focusReplaceObject.LostFocus += new RoutedEventHandler(m_focusReplaceObject_LostFocus);
        }

        /// <summary>
        /// Handles the LostFocus event of the m_focusReplaceObject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_focusReplaceObject_LostFocus(object sender, RoutedEventArgs e)
        {
            // Raises nothing when there are no subscribers. The same RoutedEventArgs is forwarded,
            // so its Source and Handled still belong to the Border's routing.
            if (LostFocus != null)
            {
                LostFocus(this, e);
            }
        }

        /// <summary>
        /// Handles the GotFocus event of the m_focusReplaceObject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_focusReplaceObject_GotFocus(object sender, RoutedEventArgs e)
        {
            if (GotFocus != null)
            {
                GotFocus(this, e);
            }
        }

        /// <summary>
        /// Handles the KeyUp event of the m_focusReplaceObject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void m_focusReplaceObject_KeyUp(object sender, KeyEventArgs e)
        {
            // The same KeyEventArgs object is passed on, so a listener that sets Handled also
            // marks the Border's own key event handled.
            if (KeyUp != null)
            {
                KeyUp(this, e);
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the m_focusReplaceObject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void m_focusReplaceObject_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDown != null)
            {
                KeyDown(this, e);
            }
        }

        #region IFocusReplaceObject 成员

        /// <summary>
        /// Focus 方法
        /// </summary>
        public bool Focus()
        {
            // Returns false instead of throwing when no Border is held.
            if (m_focusReplaceObject == null)
            {
                return false;
            }
            // WPF only moves focus if the Border is focusable, visible and enabled; otherwise this
            // returns false.
            return m_focusReplaceObject.Focus();
        }

        /// <summary>
        /// 是否获得焦点
        /// </summary>
        /// <value><c>true</c> if this instance is focused; otherwise, <c>false</c>.</value>
        public bool IsFocused
        {
            get
            {
                if (m_focusReplaceObject == null)
                {
                    return false;
                }
                return m_focusReplaceObject.IsFocused;
            }
        }

        #endregion
    }
}
