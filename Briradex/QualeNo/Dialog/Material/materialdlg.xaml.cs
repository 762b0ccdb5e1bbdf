/*
 * Main material window that hosts the material and project areas and ties them to window
 * configuration, port-state monitoring, drag-and-drop of folders and application state. The
 * constructor registers the window and subscribes to project events. Loaded adds an
 * Escape-to-close binding and registers with PortStateManager. That registration is dropped while
 * a material preview is open and restored afterwards unless the window has closed by then. On
 * close the window detaches its handlers, may move the application to asClose, and releases its
 * content. Drag-over inspects the dragged data, and drop queues the collected materials to be
 * added at idle priority.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;
using Briradex.QualeNo.State;
using Briradex.QualeNo.Area;
using PbCore;
using System.Windows.Interop;
using System.Windows.Threading;
using PbApplication;

namespace Briradex.QualeNo.Dialog.Material
{
	/// <summary>
	/// MaterialDlg.xaml 的交互逻辑
	/// </summary>
	public partial class MaterialDlg : IMessageBoxParent, System.Windows.Forms.IWin32Window
	{
		public MaterialDlg()
		{
			// The WindowConfigure registration is undone in OnClosing, and only when the close
			// actually goes ahead.
			WindowConfigure.RegisteConfigure(this, new MainWindowConfigureObject());
			PositonItemContainer.Register(this, ItemLifetime.Window);

            this.InitializeComponent();

			materialArea.IsInTimeLineDialog = false;
			projectArea.OnNewProject += this.OnNewProject;
			projectArea.OnOpenProject += this.OnOpenProject;

			WinTitleWithProjectName.SetIsWithProjectName(this, true);

			this.Loaded += new RoutedEventHandler(MaterialDlg_Loaded);
			// While true, OnClosing consults ExecutePelvovanUpdate; the StartDownload error path
			// clears it so one close skips that check, and OnClosing then sets it back.
			m_IsExecuteClosing = true;
		}

		/// <summary>
		/// Routed command bound to Escape on the root element; executing it closes the window.
		/// </summary>
		System.Windows.Input.RoutedCommand m_Close = new System.Windows.Input.RoutedCommand();

		#region IMessageBoxParent 成员

		/// <summary>
		/// The dialog serves as both the WinForms owner and the WPF window for message boxes;
		/// Handle resolves to the HWND through Hwnd.
		/// </summary>
		public System.Windows.Forms.IWin32Window WinForm
		{
			get { return this; }
		}

		public System.Windows.Window WPFWindow
		{
			get
			{
				return this;
			}
		}

		public IntPtr Handle
		{
			get
			{
				return this.Hwnd;
			}
		}

		#endregion

		public IntPtr Hwnd
		{
			get
			{
				return WindowHandleGetter.GetWindowHandle(this);
			}
		}

		public Briradex.QualeNo.Area.Material.MaterialArea MaterialAreaPart
		{
			get
			{
				return this.materialArea;
			}
		}
		/// <summary>
		/// OnClosed sets materialArea to null, so after closing this call does nothing.
		/// </summary>
		public void SetMaterialDragFlag(bool canDrag)
		{
			if (this.materialArea != null)
			{
				this.materialArea.CanDragDrop = canDrag;
			}
		}

		void MaterialDlg_Loaded(object sender, RoutedEventArgs e)
		{
			//得到MaterialDlg的窗体句柄
			HwndSource hwndSource = PresentationSource.FromVisual(this as Visual) as HwndSource;
			// The Escape binding goes on the HwndSource root visual; if no source or root element
			// exists, no shortcut is added.
			if(null != hwndSource && hwndSource.RootVisual is UIElement)
			{
				m_rootElement = hwndSource.RootVisual as UIElement;
				this.OnIsShortKeyabledChanged();
			}

			// Paired with the unregister in OnClosed and with the temporary unregister and
			// re-register around material previews.
			PortStateManager.GetPortStateManager().RegisterWindow(this);
			PortStateManager.GetPortStateManager().PortStatusChanged += this.m_PortStateManager_PortStatusChanged;
			PortStateManager.GetPortStateManager().ShowDisconnectMessage += m_PortStateManager_ShowDisconnectMessage;

			this.materialArea.PreviewOpening += this.OnMaterialPreviewOpening;
			this.materialArea.PreviewClosed += this.OnMaterialPreviewClosed;
		}

		private void OnIsShortKeyabledChanged()
		{
			m_rootElement.CommandBindings.Add(new CommandBinding(m_Close, this.OnCloseWithShortKey));
			m_rootElement.InputBindings.Add(new InputBinding(m_Close, new KeyGesture(Key.Escape)));
		}
		private void OnCloseWithShortKey(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
		private const short OPER_SUCCEED = 0;
		private DragDropFileCollectorBuilder collectorBuilder;
		private IDragDropFileCollector fileCollector;
		private bool m_IsExecuteClosing;
		private bool m_IsClose;
		private UIElement m_rootElement;

		/// <summary>
		/// base.OnClosing runs before e.Cancel is checked, so Closing subscribers can still cancel;
		/// configuration is unregistered only when the close proceeds.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (m_IsExecuteClosing)
			{
				if (this.ExecutePelvovanUpdate())
				{
					e.Cancel = true;
				}
			}
			else
			{
				m_IsExecuteClosing = true;
			}
			base.OnClosing(e);

			if (!e.Cancel)
			{
				WindowConfigure.UnRegisteConfigure(this);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			this.projectArea.OnNewProject -= this.OnNewProject;
			this.projectArea.OnOpenProject -= this.OnOpenProject;
			this.materialArea.UnIntialize();

			// Set before unregistering, so a preview that closes after this window does not
			// register it again in OnMaterialPreviewClosed.
			m_IsClose = true;
			PortStateManager.GetPortStateManager().UnregisterWindow();
			PortStateManager.GetPortStateManager().PortStatusChanged -= this.m_PortStateManager_PortStatusChanged;
			PortStateManager.GetPortStateManager().ShowDisconnectMessage -= m_PortStateManager_ShowDisconnectMessage;

			this.materialArea.PreviewOpening -= this.OnMaterialPreviewOpening;
			this.materialArea.PreviewClosed -= this.OnMaterialPreviewClosed;

			// Closing during template selection, preview, BGM selection or timeline editing leaves
			// the state alone; from any other state the application moves to asClose.
			if (StateManager.CurrentState != AppState.asSelectTemplate
				&& StateManager.CurrentState != AppState.asPreview && StateManager.CurrentState != AppState.asSelectBGM
				&& StateManager.CurrentState != AppState.asMakeTimeline)
			{
				StateManager.SetState(AppState.asClose);
			}

			this.Content = null;
			this.containerGrid.Children.Clear();
			this.materialArea = null;
			this.projectArea = null;
		}

		private void m_PortStateManager_PortStatusChanged(object sender, PortStatusChangedEventArgs e)
		{
		}

		/// <summary>
		/// Port events can arrive on another thread; the handler re-posts itself asynchronously to
		/// the UI dispatcher at Send priority and shows the message there.
		/// </summary>
		private void m_PortStateManager_ShowDisconnectMessage(object sender, RoutedEventArgs e)
		{
			if (this.Dispatcher.CheckAccess())
			{
				PortStateManager.GetPortStateManager().ShowDisconnectInfo();
			}
			else
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage), sender, e);
			}
		}

		/// <summary>
		/// While a preview is open this window stops receiving port notifications;
		/// OnMaterialPreviewClosed restores them.
		/// </summary>
		private void OnMaterialPreviewOpening(object sender, RoutedEventArgs e)
		{
			PortStateManager.GetPortStateManager().UnregisterWindow();
			PortStateManager.GetPortStateManager().PortStatusChanged -= this.m_PortStateManager_PortStatusChanged;
			PortStateManager.GetPortStateManager().ShowDisconnectMessage -= m_PortStateManager_ShowDisconnectMessage;
		}

		private void OnMaterialPreviewClosed(object sender, RoutedEventArgs e)
		{
			if (!m_IsClose)
			{
				PortStateManager.GetPortStateManager().RegisterWindow(this);
				PortStateManager.GetPortStateManager().PortStatusChanged += this.m_PortStateManager_PortStatusChanged;
				PortStateManager.GetPortStateManager().ShowDisconnectMessage += m_PortStateManager_ShowDisconnectMessage;
			}
		}

		protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			// Reads the live keyboard state instead of e.Key, so Ctrl+A with either Ctrl key
			// selects all materials.
			KeyStates isDown_A = Keyboard.GetKeyStates(System.Windows.Input.Key.A) & KeyStates.Down;
			KeyStates isDown_LCtl = Keyboard.GetKeyStates(System.Windows.Input.Key.LeftCtrl) & KeyStates.Down;
			KeyStates isDown_RCtl = Keyboard.GetKeyStates(System.Windows.Input.Key.RightCtrl) & KeyStates.Down;

			if (KeyStates.Down == isDown_A)
			{
				if (KeyStates.Down == isDown_LCtl || KeyStates.Down == isDown_RCtl)
				{
					this.materialArea.MaterialList.SelectAll();
				}
			}
		}

		private void OnNewProject(object sender, EventArgs e)
		{
			// With no materials, drag-drop is turned off while the message shows and turned back
			// on only if the area still exists afterwards; otherwise the application moves to
			// template selection.
			if (this.materialArea.MaterialCollection.Count <= 0)
			{
				this.materialArea.CanDragDrop = false;
				PbMessageBox.ShowNoMaterialToCreatMovie(this);
				if (this.materialArea != null)
				{
					this.materialArea.CanDragDrop = true;
				}
			}
			else
			{
				StateManager.SetState(AppState.asSelectTemplate);
			}
			WinTitleWithProjectName.SetIsWithProjectName(this, true);
		}

		private void OnOpenProject(object sender, EventArgs e)
		{
			WinTitleWithProjectName.SetIsWithProjectName(this, true);
			this.materialArea.CanDragDrop = false;
		}

		private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Scroll bars appear only below 501 pixels of height or 750 of width. The material
			// area's maximum size follows the grid, with width reduced by column 0: a 900-wide
			// grid with a 200-wide first column gives a MaxWidth of 700.
			if (e.HeightChanged)
			{
				if (e.NewSize.Height < 501)
				{
					this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
				}
				else
				{
					this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
				}
				this.materialArea.MaxHeight = this.containerGrid.ActualHeight;
			}
			if (e.WidthChanged)
			{
				if (e.NewSize.Width < 750)
				{
					this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
				}
				else
				{
					this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
				}
				this.materialArea.MaxWidth = Convert.ToDouble(this.containerGrid.ActualWidth) - this.containerGrid.ColumnDefinitions[0].Width.Value;

			}
		}

		private bool ExecutePelvovanUpdate()
		{
			bool IsBlockClosing = false;

			switch (PbApplication.AppManager.CurrentApp.DownLoadState)
			{
				case DownloadType.install:
					break;
				case DownloadType.upgrade:
					break;
				case DownloadType.exit:
					break;
				default:
					break;
			}
			
			return IsBlockClosing;
		}

		/// <summary>
		/// Marshals synchronously to the UI thread. StartDownload closes without the update check,
		/// and CancelDownload closes only when ErrorCode equals OPER_SUCCEED (0).
		/// </summary>
		private void PbPelvovanUpdateManager_OccurErrored(object sender, PbCore.ErrorEventArgs e)
		{
			if (this.Dispatcher.CheckAccess())
			{
				switch (e.Command)
				{
					case PelvovanUpdateCommand.StartDownload:
						m_IsExecuteClosing = false;
						this.Close();
						break;
					case PelvovanUpdateCommand.CancelDownload:
						if (OPER_SUCCEED == e.ErrorCode)
						{
							this.Close();
						}
						break;
					default:
						break;
				}
			}
			else
			{
				this.Dispatcher.Invoke(DispatcherPriority.Send, new EventHandler<ErrorEventArgs>(this.PbPelvovanUpdateManager_OccurErrored), sender, e);
			}
		}

		/// <summary>
		/// Marshals synchronously to the UI thread, then closes the window.
		/// </summary>
		private void PbPelvovanUpdateManager_Canceled(object sender, DownloadCancelEventArgs e)
		{
			if (this.Dispatcher.CheckAccess())
			{
                    this.Close();
			}
			else
			{
				this.Dispatcher.Invoke(DispatcherPriority.Send, new EventHandler<DownloadCancelEventArgs>(this.PbPelvovanUpdateManager_Canceled), sender, e);
			}
		}

		private void OnPreviewDragOver(object sender, System.Windows.DragEventArgs e)
		{
			if (!this.materialArea.CanDragDrop)
			{
				return;
			}
			// The collector built here is kept in fileCollector and read by the drop handler. Only
			// folder drags get the Copy effect, and all others get None.
			collectorBuilder = new DragDropFileCollectorBuilder(e.Data);
			fileCollector = collectorBuilder.Build();
			fileCollector.CheckDropFileType();
			if (DragDropFileType.Folder == fileCollector.DragDropFileType)
			{
				e.Effects = System.Windows.DragDropEffects.Copy;
			}
			else
			{
				e.Effects = System.Windows.DragDropEffects.None;
			}
			e.Handled = true;
		}

		private void OnPreivewDrop(object sender, System.Windows.DragEventArgs e)
		{
			if (!this.materialArea.CanDragDrop)
			{
				return;
			}
			// Depends on the collector built during drag-over, and acts only on a file drop of a
			// folder.
			if (fileCollector.IsFileDrop && DragDropFileType.Folder == fileCollector.DragDropFileType)
			{
				// A null or empty result both show the empty-folder message, owned by the main
				// window, and nothing is added.
				MaterialArrayList doAddMaterialDataList = fileCollector.CollectMaterialFiles();
				if (null == doAddMaterialDataList)
				{
					PbMessageBox.ShowDragEmptyFolder(System.Windows.Application.Current.MainWindow as IMessageBoxParent);
					return;
				}
				else if (doAddMaterialDataList != null && doAddMaterialDataList.Count == 0)
				{
					PbMessageBox.ShowDragEmptyFolder(System.Windows.Application.Current.MainWindow as IMessageBoxParent);
					return;
				}
				// Adding is deferred to SystemIdle so the drop returns first; the callback brings
				// the main window forward, shows the add progress, and then clears fileCollector.
				this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new System.Threading.ThreadStart(
					delegate
					{
						if (doAddMaterialDataList != null)
						{
							ForegroundSetter.ActiveForeWindow(System.Windows.Application.Current.MainWindow);
							this.materialArea.ShowAddMaterialProgress(doAddMaterialDataList);
						}
						fileCollector = null;
					}));
			}
		}

	}
}
