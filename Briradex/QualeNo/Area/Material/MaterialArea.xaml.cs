using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using PbControls;
using PbCore;
using PbResource;
using Qualeno.DataSource.PreviewData;
using Qualeno.DataSource.ProjectData;
using Qualeno.EngineFacade;

namespace Briradex.QualeNo.Area.Material
{
    /// <summary>
    /// The material tray: the photos and videos of the project (PbMaterialMgr's collection) as thumbnails, with
    /// adding (file dialog, dropped folders, command line) and the one-material context menu.
    /// </summary>
    public partial class MaterialArea : UserControl
    {
        #region Constants

        /// <summary>
        /// Size of the preview window, in WPF device-independent units.
        /// </summary>
        private const double PREVIEW_WIDTH = 640;
        private const double PREVIEW_HEIGHT = 400;

        // the extend intervals of the context menu, in milliseconds
        private const ulong ONE_SECOND = 1000;
        private const ulong FIVE_SECONDS = 5 * ONE_SECOND;
        private const ulong TEN_SECONDS = 10 * ONE_SECOND;
        private const ulong ONE_MINUTE = 60 * ONE_SECOND;
        /// <summary>
        /// 5 * 60 * 1000 = 300000 ms.
        /// </summary>
        private const ulong FIVE_MINUTES = 5 * ONE_MINUTE;

        // the sort choices: texts, sort paths (ComparerFactory) and directions
        private static readonly string[] SORT_TEXT_KEYS = { "M_MAT_STR_3_1", "M_MAT_STR_3_2", "M_MAT_STR_3_3", "M_MAT_STR_3_4" };
        /// <summary>
        /// Indexed by the sort combo box's index, like SORT_MODES, so both arrays must keep the
        /// length and order of SORT_TEXT_KEYS, whose texts fill the combo box in that order.
        /// </summary>
        private static readonly string[] SORT_PATHS = { "ShortFileName", "ShortFileName", "RecorderTicks", "RecorderTicks" };
        private static readonly MaterialSortMode[] SORT_MODES = { MaterialSortMode.Ascending, MaterialSortMode.Descending, MaterialSortMode.Ascending, MaterialSortMode.Descending };

        #endregion

        #region Fields

        /// <summary>
        /// Static and reassigned by every constructor, so the last MaterialArea built supplies the
        /// templates that MaterialTemplateSelector reads through the static properties.
        /// </summary>
        private static DataTemplate m_StillPictureTemplate;
        private static DataTemplate m_AnimationTemplate;
        private static DataTemplate m_AnimationExtendTemplate;

        private MaterialSingleContextMenu m_ContextMenu;
        private bool m_IsInTimeLineDialog;
        private bool m_CanDragDrop = true;

        // the adding in progress, the wish to stop it, and the first error met
        private AddMaterialTaskCommand m_AddCommand;
        private bool m_IsCancelAdding;
        private FacadeException m_AddError;

        #endregion

        #region Events

        /// <summary>
        /// A material preview is about to open.
        /// </summary>
        public event RoutedEventHandler PreviewOpening;

        /// <summary>
        /// The material preview is closed.
        /// </summary>
        public event RoutedEventHandler PreviewClosed;

        #endregion

        #region Constructor

        public MaterialArea()
        {
            InitializeComponent();

            // Null when the resource is missing or is not a DataTemplate.
            m_StillPictureTemplate = this.Resources["stillPictureTemplate"] as DataTemplate;
            m_AnimationTemplate = this.Resources["animationTemplate"] as DataTemplate;
            m_AnimationExtendTemplate = this.Resources["animationExtendTemplate"] as DataTemplate;

            m_ContextMenu = new MaterialSingleContextMenu();
            // False at this point; the IsInTimeLineDialog setter passes later changes on to the
            // menu.
            m_ContextMenu.IsInTimeLineDialog = m_IsInTimeLineDialog;
            m_ContextMenu.CheckMenuStatus = OnCheckMenuStatus;
            m_ContextMenu.Preview = OnPreview;
            m_ContextMenu.ExtendMore = OnExtendMore;
            m_ContextMenu.CloseMore = OnCloseMore;
            m_ContextMenu.SetTo3D = OnSetTo3D;
            m_ContextMenu.Rotate90 = OnRotate90;
            m_ContextMenu.RotateMinus90 = OnRotateMinus90;
            m_ContextMenu.DeleteMaterial = OnDeleteMaterial;
            // The interval is state shared in PbMaterialMgr; OnExtendMore and OnCloseMore read it
            // back through GetExtendInternal.
            m_ContextMenu.OneSecond = delegate { PbMaterialMgr.SetExtendInternal(ONE_SECOND); };
            m_ContextMenu.FiveSecond = delegate { PbMaterialMgr.SetExtendInternal(FIVE_SECONDS); };
            m_ContextMenu.TenSecond = delegate { PbMaterialMgr.SetExtendInternal(TEN_SECONDS); };
            m_ContextMenu.OneMinute = delegate { PbMaterialMgr.SetExtendInternal(ONE_MINUTE); };
            m_ContextMenu.FiveMinute = delegate { PbMaterialMgr.SetExtendInternal(FIVE_MINUTES); };
            materialList.ContextMenu = m_ContextMenu;

            StringLoader loader = StringLoader.GlobalStringLoader;
            addButton.Content = loader.GetString("M_MAT_STR_1");
            sortLabel.Text = loader.GetString("M_MAT_STR_2");
            foreach (string key in SORT_TEXT_KEYS)
            {
                sortComboBox.Items.Add(loader.GetString(key));
            }
            cancelButton.Content = loader.GetString("M_MAT_STR_5");

            // The list shows the manager's collection itself, so a material added to that
            // collection appears in the tray.
            materialList.ItemsSource = PbMaterialMgr.GetMaterialCollection();
            PbMaterialMgr.BindingItemsControl(materialList);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The item template of a picture (MaterialTemplateSelector).
        /// </summary>
        public static DataTemplate StillPictureTemplate
        {
            get { return m_StillPictureTemplate; }
        }

        /// <summary>
        /// The item template of a video (MaterialTemplateSelector).
        /// </summary>
        public static DataTemplate AnimationTemplate
        {
            get { return m_AnimationTemplate; }
        }

        /// <summary>
        /// The item template of a scene of an expanded video (MaterialTemplateSelector).
        /// </summary>
        public static DataTemplate AnimationExtendTemplate
        {
            get { return m_AnimationExtendTemplate; }
        }

        /// <summary>
        /// Whether the tray is in the timeline dialog (the context menu then offers expanding videos).
        /// </summary>
        public bool IsInTimeLineDialog
        {
            get { return m_IsInTimeLineDialog; }
            set
            {
                m_IsInTimeLineDialog = value;
                m_ContextMenu.IsInTimeLineDialog = value;
            }
        }

        /// <summary>
        /// Whether the window may take dropped files now.
        /// </summary>
        public bool CanDragDrop
        {
            get { return m_CanDragDrop; }
            set { m_CanDragDrop = value; }
        }

        /// <summary>
        /// The list of the tray.
        /// </summary>
        public MaterialListView MaterialList
        {
            get { return materialList; }
        }

        /// <summary>
        /// The list of the tray, as the list that items are dragged out of.
        /// </summary>
        public ActiveListView ActiveListView
        {
            get { return materialList; }
        }

        /// <summary>
        /// The materials of the project.
        /// </summary>
        public ICollection MaterialCollection
        {
            get { return PbMaterialMgr.GetMaterialCollection(); }
        }

        /// <summary>
        /// The background of the list.
        /// </summary>
        public Brush MaterialBackground
        {
            get { return materialList.Background; }
            set { materialList.Background = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the files to the project's materials, showing the progress: files already in the tray are left out
        /// (all of them: a message says so); while an adding runs, the files join it.
        /// </summary>
        /// <param name="files">The material files</param>
        public void ShowAddMaterialProgress(MaterialArrayList files)
        {
            MaterialAdvanceCollection collection = PbMaterialMgr.GetMaterialCollection();
            MaterialArrayList newFiles = new MaterialArrayList();
            foreach (string file in files)
            {
                // Leaves out files already in the tray and files repeated within this call.
                if (!collection.CheckMaterialExist(file) && !newFiles.Contains(file))
                {
                    newFiles.Add(file);
                }
            }
            if (0 == newFiles.Count)
            {
                PbMessageBox.ShowAllMaterialInTrayInfo(GetMessageBoxParent());
                return;
            }

            // Files join the running adding. The progress and the stored error are not reset, so
            // the first error of the whole run is the one shown.
            if (null != m_AddCommand)
            {
                m_AddCommand.AddFileNames(newFiles);
                return;
            }

            // Reset before starting; a cancel left over from an earlier adding would otherwise
            // stop this one at its first report.
            m_IsCancelAdding = false;
            m_AddError = null;
            progressBar.Value = 0;
            progressText.Text = string.Empty;
            progressPanel.Visibility = Visibility.Visible;

            m_AddCommand = new AddMaterialTaskCommand(newFiles);
            m_AddCommand.IsAddedMaterial = true;
            // Subscribed before the command is queued, so no report is missed.
            m_AddCommand.TaskWorking += OnAddMaterialWorking;
            ThreadTaskManager.Instance.AddCommand(m_AddCommand);
        }

        /// <summary>
        /// The tray material of the first of the files, or null when it is not in the tray.
        /// </summary>
        public IMaterialAdvanceBase FindMaterialItem(MaterialArrayList files)
        {
            if (null == files || 0 == files.Count)
            {
                return null;
            }
            // Only the first file is looked up.
            return PbMaterialMgr.GetMaterialCollection().FindMaterial((string)files[0]);
        }

        /// <summary>
        /// Selects the first material when none is selected.
        /// </summary>
        public void SetDefaultItem()
        {
            if (null == materialList.SelectedItem && 0 < materialList.Items.Count)
            {
                materialList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The window closes: an adding in progress stops, and the list lets go of the collection.
        /// </summary>
        public void UnIntialize()
        {
            // Takes effect at the adding's next report, where OnAddMaterialWorking sets IsCancel.
            m_IsCancelAdding = true;
            materialList.ItemsSource = null;
        }

        #endregion

        #region Adding

        private void OnAddButtonClick(object sender, RoutedEventArgs e)
        {
            IOpenFileDialog dialog = OpenFileDialogManager.GetMaterialsSelectDialog(WindowHandleGetter.GetWindowHandle(Window.GetWindow(this)));
            if (VistaFileDialogResualt.OK == dialog.Show())
            {
                ShowAddMaterialProgress(dialog.FileNames);
            }
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            m_IsCancelAdding = true;
        }

        /// <summary>
        /// One file of the adding is done (on the adding thread: passed to the window's thread): the material goes into
        /// the tray and gets its thumbnail; at the limit, at the end or when stopped the progress goes away.
        /// </summary>
        private void OnAddMaterialWorking(object sender, TaskWorkingEventArgs e)
        {
            // Reports come on the adding thread. Invoke is synchronous at Send priority, so the
            // worker waits until the handler is done and sees the IsCancel set there.
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(DispatcherPriority.Send, new TaskWorkingEventHandler(OnAddMaterialWorking), sender, e);
                return;
            }

            AddMaterailTaskWorkingEventArgs arg = (AddMaterailTaskWorkingEventArgs)e;
            // At the material limit the adding ends. When PassedCount is 1, the message names
            // PBEnvironment.MaterialMax; otherwise the other message is shown.
            if (arg.IsNumBeyond)
            {
                EndAdding();
                if (1 == arg.PassedCount)
                {
                    PbMessageBox.ShowMaterialBeyondWithExporterInfo(PBEnvironment.MaterialMax, GetMessageBoxParent());
                }
                else
                {
                    PbMessageBox.ShowMaterialBeyondInfo(GetMessageBoxParent());
                }
                return;
            }
            // A TotalCount of -1 marks the end of the adding.
            if (-1 == arg.TotalCount)
            {
                EndAdding();
                return;
            }

            // Maximum is set before Value, because the progress bar coerces Value to the range in
            // force at that moment.
            progressBar.Maximum = arg.TotalCount;
            progressBar.Value = arg.PassedCount;
            progressText.Text = string.Format(StringLoader.GlobalStringLoader.GetString("M_MAT_STR_4"), arg.PassedCount, arg.TotalCount);

            if (null != arg.Material)
            {
                // The material enters the tray at once; its thumbnail comes later, from a separate
                // task per material.
                PbMaterialMgr.GetMaterialCollection().Add(arg.Material);
                AttachImageTaskCommand command = new AttachImageTaskCommand();
                command.TaskWorking += OnAttachImage;
                command.AttachImageMaterialList.Add(arg.Material);
                ThreadTaskManager.Instance.AddCommand(command);
            }
            else if (null == m_AddError)
            {
                m_AddError = arg.Error;
            }

            // Checked after the current file is handled, so the material reported with the cancel
            // still lands in the tray.
            if (m_IsCancelAdding)
            {
                arg.IsCancel = true;
                EndAdding();
            }
        }

        /// <summary>
        /// The adding is over: hides the progress and tells the first error met.
        /// </summary>
        private void EndAdding()
        {
            // Needs a running command. Clearing it makes the next ShowAddMaterialProgress start a
            // new command instead of joining this one.
            m_AddCommand.TaskWorking -= OnAddMaterialWorking;
            m_AddCommand = null;
            progressPanel.Visibility = Visibility.Collapsed;

            if (null != m_AddError)
            {
                // Shown after the progress is hidden, then cleared so it appears only once.
                ErrorCase.ShowErrorMessage(m_AddError.ErrorID, GetMessageBoxParent());
                m_AddError = null;
            }
        }

        /// <summary>
        /// A thumbnail is ready (on the adding thread: passed to the window's thread).
        /// </summary>
        private void OnAttachImage(object sender, TaskWorkingEventArgs e)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                // Thumbnail reports also come on a worker thread; the thumbnail is set on the
                // window's thread.
                this.Dispatcher.Invoke(DispatcherPriority.Send, new TaskWorkingEventHandler(OnAttachImage), sender, e);
                return;
            }

            AttachImageTaskWorkingEventArgs arg = (AttachImageTaskWorkingEventArgs)e;
            arg.Material.ThumbnailImage = arg.ImageSource;
        }

        #endregion

        #region Sorting

        private void OnSortChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = sortComboBox.SelectedIndex;
            // -1 when nothing is selected; the arrays are not touched then.
            if (0 <= index)
            {
                PbMaterialMgr.SortMaterial(SORT_PATHS[index], materialList.Items, SORT_MODES[index]);
            }
        }

        #endregion

        #region Context menu

        /// <summary>
        /// Enables the menu items for the selected materials.
        /// </summary>
        private void OnCheckMenuStatus(object sender, RoutedEventArgs e)
        {
            MenuStatusArgs args = (MenuStatusArgs)e;
            IMaterialAdvanceBase material = materialList.SelectedItem as IMaterialAdvanceBase;
            if (null == material)
            {
                // With nothing selected, the menu status is left as it was.
                return;
            }

            bool isOne = 1 == materialList.SelectedItems.Count;
            IAnimation animation = material as IAnimation;
            // Only an unexpanded video counts, not one of its scenes, which have another extend
            // type.
            bool isVideo = null != animation && AnimationExtendType.None == animation.AnimationExtendType;

            args.PreviewEnable = isOne;
            args.ExtendMoreMenuEnable = isOne && isVideo && !animation.IsExtend;
            args.CloseMoreMenuEnable = isOne && isVideo && animation.IsExtend;
            args.MenuExtendShowEnable = true;
            // Rotating is offered only when every selected item is a picture.
            args.RotateEnable = AreAllStillPictures();
            args.RotateMinusEnable = args.RotateEnable;
            // Tail scenes cannot be deleted; anything else can, pictures included.
            args.DeleteMaterialEnable = null == animation || AnimationExtendType.Tail != animation.AnimationExtendType;
            args.SetTo3DEnable = isOne && !material.IsOriginal3D;
            args.SetTo3DChecked = TreeDStructureInfoEnum.NoTreeD != material.TreeDFrameStructure
                && TreeDStructureInfoEnum.Plain2DFrame != material.TreeDFrameStructure;
        }

        private void OnPreview(object sender, RoutedEventArgs e)
        {
            IMaterialAdvanceBase material = materialList.SelectedItem as IMaterialAdvanceBase;
            if (null != material)
            {
                ShowPreview(material);
            }
        }

        private void OnExtendMore(object sender, RoutedEventArgs e)
        {
            IAnimation animation = materialList.SelectedItem as IAnimation;
            if (null != animation)
            {
                PbMaterialMgr.ExtendOneAnimation(animation, PbMaterialMgr.GetExtendInternal());
            }
        }

        private void OnCloseMore(object sender, RoutedEventArgs e)
        {
            IAnimation animation = materialList.SelectedItem as IAnimation;
            if (null != animation)
            {
                PbMaterialMgr.CloseOneAnimation(animation, PbMaterialMgr.GetExtendInternal());
            }
        }

        /// <summary>
        /// Sets the selected material to 3D, or back to 2D when it is set (the item's check mark).
        /// </summary>
        private void OnSetTo3D(object sender, RoutedEventArgs e)
        {
            IMaterialAdvanceBase material = materialList.SelectedItem as IMaterialAdvanceBase;
            if (null != material)
            {
                PbMaterialMgr.SetTo3DLogic(material, !((MenuItem)sender).IsChecked);
            }
        }

        private void OnRotate90(object sender, RoutedEventArgs e)
        {
            foreach (IStillPicture stillPicture in GetSelectedStillPictures())
            {
                PbMaterialMgr.TrunRight(stillPicture);
                // The thumbnail is rebuilt so the tray shows the new orientation.
                stillPicture.ThumbnailImage = PbMaterialMgr.AttachImageNotInCollection(stillPicture);
            }
        }

        private void OnRotateMinus90(object sender, RoutedEventArgs e)
        {
            foreach (IStillPicture stillPicture in GetSelectedStillPictures())
            {
                PbMaterialMgr.TurnLeft(stillPicture);
                stillPicture.ThumbnailImage = PbMaterialMgr.AttachImageNotInCollection(stillPicture);
            }
        }

        private void OnDeleteMaterial(object sender, RoutedEventArgs e)
        {
            // The selection is copied first, because removing materials changes SelectedItems, and
            // enumerating a collection while it changes throws.
            List<IMaterialAdvanceBase> materials = new List<IMaterialAdvanceBase>();
            foreach (IMaterialAdvanceBase material in materialList.SelectedItems)
            {
                materials.Add(material);
            }
            foreach (IMaterialAdvanceBase material in materials)
            {
                PbMaterialMgr.RemoveMaterial(material);
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Shows the material in a preview window (a picture as the engine gives it, a video played) until it is closed.
        /// </summary>
        private void ShowPreview(IMaterialAdvanceBase material)
        {
            // PreviewOpening comes before the window opens. PreviewClosed comes after the player
            // is released, even when the error is shown instead.
            if (null != PreviewOpening)
            {
                PreviewOpening(this, new RoutedEventArgs());
            }

            Border playBorder = new Border();
            playBorder.Background = Brushes.Black;
            Window previewWindow = new Window();
            previewWindow.Title = material.ShortFileName;
            previewWindow.Content = playBorder;
            previewWindow.Width = PREVIEW_WIDTH;
            previewWindow.Height = PREVIEW_HEIGHT;
            // With an owner and ShowDialog, the preview blocks this window until it is closed.
            previewWindow.Owner = Window.GetWindow(this);
            previewWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            previewWindow.ShowInTaskbar = false;

            PreviewCommand playCommand = null;
            PreviewHandler playHandler = null;
            PbMaterialMgr.SetCurrentPlayMaterial(material);
            IStillPicture stillPicture = material as IStillPicture;
            if (null != stillPicture)
            {
                Image image = new Image();
                image.Source = PbMaterialMgr.GetCurrentStillPicturePreview(stillPicture);
                playBorder.Child = image;
            }
            else
            {
                // The play window is bound before the play command is taken.
                PbMaterialMgr.BindPlayWindow(playBorder);
                PbMaterialMgr.GetMaterialPlay(out playCommand, out playHandler, material);
                if (null != playCommand)
                {
                    playCommand.Id = PreviewCommandID.Play;
                    playCommand.raise_OnCommandChange(null);
                }
            }

            // A picture always has its Image. A video only has a child when the engine attached
            // its player to the border; otherwise the error is shown instead of an empty window.
            if (null != playBorder.Child)
            {
                previewWindow.ShowDialog();
            }
            else
            {
                ErrorCase.ShowErrorMessage(ErrorId.Material_Preview_Error, GetMessageBoxParent());
            }
            // The player is released even when the window was not shown.
            if (null != playCommand)
            {
                PbMaterialMgr.ReleasePlayWindow(playCommand, playHandler);
            }

            if (null != PreviewClosed)
            {
                PreviewClosed(this, new RoutedEventArgs());
            }
        }

        private bool AreAllStillPictures()
        {
            foreach (object item in materialList.SelectedItems)
            {
                // Never reached with an empty selection, because OnCheckMenuStatus returns early
                // when nothing is selected.
                if (!(item is IStillPicture))
                {
                    return false;
                }
            }
            return true;
        }

        private List<IStillPicture> GetSelectedStillPictures()
        {
            List<IStillPicture> stillPictures = new List<IStillPicture>();
            foreach (object item in materialList.SelectedItems)
            {
                IStillPicture stillPicture = item as IStillPicture;
                if (null != stillPicture)
                {
                    stillPictures.Add(stillPicture);
                }
            }
            return stillPictures;
        }

        private IMessageBoxParent GetMessageBoxParent()
        {
            // Null when the window is not an IMessageBoxParent.
            return Window.GetWindow(this) as IMessageBoxParent;
        }

        #endregion
    }
}
