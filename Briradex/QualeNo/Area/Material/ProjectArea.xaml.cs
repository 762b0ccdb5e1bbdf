/*
 * Start-screen panel offering new-project, open-project and help actions, plus a converter that
 * picks a button's top margin from an aspect ratio. The constructor fills its texts from the
 * global string loader. The two button handlers invoke whatever delegate the host assigned to
 * OnNewProject or OnOpenProject, and the open handler then asks the application commander to
 * select and load a project file, passing the nearest matching Window ancestor as owner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Briradex.QualeNo.Area.Material
{
    using PbCore;

    public partial class ProjectArea : UserControl
    {
        /// <summary>
        /// Plain delegate fields, not events, so assigning through the property replaces any
        /// earlier handler instead of adding to it.
        /// </summary>
        private EventHandler onNewProject;

        public EventHandler OnNewProject
        {
            get { return onNewProject; }
            set { onNewProject = value; }
        }
        private EventHandler onOpenProject;

        public EventHandler OnOpenProject
        {
            get { return onOpenProject; }
            set { onOpenProject = value; }
        }

        public ProjectArea()
        {
            InitializeComponent();
            NameText.Text = PbResource.StringLoader.GlobalStringLoader.GetString("M_MAT_STR_10");
            DescriptionText1.Text = PbResource.StringLoader.GlobalStringLoader.GetString("M_MAT_STR_11");
            linktxt.Content = PbResource.StringLoader.GlobalStringLoader.GetString("M_MAT_STR_12");
            MakeMovieButton.Content = PbResource.StringLoader.GlobalStringLoader.GetString("M_MAT_STR_13");
            OpenMovieButton.Content = PbResource.StringLoader.GlobalStringLoader.GetString("M_MAT_STR_14");
        }

        private void MakeMovie_Click(object sender, EventArgs e)
        {
            if (onNewProject != null)
            {
                onNewProject(this, e);
            }
        }

        private void OnLinkClick(object sender, RoutedEventArgs e)
        {
            // When the manager returns no help object, the click does nothing.
            ICHMHelp chmHelp = CHMHelpManager.GetVMStoryHelpCHM();
            if (chmHelp != null)
            {
                // 指定窗口句柄
                chmHelp.CallerHwnd = System.IntPtr.Zero;
                // 弹出指定页面
                chmHelp.ContextID = HTMLHelpContextID.HID_VMS_05_020_000;
                chmHelp.Show();
            }
        }

        private void OpenMovie_Click(object sender, EventArgs e)
        {
            if (onOpenProject != null)
            {
                onOpenProject(this, e);
            }
            // Loading runs whether or not a delegate is assigned, and after it has returned.
            PbApplication.AppManager.CurrentApp.Commander.SelectAndLoadProjectFile(GetTopParent());
        }

        /// <summary>
        /// GetTopParent.
        /// </summary>
        /// <returns>Window.</returns>
        private Window GetTopParent()
        {
            // The loop calls GetParent before its first test, so the direct parent is skipped; it
            // stops at the first ancestor whose class derives directly from Window.
            DependencyObject pare = this.Parent;
            do
            {

                pare = LogicalTreeHelper.GetParent(pare);
            }
            while (pare.GetType().BaseType != typeof(Window));
            return pare as Window;
        }

    }

    public class ButtonMarginConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// About 4/3; ratios at or below it count as 4:3 or narrower.
        /// </summary>
        private const double Aspact_4_3 = 1.333334;

        public object Convert(object value, System.Type targetType,
                                      object parameter, System.Globalization.CultureInfo culture)
        {
            double margin = 0;
            double aspact = (double)value;

            // Example: 1.333 gives a top margin of 93, while 16/9, about 1.78, gives 86. The value
            // must be a boxed double, or the cast throws.
            if (aspact <= Aspact_4_3)
            {
                margin = 93;
            }
            else
            {
                margin = 86;
            }

            return new Thickness(0, margin, 13, 0);
        }

        public object ConvertBack(object value, System.Type targetType,
                                          object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; bindings using it must not write back.
            throw new NotSupportedException();
        }
    }
}
