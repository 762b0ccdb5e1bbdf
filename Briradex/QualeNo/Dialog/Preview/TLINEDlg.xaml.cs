/*
 * A timeline dialog that combines a material list, a storyboard of scenes and a preview player,
 * and keeps them in step. The constructor wires storyboard events so that selecting, dropping or
 * double-clicking a scene moves or plays the preview. Preview events in turn select the storyboard
 * item for the playing frame. A material dropped onto the storyboard is either found in the list
 * and exchanged at once, or imported through two queued background tasks (add, then thumbnail)
 * whose callbacks are marshalled back to the UI thread and end at the remembered storyboard item.
 * Before a material preview or the scene-adjust editor opens, play status and frame are saved into
 * shared fields and port-state handling is detached; both are restored afterwards unless the
 * window has closed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Briradex.QualeNo.Area.Preview;
using PbControls;
using PbCore;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Forms;
using PreviewControls;
using Qualeno.HelperFacade;
using Briradex.QualeNo.Area.Material;
using System.Windows.Input;
using Qualeno.EngineFacade;

namespace Briradex.QualeNo.Dialog.Preview
{
    /// <summary>
    /// TLineDlg.xaml 的交互逻辑
    /// </summary>
    public partial class TLINEDlg : Window, IMessageBoxParent, System.Windows.Forms.IWin32Window, ISyncWindowStateChild
    {
        /// <summary>
        /// One key shared by the wait-hook registration, both areas and every wait-cursor lookup
        /// here; it is registered in the constructor and unregistered in the OnClosed override.
        /// </summary>
        private const string DTLINE_WINDOW_KEY = "DTlineWindowKey";
        /// <summary>
        /// Latches to true once any added material reports IsMVC; nothing in this class sets it
        /// back to false.
        /// </summary>
        private bool m_HasMVC;
        private WindowState m_OwnerLastState;
        /// <summary>
        /// Editor shown by ShowScenceAdjustDialog; CloseScenceAdjustDialog reads IsScenceMoved from
        /// it, so it stays assigned until ShowDialog returns and is then cleared.
        /// </summary>
        private MaterialEditor m_materialEditor;

        public TLINEDlg()
        {
            InitializeComponent();
			// Marks the shared material list control as hosted inside the timeline dialog.
			this.materialList.IsInTimeLineDialog = true;
            // One brush instance is used for both the material background and the control
            // background.
            SolidColorBrush newBrush = new SolidColorBrush();
            newBrush.Color = Color.FromRgb(246, 247, 249);
            this.materialList.MaterialBackground = newBrush;
            this.materialList.Background = newBrush;
            this.previewArea.SetPreviewUIType(PreviewUIEnum.ChangeContentUI);
            // Opening and closing a material preview pauses this window's own preview and later
            // restores it.
            this.materialList.PreviewOpening += this.OnMaterialPreviewOpening;
            this.materialList.PreviewClosed += this.OnMaterialPreviewClosed;
            this.storyBoardArea.ItemMouseRClick += this.OnStoryBoardItemMouseRClick;
            this.storyBoardArea.ItemDBClick += this.OnStoryBoardItemDBClick;
            this.storyBoardArea.ItemSelectChanged += this.OnStoryBoardItemSelectChanged;
            this.storyBoardArea.ItemPreDrop += this.OnStoryBoardItemPreDrop;
            this.storyBoardArea.ItemDroped += this.OnStoryBoardItemDropped;
            this.storyBoardArea.ItemPlay += this.OnStoryBoardItemPlay;
            this.storyBoardArea.ItemScenceAdjust += this.OnStoryBoardItemScenceAdjust;
            this.storyBoardArea.ScenceAdjustEnable += this.OnStoryBoardScenceAdjustEnable;
            this.storyBoardArea.MaterialAdded += new EventHandler<AddMaterialEventArgs>(storyBoardArea_MaterialAdded);
            // Preview playback events drive the storyboard selection, the reverse of the
            // storyboard handlers above.
            this.previewArea.PreviewPlay += this.OnPreviewPlay;
            this.previewArea.PreviewStart += this.OnPreviewStart;
            this.previewArea.PreviewEnd += this.OnPreviewEnd;
            this.previewArea.PreviewError += this.OnPreviewError;
            this.previewArea.ScenceAdjust += this.OnPreviewScenceAdjust;
            WindowConfigure.RegisteConfigure(this, new TLineDlgConfigureObject(), true);
            PositonItemContainer.Register(this, ItemLifetime.Default);
            WndWaitHook.RegisteWindow(this, DTLINE_WINDOW_KEY);
            // Both areas receive the same key so they look up the same wait hook this window
            // registered.
            this.previewArea.WinKey = DTLINE_WINDOW_KEY;
            this.storyBoardArea.WinKey = DTLINE_WINDOW_KEY;
            this.previewArea.PlayerWindowType = PlayerWindType.TLineDialog;
        }

        /// <summary>
        /// Runs when material is dropped on a storyboard item; null or empty lists are ignored,
        /// known materials are exchanged immediately, and unknown ones start an asynchronous
        /// import.
        /// </summary>
        void storyBoardArea_MaterialAdded(object sender, AddMaterialEventArgs e)
        {
            if (e.MaterialList == null || (e.MaterialList != null && (e.MaterialList as ArrayList).Count == 0))
            {
                return;
            }

            // Kept in a field because AttachImage uses it later; each new drop replaces it, so a
            // pending thumbnail callback lands on the most recently dropped item.
            _templistItem = e.ListItem;
            IMaterialAdvanceBase material = materialList.FindMaterialItem(e.MaterialList);
            if (null != material)
            {
                storyBoardArea.MaterialOnScenceExchange(material, _templistItem);
            }
            else
            {
                // SystemIdle priority postpones the import until the dispatcher has finished
                // pending work, such as the drop itself.
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new System.Threading.ThreadStart(() =>
                {
                    if (e.MaterialList != null)
                    {
                        ForegroundSetter.ActiveForeWindow(System.Windows.Application.Current.MainWindow);
                        StartAddMaterial(e.MaterialList);
                    }
                }));
            }
        }

        /// <summary>
        /// Queues an import task; its TaskWorking callback can arrive off the UI thread, which is
        /// why the handler checks dispatcher access.
        /// </summary>
        private void StartAddMaterial(MaterialArrayList m_addFileNames)
        {
            AddMaterialTaskCommand command = new AddMaterialTaskCommand(m_addFileNames);
            command.TaskWorking += m_addMaterialCommand_TaskWorking;
            ThreadTaskManager.Instance.AddCommand(command);
        }

        /// <summary>
        /// When IsNumBeyond is set, shows a limit message on the UI thread: PassedCount 1 shows the
        /// variant with the maximum, above 1 the general one, and 0 or less shows nothing.
        /// Otherwise any TotalCount other than -1 is forwarded to OnMaterialAdding.
        /// </summary>
        void m_addMaterialCommand_TaskWorking(object sender, TaskWorkingEventArgs e)
        {
            AddMaterailTaskWorkingEventArgs arg = e as AddMaterailTaskWorkingEventArgs;
            if (arg.IsNumBeyond)
            {
                if (Dispatcher.CheckAccess())
                {
                    if (1 == arg.PassedCount)
                    {
                        PbMessageBox.ShowMaterialBeyondWithExporterInfo(PBEnvironment.MaterialMax, this);
                    }
                    else if (1 < arg.PassedCount)
                    {
                        PbMessageBox.ShowMaterialBeyondInfo(this);
                    }
                }
                else
                {
                    // Re-enters this handler synchronously on the UI thread; the return stops the
                    // worker-thread call from running the message branch a second time.
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new TaskWorkingEventHandler(m_addMaterialCommand_TaskWorking), sender, new object[] { e });
                    return;
                }
            }
            else if (-1 != arg.TotalCount)
            {
                OnMaterialAdding(sender, arg);
            }
        }

        private void ShowMVCWarning()
        {
            bool isNotShow = false;
            // The out value is read into a local and not used further.
            PbMessageBox.ShowMVCWaringMessage(System.Windows.Application.Current.MainWindow as IMessageBoxParent, out isNotShow);
        }

        /// <summary>
        /// component add one material
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMaterialAdding(object sender, TaskWorkingEventArgs e)
        {
            // On the UI thread, a non-null material gets its date, joins the global collection,
            // may get 3D structure info, and is queued for a thumbnail; it reaches the storyboard
            // only in AttachImage. A null material means an error: three IDs show a message, and
            // the impossible-pass IDs, other IDs and errors that are not IEngineError are ignored.
            if (this.Dispatcher.CheckAccess())
            {
                AddMaterailTaskWorkingEventArgs arg = e as AddMaterailTaskWorkingEventArgs;
                if (arg.Material != null)
                {
                    if (!m_HasMVC)
                    {
                        m_HasMVC = arg.IsMVC;
                    }
                    // The date is taken from PMB data before the material is added to the
                    // collection.
                    this.SetDateTimeFromPMB(arg.Material);

                    PbMaterialMgr.GetMaterialCollection().Add(arg.Material);
                    // Original 3D materials keep their structure; others are checked only when PMB
                    // data is loaded.
                    if (!arg.Material.IsOriginal3D && (PMBDataManager.IsHasData))
                    {
                        SetPMBInformation(arg.Material);
                    }
                    // One thumbnail task per imported material; AttachImage is its callback.
                    AttachImageTaskCommand command = new AttachImageTaskCommand();
                    command.TaskWorking += AttachImage;
                    command.AttachImageMaterialList.Add(arg.Material);
                    ThreadTaskManager.Instance.AddCommand(command);
                }
                else
                {
                    IEngineError error = arg.Error as IEngineError;
                    if (error != null)
                    {
                        switch (error.ErrorID)
                        {
                            // Both impossible-pass errors fall through to an empty break, so they
                            // produce no message.
                            case (ErrorId)(PBCommon.MATERIAL_IMPOSSIBLE_PASS):
                            case (ErrorId)(PBCommon.PROJECT_MATERIAL_IMPOSSIBLE_PASS):
                                {
                                    break;
                                }
                            case (ErrorId)PBCommon.PROJECT_MATERAIL_TOMUCH_ERROR:
                                {
                                    ErrorCase.ShowErrorMessage((ErrorId)(PBCommon.PROJECT_MATERAIL_TOMUCH_ERROR), this);
                                    break;
                                }
                            case (ErrorId)PBCommon.PROJECT_PIC_TOBIG_WIDTH_ERROR:
                                {
                                    ErrorCase.ShowErrorMessage((ErrorId)(PBCommon.PROJECT_PIC_TOBIG_WIDTH_ERROR), this);
                                    break;
                                }
                            case (ErrorId)(PBCommon.PROJECT_PIC_TOBIG_HEIGHT_ERROR):
                                {
                                    ErrorCase.ShowErrorMessage((ErrorId)(PBCommon.PROJECT_PIC_TOBIG_HEIGHT_ERROR), this);
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }
                }
            }
            else
            {
                // Synchronous marshal, so the worker thread waits until the UI thread has handled
                // this material.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new TaskWorkingEventHandler(OnMaterialAdding), sender, new object[] { e });
            }
        }

        /// <summary>
        /// Set material's subordinate relation
        /// </summary>
        /// <param name="material"></param>
        private void SetPMBInformation(MaterialAdvanceBase material)
        {
            // Looks up the PMB item by FilePath; only items flagged 3D change the material, still
            // pictures getting WIDTH_INFO and everything else SEQUENCE_INFO. A missing or non-3D
            // item leaves the material as it is.
            if (null != material)
            {
                PMBDataItem item = PMBDataManager.Instance().FindItem(material.FilePath);
                if (null != item && item.Is3D)
                {
                    IStillPicture pic = material as IStillPicture;
                    if (null != pic)
                    {
                        material.TreeDFrameStructure = (Qualeno.DataSource.ProjectData.TreeDStructureInfoEnum)(Qualeno.DataSource.ProjectData.TreeDStructureInfoEnum.WIDTH_INFO);
                    }
                    else
                    {
                        material.TreeDFrameStructure = (Qualeno.DataSource.ProjectData.TreeDStructureInfoEnum)(Qualeno.DataSource.ProjectData.TreeDStructureInfoEnum.SEQUENCE_INFO);
                    }
                }
            }
        }

        /// <summary>
        /// Attch thumbnails
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AttachImage(object sender, TaskWorkingEventArgs e)
        {
            // Stores the generated thumbnail, then exchanges the material onto the storyboard item
            // saved by storyBoardArea_MaterialAdded.
            if (this.Dispatcher.CheckAccess())
            {
                AttachImageTaskWorkingEventArgs arg = e as AttachImageTaskWorkingEventArgs;
                arg.Material.ThumbnailImage = arg.ImageSource;
                storyBoardArea.MaterialOnScenceExchange(arg.Material, _templistItem);
                
            }
            else
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new TaskWorkingEventHandler(AttachImage), sender, new object[] { e });
            }
        }

        /// <summary>
        /// get PMBTile from .pbpmb
        /// </summary>
        /// <param name="material"></param>
        private void SetDateTimeFromPMB(Qualeno.DataSource.ProjectData.IMaterial material)
        {
            // Uses Filename, where SetPMBInformation uses FilePath; the date is overwritten only
            // when PMB info exists and its DateTime is non-empty.
            string tempFilePath = material.Filename;
            IHelperFacade facade = HelperFacade.CreateInstance();
            Qualeno.DataSource.PMBData.IPMBInfo pmbInfo = facade.GetInfoFromPMB(tempFilePath);
            if (null != pmbInfo)
            {
                if (!string.IsNullOrEmpty(pmbInfo.DateTime))
                {
                    material.DateTime = pmbInfo.DateTime;
                }
            }
        }

        protected override void OnStateChanged(EventArgs e)
        {
            // State is synced to the owner before the base handler runs.
            PreviewControls.SyncWindowStateMgr.SyncWindowState(this);
            base.OnStateChanged(e);
            //有直接关闭窗口的操作，需要调用Activate()结束dwmwaitfor3dintent()
            if ((WindowState == System.Windows.WindowState.Normal)
                || (WindowState == System.Windows.WindowState.Maximized))
            {
                Activate();
            }
        }

        /// <summary>
        /// Registers with the port state manager, which OnClosed and the modal child windows undo
        /// and redo. It also seeds the preview frame from m_preFrames, which callers can set
        /// through PlayFrame.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            PortStateManager.GetPortStateManager().RegisterWindow(this);
            PortStateManager.GetPortStateManager().PortStatusChanged += this.m_PortStateManager_PortStatusChanged;
            PortStateManager.GetPortStateManager().ShowDisconnectMessage += this.m_PortStateManager_ShowDisconnectMessage;
            this.previewArea.CurrentFrame = this.m_preFrames;
            this.storyBoardArea.SetOutDragOutControl(materialList.ActiveListView);
            this.materialList.SetDefaultItem();
            AccessKeyManager.AddAccessKeyPressedHandler(materialLabel, OnlblMaterialAccessKeyPressed);

            DwmTimingInfo DwmTiming = new DwmTimingInfo();
            // cbSize must hold the marshalled struct size before the DWM call reads the structure.
            DwmTiming.cbSize = Marshal.SizeOf(DwmTiming);
            WindowInteropHelper x = new WindowInteropHelper(this);
            // Creates the HWND if it does not exist yet, so Handle is valid for the DWM call.
            x.EnsureHandle();

            // The returned code is stored but not examined.
            int err = APIs.DwmGetCompositionTimingInfo(x.Handle, ref DwmTiming);
        }
        /// <summary>
        /// Set when the window closes; checked after a material preview or the scene editor so that
        /// port handlers are not re-attached to a closed window.
        /// </summary>
        private bool m_IsClose = false;
        /// <summary>
        /// Play status remembered at device disconnect, used to resume at reconnect.
        /// </summary>
        private PlayStatus m_tempPlayStatus;
        /// <summary>
        /// Event handler distinct from the OnClosed override below; both run when the window
        /// closes.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            m_IsClose = true;
            PortStateManager.GetPortStateManager().UnregisterWindow();
            PortStateManager.GetPortStateManager().PortStatusChanged -= this.m_PortStateManager_PortStatusChanged;
            PortStateManager.GetPortStateManager().ShowDisconnectMessage -= this.m_PortStateManager_ShowDisconnectMessage;

            // Checks IsHasInstance first so that closing does not create a PMB manager just to
            // release it.
            if (PMBDataManager.IsHasInstance)
            {
                PMBDataManager.Instance().ReleaseResource();
            }
        }

        /// <summary>
        /// Disconnect pauses a non-paused preview and remembers its status; reconnect resumes only
        /// if that status was Play, then resets it to None so a repeated connect does not replay. A
        /// Stop status is remembered, the preview is paused, and nothing resumes.
        /// </summary>
        private void m_PortStateManager_PortStatusChanged(object sender, PortStatusChangedEventArgs e)
        {
            // 如果当前线程为创建控件的线程（主线程），则直接调用
            if (Dispatcher.CheckAccess())
            {
                // 外接设备连接状态
                if (e.IsConnect)
                {
                    if (PlayStatus.Play == this.m_tempPlayStatus)
                    {
                        this.m_tempPlayStatus = PlayStatus.None;
                        this.previewArea.PlayPreview();
                    }
                }
                else
                {
                    if (previewArea.PlayStatus != PlayStatus.Pause)
                    {
                        this.m_tempPlayStatus = this.previewArea.PlayStatus;
                        this.previewArea.PausePreview();
                    }
                }
            }
            else
            {
                // 与主线程进行通信，异步调用
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged), sender, new object[] { e });
            }
        }

        /// <summary>
        /// Shows the disconnect info on the UI thread, posting asynchronously when called from
        /// another thread.
        /// </summary>
        private void m_PortStateManager_ShowDisconnectMessage(object sender, RoutedEventArgs e)
        {
            if (Dispatcher.CheckAccess())
            {
                PortStateManager.GetPortStateManager().ShowDisconnectInfo();
            }
            else
            {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage), sender, new object[] { e });
            }
        }

        /// <summary>
        /// Moves keyboard focus to the container of the selected material; when no container has
        /// been generated for it, nothing happens.
        /// </summary>
        private void OnlblMaterialAccessKeyPressed(object sender, AccessKeyPressedEventArgs e)
        {
            MaterialListView listView = this.materialList.MaterialList;
            MaterialAdvanceBase item = listView.SelectedItem as MaterialAdvanceBase;
            if (item != null)
            {
                System.Windows.Controls.ListViewItem newItem = listView.ItemContainerGenerator.ContainerFromItem(item) as System.Windows.Controls.ListViewItem;

                if (newItem != null)
                {
                    newItem.IsSelected = true;
                    newItem.Focus();
                }
            }
        }
        /// <summary>
        /// Storyboard item targeted by the latest material drop, shared by
        /// storyBoardArea_MaterialAdded and AttachImage.
        /// </summary>
        private StoryBoardListViewItem _templistItem;
        /// <summary>
        /// Hides the current source's playing indicator and uninitializes the material list even if
        /// closing is later canceled; only the configure registration depends on e.Cancel.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            var source = PbSourceMgr.GetCurrentSource();
            if (null != source)
            {
                source.IsPlaying = System.Windows.Visibility.Hidden;
            }

            ///清理临时V3缩略图文件
            this.materialList.UnIntialize();
            if (!e.Cancel)
            {
                WindowConfigure.UnRegisteConfigure(this);
            }
        }
        protected override void OnClosed(EventArgs e)
        {
            // Saves the last frame so that PlayFrame reports it after closing.
            m_preFrames = this.previewArea.CurrentFrame;
            // IsRelease chooses a full Release over releasing only the play handle, and is reset
            // once used.
            if (m_IsRelease)
            {
                this.previewArea.Release();
                m_IsRelease = false;
            }
            else
            {
                this.previewArea.ReleasePlayHandle();
            }
            // Stops thumbnail work and clears the play list before the wait hook is unregistered.
            PbSourceMgr.StopAttachImage();
            PbSourceMgr.GetSourceCollection().ClearPlayList();
            WndWaitHook.UnRegisteWindow(DTLINE_WINDOW_KEY);
            base.OnClosed(e);
        }

        /// <summary>
        /// Same field as the private CurrentFrame; written by SavePreviewStatus,
        /// CloseScenceAdjustDialog and the OnClosed override, and read in OnLoaded.
        /// </summary>
        public double PlayFrame
        {
            get { return this.m_preFrames; }
            set { this.m_preFrames = value; }
        }

        /// <summary>
        /// Set to true by a storyboard drop or a scene change, which lets callers tell whether the
        /// timeline changed; OnClickOK itself only closes the window.
        /// </summary>
        public bool IsClickOK
        {
            get { return this.m_IsClickOK; }
            set { this.m_IsClickOK = value; }
        }

        public int MaterialListCount
        {
            get
            {
                return this.materialList.MaterialCollection.Count;
            }
        }

        /// <summary>
        /// Saves and pauses this preview, then detaches port handling while the material preview is
        /// open.
        /// </summary>
        private void OnMaterialPreviewOpening(object sender, RoutedEventArgs e)
        {
            this.SavePreviewStatus();
            PortStateManager.GetPortStateManager().UnregisterWindow();
            PortStateManager.GetPortStateManager().PortStatusChanged -= this.m_PortStateManager_PortStatusChanged;
            PortStateManager.GetPortStateManager().ShowDisconnectMessage -= this.m_PortStateManager_ShowDisconnectMessage;
        }

        /// <summary>
        /// Restores the saved preview; port handling is re-attached only if this window has not
        /// closed meanwhile.
        /// </summary>
        private void OnMaterialPreviewClosed(object sender, RoutedEventArgs e)
        {
            this.RestorePreviewStatus();
            if (!m_IsClose)
            {
                PortStateManager.GetPortStateManager().RegisterWindow(this);
                PortStateManager.GetPortStateManager().PortStatusChanged += this.m_PortStateManager_PortStatusChanged;
                PortStateManager.GetPortStateManager().ShowDisconnectMessage += this.m_PortStateManager_ShowDisconnectMessage;
            }
        }

        /// <summary>
        /// Right-click pauses first, then seeks; double-click seeks then plays; selection change
        /// only seeks.
        /// </summary>
        private void OnStoryBoardItemMouseRClick(object sender, StoryBoradAreaEventArgs e)
        {
            if (e != null && e.Range != null)
            {
                this.previewArea.PausePreview();
                this.previewArea.SetPlayFrame(e.Range);
            }
        }

        private void OnStoryBoardItemDBClick(object sender, StoryBoradAreaEventArgs e)
        {
            if (e != null && e.Range != null)
            {
                this.previewArea.SetPlayFrame(e.Range);
                this.previewArea.PlayPreview();
            }
        }

        private void OnStoryBoardItemSelectChanged(object sender, StoryBoradAreaEventArgs e)
        {
            if (e != null && e.Range != null)
            {
                this.previewArea.SetPlayFrame(e.Range);
            }
        }

        /// <summary>
        /// Pauses and releases the preview, then sends RELEASE_MEDIA and sets IsNewTimeLineRelease;
        /// the dropped handler uses that flag to send the matching RECOVER_MEDIA. Without a
        /// PlayCommand neither command is sent.
        /// </summary>
        private void OnStoryBoardItemPreDrop(object sender, StoryBoradAreaEventArgs e)
        {
            if (PlayStatus.Pause != this.previewArea.PlayStatus)
            {
                this.previewArea.PausePreview();
            }

            this.previewArea.Release();

            if (storyBoardArea.PlayCommand != null)
            {
                storyBoardArea.PlayCommand.Id = Qualeno.DataSource.PreviewData.PreviewCommandID.RELEASE_MEDIA;
                storyBoardArea.PlayCommand.raise_OnCommandChange(null);
                storyBoardArea.IsNewTimeLineRelease = true;
            }
        }

        private void OnStoryBoardItemDropped(object sender, StoryBoradAreaEventArgs e)
        {
            if (e != null && e.Range != null)
            {
                this.previewArea.SetPlayFrame(e.Range);
            }
            // A drop counts as a change: IsClickOK is set and the project is marked changed
            // through the owner's window handle.
            this.IsClickOK = true;
            PbProjectMgr.SetProjectChanged(WindowHandleGetter.GetWindowHandle(this.Owner));

            // Recovers media only if the pre-drop step released it, keeping release and recover
            // paired.
            if (storyBoardArea.IsNewTimeLineRelease)
            {
                storyBoardArea.IsNewTimeLineRelease = false;
                storyBoardArea.PlayCommand.Id = Qualeno.DataSource.PreviewData.PreviewCommandID.RECOVER_MEDIA;
                storyBoardArea.PlayCommand.raise_OnCommandChange(null);
            }
        }

        private void OnStoryBoardItemPlay(object sender, StoryBoradAreaEventArgs e)
        {
            this.previewArea.PlayPreview();
        }

        private void OnStoryBoardItemScenceAdjust(object sender, StoryBoradAreaEventArgs e)
        {
            this.ShowScenceAdjustDialog();
        }

        private void OnStoryBoardScenceAdjustEnable(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e != null)
            {
                // The storyboard's new enabled value is passed straight to the preview's
                // scene-adjust button.
                this.previewArea.EnableScenceAdjustBtn(e.NewValue);
            }
        }

        /// <summary>
        /// Keeps the storyboard selection following the frame being played.
        /// </summary>
        private void OnPreviewPlay(object sender, PlayEventArgs e)
        {
            if (e != null)
            {
                this.storyBoardArea.SetItemSelected(e.CurrentFrameIndex);
            }
        }

        /// <summary>
        /// After a scene change sets m_IsTimeLineRelease, the next start skips selecting an item
        /// and clears the flag; later starts select normally.
        /// </summary>
        private void OnPreviewStart(object sender, PlayEventArgs e)
        {
            if (e != null)
            {
                if (m_IsTimeLineRelease)
                {
                    m_IsTimeLineRelease = false;
                }
                else
                {
                    this.storyBoardArea.SetItemSelected(e.CurrentFrameIndex);
                }
            }
        }

        private void OnPreviewEnd(object sender, PlayEventArgs e)
        {
            // End and error are handled the same way: scrolling is re-enabled and ulong.MaxValue
            // is passed in place of a frame index.
            this.storyBoardArea.ActiveListView.IsScrollAvail = true;
            this.storyBoardArea.SetItemSelected(ulong.MaxValue);
        }

        private void OnPreviewError(object sender, PlayEventArgs e)
        {
            this.storyBoardArea.ActiveListView.IsScrollAvail = true;
            this.storyBoardArea.SetItemSelected(ulong.MaxValue);
        }

        private void OnPreviewScenceAdjust(object sender, EventArgs e)
        {
            // -1 means nothing is selected; the current source is then left unchanged and the
            // dialog returns early if none is set.
            int index = this.storyBoardArea.GetCurrentSelectIndex();
            if (index > -1)
            {
                PbSourceMgr.SetCurrentSource(index);
            }

            this.ShowScenceAdjustDialog();
        }

        /// <summary>
        /// Closes without touching IsClickOK.
        /// </summary>
        private void OnClickOK(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private bool m_IsClickOK;
        /// <summary>
        /// Set by OnScenceAdjustChanged and consumed by OnPreviewStart.
        /// </summary>
        private bool m_IsTimeLineRelease;
        /// <summary>
        /// Backing field for IsRelease, read and reset in the OnClosed override.
        /// </summary>
        private bool m_IsRelease;

        /// <summary>
        /// Toggles between Play and Pause; any other status leaves playback unchanged, but the wait
        /// cursor is cleared in every case.
        /// </summary>
        private void OnAccessKeyPlay(object sender, RoutedEventArgs e)
        {
            switch (this.previewArea.PlayStatus)
            {
                case PlayStatus.Play:
                    this.previewArea.PausePreview();
                    break;
                case PlayStatus.Pause:
                    this.previewArea.PlayPreview();
                    break;
            }

            WndWaitHook.GetWaitHook(DTLINE_WINDOW_KEY).ChangeWaitCursor(false);
        }

        /// <summary>
        /// Status saved by SavePreviewStatus; it starts as Init, which RestorePreviewStatus and
        /// CloseScenceAdjustDialog treat as neither Play nor Pause.
        /// </summary>
        private PlayStatus m_prePlayStatus = PlayStatus.Init;
        private double m_preFrames;

        private PlayStatus PreviewStatus
        {
            get { return this.m_prePlayStatus; }
            set { this.m_prePlayStatus = value; }
        }

        private double CurrentFrame
        {
            get { return this.m_preFrames; }
            set { this.m_preFrames = value; }
        }

        /// <summary>
        /// Play and Pause keep the current frame, Stop resets it to 0, and other statuses keep the
        /// previously saved frame. The preview is paused afterwards in every case, so a modal child
        /// starts with a quiet player.
        /// </summary>
        private void SavePreviewStatus()
        {
            this.PreviewStatus = this.previewArea.PlayStatus;

            switch (this.PreviewStatus)
            {
                case PlayStatus.Play:
                    this.CurrentFrame = this.previewArea.CurrentFrame;
                    break;
                case PlayStatus.Pause:
                    this.CurrentFrame = this.previewArea.CurrentFrame;
                    break;
                case PlayStatus.Stop:
                    this.CurrentFrame = 0;
                    break;
            }

            this.previewArea.PausePreview();
        }

        /// <summary>
        /// Seeks to the saved frame, then resumes Play or re-pauses Pause; for Stop or Init it only
        /// seeks, leaving the player paused by SavePreviewStatus.
        /// </summary>
        private void RestorePreviewStatus()
        {
            this.previewArea.SetPlayFrame(this.CurrentFrame);

            switch (this.PreviewStatus)
            {
                case PlayStatus.Play:
                    this.previewArea.PlayPreview();
                    break;
                case PlayStatus.Pause:
                    this.previewArea.PausePreview();
                    break;
            }
        }

        /// <summary>
        /// Returns early with no current source. Otherwise it shows the wait cursor, blocks
        /// drag-and-drop, suspends thumbnails, creates the editor at the source's active range
        /// start, saves the preview state and detaches port handling. ShowDialog then blocks, and
        /// Closed fires CloseScenceAdjustDialog while m_materialEditor is still set. Afterwards
        /// port handling is re-attached unless this window has closed, and the editor reference is
        /// cleared.
        /// </summary>
        private void ShowScenceAdjustDialog()
        {
            var source = PbSourceMgr.GetCurrentSource();
            if (null == source)
            {
                return;
            }
            WndWaitHook.GetWaitHook(DTLINE_WINDOW_KEY).ChangeWaitCursor(true);
            materialList.CanDragDrop = false;

            // Resumed in CloseScenceAdjustDialog when the editor closes.
            PbSourceMgr.SuspendAttachImage();
            m_materialEditor = PreviewControlManager.CreateMaterialEditor(source.ActiveRange.FrameBegin, source.ActiveRange.TimeBegin, null);
            m_materialEditor.Owner = System.Windows.Application.Current.MainWindow;
            this.SavePreviewStatus();


            // Both handlers are attached before ShowDialog, which does not return until the editor
            // closes.
            m_materialEditor.Closed += this.CloseScenceAdjustDialog;
            m_materialEditor.ScenceChanged += this.OnScenceAdjustChanged;
            PortStateManager.GetPortStateManager().UnregisterWindow();
            PortStateManager.GetPortStateManager().PortStatusChanged -= this.m_PortStateManager_PortStatusChanged;
            PortStateManager.GetPortStateManager().ShowDisconnectMessage -= this.m_PortStateManager_ShowDisconnectMessage;

            m_materialEditor.ShowDialog();

            if (!this.m_IsClose)
            {
                PortStateManager.GetPortStateManager().RegisterWindow(this);
                PortStateManager.GetPortStateManager().PortStatusChanged += this.m_PortStateManager_PortStatusChanged;
                PortStateManager.GetPortStateManager().ShowDisconnectMessage += this.m_PortStateManager_ShowDisconnectMessage;
            }

            materialList.CanDragDrop = true;
            m_materialEditor = null;
        }

        /// <summary>
        /// Releases the preview and marks the project changed; m_IsTimeLineRelease makes the next
        /// preview start skip storyboard selection.
        /// </summary>
        private void OnScenceAdjustChanged(object sender, EventArgs e)
        {
            this.previewArea.Release();
            this.IsClickOK = true;
            PbProjectMgr.SetProjectChanged(WindowHandleGetter.GetWindowHandle(this.Owner));
            this.m_IsTimeLineRelease = true;
        }

        /// <summary>
        /// Reactivates this window and resumes thumbnails. The wait cursor is forced on while the
        /// selection and preview are rebuilt, then cleared.
        /// </summary>
        private void CloseScenceAdjustDialog(object sender, EventArgs e)
        {
            //update thumbnaile in storyboard.
            this.Activate();
            PbSourceMgr.ResumeAttachImage();
            var source = PbSourceMgr.GetCurrentSource();
            if (null == source)
            {
                return;
            }

            WndWaitHook.GetWaitHook(DTLINE_WINDOW_KEY).IsAwaysWait = true;
            WndWaitHook.GetWaitHook(DTLINE_WINDOW_KEY).ChangeWaitCursor(true);
            if (m_materialEditor.IsScenceMoved)
            {
                // Moves the restore frame to the middle of the source's timeline range, e.g.
                // FrameBegin 100 and FrameDuration 51 give 51/2 = 25, so frame 125.
                ulong t = source.TimelineRange.FrameDuration / 2 + source.TimelineRange.FrameBegin;
                this.CurrentFrame = t;
            }

            // Only a preview that was paused before the editor opened gets its storyboard item
            // reselected here; a playing one is reselected by playback events.
            if (PlayStatus.Pause == m_prePlayStatus)
            {
                storyBoardArea.SetItemSelected(PbSourceMgr.GetCurrentSourceIndex());
            }

            this.RestorePreviewStatus();
            WndWaitHook.GetWaitHook(DTLINE_WINDOW_KEY).IsAwaysWait = false;
            WndWaitHook.GetWaitHook(DTLINE_WINDOW_KEY).ChangeWaitCursor(false);
            materialList.CanDragDrop = true;
        }

        #region  IWin32Window 接口
        public System.Windows.Forms.IWin32Window WinForm
        {
            get { return this; }
        }
        #endregion

        #region  IMessageBoxParent 接口
        public System.Windows.Window WPFWindow
        {
            get { return this; }
        }
        #endregion

        #region IWin32Window Members

        /// <summary>
        /// Resolved through WindowHandleGetter on each read.
        /// </summary>
        public IntPtr Handle
        {
            get { return WindowHandleGetter.GetWindowHandle(this); }
        }

        #endregion

        #region ISyncWindowStateChild 成员

        /// <summary>
        /// Reads and writes the owner's state for window-state syncing; it needs Owner to be set.
        /// </summary>
        public WindowState OwnerCurrentState
        {
            get
            {
                return (Owner as Window).WindowState;
            }
            set
            {
                (Owner as Window).WindowState = value;
            }
        }

        /// <summary>
        /// Value kept for the sync manager; this class only stores it.
        /// </summary>
        public WindowState OwnerLastState
        {
            get
            {
                return this.m_OwnerLastState;
            }
            set
            {
                this.m_OwnerLastState = value;
            }
        }

        public WindowState ChildState
        {
            get
            {
                return this.WindowState;
            }
        }

        public void ActiveParentWindow()
        {
            (Owner as Window).Activate();
        }

        public void ActiveChild()
        {
            this.Activate();
        }

        #endregion

        /// <summary>
        /// Static, so one command object is shared by every instance of the dialog.
        /// </summary>
        public static RoutedCommand m_AccessKeyPlay = new RoutedCommand();

        /// <summary>
        /// Callers set this before the window closes to request a full preview release; the
        /// OnClosed override resets it.
        /// </summary>
        public bool IsRelease
        {
            get { return m_IsRelease; }
            set { m_IsRelease = value; }
        }

    }   
}
