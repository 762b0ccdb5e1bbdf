using System.IO;
using System.Windows;
using PbCore;
using PbResource;
using Qualeno.DataSource.ProjectData;

namespace Briradex.QualeNo.Area
{
    /// <summary>
    /// Writes the program's title into a window's title bar, preceded by the name of the current project once it
    /// has a file ("name - program").
    /// </summary>
    public static class WinTitleWithProjectName
    {
        #region Fields

        /// <summary>
        /// Project name first, program title second, e.g. "trip - &lt;program title&gt;".
        /// </summary>
        private const string TITLE_FORMAT = "{0} - {1}";

        private static bool m_MainPrevFlag = false;

        #endregion

        #region Properties

        /// <summary>
        /// Whether the main preview window is open (set by PreviewDlg).
        /// </summary>
        public static bool MainPrevFlag
        {
            get { return m_MainPrevFlag; }
            set { m_MainPrevFlag = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the window's title now: the program's title, with the project's name when isWithProjectName is true
        /// and the current project has a file.
        /// </summary>
        /// <param name="window">The window</param>
        /// <param name="isWithProjectName">Whether the project's name is shown</param>
        public static void SetIsWithProjectName(Window window, bool isWithProjectName)
        {
            string title = StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
            IProject project = PbProjectMgr.CurrentProject;
            // A project never saved has no file name, so the title stays the bare program title.
            if (isWithProjectName && null != project && !string.IsNullOrEmpty(project.Filename))
            {
                // Only the file name is shown, without folder or extension: "C:\movies\trip.proj"
                // gives "trip".
                title = string.Format(TITLE_FORMAT, Path.GetFileNameWithoutExtension(project.Filename), title);
            }
            window.Title = title;
        }

        #endregion
    }
}
