/*
 * User control that shows template categories in two lists: a main list, and a separate list
 * holding only the 3D template category. The chosen category is reported through
 * CategoryChangeEvent. The constructor resolves the current template, builds the main list from
 * the aspect-filtered templates, loads the XAML, moves the 3D category into its own list, and
 * publishes two XAML resources through static fields read by style selectors. On load it selects
 * and focuses the initial category, and selecting in either list clears the other list's
 * selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Media;

namespace Briradex.QualeNo.Area.TemplateView
{
    /// <summary>
    /// TemplateCategoryList
    /// </summary>
    public class TemplateCategoryList : ObservableCollection<TemplateCategoryListItem>
    {
        /// <summary>
        /// TemplateCategoryList
        /// </summary>
        public TemplateCategoryList()
        {

        }
    }

    public partial class TemplateCategoryArea : UserControl
    {
        #region Fields
        private const int OBJECT_NONE										= 0;
        /// <summary>
        /// Maximum width, in device-independent pixels, of a category name before TextBlock_Loaded
        /// fixes the width and trims the text with an ellipsis.
        /// </summary>
        private const int CATEGORY_NAME_WIDTH								= 135;			//カテゴライズのウィーット
        private const int FIRST_CATEGORY									= 0;			//カテゴライズの最初
        /// <summary>
        /// Shared "not found" value: no selection in a ListView, no 3D category seen, and no
        /// previous category in the list-building loop.
        /// </summary>
        private const int SELECT_NONE                                       = -1;
        /// <summary>
        /// Name of the category TextBlock inside each list item; FindChildElementByNameToCollection
        /// matches it exactly.
        /// </summary>
        private const string TEXT_BORDER                                    = "CategoryText"; //Name of TextBox in ListViewItem
        /// <summary>
        /// Category id of the disc templates, which are left out of the list when
        /// PBEnvironment.DisableDiscTemplate is non-zero.
        /// </summary>
        private const string DISC_GUID                                      = "3D5413E3-EFC4-4c1c-84C4-B1A2B993342E";
        private const int DISC_DISPLAY                                      = 0;
        private const string TEMPLATE_CATEGORY_3D_GUID                      = "42DB7DC0-68C8-4e5b-B426-6DB26FC6C0F2";//3D templates directory guid

        public event PTemplateCategoryAreaHandler CategoryChangeEvent;		//CategoryChangeDelegate

        /// <summary>
        /// Elements found by the visual-tree search; the collection is cleared and refilled on
        /// every TextBlock_Loaded call.
        /// </summary>
        private BorderCollection m_TextObjectCollection = new BorderCollection();
        /// <summary>
        /// Id pair of the template to start on. InitCategoryIndex fills it and GetCategryCollection
        /// compares each template against it. Both ids stay empty when neither a current template
        /// nor environment ids are available.
        /// </summary>
        private string m_TemplateIDTemp = string.Empty;
        private string m_CategoryIDTemp = string.Empty;
        private int m_CategoryIndex3D = SELECT_NONE;

        /// <summary>
        /// These are static, so they are shared across instances. Each constructor overwrites them
        /// with its own resources, and Dispose clears them, after which TemplateStyleSelector1
        /// returns null.
        /// </summary>
        public static DataTemplate CategoryNameColumn;

        public static Style TemplateCategoryStyle;
        /// <summary>
        /// Category index, not list position, of the category to select; GetCategoryListPosition
        /// maps it to a row of the main list.
        /// </summary>
        private int m_InitCategoryIndex;		//初期カテゴリーのインデックス

        private Qualeno.DataSource.TemplateData.AspectType m_MovieAspect
            = PbCore.MovieAspectConverter.ConvertAspectType(PbCore.PBEnvironment.MovieAspect);

        private TemplateCategoryList m_TemplateCategoryList;
        private TemplateCategoryList m_3DTemplateCategoryList;

        private int m_3DDirectoryIndex = SELECT_NONE;
        private bool m_Is3DTemplate = false;
        #endregion

        #region Constructor/Destructor
        public TemplateCategoryArea()
        {
            #region Init Category Index
            // Must run before GetCategryCollection, which compares every template against the ids
            // set here.
            this.InitCategoryIndex();
            #endregion

            m_TemplateCategoryList = this.GetCategryCollection();

            // Must run before Split3DTemplateCategory, which uses category3DListView and
            // tb3DCategory from the loaded XAML.
            this.InitializeComponent();

            // Runs while the 3D category is still in the main list, so the row it finds is a row
            // of the combined list.
            this.Amend3DDirectoryIndex();

            this.Split3DTemplateCategory();

            // A missing resource key or a resource of the wrong type leaves the static field null.
            CategoryNameColumn = this.Resources["categoryNameColumn"] as DataTemplate;
            TemplateCategoryStyle = this.Resources["TemplateCategoryStyle"] as Style;
            }



        public void Dispose()
        {
            CategoryNameColumn = null;
            TemplateCategoryStyle = null;
        }



        #endregion

        #region Properties
        /// <summary>
        /// カテゴリー一覧
        /// </summary>
        public TemplateCategoryList CategryCollection
        {
            get
            {
                return m_TemplateCategoryList;
            }
        }

        public TemplateCategoryList CategryCollection3D
        {
            get
            {
                return m_3DTemplateCategoryList;
            }
        }

        /// <summary>
        /// template list index
        /// </summary>
        public int CategoryListIndex
        {
            get { return m_InitCategoryIndex; }
            set { m_InitCategoryIndex = value; }
        }
        #endregion

        #region Private

        /// <summary>
        /// 初期化のカテゴリーのインデックス
        /// </summary>
        private void InitCategoryIndex()
        {
            // && binds tighter than ||. The current template is used when the state is not
            // template selection, or when it is and the previous state was BGM selection. Only
            // other entries into template selection use the environment ids.
            if (Briradex.QualeNo.State.AppState.asSelectTemplate != Briradex.QualeNo.State.StateManager.CurrentState ||
                Briradex.QualeNo.State.StateManager.CurrentState == Briradex.QualeNo.State.AppState.asSelectTemplate &&
                Briradex.QualeNo.State.AppState.asSelectBGM == Briradex.QualeNo.State.StateManager.PreviousState)//If application state witch backward from BGM menu to Select Template menu ,should display the current template's category
            {
                Qualeno.DataSource.TemplateData.Template tempTemplateAdvance = PbCore.PbTemplateMgr.GetCurrentTemplate();

                if (tempTemplateAdvance != null) 
                {
                    m_TemplateIDTemp = tempTemplateAdvance.Id;
                    m_CategoryIDTemp = tempTemplateAdvance.CategoryId;
                }
            }
            else
            {
                // The environment ids are used only when both are non-empty. Otherwise the current
                // template from PbTemplateMgr is used, and if that is null too, both ids stay
                // empty.
                string m_TemplateIDZiku = PbCore.PBEnvironment.TemplateID;
                string m_CategoryIDZiku = PbCore.PBEnvironment.CategoryID;
                //親の属性から設定しているテンプレとボードIDを読み込む
                if (!string.IsNullOrEmpty(m_TemplateIDZiku) && !string.IsNullOrEmpty(m_CategoryIDZiku))
                {
                    m_TemplateIDTemp = m_TemplateIDZiku;
                    m_CategoryIDTemp = m_CategoryIDZiku;
                }
                else
                {
                    //Current Template
                    Qualeno.DataSource.TemplateData.Template curTemplateAdvance = PbCore.PbTemplateMgr.GetCurrentTemplate();

                    if (curTemplateAdvance != null)
                    {
                        m_TemplateIDTemp = curTemplateAdvance.Id;
                        m_CategoryIDTemp = curTemplateAdvance.CategoryId;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the main category list in collection order, recording the 3D category and the
        /// initial category on the way. A category is considered only when its index differs from
        /// the previous template's (m_FullIndex), and it gets an entry only if one of its templates
        /// has audio, movie and picture files on disk.
        /// </summary>
        private TemplateCategoryList GetCategryCollection()
        {
            TemplateCategoryList list = new TemplateCategoryList();
            bool isFindDiscTemplate = false;
            int discDisplayIndex = SELECT_NONE;
            int m_FullIndex = SELECT_NONE;

            // GetDataViewCollection is read after this, so all categories and indexes come from
            // the by-aspect view.
            PbCore.PbTemplateMgr.SetDataViewMode(PbCore.DataViewMode.ByAspect);
            PbCore.TemplateAdvanceCollection templateAdvanceCollection = PbCore.PbTemplateMgr.GetDataViewCollection();

            TemplateCategoryListItem templateCategoryListItem = null;

            foreach (PbCore.TemplateAdvance ta in templateAdvanceCollection)
            {
                //Find the 3D templates directory
                if (TEMPLATE_CATEGORY_3D_GUID == ta.CategoryId)
                {
                    m_CategoryIndex3D = m_3DDirectoryIndex = ta.CategoryIndex;
                }

                //Get the current select template
                if (ta.Id == m_TemplateIDTemp && ta.CategoryId == m_CategoryIDTemp)
                {
                    //if Parameter File is Null OR disable disc template
                    if (PbCore.PBEnvironment.DisableDiscTemplate != 0 && DISC_GUID == ta.CategoryId)
                    {
                        m_InitCategoryIndex = this.GetInitIndex(FIRST_CATEGORY, templateAdvanceCollection);
                    }
                    //if cannot find category file
                    else if (this.CheckCategoryHaveItem(ta.CategoryIndex,templateAdvanceCollection))
                    {
                        m_InitCategoryIndex = ta.CategoryIndex;
                    }
                    else
                    {
                        m_InitCategoryIndex = this.GetInitIndex(FIRST_CATEGORY, templateAdvanceCollection);
                    }
                }

                //generate template category list
                if (m_FullIndex != ta.CategoryIndex)
                {
                    //find other category items file
                    if (CheckCategoryHaveItem(ta.CategoryIndex, templateAdvanceCollection))
                    {
                        templateCategoryListItem =  new TemplateCategoryListItem(ta.CategoryName, ta.CategoryIndex);

                        //if displayed disc template
                        if (PbCore.PBEnvironment.DisableDiscTemplate == DISC_DISPLAY)
                        {
                            isFindDiscTemplate = true;
                            list.Add(templateCategoryListItem);
                        }
                        //if disable display of disc template, check if it is disc template
                        else if (DISC_GUID != ta.CategoryId)
                        {
                            list.Add(templateCategoryListItem);
                        }
                        else
                        {
                            discDisplayIndex = ta.CategoryIndex;
                        }
                    }
                    // Updated whether or not an entry was added, so a category with no complete
                    // template is tested once per run of consecutive templates rather than for
                    // each one.
                    m_FullIndex = ta.CategoryIndex;
                }
            }

            // initial must be acquired from template category
            if (string.IsNullOrEmpty(m_TemplateIDTemp) || string.IsNullOrEmpty(m_CategoryIDTemp))
            {
                //set read height direction and position row
                m_InitCategoryIndex = GetInitIndex(FIRST_CATEGORY, templateAdvanceCollection);
            }
            return list;
        }

        /// <summary>
        /// Returns the category of the first template at or after position firstIndex whose audio,
        /// movie and picture files all exist, or 0 if there is none. For example, if templates 0
        /// and 1 lack a movie file and template 2 is complete and in category 4, the result is 4.
        /// </summary>
        private int GetInitIndex(int firstIndex, PbCore.TemplateAdvanceCollection templateAdvanceCollection)
        {
            int result = FIRST_CATEGORY;
            for (int i = firstIndex; i < templateAdvanceCollection.Count; i++)
            {
                if (System.IO.File.Exists(templateAdvanceCollection[i].AudioFile) &&
                    System.IO.File.Exists(templateAdvanceCollection[i].MovieFile) &&
                    System.IO.File.Exists(templateAdvanceCollection[i].PictureFile))
                {
                    result = templateAdvanceCollection[i].CategoryIndex;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Linear search from a category index to its row in the main list. Returns -1 when the
        /// category is absent, for example the 3D category after it has been moved out.
        /// </summary>
        private int GetCategoryListPosition(int categoryIndex)
        {
            for (int i = 0; i < m_TemplateCategoryList.Count; i++)
            {
                if (m_TemplateCategoryList[i].CategoryIndex == categoryIndex)
                {
                    return i;
                }
            }
            return SELECT_NONE;
        }

        /// <summary>
        /// True when any template in the given category has all three media files on disk; each
        /// call rescans the whole collection.
        /// </summary>
        private bool CheckCategoryHaveItem(int categoryIndex, PbCore.TemplateAdvanceCollection templateAdvanceCollection)
        {
            bool result = false;
            foreach (PbCore.TemplateAdvance ta in templateAdvanceCollection)
            {
                if (ta.CategoryIndex == categoryIndex &&
                    System.IO.File.Exists(ta.AudioFile) &&
                    System.IO.File.Exists(ta.MovieFile) &&
                    System.IO.File.Exists(ta.PictureFile))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Moves the 3D category's entry out of the main list into a new one-item list bound to
        /// category3DListView. When no 3D category was seen, the 3D heading and list are collapsed
        /// instead.
        /// </summary>
        private void Split3DTemplateCategory()
        {
            if (SELECT_NONE != m_CategoryIndex3D
                && null != m_TemplateCategoryList)
            {
                for (int i = 0; i < m_TemplateCategoryList.Count; i++)
                {
                    if (m_CategoryIndex3D == m_TemplateCategoryList[i].CategoryIndex)
                    {
                        TemplateCategoryListItem categoryListItem = m_TemplateCategoryList[i];
                        // From here on the main list no longer holds the 3D category, so
                        // GetCategoryListPosition returns -1 for it.
                        m_TemplateCategoryList.RemoveAt(i);
                        m_3DTemplateCategoryList = new TemplateCategoryList();
                        m_3DTemplateCategoryList.Add(categoryListItem);

                        this.category3DListView.ItemsSource = CategryCollection3D;
                        break;
                    }
                }
            }
            else
            {
                this.tb3DCategory.Visibility = Visibility.Collapsed;
                this.category3DListView.Visibility = Visibility.Collapsed;
            }
        }

        #region EventHander
        /// <summary>
        /// ウインドゥ　ローデイング イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void templateCategoryArea_Loaded(object sender, RoutedEventArgs e)
        {
            //set select item
            if (SELECT_NONE != m_CategoryIndex3D
                && m_InitCategoryIndex == m_CategoryIndex3D)
            {
                // The condition makes both indexes equal, so this always selects row 0, the single
                // 3D entry.
                this.category3DListView.SelectedIndex = m_InitCategoryIndex - m_CategoryIndex3D;

                //if template category area is actived than focus selected item
                if (Briradex.QualeNo.State.AppState.asSelectTemplate == Briradex.QualeNo.State.StateManager.CurrentState && SELECT_NONE != this.category3DListView.SelectedIndex)
                {
                    // ContainerFromIndex returns null while the row's container has not been
                    // generated, so focus is set only when the container exists, and only while
                    // the app is in template selection.
                    ListViewItem item = this.category3DListView.ItemContainerGenerator.ContainerFromIndex(this.category3DListView.SelectedIndex) as ListViewItem;
                    if (item != null)
                        item.Focus();
                }
            }
            else
            {
                // A category missing from the main list gives -1 and leaves nothing selected.
                this.categorylistview.SelectedIndex = this.GetCategoryListPosition(m_InitCategoryIndex);

                //if template category area is actived than focus selected item
                if (Briradex.QualeNo.State.AppState.asSelectTemplate == Briradex.QualeNo.State.StateManager.CurrentState && SELECT_NONE != this.categorylistview.SelectedIndex)
                {
                    ListViewItem item = this.categorylistview.ItemContainerGenerator.ContainerFromIndex(this.categorylistview.SelectedIndex) as ListViewItem;
                    if (item != null)
                        item.Focus();
                }
            }
        }

        /// <summary>
        /// ブロック　ローデイング イベント
        /// </summary>
        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            // Each call rescans the whole visual tree under CategroyListViewBorder, not just the
            // sender.
            this.m_TextObjectCollection.Clear();

            GetBorder();

            foreach (object obj in this.m_TextObjectCollection)
            {
                TextBlock textblock = obj as TextBlock;
                if (textblock != null)
                {
                    // Names wider than 135 get a fixed width of 135 and a character ellipsis. Only
                    // trimmed TextBlocks keep their tooltip; it is removed from any TextBlock left
                    // untrimmed.
                    if (textblock.ActualWidth > CATEGORY_NAME_WIDTH)
                    {
                        textblock.Width = CATEGORY_NAME_WIDTH;
                        textblock.TextTrimming = TextTrimming.CharacterEllipsis;
                    }
                    if (textblock.TextTrimming == TextTrimming.None)
                    {
                        textblock.ToolTip = null;
                    }
                }
            }
        }

        private void GetBorder()
        {
            GetBorderToCollectionByName(this.m_TextObjectCollection, TEXT_BORDER);
        }
        private void GetBorderToCollectionByName(BorderCollection borderCollection, string BorderName)
        {
            if (borderCollection.Count != OBJECT_NONE)
            {
                borderCollection.Clear();
            }

            this.FindChildElementByNameToCollection(this.CategroyListViewBorder, BorderName, borderCollection);
        }
        /// <summary>
        /// Depth-first walk starting at obj itself that adds every element whose Name equals name
        /// exactly (case-sensitive), so each list item's copy of the named TextBlock is collected.
        /// </summary>
        private void FindChildElementByNameToCollection(DependencyObject obj, string name, BorderCollection borderCollection)
        {
            object objectName = obj.GetValue(FrameworkElement.NameProperty);

            if (objectName != null && objectName.ToString().Equals(name))
            {
                borderCollection.Add(obj);
            }
            for (int childIndex = 0; childIndex < VisualTreeHelper.GetChildrenCount(obj); childIndex++)
            {
                FindChildElementByNameToCollection(VisualTreeHelper.GetChild(obj, childIndex), name, borderCollection);
            }
        }

        /// <summary>
        /// Event for selectionChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLsvCategoryNameSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            TemplateCategoryListItem item = this.categorylistview.SelectedItem as TemplateCategoryListItem;
            if (null != item && m_CategoryIndex3D == item.CategoryIndex)
            {
                m_Is3DTemplate = true;
            }
            else
            {
                m_Is3DTemplate = false;
            }

            // When the selection was cleared or no handler is attached, nothing is raised and
            // m_InitCategoryIndex stays unchanged.
            if (null != item && null != CategoryChangeEvent)
            {
                TemplateCategoryAreaEventArgs args = new TemplateCategoryAreaEventArgs(item.CategoryIndex, m_Is3DTemplate);
                m_InitCategoryIndex = item.CategoryIndex;
                CategoryChangeEvent(this, args);

                // Clearing the other list keeps at most one selection across both lists. If that
                // list had a selection, its handler then runs with no selected item and raises
                // nothing.
                this.category3DListView.SelectedIndex = -1;
            }
        }

        private void OnLsv3DCategoryNameSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
                TemplateCategoryListItem item = this.category3DListView.SelectedItem as TemplateCategoryListItem;

                // This list only ever holds the 3D category, so the flag is set without checking
                // the item.
                m_Is3DTemplate = true;
                if (null != item && null != CategoryChangeEvent)
                {
                    TemplateCategoryAreaEventArgs args = new TemplateCategoryAreaEventArgs(item.CategoryIndex, m_Is3DTemplate);
                    m_InitCategoryIndex = item.CategoryIndex;
                    CategoryChangeEvent(this, args);

                    this.categorylistview.SelectedIndex = -1;
                }
        }

        /// <summary>
        /// Converts m_3DDirectoryIndex from a category index into its row in the main list. If the
        /// category is absent, the value stays a category index.
        /// </summary>
        private void Amend3DDirectoryIndex()
        {
            if (SELECT_NONE != m_3DDirectoryIndex
                && null != m_TemplateCategoryList)
            {
                for (int i = 0; i < m_TemplateCategoryList.Count; i++)
                {
                    if (m_3DDirectoryIndex == m_TemplateCategoryList[i].CategoryIndex)
                    {
                        m_3DDirectoryIndex = i;
                        break;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
