/*
 * Extends an active list view so callers can tell whether the latest selection came from the arrow
 * keys or from a mouse click. It also links each new item container to its data item when that
 * item is a TemplateAdvance. Double-clicks are raised through its own ListViewDoubleClick event.
 */
using System;
using PbControls;
using System.Windows.Input;
using System.Windows;
using PbCore;

namespace Briradex.QualeNo.Controls
{
    [System.Windows.StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(ActiveListItem))]
    public class BgmListView : ActiveListView
    {
        /// <summary>
        /// Set by arrow keys and cleared by a left mouse press, so it reflects whichever input came
        /// last.
        /// </summary>
        bool m_IsKeyDownSelectChanged;

        protected override void item_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Cleared before the base handler runs, so a selection made by this click reads as not
            // from the keyboard.
            m_IsKeyDownSelectChanged = false;

            base.item_PreviewMouseLeftButtonDown(sender, e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Only the four arrow keys set the flag; other keys leave it as it was.
            if ((e.Key == Key.Left) || (e.Key == Key.Right) || (e.Key == Key.Up) || (e.Key == Key.Down))
            {
                m_IsKeyDownSelectChanged = true;
            }
            base.OnPreviewKeyDown(e);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            DependencyObject result = base.GetContainerForItemOverride();
            // Gives a TemplateAdvance item a reference to the container just created for it.
            if (this.CurrentDataItem != null && this.CurrentDataItem is TemplateAdvance)
            {
                ((TemplateAdvance)(object)this.CurrentDataItem).BindUIElement = (System.Windows.Controls.ListViewItem)result;
            }
            return result;
        }

        public bool IsKeyDownSelectChanged
        {
            get { return m_IsKeyDownSelectChanged; }
        }

        protected override void item_ListViewDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // With no subscribers the double-click is ignored, and the base handler is never
            // called.
            if (ListViewDoubleClick != null)
            {
                ListViewDoubleClick(sender, e);
            }
        }
        public event EventHandler ListViewDoubleClick;
    }
}
