using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Qualeno.DataSource.ProjectData;
using Qualeno.DataSource.TemplateData;
using Qualeno.DataSource.PreviewData;
using Qualeno.EngineFacade;
using PbResource;

namespace PbCore
{
    /// <summary>
    /// This class handles the template in Qualeno.
    /// </summary>
    public class PbTemplateMgr : PbManagerBase
    {
        /// <summary>
        /// One-shot flag read by GetCurrentTemplate. When it is 1 and the project's template
        /// differs from the environment's ids, the template is looked up by
        /// PBEnvironment.TemplateID and the flag goes back to 0.
        /// </summary>
        public static int isFromTemplateSet = 0;

        /// <summary>
        /// Template Uuid to the first copy made by CopyTemplate.
        /// </summary>
        private static Hashtable m_templateCopyList = null;

        private static TemplatePathCollector m_templateCollector = null;

        /// <summary>
        /// Project Uuid to an ArrayList of the TemplateAdvance items checked in for it.
        /// </summary>
        private static Hashtable m_ProjectList = null;

        private static CategoryCollection m_categoryCollection = null;

        private static string m_movieAspect = string.Empty;

        private static TemplateAdvanceCollection m_TemplateCollection = null;

        /// <summary>
        /// Holds the same TemplateAdvance instances as m_TemplateCollection, added in the same
        /// order, but never receives splittors, so its positions stay free of header rows whatever
        /// view mode was last used.
        /// </summary>
        private static TemplateAdvanceCollection m_TemplateCollection2 = null;

        /// <summary>
        /// Selection positions into m_categoryCollection, not into the displayed list.
        /// </summary>
        private static int m_categoryIndex = 0;

        private static int m_templateIndex = 0;

        private static IPreviewOperator m_pPreviewOperator = null;

        /// <summary>
        /// This property contains the current selected Category index of template.
        /// </summary>
        public static int CurrentCategoryIndex
        {
            get
            {
                return m_categoryIndex;
            }
        }

        /// <summary>
        /// This property contains the current selected Template index of template.
        /// </summary>
        public static int CurrentTemplateIndex
        {
            get
            {
                return m_templateIndex;
            }
        }

        private static Border m_playBorder = null;

        private static Border m_musicPlayBorder = null;

        private static bool m_IsInit = false;

        private static bool m_Is3DTemplate = false;

        /// <summary>
        /// This property indicates whether the Template is a 3D Template.
        /// </summary>
        public static bool IsCurrent3DTemplate
        {
            get
            {
                return m_Is3DTemplate;
            }
            set
            {
                m_Is3DTemplate = value;
            }
        }

        /// <summary>
        /// This method is used to get whether the template image is played.
        /// </summary>
        /// <returns>True is played; else is false.</returns>
        public static bool GetTemplateImagePlay()
        {
            // The current-user value wins; when it is missing or empty, the machine-wide value is
            // read. The setter writes only the current-user value.
            string sTemplateImagePlay = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Material", "TemplateImagePlay");
            if (String.IsNullOrEmpty(sTemplateImagePlay))
            {
                sTemplateImagePlay = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Material", "TemplateImagePlay");
            }
            return TemplateImagePlayConverter.ConvertFromString(sTemplateImagePlay);
        }

        /// <summary>
        /// This method is used to set setTemplateImagePlay.
        /// </summary>
        public static void SetTemplateImagePlay(bool templateImagePlay)
        {
            string sTemplateImagePlay = TemplateImagePlayConverter.ConvertToString(templateImagePlay);
            RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey
                , "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Material", sTemplateImagePlay, "TemplateImagePlay");
        }

        /// <summary>
        /// This method is used to get the template image volume.
        /// </summary>
        /// <returns>The template image volume.</returns>
        public static int GetTemplateImageVolume()
        {
            return 100;
        }

        /// <summary>
        /// This method is used to set the template image volume.
        /// </summary>
        public static void SetTemplateImageVolume(int templateImageVolume)
        {

        }

        /// <summary>
        /// This method is used to get whether the template image is muted.
        /// </summary>
        /// <returns>True is muted; else is false.</returns>
        public static bool GetTemplateImageMute()
        {
            // Read like GetTemplateImagePlay: current user first, then machine-wide.
            string sTemplateImageMute = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Material", "TemplateImageMuting");

            if (String.IsNullOrEmpty(sTemplateImageMute))
            {
                sTemplateImageMute = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Material", "TemplateImageMuting");
            }
            return TemplateImageMuteConverter.ConvertFromString(sTemplateImageMute);
        }

        /// <summary>
        /// This method is used to set whether the template image is muted.
        /// </summary>
        public static void SetTemplateImageMute(bool templateImageMute)
        {
            string sTemplateImageMute = TemplateImageMuteConverter.ConvertToString(templateImageMute);
            RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey
                , "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Material", sTemplateImageMute, "TemplateImageMuting");
        }

        /// <summary>
        /// this method is used to clone the title collection.
        /// </summary>
        /// <param name="cloneCollection">the clone title collection.</param>
        public static void CloneTitleCollection(out List<ITitle> cloneCollection)
        {
            // Snapshot of the current template's titles for UndoTitleCollection. Each title is
            // copied field by field into a new Title object.
            cloneCollection = new List<ITitle>();
            Template pTemplate = GetCurrentTemplate();
            foreach (ITitle title in pTemplate)
            {
                ITitle cloneTitle;
                CloneTemplateTitle(title, out cloneTitle);
                cloneCollection.Add(cloneTitle);
            }
        }

        /// <summary>
        /// This method is used to clone the template title.
        /// </summary>
        /// <param name="sourceTitle">the source title.</param>
        /// <param name="cloneTitle">the new title.</param>
        private static void CloneTemplateTitle(ITitle sourceTitle, out ITitle cloneTitle)
        {
            if (sourceTitle != null)
            {
                // Comment and IsUsed are read through Title, so sourceTitle must be a Title.
                cloneTitle = new Title();
                (cloneTitle as Title).Name = (sourceTitle.Name.Clone() as string);
                (cloneTitle as Title).Description = (sourceTitle.Description.Clone() as string);
                (cloneTitle as Title).Font = (sourceTitle.Font.Clone() as string);
                (cloneTitle as Title).Id = (sourceTitle.Id.Clone() as string);
                (cloneTitle as Title).Comment = (sourceTitle as Title).Comment.Clone() as string;
                (cloneTitle as Title).IsUsed = (sourceTitle as Title).IsUsed;

                (cloneTitle as Title).TitleEx.TextColor = sourceTitle.TitleEx.TextColor;
                (cloneTitle as Title).TitleEx.TextSize = sourceTitle.TitleEx.TextSize;
                (cloneTitle as Title).TitleEx.EdgeColor = sourceTitle.TitleEx.EdgeColor;
                (cloneTitle as Title).TitleEx.EdgeSize = sourceTitle.TitleEx.EdgeSize;
                (cloneTitle as Title).TitleEx.ShadowColor = sourceTitle.TitleEx.ShadowColor;
                (cloneTitle as Title).TitleEx.ShadowBlur = sourceTitle.TitleEx.ShadowBlur;
                (cloneTitle as Title).TitleEx.ShadowOffsetX = sourceTitle.TitleEx.ShadowOffsetX;
                (cloneTitle as Title).TitleEx.ShadowOffsetY = sourceTitle.TitleEx.ShadowOffsetY;
                (cloneTitle as Title).TitleEx.IsBold = sourceTitle.TitleEx.IsBold;
                (cloneTitle as Title).TitleEx.IsItalic = sourceTitle.TitleEx.IsItalic;
                (cloneTitle as Title).TitleEx.IsOver = sourceTitle.TitleEx.IsOver;
            }
            else
            {
                cloneTitle = null;
            }
        }

        /// <summary>
        /// this method is used to undo the title collection.
        /// </summary>
        /// <param name="oriCollection">the original title collection.</param>
        public static void UndoTitleCollection(List<ITitle> oriCollection)
        {
            Template pTemplate = GetCurrentTemplate();
            for (int index = 0; index < oriCollection.Count; index++)
            {
                // Titles are restored by position, so oriCollection must come from
                // CloneTitleCollection on the same template and must not be longer than its title
                // list.
                SetTemplateTitle(oriCollection[index], pTemplate[index]);
            }
        }

        /// <summary>
        /// This method is used to set the template title.
        /// </summary>
        /// <param name="cloneTitle">the source title.</param>
        /// <param name="templateTitle">the target title.</param>
        private static void SetTemplateTitle(ITitle cloneTitle, ITitle templateTitle)
        {
            // A null snapshot entry leaves the target title unchanged.
            if (cloneTitle != null)
            {
                templateTitle.Name = (cloneTitle.Name.Clone() as string);
                templateTitle.Description = (cloneTitle.Description.Clone() as string);
                templateTitle.Font = (cloneTitle.Font.Clone() as string);
                templateTitle.Id = (cloneTitle.Id.Clone() as string);
                (templateTitle as Title).Comment = (cloneTitle as Title).Comment.Clone() as string;
                (templateTitle as Title).IsUsed = (cloneTitle as Title).IsUsed;

                templateTitle.TitleEx.TextColor = cloneTitle.TitleEx.TextColor;
                templateTitle.TitleEx.TextSize = cloneTitle.TitleEx.TextSize;
                templateTitle.TitleEx.EdgeColor = cloneTitle.TitleEx.EdgeColor;
                templateTitle.TitleEx.EdgeSize = cloneTitle.TitleEx.EdgeSize;
                templateTitle.TitleEx.ShadowColor = cloneTitle.TitleEx.ShadowColor;
                templateTitle.TitleEx.ShadowBlur = cloneTitle.TitleEx.ShadowBlur;
                templateTitle.TitleEx.ShadowOffsetX = cloneTitle.TitleEx.ShadowOffsetX;
                templateTitle.TitleEx.ShadowOffsetY = cloneTitle.TitleEx.ShadowOffsetY;
                templateTitle.TitleEx.IsBold = cloneTitle.TitleEx.IsBold;
                templateTitle.TitleEx.IsItalic = cloneTitle.TitleEx.IsItalic;
                templateTitle.TitleEx.IsOver = cloneTitle.TitleEx.IsOver;
            }
            else
            {
                templateTitle = null;
            }
        }

        /// <summary>
        /// This method is used to get all template for displaying.
        /// </summary>
        /// <returns>All template list.</returns>
        public static TemplateAdvanceCollection GetTemplateCollection()
        {
            // Make sure collection is exist.
            if (m_TemplateCollection == null)
            {
                // Loads only while the collection has never been created. After a failed load it
                // exists but stays empty, so this check does not trigger another load.
                InitCollection();
            }

            return m_TemplateCollection;
        }

        /// <summary>
        /// This method is used to get all what we want data view.
        /// </summary>
        /// <returns>data view.</returns>
        public static TemplateAdvanceCollection GetDataViewCollection()
        {
            // Make sure collection is exist.
            EnsureCollection();

            TemplateAdvanceCollection collection = null;
            DataViewMode mode = GetDataViewMode();
            switch (mode)
            {
                case DataViewMode.Thumbnail:
                    // This is the shared m_TemplateCollection, changed in place, so the splittors
                    // stay for every later reader until another view mode removes them.
                    collection = m_TemplateCollection;
                    string categoryName = string.Empty;
                    for (int i = 0; i < collection.Count; i++)
                    {
                        // Thumbnail view groups items under splittor rows. A splittor is inserted
                        // in place before the first item of each new category name, compared
                        // case-insensitively, so items of one category must sit next to each
                        // other. After the insert, collection[i] is the splittor itself, which
                        // carries the same category name, so the following items of that category
                        // add nothing more. Items that are already splittors are kept, so a second
                        // call adds no duplicates.
                        if (String.Compare(categoryName, collection[i].CategoryName, true) != 0)
                        {
                            if (!collection[i].IsSplittor)
                            {
                                TemplateAdvance splittor = TemplateAdvanceFactory.CreateTemplateSplittor(collection[i].CategoryName);
                                collection.Insert(i, splittor);
                            }
                            categoryName = collection[i].CategoryName;
                        }
                    }
                    break;
                case DataViewMode.Detail:
                // Detail and by-aspect views show no splittors, so they are removed from the
                // shared collection in place. m_TemplateCollection2 never holds splittors and is
                // not touched here.
                case DataViewMode.ByAspect:
                    collection = m_TemplateCollection;
                    for (int i = 0; i < collection.Count; i++)
                    {
                        if (m_TemplateCollection[i].IsSplittor)
                        {
                            m_TemplateCollection.RemoveAt(i);
                        }
                    }
                    break;
                default:
                    break;
            }
            return collection;
        }

        /// <summary>
        /// Ensure the TemplateAdvanceCollection is exist.
        /// </summary>
        private static void EnsureCollection()
        {
            // Make sure collection is exist.
            if (m_TemplateCollection == null)
            {
                InitCollection();
            }
        }

        /// <summary>
        /// This method is used to get all category collection.
        /// </summary>
        /// <returns>All category collection.</returns>
        internal static CategoryCollection GetCategoryCollection()
        {
            // Null until InitCollection has loaded the categories.
            return m_categoryCollection;
        }

        /// <summary>
        /// This method is used to get category name by category id.
        /// </summary>
        /// <param name="categoryId">category id.</param>
        /// <returns>Category name.</returns>
        public static string GetCategoryNameById(string categoryId)
        {
            // Returns an empty string when the id is unknown or categories are not loaded yet.
            string categoryName = string.Empty;
            if (m_categoryCollection != null)
            {
                for (int i = 0; i < m_categoryCollection.Count; i++)
                {
                    ICategory category = m_categoryCollection[i];
                    if (category != null && category.Id == categoryId)
                    {
                        categoryName = category.Name;
                        break;
                    }
                }
            }
            return categoryName;
        }

        /// <summary>
        /// This method is used to initialize collection.
        /// </summary>
        public static void InitCollection()
        {
            // Just collect template once.
            if (!m_IsInit)
            {
                // Both collections are created before loading, so they exist even when loading
                // fails below. m_IsInit is set only after a successful build.
                m_TemplateCollection = new TemplateAdvanceCollection();
                // 格納Movie检索的资料
                m_TemplateCollection2 = new TemplateAdvanceCollection();

                IList uuidDefine = null;
                // Get all template path collection.
                try
                {
                    uuidDefine = CollectTemplatePathList();
                    m_categoryCollection = PbManagerBase.Instance.EngineFacade.LoadTemplatelist(uuidDefine);
                }
                catch (FacadeException e)
                {
                    ErrorCase.ShowErrorMessage(e.ErrorID);
                    // Shutdown only requests the exit, so return to stop building from a failed
                    // load.
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                // 统计当前模板文件的数量
                int nCount = 0;
                // Sums templates across all categories, skipping null entries. Example: categories
                // holding 3, 0 and 2 templates give 5.
                if (m_categoryCollection != null)
                {
                    for (int i = 0; i < m_categoryCollection.Count; ++i)
                    {
                        ICategory category = m_categoryCollection[i];
                        if (category != null)
                        {
                            nCount += category.Count;
                        }
                    }
                }
                else
                {
                    // A null result from the engine becomes an empty collection, so the count
                    // stays 0 and the exit below is taken.
                    m_categoryCollection = new CategoryCollection();
                }

                // There is not input template file. close all window for exit.
                if (0 == nCount)
                {
                    ErrorCase.ShowErrorMessage(ErrorId.ENGINE_INPUT__TEMPLATE_FILE_ERROR);
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                // 创建模板数据
                BuildTemplateAdvanceCollection();

                m_IsInit = true;
            }
        }

        /// <summary>
        /// Do a collecting job for all of the template in a given directory.
        /// </summary>
        /// <returns>List path of the templates.</returns>
        private static IList CollectTemplatePathList()
        {
            if (m_templateCollector == null)
            {
                m_templateCollector = new TemplatePathCollector();
            }
            return m_templateCollector.CollectTemplatePathList();
        }

        /// <summary>
        /// This method is used to attach all template picture.
        /// </summary>
        public static void AttachAllTemplatePicture()
        {
            if (m_TemplateCollection != null)
            {
                TemplateImageAttachTaskCommand command = new TemplateImageAttachTaskCommand(m_TemplateCollection);
                command.TaskWorking += new TaskWorkingEventHandler(command_TaskWorking);
                ThreadTaskManager.Instance.AddCommand(command);
            }
        }

        /// <summary>
        /// This method is used to attach all template picture from start index for attachCount.
        /// </summary>
        /// <param name="startItem">start item.</param>
        /// <param name="attachImageCount">attachImageCount.</param>
        public static void AttachTemplatePicture(TemplateAdvance startItem, int attachImageCount)
        {
            // startIndex counts splittors, as it is a position in m_TemplateCollection. An item
            // that is not in the collection queues nothing.
            int startIndex = m_TemplateCollection.IndexOf(startItem);
            if (0 <= startIndex)
            {
                TemplateImageAttachTaskCommand command = new TemplateImageAttachTaskCommand(
                    m_TemplateCollection, startIndex, attachImageCount);
                command.TaskWorking += new TaskWorkingEventHandler(command_TaskWorking);
                ThreadTaskManager.Instance.AddCommand(command);
            }
        }

        /// <summary>
        /// This method is used to clear template picture.
        /// </summary>
        public static void ClearTemplatePicture()
        {
            foreach (TemplateAdvance template in m_TemplateCollection)
            {
                if (!template.IsSplittor)
                {
                    template.ImageSource = null;
                }
            }
            // Forces the dropped pictures to be reclaimed now rather than at the next regular
            // collection.
            GC.Collect();
        }

        private static void command_TaskWorking(object sender, TaskWorkingEventArgs e)
        {
            TemplateAttachImageTaskEventArgs args = (TemplateAttachImageTaskEventArgs)e;
            if (args.Template != null)
            {
                // Runs once per attached picture. The copy is taken when the picture arrives, and
                // CopyTemplate keeps only the first one.
                args.Template.ImageSource = args.Image;

                // Copy template for releaing it.
                CopyTemplate(args.Template);
            }
        }

        /// <summary>
        /// This method is used to build the template advance collection.
        /// </summary>
        private static void BuildTemplateAdvanceCollection()
        {
            if (m_categoryCollection == null)
            {
                return;
            }

            for (int i = 0; i < m_categoryCollection.Count; i++)
            {
                ICategory category = m_categoryCollection[i];
                if (category.Count != 0)
                {
                    for (int j = 0; j < category.Count; j++)
                    {
                        // i and j are positions in m_categoryCollection. Empty categories add no
                        // items but still use up an index, keeping i aligned. Example: categories
                        // holding 2, 0 and 1 templates give items for (0,0), (0,1) and (2,0).
                        TemplateAdvance templateAdvance = TemplateAdvanceFactory.CreateTemplateItem(category.Name, i, j);
                        m_TemplateCollection.Add(templateAdvance);

                        //格納Movie检索的资料
                        m_TemplateCollection2.Add(templateAdvance);
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to set old project template index.
        /// </summary>
        public static void SetOldProjectTemplateIndex()
        {
            Template templateObject = null;
            templateObject = (Template)PbProjectMgr.CurrentProject.TemplateObject;
            int count = m_categoryCollection.Count;
            int templateCount = 0;
            for(int i=0; i < count; i++)
            {
                // Compared by reference, so only the very object the project holds matches.
                // Without a match both indices keep their previous values. Requires InitCollection
                // to have run.
                templateCount = m_categoryCollection[i].Count;
                for(int j=0;j < templateCount;j++)
                {
                    if(templateObject==m_categoryCollection[i][j])
                    {
                        m_categoryIndex = i;
                        m_templateIndex = j;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to get current template.
        /// </summary>
        /// <returns>Current template.</returns>
        public static Template GetCurrentTemplate()
        {
            Template template = null;
            try
            {
                // Once the timeline exists, the project's own template object wins over the
                // selection indices.
                if (PbProjectMgr.CurrentProject != null)
                {
                    if (PbProjectMgr.IsTimelineMaked)
                    {
                        template = (Template)PbProjectMgr.CurrentProject.TemplateObject;
                    }
                    else
                    {
                        // An empty selected category falls through to the next category at the
                        // same template index; if that is out of range as well, null is returned.
                        if (m_categoryCollection[m_categoryIndex].Count == 0)
                        {
                            if (m_categoryCollection.Count > m_categoryIndex + 1)
                            {
                                if (m_categoryCollection[m_categoryIndex + 1].Count > m_templateIndex)
                                {
                                    template = (Template)m_categoryCollection[m_categoryIndex + 1][m_templateIndex];
                                }
                            }
                        }
                        else
                        {
                            if (m_categoryCollection[m_categoryIndex].Count > m_templateIndex)
                            {
                                // 新建项目テンプレート设定规则 
                                // -1当前项目使用PBEnvironment.TemplateID设定テンプレート的有效
                                // -2从其它项目继承项目使用项目里设定テンプレート（项目内设定的テンプレートｉｄ不为空）
                                // -3资源链接项目使用项目里设定テンプレート（项目内设定的テンプレートｉｄ为空）
                                // -4新建项目（项目内设定的テンプレートｉｄ为空）且 PBEnvironment.TemplateID不为空 使用PBEnvironment.TemplateID
                                // -5新建项目（项目内设定的テンプレートｉｄ为空）且 PBEnvironment.TemplateID也为空 使用配置文件第一项设定
                                string tempCId = null;
                                string tempTId = null;
                                // A project template with at least one title is kept, unless it
                                // equals the environment's template and category ids or a
                                // template-set change is pending. Without titles, the
                                // environment's template id decides.
                                if (((Template)PbProjectMgr.CurrentProject.TemplateObject) != null
                                    && (((Template)PbProjectMgr.CurrentProject.TemplateObject).Count > 0))
                                {
                                    if (((Template)PbProjectMgr.CurrentProject.TemplateObject).Id == PBEnvironment.TemplateID
                                        && ((Template)PbProjectMgr.CurrentProject.TemplateObject).CategoryId == PBEnvironment.CategoryID)
                                    {
                                        tempTId = PBEnvironment.TemplateID;
                                        tempCId = PBEnvironment.CategoryID;
                                        template = GetTemplateCollectionByID(tempCId, tempTId);
                                    }
                                    else
                                    {
                                        // Reset here so only the first lookup after a template-set
                                        // change skips the project's own template.
                                        if (isFromTemplateSet == 1)
                                        {
                                            tempTId = PBEnvironment.TemplateID;
                                            tempCId = PBEnvironment.CategoryID;
                                            template = GetTemplateCollectionByID(tempCId, tempTId);
                                            isFromTemplateSet = 0;
                                        }
                                        else
                                        {
                                            template = (Template)PbProjectMgr.CurrentProject.TemplateObject;
                                        }
                                    }
                                }
                                else
                                {
                                    tempTId = PBEnvironment.TemplateID;
                                    tempCId = PBEnvironment.CategoryID;
                                    template = GetTemplateCollectionByID(tempCId, tempTId);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception during the lookup, for example an index out of range or categories not
            // loaded yet, is swallowed and null is returned, so callers must accept a null
            // template.
            return template;
        }

        /// <summary>
        /// This method is used to get the template by its id.
        /// </summary>
        /// <param name="categoryid">category id.</param>
        /// <param name="templateid">template id.</param>
        /// <returns>The found template.</returns>
        public static Template GetTemplateCollectionByID(string categoryid, string templateid)
        {
            string id = string.Empty;
            string cId = string.Empty;
            int cIndex = 0;
            int tIndex = 0;
            id = templateid;

            // Matching is on template id alone, and the loop does not stop, so the last item with
            // that id decides. When nothing matches, both indices stay 0 and the template at
            // position 0 of category 0 is returned.
            foreach (TemplateAdvance item in m_TemplateCollection)
            {
                if (item.Id == id)
                {
                    cIndex = item.CategoryIndex;
                    tIndex = item.TemplateIndex;
                }
            }
            Template template=new Template();
            template = (Template)m_categoryCollection[cIndex][tIndex];
            return template;
            }

        /// <summary>
        /// This method is used to set current template.
        /// </summary>
        /// <param name="categoryIndex">category index.</param>
        /// <param name="templateIndex">template index.</param>
        public static void SetCurrentTemplate(int categoryIndex, int templateIndex)
        {
            // Set before GetCurrentTemplate, which reads them. The event is raised even when the
            // indices did not change or the template is null.
            m_categoryIndex = categoryIndex;
            m_templateIndex = templateIndex;

            // Trigger current template changed event.
            Template template = GetCurrentTemplate();
            OnCurrentTemplateChanged(new CurrentTemplateChangedEventArgs(template));
        }

        /// <summary>
        /// This method is used to bind play window to Border of a main window.
        /// </summary>
        /// <param name="playBorder">Border of a mian window.</param>
        public static void BindPlayWindow(Border playBorder)
        {
            m_playBorder = playBorder;
        }

        /// <summary>
        /// This method is used to release the play window.
        /// </summary>
        /// <param name="playCommand">IPreviewCommand obj.</param>
        /// <param name="playHandler">IPreviewHandler obj.</param>
        public static void ReleasePlayWindow(PreviewCommand playCommand, PreviewHandler playHandler)
        {
            PbPreviewMgr.ReleasePreviewOperator(playCommand, playHandler, m_playBorder);
        }

        /// <summary>
        /// This method is used to get template play handler, command and window.
        /// </summary>
        /// <param name="playHandler">the template player handler.</param>
        /// <param name="playCommand">the template player command.</param>
        /// <param name="playWindow">the template player window.</param>
        public static void GetCurrentTemplatePlay(
            out PreviewHandler playHandler, out PreviewCommand playCommand, out PreviewWindow playWindow)
        {
            // Without BindPlayWindow there is nowhere to show the player, so all outputs are null.
            if (m_playBorder == null)
            {
                playHandler = null;
                playCommand = null;
                playWindow = null;
                return;
            }

            // Get template player operator.
            m_pPreviewOperator = PbPreviewMgr.GetTemplatePlayer(GetCurrentTemplate());
            if (m_pPreviewOperator != null)
            {
                playWindow = m_pPreviewOperator.Window;
                // Replaces whatever the border showed before.
                m_playBorder.Child = m_pPreviewOperator.Window;
                playHandler = m_pPreviewOperator.PlayHandler;
                playCommand = m_pPreviewOperator.Operate;
            }
            else
            {
                playHandler = null;
                playCommand = null;
                playWindow = null;
            }
        }

        /// <summary>
        /// This event indicates current template changed event.
        /// </summary>
        private static event CurrentTemplateChangedEventHandler CurrentTemplateChanged;

        /// <summary>
        /// This method is used to trigger current template changed event.
        /// </summary>
        private static void OnCurrentTemplateChanged(CurrentTemplateChangedEventArgs e)
        {
            if (null != CurrentTemplateChanged)
            {
                CurrentTemplateChanged(e);
            }
        }

        /// <summary>
        /// This method is used to regist the template changed event.
        /// </summary>
        /// <param name="handler">template changed event handler.</param>
        public static void RegisteCurrentTemplateChanged(CurrentTemplateChangedEventHandler handler)
        {
            if (handler != null)
            {
                CurrentTemplateChanged += new CurrentTemplateChangedEventHandler(handler);
            }
        }

        /// <summary>
        /// This method is used to unregist the template changed event.
        /// </summary>
        /// <param name="handler">template changed event handler.</param>
        public static void UnRegisteCurrentTemplateChanged(CurrentTemplateChangedEventHandler handler)
        {
            if (handler != null)
            {
                // A new delegate wrapping the same handler still removes it, since delegates
                // compare equal by target and method.
                CurrentTemplateChanged -= new CurrentTemplateChangedEventHandler(handler);
            }
        }

        /// <summary>
        /// This method will get selected index of template collection.
        /// </summary>
        /// <returns>
        /// Selected index of template.
        /// If not have current project, return default value.
        /// If have current project and it's template is not existing in template collection, 
        /// set first one is selected.
        /// </returns>
        public static int GetTemplateSelectedIndex(ItemCollection items)
        {
            // mode
            DataViewMode dataViewMode = GetDataViewMode();
            // In thumbnail view, position 0 is the first category's splittor and 1 is the first
            // template.
            int index = PbTemplateMgr.TEMPLATESELECTEDINDEX_DEFAULT;
            int newIndex = 0;
            if (PbProjectMgr.CurrentProject != null
                && PbProjectMgr.CurrentProject.TemplateObject != null)
            {
                // index is a position in m_TemplateCollection, which may include splittors; it is
                // returned only in thumbnail view.
                for (int i = 0; i < m_TemplateCollection.Count; i++)
                {
                    TemplateAdvance ta = m_TemplateCollection[i];
                    if (ta.IsSplittor == false
                        && ta.Template.CategoryId == PbProjectMgr.CurrentProject.TemplateObject.CategoryId
                        && ta.Template.Id == PbProjectMgr.CurrentProject.TemplateObject.Id)
                    {
                        index = i;
                        break;
                    }
                }
                // newIndex serves the other views, where splittors are absent. It is the position
                // in the sorted view when sorting is active, otherwise the position in
                // m_TemplateCollection2.
                for (int i = 0; i < m_TemplateCollection2.Count; i++)
                {
                    TemplateAdvance ta = m_TemplateCollection2[i];
                    if (ta.IsSplittor == false
                        && ta.Template.CategoryId == PbProjectMgr.CurrentProject.TemplateObject.CategoryId
                        && ta.Template.Id == PbProjectMgr.CurrentProject.TemplateObject.Id)
                    {
                        // mode
                        ICollectionView view = CollectionViewSource.GetDefaultView(items);
                        if (view != null && view.SortDescriptions.Count > 0)
                        {
                            // sort
                            view.MoveCurrentTo(ta);
                            newIndex = view.CurrentPosition;
                            break;
                        }
                        // mode
                        else
                        {
                            newIndex = i;
                            break;
                        }
                    }
                }
            }

            // 非常项目时，实时更新模板
            if (PbProjectMgr.CurrentProject != null
                && PbProjectMgr.CurrentProject.TemplateObject != null)
            {
                // Runs on every call while the project has a template, so the list entry shows the
                // project's current title font and description.
                ReSetTemplate(PbProjectMgr.CurrentProject.TemplateObject, index);
            }

            if (dataViewMode == DataViewMode.Thumbnail)
            {
                return index;
            }
            else
            {
                return newIndex;
            }
        }

        /// <summary>
        /// 根据项目里的テンプレートh设定，更新对应テンプレートm_TemplateCollection的相关属性
        /// </summary>
        /// <param name="pTemplate">项目里的テンプレートh设定</param>
        /// <param name="TempalteAdvanceIndex">m_Templatem表</param>
        private static void ReSetTemplate(ITemplate pTemplate, int TempalteAdvanceIndex)
        {
            // Overwrites Font and Description of the entry's titles, position by position, with
            // the project's values. The entry must have at least as many titles as pTemplate.
            TemplateAdvance pTemplateAdvance = m_TemplateCollection[TempalteAdvanceIndex];
            for (int i = 0; i < pTemplate.Count; i++)
            {
                ITitle pTitle = pTemplate[i];
                pTemplateAdvance.Template[i].Font = pTitle.Font;
                pTemplateAdvance.Template[i].Description = pTitle.Description;
            }
        }

        /// <summary>
        /// This method is used to copy the detail information for template.
        /// Using this method, we can support the mode with ON/OFF of templateImagePlay.
        /// </summary>
        /// <param name="templateAdvance">the target of copy.</param>
        public static void CopyTemplate(TemplateAdvance templateAdvance)
        {
            // check the record to do the copy only once.
            if (m_templateCopyList == null)
            {
                m_templateCopyList = new Hashtable();
            }
            // Only the first copy per Uuid is kept. Later calls leave it as it is, so it stays the
            // state ResetAllCheckInTemplate restores from.
            ITemplateCloneable cloneTempalte = (ITemplateCloneable)m_templateCopyList[templateAdvance.Uuid];
            if (cloneTempalte == null)
            {
                cloneTempalte = new TemporaryTemplate();
                cloneTempalte = (ITemplateCloneable)cloneTempalte.Clone(templateAdvance);
                m_templateCopyList[templateAdvance.Uuid] = cloneTempalte;
            }
        }

        /// <summary>
        /// This method is used to reset all of check in templates.
        /// </summary>
        public static void ResetAllCheckInTemplate(IProject currentProject)
        {
            ResetAllCheckInTemplate(currentProject.Uuid);
        }

        /// <summary>
        /// This method is used to reset all of check in templates.
        /// </summary>
        public static void ResetAllCheckInTemplate(string projectUuid)
        {
            if (m_ProjectList == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(projectUuid))
            {
                return;
            }
            ArrayList templateList = (ArrayList)m_ProjectList[projectUuid];
            if (templateList != null)
            {
                for (int i = 0; i < templateList.Count; i++)
                {
                    TemplateAdvance templateAdvance = (TemplateAdvance)templateList[i];
                    // Every checked-in template is restored from its stored copy except the one
                    // the current project uses. While a new project is being created, all of them
                    // are restored.
                    if (PbProjectMgr.CurrentProject == null
                        || PbProjectMgr.IsCreatingNew
                        || PbProjectMgr.CurrentProject.TemplateObject == null
                        || templateAdvance.Id != PbProjectMgr.CurrentProject.TemplateObject.Id
                        || templateAdvance.CategoryId != PbProjectMgr.CurrentProject.TemplateObject.CategoryId)
                    {
                        TemporaryTemplate clone = (TemporaryTemplate)m_templateCopyList[templateAdvance.Uuid];
                        TemporaryTemplate.ResetClone(templateAdvance, clone);
                    }
                }

                // The list is dropped once restored, so a second call for the same project does
                // nothing.
                m_ProjectList.Remove(projectUuid);
            }
        }

        public static void CheckInTemplate(IProject newProject, TemplateAdvance template)
        {
            if (m_ProjectList == null)
            {
                m_ProjectList = new Hashtable();
            }
            ArrayList templateList = (ArrayList)m_ProjectList[newProject.Uuid];
            if (templateList == null)
            {
                templateList = new ArrayList();
                m_ProjectList[newProject.Uuid] = templateList;
            }
            // Duplicates are found by reference and added only once.
            if (templateList.IndexOf(template) < 0)
            {
                templateList.Add(template);
            }
        }

        public static void CheckOutAllTemplate(IProject project)
        {
            if (project != null)
            {
                CheckOutAllTemplate(project.Uuid);
            }
        }

        public static void CheckOutAllTemplate(string projectUuid)
        {
            if (m_ProjectList == null)
            {
                m_ProjectList = new Hashtable();
            }
            ArrayList templateList = (ArrayList)m_ProjectList[projectUuid];
            if (templateList != null)
            {
                // Clearing empties the list for anything still holding it. Unlike
                // ResetAllCheckInTemplate, no template is restored.
                templateList.Clear();
            }
            m_ProjectList.Remove(projectUuid);
        }

        /// <summary>
        /// This method is used to set DataViewMode.
        /// </summary>
        /// <param name="mode">data view mode.</param>
        public static void SetDataViewMode(DataViewMode mode)
        {
            // The event fires only when the stored mode actually changes.
            if (PBEnvironment.TemplateViewMode != (int)mode)
            {
                PBEnvironment.TemplateViewMode = (int)mode;
                OnViewModeChanged();
            }
        }

        /// <summary>
        /// This method is used to get DataViewMode.
        /// </summary>
        /// <returns>data view mode.</returns>
        public static DataViewMode GetDataViewMode()
        {
            // The mode is stored as an int. Enum.Parse accepts any numeric string, so a stored
            // number that names no member gives an undefined mode, for which GetDataViewCollection
            // returns null.
            return (DataViewMode)Enum.Parse(typeof(DataViewMode), PBEnvironment.TemplateViewMode.ToString());
        }

        /// <summary>
        /// This method is used to regist the view mode changed event.
        /// </summary>
        /// <param name="handler">view mode changed event handler.</param>
        public static void RegisteViewModeChanged(ViewModeChangedEventHandler handler)
        {
            if (handler != null)
            {
                ViewModeChanged += new ViewModeChangedEventHandler(handler);
            }
        }

        /// <summary>
        /// This method is used to unregist the view mode changed event.
        /// </summary>
        /// <param name="handler">view mode changed event handler.</param>
        public static void UnRegisteViewModeChanged(ViewModeChangedEventHandler handler)
        {
            if (handler != null)
            {
                ViewModeChanged -= new ViewModeChangedEventHandler(handler);
            }
        }

        /// <summary>
        /// This event indicates view mode changed event.
        /// </summary>
        private static event ViewModeChangedEventHandler ViewModeChanged;

        /// <summary>
        /// This method is used to trigger view mode changed event.
        /// </summary>
        private static void OnViewModeChanged()
        {
            ViewModeChangedEventArgs args = new ViewModeChangedEventArgs(GetDataViewMode());
            if (null != ViewModeChanged)
            {
                ViewModeChanged(args);
            }
        }

        /// <summary>
        /// This method is used to sort template.
        /// </summary>
        /// <param name="sortPath">sort path.</param>
        /// <param name="mode">template sort mode.</param>
        public static void SortTemplate(string sortPath, ItemCollection collection, TemplateSortMode mode)
        {
            if (string.IsNullOrEmpty(sortPath))
            {
                return;
            }

            if (collection == null)
            {
                return;
            }

            TemplateSortManager.SortTemplate(sortPath, collection, mode);
        }

        /// <summary>
        /// This method is used to save sort info to file.
        /// </summary>
        public static void SaveSort(ItemCollection collection)
        {
            TemplateSortManager.SaveSort(collection);
        }

        /// <summary>
        /// This method is used to re sort template.
        /// </summary>
        public static void ReSoreSort(ItemCollection collection)
        {
            TemplateSortManager.ReSoreSort(collection);
        }

        /// <summary>
        /// This method is used to bind music play window to Border of a main window.
        /// </summary>
        /// <param name="playBorder">Border of a mian window.</param>
        public static void BindMusicPlayWindow(Border playBorder)
        {
            m_musicPlayBorder = playBorder;
        }

        /// <summary>
        /// This method is used to get music file play handler, command and window.
        /// </summary>
        /// <param name="fileName">music file name.</param>
        /// <param name="playHandler">the template player handler.</param>
        /// <param name="playCommand">the template player command.</param>
        public static void GetMusicFilePlayer(string fileName, out PreviewHandler playHandler, out PreviewCommand playCommand)
        {
            if (m_musicPlayBorder == null)
            {
                playHandler = null;
                playCommand = null;
                return;
            }

            // Get file player operator.
            m_pPreviewOperator = PbPreviewMgr.GetFilePlayer(fileName);
            if (m_pPreviewOperator != null)
            {
                playHandler = m_pPreviewOperator.PlayHandler;
                playCommand = m_pPreviewOperator.Operate;

                // Replaces whatever the music border showed before.
                m_musicPlayBorder.Child = m_pPreviewOperator.Window;
            }
            else
            {
                playHandler = null;
                playCommand = null;
            }
        }

        /// <summary>
        /// This method is used to release the music play window.
        /// </summary>
        /// <param name="playCommand">IPreviewCommand obj.</param>
        /// <param name="playHandler">IPreviewHandler obj.</param>
        public static void ReleaseMusicPlayWindow(PreviewCommand playCommand, PreviewHandler playHandler)
        {
            PbPreviewMgr.ReleasePreviewOperator(playCommand, playHandler, m_musicPlayBorder);
        }

        /// <summary>
        /// This method is used to check template is accessed by disc or not.
        /// </summary>
        /// <returns>true: accessed; false: not accessed.</returns>
        public static bool IsTemplateAccessed()
        {
            bool bAccessed = false;
            if (m_categoryCollection == null)
            {
                return bAccessed;
            }

            int templateCategories = 0;
            for (int i = 0; i < m_categoryCollection.Count; ++i)
            {
                ICategory category = m_categoryCollection[i];
                if (category.Count != 0)
                {
                    // True when the disc category holds templates and disc templates are not
                    // disabled, or as soon as a second non-empty category is seen. Example: counts
                    // 4, 0, 2 without the disc category give true at the third category; a single
                    // non-empty category gives false. Empty categories, the disc one included, are
                    // skipped.
                    if (DISC_GUID == category.Id && PBEnvironment.DisableDiscTemplate == 0)
                    {
                        bAccessed = true;
                        break;
                    }
                    templateCategories++;
                    if (templateCategories > 1)
                    {
                        bAccessed = true;
                        break;
                    }
                }
            }
            return bAccessed;
        }

        public const int TEMPLATESELECTEDINDEX_DEFAULT = 1;
        private const string DISC_GUID = "3D5413E3-EFC4-4c1c-84C4-B1A2B993342E";
        private const int DISC_DISPLAY = 0;
    }
}
