/*
 * Provides the menu bar of the preview screen: the File, Tools and Help drop-down menus, the edit
 * buttons and a quality help link. The control acts on almost nothing itself; each click is passed
 * on, with its original sender and arguments, through one of the public events to whoever hosts
 * the control. The constructor fills the localized texts, then registers with the static
 * PbProjectMgr so the size and quality items follow the project's preview settings. On Loaded, it
 * attaches the menu-closed handlers and the update-error handler and decides whether to show the
 * update and homepage items. Unloaded removes every registration made by the constructor and by
 * Loaded.
 */
#region Using

using System;
using System.IO;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using PbApplication;
using PbResource;

using PbCore;
using PbControls;
using ErrorEventArgs = PbCore.ErrorEventArgs;
#endregion

namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// MenuArea.xaml 的交互逻辑
    /// </summary>
    public partial class MenuArea : UserControl
    {
        #region Constant
        const int VAIOUPDATE_UPDATE_ID = 2000;
        const int VAIOUPDATE_HOMEPAGE_ID = 2001;
        /// <summary>
        /// Assigned to the Help button each time the control loads, which places it in the keyboard
        /// tab order of the surrounding window.
        /// </summary>
        const int HELPBUTTON_TABINDEX = 107;
        #endregion
        #region Delegate
        /// <summary>
        /// Has the same shape as RoutedEventHandler, so each click handler below can forward its
        /// own sender and event args unchanged.
        /// </summary>
        public delegate void MenuAreaHander(object sender, RoutedEventArgs e);
        #endregion
        #region Event
        /// <summary>
        /// Every event here is raised only if it has a subscriber; a click on an item whose event
        /// has no subscriber does nothing.
        /// </summary>
        public event MenuAreaHander ProjectOpen;
        public event MenuAreaHander ProjectSave;
        public event MenuAreaHander ProjectSaveAs;
        public event MenuAreaHander TemplateChange;
        public event MenuAreaHander BGMChange;
        public event MenuAreaHander TitleContentEdit;
        public event MenuAreaHander MaterialChange;
        public event MenuAreaHander EasyExport;
        public event MenuAreaHander Setting;
        public event MenuAreaHander PELVOVANAnalysis;
        public event MenuAreaHander PELVOVANMonitor;
        public event MenuAreaHander Help;
        public event MenuAreaHander About;
        public event MenuAreaHander PELVOVANUpdate;
        public event MenuAreaHander PELVOVANUpdateHomePage;
        /// <summary>
        /// Raised when any of the three drop-down menus (File, Tools, Help) closes; the sender is
        /// the closed ContextMenu, not a menu item.
        /// </summary>
        public event RoutedEventHandler ReleaseMenuItemFocuse;
        public event MenuAreaHander StopEasyExport;
        public event MenuAreaHander StandardQuality;
        public event MenuAreaHander HighQuality;
        public event MenuAreaHander ExtraHighQuality;
        public event MenuAreaHander ActualPixels;
        public event MenuAreaHander FitWindow;
        public event MenuAreaHander QulityHelp;
        #endregion
        #region Function
        public MenuArea()
        {
            // Must run first, because InitText and InitSizeAndQulity write to named elements that
            // only exist after the XAML is loaded.
            InitializeComponent();
            InitText();

            // The Unloaded handler undoes both the constructor's PbProjectMgr registrations and
            // the subscriptions added later in MenuTool_Loaded.
            this.Unloaded += new RoutedEventHandler(MenuArea_Unloaded);

            // The callbacks registered here stay held by the static PbProjectMgr until
            // MenuArea_Unloaded removes them.
            InitSizeAndQulity();
        }

        /// <summary>
        /// The texts of the menu buttons and items, from the string table
        /// </summary>
        private void InitText()
        {
            // The keys follow the menu tree: for example, "M_PREV_STR_6" is the Tools button and
            // "M_PREV_STR_6_2_1" is the first item of its second submenu. The texts are set only
            // here, in the constructor.
            StringLoader loader = StringLoader.GlobalStringLoader;
            mbFile.Content = loader.GetString("M_PREV_STR_1");
            menuProjectOpen.Header = loader.GetString("M_PREV_STR_1_1");
            menuProjectSave.Header = loader.GetString("M_PREV_STR_1_2");
            menuProjectSaveAs.Header = loader.GetString("M_PREV_STR_1_3");
            menuTemplateChange.Content = loader.GetString("M_PREV_STR_2");
            menuBGMChange.Content = loader.GetString("M_PREV_STR_3");
            menuTitleContentEdit.Content = loader.GetString("M_PREV_STR_4");
            menuMaterialChange.Content = loader.GetString("M_PREV_STR_5");
            mbTools.Content = loader.GetString("M_PREV_STR_6");
            menuSizeSetting.Header = loader.GetString("M_PREV_STR_6_1");
            menuActualPixels.Header = loader.GetString("M_PREV_STR_6_1_1");
            menuFitWindow.Header = loader.GetString("M_PREV_STR_6_1_2");
            menuQualitySetting.Header = loader.GetString("M_PREV_STR_6_2");
            menuStandardQuality.Header = loader.GetString("M_PREV_STR_6_2_1");
            menuHighQuality.Header = loader.GetString("M_PREV_STR_6_2_2");
            menuExtraHighQuality.Header = loader.GetString("M_PREV_STR_6_2_3");
            menuEasyExport.Header = loader.GetString("M_PREV_STR_6_3");
            menuStopEasyExport.Header = loader.GetString("M_PREV_STR_6_4");
            menuSetting.Header = loader.GetString("M_PREV_STR_6_5");
            btnhelp.Content = loader.GetString("M_PREV_STR_7");
            MenuHelp.Header = loader.GetString("M_PREV_STR_7_1");
            menuAbout.Header = loader.GetString("M_PREV_STR_7_2");
            qualityLinktxt.Content = loader.GetString("M_PREV_STR_8");
        }

        /// <summary>
        /// PELVOVANUpdate按钮设置
        /// </summary>
        public void SetPelvovanUpdateMenuEnable(bool enable)
        {
            // The host calls this to switch the item. The item is also disabled after it is
            // clicked or while a download is running, and it is re-enabled by the update-error
            // handler.
            menuPELVOVANUpdate5.IsEnabled = enable;
        }

        /// <summary>
        /// 设定BGM和模板菜单的使能标志
        /// </summary>
        public void SetBGMandTemplateEnable(bool bFlag)
        {
            // One flag drives both items, so BGM and template changes are always enabled or
            // disabled together.
            menuBGMChange.IsEnabled = bFlag;
            menuTemplateChange.IsEnabled = bFlag;
        }

        /// <summary>
        /// 设置 画质选择菜单项 的使能状态
        /// </summary>
        public bool IsEnabledQualityItem
        {
            set
            {
                // A write-only property. Disabling the submenu's parent item blocks access to all
                // three quality choices beneath it.
                this.menuQualitySetting.IsEnabled = value;
            }
        }

        /// <summary>
        /// 设置 停止转换 菜单项 的使能状态
        /// </summary>
        public bool IsEnabledStopEasyExportItem
        {
            set
            {
                // Also write-only; the host uses it to allow stopping only while an export is
                // running.
                this.menuStopEasyExport.IsEnabled = value;
            }
        }

        /// <summary>
        /// 初始化大小与质量相关菜单项目
        /// </summary>
        private void InitSizeAndQulity()
        {
            // The handlers are registered before the current size is read, so a change that
            // arrives after this point still updates the check marks.
            PbProjectMgr.RegisteMoviePreviewSizeOptionChanged(OnPreviewSizeOptionChanged);

            PbProjectMgr.RegisteTimelinePreviewQualityChanged(this.OnPreviewQualityChanged);

            // Only the size item is initialized from the current value here. The quality items get
            // no initial check in this method and are marked only when a quality change
            // notification arrives. Any other size option leaves both size items unchecked.
            switch (PbProjectMgr.GetPreviewSize())
            {
                case PreviewSizeOption.ActualPixels:
                    this.menuActualPixels.IsGroupChecked = true;
                    break;
                case PreviewSizeOption.FitToWindow:
                    this.menuFitWindow.IsGroupChecked = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// PELVOVANUpdate按钮设置
        /// </summary>
        private bool IsPELVOVANUpdateAvailable()
        {
            return true;
        }
        /// <summary>
        /// PELVOVANUpdate按钮设置
        /// </summary>
        private bool IsPELVOVANUpdateHomePageAvailable()
        {
            return true;
        }
        /// <summary>
        /// PELVOVANUpdate按钮设置
        /// </summary>
        private void GetPELVOVANUpdateSetting()
        {
            if (IsPELVOVANUpdateAvailable())
            {
                bool bEnableCheck = false;
                string strVerInfo = string.Empty;

                if (bEnableCheck)
                {
                    menuPELVOVANUpdate5.Header = strVerInfo + "(_C)";
                }
                menuPELVOVANUpdate5Sep.Visibility = Visibility.Visible;
                menuPELVOVANUpdate5.Visibility = Visibility.Visible;
            }
            if (IsPELVOVANUpdateHomePageAvailable())
            {
                bool bEnableCheck = false;
                string strHomePageInfo = string.Empty;
                if (bEnableCheck)
                {
                    menuPELVOVANUpdateHomePage.Header = strHomePageInfo + "(_G)";
                }
                menuPELVOVANUpdate5Sep.Visibility = Visibility.Visible;
                menuPELVOVANUpdateHomePage.Visibility = Visibility.Visible;
            }
        }

        #region event handling
        private void OnMenuProjectOpenClick(object sender, RoutedEventArgs e)
        {
            if (this.ProjectOpen != null)
            {
                this.ProjectOpen(sender, e);
            }
        }
        private void OnMenuProjectSaveClick(object sender, RoutedEventArgs e)
        {
            if (this.ProjectSave != null)
            {
                this.ProjectSave(sender, e);
            }
        }
        private void OnMenuProjectSaveAsClick(object sender, RoutedEventArgs e)
        {
            if (this.ProjectSaveAs != null)
            {
                this.ProjectSaveAs(sender, e);
            }
        }
        private void OnMenuTemplateChangeClick(object sender, RoutedEventArgs e)
        {
            if (this.TemplateChange != null)
            {
                this.TemplateChange(sender, e);
            }
        }
        private void OnMenuBGMChangeClick(object sender, RoutedEventArgs e)
        {
            if (this.BGMChange != null)
            {
                this.BGMChange(sender, e);
            }
        }
        private void OnMenuTitleContentEditClick(object sender, RoutedEventArgs e)
        {
            if (this.TitleContentEdit != null)
            {
                this.TitleContentEdit(sender, e);
            }
        }
        private void OnMenuMaterialChangeClick(object sender, RoutedEventArgs e)
        {
            if (this.MaterialChange != null)
            {
                this.MaterialChange(sender, e);
            }
        }
        private void OnMenuEasyExportClick(object sender, RoutedEventArgs e)
        {
            if (this.EasyExport != null)
            {
                this.EasyExport(sender, e);
            }
        }
        private void OnMenuOnSettingClick(object sender, RoutedEventArgs e)
        {
            if (this.Setting != null)
            {
                this.Setting(sender, e);
            }
        }
        private void OnMenuPELVOVANAnalysisClick(object sender, RoutedEventArgs e)
        {
            if (this.PELVOVANAnalysis != null)
            {
                this.PELVOVANAnalysis(sender, e);
            }
        }
        private void OnMenuPELVOVANMonitorClick(object sender, RoutedEventArgs e)
        {
            if (this.PELVOVANMonitor != null)
            {
                this.PELVOVANMonitor(sender, e);
            }
        }
        private void OnMenuHelpClick(object sender, RoutedEventArgs e)
        {
            if (this.Help != null)
            {
                this.Help(sender, e);
            }
        }
        private void OnMenuAboutClick(object sender, RoutedEventArgs e)
        {
            if (this.About != null)
            {
                this.About(sender, e);
            }
        }
        /// <summary>
        /// Forwards the click and then disables the item, but only when a subscriber exists. The
        /// item stays disabled until SetPelvovanUpdateMenuEnable(true) is called or a download
        /// error for a matching command is reported.
        /// </summary>
        private void OnMenuPELVOVANUpdateClick(object sender, RoutedEventArgs e)
        {
            if (this.PELVOVANUpdate != null)
            {
                this.PELVOVANUpdate(sender, e);
                menuPELVOVANUpdate5.IsEnabled = false;
            }
        }
        private void OnMenuPELVOVANUpdateHomePageClick(object sender, RoutedEventArgs e)
        {
            if (this.PELVOVANUpdateHomePage != null)
            {
                this.PELVOVANUpdateHomePage(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// 菜单加载函数
        /// </summary>
        private void MenuTool_Loaded(object sender, RoutedEventArgs e)
        {
            btnhelp.TabIndex = HELPBUTTON_TABINDEX;
            // Runs on every Loaded, so the visibility of the update items reflects the application
            // state at the time of loading, not at construction.
            SetPelvovanUpdateMenu();

            //追加ContextMenu 隐藏事件。 
            mbFile.ContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);
            // A single handler serves all three menus; each of them must have a ContextMenu, or
            // these lines throw.
            mbTools.ContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);
            btnhelp.ContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);
        }

        /// <summary>
        /// ContextMenu关闭函数
        /// </summary>
        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {

            if (this.ReleaseMenuItemFocuse != null)
            {
                this.ReleaseMenuItemFocuse(sender, e);
            }
        }

        /// <summary>
        /// PelvovanUpdate菜单追加处理
        /// </summary>
        private void SetPelvovanUpdateMenu()
        {
            //下载菜单追加
            if (PbApplication.AppManager.CurrentApp.IsMenuCheck)
            {
                // All of this sits under IsMenuCheck. The update item appears only if UpdateEnable
                // is set and the content text is non-empty. "(_C)" gives it an access key under
                // the WPF underscore rule: content "Update" becomes the header "Update(_C)", shown
                // as "Update(C)" with C as the key.
                if (PbApplication.AppManager.CurrentApp.UpdateEnable)
                {
                    if (!string.IsNullOrEmpty(((PbApplication.AppManager.CurrentApp)).PelvovanUpdateContent))
                    {
                        menuPELVOVANUpdate5.Header = (PbApplication.AppManager.CurrentApp).PelvovanUpdateContent + "(_C)";
                        // The separator is shared by both items and becomes visible as soon as
                        // either of them is shown. It is never hidden again here.
                        menuPELVOVANUpdate5Sep.Visibility = Visibility.Visible;
                        menuPELVOVANUpdate5.Visibility = Visibility.Visible;
                    }
                }
                // The homepage item follows the same rule, but with HomePageEnable and
                // HomePageContent and the access key G.
                if (((PbApplication.AppManager.CurrentApp)).HomePageEnable)
                {
                    if (!string.IsNullOrEmpty(((PbApplication.AppManager.CurrentApp)).HomePageContent))
                    {
                        menuPELVOVANUpdateHomePage.Header = (PbApplication.AppManager.CurrentApp).HomePageContent + "(_G)";
                        menuPELVOVANUpdate5Sep.Visibility = Visibility.Visible;
                        menuPELVOVANUpdateHomePage.Visibility = Visibility.Visible;
                    }
                }
            }

            //判断当前状态，如果在下载中菜单项置灰
            if (((int)DownloadType.Start) == ((int)PbApplication.AppManager.CurrentApp.DownLoadState))
            {
                // The two states are compared as ints, so any state whose numeric value equals
                // DownloadType.Start greys out the item. This applies even if the item is hidden.
                menuPELVOVANUpdate5.IsEnabled = false;
            }
            // Subscribes once per load. The matching removal in MenuArea_Unloaded keeps the static
            // manager from holding on to an unloaded control.
            PbPelvovanUpdateManager.OccurErrored += new EventHandler<ErrorEventArgs>(PbPelvovanUpdateManager_OccurErrored);
        }

        void PbPelvovanUpdateManager_OccurErrored(object sender, ErrorEventArgs e)
        {
            // The manager may report errors on a thread other than the UI thread. In that case
            // Invoke calls this same method again on the control's dispatcher at Send priority and
            // blocks the reporting thread until it finishes.
            if (this.Dispatcher.CheckAccess())
            {
                switch (e.Command)
                {
                    // A failure of DownloadAutoUpDateFile leaves the item as it is. A failure of
                    // the other three download commands enables the update item again, so it can
                    // be clicked again.
                    case PelvovanUpdateCommand.DownloadAutoUpDateFile:
                        break;
                    case PelvovanUpdateCommand.DownloadModule:
                    case PelvovanUpdateCommand.DownloadResourceAutoUpDateFile:
                    case PelvovanUpdateCommand.DownloadAllUpDateFile:
                        menuPELVOVANUpdate5.IsEnabled = true;
                        break;
                    default:
                        break;

                }
            }
            else
            {
                // The handler is wrapped in a new delegate so that the re-entered call takes the
                // CheckAccess branch with the same sender and args.
                this.Dispatcher.Invoke(DispatcherPriority.Send, new EventHandler<ErrorEventArgs>(PbPelvovanUpdateManager_OccurErrored), sender, e);
            }
        }
        /// <summary>
        /// Removal works with a newly created delegate because delegate equality compares the
        /// target and the method, so it matches the instance added in SetPelvovanUpdateMenu.
        /// </summary>
        void MenuArea_Unloaded(object sender, RoutedEventArgs e)
        {
            //Remove PbPelvovanUpdateManager_OccurErrored
            PbPelvovanUpdateManager.OccurErrored -= new EventHandler<ErrorEventArgs>(PbPelvovanUpdateManager_OccurErrored);

            //Remove ContextMenu_Closed
            mbFile.ContextMenu.Closed -= new RoutedEventHandler(ContextMenu_Closed);
            mbTools.ContextMenu.Closed -= new RoutedEventHandler(ContextMenu_Closed);
            btnhelp.ContextMenu.Closed -= new RoutedEventHandler(ContextMenu_Closed);

            // These remove the registrations made in InitSizeAndQulity; the registrations are not
            // repeated if the control loads again.
            PbProjectMgr.UnRegisteMoviePreviewSizeOptionChanged(OnPreviewSizeOptionChanged);

            PbProjectMgr.UnRegisteTimelinePreviewQualityChanged(this.OnPreviewQualityChanged);
        }


        /// <summary>
        /// 点击时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMenuStopEasyExportClick(object sender, RoutedEventArgs e)
        {
            // The enabled state of this item is controlled by the host through
            // IsEnabledStopEasyExportItem.
            if (this.StopEasyExport != null)
            {
                this.StopEasyExport(sender, e);
            }
        }

        /// <summary>
        /// 点击标准画质时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStandardQuality_Click(object sender, RoutedEventArgs e)
        {
            if (this.StandardQuality != null)
            {
                this.StandardQuality(sender, e);
            }
        }

        /// <summary>
        /// 点击高画质时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHighQuality_Click(object sender, RoutedEventArgs e)
        {
            if (this.HighQuality != null)
            {
                this.HighQuality(sender, e);
            }
        }

        /// <summary>
        /// 点击超高画质时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExtraHighQuality_Click(object sender, RoutedEventArgs e)
        {
            if (this.ExtraHighQuality != null)
            {
                this.ExtraHighQuality(sender, e);
            }
        }

        /// <summary>
        /// 点击实际像素比触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActualPixels_Click(object sender, RoutedEventArgs e)
        {
            //raise上级事件
            if (this.ActualPixels != null)
            {
                // Only forwards the request; the check mark moves when PbProjectMgr reports the
                // new size through OnPreviewSizeOptionChanged.
                this.ActualPixels(sender, e);
            }
        }
        private void OnFitWindow_Click(object sender, RoutedEventArgs e)
        {
            //raise上级事件
            if (this.FitWindow != null)
            {
                // Like ActualPixels, the check mark for this choice is updated by the size-changed
                // callback, not by this handler.
                this.FitWindow(sender, e);
            }
        }

        private void OnQulityHelpClick(object sender, RoutedEventArgs e)
        {
            if (this.QulityHelp != null)
            {
                this.QulityHelp(sender, e);
            }
        }

        private void OnPreviewQualityChanged(TimelinePreviewQualityChangedEventArgs e)
        {
            // Checks the one item that matches the new quality; any value other than these three
            // leaves the current check as it is.
            switch (e.Quality)
            {
                case TimelinePreviewQuality.Standard:
                    this.menuStandardQuality.IsGroupChecked = true;
                    break;
                case TimelinePreviewQuality.High:
                    this.menuHighQuality.IsGroupChecked = true;
                    break;
                case TimelinePreviewQuality.ExtraHigh:
                    this.menuExtraHighQuality.IsGroupChecked = true;
                    break;
                default:
                    break;
            }
        }

        private void OnPreviewSizeOptionChanged(PreviewSizeOptionChangedEventArgs e)
        {
            // The current check is tested first, so a notification that repeats the existing
            // option does not write to the item again.
            switch (e.CurrentPreviewSizeOption)
            {
                case PreviewSizeOption.ActualPixels:
                    if (!this.menuActualPixels.IsGroupChecked)
                    {
                        this.menuActualPixels.IsGroupChecked = true;
                    }
                    break;
                case PreviewSizeOption.FitToWindow:
                    if (!this.menuFitWindow.IsGroupChecked)
                    {
                        this.menuFitWindow.IsGroupChecked = true;
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
