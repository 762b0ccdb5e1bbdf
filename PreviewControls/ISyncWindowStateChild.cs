using System.Windows;

namespace PreviewControls
{
    /// <summary>
    /// 子窗口状态同步接口
    /// </summary>
    public interface ISyncWindowStateChild
    {
        /// <summary>
        /// Gets or sets the state of the owner current.
        /// </summary>
        /// <value>The state of the owner current.</value>
        WindowState OwnerCurrentState { get; set; }

        /// <summary>
        /// Gets or sets the state of the owner last.
        /// </summary>
        /// <value>The state of the owner last.</value>
        WindowState OwnerLastState { get; set; }

        /// <summary>
        /// Gets the state of the child.
        /// </summary>
        /// <value>The state of the child.</value>
        WindowState ChildState { get;}

        /// <summary>
        /// Actives the parent window.
        /// </summary>
        void ActiveParentWindow();

        /// <summary>
        /// Actives the child.
        /// </summary>
        void ActiveChild();
    }
}
