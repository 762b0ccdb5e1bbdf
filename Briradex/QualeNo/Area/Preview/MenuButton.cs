using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// A button of the preview menu bar: a click opens its context menu under it (a button without one just clicks)
    /// </summary>
    public class MenuButton : Button
    {
        #region Override Method
        /// <summary>
        /// Opening the menu does not cancel the click: Click is still raised once the menu is
        /// shown.
        /// </summary>
        protected override void OnClick()
        {
            if (null != ContextMenu)
            {
                // Without a target the menu would open at the mouse; Bottom places it against this
                // button.
                ContextMenu.PlacementTarget = this;
                ContextMenu.Placement = PlacementMode.Bottom;
                ContextMenu.IsOpen = true;
            }
            base.OnClick();
        }
        #endregion
    }
}
