using System.Windows;

namespace PreviewControls
{
    /// <summary>
    /// 子窗口与父窗口状态同步 (keeps a child window and its owner minimized and restored together)
    /// </summary>
    public static class SyncWindowStateMgr
    {
        /// <summary>
        /// Called when the child's state changed: a minimized child minimizes the owner (remembering the owner's
        /// state); a child shown again brings the owner back to that state and activates both.
        /// </summary>
        /// <param name="child">The child window</param>
        public static void SyncWindowState(ISyncWindowStateChild child)
        {
            if (WindowState.Minimized == child.ChildState)
            {
                // If the owner is already minimized, its last state is kept. Restoring therefore
                // returns to the state it had before being minimized.
                if (WindowState.Minimized != child.OwnerCurrentState)
                {
                    child.OwnerLastState = child.OwnerCurrentState;
                    child.OwnerCurrentState = WindowState.Minimized;
                }
            }
            else if (WindowState.Minimized == child.OwnerCurrentState)
            {
                // Acts only while the owner is minimized. A child restored while the owner is
                // shown changes nothing.
                child.OwnerCurrentState = child.OwnerLastState;
                child.ActiveParentWindow();
                child.ActiveChild();
            }
        }
    }
}
