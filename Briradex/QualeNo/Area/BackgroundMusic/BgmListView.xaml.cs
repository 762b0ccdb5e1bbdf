/*
 * Wraps a ListView of BgmListItem rows in a user control and turns mouse and keyboard input on it
 * into callbacks for the host. The constructor copies two item templates and two container styles
 * from the control's resources into static fields, which the static getters expose and Dispose
 * clears for every instance. A row click goes through GetItemClicked, which finds the row under
 * the pointer, selects and focuses it, and hands it to the ItemClicked callback. Double clicks
 * arrive through two handlers that both raise BgmListDoubleClick. Grid_Loaded finds the named
 * select button so that KeyDown can send Tab focus to it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Briradex.QualeNo.Area.BackgroundMusic
{
    public partial class BgmListView : UserControl
    {
        #region

        /// <summary>
        /// Ĭѡʱʹõ
        /// </summary>
        private static DataTemplate defaultMusicDataTemplate;

        /// <summary>
        /// ѡʱʹõ
        /// </summary>
        private static DataTemplate selectedMusicDataTemplate;

        /// <summary>
        /// ĬѡʱʹõListViewItemʽ
        /// </summary>
        private static Style defaultBgmStyle;

        /// <summary>
        /// ѡʱʹõListViewItemʽ
        /// </summary>
        private static Style selectedBgmStyle;

        /// <summary>
        /// ѡť
        /// </summary>
        private Button m_MusicSelectedButton;

        /// <summary>
        /// ֲѡʱĵĻص
        /// </summary>
        private EventHandler<ItemClickedEventArgs> itemClicked;

        /// <summary>
        /// ť¼Ļص
        /// </summary>
        private EventHandler<RoutedEventArgs> musicSelectedClicked;

        /// <summary>
        /// ListViewDoubleClick
        /// </summary>
        private EventHandler listViewDoubleClick;

        #endregion

        #region

        /// <summary>
        /// ʼ BgmListView
        /// </summary>
        public BgmListView()
        {
            InitializeComponent();
            // The keys must match resources declared in this control's XAML; a missing key or a
            // resource of another type gives null through the as cast, not an exception. The
            // fields are static, so each new instance overwrites what every instance and the
            // static getters see.
            defaultMusicDataTemplate = Resources["musicDefualtTemplate"] as DataTemplate;
            selectedMusicDataTemplate = Resources["musicSelectedTemplate"] as DataTemplate;
            defaultBgmStyle = Resources["BgmListViewStyle"] as Style;
            selectedBgmStyle = Resources["BgmListViewSelectedStyle"] as Style;
        }

        /// <summary>
        /// Ĭѡʱʹõ
        /// </summary>
        public static DataTemplate DefaultMusicDataTemplate
        {
            get
            {
                // Returns the value loaded by the most recently constructed instance, or null
                // before any construction and after Dispose.
                return defaultMusicDataTemplate;
            }
        }

        /// <summary>
        /// ѡʱʹõ
        /// </summary>
        public static DataTemplate SelectedMusicDataTemplate
        {
            get
            {
                return selectedMusicDataTemplate;
            }
        }

        /// <summary>
        /// ĬѡʱʹõListViewItemʽ
        /// </summary>
        public static Style DefaultBgmStyle
        {
            get
            {
                return defaultBgmStyle;
            }
        }

        /// <summary>
        /// ѡʱʹõListViewItemʽ
        /// </summary>
        public static Style SelectedBgmStyle
        {
            get
            {
                return selectedBgmStyle;
            }
        }

        /// <summary>
        /// ֲĵĻص
        /// </summary>
        public EventHandler<ItemClickedEventArgs> ItemClicked
        {
            // This is plain delegate storage, not an event: assigning replaces any earlier
            // handler, and assigning null turns off the forwarding in OnItemClicked.
            get { return itemClicked; }
            set { itemClicked = value; }
        }

        /// <summary>
        /// ť¼Ļص
        /// </summary>
        public EventHandler<RoutedEventArgs> MusicSelectedClicked
        {
            get { return musicSelectedClicked; }
            set { musicSelectedClicked = value; }
        }

        /// <summary>
        /// ListViewbindball
        /// </summary>
        public System.Collections.IEnumerable ItemsSource
        {
            // Write-only; each assignment builds a new Binding with the given collection as Source
            // and replaces the list's previous ItemsSource binding.
            set
            {
                Binding myBinding = new Binding();
                myBinding.Source = value;
                musicListView.SetBinding(ListView.ItemsSourceProperty, myBinding);
            }
        }

        /// <summary>
        /// ȡѡеItem
        /// </summary>
        public BgmListItem SelectedItem
        {
            get
            {
                // Null when nothing is selected or when the selected object is not a BgmListItem.
                BgmListItem selectItem = musicListView.SelectedItem as BgmListItem;
                return selectItem;
            }
        }

        /// <summary>
        /// ȡõ½
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                // Follows the ListView convention of -1 for no selection.
                return musicListView.SelectedIndex;
            }
            set
            {
                musicListView.SelectedIndex = value;
            }
        }

        #endregion

        #region

        /// <summary>
        /// ȡListViewе
        /// </summary>
        /// <returns>BgmListItem</returns>
        private BgmListItem GetItemClicked()
        {
            BgmListItem result = null;
            ListViewItem itemContainer = null;

            // The foreach casts every entry to BgmListItem, so an items source holding any other
            // type throws InvalidCastException here.
            foreach (BgmListItem item in musicListView.Items)
            {
                // ContainerFromItem returns null for items without a generated container, so those
                // items are skipped.
                itemContainer = musicListView.ItemContainerGenerator.ContainerFromItem(item) as ListViewItem;

                if (itemContainer != null && itemContainer.IsMouseOver)
                {
                    result = item;
                    // The row is selected and focused before returning, so SelectedItem and
                    // SelectedIndex already show the clicked row when the callback runs; if the
                    // pointer is over no row, the result is null.
                    itemContainer.IsSelected = true;
                    itemContainer.Focus();
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 갻¼
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void OnItemClicked(object sender, RoutedEventArgs e)
        {
            // The hit test only runs when a callback is attached, so without one a click neither
            // selects nor focuses a row; a click outside every row raises nothing.
            if (itemClicked != null)
            {
                BgmListItem item = GetItemClicked();
                if (item != null)
                {
                    ItemClickedEventArgs result = new ItemClickedEventArgs(item);
                    itemClicked(this, result);
                }
            }
        }

        /// <summary>
        /// ť¼
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void OnMusicSelected(object sender, RoutedEventArgs e)
        {
            if (musicSelectedClicked != null)
            {
                // The original RoutedEventArgs are passed on unchanged, with this control as
                // sender instead of the button.
                musicSelectedClicked(this, e);
            }
        }

        /// <summary>
        /// ԴKeyDown¼tabѡť
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void musicListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a plain Tab is intercepted: with either Shift key down the default backward
            // navigation runs, and if the button already has focus the key passes through. Setting
            // Handled stops the default Tab move. This relies on Grid_Loaded having found the
            // button first.
            if (e.Key == Key.Tab && !m_MusicSelectedButton.IsFocused && 
                 Keyboard.GetKeyStates(Key.LeftShift) != KeyStates.Down && Keyboard.GetKeyStates(Key.RightShift) != KeyStates.Down)
            {
                m_MusicSelectedButton.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// ListViewItem¼
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Each run repeats the search from the list root and keeps the first match in
            // depth-first order; if nothing matches, the field keeps its earlier value, and a
            // match that is not a Button stores null.
            object selectedButton = FindChildElementByName(musicListView, "MusicSelectedButton");
            if (selectedButton != null)
            {
                m_MusicSelectedButton = selectedButton as Button;
            }
        }

        /// <summary>
        /// ݸڵΪnameIJƷ
        /// </summary>
        /// <param name="obj">ڵ</param>
        /// <param name="name">ҵ</param>
        /// <returns>ҵĶ</returns>
        private object FindChildElementByName(DependencyObject obj, string name)
        {
            // Pre-order depth-first search: the node's own Name is tested first, then each visual
            // child is searched in index order and the first hit is returned. For list → border →
            // row grid → button, the first row's button wins over the same name in later rows.
            if (obj == null)
            {
                return null;
            }
            object objName = obj.GetValue(FrameworkElement.NameProperty);
            // The comparison uses string.Equals, which is ordinal and case-sensitive.
            if ((objName != null) && objName.ToString().Equals(name))
            {
                return obj;
            }
            else
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    object item = FindChildElementByName(VisualTreeHelper.GetChild(obj, i), name);
                    if (item != null)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// DoubleClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void musicListView_ListViewDoubleClick(object sender, EventArgs e)
        {
            if(listViewDoubleClick != null)
            {
                // Subscribers receive this control as sender, not the inner ListView.
                listViewDoubleClick(this, e);
            }
        }

        /// <summary>
        /// Unlike the two callback properties, this is a real event whose add and remove combine
        /// delegates, so several subscribers can coexist; both double-click paths raise it.
        /// </summary>
        public event EventHandler BgmListDoubleClick
        {
            add { listViewDoubleClick += value; }
            remove { listViewDoubleClick -= value; }
        }

        /// <summary>
        /// Ԥ¼
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Reacts on the tunnelling preview press, before child elements handle it; only
            // ClickCount 2 counts, so a triple click's third press does not raise it again.
            if (e.ClickCount == 2 && listViewDoubleClick != null)
            {
                listViewDoubleClick(this, e);
            }
        }

        /// <summary>
        /// dispose 
        /// </summary>
        public void Dispose()
        {
            // The fields are static, so once any instance is disposed the static getters return
            // null until another BgmListView is constructed.
            defaultMusicDataTemplate = null;
            selectedMusicDataTemplate = null;
            defaultBgmStyle = null;
            selectedBgmStyle = null;
        }

        #endregion
    }
}
