using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PbControls
{
    /// <summary>
    /// A list view whose items (ActiveListItem) pass their mouse presses and double clicks
    /// to the list (item_PreviewMouseLeftButtonDown, item_ListViewDoubleClick) for derived lists,
    /// and that can stop the user's wheel scrolling (IsScrollAvail).
    /// </summary>
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(ActiveListItem))]
    public class ActiveListView : ListView
    {
        #region Fields

        private object m_CurrentDataItem = null;

        private bool m_IsScrollAvail = true;

        #endregion

        #region Properties

        /// <summary>
        /// The data item whose container is being made (read in GetContainerForItemOverride).
        /// </summary>
        public object CurrentDataItem
        {
            get { return m_CurrentDataItem; }
        }

        /// <summary>
        /// Whether the user may scroll the list with the mouse wheel.
        /// </summary>
        public bool IsScrollAvail
        {
            get { return m_IsScrollAvail; }
            set { m_IsScrollAvail = value; }
        }

        #endregion

        #region Item containers

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            m_CurrentDataItem = item;
            return base.IsItemItsOwnContainerOverride(item);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ActiveListItem();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            ActiveListItem listItem = element as ActiveListItem;
            if (null != listItem)
            {
                listItem.PreviewMouseLeftButtonDown += item_PreviewMouseLeftButtonDown;
                listItem.MouseDoubleClick += item_ListViewDoubleClick;
            }
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            ActiveListItem listItem = element as ActiveListItem;
            if (null != listItem)
            {
                listItem.PreviewMouseLeftButtonDown -= item_PreviewMouseLeftButtonDown;
                listItem.MouseDoubleClick -= item_ListViewDoubleClick;
            }
            base.ClearContainerForItemOverride(element, item);
        }

        #endregion

        #region Item events

        /// <summary>
        /// An item is pressed with the left button.
        /// </summary>
        protected virtual void item_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// An item is double clicked.
        /// </summary>
        protected virtual void item_ListViewDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            if (!m_IsScrollAvail)
            {
                e.Handled = true;
                return;
            }
            base.OnPreviewMouseWheel(e);
        }

        #endregion
    }
}
