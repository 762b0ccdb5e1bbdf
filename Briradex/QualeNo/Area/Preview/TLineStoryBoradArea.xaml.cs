/*
 * Lists PbSourceMgr's scenes, built once when the control loads, and turns mouse, menu and drag
 * actions on them into events whose arguments carry the scene's timeline range, read at the moment
 * of raising. SetItemSelected lets the caller choose scenes without raising ItemSelectChanged. A
 * press records one drag start point and item, shared by the storyboard and the outside list. A
 * move past the system drag distance starts the drag. OnDragOver and OnDrop then decide by the
 * data's type whether a clip is moved through a source command or files are handed out through
 * MaterialAdded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PbControls;
using PbCore;
using Qualeno.DataSource.PreviewData;
using Qualeno.DataSource.ProjectData;

namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// The storyboard of the TLINE dialog: the scenes of the timeline (PbSourceMgr's clips and titles) in order.
    /// A scene chosen, double-clicked or right-clicked tells the dialog where to play; a clip dragged onto another
    /// clip moves there; a material file, or a material dragged out of the outside list, dropped on a clip becomes
    /// the clip's material.
    /// </summary>
    public partial class TLineStoryBoradArea : UserControl
    {
        #region Fields
        /// <summary>
        /// MoveScene looks up the window's wait hook by this key, to show the wait cursor while a
        /// clip moves.
        /// </summary>
        private string m_WinKey;
        private PreviewCommand m_PlayCommand;
        private bool m_IsNewTimeLineRelease;
        private bool m_IsScenceAdjustEnable = true;

        // true while the program chooses a scene (playing): no ItemSelectChanged then
        private bool m_IsSelecting;

        /// <summary>
        /// Position of the last left press, relative to whichever list it was pressed on (the
        /// storyboard or the outside list); a press on either list resets it, and IsDragStarted
        /// measures the move from it.
        /// </summary>
        private Point m_DragStart;
        /// <summary>
        /// Scene under the last press on the storyboard, null when the press hit no scene; it is
        /// cleared when its drag starts, so one press starts at most one drag.
        /// </summary>
        private StoryBoardListViewItem m_DragItem;
        /// <summary>
        /// Set by SetOutDragOutControl and read by the outside list's mouse handlers.
        /// </summary>
        private ListView m_OutDragOutControl;
        #endregion

        #region Events
        /// <summary>
        /// Raised on a right press over a scene, after that scene has been chosen.
        /// </summary>
        public event StoryBoardAreaEventHandler ItemMouseRClick;
        /// <summary>
        /// Raised on a double click over a scene.
        /// </summary>
        public event StoryBoardAreaEventHandler ItemDBClick;
        /// <summary>
        /// Raised only when the list's own input handling changes the choice, not when the choice
        /// goes through Select (SetItemSelected, a right press, MoveScene).
        /// </summary>
        public event StoryBoardAreaEventHandler ItemSelectChanged;

        /// <summary>
        /// A clip is about to change (moved, or given another material)
        /// </summary>
        public event StoryBoardAreaEventHandler ItemPreDrop;

        /// <summary>
        /// A clip has changed; the range is where it stands now
        /// </summary>
        public event StoryBoardAreaEventHandler ItemDroped;

        /// <summary>
        /// Raised by the context menu's play item for the chosen scene.
        /// </summary>
        public event StoryBoardAreaEventHandler ItemPlay;
        /// <summary>
        /// Raised by the context menu's adjust item, which is enabled only while
        /// m_IsScenceAdjustEnable is true.
        /// </summary>
        public event StoryBoardAreaEventHandler ItemScenceAdjust;

        /// <summary>
        /// Whether the chosen scene can be adjusted (a clip of a movie) changed
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> ScenceAdjustEnable;

        /// <summary>
        /// A material file was dropped on a clip
        /// </summary>
        public event EventHandler<AddMaterialEventArgs> MaterialAdded;
        #endregion

        #region Constructor
        public TLineStoryBoradArea()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Key of the wait hook of the window holding the storyboard
        /// </summary>
        public string WinKey
        {
            get { return m_WinKey; }
            set { m_WinKey = value; }
        }

        /// <summary>
        /// Command of the timeline's preview, whose media are let go while clips change (null: none given)
        /// </summary>
        public PreviewCommand PlayCommand
        {
            get { return m_PlayCommand; }
            set { m_PlayCommand = value; }
        }

        /// <summary>
        /// True while the timeline's media are let go
        /// </summary>
        public bool IsNewTimeLineRelease
        {
            get { return m_IsNewTimeLineRelease; }
            set { m_IsNewTimeLineRelease = value; }
        }

        public ActiveListView ActiveListView
        {
            get { return storyBoardList; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The list whose materials can be dragged out onto the clips
        /// </summary>
        public void SetOutDragOutControl(ListView control)
        {
            m_OutDragOutControl = control;
            // The handlers read m_OutDragOutControl, so they act on the latest control given here.
            control.PreviewMouseLeftButtonDown += OnOutPreviewMouseLeftButtonDown;
            control.PreviewMouseMove += OnOutPreviewMouseMove;
        }

        /// <summary>
        /// Marks the clip at the frame as playing and chooses it; a frame of no clip (ulong.MaxValue) chooses none
        /// </summary>
        public void SetItemSelected(double frameIndex)
        {
            // Every scene is visited so that each one's playing mark is updated, not only the one
            // that is found.
            StoryBoardListViewItem playing = null;
            foreach (StoryBoardListViewItem item in storyBoardList.Items)
            {
                IRange range = item.Source.TimelineRange;
                // The range is half-open: a clip with FrameBegin 100 and FrameDuration 50 plays
                // from frame 100 up to but not including 150. Titles are never marked, and if
                // ranges overlapped, the last matching clip in list order would win.
                bool isPlaying = item.IsClip && range.FrameBegin <= frameIndex && frameIndex < range.FrameBegin + range.FrameDuration;
                Visibility playingMark = isPlaying ? Visibility.Visible : Visibility.Hidden;
                // The mark is written only when it differs from the current value.
                if (playingMark != item.Source.IsPlaying)
                {
                    item.Source.IsPlaying = playingMark;
                }
                if (isPlaying)
                {
                    playing = item;
                }
            }
            // With no playing clip, playing stays null and the selection is cleared.
            Select(playing);
        }

        /// <summary>
        /// Chooses the scene at the index of PbSourceMgr's collection
        /// </summary>
        public void SetItemSelected(int itemIndex)
        {
            StoryBoardListViewItem item = null;
            // An index outside the list leaves item null, which clears the selection.
            if (0 <= itemIndex && itemIndex < storyBoardList.Items.Count)
            {
                item = (StoryBoardListViewItem)storyBoardList.Items[itemIndex];
            }
            Select(item);
        }

        /// <summary>
        /// Index of the chosen scene in PbSourceMgr's collection, -1 for none
        /// </summary>
        public int GetCurrentSelectIndex()
        {
            return storyBoardList.SelectedIndex;
        }

        /// <summary>
        /// The clip shows the material from its start
        /// </summary>
        public void MaterialOnScenceExchange(IMaterialAdvanceBase material, StoryBoardListViewItem item)
        {
            if (null == material || null == item || !item.IsClip)
            {
                return;
            }
            // Both events read the range from the same item, so listeners get the clip's range
            // before and after the replacement.
            Raise(ItemPreDrop, item);
            PbSourceMgr.ReplaceSource(material.Material, item.Source, 0);
            Raise(ItemDroped, item);
        }
        #endregion

        #region Inner functions
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is shown again; items already present are
            // kept rather than added a second time.
            if (0 < storyBoardList.Items.Count)
            {
                return;
            }
            DataTemplate template = (DataTemplate)FindResource("sceneTemplate");
            SourceAdvanceCollection sources = PbSourceMgr.GetSourceCollection();
            foreach (SourceAdvance source in sources)
            {
                StoryBoardListViewItem item = new StoryBoardListViewItem(source);
                item.ContentTemplate = template;
                storyBoardList.Items.Add(item);
            }
            // AttachImage is given the whole collection, from 0 for sources.Count items.
            PbSourceMgr.AttachImage(0, sources.Count, storyBoardList);
            // The adjust flag starts true; with nothing chosen yet it turns false here and is
            // reported once.
            RaiseScenceAdjustEnable(null);
        }

        private void Select(StoryBoardListViewItem item)
        {
            // Choosing the scene that is already chosen does nothing, so there is no
            // SelectionChanged and no scroll.
            if (item == storyBoardList.SelectedItem)
            {
                return;
            }
            m_IsSelecting = true;
            storyBoardList.SelectedItem = item;
            m_IsSelecting = false;
            if (null != item)
            {
                // Scrolls so that the chosen scene, for example the one now playing, is visible.
                storyBoardList.ScrollIntoView(item);
            }
        }

        private StoryBoardListViewItem ItemAt(object element)
        {
            // Walks up from the element hit by the mouse to the list item holding it; an element
            // outside every item, or one that is not a DependencyObject, gives null.
            return ItemsControl.ContainerFromElement(storyBoardList, element as DependencyObject) as StoryBoardListViewItem;
        }

        private void Raise(StoryBoardAreaEventHandler handler, StoryBoardListViewItem item)
        {
            if (null != handler)
            {
                handler(this, new StoryBoradAreaEventArgs(item.Source.TimelineRange));
            }
        }

        private void RaiseScenceAdjustEnable(StoryBoardListViewItem item)
        {
            // Only a clip whose material is VIDEO can be adjusted; null or a title gives false.
            bool isEnable = null != item && item.IsClip && MaterialType.VIDEO == item.Source.Material.Type;
            bool oldValue = m_IsScenceAdjustEnable;
            m_IsScenceAdjustEnable = isEnable;
            // The event is raised only when the value flips, carrying the old and the new value.
            if (null != ScenceAdjustEnable && oldValue != isEnable)
            {
                ScenceAdjustEnable(this, new RoutedPropertyChangedEventArgs<bool>(oldValue, isEnable));
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            StoryBoardListViewItem item = storyBoardList.SelectedItem as StoryBoardListViewItem;
            // This runs before the null check, so clearing the selection also disables adjusting.
            RaiseScenceAdjustEnable(item);
            if (null == item)
            {
                return;
            }
            // PbSourceMgr's current source follows every choice, including those made through
            // Select; only ItemSelectChanged below is held back for them.
            PbSourceMgr.SetCurrentSource(item.Source.Index);
            if (!m_IsSelecting)
            {
                Raise(ItemSelectChanged, item);
            }
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            StoryBoardListViewItem item = ItemAt(e.OriginalSource);
            if (null != item)
            {
                Raise(ItemDBClick, item);
            }
        }

        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            StoryBoardListViewItem item = ItemAt(e.OriginalSource);
            if (null != item)
            {
                // The scene is chosen first, through Select, so the context menu opened next works
                // on it and ItemSelectChanged is not raised.
                Select(item);
                Raise(ItemMouseRClick, item);
            }
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (null == storyBoardList.SelectedItem)
            {
                // Marking the event handled keeps the menu closed when no scene is chosen, so
                // OnPlayClick and OnScenceAdjustClick always find a chosen item.
                e.Handled = true;
                return;
            }
            menuScenceAdjust.IsEnabled = m_IsScenceAdjustEnable;
        }

        private void OnPlayClick(object sender, RoutedEventArgs e)
        {
            Raise(ItemPlay, (StoryBoardListViewItem)storyBoardList.SelectedItem);
        }

        private void OnScenceAdjustClick(object sender, RoutedEventArgs e)
        {
            Raise(ItemScenceAdjust, (StoryBoardListViewItem)storyBoardList.SelectedItem);
        }
        #endregion

        #region Drag and drop
        private bool IsDragStarted(MouseEventArgs e, IInputElement relativeTo)
        {
            // The press and the move are both measured relative to the same list.
            Vector move = e.GetPosition(relativeTo) - m_DragStart;
            // A drag starts only with the left button held and a move strictly greater than the
            // system's minimum drag distance on at least one axis.
            return MouseButtonState.Pressed == e.LeftButton
                && (Math.Abs(move.X) > SystemParameters.MinimumHorizontalDragDistance
                    || Math.Abs(move.Y) > SystemParameters.MinimumVerticalDragDistance);
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Recorded on every press, including one on empty space, where m_DragItem becomes
            // null.
            m_DragStart = e.GetPosition(storyBoardList);
            m_DragItem = ItemAt(e.OriginalSource);
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (null != m_DragItem && m_DragItem.IsClip && IsDragStarted(e, storyBoardList))
            {
                StoryBoardListViewItem item = m_DragItem;
                // Cleared before DoDragDrop, which returns only when the drag ends, so the same
                // press cannot start another drag.
                m_DragItem = null;
                // The item is stored under its own type so that OnDragOver and OnDrop can tell a
                // moved scene from dropped files.
                DragDrop.DoDragDrop(storyBoardList, new DataObject(typeof(StoryBoardListViewItem), item), DragDropEffects.Move);
            }
        }

        private void OnOutPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_DragStart = e.GetPosition(m_OutDragOutControl);
        }

        private void OnOutPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // The dragged material is the outside list's chosen item, not necessarily the one
            // under the mouse; with nothing chosen, no drag starts.
            MaterialAdvanceBase material = m_OutDragOutControl.SelectedItem as MaterialAdvanceBase;
            if (null != material && IsDragStarted(e, m_OutDragOutControl))
            {
                DragDrop.DoDragDrop(m_OutDragOutControl, new DataObject(typeof(MaterialAdvanceBase), material), DragDropEffects.Copy);
            }
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            StoryBoardListViewItem target = ItemAt(e.OriginalSource);
            StoryBoardListViewItem dragged = e.Data.GetData(typeof(StoryBoardListViewItem)) as StoryBoardListViewItem;
            // None by default: titles, empty space, a clip dragged onto itself and data that is
            // not a material refuse the drop.
            e.Effects = DragDropEffects.None;
            if (null != target && target.IsClip)
            {
                if (null != dragged)
                {
                    e.Effects = (dragged != target) ? DragDropEffects.Move : DragDropEffects.None;
                }
                else if (new DragDropFileCollectorBuilder(e.Data).Build().CheckDragDataIsMaterial())
                {
                    e.Effects = DragDropEffects.Copy;
                }
            }
            // Marked handled so that the effect set here is the one shown during the drag.
            e.Handled = true;
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            StoryBoardListViewItem target = ItemAt(e.OriginalSource);
            // Drops on titles or on empty space do nothing.
            if (null == target || !target.IsClip)
            {
                return;
            }

            StoryBoardListViewItem dragged = e.Data.GetData(typeof(StoryBoardListViewItem)) as StoryBoardListViewItem;
            if (null != dragged)
            {
                // A scene dragged from this list is moved and is never treated as files.
                MoveScene(dragged, target);
                return;
            }

            IDragDropFileCollector collector = new DragDropFileCollectorBuilder(e.Data).Build();
            MaterialArrayList files = collector.CollectFirstMaterialFile();
            // When the collector finds no material file but does hold a first drag item, that
            // item's file path alone is handed on.
            if (null == files && null != collector.FirstDragData)
            {
                files = new MaterialArrayList();
                files.Add(collector.FirstDragData.FilePath);
            }
            if (null != files && null != MaterialAdded)
            {
                // The clip is not changed here; MaterialAdded's listeners receive the files and
                // the target clip.
                MaterialAdded(this, new AddMaterialEventArgs(files, target));
            }
        }

        /// <summary>
        /// The dragged clip moves to the target's place; the clips between move one place towards where it was
        /// </summary>
        private void MoveScene(StoryBoardListViewItem dragged, StoryBoardListViewItem target)
        {
            if (dragged == target)
            {
                return;
            }
            // Both events carry the target's range: ItemPreDrop's is read before the move, and
            // ItemDroped's is read again from the target after it.
            Raise(ItemPreDrop, target);
            IWndWaitHook waitHook = WndWaitHook.GetWaitHook(m_WinKey);
            waitHook.ChangeWaitCursor(true);
            // The command built from the two indexes performs the move in PbSourceMgr while the
            // wait cursor shows.
            SourceCommandFactory.Create(dragged.Source.Index, target.Source.Index).ForwardExcute();
            waitHook.ChangeWaitCursor(false);
            // The target's index is read after the move, and the choice goes through Select, so
            // ItemSelectChanged is not raised.
            SetItemSelected(target.Source.Index);
            Raise(ItemDroped, target);
        }
        #endregion
    }
}
