using System.Windows.Controls;
using System.Windows;

namespace PreviewControls
{
    /// <summary>
    /// 存储ToolTip的接口
    /// </summary>
    public interface IToolTipStore
    {
        /// <summary>
        /// ToolTip对象
        /// </summary>
        /// <value>The tool tip.</value>
        ToolTip ToolTip { get;}

        /// <summary>
        /// Gets the tool tip host.
        /// </summary>
        /// <value>The tool tip host.</value>
        FrameworkElement ToolTipHost { get;}

        /// <summary>
        /// Gets the show duration.
        /// </summary>
        /// <value>The show duration.</value>
        int ShowDuration { get;}

        /// <summary>
        /// Gets the initial show delay.
        /// </summary>
        /// <value>The initial show delay.</value>
        int InitialShowDelay { get;}

        /// <summary>
        /// Shows the tool tip.
        /// </summary>
        void ShowToolTip();

        /// <summary>
        /// Hidens the tool tip.
        /// </summary>
        /// <param name="IsClicked">if set to <c>true</c> [is clicked].</param>
        void HidenToolTip(bool IsClicked);
    }
}
