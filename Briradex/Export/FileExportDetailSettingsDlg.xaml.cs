/*
 * WPF dialog that edits the file-export settings held by PbExportManager: file name, output
 * folder, file type, video quality, NTSC/PAL mode, the optimize option and folder registration. On
 * load it reads the stored settings into the controls in a fixed order, and m_bIsLoading holds
 * back size estimates until every control is filled. After that, each change of file type,
 * quality, video mode or folder re-estimates the output size from the movie length and redraws a
 * three-part disk-usage bar for the target drive. A newly picked folder must pass drive, location,
 * access and write checks before it is accepted. OK checks the file name and path length, appends
 * a "(n)" counter when a file of that name already exists, writes the settings back and closes.
 * Cancel and Escape close without saving.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Briradex.Export
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Dialog for editing file export details.
    /// </summary>
    [SuppressMessage(
    "Microsoft.StyleCop.CSharp.MaintainabilityRules",
    "SA1401:FieldsMustBePrivate",
    Justification = "To avoid change public.")]
    [SuppressMessage(
    "Microsoft.StyleCop.CSharp.OrderingRules",
    "SA1202:ElementsMustBeOrderedByAccess",
    Justification = "To avoid change public.")]
    public partial class FileExportDetailSettingsDlg : Window,
        PbCore.IMessageBoxParent, System.Windows.Forms.IWin32Window
    {
        #region Constant
        /// <summary>
        /// Free-space threshold of 512 * 1024 * 1024 = 536,870,912 bytes (512 MiB), written with *
        /// 1.0 so the constant is a double; GetPreUseSize compares both the drive's free space and
        /// the free space left after the size estimate against it.
        /// </summary>
        private const double LEFTSPACE = 512 * 1024 * 1024 * 1.0;
        /// <summary>
        /// Every size estimate from CaculateFileSize is multiplied by this factor before it is
        /// stored, so an estimator result of 1000 becomes 1100 when it is shown and compared with
        /// free space.
        /// </summary>
        private const double ESTIMATED_PARAMETER = 1.10;
        /// <summary>
        /// Video mode codes as stored in PbExportManager.VideoFormatExportMgr; InitNTSCOrPAL treats
        /// a stored 0 as NTSC and any other stored value as PAL.
        /// </summary>
        private const int VIDEO_MODE_PAL = 1;
        private const int VIDEO_MODE_NTSC = 0;
        /// <summary>
        /// In C# source this is two backslash characters, the prefix of a UNC network path;
        /// On_FileOutputFolderChanged rejects any folder whose path starts with it.
        /// </summary>
        private const string NETPATH_MARK = "\\\\";
        /// <summary>
        /// Regex character class matching one of backslash, slash, colon, asterisk, question mark,
        /// less-than, greater-than, pipe or double quote; a single occurrence anywhere in the file
        /// name makes On_Click reject the name.
        /// </summary>
        private const string INVALIDFILENAMECHAR = "[\\\\/:*?<>|\"]";
        /// <summary>
        /// Path length limit used by both length checks in On_Click; TMPPATHLENGTH is added to the
        /// measured length in each of them.
        /// </summary>
        private const int MAXPATHLENGHT = 259;
        private const int TMPPATHLENGTH = 4;
        private const int CHANNEL_2 = 2;
        /// <summary>
        /// Extensions appended to the file name for each file type; AVCHD and MVC share ".m2ts", so
        /// the name-collision check in On_Click sees existing files of either type alike.
        /// </summary>
        private const string FILETYPE_HDV = ".m2t";
        private const string FILETYPE_AVCHD = ".m2ts";
        private const string FILETYPE_MVC = ".m2ts";
        private const string FILETYPE_MPEG2 = ".mpg";
        private const string FILETYPE_MP4 = ".mp4";
        /// <summary>
        /// Matched with Contains against the upper-cased full path in IsFolderValid, so any path
        /// that contains "A:" anywhere is rejected.
        /// </summary>
        private const string ADRIVE = "A:";
        private const char BACKSLASH = '\\';
        /// <summary>
        /// Base name of the probe file written by IsCanCreateFile; a counter is always appended,
        /// giving temp.tmp0, temp.tmp1 and so on.
        /// </summary>
        private const string TEMP_FILENAME = "temp.tmp";
        #endregion Constant

        #region field
        /// <summary>
        /// True from construction until On_Loaded has filled every control; while it is set,
        /// CalculateFileSize returns at once, so selection changes made during initialization
        /// trigger no size estimates and no disk queries.
        /// </summary>
        private bool m_bIsLoading = true;
        /// <summary>
        /// Output folder text as shown in FileExPortToDir, after formatting with resource
        /// D_OPTF_STR_6; it is the folder used by the collision check, both path length checks and
        /// the PbExportManager.FilePath built in SaveSettings.
        /// </summary>
        private string m_strOutfolder = string.Empty;
        /// <summary>
        /// Disk figures for the output folder's drive, read in GetPreUseSize; CaculateUint
        /// overwrites used and total with their values in the display unit, so GetPreUseSize reads
        /// them again before each comparison.
        /// </summary>
        private double m_dTotalSize;
        private double m_dUsedSize;
        private double m_dFreeSize;
        /// <summary>
        /// Estimated output size (estimator result times ESTIMATED_PARAMETER), set by the
        /// Calculate*FileSize methods and subtracted from free space in GetPreUseSize; the Convert
        /// field holds the same value in the display unit chosen by CaulateDiskUseInfo.
        /// </summary>
        private double m_dPrepareUsedSize;
        private double m_dPrepareUsedSizeConvert;
        /// <summary>
        /// m_bIsLess is set when free space is below LEFTSPACE; m_bIsEnough is cleared when free
        /// space minus the estimate falls below it. SaveSettings copies both to PbExportManager.
        /// </summary>
        private bool m_bIsLess;
        private bool m_bIsEnough = true;

        private string m_strFileName = string.Empty;
        /// <summary>
        /// Video mode loaded by InitNTSCOrPAL; SaveVideoFormat compares the radio buttons against
        /// it and writes to PbExportManager only when they differ.
        /// </summary>
        private int m_iVideoType;
        /// <summary>
        /// Set once in InitOutPutType from PbExportManager.MovieUseFor; it decides which type list,
        /// quality list, estimator and save branch every later method uses.
        /// </summary>
        private MovieUseType m_enMovieUseType;
        /// <summary>
        /// Size-estimate quality values picked from the quality combo index; they feed
        /// CaculateFileSize only and are separate from the render quality values written by the
        /// SaveVideoQuality* methods.
        /// </summary>
        private MPEG4Videoquality m_enMPEG4Videoquality = MPEG4Videoquality.LOW;
        private AVCHD1080iVideoquality m_enAVCHD1080iVideoquality;
        private MPEG2Videoquality m_enMPEG2Videoquality;
        /// <summary>
        /// Extension for the chosen file type, set in On_Click before the path checks and again in
        /// SaveOutputFileType, then appended to PbExportManager.FilePath.
        /// </summary>
        private string m_strExtendName = string.Empty;
        /// <summary>
        /// Read once when the dialog is constructed; every size estimate uses this value, so a
        /// later change to the current movie length does not reach them.
        /// </summary>
        private long m_lMovieLength = PbCore.PbProjectMgr.CurrentMovieLength;
        /// <summary>
        /// Optimize flag, 0 or 1, seeded from PbExportManager.OptimizeExportMgr and kept in step
        /// with the HD check box by CheckBox_Checked; InitOptimize uses it to restore the check
        /// state whenever the option becomes enabled again.
        /// </summary>
        private int m_iOptimize;
        /// <summary>
        /// Export option page from ExportOptionPageFactory; On_Click calls its CheckBox3DTo2DWaring
        /// after a successful save.
        /// </summary>
        private IExportOptionPage m_ExportOptionPageForMVC;

        /// <summary>
        /// File-type lists bound as the type combo source, one per movie use: SD and WEB get one
        /// entry each, HD gets two, or three when the MVC entry is added.
        /// </summary>
        private BindingList<string> m_HDFileTypeList = new BindingList<string>();
        private BindingList<string> m_SDFileTypeList = new BindingList<string>();
        private BindingList<string> m_WEBFileTypeList = new BindingList<string>();

        /// <summary>
        /// Quality lists bound as the quality combo source; their entry order must match the index
        /// switches in the VideoQualityFor*, SaveVideoQuality* and Calculate*FileSize methods.
        /// </summary>
        private BindingList<string> m_HDVQualityList = new BindingList<string>();
        private BindingList<string> m_AVCHDQualityList = new BindingList<string>();
        private BindingList<string> m_MVCQualityList = new BindingList<string>();
        private BindingList<string> m_MP4QualityList = new BindingList<string>();
        private BindingList<string> m_MPEG2QualityList = new BindingList<string>();

        ////To Avoid redundant system invokation
        private string m_programFiles = string.Empty;
        /// <summary>
        /// Upper-cased paths cached in the constructor and compared with upper-cased folder paths
        /// in IsFolderValid, which makes those prefix checks case-insensitive.
        /// </summary>
        private string m_systemRoot = string.Empty;
        #endregion field

        #region Command
        /// <summary>
        /// Routed commands, each served by a matching *OnCommand handler below that moves focus to
        /// one control; the first argument is the command's name.
        /// </summary>
        public static RoutedCommand txtFileNameGotFocusCommand = new RoutedCommand("FileNameTxtBox", typeof(FileExportDetailSettingsDlg));
        public static RoutedCommand txtExportFolderGotFocusCommand = new RoutedCommand("FileExPortToDir", typeof(FileExportDetailSettingsDlg));
        public static RoutedCommand cboVideoTypeGotFocusCommand = new RoutedCommand("cboFileType", typeof(FileExportDetailSettingsDlg));
        public static RoutedCommand cboVideoQualityGotFocusCommand = new RoutedCommand("cboVideoQuality", typeof(FileExportDetailSettingsDlg));
        public static RoutedCommand rdoVideoModeGotFocusCommand = new RoutedCommand("rdobtnNTSC", typeof(FileExportDetailSettingsDlg));
        public static RoutedCommand ckboxHDCheckGotFocusCommand = new RoutedCommand("chckboHD", typeof(FileExportDetailSettingsDlg));
        #endregion Command

        /// <summary>
        /// Initializes a new instance of the <see cref="FileExportDetailSettingsDlg"/> class.
        /// </summary>
        public FileExportDetailSettingsDlg()
        {
            // Creates the XAML-defined controls; every later line of the constructor uses them.
            this.InitializeComponent();
            // All captions are loaded by resource key through the global string loader.
            this.Title = PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_TITLE");
            this.fileNameTxt.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_FILE_NAME");
            this.fileExportToTxt.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_FOLDER");
            this.btnOutputFolderChange.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_FOLDER_CHANGE");
            this.ckboPMBFolder.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_PMB_FOLDER");
            this.fileTypeTxt.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_FILE_TYPE");
            this.videoQualityTxt.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_QUALITY");
            this.movieModelTxt.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_VIDEO_MODE");
            this.chckboDescription.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_OPTIMIZE");
            this.btnOK.Content = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CMMN_BTN_OK");
            this.btnCancel.Content = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CMMN_BTN_CANCEL");

            ////Initialize Optimize Value
            this.m_iOptimize = PbExportManager.OptimizeExportMgr;
            // Program Files path upper-cased, e.g. "C:\Program Files" becomes "C:\PROGRAM FILES";
            // IsFolderValid rejects any folder that starts with it.
            this.m_programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).ToUpper();
            // Parent of the System folder, upper-cased: "C:\Windows\System32" gives "C:\WINDOWS";
            // IsFolderValid rejects any folder whose path starts with it.
            this.m_systemRoot = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.System)).Parent.FullName.ToUpper();

            // The folder registration check box is shown only when PbExportManager reports the PMB
            // installation; SaveSettings and On_FileOutputFolderChanged look at its visibility
            // before using it.
            if (!PbExportManager.IsPMBInstalled)
            {
                this.ckboPMBFolder.Visibility = Visibility.Collapsed;
            }
            else
            {
                // A folder that is already registered is shown checked and locked; otherwise the
                // label area starts disabled and the box follows the stored
                // PBEnvironment.RegisterFolder flag, where 1 means checked.
                if (PbExportManager.IsRegisteredFolder)////The Folder always register
                {
                    this.ckboPMBFolder.IsChecked = true;
                    this.ckboPMBFolder.IsEnabled = false;
                }
                else
                {
                    // PMBFolderCheckBox_Checked enables this area again once the box is checked.
                    this.PMBLabelAreaControl.IsEnabled = false;
                    if (1 == PbCore.PBEnvironment.RegisterFolder)
                    {
                        this.ckboPMBFolder.IsChecked = true;
                    }
                    else
                    {
                        this.ckboPMBFolder.IsChecked = false;
                    }
                }
            }

            // The page is kept only for the 3D-to-2D warning call made by On_Click after saving.
            this.m_ExportOptionPageForMVC = ExportOptionPageFactory.GetExportOptionPage(ExportOptionType.EotExportFile);
        }

        /// <summary>
        /// Gets or sets FileName.
        /// </summary>
        /// <value>String value.</value>
        public string FileName
        {
            // The backing field is overwritten by InitFileName on load and by On_Click, which may
            // add a "(n)" suffix.
            get { return this.m_strFileName; }
            set { this.m_strFileName = value; }
        }

         /// <summary>
        /// Gets WinFormWindow.
        /// </summary>
        public System.Windows.Forms.IWin32Window WinForm
        {
            // Returns the dialog itself as a WinForms owner; On_FileOutputFolderChanged passes it
            // to FolderBrowserDialog.ShowDialog.
            get { return this; }
        }

        /// <summary>
        /// Gets WPFWindow.
        /// </summary>
        public System.Windows.Window WPFWindow
        {
            get { return this; }
        }

        /// <summary>
        /// Gets Handle.
        /// </summary>
        public IntPtr Handle
        {
            // The handle is looked up through WindowHandleGetter each time the property is read.
            get { return PbCore.WindowHandleGetter.GetWindowHandle(this); }
        }

        /// <summary>
        /// event for window loaded.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event para.</param>
        private void On_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Order matters: the type combo must be filled before the quality combo, because
                // VideoQualityForHD reads its selected index, and OptimizeVisible must run before
                // InitOptimize, which returns early while the HD check box is not visible.
                this.InitFileName();
                this.InitOutputFolder();
                this.InitOutPutType();
                this.InitVideoQuality();
                this.InitNTSCOrPAL();
                this.OptimizeVisible();
                ////Optimize should be after InitOutPutType
                this.InitOptimize();

                // Clearing the flag just before CalculateFileSize lets this single call compute
                // the first estimate and draw the disk bar once all controls hold their loaded
                // values.
                this.m_bIsLoading = false;
                this.CalculateFileSize();
            }
            catch
            {
            }
        }

        /// <summary>
        /// event for control got focus.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event para.</param>
        private void TxtFileNameGotFocusOnCommand(object sender, RoutedEventArgs e)
        {
            this.FileNameTxtBox.Focus();
        }

        /// <summary>
        /// event for control got focus.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event para.</param>
        private void TxtExportFolderGotFocusOnCommand(object sender, RoutedEventArgs e)
        {
            this.FileExPortToDir.Focus();
        }

        /// <summary>
        /// event for control got focus.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event para.</param>
        private void CboVideoTypeGotFocusOnCommand(object sender, RoutedEventArgs e)
        {
            this.cboFileType.Focus();
        }

        /// <summary>
        /// event for control got focus.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event para.</param>
        private void CboVideoQualityGotFocusOnCommand(object sender, RoutedEventArgs e)
        {
            this.cboVideoQuality.Focus();
        }

        /// <summary>
        /// event for control got focus.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event para.</param>
        private void RdoVideoModeGotFocusOnCommand(object sender, RoutedEventArgs e)
        {
            this.rdobtnNTSC.Focus();
        }

        /// <summary>
        /// event for control got focus.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event para.</param>
        private void CkboxHDCheckGotFocusOnCommand(object sender, RoutedEventArgs e)
        {
            // Acts like clicking the check box: it focuses it and flips its check state, but only
            // while InitOptimize has left the box enabled.
            if (this.chckboHD.IsEnabled)
            {
                this.chckboHD.Focus();
                this.chckboHD.IsChecked = !this.chckboHD.IsChecked;
            }
        }

        /// <summary>
        /// InitFileName.
        /// </summary>
        private void InitFileName()
        {
            // Resource D_OPTF_STR_4 is used as a format string with the stored name as {0}; the
            // text box holds the formatted text, which On_Click later reads back as the name.
            this.m_strFileName = PbExportManager.FileName;
            this.FileNameTxtBox.Text = string.Format(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_4"), this.m_strFileName);
        }

        /// <summary>
        /// Initialize the Output folder
        /// </summary>
        private void InitOutputFolder()
        {
            this.m_strOutfolder = PbExportManager.ExportFolderExportMgr;
            // Formatted with D_OPTF_STR_6, the same format On_FileOutputFolderChanged applies to a
            // newly chosen folder, so the field and the text box hold the same text.
            this.FileExPortToDir.Text = string.Format(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_6"), this.m_strOutfolder);
        }

        /// <summary>
        /// initialize the file type
        /// </summary>
        private void InitOutPutType()
        {
            // SD and WEB lists get one entry each; the HD list always gets two, HDV at index 0 and
            // AVCHD at index 1.
            this.m_SDFileTypeList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_11_1"));
            this.m_HDFileTypeList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_11_2"));
            this.m_HDFileTypeList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_11_3"));
            // The MVC entry becomes HD index 2 only with an MVC license, a 3D template and the
            // 3D-to-2D box cleared; the same three conditions guard the MVC quality entry in
            // InitVideoQuality and the selection of index 2 below.
            if (PbCore.PbProjectMgr.IsHaveMVCLisence && PbCore.PbProjectMgr.IsCurrent3DTemplate && !PbCore.PbProjectMgr.Is3DTo2DCheckBoxChecked)
            {
                this.m_HDFileTypeList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_11_0"));
            }

            this.m_WEBFileTypeList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_11_4"));
            // MovieUseFor codes: 1 is SD, 0 is HD, 2 is WEB. Any other value leaves the type combo
            // without a source and m_enMovieUseType at its default.
            switch (PbExportManager.MovieUseFor)
            {
            case 1:
                this.m_enMovieUseType = MovieUseType.SD;
                this.cboFileType.ItemsSource = this.m_SDFileTypeList;
                break;
            case 0:
                this.m_enMovieUseType = MovieUseType.HD;
                this.cboFileType.ItemsSource = this.m_HDFileTypeList;
                // The stored HD type picks the index: HDV1080i gives 0, MVC gives 2 only when that
                // entry exists, and anything else, including MVC without it, falls to 1 (AVCHD).
                if (PbExportManager.HDTypeExportMgr == (int)HDExportType.HDV1080i)
                {
                    this.cboFileType.SelectedIndex = 0;
                }
                else if ((int)HDExportType.MVC == PbExportManager.HDTypeExportMgr
                    && PbCore.PbProjectMgr.IsCurrent3DTemplate
                    && PbCore.PbProjectMgr.IsHaveMVCLisence && !PbCore.PbProjectMgr.Is3DTo2DCheckBoxChecked)
                {
                    this.cboFileType.SelectedIndex = 2;
                }
                else
                {
                    this.cboFileType.SelectedIndex = 1;
                }

                break;
            case 2:
                this.m_enMovieUseType = MovieUseType.WEB;
                this.cboFileType.ItemsSource = this.m_WEBFileTypeList;
                break;
            default:
                break;
            }

            // A one-entry list (SD or WEB) is preselected and locked, since there is nothing to
            // choose; HD lists have at least two entries and stay enabled.
            if (1 == this.cboFileType.Items.Count)
            {
                this.cboFileType.SelectedIndex = 0;
                this.cboFileType.IsEnabled = false;
            }
        }

        /// <summary>
        /// Initialize the video quality
        /// </summary>
        private void InitVideoQuality()
        {
            // Entries are added in a fixed order: three MPEG2 qualities, one HDV, three AVCHD,
            // eight MP4, and one or no MVC quality.
            this.m_MPEG2QualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_1"));
            this.m_MPEG2QualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_2"));
            this.m_MPEG2QualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_3"));

            this.m_HDVQualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_4"));

            this.m_AVCHDQualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_5"));
            this.m_AVCHDQualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_6"));
            this.m_AVCHDQualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_7"));

            this.m_MP4QualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_8"));
            this.m_MP4QualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_9"));
            this.m_MP4QualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_10"));
            this.m_MP4QualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_11"));
            this.m_MP4QualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_12"));
            this.m_MP4QualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_13"));
            this.m_MP4QualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_14"));
            this.m_MP4QualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_15"));

            // Same MVC conditions as in InitOutPutType, so the MVC quality list has its one entry
            // whenever HD index 2 can be selected.
            if (PbCore.PbProjectMgr.IsCurrent3DTemplate
                    && PbCore.PbProjectMgr.IsHaveMVCLisence
                    && !PbCore.PbProjectMgr.Is3DTo2DCheckBoxChecked)
            {
                this.m_MVCQualityList.Add(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_13_16"));
            }

            // Binds the quality list for the movie use and selected type and restores the stored
            // quality index.
            this.InitCurrentVideoQuality();
        }

        /// <summary>
        /// initialize current video quality.
        /// </summary>
        private void InitCurrentVideoQuality()
        {
            // Also called from the type combo's selection handler, so changing the file type swaps
            // the quality list; an unmatched use falls back to the HD branch.
            switch (this.m_enMovieUseType)
            {
            case MovieUseType.HD:
                this.VideoQualityForHD();
                break;
            case MovieUseType.SD:
                this.VideoQualityForSD();
                break;
            case MovieUseType.WEB:
                this.VideoQualityForWEB();
                break;
            default:
                this.VideoQualityForHD();
                break;
            }
        }

        /// <summary>
        /// initialize video quality value for hd.
        /// </summary>
        private void VideoQualityForHD()
        {
            // Index follows the HD type list order: 0 HDV, 1 AVCHD, 2 MVC. HDV and MVC each have
            // one quality, so the combo is preselected and disabled for them.
            switch (this.cboFileType.SelectedIndex)
            {
                case 0:
                    this.cboVideoQuality.ItemsSource = this.m_HDVQualityList;
                    this.cboVideoQuality.SelectedIndex = 0;
                    this.cboVideoQuality.IsEnabled = false;
                    break;
                case 1:
                    this.cboVideoQuality.ItemsSource = this.m_AVCHDQualityList;
                    // The stored index is applied only when below 3, the number of AVCHD entries;
                    // otherwise the combo's selection is left as it is.
                    if (PbExportManager.AVCHDQualityExportMgr < 3)
                    {
                        this.cboVideoQuality.SelectedIndex = PbExportManager.AVCHDQualityExportMgr;
                    }

                    this.cboVideoQuality.IsEnabled = true;
                    break;
                case 2:
                    this.cboVideoQuality.ItemsSource = this.m_MVCQualityList;
                    this.cboVideoQuality.SelectedIndex = 0;
                    this.cboVideoQuality.IsEnabled = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// initialize video quality value for sd.
        /// </summary>
        private void VideoQualityForSD()
        {
            this.cboVideoQuality.ItemsSource = this.m_MPEG2QualityList;
            // The stored index is applied only when below 3, the number of MPEG2 entries.
            if (PbExportManager.MPEG2QualityExportMgr < 3)
            {
                this.cboVideoQuality.SelectedIndex = PbExportManager.MPEG2QualityExportMgr;
            }

            this.cboVideoQuality.IsEnabled = true;
        }

        /// <summary>
        /// initialize video quality value for web.
        /// </summary>
        private void VideoQualityForWEB()
        {
            this.cboVideoQuality.ItemsSource = this.m_MP4QualityList;
            // The stored index is applied only when below 8, the number of MP4 entries.
            if (PbExportManager.MP4QualityExportMgr < 8)
            {
                this.cboVideoQuality.SelectedIndex = PbExportManager.MP4QualityExportMgr;
            }

            this.cboVideoQuality.IsEnabled = true;
        }

        /// <summary>
        /// initialize video mode.
        /// </summary>
        private void InitNTSCOrPAL()
        {
            // Only a stored 0 counts as NTSC; 1 or any other number is read as PAL.
            if (PbExportManager.VideoFormatExportMgr == VIDEO_MODE_NTSC)
            {
                this.m_iVideoType = VIDEO_MODE_NTSC;
            }
            else
            {
                this.m_iVideoType = VIDEO_MODE_PAL;
            }

            // Both buttons are set explicitly so exactly one is checked whatever the XAML defaults
            // are.
            if (VIDEO_MODE_PAL == this.m_iVideoType)
            {
                this.rdobtnPAL.IsChecked = true;
                this.rdobtnNTSC.IsChecked = false;
            }
            else
            {
                this.rdobtnPAL.IsChecked = false;
                this.rdobtnNTSC.IsChecked = true;
            }
        }

        /// <summary>
        /// Optimize the Visible show.
        /// </summary>
        /// <returns>If show return true.</returns>
        private bool OptimizeVisible()
        {
            // Optimize controls are shown only when PBEnvironment.KSTPath names an existing file;
            // an empty path, a missing file or an exception while checking all give false.
            bool result = true;
            if (string.IsNullOrEmpty(PbCore.PBEnvironment.KSTPath))
            {////don't have optimize link path
                result = false;
            }
            else
            {
                try
                {
                    if (!File.Exists(PbCore.PBEnvironment.KSTPath.Trim()))
                    {////optimize software innexist
                        result = false;
                    }
                }
                catch
                {
                    result = false;
                }
            }

            if (!result)
            {////don't show if file not exist.
                // The panel margin is zeroed so the collapsed check boxes leave no gap in the
                // layout.
                this.HDCheckPanel.Margin = new Thickness(0);
                this.chckboHD.Visibility = Visibility.Collapsed;
                this.chckboDescription.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.chckboHD.Visibility = Visibility.Visible;
                this.chckboDescription.Visibility = Visibility.Visible;
            }

            return result;
        }

        /// <summary>
        /// initialize video mode.
        /// </summary>
        private void InitOptimize()
        {
            // While hidden the boxes are left alone and m_iOptimize is not touched.
            if (!this.chckboHD.IsVisible)
            {
                return;
            }

            bool enableOption = false;

            // HD always enables the option, WEB only while quality index 0 is selected, and SD
            // never.
            switch (this.m_enMovieUseType)
            {
            case MovieUseType.HD:
                enableOption = true;
                break;
            case MovieUseType.WEB:
                if (this.cboVideoQuality.SelectedIndex == 0)
                {
                    enableOption = true;
                }

                break;
            default:
                break;
            }

            if (enableOption)
            {
                this.chckboHD.IsEnabled = true;
                this.chckboDescription.IsEnabled = true;
                // When enabled, the check state is restored from m_iOptimize, so a WEB user who
                // checks the box, switches quality to index 2 (disabled) and back to index 0 sees
                // it checked again.
                if (this.m_iOptimize == 0)
                {
                    this.chckboHD.IsChecked = false;
                }
                else
                {
                    this.chckboHD.IsChecked = true;
                }
            }
            else
            {
                // Disabled boxes keep their check state; SaveOptimize writes nothing while
                // chckboHD is disabled, so the stored optimize value stays as it was.
                this.chckboHD.IsEnabled = false;
                this.chckboDescription.IsEnabled = false;
            }
        }

        /// <summary>
        /// event for On_Closed Event.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event para.</param>
        private void On_Closed(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Ok button clicked or cancel button clicked event.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event para.</param>
        private void On_Click(object sender, RoutedEventArgs e)
        {
            // Becomes true only after the name and both path checks pass; it alone decides whether
            // settings are saved.
            bool bIsInouthold = false;

            if (sender == this.btnOK)
            {
                // The trimmed text becomes the candidate name, so a name of only spaces counts as
                // empty.
                this.m_strFileName = this.FileNameTxtBox.Text.Trim();
                // The extension is chosen here because the path length check below needs it; any
                // HD index other than 0 or 1 takes the MVC extension.
                switch (this.m_enMovieUseType)
                {
                case MovieUseType.HD:
                    if (this.cboFileType.SelectedIndex == 0)
                    {
                        this.m_strExtendName = FILETYPE_HDV;
                    }
                    else if (1 == this.cboFileType.SelectedIndex)
                    {
                        this.m_strExtendName = FILETYPE_AVCHD;
                    }
                    else
                    {
                        this.m_strExtendName = FILETYPE_MVC;
                    }

                    break;
                case MovieUseType.SD:
                    this.m_strExtendName = FILETYPE_MPEG2;
                    break;
                case MovieUseType.WEB:
                    this.m_strExtendName = FILETYPE_MP4;
                    break;

                default:
                    break;
                }

                // Checks run in order and only the first failing one shows its message, leaving
                // the dialog open. Length example: folder "C:\Videos" (9), name "Trip" (4),
                // ".m2ts" (5) gives 9 + 4 + 5 + 2 + 4 = 24, well under 259.
                if (string.IsNullOrEmpty(this.m_strFileName))
                {////if the file name is empty

                    PbCore.PbMessageBox.ShowInputFileNameInfo(this);
                }
                else if (Regex.IsMatch(this.m_strFileName, INVALIDFILENAMECHAR))
                {////file name is invalid
                    PbCore.PbMessageBox.ShowInvalidFileNameInputInfo(this);
                }
                else if (this.m_strOutfolder.Length + this.m_strFileName.Length + this.m_strExtendName.Length + 2 + TMPPATHLENGTH > MAXPATHLENGHT)
                {////if the path is too long
                    PbCore.PbMessageBox.ShowMaxPathOverInfo(this);
                }
                else
                {
                    bIsInouthold = true;

                    const string FORMATION = "({0})";
                    string tempname = this.m_strFileName;
                    // Braces in the folder are doubled so string.Format keeps them as literal
                    // text; {0} takes the name and the extension follows. "C:\Videos" becomes the
                    // pattern "C:\Videos\{0}.m2ts".
                    string tempfile = this.m_strOutfolder.Replace("{", "{{").Replace("}", "}}") + "\\{0}" + this.m_strExtendName;
                    string tempfilepath = string.Format(tempfile, tempname);

                    // When the name is taken, a counter from 1 upward is appended in parentheses
                    // until a free name is found: if "Trip.m2ts" exists, "Trip(1).m2ts" is tried,
                    // then "Trip(2).m2ts", and so on.
                    if (File.Exists(tempfilepath))
                    {
                        int selfadd = 1;
                        while (true)
                        {
                            tempname = this.m_strFileName + string.Format(FORMATION, selfadd);
                            tempfilepath = string.Format(tempfile, tempname);
                            if (!File.Exists(tempfilepath))
                            {///tempfilepath don't file 
                                break;
                            }

                            selfadd++;
                        }
                    }

                    // Only a renamed file is length-checked again with its suffix; if too long,
                    // the message is shown and nothing is saved, though m_strFileName keeps the
                    // suffixed name.
                    if (!this.m_strFileName.Equals(tempname)
                        && this.m_strOutfolder.Length + tempname.Length + this.m_strExtendName.Length + 1 + TMPPATHLENGTH > MAXPATHLENGHT)
                    {////because we change file name.should retuen
                        PbCore.PbMessageBox.ShowMaxPathOverInfo(this);
                        bIsInouthold = false;
                    }
                    this.m_strFileName = tempname;
                }

                if (bIsInouthold)
                {
                    // Settings are saved before closing; with PMB installed the dialog closes only
                    // when PMBLabelSave returns true, otherwise it stays open with the settings
                    // already saved.
                    this.SaveSettings();
                    if (!PbExportManager.IsPMBInstalled)
                    {
                        this.Close();
                    }
                    else
                    {
                        if (this.PMBLabelAreaControl.PMBLabelSave())
                        {
                            this.Close();
                        }
                    }

                    // Runs after every successful save, whether or not the dialog closed.
                    this.m_ExportOptionPageForMVC.CheckBox3DTo2DWaring();
                }
            }
            else
            {
                // Any sender other than OK, such as Cancel, closes without saving anything.
                this.Close();
            }
        }

        /// <summary>
        /// OnKeyDown
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape closes without saving, the same as Cancel.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Save the current page settings
        /// </summary>
        private void SaveSettings()
        {
            // Order matters: SaveOutputFileType sets m_strExtendName before FilePath is built
            // below, and SaveVideoWidthAndHeight runs after the type and mode have been written.
            this.SaveFileName();
            this.SaveVideoFormat();
            this.SaveOutputFolder();
            this.SaveOutputFileType();
            this.SaveVideoQuality();
            this.SaveOptimize();
            this.SaveVideoWidthAndHeight();

            // Example: "C:\Videos" + "\" + "Trip(1)" + ".m2ts" gives "C:\Videos\Trip(1).m2ts".
            PbExportManager.FilePath = this.m_strOutfolder + "\\" + this.m_strFileName + this.m_strExtendName;
            // Both flags hold the values last computed by GetPreUseSize.
            PbExportManager.IsDiscSpaceLess = this.m_bIsLess;
            PbExportManager.IsMemoryEnough = this.m_bIsEnough;

            Qualeno.HelperFacade.IHelperFacade facade = PbCore.PbFacadeManager.CreateHelperFacde();
            // Registration state is queried again for the final folder.
            PbExportManager.IsRegisteredFolder = facade.IsRegisteredPath(this.m_strOutfolder);

            // When the box is visible its check decides both the force flag and the stored
            // RegisterFolder value, 1 or 0, which the constructor reads the next time the dialog
            // opens.
            if (Visibility.Visible == this.ckboPMBFolder.Visibility)
            {
                if (this.ckboPMBFolder.IsChecked == true)
                {
                    PbExportManager.IsForceToRegisterFolder = true;
                    PbCore.PBEnvironment.RegisterFolder = 1;
                }
                else
                {
                    PbCore.PBEnvironment.RegisterFolder = 0;
                    PbExportManager.IsForceToRegisterFolder = false;
                }
            }
        }

        /// <summary>
        /// save the file name.
        /// </summary>
        private void SaveFileName()
        {
            PbExportManager.FileName = this.m_strFileName;
        }

        /// <summary>
        /// Save the video format (NTSC or PAL).
        /// </summary>
        private void SaveVideoFormat()
        {
            // Starts from the loaded mode, so if neither button is checked nothing changes.
            int vType = this.m_iVideoType;
            if (this.rdobtnPAL.IsChecked == true)
            {
                vType = VIDEO_MODE_PAL;
            }
            else if (this.rdobtnNTSC.IsChecked == true)
            {
                vType = VIDEO_MODE_NTSC;
            }

            // Example: loaded NTSC (0), user picks PAL, so vType is 1; VideoFormatExportMgr
            // becomes 1 and VideoMode becomes EsPAL. An unchanged mode writes nothing.
            if (vType != this.m_iVideoType)
            {
                PbExportManager.VideoFormatExportMgr = vType;
                if (vType == VIDEO_MODE_NTSC)
                {
                    PbExportManager.VideoMode = Qualeno.DataSource.RenderData.ExportStandar.EsNTSC;
                }
                else
                {
                    PbExportManager.VideoMode = Qualeno.DataSource.RenderData.ExportStandar.EsPAL;
                }
            }

            this.m_iVideoType = vType;
        }

        /// <summary>
        /// Save the output folder
        /// </summary>
        private void SaveOutputFolder()
        {
            PbExportManager.ExportFolderExportMgr = this.m_strOutfolder;
        }

        /// <summary>
        /// Save the output file type.
        /// </summary>
        private void SaveOutputFileType()
        {
            // Each HD index writes the same HDExportType to PBEnvironment.HDType and
            // HDTypeExportMgr plus an ExportFileType; index 2 also needs the license and a 3D
            // template, and without them no HD setting is written and the extension stays as
            // On_Click set it.
            switch (this.m_enMovieUseType)
            {
            case MovieUseType.HD:
                if (this.cboFileType.SelectedIndex == 0)
                {
                    PbCore.PBEnvironment.HDType = (int)HDExportType.HDV1080i;
                    PbExportManager.HDTypeExportMgr = (int)HDExportType.HDV1080i;
                    PbExportManager.ExportFileType = Qualeno.DataSource.RenderData.ExportMediaType.TYPE_HD;
                    this.m_strExtendName = FILETYPE_HDV;
                }
                else if (1 == this.cboFileType.SelectedIndex)
                {
                    PbCore.PBEnvironment.HDType = (int)HDExportType.AVCHD1080i;
                    PbExportManager.HDTypeExportMgr = (int)HDExportType.AVCHD1080i;
                    PbExportManager.ExportFileType = Qualeno.DataSource.RenderData.ExportMediaType.TYPE_HD_AVCHD_1080i;
                    this.m_strExtendName = FILETYPE_AVCHD;
                }
                else if (2 == this.cboFileType.SelectedIndex
                    && PbCore.PbProjectMgr.IsHaveMVCLisence
                    && PbCore.PbProjectMgr.IsCurrent3DTemplate)
                {
                    PbCore.PBEnvironment.HDType = (int)HDExportType.MVC;
                    PbExportManager.HDTypeExportMgr = (int)HDExportType.MVC;
                    PbExportManager.ExportFileType = Qualeno.DataSource.RenderData.ExportMediaType.TYPE_HD_MPEG2;
                    this.m_strExtendName = FILETYPE_MVC;
                }

                break;
            case MovieUseType.SD:
                // SD and WEB each have one file type, so their type index is always stored as 0.
                PbCore.PBEnvironment.SDType = 0;
                this.m_strExtendName = FILETYPE_MPEG2;
                PbExportManager.ExportFileType = Qualeno.DataSource.RenderData.ExportMediaType.TYPE_SD_MPEG2;
                break;
            case MovieUseType.WEB:
                PbCore.PBEnvironment.WebType = 0;
                this.m_strExtendName = FILETYPE_MP4;
                PbExportManager.ExportFileType = Qualeno.DataSource.RenderData.ExportMediaType.TYPE_MP4_AVC;
                break;

            default:
                break;
            }
        }

        /// <summary>
        /// Save the video quality.
        /// </summary>
        private void SaveVideoQuality()
        {
            // Dispatches by movie use to the save method for its quality list.
            switch (this.m_enMovieUseType)
            {
            case MovieUseType.HD:
                ////sava AVCHD quality
                this.SaveVideoQualityHD();
                break;
            case MovieUseType.SD:
                ////sava mpeg2 quality
                this.SaveVideoQualitySD();
                break;
            case MovieUseType.WEB:
                ////sava Mp4 quality
                this.SaveVideoQualityWeb();
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Save video quality for HD.
        /// </summary>
        private void SaveVideoQualityHD()
        {
            // Only AVCHD has a selectable quality; HDV and MVC store nothing here.
            if (1 == this.cboFileType.SelectedIndex)
            {
                // BQ_VERYHIGH remains only when the index is outside 0 to 2, such as -1 with no
                // selection; the raw index is saved to AVCHDQualityExportMgr in every case.
                Qualeno.DataSource.RenderData.RenderAVCHDQuality renderAVCHDQuality = Qualeno.DataSource.RenderData.RenderAVCHDQuality.BQ_VERYHIGH;
                PbExportManager.AVCHDQualityExportMgr = this.cboVideoQuality.SelectedIndex;
                switch (this.cboVideoQuality.SelectedIndex)
                {
                case 0:
                    renderAVCHDQuality = Qualeno.DataSource.RenderData.RenderAVCHDQuality.BQ_HIGHPRIORITY;
                    break;
                case 1:
                    renderAVCHDQuality = Qualeno.DataSource.RenderData.RenderAVCHDQuality.BQ_HIGH;
                    break;
                case 2:
                    renderAVCHDQuality = Qualeno.DataSource.RenderData.RenderAVCHDQuality.BQ_NORMAL;
                    break;
                default:
                    break;
                }

                PbExportManager.AVCHDQuality = renderAVCHDQuality;
            }
        }

        /// <summary>
        /// Save video quality for SD.
        /// </summary>
        private void SaveVideoQualitySD()
        {
            // Index order matches the MPEG2 list and CalculateMPEG2FileSize: 0 nine, 1 six, 2
            // three. An out-of-range index keeps MQ_THEREEMBPS while the raw index is still saved.
            Qualeno.DataSource.RenderData.RenderMPEG2Quality renderMPEG2Quality = Qualeno.DataSource.RenderData.RenderMPEG2Quality.MQ_THEREEMBPS;
            PbExportManager.MPEG2QualityExportMgr = this.cboVideoQuality.SelectedIndex;
            switch (this.cboVideoQuality.SelectedIndex)
            {
                case 0:
                    renderMPEG2Quality = Qualeno.DataSource.RenderData.RenderMPEG2Quality.MQ_NINEMBPS;
                    break;
                case 1:
                    renderMPEG2Quality = Qualeno.DataSource.RenderData.RenderMPEG2Quality.MQ_SIXMBPS;
                    break;
                case 2:
                    renderMPEG2Quality = Qualeno.DataSource.RenderData.RenderMPEG2Quality.MQ_THEREEMBPS;
                    break;
                default:
                    break;
            }

            PbExportManager.MPEG2Quality = renderMPEG2Quality;
        }

        /// <summary>
        /// Save video quality for WEB.
        /// </summary>
        private void SaveVideoQualityWeb()
        {
            // The eight indices map one to one onto eight render values; MQ_VGA15M remains only
            // for an out-of-range index. The raw index is saved too, and VideoQualityForWEB
            // restores it next time if below 8.
            Qualeno.DataSource.RenderData.RenderMP4AVCQuality renderMP4AVCQuality = Qualeno.DataSource.RenderData.RenderMP4AVCQuality.MQ_VGA15M;
            PbExportManager.MP4QualityExportMgr = this.cboVideoQuality.SelectedIndex;
            switch (this.cboVideoQuality.SelectedIndex)
            {
            case 0:
                renderMP4AVCQuality = Qualeno.DataSource.RenderData.RenderMP4AVCQuality.MQ_HIGHPRIORITY3M;
                break;
            case 1:
                renderMP4AVCQuality = Qualeno.DataSource.RenderData.RenderMP4AVCQuality.MQ_HIGH;
                break;
            case 2:
                renderMP4AVCQuality = Qualeno.DataSource.RenderData.RenderMP4AVCQuality.MQ_NORMAL;
                break;
            case 3:
                renderMP4AVCQuality = Qualeno.DataSource.RenderData.RenderMP4AVCQuality.MQ_HD;
                break;
            case 4:
                renderMP4AVCQuality = Qualeno.DataSource.RenderData.RenderMP4AVCQuality.MQ_HALFHD;
                break;
            case 5:
                renderMP4AVCQuality = Qualeno.DataSource.RenderData.RenderMP4AVCQuality.MQ_LOWQUALITY;
                break;
            case 6:
                renderMP4AVCQuality = Qualeno.DataSource.RenderData.RenderMP4AVCQuality.MQ_HIGH6;
                break;
            case 7:
                renderMP4AVCQuality = Qualeno.DataSource.RenderData.RenderMP4AVCQuality.MQ_NORMAL6;
                break;
            default:
                break;
            }

            PbExportManager.MP4AVCQuality = renderMP4AVCQuality;
        }

        /// <summary>
        /// Save the optimize value. 
        /// </summary>
        private void SaveOptimize()
        {
            // When the box is disabled, as InitOptimize does for SD and for WEB qualities other
            // than index 0, the stored optimize flag and enhance setting are left unchanged.
            if (this.chckboHD.IsEnabled)
            {
                int result = 0;
                if (this.chckboHD.IsChecked == true)
                {
                    result = 1;
                }

                PbExportManager.OptimizeExportMgr = result;
                if (result == 0)
                {
                    PbExportManager.EnhanceVideo = Qualeno.DataSource.RenderData.RenderEnhanceVideo.EV_DISABLED;
                }
                else
                {
                    PbExportManager.EnhanceVideo = Qualeno.DataSource.RenderData.RenderEnhanceVideo.EV_ENABLED;
                }
            }
        }

        /// <summary>
        /// Save the widht and height.
        /// </summary>
        private void SaveVideoWidthAndHeight()
        {
            // Called last from SaveSettings, after the type, mode and quality have been written.
            PbExportManager.InitializeWidthAndHeight();
        }

        /// <summary>
        /// If a radio button is checked, show detail; otherwise, hide detail.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event args.</param>
        private void RadioBtn_Checked(object sender, RoutedEventArgs e)
        {
            // Shared handler for both mode buttons; the checked button becomes the only tab stop,
            // so Tab enters the group at the selected mode.
            RadioButton radioButton = sender as RadioButton;

            if (radioButton != null)
            {
                if (radioButton == this.rdobtnPAL)
                {
                    this.rdobtnPAL.IsChecked = true;
                    this.rdobtnPAL.IsTabStop = true;
                    // The other button's field is null-checked in case this handler runs before
                    // both fields are assigned.
                    if (this.rdobtnNTSC != null)
                    {
                        this.rdobtnNTSC.IsTabStop = false;
                    }
                }
                else
                {
                    this.rdobtnNTSC.IsChecked = true;
                    this.rdobtnNTSC.IsTabStop = true;
                    if (this.rdobtnPAL != null)
                    {
                        this.rdobtnPAL.IsTabStop = false;
                    }
                }

                // A mode change re-estimates the size; during loading CalculateFileSize returns at
                // once.
                this.CalculateFileSize();
            }
        }

        /// <summary>
        /// radio button key down event
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">KeyEventArgs</param>
        private void OnRadioButtonKeyDown(object sender, KeyEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;

            if (radioButton != null)
            {
                // Any arrow key moves to the other button, checks and focuses it; marking the
                // event handled stops the default arrow navigation.
                if (e.Key == Key.Left || e.Key == Key.Up || e.Key == Key.Right || e.Key == Key.Down)
                {
                    if (radioButton == this.rdobtnNTSC)
                    {
                        this.rdobtnPAL.IsChecked = true;
                        this.rdobtnPAL.Focus();
                    }

                    if (radioButton == this.rdobtnPAL)
                    {
                        this.rdobtnNTSC.IsChecked = true;
                        this.rdobtnNTSC.Focus();
                    }

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Button Key down event
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">KeyEventArgs</param>
        private void OnButtonKeyDown(object sender, KeyEventArgs e)
        {
            Button btn = sender as Button;

            if (btn != null)
            {
                // Any arrow key moves focus between OK and Cancel only; handling the event keeps
                // focus from leaving the pair.
                if (e.Key == Key.Left || e.Key == Key.Up || e.Key == Key.Right || e.Key == Key.Down)
                {
                    if (btn == this.btnOK)
                    {
                        this.btnCancel.Focus();
                    }

                    if (btn == this.btnCancel)
                    {
                        this.btnOK.Focus();
                    }

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// On FileOutputFolderChanged
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">routed event</param>
        private void On_FileOutputFolderChanged(object sender, RoutedEventArgs e)
        {
            bool isFolderselected = false;

            // The WinForms folder picker is shown modally with this dialog as owner.
            System.Windows.Forms.FolderBrowserDialog folderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();

            folderBrowserDlg.ShowNewFolderButton = true;
            folderBrowserDlg.RootFolder = Environment.SpecialFolder.Desktop;
            // The browser opens at the folder text currently shown.
            folderBrowserDlg.SelectedPath = this.FileExPortToDir.Text;

            System.Windows.Forms.DialogResult result = folderBrowserDlg.ShowDialog(this.WinForm);
            // Cancelling the picker leaves the folder unchanged and shows no message.
            if (folderBrowserDlg.SelectedPath != null && System.Windows.Forms.DialogResult.OK == result)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folderBrowserDlg.SelectedPath);
                // Network (UNC) paths skip the drive checks and leave isFolderselected false, so
                // they get the invalid-folder message.
                if (!directoryInfo.ToString().StartsWith(NETPATH_MARK, StringComparison.Ordinal))
                {
                    bool isFolderValid = false;

                    // The folder's root drive must be fixed, NTFS formatted and pass
                    // IsFolderValid; && stops at the first failure, so the write probe in
                    // IsFolderValid runs only on fixed NTFS drives.
                    DriveInfo driveInfo = new DriveInfo(directoryInfo.Root.ToString());

                    if (driveInfo.DriveType == DriveType.Fixed
                        && driveInfo.DriveFormat.Equals("NTFS", StringComparison.OrdinalIgnoreCase)
                        && this.IsFolderValid(directoryInfo))
                    {
                        isFolderValid = true;
                    }

                    isFolderselected = isFolderValid;
                }

                if (isFolderselected)
                {
                    // Formatted the same way as InitOutputFolder.
                    string dir = string.Format(PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_6"), folderBrowserDlg.SelectedPath);

                    this.m_strOutfolder = dir.Trim();
                    this.FileExPortToDir.Text = this.m_strOutfolder;
                    // Refreshes the space flags and disk bar for the new drive with the current
                    // estimate, which does not depend on the folder.
                    this.GetPreUseSize();

                    Qualeno.HelperFacade.IHelperFacade facade = PbCore.PbFacadeManager.CreateHelperFacde();
                    bool isRegistered = facade.IsRegisteredPath(this.m_strOutfolder);

                    // A registered folder forces the box checked and locked; an unregistered one
                    // unlocks it and keeps its previous check state.
                    if (this.ckboPMBFolder.IsVisible)
                    {
                        if (!isRegistered)
                        {
                            this.ckboPMBFolder.IsEnabled = true;
                        }
                        else
                        {
                            this.ckboPMBFolder.IsEnabled = false;
                            this.ckboPMBFolder.IsChecked = true;
                        }
                    }
                }
                else
                {
                    PbCore.PbMessageBox.ShowOutputFolderInvalidInfo(this);
                }
            }
        }

        /// <summary>
        /// On_cboTypeSelectionChangedEventHandler
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">EventArgs</param>
        private void On_cboFileTypeSelectionChangedEventHandler(object sender, System.EventArgs e)
        {
            // A new type brings a new quality list and a new estimate; during loading
            // CalculateFileSize does nothing.
            this.InitCurrentVideoQuality();
            this.CalculateFileSize();
        }

        /// <summary>
        /// On_cboVideoQualitySelectionChangedEventHandler
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">EventArgs</param>
        private void On_cboVideoQualitySelectionChangedEventHandler(object sender, System.EventArgs e)
        {
            // Quality changes also re-run InitOptimize, since WEB enables the optimize option only
            // at quality index 0.
            this.CalculateFileSize();
            this.InitOptimize();
        }

        /// <summary>
        /// on CheckBox_Checked
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event args</param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Keeps m_iOptimize in step with the box so InitOptimize can restore it later.
            if (this.chckboHD.IsChecked == true)
            {
                this.m_iOptimize = 1;
            }
            else
            {
                this.m_iOptimize = 0;
            }
        }

        /// <summary>
        /// on PMBFolderCheckBox_Checked
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event args</param>
        private void PMBFolderCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The label area is enabled only while registration is checked.
            if (this.ckboPMBFolder.IsChecked == true)
            {
                this.PMBLabelAreaControl.IsEnabled = true;
            }
            else
            {
                this.PMBLabelAreaControl.IsEnabled = false;
            }
        }

        /// <summary>
        /// get pre use size.
        /// </summary>
        private void GetPreUseSize()
        {
            try
            {
                // Disk figures are read only when the output folder's root exists; otherwise the
                // bar is hidden. Exceptions are swallowed, leaving earlier values and UI in place.
                if (Directory.Exists(Directory.GetDirectoryRoot(this.m_strOutfolder)))
                {////if exist caculate the size
                    this.m_dTotalSize = VMSDirectoryInfo.MGetDiskTotalSize(this.m_strOutfolder);
                    this.m_dFreeSize = VMSDirectoryInfo.MGetDiskAvailableFreeSpace(this.m_strOutfolder);
                    // Used space is derived, not queried: total minus free.
                    this.m_dUsedSize = this.m_dTotalSize - this.m_dFreeSize;
                    // Example: free 2 GiB (2,147,483,648) is not below LEFTSPACE (536,870,912), so
                    // m_bIsLess is false; with an estimate of 1.8 GiB the remainder of about
                    // 214,748,365 is below LEFTSPACE, so m_bIsEnough becomes false. While
                    // m_bIsLess is set, m_bIsEnough keeps its last value.
                    if (this.m_dFreeSize < LEFTSPACE)
                    {///There is less space on the selected disk.
                        this.m_bIsLess = true;
                    }
                    else
                    {
                        this.m_bIsLess = false;
                        if (this.m_dFreeSize - this.m_dPrepareUsedSize < LEFTSPACE)
                        {///Already down to a minimum of SpareHardSpace of free space of the selected storage device
                            this.m_bIsEnough = false;
                        }
                        else
                        {
                            this.m_bIsEnough = true;
                        }
                    }

                    // Must follow the byte comparisons above, because it overwrites the size
                    // fields with display-unit values.
                    this.CaulateDiskUseInfo();
                }
                else
                {
                    this.UpdateUIWhenNoDirectory();
                }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Update UI when directory not exist.
        /// </summary>
        private void UpdateUIWhenNoDirectory()
        {
            // Hidden rather than collapsed, so the bar's layout space is kept.
            this.grdFolderSpace.Visibility = Visibility.Hidden;

            ////Default TextBlock's value.
            this.txtblkFolderSpace.Text = string.Empty;
        }

        /// <summary>
        /// caculate size.
        /// </summary>
        private void CaulateDiskUseInfo()
        {
            string sUint = string.Empty;
            // Unit follows the total size: [1 GiB, 1 TiB) gives GB, [1 MiB, 1 GiB) MB, [1 KiB, 1
            // MiB) KB, and anything else, including 1 TiB and up, GB. The 1024.0 makes the upper
            // bound a double, since 1024 to the fourth exceeds int range. A 500 GiB drive gives
            // GB.
            if (this.m_dTotalSize >= 1024 * 1024 * 1024 && this.m_dTotalSize < 1024 * 1024 * 1024 * 1024.0)
            {
                this.m_dPrepareUsedSizeConvert = VMSDirectoryInfo.ConvertToGB(this.m_dPrepareUsedSize);
                sUint = "GB";
            }
            else if (this.m_dTotalSize >= 1024 * 1024 && this.m_dTotalSize < 1024 * 1024 * 1024)
            {
                this.m_dPrepareUsedSizeConvert = VMSDirectoryInfo.ConvertToMB(this.m_dPrepareUsedSize);
                sUint = "MB";
            }
            else if (this.m_dTotalSize >= 1024 && this.m_dTotalSize < 1024 * 1024)
            {
                this.m_dPrepareUsedSizeConvert = VMSDirectoryInfo.ConvertToKB(this.m_dPrepareUsedSize);
                sUint = "KB";
            }
            else
            {
                this.m_dPrepareUsedSizeConvert = VMSDirectoryInfo.ConvertToGB(this.m_dPrepareUsedSize);
                sUint = "GB";
            }

            this.CaculateUint(sUint);
        }

        /// <summary>
        /// caculate uint.
        /// </summary>
        /// <param name="strUint">uint string.</param>
        private void CaculateUint(string strUint)
        {
            string strUintShow = string.Empty;
            // D_OPTF_STR_9 receives used size as {0}, estimate as {1} and total as {2}, all in one
            // unit, with the unit label appended after.
            string displayDisk = PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_STR_9");
            switch (strUint)
            {
                case "GB":
                    // Used and total are converted in place into the chosen unit.
                    this.m_dUsedSize = VMSDirectoryInfo.ConvertToGBReduce(this.m_dUsedSize);
                    this.m_dTotalSize = VMSDirectoryInfo.ConvertToGBReduce(this.m_dTotalSize);
                    strUintShow = PbResource.StringLoader.GlobalStringLoader.GetString("PB_SIZE_GB");
                    break;
                case "MB":
                    this.m_dUsedSize = VMSDirectoryInfo.ConvertToMB(this.m_dUsedSize);
                    this.m_dTotalSize = VMSDirectoryInfo.ConvertToMB(this.m_dTotalSize);
                    strUintShow = PbResource.StringLoader.GlobalStringLoader.GetString("PB_SIZE_MB");
                    break;
                case "KB":
                    this.m_dUsedSize = VMSDirectoryInfo.ConvertToKB(this.m_dUsedSize);
                    this.m_dTotalSize = VMSDirectoryInfo.ConvertToKB(this.m_dTotalSize);
                    strUintShow = PbResource.StringLoader.GlobalStringLoader.GetString("PB_SIZE_KB");
                    break;
                default:
                    this.m_dUsedSize = VMSDirectoryInfo.ConvertToGBReduce(this.m_dUsedSize);
                    this.m_dTotalSize = VMSDirectoryInfo.ConvertToGBReduce(this.m_dTotalSize);
                    strUintShow = PbResource.StringLoader.GlobalStringLoader.GetString("PB_SIZE_GB");
                    break;
            }

            // All three values are rounded to two decimals before both the text and the bar widths
            // use them.
            this.m_dUsedSize = Math.Round(this.m_dUsedSize, 2);
            this.m_dPrepareUsedSizeConvert = Math.Round(this.m_dPrepareUsedSizeConvert, 2);
            this.m_dTotalSize = Math.Round(this.m_dTotalSize, 2);

            displayDisk = string.Format(displayDisk, this.m_dUsedSize, this.m_dPrepareUsedSizeConvert, this.m_dTotalSize);
            this.txtblkFolderSpace.Text = " " + displayDisk + strUintShow;
            
            this.grdFolderSpace.Visibility = Visibility.Visible;
            // When used plus estimate reaches the total, the first column takes the whole width
            // and the red bar replaces the normal and orange ones; total 100, used 90, estimate 15
            // gives the red bar.
            if (m_dUsedSize + this.m_dPrepareUsedSizeConvert >= this.m_dTotalSize)
            {
                GridLength gridLength0 = new GridLength(1.0, GridUnitType.Star);
                GridLength gridLength1 = new GridLength(0.0, GridUnitType.Pixel);
                GridLength gridLength2 = new GridLength(0.0, GridUnitType.Pixel);

                this.grdFolderSpace.ColumnDefinitions[0].Width = gridLength0;
                this.grdFolderSpace.ColumnDefinitions[1].Width = gridLength1;
                this.grdFolderSpace.ColumnDefinitions[2].Width = gridLength2;

                this.Bar_Base_Inside1.Visibility = Visibility.Hidden;
                this.Bar_Base_Inside_Fill1.Visibility = Visibility.Hidden;

                this.Bar_Stroke1_red.Visibility = Visibility.Visible;
                this.Bar_Fill1_red.Visibility = Visibility.Visible;

                this.Bar_Stroke1.Visibility = Visibility.Hidden;
                this.Bar_Fill1.Visibility = Visibility.Hidden;

                this.Bar_Stroke_Orange.Visibility = Visibility.Hidden;
                this.Bar_Fill_Orange.Visibility = Visibility.Hidden;
            }
            else
            {
                // Otherwise the three star widths are proportional: total 500, used 300, estimate
                // 50 gives 0.6*, 0.1* and 0.3* for used, estimate and remaining.
                GridLength gridLength0 = new GridLength(m_dUsedSize / this.m_dTotalSize, GridUnitType.Star);
                GridLength gridLength1 = new GridLength(this.m_dPrepareUsedSizeConvert / this.m_dTotalSize, GridUnitType.Star);
                GridLength gridLength2 = new GridLength((this.m_dTotalSize - this.m_dPrepareUsedSizeConvert - m_dUsedSize) / this.m_dTotalSize, GridUnitType.Star);

                this.grdFolderSpace.ColumnDefinitions[0].Width = gridLength0;
                this.grdFolderSpace.ColumnDefinitions[1].Width = gridLength1;
                this.grdFolderSpace.ColumnDefinitions[2].Width = gridLength2;

                this.Bar_Base_Inside1.Visibility = Visibility.Visible;
                this.Bar_Base_Inside_Fill1.Visibility = Visibility.Visible;

                this.Bar_Stroke1_red.Visibility = Visibility.Hidden;
                this.Bar_Fill1_red.Visibility = Visibility.Hidden;

                this.Bar_Stroke1.Visibility = Visibility.Visible;
                this.Bar_Fill1.Visibility = Visibility.Visible;

                this.Bar_Stroke_Orange.Visibility = Visibility.Visible;
                this.Bar_Fill_Orange.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// caculate file size.
        /// </summary>
        private void CalculateFileSize()
        {
            // No estimates while On_Loaded is still filling controls.
            if (this.m_bIsLoading)
            {
                return;
            }

            switch (this.m_enMovieUseType)
            {
                case MovieUseType.HD:
                    // HD index 0 uses the HDV estimator, 1 AVCHD, any other MVC; an unmatched use
                    // falls back to the AVCHD estimator.
                    if (this.cboFileType.SelectedIndex == 0)
                    {
                        this.CalculateHD1080iFileSize();
                    }
                    else if (1 == this.cboFileType.SelectedIndex)
                    {
                       this.CalculateAVCHDFileSize();
                    }
                    else
                    {
                       this.CalculateMVCFileSize();
                    }

                    break;
                case MovieUseType.SD:
                    this.CalculateMPEG2FileSize();
                    break;
                case MovieUseType.WEB:
                    this.CalculateMP4FileSize();
                    break;

                default:
                    this.CalculateAVCHDFileSize();
                    break;
            }

            // Always follows the estimate so the space flags and the bar reflect it.
            this.GetPreUseSize();
        }

        /// <summary>
        /// Calculate HDV 1080i move prepare quality.
        /// </summary>
        private void CalculateHD1080iFileSize()
        {
            // HDV and MVC estimates take the movie length only, not the quality index.
            double result = this.m_lMovieLength;
            result = CaculateFileSize.ConvertToHDV1080i(result);
            this.m_dPrepareUsedSize = result * ESTIMATED_PARAMETER;
        }

         /// <summary>
        /// Calculate MVC 1080i move prepare quality.
        /// </summary>
        private void CalculateMVCFileSize()
        {
            double result = this.m_lMovieLength;
            result = CaculateFileSize.ConvertToMVC(result);
            this.m_dPrepareUsedSize = result * ESTIMATED_PARAMETER;
        }

        /// <summary>
        /// Calculate AVCHD 1080i move prepare quality.
        /// </summary>
        private void CalculateAVCHDFileSize()
        {
            // Maps the combo index to an estimator quality; the AVCHD list has three entries, so
            // indices 0 to 2 give HP24, HP16 and HP14, and no selection (-1) falls to HP24.
            switch (this.cboVideoQuality.SelectedIndex)
            {
                case 0:
                    this.m_enAVCHD1080iVideoquality = AVCHD1080iVideoquality.HP24;
                    break;
                case 1:
                    this.m_enAVCHD1080iVideoquality = AVCHD1080iVideoquality.HP16;
                    break;
                case 2:
                    this.m_enAVCHD1080iVideoquality = AVCHD1080iVideoquality.HP14;
                    break;
                case 3:
                    this.m_enAVCHD1080iVideoquality = AVCHD1080iVideoquality.HP9;
                    break;
                case 4:
                    this.m_enAVCHD1080iVideoquality = AVCHD1080iVideoquality.HP7;
                    break;
                case 5:
                    this.m_enAVCHD1080iVideoquality = AVCHD1080iVideoquality.HP5;
                    break;
                default:
                    this.m_enAVCHD1080iVideoquality = AVCHD1080iVideoquality.HP24;
                    break;
            }

            double result = 0;
            result = this.m_lMovieLength;
            result = CaculateFileSize.ConvertToAVCHD1080i(this.m_enAVCHD1080iVideoquality, result);
            this.m_dPrepareUsedSize = result * ESTIMATED_PARAMETER;
        }

        /// <summary>
        /// Calculate MPEG2 move prepare quality.
        /// </summary>
        private void CalculateMPEG2FileSize()
        {
            // Index 0 gives nine, 1 six, 2 three; no selection falls to nine.
            switch (this.cboVideoQuality.SelectedIndex)
            {
                case 0:
                    this.m_enMPEG2Videoquality = MPEG2Videoquality.NINEMBPS;
                    break;
                case 1:
                    this.m_enMPEG2Videoquality = MPEG2Videoquality.SIXMBPS;
                    break;
                case 2:
                    this.m_enMPEG2Videoquality = MPEG2Videoquality.THREEEMBPS;
                    break;
                default:
                    this.m_enMPEG2Videoquality = MPEG2Videoquality.NINEMBPS;
                    break;
            }

            double result = 0;
            result = this.m_lMovieLength;
            result = CaculateFileSize.ConvertToMpeg2(this.m_enMPEG2Videoquality, result);
            this.m_dPrepareUsedSize = result * ESTIMATED_PARAMETER;
        }

        /// <summary>
        /// Calculate MP4 move prepare quality.
        /// </summary>
        private void CalculateMP4FileSize()
        {
            // Eight indices map onto fewer estimator values: 3 and 6 give HIGHT, 4, 5 and 7 give
            // LOW, and no selection gives LOW, so several qualities share one estimate.
            switch (this.cboVideoQuality.SelectedIndex)
            {
                case 0:
                    this.m_enMPEG4Videoquality = MPEG4Videoquality.AVC_HP_15M;
                    break;
                case 1:
                    this.m_enMPEG4Videoquality = MPEG4Videoquality.AVC_MP_9M;
                    break;
                case 2:
                    this.m_enMPEG4Videoquality = MPEG4Videoquality.AVC_MP_3M;
                    break;
                case 3:
                    this.m_enMPEG4Videoquality = MPEG4Videoquality.HIGHT;
                    break;
                case 4:
                    this.m_enMPEG4Videoquality = MPEG4Videoquality.LOW;
                    break;
                case 5:
                    this.m_enMPEG4Videoquality = MPEG4Videoquality.LOW;
                    break;
                case 6:
                    this.m_enMPEG4Videoquality = MPEG4Videoquality.HIGHT;
                    break;
                case 7:
                    this.m_enMPEG4Videoquality = MPEG4Videoquality.LOW;
                    break;
                default:
                    this.m_enMPEG4Videoquality = MPEG4Videoquality.LOW;
                    break;
            }

            double result = 0;
            result = this.m_lMovieLength;
            result = CaculateFileSize.ConvertToMpeg4(this.m_enMPEG4Videoquality, result);
            this.m_dPrepareUsedSize = result * ESTIMATED_PARAMETER;
        }

        /// <summary>
        /// Determine whether the directory can access
        /// </summary>
        /// <param name="directoryInfo">Directory info of selecting folder</param>
        /// <returns>Return true if a specified directory can be accessed</returns>
        private bool IsCanAccess(DirectoryInfo directoryInfo)
        {
            try
            {
                // Listing the folder throws when it cannot be read, which turns into false; the
                // listing itself is discarded.
                directoryInfo.GetFileSystemInfos();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Determine whether the selected directory satisfy the following conditions: 
        /// not root directory; 
        /// not program files;
        /// not system volume;
        /// not A drive;
        /// have free space;
        /// can access and have NTFS file system;
        /// not removable disk(It should judge in caller);
        /// and not system folder.(It also should judge in caller)
        /// </summary>
        /// <param name="directoryInfo">Directory info of selecting folder</param>
        /// <returns>Return true if this folder is valid, else false</returns>
        private bool IsFolderValid(DirectoryInfo directoryInfo)
        {
            // Rules are checked in order and the first match rejects; only a folder passing all of
            // them gets the write probe. Any exception along the way gives false.
            bool valid = true;

            try
            {
                string fullName = directoryInfo.FullName;

                valid = this.IsCanAccess(directoryInfo);

                if (valid)
                {
                    ////Not root directory
                    if (fullName.Equals(Directory.GetDirectoryRoot(fullName)))
                    {
                        // A drive root such as "D:\" equals its own directory root and is
                        // rejected.
                        valid = false;
                    }
                    else if (fullName.ToUpper().StartsWith(this.m_programFiles, StringComparison.Ordinal))////Not program files
                    {
                        // "C:\Program Files\Video" upper-cases to "C:\PROGRAM FILES\VIDEO", which
                        // starts with the cached Program Files path and is rejected.
                        valid = false;
                    }
                    else if (fullName.ToUpper().StartsWith(this.m_systemRoot, StringComparison.Ordinal))////Not system volume
                    {
                        valid = false;
                    }
                    else if (fullName.ToUpper().Contains(ADRIVE))
                    {
                        // Any path containing "A:" anywhere after upper-casing is rejected.
                        valid = false;
                    }
                    else if (new DriveInfo(fullName).AvailableFreeSpace <= 0)////Not free space
                    {
                        // DriveInfo is built from the full path; zero available free space rejects
                        // the folder.
                        valid = false;
                    }
                }

                if (valid)
                {
                    // The write probe runs only when every rule above passed.
                    valid = this.IsCanCreateFile(fullName);
                }
            }
            catch
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Determine whether current user has permission to create file in a specified directory
        /// </summary>
        /// <param name="createPath">Path that ready for creating file</param>
        /// <returns>Return true if current user has permission to create file in a specified directory</returns>
        private bool IsCanCreateFile(string createPath)
        {
            bool canCreate = true;

            try
            {
                // For "D:\Videos" the probe names are "D:\Videos\temp.tmp0", then "temp.tmp1" and
                // so on; the do-while always appends a counter, starting at 0, and stops at the
                // first name that does not exist.
                var tempFileFullName = createPath + BACKSLASH + TEMP_FILENAME;

                int tempi = 0;
                var tempFileFullNameTemp = tempFileFullName;
                do
                {
                    tempFileFullNameTemp = tempFileFullName + tempi.ToString();
                    tempi++;
                }
                while (File.Exists(tempFileFullNameTemp));

                ////Try to create temp file in the root directory of destination device.  
                var fs = File.Create(tempFileFullNameTemp);
                // The stream is closed before deletion; a failure in create, close or delete
                // returns false.
                fs.Close();
                File.Delete(tempFileFullNameTemp);
            }
            catch
            {
                canCreate = false;
            }

            return canCreate;
        }
    }
}
