using System.Windows.Controls;

namespace PbControls
{
    /// <summary>
    /// A menu item checked like a radio button: checking it (by a click or IsGroupChecked)
    /// unchecks the other SingleSelectedMenuItems of the same parent.
    /// </summary>
    public class SingleSelectedMenuItem : MenuItem
    {
        /// <summary>
        /// Whether this item is the checked one of its group.
        /// </summary>
        public bool IsGroupChecked
        {
            get
            {
                return this.IsChecked;
            }
            set
            {
                if (value)
                {
                    UncheckSiblings();
                }
                this.IsChecked = value;
            }
        }

        protected override void OnClick()
        {
            this.IsGroupChecked = true;
            base.OnClick();
        }

        private void UncheckSiblings()
        {
            ItemsControl parent = this.Parent as ItemsControl;
            if (null == parent)
            {
                return;
            }
            foreach (object item in parent.Items)
            {
                SingleSelectedMenuItem sibling = item as SingleSelectedMenuItem;
                if (null != sibling && this != sibling)
                {
                    sibling.IsChecked = false;
                }
            }
        }
    }
}
