/*
 * Fills the About window's name and version text from the global string table once its markup has
 * been loaded.
 */
using System.Reflection;
using System.Windows;
using PbResource;

namespace PbApplication
{
    /// <summary>
    /// The About dialog: the program's name and version
    /// </summary>
    public partial class PbAbout : Window
    {
        public PbAbout()
        {
            InitializeComponent();
            // InitializeComponent must run first, since it creates programName and programVersion.
            this.programName.Text = StringLoader.GlobalStringLoader.GetString("PB_CMMN_PROGRAM_NAME");
            this.programVersion.Text = string.Format(StringLoader.GlobalStringLoader.GetString("PB_ABOUT_VERSION"),
                                                     Assembly.GetExecutingAssembly().GetName().Version);
        }
    }
}
