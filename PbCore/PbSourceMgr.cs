/*
 * Keeps, in static fields, the ordered list of timeline entries that the story board, comment
 * editor and seek bar read, and the current entry they step through. GetSourceCollection fills the
 * list when it is empty, from the timeline objects sorted by start time, then merges template
 * titles by in point and renumbers every Index. Comment and style edits are staged in hashtables
 * and later committed by SaveTitleCollection or rolled back by UndoTitleCollection under one lock.
 * Thumbnails come from a queued background command that a ManualResetEvent limits to one at a
 * time; the switch methods move materials between video entries and then attach thumbnails again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading;
using System.Windows.Threading;

namespace PbCore
{
    /// <summary>
    /// Every member is static, so one list, one current entry and one set of staging tables are
    /// shared by all callers; ClearOldCollection drops the lists so the next GetSourceCollection or
    /// GetSeekbarCollection call builds them again from the current project.
    /// </summary>
    public class PbSourceMgr : PbManagerBase
    {
        /// <summary>
        /// Key handed to WndWaitHook.GetWaitHook by the ListView overload of AttachImage to force
        /// the wait cursor on, and by the task-end handler to turn it off again.
        /// </summary>
        public static string winkey = "DTlineWindowKey";
        /// <summary>
        /// Box for the thumbnail that SetBeginFrame requests after moving the start frame; the
        /// other thumbnail paths here pass their own sizes to ObtainImage.
        /// </summary>
        private const uint THUMBNAIL_MAX_WIDTH = 216;
        private const uint THUMBNAIL_MAX_HEIGHT = 128;
        private const uint THUMBNAIL_FRAME_DEFAULT = 0;

        /// <summary>
        /// Separator put between existing comment text and text appended from PMB data; it is added
        /// only when CommentInfo already has text, and its two characters count against
        /// COMMENT_MAX_LEN.
        /// </summary>
        private const string Enter = "\r\n";
        /// <summary>
        /// Upper bound on CommentInfo length after an append. The check adds existing length,
        /// separator and new text: 390 + 2 + 8 = 400 passes and is appended, while 390 + 2 + 9 =
        /// 401 fails and nothing is appended, because the new text is skipped whole rather than
        /// cut.
        /// </summary>
        private const int COMMENT_MAX_LEN = 400;
        #region Member Data
        /// <summary>
        /// ListView whose dropping is switched off while the thumbnail task runs; set only by the
        /// ListView overload of AttachImage and cleared on its dispatcher once the task ends.
        /// </summary>
        static private ListView m_lvOwner = null;
        static private UserControl m_MeterialArea = null;
        /// <summary>
        /// Entries in story-board order. Most methods address an entry through its Index, so every
        /// step that inserts or removes entries also renumbers Index to the list position and
        /// resets m_MaxIndex.
        /// </summary>
        static private SourceAdvanceCollection m_SourceAdvanceCollection = null;
        /// <summary>
        /// Seek-bar segments, each holding only a Duration; filled by BuildSeekbarCollection when
        /// empty and dropped together with the main list in ClearOldCollection.
        /// </summary>
        static private SourceAdvanceCollection m_MovieSeekBarCollection = null;
        /// <summary>
        /// Thumbnail task currently queued or running. AttachImage creates a new one only while
        /// this is null, and the task-end handler sets it back to null.
        /// </summary>
        static private SourceAttachImageTaskCommand m_SourceAttachImageCommand = null;
        static private Border m_playBorder = null;
        /// <summary>
        /// Position of the current entry, -1 until SetCurrentSource picks one; the edit navigation,
        /// GetCurrentSource and the single-entry PMB methods start from it.
        /// </summary>
        static private int m_sourceIndex = -1;
        /// <summary>
        /// Last valid position in the list, recomputed as Count - 1 after each build, title insert
        /// or title removal, and used as the upper bound by SetCurrentSource, CanInputComment and
        /// the comment navigation.
        /// </summary>
        static private int m_MaxIndex = -1;
        /// <summary>
        /// Current entry object. The comment navigation and the edit navigation both reassign it;
        /// only the edit navigation and SetCurrentSource also move m_sourceIndex.
        /// </summary>
        static private SourceAdvance m_source = null;
        static private Qualeno.DataSource.PreviewData.PreviewWindow m_previewWindow = null;
        /// <summary>
        /// Raised by the working handler when the task delivers an entry without an image while a
        /// task is active; lowered again when the task ends.
        /// </summary>
        static private bool m_attachImageError = false;
        /// <summary>
        /// Working orientation that the turn-left and turn-right methods step and
        /// UpdateSourceMaterialForEdit writes onto the edited material; a failed turn puts the
        /// previous value back.
        /// </summary>
        static private Qualeno.DataSource.ProjectData.StillOrientationEnum m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationNormal;
        /// <summary>
        /// Orientation remembered by SetOrientation and written back to the current material by
        /// RestoreOrientation.
        /// </summary>
        static private Qualeno.DataSource.ProjectData.StillOrientationEnum m_StillOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationUnset;
        /// <summary>
        /// Materials added to the project only so that a switch could take their settings; they
        /// stay listed until the thumbnail task ends, when each is removed from the project and the
        /// list is emptied.
        /// </summary>
        static private List<Qualeno.DataSource.ProjectData.IMaterial> m_materialsToDeleted = new List<Qualeno.DataSource.ProjectData.IMaterial>();
        /// <summary>
        /// Baseline deep copies of titles keyed by the entry position as an int; CloneComment
        /// snapshots from here and UndoTitleCollection restores from here.
        /// </summary>
        static private Hashtable m_SourceTitleTable = new Hashtable();
        /// <summary>
        /// Positions touched since the last save or undo, mapped to the live Title objects rather
        /// than copies; SaveTitleCollection copies them into the baseline and UndoTitleCollection
        /// walks them to roll back.
        /// </summary>
        static private Hashtable m_SourceTitleTableTempClone = new Hashtable();
        /// <summary>
        /// Stop flag for the bulk PMB loops, checked before each entry is handled.
        /// </summary>
        static private bool m_bIsClosedTxtDlg = false;
        #endregion
        /// <summary>
        /// Serializes the PMB appends with SaveTitleCollection and UndoTitleCollection, so a commit
        /// or rollback never runs while comments are being appended.
        /// </summary>
        static private object lockObject = new object();
        /// <summary>
        /// Starts signalled. AttachImage waits on it and resets it before queuing a task, and the
        /// task-end handler sets it, so a second AttachImage call blocks its thread until the
        /// running task has finished.
        /// </summary>
        static private ManualResetEvent m_waitHandle = new ManualResetEvent(true);
        /// <summary>
        /// First snapshot of each title taken before its comment or style changed; CloneComment
        /// writes only when the key is absent, so later changes to the same position keep the
        /// oldest state for undo.
        /// </summary>
        static private Hashtable m_SourceComment = new Hashtable();
        /// <summary>
        /// Marks positions whose snapshot text size SetOriginalTextSize has already replaced; only
        /// the presence of the key matters.
        /// </summary>
        static private Hashtable m_SourceCommentTextSize = new Hashtable();
        /// <summary>
        ///  analysis source windows change event
        /// </summary>
        static private event SourceMovePrevEventHandler SourceMovePrev;

        /// <summary>
        ///  analysis source windows change event
        /// </summary>
        static private event SourceMoveNextEventHandler SourceMoveNext;

        /// <summary>
        ///  when materails replace end, at the same time update the ui
        /// </summary>
        static private event MaterialReplaceFinishedEventHandler MaterialReplaceFinished;
        /// <summary>
        /// Null handlers are ignored here and in the other register methods. The events are static,
        /// so a subscriber stays referenced by this class until it is removed with the matching
        /// unregister method.
        /// </summary>
        static public void RegisteSourceMovePrevEvent(SourceMovePrevEventHandler handler)
        {
            if (!(null == handler))
            {
                SourceMovePrev += handler;
            }
        }
        static public void UnRegisteSourceMovePrevEvent(SourceMovePrevEventHandler handler)
        {
            if (!(null == handler))
            {
                SourceMovePrev -= handler;
            }
        }
        static public void RegisteSourceMoveNextEvent(SourceMoveNextEventHandler handler)
        {
            if (!(null == handler))
            {
                SourceMoveNext += handler;
            }

        }
        static public void UnRegisteSourceMoveNextEvent(SourceMoveNextEventHandler handler)
        {
            if (!(null == handler))
            {
                SourceMoveNext -= handler;
            }
        }
        static public void RegisteMaterialReplaceFinishedEvent(MaterialReplaceFinishedEventHandler handler)
        {
            if (!(null == handler))
            {
                MaterialReplaceFinished += handler;
            }
        }
        static public void UnRegisteMaterialReplaceFinishedEvent(MaterialReplaceFinishedEventHandler handler)
        {
            if (!(null == handler))
            {
                MaterialReplaceFinished -= handler;
            }
        }

        /// <summary>
        /// Raises the event on the calling thread; each handler finishes before control returns to
        /// the navigation or replace method that called this.
        /// </summary>
        static private void OnSourceMovePrev(SourceMoveEventArgs e)
        {
            if (null != SourceMovePrev)
            {
                SourceMovePrev(e);
            }
        }
        static private void OnSourceMoveNext(SourceMoveEventArgs e)
        {
            if (null != SourceMoveNext)
            {
                SourceMoveNext(e);
            }
        }
        static private void OnMaterialReplaceFinished(MaterialReplaceFinishedEventArgs e)
        {
            if (null != MaterialReplaceFinished)
            {
                MaterialReplaceFinished(e);
            }
        }
        /// <summary>
        /// Creates the list on first use and fills it only when the project's timeline has been
        /// made and the list is empty, so later calls return the same filled list. Timeline entries
        /// are built first, then template titles are merged by in point, which relies on the start
        /// frames the build step set.
        /// </summary>
        static public SourceAdvanceCollection GetSourceCollection()
        {
            if (m_SourceAdvanceCollection == null)
                m_SourceAdvanceCollection = new SourceAdvanceCollection();
            if (PbProjectMgr.IsTimelineMaked &&
                (m_SourceAdvanceCollection.Count == 0)
                )
            {
                BuildSourceAdvanceCollection();
                InsertTitleToSourceCollection(PbTemplateMgr.GetCurrentTemplate());
            }
            return m_SourceAdvanceCollection;
        }

        /// <summary>
        /// Produces one deep copy per entry in list order, with null where an entry has no title,
        /// so the result lines up by position with what UndoTitleCollection(List) later writes
        /// back.
        /// </summary>
        static public void CloneTitleCollection(out List<Qualeno.DataSource.TemplateData.ITitle> cloneCollection)
        {
            cloneCollection = new List<Qualeno.DataSource.TemplateData.ITitle>();
            Qualeno.DataSource.TemplateData.ITitle title = null;
            foreach (SourceAdvance item in m_SourceAdvanceCollection)
            {
                CloneSourceTitle(item.Title, out title);
                cloneCollection.Add(title);
            }
        }

        /// <summary>
        /// Replaces the baseline copy for one position with a fresh deep copy of the given title.
        /// </summary>
        static public void CloneTitleCollection(Qualeno.DataSource.TemplateData.ITitle sourceTitle, int index)
        {
            Qualeno.DataSource.TemplateData.ITitle title = null;
            CloneSourceTitle(sourceTitle, out title);
            m_SourceTitleTable[index] = title;
        }

        /// <summary>
        /// Stages the given title by reference, not as a copy; the copy into the baseline happens
        /// later in SaveTitleCollection, so edits made to the object in the meantime are what gets
        /// saved. The bool only selects this overload.
        /// </summary>
        static public void CloneTitleCollection(Qualeno.DataSource.TemplateData.ITitle sourceTitle, int index, bool bTemp)
        {
            m_SourceTitleTableTempClone[index] = sourceTitle;
        }

        //根据m_SourceTitleTableTempClone修改m_SourceTitleTable(备份)
        static public void SaveTitleCollection()
        {
            // Commits staged titles: each staged position gets a new deep copy in the baseline
            // table. Copying stops at the first check showing the project changed, so positions
            // from another project never reach the baseline; the staging table and both snapshot
            // tables are emptied either way, and any exception is caught and dropped.
            Qualeno.DataSource.TemplateData.ITitle title = null;
            lock (lockObject)
            {
                try
                {
                    foreach (DictionaryEntry item in m_SourceTitleTableTempClone)
                    {
                        // The project counts as switched when IsProjectChanged is set, or when a
                        // last project uuid exists and differs from the current one ignoring case;
                        // an empty last uuid skips the uuid test.
                        if (PbProjectMgr.IsProjectChanged
                            ||
                        (!string.IsNullOrEmpty(PbProjectMgr.LastProjectUuid)
                       && !string.Equals(PbProjectMgr.LastProjectUuid, PbProjectMgr.CurrentProject.Uuid, StringComparison.CurrentCultureIgnoreCase)))
                        {
                            break;
                        }
                        CloneSourceTitle((Qualeno.DataSource.TemplateData.ITitle)item.Value, out title);
                        m_SourceTitleTable[item.Key] = title;
                    }
                    m_SourceTitleTableTempClone.Clear();
                    m_SourceComment.Clear();
                    m_SourceCommentTextSize.Clear();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Empties the baseline, staging and snapshot tables; the entry lists themselves are left
        /// untouched.
        /// </summary>
        static public void Clear()
        {
            m_SourceTitleTable.Clear();
            m_SourceTitleTableTempClone.Clear();
            m_SourceComment.Clear();
            m_SourceCommentTextSize.Clear();
        }
        /// <summary>
        /// Scans backward starting at the entry's own position and returns the nearest title
        /// position, or -1. With types Video, Title, Video, Video and an entry at 3, the scan
        /// checks 3, 2, then 1 and returns 1.
        /// </summary>
        static public int GetMinTitleIndex(SourceAdvance tempAdvance)
        {
            int minTitleIndex = -1;
            for (int i = tempAdvance.Index; i >= 0; i--)
            {
                if (m_SourceAdvanceCollection[i].Type == SourceType.Title)
                {
                    minTitleIndex = i;
                    break;
                }
            }
            return minTitleIndex;
        }

        /// <summary>
        /// Forward counterpart starting at the entry's own position; with the same list and an
        /// entry at 2, positions 2 and 3 are checked and -1 comes back.
        /// </summary>
        static public int GetMaxTitleIndex(SourceAdvance tempAdvance)
        {
            int maxTitleIndex = -1;
            for (int i = tempAdvance.Index; i < m_SourceAdvanceCollection.Count; i++)
            {
                if (m_SourceAdvanceCollection[i].Type == SourceType.Title)
                {
                    maxTitleIndex = i;
                    break;
                }
            }
            return maxTitleIndex;
        }

        /// <summary>
        /// Builds a new Title and copies the name, description, font, id, comment, used flag and
        /// the listed TitleEx style fields; other TitleEx members are not copied. A null source
        /// yields null. Strings are immutable, so sharing them keeps the copy independent, but the
        /// source must be a Title with non-null strings, or the cast or the Clone calls throw.
        /// </summary>
        static private void CloneSourceTitle(Qualeno.DataSource.TemplateData.ITitle sourceTitle, out Qualeno.DataSource.TemplateData.ITitle cloneTitle)
        {
            if (sourceTitle != null)
            {
                cloneTitle = new Qualeno.DataSource.TemplateData.Title();
                cloneTitle.Name = sourceTitle.Name.Clone() as string;
                cloneTitle.Description = sourceTitle.Description.Clone() as string;
                cloneTitle.Font = sourceTitle.Font.Clone() as string;
                cloneTitle.Id = sourceTitle.Id.Clone() as string;
                (cloneTitle as Qualeno.DataSource.TemplateData.Title).Comment = (sourceTitle as Qualeno.DataSource.TemplateData.Title).Comment.Clone() as string;
                (cloneTitle as Qualeno.DataSource.TemplateData.Title).IsUsed = (sourceTitle as Qualeno.DataSource.TemplateData.Title).IsUsed;
                // titleEx
                cloneTitle.TitleEx.TextColor = sourceTitle.TitleEx.TextColor;
                cloneTitle.TitleEx.TextSize = sourceTitle.TitleEx.TextSize;
                cloneTitle.TitleEx.EdgeColor = sourceTitle.TitleEx.EdgeColor;
                cloneTitle.TitleEx.EdgeSize = sourceTitle.TitleEx.EdgeSize;
                cloneTitle.TitleEx.ShadowColor = sourceTitle.TitleEx.ShadowColor;
                cloneTitle.TitleEx.ShadowBlur = sourceTitle.TitleEx.ShadowBlur;
                cloneTitle.TitleEx.ShadowOffsetX = sourceTitle.TitleEx.ShadowOffsetX;
                cloneTitle.TitleEx.ShadowOffsetY = sourceTitle.TitleEx.ShadowOffsetY;
                cloneTitle.TitleEx.IsBold = sourceTitle.TitleEx.IsBold;
                cloneTitle.TitleEx.IsItalic = sourceTitle.TitleEx.IsItalic;
                cloneTitle.TitleEx.IsOver = sourceTitle.TitleEx.IsOver;
            }
            else
            {
                cloneTitle = null;
            }
        }


        /// <summary>
        /// Writes the list back by position starting at 0, so it must come from
        /// CloneTitleCollection(out) on the same list layout; a null element clears that entry's
        /// Title.
        /// </summary>
        static public void UndoTitleCollection(List<Qualeno.DataSource.TemplateData.ITitle> oriCollection)
        {
            for (int i = 0; i < oriCollection.Count; i++)
            {
                SetSourceTitle(oriCollection[i], i);
            }
        }

        /// <summary>
        /// Rolls back staged edits under the lock. If IsGetCommentsFinished reports false, every
        /// staged position simply loses its Title. Otherwise each staged position is restored from
        /// the baseline, then each snapshot is applied again and copied into the baseline; the
        /// staging and snapshot tables are emptied at the end, and exceptions are dropped.
        /// </summary>
        static public void UndoTitleCollection()
        {
            lock (lockObject)
            {
                try
                {
                    if (!PbFacadeManager.CreateFacade().IsGetCommentsFinished())
                    {
                        foreach (DictionaryEntry item in m_SourceTitleTableTempClone)
                        {
                            if (PbProjectMgr.IsProjectChanged
                                ||
                            (!string.IsNullOrEmpty(PbProjectMgr.LastProjectUuid)
                           && !string.Equals(PbProjectMgr.LastProjectUuid, PbProjectMgr.CurrentProject.Uuid,
                                             StringComparison.CurrentCultureIgnoreCase)))
                            {
                                break;
                            }

                            // Passing null makes SetSourceTitle replace the entry's Title with
                            // null instead of copying fields.
                            SetSourceTitle(null, (int) item.Key);
                        }
                    }
                    else
                    {
                    foreach (DictionaryEntry item in m_SourceTitleTableTempClone)
                    {
                        if (PbProjectMgr.IsProjectChanged
                            ||
                        (!string.IsNullOrEmpty(PbProjectMgr.LastProjectUuid)
                       && !string.Equals(PbProjectMgr.LastProjectUuid, PbProjectMgr.CurrentProject.Uuid, StringComparison.CurrentCultureIgnoreCase)))
                        {
                            break;
                        }
                        SetSourceTitle(m_SourceTitleTable[item.Key] as Qualeno.DataSource.TemplateData.ITitle, (int)item.Key);
                    }
                    // Snapshots run after the baseline pass, so for a position present in both the
                    // snapshot wins, and the baseline is rebased to it so a later CloneComment
                    // starts from the same state.
                    foreach (DictionaryEntry item in m_SourceComment)
                    {
                        SetSourceTitle(m_SourceComment[item.Key] as Qualeno.DataSource.TemplateData.ITitle, (int)item.Key);
                        Qualeno.DataSource.TemplateData.ITitle title;
                        CloneSourceTitle(m_SourceComment[item.Key] as Qualeno.DataSource.TemplateData.ITitle, out title);
                        m_SourceTitleTable[item.Key] = title;
                    }
                    }
                    m_SourceTitleTableTempClone.Clear();
                    m_SourceComment.Clear();
                    m_SourceCommentTextSize.Clear();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Copies field by field into the Title object the entry already holds, so anyone keeping
        /// that object, such as the staging table, sees the restored values; the entry must already
        /// have a Title when title is non-null. A null title replaces the object with null.
        /// </summary>
        static private void SetSourceTitle(Qualeno.DataSource.TemplateData.ITitle title, int index)
        {
            if (title != null)
            {
                m_SourceAdvanceCollection[index].Title.Name = title.Name.Clone() as string;
                m_SourceAdvanceCollection[index].Title.Description = title.Description.Clone() as string;
                m_SourceAdvanceCollection[index].Title.Font = title.Font.Clone() as string;
                m_SourceAdvanceCollection[index].Title.Id = title.Id.Clone() as string;
                (m_SourceAdvanceCollection[index].Title as Qualeno.DataSource.TemplateData.Title).Comment = (title as Qualeno.DataSource.TemplateData.Title).Comment.Clone() as string;
                //修改IsUsed字段
                (m_SourceAdvanceCollection[index].Title as Qualeno.DataSource.TemplateData.Title).IsUsed =
                    (title as Qualeno.DataSource.TemplateData.Title).IsUsed;

                m_SourceAdvanceCollection[index].Title.TitleEx.TextColor = title.TitleEx.TextColor;
                m_SourceAdvanceCollection[index].Title.TitleEx.TextSize = title.TitleEx.TextSize;
                m_SourceAdvanceCollection[index].Title.TitleEx.EdgeColor = title.TitleEx.EdgeColor;
                m_SourceAdvanceCollection[index].Title.TitleEx.EdgeSize = title.TitleEx.EdgeSize;
                m_SourceAdvanceCollection[index].Title.TitleEx.ShadowColor = title.TitleEx.ShadowColor;
                m_SourceAdvanceCollection[index].Title.TitleEx.ShadowBlur = title.TitleEx.ShadowBlur;
                m_SourceAdvanceCollection[index].Title.TitleEx.ShadowOffsetX = title.TitleEx.ShadowOffsetX;
                m_SourceAdvanceCollection[index].Title.TitleEx.ShadowOffsetY = title.TitleEx.ShadowOffsetY;
                m_SourceAdvanceCollection[index].Title.TitleEx.IsBold = title.TitleEx.IsBold;
                m_SourceAdvanceCollection[index].Title.TitleEx.IsItalic = title.TitleEx.IsItalic;
                m_SourceAdvanceCollection[index].Title.TitleEx.IsOver = title.TitleEx.IsOver;

            }
            else
            {
                m_SourceAdvanceCollection[index].Title = null;
            }
        }

        /// <summary>
        /// Each title not marked unused is inserted before the first entry whose StartFrame is
        /// greater than its in point, so ties go after. With start frames 0, 300 and 600, a title
        /// at 300 passes 0 and 300 and lands before 600. Titles inserted earlier in the loop are
        /// compared too, using the StartFrame that GetSourceAdvaceByTitle gave them.
        /// </summary>
        static public void InsertTitleToSourceCollection(Qualeno.DataSource.TemplateData.Template template)
        {
            int i;
            for (i = 0; i < template.Count; i++)
            {
                Qualeno.DataSource.TemplateData.ITitle title = template[i];
                int j = 0;

                if (!title.TitleEx.TitleUnused)
                {
                    for (; j < m_SourceAdvanceCollection.Count; j++)
                    {
                        if (title.TitleEx.InOut.InPoint < m_SourceAdvanceCollection[j].StartFrame)
                        {
                            SourceAdvance source;
                            GetSourceAdvaceByTitle(title, out source);
                            m_SourceAdvanceCollection.Insert(j, source);
                            break;
                        }
                    }

                    // j equals Count only when no entry started later, so the title is appended;
                    // after an insert and break j stays below the grown Count, which prevents a
                    // second insert.
                    if (j == m_SourceAdvanceCollection.Count)
                    {
                        SourceAdvance source;
                        GetSourceAdvaceByTitle(title, out source);
                        m_SourceAdvanceCollection.Insert(j, source);
                    }
                }
            }

            // Index and TitleIndex are reset to the position, since every insert shifted the later
            // entries.
            for (i = 0; i < m_SourceAdvanceCollection.Count; i++)
            {
                m_SourceAdvanceCollection[i].Index = i;
                m_SourceAdvanceCollection[i].TitleIndex = i;
            }

            m_MaxIndex = m_SourceAdvanceCollection.Count - 1;
        }

        /// <summary>
        /// Wraps a template title as a title-type entry. In and out points are inclusive, hence the
        /// +1: in 100 and out 249 give a frame duration of 150; the time duration is computed the
        /// same way from InOutSec.
        /// </summary>
        static private void GetSourceAdvaceByTitle(Qualeno.DataSource.TemplateData.ITitle title, out SourceAdvance source)
        {
            source = new SourceAdvance();
            source.Title = title;
            source.StartPoint = title.TitleEx.InOutSec.InPoint;
            source.StartFrame = title.TitleEx.InOut.InPoint;

            source.TimelineRange.FrameBegin = title.TitleEx.InOut.InPoint;
            source.TimelineRange.FrameDuration = title.TitleEx.InOut.OutPoint - title.TitleEx.InOut.InPoint + 1;
            source.TimelineRange.TimeBegin = title.TitleEx.InOutSec.InPoint;
            source.TimelineRange.TimeDuration = title.TitleEx.InOutSec.OutPoint - title.TitleEx.InOutSec.InPoint + 1;

            source.Type = SourceType.Title;
        }

        /// <summary>
        /// Removes every title-type entry; i is stepped back after RemoveAt so the entry that
        /// slides into slot i is checked too, then positions and m_MaxIndex are rebuilt.
        /// </summary>
        static public void RemoveTitleFromSourceCollection()
        {
            for (int i = 0; i < m_SourceAdvanceCollection.Count; i++)
            {
                if (SourceType.Title == m_SourceAdvanceCollection[i].Type)
                {
                    m_SourceAdvanceCollection.RemoveAt(i);
                    i--;
                }
            }
            for (int i = 0; i < m_SourceAdvanceCollection.Count; i++)
            {
                m_SourceAdvanceCollection[i].Index = i;
                m_SourceAdvanceCollection[i].TitleIndex = i;
            }

            m_MaxIndex = m_SourceAdvanceCollection.Count - 1;
        }

        /// <summary>
        /// Appends PMB comments to every video entry that has a title, holding the lock for the
        /// whole walk. Before the first change at a position, CloneComment snapshots the baseline
        /// copy, and the live Title is staged so SaveTitleCollection or UndoTitleCollection can act
        /// on it. The walk stops early once IsClosedTxtDlg is set.
        /// </summary>
        static public void GetCommentFromPMB()
        {
            Qualeno.DataSource.PMBData.IPMBInfo pmbHelper;
            string PMBComment;
            lock (lockObject)
            {
                pmbHelper = null;
                PMBComment = string.Empty;
                for (int i = 0; i < m_SourceAdvanceCollection.Count; i++)
                {
                    if (m_bIsClosedTxtDlg)
                    {
                        break;
                    }
                    PMBComment = string.Empty;
                    if (m_SourceAdvanceCollection[i].Type == SourceType.Video && 
                        !m_SourceAdvanceCollection[i].HasNoTitle)
                    {
                        pmbHelper = PbFacadeManager.CreateHelperFacde().GetInfoFromPMB(m_SourceAdvanceCollection[i].VedioFile);
                        if ((pmbHelper != null) && (!string.IsNullOrEmpty(pmbHelper.Comment)))
                        {
                            if (!string.IsNullOrEmpty(m_SourceAdvanceCollection[i].CommentInfo))
                            {
                                PMBComment = Enter;
                            }
                            // An append that would exceed COMMENT_MAX_LEN is skipped entirely;
                            // CommentInfo must be non-null here because its Length is read.
                            if (m_SourceAdvanceCollection[i].CommentInfo.Length + PMBComment.Length + pmbHelper.Comment.Length <= COMMENT_MAX_LEN)
                            {
                                CloneComment(i);
                                m_SourceAdvanceCollection[i].CommentInfo += PMBComment + pmbHelper.Comment;

                                // Stages the live Title, not a copy; the copy for the baseline is
                                // taken in SaveTitleCollection.
                                m_SourceTitleTableTempClone[i] = m_SourceAdvanceCollection[i].Title;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Single-entry form of GetCommentFromPMB for the entry at m_sourceIndex, which must
        /// already point into the list; this form checks only the entry type before reading PMB
        /// data.
        /// </summary>
        static public void GetCurrentCommentFromPMB()
        {
            Qualeno.DataSource.PMBData.IPMBInfo pmbHelper;
            string PMBComment;
            lock (lockObject)
            {
                pmbHelper = null;
                PMBComment = string.Empty;
                if (m_SourceAdvanceCollection[m_sourceIndex].Type == SourceType.Video)
                {
                    pmbHelper = PbFacadeManager.CreateHelperFacde().GetInfoFromPMB(m_SourceAdvanceCollection[m_sourceIndex].VedioFile);
                    if ((pmbHelper != null) && (!string.IsNullOrEmpty(pmbHelper.Comment)))
                    {
                        if (!string.IsNullOrEmpty(m_SourceAdvanceCollection[m_sourceIndex].CommentInfo))
                        {
                            PMBComment = Enter;
                        }
                        if (m_SourceAdvanceCollection[m_sourceIndex].CommentInfo.Length + PMBComment.Length + pmbHelper.Comment.Length <= COMMENT_MAX_LEN)
                        {
                            //存入m_SourceComment(Hashtable)
                            CloneComment(m_sourceIndex);
                            m_SourceAdvanceCollection[m_sourceIndex].CommentInfo += PMBComment + pmbHelper.Comment;
                            m_SourceTitleTableTempClone[m_sourceIndex] = m_SourceAdvanceCollection[m_sourceIndex].Title;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Appends a date and time to each video entry with a title. The value comes from the first
        /// source that parses: the PMB date; or, when PMB info is missing or has no date, the
        /// material-pool entry with the same FilePath; and last, the entry's own material date. The
        /// text is DateTime.ToString in the current culture, and appends follow the same length,
        /// snapshot and staging rules as the comment pass.
        /// </summary>
        static public void GetDateTimeFromPMB()
        {
            Qualeno.DataSource.PMBData.IPMBInfo pmbHelper;
            DateTime DateTimeInfo;
            string PMBDateTime;
            bool GetDateTimeFlag;
            lock (lockObject)
            {
                pmbHelper = null;
                DateTimeInfo = DateTime.Now;
                PMBDateTime = string.Empty;
                GetDateTimeFlag = false;
                // Fetched once before the loop and reused for every entry's pool fallback.
                MaterialAdvanceCollection materialsCollection = PbMaterialMgr.GetMaterialCollection();
                for (int i = 0; i < m_SourceAdvanceCollection.Count; i++)
                {
                    if (m_bIsClosedTxtDlg)
                    {
                        break;
                    }
                    PMBDateTime = string.Empty;
                    GetDateTimeFlag = false;
                    if (m_SourceAdvanceCollection[i].Type == SourceType.Video && 
                        !m_SourceAdvanceCollection[i].HasNoTitle)
                    {
                        pmbHelper = PbFacadeManager.CreateHelperFacde().GetInfoFromPMB(m_SourceAdvanceCollection[i].VedioFile);
                        if ((pmbHelper != null) && (!string.IsNullOrEmpty(pmbHelper.DateTime)))
                        {
                            // A PMB date that is present but fails to parse does not lead to the
                            // pool search; only the material-date fallback below still applies.
                            if (DateTime.TryParse(pmbHelper.DateTime, out  DateTimeInfo))
                            {
                                GetDateTimeFlag = true;
                            }
                        }
                        else
                        {
                            // Each pool entry is cast to both IHelperSamurai and IMaterial, so
                            // every pool entry must implement both; the first match whose date
                            // parses wins.
                            foreach (IMaterialAdvanceBase Material in materialsCollection)
                            {
                                if (string.Equals(m_SourceAdvanceCollection[i].FilePath, ((Qualeno.HelperFacade.IHelperSamurai)Material).FilePath)
                                    && !string.IsNullOrEmpty(((Qualeno.DataSource.ProjectData.IMaterial)Material).DateTime)
                                    && DateTime.TryParse(((Qualeno.DataSource.ProjectData.IMaterial)Material).DateTime, out DateTimeInfo))
                                {
                                    GetDateTimeFlag = true;
                                    break;
                                }
                            }
                        }
                        if (!GetDateTimeFlag && !string.IsNullOrEmpty(m_SourceAdvanceCollection[i].Material.DateTime) && DateTime.TryParse(m_SourceAdvanceCollection[i].Material.DateTime, out DateTimeInfo))
                        {
                            GetDateTimeFlag = true;
                        }
                        if (GetDateTimeFlag)
                        {
                            if (!string.IsNullOrEmpty(m_SourceAdvanceCollection[i].CommentInfo))
                            {
                                PMBDateTime = Enter;
                            }
                            // The length test uses the culture-formatted string, so the same date
                            // may fit under one culture and not under another.
                            if (m_SourceAdvanceCollection[i].CommentInfo.Length + PMBDateTime.Length + DateTimeInfo.ToString().Length <= COMMENT_MAX_LEN)
                            {
                                //存入m_SourceComment(Hashtable)
                                CloneComment(i);
                                m_SourceAdvanceCollection[i].CommentInfo += PMBDateTime + DateTimeInfo.ToString();
                                m_SourceTitleTableTempClone[i] = m_SourceAdvanceCollection[i].Title;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Single-entry form of GetDateTimeFromPMB for m_sourceIndex; the pool collection is
        /// fetched only when PMB gives no date.
        /// </summary>
        static public void GetCurrentDateTimeFromPMB()
        {
            Qualeno.DataSource.PMBData.IPMBInfo pmbHelper;
            DateTime DateTimeInfo;
            string PMBDateTime;
            bool GetDateTimeFlag;
            lock (lockObject)
            {
                pmbHelper = null;
                DateTimeInfo = DateTime.Now;
                PMBDateTime = string.Empty;
                GetDateTimeFlag = false;
                if (m_SourceAdvanceCollection[m_sourceIndex].Type == SourceType.Video && 
                    !m_SourceAdvanceCollection[m_sourceIndex].HasNoTitle)
                {
                    pmbHelper = PbFacadeManager.CreateHelperFacde().GetInfoFromPMB(m_SourceAdvanceCollection[m_sourceIndex].VedioFile);
                    if ((pmbHelper != null) && (!string.IsNullOrEmpty(pmbHelper.DateTime)))
                    {
                        if (DateTime.TryParse(pmbHelper.DateTime, out  DateTimeInfo))
                        {
                            GetDateTimeFlag = true;
                        }
                    }
                    else
                    {
                        MaterialAdvanceCollection materialsCollection = PbMaterialMgr.GetMaterialCollection();
                        foreach (IMaterialAdvanceBase Material in materialsCollection)
                        {
                            if (string.Equals(m_SourceAdvanceCollection[m_sourceIndex].FilePath, ((Qualeno.HelperFacade.IHelperSamurai)Material).FilePath)
                                && !string.IsNullOrEmpty(((Qualeno.DataSource.ProjectData.IMaterial)Material).DateTime)
                                && DateTime.TryParse(((Qualeno.DataSource.ProjectData.IMaterial)Material).DateTime, out DateTimeInfo))
                            {
                                GetDateTimeFlag = true;
                                break;
                            }
                        }
                    }
                    if (!GetDateTimeFlag && !string.IsNullOrEmpty(m_SourceAdvanceCollection[m_sourceIndex].Material.DateTime) && DateTime.TryParse(m_SourceAdvanceCollection[m_sourceIndex].Material.DateTime, out DateTimeInfo))
                    {
                        GetDateTimeFlag = true;
                    }
                    if (GetDateTimeFlag)
                    {
                        if (!string.IsNullOrEmpty(m_SourceAdvanceCollection[m_sourceIndex].CommentInfo))
                        {
                            PMBDateTime = Enter;
                        }
                        if (m_SourceAdvanceCollection[m_sourceIndex].CommentInfo.Length + PMBDateTime.Length + DateTimeInfo.ToString().Length <= COMMENT_MAX_LEN)
                        {
                            //存入m_SourceComment(Hashtable)
                            CloneComment(m_sourceIndex);
                            m_SourceAdvanceCollection[m_sourceIndex].CommentInfo += PMBDateTime + DateTimeInfo.ToString();
                            m_SourceTitleTableTempClone[m_sourceIndex] = m_SourceAdvanceCollection[m_sourceIndex].Title;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overrides the snapshot's text size for a position at most once, and only when a snapshot
        /// exists, so the first call after a change sets the size that undo will restore. A null
        /// snapshot throws inside the try and is dropped.
        /// </summary>
        static public void SetOriginalTextSize(int commentIndex, ulong textSize)
        {
            try
            {
                if ( m_SourceComment.ContainsKey(commentIndex) && (! m_SourceCommentTextSize.ContainsKey(commentIndex)))
                {
                    ((Qualeno.DataSource.TemplateData.ITitle)m_SourceComment[commentIndex]).TitleEx.TextSize = textSize;
                    m_SourceCommentTextSize[commentIndex] = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Spreads one style attribute, or all of them, from the video entry at commentIndex to
        /// every other video entry whose title has the same in and out frames. The source's current
        /// title becomes its baseline, and each matching entry is snapshotted and baselined before
        /// it changes, so undo can restore it.
        /// </summary>
        static public void UpdateSameComment(int commentIndex, FontInfoType type) 
        { 
            SourceAdvance tempSource = null;
            if (m_SourceAdvanceCollection[commentIndex].Type == SourceType.Video &&
                m_SourceAdvanceCollection[commentIndex].HasNoTitle == false)
            {
                ulong firstInInSec = m_SourceAdvanceCollection[commentIndex].Title.TitleEx.InOut.InPoint;
                ulong firstOutInSec = m_SourceAdvanceCollection[commentIndex].Title.TitleEx.InOut.OutPoint;
                //default
                string font = m_SourceAdvanceCollection[commentIndex].Title.Font;
                bool Bold = m_SourceAdvanceCollection[commentIndex].Title.TitleEx.IsBold;
                bool Italic = m_SourceAdvanceCollection[commentIndex].Title.TitleEx.IsItalic;
                ulong textSize = m_SourceAdvanceCollection[commentIndex].Title.TitleEx.TextSize;
                ulong textColor = m_SourceAdvanceCollection[commentIndex].Title.TitleEx.TextColor;
                ulong shadowColor = m_SourceAdvanceCollection[commentIndex].Title.TitleEx.ShadowColor;
                CloneTitleCollection(m_SourceAdvanceCollection[commentIndex].Title, commentIndex);

                // Walks from the start of the list and stops at the first video entry whose title
                // starts after the source's, which assumes the list is ordered by in point.
                for (int i = 0; i < m_SourceAdvanceCollection.Count; i++)
                {

                    tempSource = m_SourceAdvanceCollection[i];
                    if (tempSource.Type == SourceType.Video && tempSource.HasNoTitle == false)
                    {
                        // Matching needs both in and out points equal; an equal in point with a
                        // different out point is neither changed nor a reason to stop.
                        if ((commentIndex != i) &&
                            (firstInInSec == tempSource.Title.TitleEx.InOut.InPoint) &&
                            (firstOutInSec == tempSource.Title.TitleEx.InOut.OutPoint))
                        {
                            //克隆同一标题的修改
                            CloneComment(tempSource.Title, i);
                            CloneTitleCollection(tempSource.Title, i);
                            // Font, Blod, Italic, FontSize, FontColor and ShadowColor copy one
                            // value; All copies the six together; any other value changes nothing,
                            // though the snapshot and baseline were already taken.
                            switch ((FontInfoType)type)
                            {
                                case FontInfoType.Font:
                                    tempSource.Title.Font = font;
                                    break;
                                case FontInfoType.Blod:
                                    tempSource.Title.TitleEx.IsBold = Bold;
                                    break;
                                case FontInfoType.Italic:
                                    tempSource.Title.TitleEx.IsItalic = Italic;
                                    break;
                                case FontInfoType.FontSize:
                                    tempSource.Title.TitleEx.TextSize = textSize;
                                    break;
                                case FontInfoType.FontColor:
                                    tempSource.Title.TitleEx.TextColor = textColor;
                                    break;
                                case FontInfoType.ShadowColor:
                                    tempSource.Title.TitleEx.ShadowColor = shadowColor;
                                    break;
                                case FontInfoType.All:
                                    tempSource.Title.Font = font;
                                    tempSource.Title.TitleEx.IsBold = Bold;
                                    tempSource.Title.TitleEx.IsItalic = Italic;
                                    tempSource.Title.TitleEx.TextSize = textSize;
                                    tempSource.Title.TitleEx.TextColor = textColor;
                                    tempSource.Title.TitleEx.ShadowColor = shadowColor;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (tempSource.Title.TitleEx.InOut.InPoint > firstInInSec)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the seek-bar list only when the timeline is made and the list is empty, then
        /// calls PbMaterialMgr.RefreshPtListen after the build.
        /// </summary>
        static public SourceAdvanceCollection GetSeekbarCollection()
        {
            // This method for seek bar.
            if (m_MovieSeekBarCollection == null)
                m_MovieSeekBarCollection = new SourceAdvanceCollection();

            if (PbProjectMgr.IsTimelineMaked && m_MovieSeekBarCollection.Count == 0)
            {
                BuildSeekbarCollection();

                PbMaterialMgr.RefreshPtListen();
            }

            return m_MovieSeekBarCollection;
        }

        /// <summary>
        /// Snapshots the baseline copy for a position; the first call per position wins. A position
        /// missing from the baseline makes the Hashtable return null, so a null snapshot is stored.
        /// </summary>
        static public void CloneComment(int index)
        {
            if (!m_SourceComment.ContainsKey(index))
            {
                Qualeno.DataSource.TemplateData.ITitle title;
                CloneSourceTitle((m_SourceTitleTable[index] as Qualeno.DataSource.TemplateData.ITitle), out title);
                m_SourceComment[index] = title;
            }
        }

        /// <summary>
        /// Same first-call rule as the overload above, but snapshots the given title instead of the
        /// baseline.
        /// </summary>
        static public void CloneComment(Qualeno.DataSource.TemplateData.ITitle originalTitle, int index)
        {
            if (!m_SourceComment.ContainsKey(index))
            {
                Qualeno.DataSource.TemplateData.ITitle title;
                CloneSourceTitle(originalTitle, out title);
                m_SourceComment[index] = title;
            }
        }
        /// <summary>
        /// Turns the sorted start points into segment lengths: a lead-in up to the first start, the
        /// gaps between consecutive starts with zero gaps dropped, and the tail up to the movie
        /// length. Starts 0, 5000, 5000 and 12000 with length 20000 give 0, 5000, 7000 and 8000;
        /// the lead-in is kept even when zero. The subtraction is unsigned, so starts must be
        /// ascending and within the movie length.
        /// </summary>
        static private void BuildSeekbarCollection()
        {
            if (m_SourceAdvanceCollection.Count == 0)
            {
                return;
            }

            long projLength = PbProjectMgr.CurrentMovieLength;

            // A movie length of zero leaves the list empty, so the next GetSeekbarCollection call
            // tries to build it again.
            if (0 == projLength)
            {
                return;
            }

            ulong tempPoint = 0;

            SourceAdvance seekbar = new SourceAdvance();

            tempPoint = m_SourceAdvanceCollection[0].StartPoint;

            seekbar.Duration = tempPoint;

            m_MovieSeekBarCollection.Add(seekbar);

            int i;
            SourceAdvance tempSeekbar;

            for (i = 0; i < m_SourceAdvanceCollection.Count - 1; i++)
            {
                tempSeekbar = new SourceAdvance();

                tempPoint = m_SourceAdvanceCollection[i + 1].StartPoint - m_SourceAdvanceCollection[i].StartPoint;

                if (0 < tempPoint)
                {
                    tempSeekbar.Duration = tempPoint;

                    m_MovieSeekBarCollection.Add(tempSeekbar);
                }
            }

            SourceAdvance endSeekbar = new SourceAdvance();

            tempPoint = (ulong)projLength - m_SourceAdvanceCollection[m_SourceAdvanceCollection.Count - 1].StartPoint;

            endSeekbar.Duration = tempPoint;

            m_MovieSeekBarCollection.Add(endSeekbar);
        }


        /// <summary>
        /// Creates one entry per timeline object through the factory and insertion-sorts by
        /// StartPoint; an equal start goes after those already present, keeping timeline order
        /// among ties. Starts 3000, 1000, 3000 end up as 1000, the first 3000, then the second.
        /// Duration takes the frame duration, while StartPoint takes the time begin and StartFrame
        /// the frame begin.
        /// </summary>
        static private void BuildSourceAdvanceCollection()
        {
            int iSourceCount = PbProjectMgr.CurrentProject.TimelineObject.Count;

            for (int i = 0; i < iSourceCount; i++)
            {
                SourceAdvance source = SourceAdvanceFactory.CreateSourceAdvance(i);

                source.Duration = PbProjectMgr.CurrentProject.TimelineObject[i].TimelineRange.FrameDuration;
                source.StartPoint = PbProjectMgr.CurrentProject.TimelineObject[i].TimelineRange.TimeBegin;
                source.StartFrame = PbProjectMgr.CurrentProject.TimelineObject[i].TimelineRange.FrameBegin;

                if (0 == m_SourceAdvanceCollection.Count)
                {
                    //No item, add it directly
                    m_SourceAdvanceCollection.Add(source);
                }
                else
                {
                    //Insert item by order of startpoint
                    for (int j = 0; j < m_SourceAdvanceCollection.Count; j++)
                    {
                        // Strictly less-than, so an entry moves ahead only of later starts;
                        // reaching the last slot without that means append.
                        if (source.StartPoint < m_SourceAdvanceCollection[j].StartPoint)
                        {
                            m_SourceAdvanceCollection.Insert(j, source);
                            break;
                        }
                        else
                        {
                            if (j == m_SourceAdvanceCollection.Count - 1)
                            {
                                m_SourceAdvanceCollection.Add(source);
                                break;
                            }

                            else
                            {
                                continue;
                            }
                        }
                    }
                }
            }

            //Set index and title index
            for (int i = 0; i < m_SourceAdvanceCollection.Count; i++)
            {
                m_SourceAdvanceCollection[i].Index = i;
                m_SourceAdvanceCollection[i].TitleIndex = i;
            }

            m_MaxIndex = m_SourceAdvanceCollection.Count - 1;
        }

        /// <summary>
        /// Shrinks the material size by GetImageAspect to fit a 118 by 50 box and requests frame 0
        /// at that size. A 1920 by 1080 material gives factor 21.6 and a request of 88 by 50 after
        /// the uint cast. Engine failures show an error message and leave ImageSource as it was.
        /// </summary>
        static public void AttachImage(SourceAdvance item)
        {
            if (null != item)
            {

                if (item.Material != null)
                {
                    double imageaspect = GetImageAspect(item.Material);
                    double width = (double)(item.Material.Width / imageaspect);
                    double height = (double)(item.Material.Height / imageaspect);

                    Qualeno.DataSource.ProjectData.IThumbnailImage pThumbnail = null;

                    try
                    {
                        pThumbnail = PbManagerBase.Instance.EngineFacade.ObtainImage(item.Material, 0, (uint)width, (uint)height);
                    }
                    catch (Qualeno.EngineFacade.FacadeException fEx)
                    {
                        ErrorCase.ShowErrorMessage(fEx.ErrorID);
                    }

                    if (pThumbnail != null)
                    {
                        item.ImageSource = pThumbnail.WeakImage.Target as ImageSource;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the larger of width / 118 and height / 50, but never below 1, so small pictures
        /// are not enlarged. A 100 by 40 picture gives 0.85 and 0.8, so 1 is returned and it keeps
        /// its size.
        /// </summary>
        static public double GetImageAspect(Qualeno.DataSource.ProjectData.IMaterial material)
        {
            double widthAspect = (double)material.Width / (118);
            double heighAspect = (double)material.Height / (50);

            double imageAspect = widthAspect > heighAspect ? widthAspect : heighAspect;

            if (imageAspect > 1)
            {
                return imageAspect;
            }

            return 1;
        }

        /// <summary>
        /// Fetches a 118 by 50 thumbnail without touching the list. Still images use frame 0;
        /// videos use the middle of the active range, falling back to its first frame when that
        /// lies past the material's frame count: begin 100 and duration 51 give frame 125. The
        /// decoder state is set to PREVIEW before the video request and back to NORMAL after it;
        /// exceptions yield null.
        /// </summary>
        static public Qualeno.DataSource.ProjectData.IThumbnailImage AttachImageNotInCollection(SourceAdvance item)
        {
            if (null != item && item.Material != null)
            {
                Qualeno.DataSource.ProjectData.IThumbnailImage pThumbnail = null;

                try
                {
                    if (Qualeno.DataSource.ProjectData.MaterialType.IMAGE == item.Material.Type)
                    {
                        pThumbnail = PbManagerBase.Instance.EngineFacade.ObtainImage(item.Material, 0, 118, 50);
                    }
                    else if (Qualeno.DataSource.ProjectData.MaterialType.VIDEO == item.Material.Type)
                    {
                        item.Material.DecoderState = Qualeno.DataSource.ProjectData.MaterialState.PREVIEW;

                        ulong frame = item.Source.ActiveRange.FrameBegin + item.Source.ActiveRange.FrameDuration / 2;

                        if (frame > item.Source.Material.FrameNum)
                        {
                            frame = item.Source.ActiveRange.FrameBegin;
                        }

                        pThumbnail = PbManagerBase.Instance.EngineFacade.ObtainImage(item.Material, frame, 118, 50);
                        item.Material.DecoderState = Qualeno.DataSource.ProjectData.MaterialState.NORMAL;
                    }
                }
                catch
                {
                }

                return pThumbnail;
            }

            return null;
        }

        /// <summary>
        /// Video-only thumbnail at a caller-chosen frame and size, with extra arguments passed
        /// straight to ObtainImage; still images and any exception give null.
        /// </summary>
        static public Qualeno.DataSource.ProjectData.IThumbnailImage AttachAnimationImage(SourceAdvance item, ulong frame, uint width, uint height, params object[] args)
        {
            if (null != item && item.Material != null)
            {
                Qualeno.DataSource.ProjectData.IThumbnailImage pThumbnail = null;

                try
                {
                    if (Qualeno.DataSource.ProjectData.MaterialType.IMAGE == item.Material.Type)
                    {
                        return null;
                    }
                    else if (Qualeno.DataSource.ProjectData.MaterialType.VIDEO == item.Material.Type)
                    {
                        pThumbnail = PbManagerBase.Instance.EngineFacade.ObtainImage(item.Material, frame, width, height, args);
                    }
                }
                catch
                {
                }

                return pThumbnail;
            }

            return null;
        }

        /// <summary>
        /// Pauses the running thumbnail task, if any; ResumeAttachImage below continues it through
        /// the command's Rusume method.
        /// </summary>
        static public void SuspendAttachImage()
        {
            if (m_SourceAttachImageCommand != null)
            {
                m_SourceAttachImageCommand.Suspend();
            }
        }

        static public void ResumeAttachImage()
        {
            if (null != m_SourceAttachImageCommand)
            {
                m_SourceAttachImageCommand.Rusume();
            }
        }

        /// <summary>
        /// Resumes first so that a suspended task is running again when Stop reaches it.
        /// </summary>
        static public void StopAttachImage()
        {
            ResumeAttachImage();
            if (null != m_SourceAttachImageCommand)
                m_SourceAttachImageCommand.Stop();
        }

        /// <summary>
        /// Blocks until no thumbnail task is running, then resets the handle before building the
        /// command so other callers block in turn. Both handlers are attached before the command is
        /// queued, so no progress or end event is missed.
        /// </summary>
        static public void AttachImage(int startIndex, int Count)
        {
            m_waitHandle.WaitOne();
            if (null == m_SourceAttachImageCommand)
            {
                m_waitHandle.Reset();
                m_SourceAttachImageCommand = new SourceAttachImageTaskCommand(m_SourceAdvanceCollection, startIndex, Count);
                m_SourceAttachImageCommand.TaskWorking += new TaskWorkingEventHandler(command_TaskWorking);
                m_SourceAttachImageCommand.TaskWorkEnded += new TaskWorkEndedEventHandler(m_SourceAttachImageCommand_TaskWorkEnded);

                ThreadTaskManager.Instance.AddCommand(m_SourceAttachImageCommand);
            }
        }

        /// <summary>
        /// Same as the plain overload, but also blocks drops on the list view, forces the wait
        /// cursor and disables MeterialArea; the task-end handler undoes all three on the list
        /// view's dispatcher.
        /// </summary>
        static public void AttachImage(int startIndex, int Count, ListView lvOwner)
        {
            m_waitHandle.WaitOne();
            if (null == m_SourceAttachImageCommand)
            {
                m_waitHandle.Reset();
                m_lvOwner = lvOwner;
                if (m_lvOwner != null)
                {
                    m_lvOwner.AllowDrop = false;
                    WndWaitHook.GetWaitHook(winkey).IsAwaysWait = true;
                    WndWaitHook.GetWaitHook(winkey).ChangeWaitCursor(true);
                    if (MeterialArea != null)
                    {
                        MeterialArea.IsEnabled = false;
                    }
                }
                m_SourceAttachImageCommand = new SourceAttachImageTaskCommand(m_SourceAdvanceCollection, startIndex, Count);
                m_SourceAttachImageCommand.TaskWorking += new TaskWorkingEventHandler(command_TaskWorking);
                m_SourceAttachImageCommand.TaskWorkEnded += new TaskWorkEndedEventHandler(m_SourceAttachImageCommand_TaskWorkEnded);

                ThreadTaskManager.Instance.AddCommand(m_SourceAttachImageCommand);
            }
        }

        /// <summary>
        /// Runs when the thumbnail task finishes. It clears the command, removes every temporary
        /// material gathered during switches, and signals the handle so a waiting AttachImage can
        /// proceed. WPF elements may only be used on the thread that owns them, so the list-view
        /// restore is posted asynchronously through its Dispatcher; the inner null check covers a
        /// restore an earlier posted callback already did.
        /// </summary>
        static private void m_SourceAttachImageCommand_TaskWorkEnded(object sender, TaskWorkEndedEventArgs e)
        {
            m_attachImageError = false;
            m_SourceAttachImageCommand = null;
            foreach (Qualeno.DataSource.ProjectData.IMaterial material in m_materialsToDeleted)
            {
                PbManagerBase.Instance.EngineFacade.RemoveMaterial(PbProjectMgr.CurrentProject, material);
            }
            m_materialsToDeleted.Clear();
            m_waitHandle.Set();
            if (null != m_lvOwner)
            {
                m_lvOwner.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    if (null != m_lvOwner)
                    {
                        m_lvOwner.AllowDrop = true;
                        m_lvOwner = null;
                        WndWaitHook.GetWaitHook(winkey).IsAwaysWait = false;
                        WndWaitHook.GetWaitHook(winkey).ChangeWaitCursor(false);
                        if (MeterialArea != null)
                        {
                            MeterialArea.IsEnabled = true;
                        }
                    }
                }));
            }
        }
        /// <summary>
        /// Applies one result of the thumbnail task. A missing image while a task exists raises the
        /// error flag. A weak image is used as is. A strong image for a still picture that is
        /// NvJPS, or not original 3D yet with a TreeDFrameStructure other than NoTreeD, is squeezed
        /// to half width by RunGetThumbnail before being assigned.
        /// </summary>
        static private void command_TaskWorking(object sender, TaskWorkingEventArgs e)
        {
            SourceAttachImageTaskEventArgs eventArgs = (SourceAttachImageTaskEventArgs)e;
            if (null == eventArgs.Image && null != m_SourceAttachImageCommand)
            {
                m_attachImageError = true;
            }
            if (null != eventArgs.Source && eventArgs.Image != null)
            {
                if (eventArgs.Image.IsWeakImage)
                {
                    eventArgs.Source.ImageSource = eventArgs.Image.WeakImage.Target as ImageSource;
                    return;
                }
                if (null != eventArgs.Source.Material
                    && null != eventArgs.Image
                    && Qualeno.DataSource.ProjectData.MaterialType.IMAGE == eventArgs.Source.Material.Type)
                {
                    if (eventArgs.Source.Material.IsNvJPS)
                    {
                        eventArgs.Image.StrongImage = RunGetThumbnail(eventArgs.Image.StrongImage, eventArgs.Source.Material.Orientation);
                    }
                    else if (!eventArgs.Source.Material.IsOriginal3D && Qualeno.DataSource.ProjectData.TreeDStructureInfoEnum.NoTreeD != eventArgs.Source.Material.TreeDFrameStructure)
                    {
                        eventArgs.Image.StrongImage = RunGetThumbnail(eventArgs.Image.StrongImage, eventArgs.Source.Material.Orientation);
                    }
                }
                eventArgs.Source.ImageSource = eventArgs.Image.StrongImage;
            }
        }
        static public void ClearImage(SourceAdvance item)
        {
            item.ImageSource = null;
        }

        /// <summary>
        /// Clears thumbnails and resets the item data of video entries in [startIndex, startIndex +
        /// Count), clamping the end to the list size: start 3 and Count 4 on a five-entry list
        /// clear 3 and 4. Title entries keep their data.
        /// </summary>
        static public void ClearImage(int startIndex, int Count)
        {
            int maxIndex = Count + startIndex;

            if (m_SourceAdvanceCollection.Count >= maxIndex)
            {
                for (int i = startIndex; i < maxIndex; i++)
                {
                    if (SourceType.Video == m_SourceAdvanceCollection[i].Type)
                    {

                        ClearImage(m_SourceAdvanceCollection[i]);
                        m_SourceAdvanceCollection[i].ResetSamuraiItemBase();
                        m_SourceAdvanceCollection[i].ResetSamuraiThumbnailItem();
                    }
                }
            }
            else
            {
                for (int i = startIndex; i < m_SourceAdvanceCollection.Count; i++)
                {
                    if (SourceType.Video == m_SourceAdvanceCollection[i].Type)
                    {

                        ClearImage(m_SourceAdvanceCollection[i]);
                        m_SourceAdvanceCollection[i].ResetSamuraiItemBase();
                        m_SourceAdvanceCollection[i].ResetSamuraiThumbnailItem();
                    }
                }
            }
        }

        /// <summary>
        /// Refills an emptied list the same way GetSourceCollection does, but without checking that
        /// the timeline is made; the list object must exist, so after ClearOldCollection use
        /// GetSourceCollection instead.
        /// </summary>
        public static void ReBuildSourceAdvanceCollection()
        {
            if (m_SourceAdvanceCollection.Count == 0)
            {
                BuildSourceAdvanceCollection();
                InsertTitleToSourceCollection(PbTemplateMgr.GetCurrentTemplate());
            }
        }

        /// <summary>
        /// Drops both lists when the main one exists; the staging tables and the current entry are
        /// left as they are.
        /// </summary>
        public static void ClearOldCollection()
        {
            if (m_SourceAdvanceCollection != null)
            {
                m_SourceAdvanceCollection = null;
                m_MovieSeekBarCollection = null;

            }

        }

        /// <summary>
        /// Moves the current entry's active start to a frame and derives the time start with
        /// integer math as frame * 1000 * FramerateBase / Framerate: frame 300 with FramerateBase
        /// 1001 and Framerate 30000 gives 10010. The pool entry, or a temporary material added and
        /// removed again, replaces the entry's material, then a 216 by 128 thumbnail at the new
        /// start becomes its image.
        /// </summary>
        public static void SetBeginFrame(ulong ulFrameBegin)
        {
            m_SourceAdvanceCollection[m_source.Index].ActiveRange.OnlyModifyRange = false;
            m_SourceAdvanceCollection[m_source.Index].ActiveRange.TimeBegin = ulFrameBegin * 1000 * m_source.Material.FramerateBase / m_source.Material.Framerate;
            m_SourceAdvanceCollection[m_source.Index].ActiveRange.FrameBegin = ulFrameBegin;
            // 找到当前的source所在的素材池
            IMaterialAdvanceBase materialadv = PbMaterialMgr.GetMaterialCollection().FindMaterial(m_SourceAdvanceCollection[m_source.Index].Material);
            // An animation pool entry is refreshed after the range change.
            if (materialadv != null && materialadv is IAnimation)
            {
                (materialadv as IAnimation).Refresh();
            }
            // 说明当前的source并不在素材池
            bool IsNeedClearMaterial = false;
            if (materialadv == null)
            {
                try
                {
                    // The file is added to the project just to obtain a material wrapper; it is
                    // removed again right after the entry takes the material.
                    Qualeno.DataSource.ProjectData.IMaterial material = PbManagerBase.Instance.EngineFacade.AddMaterial(PbProjectMgr.CurrentProject, m_SourceAdvanceCollection[m_source.Index].Material.Filename);
                    materialadv = MaterialAdvanceFactory.CreateMaterialAdvance(material);
                    IsNeedClearMaterial = true;
                }
                catch
                {
                }
            }
            if (materialadv == null)
            {
                return;
            }
            m_SourceAdvanceCollection[m_source.Index].Material = materialadv;
            if (IsNeedClearMaterial)
            {
                PbManagerBase.Instance.EngineFacade.RemoveMaterial(PbProjectMgr.CurrentProject, materialadv.Material);
            }
            Qualeno.DataSource.ProjectData.IThumbnailImage pThumbnail = null;
            try
            {
                pThumbnail = PbManagerBase.Instance.EngineFacade.ObtainImage(m_source.Material, m_source.ActiveRange.FrameBegin, THUMBNAIL_MAX_WIDTH, THUMBNAIL_MAX_HEIGHT);

                if (null != pThumbnail)
                {
                    if (pThumbnail.IsWeakImage)
                    {
                        m_SourceAdvanceCollection[m_source.Index].ImageSource = pThumbnail.WeakImage.Target as ImageSource;
                    }
                    else
                    {
                        m_SourceAdvanceCollection[m_source.Index].ImageSource = pThumbnail.StrongImage;
                    }
                }
            }
            catch (Qualeno.EngineFacade.FacadeException fEx)
            {
                ErrorCase.ShowErrorMessage(fEx.ErrorID);
            }
        }

        public static Qualeno.DataSource.ProjectData.ISource GetCurrentCommentInputSource()
        {
            if (m_source != null)
            {
                return m_source.Source;
            }
            return null;
        }

        /// <summary>
        /// Requests the full-size image at the active start; a failure shows an error and the
        /// source is still returned. The beyond flags compare m_sourceIndex with 0 and m_MaxIndex,
        /// so title entries count as neighbours here, unlike in JudgePrevIsBeyond and
        /// JudgeNextIsBeyond.
        /// </summary>
        public static Qualeno.DataSource.ProjectData.ISource GetCurrentCommentInputSource(out Qualeno.DataSource.ProjectData.IThumbnailImage imageSource, out bool NextIsBeyond, out bool PrevIsBeyond)
        {
            imageSource = null;
            PrevIsBeyond = false;
            NextIsBeyond = false;

            if (m_source == null)
            {
                return null;
            }

            try
            {
                imageSource = PbManagerBase.Instance.EngineFacade.ObtainImage(m_source.Material, m_source.ActiveRange.FrameBegin);
            }
            catch
            {
                ErrorCase.ShowErrorMessage(Qualeno.EngineFacade.ErrorId.ERR_GETIMAGE_FAILED);
            }

            if (m_sourceIndex <= 0)
            {
                PrevIsBeyond = true;
            }

            if (m_sourceIndex >= m_MaxIndex)
            {
                NextIsBeyond = true;
            }

            return m_source.Source;
        }

        /// <summary>
        /// Steps m_source one entry forward, title entries included. At or past the second-last
        /// position it jumps to the last entry and reports beyond: with m_MaxIndex 4, leaving 3
        /// goes to 4 with the flag set, leaving 2 goes to 3 without it. m_sourceIndex is not moved
        /// here. Comments can be typed when the new source has a title.
        /// </summary>
        public static Qualeno.DataSource.ProjectData.ISource MoveNextCommentInputSource(out Qualeno.DataSource.ProjectData.IThumbnailImage imageSource, out bool NextIsBeyond, out bool bCanInputComment)
        {
            imageSource = null;
            NextIsBeyond = false;
            bCanInputComment = false;

            if (m_source == null)
            {
                return null;
            }

            if (m_source.Index >= m_MaxIndex - 1)
            {
                NextIsBeyond = true;
                // An empty list leaves m_MaxIndex at -1; it is lifted to 0 before indexing.
                if (0 > m_MaxIndex)
                {
                    m_MaxIndex = 0;
                }
                m_source = m_SourceAdvanceCollection[m_MaxIndex];
            }
            else
            {
                if (-1 > m_source.Index)
                {
                    return null;
                }
                m_source = m_SourceAdvanceCollection[m_source.Index + 1];
            }

            try
            {
                imageSource = PbManagerBase.Instance.EngineFacade.ObtainImage(m_source.Material, m_source.ActiveRange.FrameBegin);
            }
            catch
            {
                ErrorCase.ShowErrorMessage(Qualeno.EngineFacade.ErrorId.ERR_GETIMAGE_FAILED);
            }

            if (m_source.Source.Title != null)
            {
                bCanInputComment = true;
            }

            return m_source.Source;
        }

        /// <summary>
        /// Steps m_source one entry back; leaving position 1 or 0 reports beyond, and position 0
        /// stays at 0. As with the forward step, m_sourceIndex is not moved, and a title on the new
        /// source enables comment input.
        /// </summary>
        public static Qualeno.DataSource.ProjectData.ISource MovePrevCommentInputSource(out Qualeno.DataSource.ProjectData.IThumbnailImage imageSource, out bool PrevIsBeyond, out bool bCanInputComment)
        {
            imageSource = null;
            PrevIsBeyond = false;
            bCanInputComment = false;
            if (m_source == null)
            {
                return null;
            }

            if(m_source.Index <= 1)
            {
                PrevIsBeyond = true;
            }

            if (m_source.Index >= 1)
            {
                if (1 > m_source.Index)
                {
                    return null;
                }
                m_source = m_SourceAdvanceCollection[m_source.Index - 1];
            }
            else
            {
                m_source = m_SourceAdvanceCollection[0];
            }

            try
            {
                imageSource = PbManagerBase.Instance.EngineFacade.ObtainImage(m_source.Material, m_source.ActiveRange.FrameBegin);
            }
            catch
            {
                ErrorCase.ShowErrorMessage(Qualeno.EngineFacade.ErrorId.ERR_GETIMAGE_FAILED);
            }

            if (m_source.Source.Title != null)
            {
                bCanInputComment = true;
            }
            return m_source.Source;
        }

        /// <summary>
        /// Border that GetSourcePlay fills with the player window; it must be bound before
        /// GetSourcePlay or ReleasePlayWindow are used.
        /// </summary>
        public static void BindPlayWindow(Border playBorder)
        {
            m_playBorder = playBorder;
        }

        /// <summary>
        /// Reports the current entry with beyond flags that skip title entries and a still flag for
        /// image materials; m_source must be set, since its Material is read.
        /// </summary>
        public static SourceAdvance GetCurrentSource(out bool IsStillPicture, out bool NextIsBeyond, out bool PrevIsBeyond)
        {
            IsStillPicture = false;

            NextIsBeyond = true;
            PrevIsBeyond = true;

            PrevIsBeyond = JudgePrevIsBeyond(m_sourceIndex);
            NextIsBeyond = JudgeNextIsBeyond(m_sourceIndex);

            if (m_source.Material != null)
            {
                Qualeno.DataSource.ProjectData.MaterialType type = m_source.Material.Type;

                if (Qualeno.DataSource.ProjectData.MaterialType.IMAGE == type)
                {
                    IsStillPicture = true;
                }
            }

            return m_source;
        }

        public static SourceAdvance GetCurrentSource()
        {
            return m_source;
        }

        public static int GetCurrentSourceIndex()
        {
            return m_sourceIndex;
        }

        /// <summary>
        /// Refreshes the story-board thumbnail of the entry being left, then moves to the next
        /// non-title entry. m_source is reassigned at each step of the scan, so when none is found
        /// it is parked on the last entry and returned without raising SourceMoveNext or moving
        /// m_sourceIndex. With types Video, Title, Title, Video and position 0, the scan lands on 3
        /// and reports beyond because nothing follows.
        /// </summary>
        public static Qualeno.DataSource.ProjectData.ISource MaterialEidtMoveNext(out bool IsStillPicture, out bool NextIsBeyond)
        {
            UpdateStoryBoard();
            IsStillPicture = false;
            NextIsBeyond = true;

            int total = m_SourceAdvanceCollection.Count - 1;
            int nextIndex = -1;

            int i = m_sourceIndex + 1;
            for (; i <= total; i++)
            {
                m_source = m_SourceAdvanceCollection[i];
                if (m_source.Type != SourceType.Title)
                {
                    nextIndex = i;
                    break;
                }
                continue;
            }

            if (-1 == nextIndex)
            {
                m_source = m_SourceAdvanceCollection[total];
                return m_source.Source;
            }

            // Computed from the new position, skipping any title entries after it.
            NextIsBeyond = JudgeNextIsBeyond(nextIndex);

            Qualeno.DataSource.ProjectData.MaterialType type = m_source.Source.Material.Type;

            if (Qualeno.DataSource.ProjectData.MaterialType.IMAGE == type)
            {
                IsStillPicture = true;
            }
            // m_sourceIndex follows only after a real move, and the event carries the still flag
            // and the new source.
            m_sourceIndex = m_source.Index;
            OnSourceMoveNext(new SourceMoveEventArgs(IsStillPicture, m_source.Source));

            return m_source.Source;
        }

        /// <summary>
        /// Mirror of MaterialEidtMoveNext: scans backward for the previous non-title entry, parks
        /// on the first entry when none exists, and raises SourceMovePrev only after a real move.
        /// </summary>
        public static Qualeno.DataSource.ProjectData.ISource MaterialEidtMovePrev(out bool IsStillPicture, out bool PrevIsBeyond)
        {
            UpdateStoryBoard();
            IsStillPicture = false;
            PrevIsBeyond = true;

            int prevIndex = -1;

            int i = m_sourceIndex - 1;
            for (; i > -1; i--)
            {
                m_source = m_SourceAdvanceCollection[i];
                if (m_source.Type != SourceType.Title)
                {
                    prevIndex = i;
                    break;
                }
                continue;
            }

            if (-1 == prevIndex)
            {
                m_source = m_SourceAdvanceCollection[0];
                return m_source.Source;
            }

            PrevIsBeyond = JudgePrevIsBeyond(prevIndex);

            Qualeno.DataSource.ProjectData.MaterialType type = m_source.Source.Material.Type;

            if (Qualeno.DataSource.ProjectData.MaterialType.IMAGE == type)
            {
                IsStillPicture = true;
            }
            m_sourceIndex = m_source.Index;
            OnSourceMovePrev(new SourceMoveEventArgs(IsStillPicture, m_source.Source));

            return m_source.Source;
        }

        /// <summary>
        /// True when every entry before the position is a title, or there is none: Video, Title at
        /// position 1 gives false, while Title, Video at position 1 gives true.
        /// </summary>
        static private bool JudgePrevIsBeyond(int sourceIndex)
        {
            SourceAdvance tempSource = null;
            bool PrevIsBeyond = true;
            for (int i = sourceIndex - 1; i > -1; i--)
            {
                tempSource = m_SourceAdvanceCollection[i];
                if (tempSource.Type != SourceType.Title)
                {
                    PrevIsBeyond = false;
                    break;
                }
            }

            return PrevIsBeyond;
        }
        /// <summary>
        /// Forward counterpart: true when nothing but titles follows the position.
        /// </summary>
        static private bool JudgeNextIsBeyond(int sourceIndex)
        {
            SourceAdvance tempSource = null;
            bool NextIsBeyond = true;
            for (int i = sourceIndex + 1; i < m_SourceAdvanceCollection.Count; i++)
            {
                tempSource = m_SourceAdvanceCollection[i];
                if (tempSource.Type != SourceType.Title)
                {
                    NextIsBeyond = false;
                    break;
                }
            }

            return NextIsBeyond;
        }
        /// <summary>
        /// Asks PbPreviewMgr for a player for the source, puts its window into the bound border in
        /// place of any previous child, and keeps its view window for GetPlayWindow. With a null
        /// source or no player both outputs stay null and the border is untouched.
        /// </summary>
        static public void GetSourcePlay(out Qualeno.DataSource.PreviewData.PreviewCommand playCommand, out Qualeno.DataSource.PreviewData.PreviewHandler playHandler, Qualeno.DataSource.ProjectData.ISource source)
        {
            playCommand = null;
            playHandler = null;
            if (source != null)
            {
                Qualeno.DataSource.PreviewData.IPreviewOperator pPreview = PbPreviewMgr.GetSourcePlayer(source);
                if (pPreview != null)
                {
                    m_playBorder.Child = (UIElement)pPreview.Window;
                    m_previewWindow = pPreview.ViewWindow;
                    playCommand = pPreview.Operate;
                    playHandler = pPreview.PlayHandler;
                }
            }
        }

        /// <summary>
        /// Hands the command, handler and border back to PbPreviewMgr; m_previewWindow keeps its
        /// last value.
        /// </summary>
        static public void ReleasePlayWindow(Qualeno.DataSource.PreviewData.PreviewCommand playCommand, Qualeno.DataSource.PreviewData.PreviewHandler playHandler)
        {
            PbPreviewMgr.ReleasePreviewOperator(playCommand, playHandler, m_playBorder);
        }

        /// <summary>
        /// Steps the preview orientation Normal, RotateLeft, RotateBD, RotateRight and back to
        /// Normal; RotateHeight, RotateUnknown and other values stay. The new value is applied to
        /// the material, frame 0 is fetched, and on success the 118 by 50 thumbnail is refreshed
        /// too. On failure the old orientation is put back in both the field and the material, and
        /// null is returned.
        /// </summary>
        static public Qualeno.DataSource.ProjectData.IThumbnailImage PreviewTurnLeftImage(SourceAdvance source)
        {
            Qualeno.DataSource.ProjectData.IThumbnailImage image = null;
            Qualeno.DataSource.ProjectData.StillOrientationEnum tempOrientation = m_PreviewOrientation;

            switch (m_PreviewOrientation)
            {
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateBD:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateRight;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateLeft:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateBD;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateRight:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationNormal;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationNormal:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateLeft;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateHeight:
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateUnknown:
                    break;
                default:
                    break;
            }

            UpdateSourceMaterialForEdit(source);
            try
            {
                image = PbManagerBase.Instance.EngineFacade.ObtainImage(source.Material, 0);
            }
            catch (Qualeno.EngineFacade.FacadeException)
            {
                ErrorCase.ShowErrorMessage(Qualeno.EngineFacade.ErrorId.ERR_GETIMAGE_FAILED);
            }

            //修改旋转source后，立即刷新Timeline大窗口目的
            if (null != image)
            {
                Qualeno.DataSource.ProjectData.IThumbnailImage pThumbnailImage = PbSourceMgr.AttachImageNotInCollection(source);
                if (null != pThumbnailImage)
                {
                    source.ImageSource = pThumbnailImage.StrongImage;
                }
                return image;
            }

            m_PreviewOrientation = tempOrientation;
            source.Material.Orientation = m_PreviewOrientation;

            return null;
        }

        /// <summary>
        /// Same step and rollback as PreviewTurnLeftImage, but the full image itself becomes the
        /// entry's ImageSource, and a garbage collection is forced before returning.
        /// </summary>
        static public ImageSource PreviewTurnLeft(SourceAdvance source)
        {
            ImageSource imageSource = null;
            Qualeno.DataSource.ProjectData.IThumbnailImage image = null;
            Qualeno.DataSource.ProjectData.StillOrientationEnum tempOrientation = m_PreviewOrientation;

            switch (m_PreviewOrientation)
            {
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateBD:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateRight;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateLeft:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateBD;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateRight:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationNormal;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationNormal:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateLeft;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateHeight:
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateUnknown:
                    break;
                default:
                    break;
            }

            UpdateSourceMaterialForEdit(source);
            try
            {
                image = PbManagerBase.Instance.EngineFacade.ObtainImage(source.Material, 0);
            }
            catch (Qualeno.EngineFacade.FacadeException)
            {
                ErrorCase.ShowErrorMessage(Qualeno.EngineFacade.ErrorId.ERR_GETIMAGE_FAILED);
            }

            if (null != image)
            {
                if (image.IsWeakImage)
                {
                    imageSource = image.WeakImage.Target as ImageSource;
                }
                else
                {
                    imageSource = image.StrongImage;
                }

                source.ImageSource = imageSource;
                GC.Collect();
                return imageSource;
            }

            m_PreviewOrientation = tempOrientation;
            source.Material.Orientation = m_PreviewOrientation;

            return null;
        }

        /// <summary>
        /// Steps the opposite way, Normal, RotateRight, RotateBD, RotateLeft, Normal, so one right
        /// turn undoes one left turn; success refreshes the small thumbnail, failure restores the
        /// old orientation and returns null.
        /// </summary>
        static public Qualeno.DataSource.ProjectData.IThumbnailImage PreviewTurnRightImage(SourceAdvance source)
        {
            Qualeno.DataSource.ProjectData.IThumbnailImage image = null;
            Qualeno.DataSource.ProjectData.StillOrientationEnum tempOrientation = m_PreviewOrientation;

            switch (m_PreviewOrientation)
            {
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateBD:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateLeft;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateLeft:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationNormal;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateRight:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateBD;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationNormal:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateRight;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateHeight:
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateUnknown:
                    break;
                default:
                    break;
            }

            UpdateSourceMaterialForEdit(source);
            try
            {
                image = PbManagerBase.Instance.EngineFacade.ObtainImage(source.Material, 0);
            }
            catch (Qualeno.EngineFacade.FacadeException)
            {
                ErrorCase.ShowErrorMessage(Qualeno.EngineFacade.ErrorId.ERR_GETIMAGE_FAILED);
            }
            if (null == image)
            {
                m_PreviewOrientation = tempOrientation;
                source.Material.Orientation = m_PreviewOrientation;
            }
            else
            {
                Qualeno.DataSource.ProjectData.IThumbnailImage pThumbnailImage = PbSourceMgr.AttachImageNotInCollection(source);
                if (null != pThumbnailImage)
                {
                    source.ImageSource = pThumbnailImage.StrongImage;
                }
            }

            return image;
        }

        /// <summary>
        /// Right-turn counterpart of PreviewTurnLeft: the fetched full image becomes the entry's
        /// ImageSource, and null comes back after a rollback.
        /// </summary>
        static public ImageSource PreviewTurnRight(SourceAdvance source)
        {
            ImageSource imageSource = null;
            Qualeno.DataSource.ProjectData.IThumbnailImage image = null;
            Qualeno.DataSource.ProjectData.StillOrientationEnum tempOrientation = m_PreviewOrientation;

            switch (m_PreviewOrientation)
            {
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateBD:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateLeft;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateLeft:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationNormal;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateRight:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateBD;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationNormal:
                    m_PreviewOrientation = Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateRight;
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateHeight:
                    break;
                case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateUnknown:
                    break;
                default:
                    break;
            }

            UpdateSourceMaterialForEdit(source);
            try
            {
                image = PbManagerBase.Instance.EngineFacade.ObtainImage(source.Material, 0);
            }
            catch (Qualeno.EngineFacade.FacadeException)
            {
                ErrorCase.ShowErrorMessage(Qualeno.EngineFacade.ErrorId.ERR_GETIMAGE_FAILED);
            }
            if (null == image)
            {
                m_PreviewOrientation = tempOrientation;
                source.Material.Orientation = m_PreviewOrientation;
            }
            else
            {
                if (image.IsWeakImage)
                {
                    imageSource = image.WeakImage.Target as ImageSource;
                }
                else
                {
                    imageSource = image.StrongImage;
                }

                source.ImageSource = imageSource;
            }

            return imageSource;
        }
        static public void ResetSource(ulong resetStartPoint, Qualeno.DataSource.ProjectData.ISource resetSource)
        {
        }
        /// <summary>
        /// Fetches frame 0, takes its ImageSource, then disposes the thumbnail wrapper and forces a
        /// collection; the ImageSource taken before disposal is what is returned. Engine errors
        /// show a message and give null.
        /// </summary>
        static public ImageSource GetStillPicture(Qualeno.DataSource.ProjectData.ISource source)
        {
            Qualeno.DataSource.ProjectData.IThumbnailImage image = null;
            try
            {
                image = PbManagerBase.Instance.EngineFacade.ObtainImage(source.Material, 0);
            }
            catch (Qualeno.EngineFacade.FacadeException fEx)
            {
                ErrorCase.ShowErrorMessage(fEx.ErrorID);
            }
            if (image == null)
            {
                return null;
            }

            ImageSource imageSource = null;

            if (null != image)
            {
                if (image.IsWeakImage)
                {
                    imageSource = image.WeakImage.Target as ImageSource;
                }
                else
                {
                    imageSource = image.StrongImage;
                }
                ((IDisposable)image).Dispose();
                image = null;
                GC.Collect();
            }
            return imageSource;
        }
        /// <summary>
        /// Returns the wrapper without disposing it, so the caller owns it; engine errors show a
        /// message and give null.
        /// </summary>
        static public Qualeno.DataSource.ProjectData.IThumbnailImage GetStillPictureImage(Qualeno.DataSource.ProjectData.ISource source)
        {
            Qualeno.DataSource.ProjectData.IThumbnailImage image = null;
            try
            {
                image = PbManagerBase.Instance.EngineFacade.ObtainImage(source.Material, 0);
            }
            catch (Qualeno.EngineFacade.FacadeException fEx)
            {
                ErrorCase.ShowErrorMessage(fEx.ErrorID);
            }
            return image;
        }

        /// <summary>
        /// Sets both the working orientation for the next turn and the one RestoreOrientation
        /// writes back.
        /// </summary>
        static public void SetOrientation(Qualeno.DataSource.ProjectData.StillOrientationEnum orientation)
        {
            m_PreviewOrientation = orientation;
            m_StillOrientation = orientation;
        }

        /// <summary>
        /// Writes the orientation saved by SetOrientation into the current entry's material;
        /// m_source must be set.
        /// </summary>
        static public void RestoreOrientation()
        {
            m_source.Material.Orientation = m_StillOrientation;
        }

        /// <summary>
        /// Fills a missing story-board thumbnail for the current entry. It returns early without a
        /// current entry, without an image on it, or when its file is gone, and works only when the
        /// list entry at its Index points at the same file. If that entry already has an image, the
        /// new one is disposed and a collection forced; otherwise the weak or strong image is
        /// stored.
        /// </summary>
        static public void UpdateStoryBoard()
        {
            if (m_source == null || m_source.ImageSource == null || !File.Exists(m_source.Material.Filename))
            {
                return;
            }

            if (m_source.Material.Filename == m_SourceAdvanceCollection[m_source.Index].Material.Filename)
            {
                Qualeno.DataSource.ProjectData.IThumbnailImage image = null;
                try
                {
                    image = PbManagerBase.Instance.EngineFacade.ObtainImage(m_SourceAdvanceCollection[m_source.Index].Material, m_SourceAdvanceCollection[m_source.Index].ActiveRange.FrameBegin);
                }
                catch (Qualeno.EngineFacade.FacadeException fEx)
                {
                    ErrorCase.ShowErrorMessage(fEx.ErrorID);
                }
                if (image != null)
                {
                    if (m_SourceAdvanceCollection[m_source.Index].ImageSource != null)
                    {
                        ((IDisposable)image).Dispose();
                        image = null;
                        GC.Collect();
                        return;
                    }
                    ImageSource imageSource = null;

                    if (image.IsWeakImage)
                    {
                        imageSource = image.WeakImage.Target as ImageSource;
                    }
                    else
                    {
                        imageSource = image.StrongImage;
                    }
                    m_SourceAdvanceCollection[m_source.Index].ImageSource = imageSource;
                }
            }
        }

        /// <summary>
        /// Gives the source a material carrying m_PreviewOrientation. The pool entry for the
        /// material is used when it is a still picture; otherwise a temporary one is added to the
        /// project. The orientation is set on that material only while it is assigned to
        /// source.Material, then put back, so the pool keeps its own orientation; a temporary
        /// material is removed again at the end.
        /// </summary>
        static public void UpdateSourceMaterialForEdit(SourceAdvance source)
        {
            MaterialAdvanceCollection materialCollection = PbMaterialMgr.GetMaterialCollection();
            IStillPicture materialAdvance = null;

            if (null == materialCollection)
            {
                return;
            }

            materialAdvance = materialCollection.FindMaterial(source.Material) as IStillPicture;

            //查不到，就重新创造一个
            bool IsNeedClearMaterial = false;
            if (null == materialAdvance)
            {
                try
                {
                    Qualeno.DataSource.ProjectData.IMaterial material = PbManagerBase.Instance.EngineFacade.AddMaterial(PbProjectMgr.CurrentProject, source.Material.Filename);
                    materialAdvance = MaterialAdvanceFactory.CreateMaterialAdvance(material) as IStillPicture;
                    IsNeedClearMaterial = true;
                }
                catch
                {
                }
            }

            if (null == materialAdvance)
            {
                return;
            }
            Qualeno.DataSource.ProjectData.StillOrientationEnum orientation = ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).Orientation;
            ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).Orientation = m_PreviewOrientation;
            try
            {
                source.Material = ((IMaterialAdvanceBase)materialAdvance).Material;
            }
            catch
            {
                ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).Orientation = orientation;
            }

            ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).Orientation = orientation;
            if (IsNeedClearMaterial)
            {
                PbManagerBase.Instance.EngineFacade.RemoveMaterial(PbProjectMgr.CurrentProject, ((IMaterialAdvanceBase)materialAdvance).Material);
            }
        }

        static public Qualeno.DataSource.PreviewData.PreviewWindow GetPlayWindow()
        {
            return m_previewWindow;
        }

        /// <summary>
        /// Returns the point list for a video material, filling its Samurai data first when its
        /// state is not SAMURAI_SUCCESS. Still pictures and materials that cannot be resolved give
        /// null. A material added only for this lookup is removed from the project before the list
        /// is read from its wrapper.
        /// </summary>
        private static SamuraiPointStructArrayList GetListFromMaterial(SourceAdvance source)
        {
            MaterialAdvanceCollection materialCollection = PbMaterialMgr.GetMaterialCollection();
            IMaterialAdvanceBase materialAdvance = null;

            materialAdvance = materialCollection.FindMaterial(source.Material);

            bool IsNeedClearMaterial = false;

            if (null == materialAdvance)
            {
                try
                {
                    Qualeno.DataSource.ProjectData.IMaterial material = PbManagerBase.Instance.EngineFacade.AddMaterial(PbProjectMgr.CurrentProject, source.Material.Filename);
                    materialAdvance = MaterialAdvanceFactory.CreateMaterialAdvance(material);
                    IsNeedClearMaterial = true;
                }
                catch
                {
                }
            }
            if (null == materialAdvance)
            {
                return null;
            }

            if (null != materialAdvance && materialAdvance is IStillPicture)
            {
                return null;
            }

            var animaMaterial = materialAdvance as IAnimation;
            if (((Qualeno.HelperFacade.IHelperSamurai)animaMaterial).State != Qualeno.HelperFacade.samurai_state.SAMURAI_SUCCESS)
            {
                PbMaterialMgr.FillSamuraiData(materialAdvance);
            }

            if (IsNeedClearMaterial)
            {
                PbManagerBase.Instance.EngineFacade.RemoveMaterial(PbProjectMgr.CurrentProject, materialAdvance.Material);
            }

            return ((ISamuraiSearchItem)animaMaterial).PointList;
        }

        /// <summary>
        /// Keeps points marked Couple or Many; the result is a new list, empty rather than null
        /// when no point list exists.
        /// </summary>
        static public SamuraiPointStructArrayList GetFaceList(SourceAdvance source)
        {
            SamuraiPointStructArrayList pointList = GetListFromMaterial(source);
            SamuraiPointStructArrayList tempPointList = new SamuraiPointStructArrayList();

            if (pointList != null)
            {
                for (int i = 0; i < pointList.Count; i++)
                {
                    SamuraiPointStruct point = (SamuraiPointStruct)pointList[i];

                    if (point.PeopleOption == PeopleOption.Couple ||
                        point.PeopleOption == PeopleOption.Many)
                    {
                        tempPointList.Add(point);
                    }
                }
            }

            return tempPointList;
        }

        /// <summary>
        /// Keeps points marked Laughing or Talking, with the same empty-list result as GetFaceList.
        /// </summary>
        static public SamuraiPointStructArrayList GetSoundList(SourceAdvance source)
        {
            SamuraiPointStructArrayList pointList = GetListFromMaterial(source);
            SamuraiPointStructArrayList tempPointList = new SamuraiPointStructArrayList();

            if (pointList != null)
            {
                for (int i = 0; i < pointList.Count; i++)
                {
                    SamuraiPointStruct point = (SamuraiPointStruct)pointList[i];

                    if (point.SoundOption == SoundOption.Laughing ||
                        point.SoundOption == SoundOption.Talking)
                    {
                        tempPointList.Add(point);
                    }
                }
            }

            return tempPointList;
        }

        /// <summary>
        /// Frame 0 at the requested size; unlike the other fetches here, engine exceptions reach
        /// the caller.
        /// </summary>
        static public void GetStillImage(Qualeno.DataSource.ProjectData.IMaterial material, uint width, uint height, out Qualeno.DataSource.ProjectData.IThumbnailImage pThumbnail)
        {
            pThumbnail = PbManagerBase.Instance.EngineFacade.ObtainImage(material, 0, width, height);
        }
        /// <summary>
        /// Points the entry at a new material from a start frame. The time start is derived from
        /// the frame while the previous material is still assigned, and is left unchanged when
        /// FramerateBase is 0. An engine error aborts before the list is touched; otherwise the
        /// entry is written back at its Index, a 118 by 50 thumbnail at the start frame replaces
        /// its image, or null on failure, and MaterialReplaceFinished fires with empty arguments.
        /// </summary>
        static public void ReplaceSource(Qualeno.DataSource.ProjectData.IMaterial material, SourceAdvance source, ulong ulStartPoint)
        {
            if (source == null)
            {
                return;
            }

            IMaterialAdvanceBase materialadv;
            try
            {
                source.ActiveRange.OnlyModifyRange = false;
                source.ActiveRange.FrameBegin = ulStartPoint;
                if (source.Material.FramerateBase != 0)
                {
                    source.ActiveRange.TimeBegin = ulStartPoint * 1000 * source.Material.FramerateBase / source.Material.Framerate;
                }
                source.Material = material;
                materialadv = PbMaterialMgr.GetMaterialCollection().FindMaterial(material);
                if (materialadv != null && materialadv is IAnimation)
                {
                    (materialadv as IAnimation).Refresh();
                }
            }
            catch (Qualeno.EngineFacade.FacadeException fEx)
            {
                ErrorCase.ShowErrorMessage(fEx.ErrorID);
                return;
            }
            m_SourceAdvanceCollection[source.Index] = source;

            Qualeno.DataSource.ProjectData.IThumbnailImage pThumbnail = null;

            try
            {
                pThumbnail = PbManagerBase.Instance.EngineFacade.ObtainImage(
                    m_SourceAdvanceCollection[source.Index].Material, ulStartPoint, 118, 50);

            }
            catch (Qualeno.EngineFacade.FacadeException fEx)
            {
                ErrorCase.ShowErrorMessage(fEx.ErrorID);
            }

            if (null == pThumbnail)
            {
                m_SourceAdvanceCollection[source.Index].ImageSource = null;
            }
            else if (pThumbnail.IsWeakImage)
            {
                m_SourceAdvanceCollection[source.Index].ImageSource = pThumbnail.WeakImage.Target as ImageSource;
            }
            else
            {
                m_SourceAdvanceCollection[source.Index].ImageSource = pThumbnail.StrongImage;
            }

            OnMaterialReplaceFinished(new MaterialReplaceFinishedEventArgs());
        }

        /// <summary>
        /// Replaces the bitmap with a frozen TransformedBitmap scaled by the given factors; a
        /// frozen bitmap can be read from any thread. Scaling 1920 by 1080 with 0.5 and 1 gives 960
        /// by 1080. On failure the reference keeps the input and false is returned.
        /// </summary>
        public static Boolean StretchThumbNail(ref System.Windows.Media.Imaging.BitmapSource bitmapSource, double scaleX, double scaleY)
        {
            Boolean isOK = false;
            try
            {
                System.Windows.Media.Imaging.BitmapSource baseImageSource = null;
                baseImageSource = bitmapSource;
                System.Windows.Media.Imaging.TransformedBitmap outImageSource = new System.Windows.Media.Imaging.TransformedBitmap();
                outImageSource.BeginInit();
                outImageSource.Source = baseImageSource;
                outImageSource.Transform = new System.Windows.Media.ScaleTransform(scaleX, scaleY);
                outImageSource.EndInit();
                outImageSource.Freeze();
                bitmapSource = outImageSource;
                isOK = true;
            }
            catch
            {
                isOK = false;
            }
            return isOK;
        }

        /// <summary>
        /// Always scales horizontally by one half and vertically by one, as the thumbnail paths
        /// apply to NvJPS and non-original 3D stills; if scaling fails, the input bitmap comes back
        /// unchanged.
        /// </summary>
        public static System.Windows.Media.ImageSource RunGetThumbnail(System.Windows.Media.ImageSource image, Qualeno.DataSource.ProjectData.StillOrientationEnum Orientation)
        {
            Boolean bOK = false;
            System.Windows.Media.Imaging.BitmapSource imageBitmap = image as System.Windows.Media.Imaging.BitmapSource;
            bOK = StretchThumbNail(ref imageBitmap, 0.5f, 1.0f);
            image = imageBitmap;
            return image;

        }


        /// <summary>
        /// Picks an angle from orientation and direction: forward gives RotateBD 180, RotateLeft 90
        /// and RotateRight 270; backward gives 180, 270 and 90. OrientationUnset returns true
        /// without touching the bitmap, and RotateUnknown or other values rotate by 0.
        /// TransformedBitmap accepts only right-angle rotations, which all these angles are.
        /// </summary>
        public static Boolean RotateThumbNail(ref  System.Windows.Media.Imaging.BitmapSource bitmapSource, Qualeno.DataSource.ProjectData.StillOrientationEnum angle, Boolean bNext)
        {
            Boolean isOK = false;
            double Angle = 0.0f;
            if (bNext)
            {
                switch (angle)
                {
                    case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationUnset:
                        Angle = 0.0f;
                        return true;
                    case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateBD:
                        Angle = 180.0f;
                        break;
                    case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateLeft:
                        Angle = 90.0f;
                        break;
                    case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateUnknown:
                        break;
                    case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateRight:
                        Angle = 270.0f;
                        break;
                }
            }
            else
            {
                switch (angle)
                {
                    case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationUnset:
                        Angle = 0.0f;
                        return true;
                    case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateBD:
                        Angle = 180.0f;
                        break;
                    case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateLeft:
                        Angle = 270.0f;
                        break;
                    case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateRight:
                        Angle = 90.0f;
                        break;
                    case Qualeno.DataSource.ProjectData.StillOrientationEnum.OrientationRotateUnknown:
                        break;
                }
            }


            try
            {
                System.Windows.Media.Imaging.BitmapSource baseImageSource = null;
                baseImageSource = bitmapSource;
                System.Windows.Media.Imaging.TransformedBitmap outImageSource = new System.Windows.Media.Imaging.TransformedBitmap();
                outImageSource.BeginInit();
                outImageSource.Source = baseImageSource;
                outImageSource.Transform = new System.Windows.Media.RotateTransform(Angle);
                outImageSource.EndInit();
                outImageSource.Freeze();
                bitmapSource = outImageSource;
                isOK = true;
            }
            catch
            {
                isOK = false;
            }
            return isOK;
        }

        /// <summary>
        /// Like the three-argument ReplaceSource, but the thumbnail comes from the middle of the
        /// active range, the entry's Samurai item and mark list are rebuilt for the new material
        /// before the thumbnail request, and the finished event carries both the used and the
        /// unused material.
        /// </summary>
        static public void ReplaceSource(Qualeno.DataSource.ProjectData.IMaterial materialUsed, SourceAdvance source, ulong ulStartPoint, Qualeno.DataSource.ProjectData.IMaterial materialUnused)
        {
            if (source == null)
            {
                return;
            }

            IMaterialAdvanceBase materialadv;
            try
            {
                source.ActiveRange.OnlyModifyRange = false;
                source.ActiveRange.FrameBegin = ulStartPoint;
                if (source.Material.FramerateBase != 0)
                {
                    source.ActiveRange.TimeBegin = ulStartPoint * 1000 * source.Material.FramerateBase / source.Material.Framerate;
                }
                source.Material = materialUsed;
                materialadv = PbMaterialMgr.GetMaterialCollection().FindMaterial(materialUsed);
                if (materialadv != null && materialadv is IAnimation)
                {
                    (materialadv as IAnimation).Refresh();
                }
            }
            catch (Qualeno.EngineFacade.FacadeException fEx)
            {
                ErrorCase.ShowErrorMessage(fEx.ErrorID);
                return;
            }
            // The list slot is written only when it holds a different object.
            if (m_SourceAdvanceCollection[source.Index] != source)
            {
                m_SourceAdvanceCollection[source.Index] = source;
            }

            Qualeno.DataSource.ProjectData.IThumbnailImage pThumbnail = null;

            try
            {
                // Middle frame of the active range, falling back to the start when past the frame
                // count: start 200 and duration 100 give 250, but with 220 frames it becomes 200.
                ulong curMidFrame = ulStartPoint + source.ActiveRange.FrameDuration / 2;
                if (curMidFrame > source.Material.FrameNum)
                {
                    curMidFrame = ulStartPoint;
                }
                //由非Stereo3D变为Stereo3D的时候，要重新刷新SamuraiItem和SamuraiMarkList
                if (source.Material != null)
                {
                    // Item is cleared so VerifySamuraiItem looks it up again for the new material
                    // before GetSamuraiMarkList reads it.
                    source.Item = null;
                    PbSourceMgr.VerifySamuraiItem(source);
                    PbSourceMgr.GetSamuraiMarkList(source);
                }
                pThumbnail = PbManagerBase.Instance.EngineFacade.ObtainImage(
                m_SourceAdvanceCollection[source.Index].Material, curMidFrame, 118, 50);

            }
            catch (Qualeno.EngineFacade.FacadeException fEx)
            {
                ErrorCase.ShowErrorMessage(fEx.ErrorID);
            }

            if (null == pThumbnail)
            {
                m_SourceAdvanceCollection[source.Index].ImageSource = null;
            }
            else if (pThumbnail.IsWeakImage)
            {
                m_SourceAdvanceCollection[source.Index].ImageSource = pThumbnail.WeakImage.Target as ImageSource;
            }
            else
            {
                // Half-width scaling applies only to a still picture whose entry already had an
                // image, and only when the new material is NvJPS or not original 3D with a 3D
                // frame structure.
                if (null != m_SourceAdvanceCollection[source.Index].Source.Material
                    && null != m_SourceAdvanceCollection[source.Index].ImageSource
                    && Qualeno.DataSource.ProjectData.MaterialType.IMAGE == m_SourceAdvanceCollection[source.Index].Source.Material.Type)
                {
                    if (materialUsed.IsNvJPS)
                    {
                        pThumbnail.StrongImage = RunGetThumbnail(pThumbnail.StrongImage, m_SourceAdvanceCollection[source.Index].Source.Material.Orientation);
                    }
                    else if (!materialUsed.IsOriginal3D && Qualeno.DataSource.ProjectData.TreeDStructureInfoEnum.NoTreeD != materialUsed.TreeDFrameStructure)
                    {
                        pThumbnail.StrongImage = RunGetThumbnail(pThumbnail.StrongImage, m_SourceAdvanceCollection[source.Index].Source.Material.Orientation);
                    }
                }
                m_SourceAdvanceCollection[source.Index].ImageSource = pThumbnail.StrongImage;
            }

            OnMaterialReplaceFinished(new MaterialReplaceFinishedEventArgs()
            {
                MaterialUsed = materialUsed,
                MaterialUnused = materialUnused
            });
        }


        /// <summary>
        /// Positions outside 0 to m_MaxIndex are ignored and the current entry stays as it was.
        /// </summary>
        static public void SetCurrentSource(int sourceIndex)
        {
            if (0 > sourceIndex || m_MaxIndex < sourceIndex)
            {
                return;
            }
            m_source = m_SourceAdvanceCollection[sourceIndex];
            m_sourceIndex = sourceIndex;
        }

        /// <summary>
        /// True only for a valid position whose entry has a title.
        /// </summary>
        static public bool CanInputComment(int sourceIndex)
        {
            if (0 > sourceIndex || m_MaxIndex < sourceIndex)
            {
                return false;
            }
            bool bIsTitle = false;
            if (m_SourceAdvanceCollection[sourceIndex].Title != null)
            {
                bIsTitle = true;
            }
            return bIsTitle;
        }

        /// <summary>
        /// Fills the source's own Samurai data first, then shares the pool entry's item when the
        /// pool has one for the same file, and for animations also copies the pool's mark at the
        /// middle of the active range. TimeBegin 4000 and TimeDuration 2000 look up the mark at
        /// 5000. Without a pool item, the adapter loads the data for the source.
        /// </summary>
        static public void VerifySamuraiItem(SourceAdvance source)
        {
            IMaterialAdvanceBase materialadv = PbMaterialMgr.GetMaterialCollection().FindMaterial(source.Material.Filename);

            SamuraiDataFiller.FillSourceData(source);

            if (null != materialadv
                && (null != ((Qualeno.HelperFacade.IHelperSamurai)materialadv).Item))
            {
                source.Item = ((Qualeno.HelperFacade.IHelperSamurai)materialadv).Item;

                if (materialadv is IAnimation
                    && ((materialadv as ISamuraiThumbnailItem).MarkList[source.ActiveRange.TimeBegin + source.ActiveRange.TimeDuration / 2] != null))
                {
                    ISamuraiMark mark = (materialadv as ISamuraiThumbnailItem).MarkList[source.ActiveRange.TimeBegin + source.ActiveRange.TimeDuration / 2];

                    source.MarkList.Add(mark.Point, mark.ThumbnailPath);
                }
            }
            else
            {
                SamuraiDataAdapter.GetSourceSamuraiData(source);
            }
        }
        /// <summary>
        /// Same as the overload above, but looks up the mark at the given point instead of the
        /// range middle.
        /// </summary>
        static public void VerifySamuraiItem(SourceAdvance source, ulong point)
        {
            IMaterialAdvanceBase materialadv = PbMaterialMgr.GetMaterialCollection().FindMaterial(source.Material.Filename);

            SamuraiDataFiller.FillSourceData(source);

            if (null != materialadv
                && (null != ((Qualeno.HelperFacade.IHelperSamurai)materialadv).Item))
            {
                source.Item = ((Qualeno.HelperFacade.IHelperSamurai)materialadv).Item;

                if (materialadv is IAnimation
                    && ((materialadv as ISamuraiThumbnailItem).MarkList[point] != null))
                {
                    ISamuraiMark mark = (materialadv as ISamuraiThumbnailItem).MarkList[point];

                    source.MarkList.Add(mark.Point, mark.ThumbnailPath);
                }
            }
            else
            {
                SamuraiDataAdapter.GetSourceSamuraiData(source);
            }
        }
        /// <summary>
        /// With an item present, adds a ThumbPoint formatter value for the range middle and fills
        /// and searches the mark list only when no mark exists there yet, so repeated calls do not
        /// search again.
        /// </summary>
        static public void GetSamuraiMarkList(SourceAdvance source)
        {
            if (null != source.Item)
            {
                ISamuraiData data = source.ThumbnailDataList[SamuraiDataType.Thumbnail];
                IFormateValue value = data.Formater.FormateValueList.Add(FormateOption.ThumbPoint);

                if (null != value)
                {
                    value.ParamValues.Add(source.ActiveRange.TimeBegin + source.ActiveRange.TimeDuration / 2);
                }
                if (null == source.MarkList[source.ActiveRange.TimeBegin + source.ActiveRange.TimeDuration / 2])
                {
                    SamuraiDataFiller.FillItemData(source, data);
                    SamuraiDataAdapter.SearchMarkList(source);
                }
            }
        }
        /// <summary>
        /// Same flow with an explicit point in place of the range middle.
        /// </summary>
        static public void GetSamuraiMarkList(SourceAdvance source, ulong point)
        {
            if (null != source.Item)
            {
                ISamuraiData data = source.ThumbnailDataList[SamuraiDataType.Thumbnail];
                IFormateValue value = data.Formater.FormateValueList.Add(FormateOption.ThumbPoint);

                if (null != value)
                {
                    value.ParamValues.Add(point);
                }
                if (null == source.MarkList[point])
                {
                    SamuraiDataFiller.FillItemData(source, data);
                    SamuraiDataAdapter.SearchMarkList(source);
                }
            }
        }
        /// <summary>
        /// Null unless the item, its inner Item and the mark all exist; otherwise the mark's
        /// thumbnail file is loaded at 118 by 50.
        /// </summary>
        static public Qualeno.DataSource.ProjectData.IThumbnailImage GetSamuraiImage(ISamuraiThumbnailItem item, ISamuraiMark mark)
        {
            Qualeno.DataSource.ProjectData.IThumbnailImage image = null;
            if (null != item && item.Item != null && null != mark)
            {
                image = item.Item.ObtainImage(mark.ThumbnailPath, 118, 50);
            }
            return image;
        }


        /// <summary>
        /// Caller-sized form of the overload above.
        /// </summary>
        static public Qualeno.DataSource.ProjectData.IThumbnailImage GetSamuraiImage(ISamuraiThumbnailItem item, ISamuraiMark mark, uint width, uint height)
        {
            Qualeno.DataSource.ProjectData.IThumbnailImage image = null;
            if (null != item && item.Item != null && null != mark)
            {
                image = item.Item.ObtainImage(mark.ThumbnailPath, width, height);
            }
            return image;
        }

        /// <summary>
        /// Moves the video content at src to desc and shifts the video entries between by one step.
        /// Four steps run in order over the inclusive span: clear images, move materials and
        /// titles, refresh pool animations, then queue new thumbnails. From 5 to 2 the span starts
        /// at 2 with count 4.
        /// </summary>
        static internal void SwitchSource(int src, int desc)
        {
            if (src > desc)
            {
                ClearImage(desc, src - desc + 1);
                ForwardSwitch(src, desc);
                UpdatePtList(desc, src - desc + 1);
                AttachImage(desc, src - desc + 1);
            }
            else
            {
                ClearImage(src, desc - src + 1);
                RearwardSwitch(src, desc);
                UpdatePtList(src, desc - src + 1);
                AttachImage(src, desc - src + 1);

            }
        }

        /// <summary>
        /// Swaps only the two entries, leaving the ones between in place; equal positions do
        /// nothing.
        /// </summary>
        static internal void ExchangeSourceItem(int src, int desc)
        {
            if (src != desc)
            {
                ClearImageByExchange(src, desc);
                ExchangeBySource(src, desc);
                UpdatePtListByExchange(src, desc);
                AttachImageByExchange(src, desc);
            }
        }

        /// <summary>
        /// desc takes src's material first, recorded as one switch item; src then takes the
        /// material recorded in that item, titles are copied along the items, and both title
        /// indexes are reset.
        /// </summary>
        static private void ExchangeBySource(int src, int desc)
        {
            SwitchSourceItemCollection items = new SwitchSourceItemCollection();
            ExchangeSource(src, desc, items);
            UpdateDescSourceForSwitch(items, src);
            UpdateSwitchItemCollection(items);
            items.Clear();
            m_SourceAdvanceCollection[src].ResetTitleIndex();
            m_SourceAdvanceCollection[desc].ResetTitleIndex();
        }

        /// <summary>
        /// Clears both entries whatever their type, unlike the range form, which clears only video
        /// entries.
        /// </summary>
        static private void ClearImageByExchange(int src, int desc)
        {
            ClearImage(m_SourceAdvanceCollection[src]);
            m_SourceAdvanceCollection[src].ResetSamuraiItemBase();
            m_SourceAdvanceCollection[src].ResetSamuraiThumbnailItem();

            ClearImage(m_SourceAdvanceCollection[desc]);
            m_SourceAdvanceCollection[desc].ResetSamuraiItemBase();
            m_SourceAdvanceCollection[desc].ResetSamuraiThumbnailItem();

        }

        /// <summary>
        /// Refreshes the pool animation for src's file and, when desc uses a different file, for
        /// desc's as well, so one file is not refreshed twice.
        /// </summary>
        static private void UpdatePtListByExchange(int src, int desc)
        {
            string srcMaterialName = m_SourceAdvanceCollection[src].Material.Filename;

            IMaterialAdvanceBase materialadv = PbMaterialMgr.GetMaterialCollection().FindMaterial(srcMaterialName);
            if (materialadv != null && materialadv is IAnimation)
            {
                (materialadv as IAnimation).Refresh();
            }

            if (srcMaterialName != m_SourceAdvanceCollection[desc].Material.Filename)
            {
                IMaterialAdvanceBase materialDescAdv = PbMaterialMgr.GetMaterialCollection().FindMaterial(m_SourceAdvanceCollection[desc].Material.Filename);
                if (materialDescAdv != null && materialDescAdv is IAnimation)
                {
                    (materialDescAdv as IAnimation).Refresh();
                }
            }
        }
        /// <summary>
        /// Queues thumbnails for the inclusive span between the two positions: 6 and 2 give
        /// AttachImage(2, 5).
        /// </summary>
        static private void AttachImageByExchange(int src, int desc)
        {
            if (src < desc)
            {
                AttachImage(src, System.Math.Abs(desc - src) + 1);
            }
            else
            {
                AttachImage(desc, System.Math.Abs(desc - src) + 1);
            }
        }

        /// <summary>
        /// Collects the distinct file names of video entries in the clamped span and refreshes each
        /// pool animation once.
        /// </summary>
        static private void UpdatePtList(int start, int count)
        {
            int max = count + start;
            int total = m_SourceAdvanceCollection.Count >= max ? max : m_SourceAdvanceCollection.Count;

            List<string> materialNames = new List<string>();
            for (int i = start; i < total; i++)
            {
                if ((SourceType.Video == m_SourceAdvanceCollection[i].Type) &&
                    (0 > materialNames.IndexOf(m_SourceAdvanceCollection[i].Material.Filename)))
                {
                    materialNames.Add(m_SourceAdvanceCollection[i].Material.Filename);
                }
            }

            for (int i = 0; i < materialNames.Count; i++)
            {
                IMaterialAdvanceBase materialadv = PbMaterialMgr.GetMaterialCollection().FindMaterial(materialNames[i]);
                if (materialadv != null && materialadv is IAnimation)
                {
                    (materialadv as IAnimation).Refresh();
                }
            }
        }

        /// <summary>
        /// Walks from src down to just above desc; each video entry takes the material of the
        /// nearest video entry below it, skipping titles, so content shifts one video slot toward
        /// src. desc then takes the material recorded in the first item, titles are copied along
        /// the items, and video entries in the span get their title index reset.
        /// </summary>
        static private void ForwardSwitch(int src, int desc)
        {
            SwitchSourceItemCollection items = new SwitchSourceItemCollection();
            for (int i = src; i > desc; i--)
            {
                if (SourceType.Video == m_SourceAdvanceCollection[i].Type)
                {
                    if (SourceType.Video == m_SourceAdvanceCollection[i - 1].Type)
                    {
                        ExchangeSource(i - 1, i, items);
                    }
                    else
                    {
                        int j = i;
                        bool bFind = false;
                        // The inner scan moves the shared i, so after a title gap the outer loop
                        // resumes below the skipped titles. With Video at 2, Title at 3, Video at
                        // 4, src 4 and desc 2, entry 4 takes entry 2's material and the walk ends.
                        while (--i > desc)
                        {
                            if (SourceType.Video == m_SourceAdvanceCollection[i - 1].Type)
                            {
                                bFind = true;
                                break;
                            }
                        }
                        if (bFind)
                        {
                            ExchangeSource(i - 1, j, items);
                        }
                    }
                }
            }
            UpdateDescSourceForSwitch(items, desc);
            UpdateSwitchItemCollection(items);
            items.Clear();
            for (int i = src; i >= desc; i--)
            {
                if (SourceType.Video == m_SourceAdvanceCollection[i].Type)
                {
                    m_SourceAdvanceCollection[i].ResetTitleIndex();
                }
            }
        }
        /// <summary>
        /// Upward mirror of ForwardSwitch: each video entry takes the material of the nearest video
        /// entry above it, so content shifts toward src, and desc takes the first item's recorded
        /// material.
        /// </summary>
        static private void RearwardSwitch(int src, int desc)
        {
            SwitchSourceItemCollection items = new SwitchSourceItemCollection();
            for (int i = src; i < desc; i++)
            {
                if (SourceType.Video == m_SourceAdvanceCollection[i].Type)
                {
                    if (SourceType.Video == m_SourceAdvanceCollection[i + 1].Type)
                    {
                        ExchangeSource(i + 1, i, items);
                    }
                    else
                    {
                        int j = i;
                        bool bFind = false;
                        // Same shared-index scan as in ForwardSwitch, moving upward past title
                        // entries.
                        while (++i < desc)
                        {
                            if (SourceType.Video == m_SourceAdvanceCollection[i + 1].Type)
                            {
                                bFind = true;
                                break;
                            }
                        }
                        if (bFind)
                        {
                            ExchangeSource(i + 1, j, items);
                        }
                    }
                }
            }
            UpdateDescSourceForSwitch(items, desc);
            UpdateSwitchItemCollection(items);
            items.Clear();
            for (int i = src; i <= desc; i++)
            {
                if (SourceType.Video == m_SourceAdvanceCollection[i].Type)
                {
                    m_SourceAdvanceCollection[i].ResetTitleIndex();
                }
            }
        }

        /// <summary>
        /// Puts the material of file src onto desc with the given settings. The pool entry is used
        /// when present; otherwise a temporary one is added, after removing any pending temporary
        /// copy of the same file, and queued for removal at task end. A still gets orientation and
        /// 3D structure set only while assigned, then restored on the pool entry; a video gets the
        /// structure the same way, then desc's active start frame and time. Failures are dropped.
        /// </summary>
        static private void UpdateMaterialForSwitch(string src, Qualeno.DataSource.ProjectData.StillOrientationEnum srcOrientation,
                                                                     Qualeno.DataSource.ProjectData.TreeDStructureInfoEnum srcTreeDStructure,
                                                                     ulong startFrame,
                                                                     ulong startPoint,
                                                                     SourceAdvance desc)
        {
            MaterialAdvanceCollection materialCollection = PbMaterialMgr.GetMaterialCollection();
            IMaterialAdvanceBase materialAdvance = null;

            if (null == materialCollection)
            {
                return;
            }
            materialAdvance = materialCollection.FindMaterial(src);

            //查不到，就重新创造一个
            bool IsNeedClearMaterial = false;
            if (null == materialAdvance)
            {
                try
                {
                    if (m_materialsToDeleted.Count > 0)
                    {
                        foreach (Qualeno.DataSource.ProjectData.IMaterial mtri in m_materialsToDeleted)
                        {
                            if (string.Equals(mtri.Filename, src))
                            {
                                // The list changes inside the foreach, and the break right after
                                // keeps the enumeration from continuing over the changed list.
                                m_materialsToDeleted.Remove(mtri);
                                PbManagerBase.Instance.EngineFacade.RemoveMaterial(PbProjectMgr.CurrentProject, mtri);
                                break;
                            }
                        }
                    }
                    Qualeno.DataSource.ProjectData.IMaterial material = PbManagerBase.Instance.EngineFacade.AddMaterial(PbProjectMgr.CurrentProject, src);
                    materialAdvance = MaterialAdvanceFactory.CreateMaterialAdvance(material);
                    IsNeedClearMaterial = true;
                }
                catch
                {
                }
            }
            if (null == materialAdvance)
            {
                return;
            }
            Qualeno.DataSource.ProjectData.StillOrientationEnum orientation;
            Qualeno.DataSource.ProjectData.TreeDStructureInfoEnum treeDStructure;
            if (materialAdvance is IStillPicture)
            {
                orientation = ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).Orientation;
                treeDStructure = ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).TreeDFrameStructure;
                ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).Orientation = srcOrientation;
                ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).TreeDFrameStructure = srcTreeDStructure;
                try
                {
                    desc.Material = materialAdvance.Material;
                }
                catch
                {
                    ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).Orientation = orientation;
                    ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).TreeDFrameStructure = treeDStructure;
                }
                ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).Orientation = orientation;
                ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).TreeDFrameStructure = treeDStructure;
            }
            else
            {
                try
                {
                    treeDStructure = ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).TreeDFrameStructure;
                    ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).TreeDFrameStructure = srcTreeDStructure;
                    try
                    {
                        desc.Material = materialAdvance.Material;
                    }
                    catch
                    {
                        ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).TreeDFrameStructure = treeDStructure;
                    }
                    ((Qualeno.DataSource.ProjectData.IMaterial)materialAdvance).TreeDFrameStructure = treeDStructure;
                    desc.ActiveRange.OnlyModifyRange = false;
                    desc.ActiveRange.FrameBegin = startFrame;
                    desc.ActiveRange.TimeBegin = startPoint;
                }
                catch
                {
                }
            }
            if (IsNeedClearMaterial)
            {
                m_materialsToDeleted.Add(materialAdvance.Material);
            }
        }

        /// <summary>
        /// Needs two or more items. Each entry named by an item gets the title of the next item,
        /// and the last entry gets the first item's title, so titles rotate one step along the
        /// chain: with items A, B and C, A's entry takes B's title, B's takes C's and C's takes
        /// A's.
        /// </summary>
        static private void UpdateSwitchItemCollection(SwitchSourceItemCollection items)
        {
            if (2 > items.Count)
            {
                return;
            }

            ISwitchSourceItem src = null;
            ISwitchSourceItem desc = null;
            ISwitchSourceItem firstItem = null;
            ISwitchSourceItem lastItem = null;

            for (int i = 0; i < items.Count; i++)
            {

                if (0 == i)
                {
                    firstItem = items[i];
                }

                if (i == items.Count - 1)
                {
                    lastItem = items[i];
                    break;
                }

                src = items[i];
                desc = items[i + 1];
                CopyTitle(desc, src);
            }
            CopyTitle(firstItem, lastItem);


        }

        /// <summary>
        /// Writes src's title into the entry at desc's CopyIndex through the engine, skipping it
        /// when that entry's TitleIndex already equals src's CopyIndex; errors are dropped.
        /// </summary>
        static private void CopyTitle(ISwitchSourceItem src, ISwitchSourceItem desc)
        {
            try
            {
                if (src.CopyIndex == m_SourceAdvanceCollection[desc.CopyIndex].TitleIndex)
                {
                    return;
                }
                PbManagerBase.Instance.EngineFacade.UpdateTitle(m_SourceAdvanceCollection[desc.CopyIndex].Source, src.Title);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Records a switch item with an engine-cloned title for the pair, flags the item
        /// collection when either entry lacks a title, and otherwise points the current entry's
        /// TitleIndex at the neighbour. Then the current entry takes the neighbour's material,
        /// orientation, 3D structure and start, and the item is added.
        /// </summary>
        static private void ExchangeSource(int neighborIndex, int currentIndex, SwitchSourceItemCollection items)
        {
            Qualeno.DataSource.TemplateData.ITitle cacheTitle = PbManagerBase.Instance.EngineFacade.CloneTitle(
                 m_SourceAdvanceCollection[neighborIndex].Title,
                 m_SourceAdvanceCollection[currentIndex].Title
                );

            ISwitchSourceItem item = SwitchSourceItemFactory.Create(
                neighborIndex, currentIndex,
                m_SourceAdvanceCollection[neighborIndex], m_SourceAdvanceCollection[currentIndex],
                cacheTitle);

            bool blankSpace = (null == m_SourceAdvanceCollection[neighborIndex].Title
                                         || null == m_SourceAdvanceCollection[currentIndex].Title);

            if (blankSpace)
            {
                items.HasBlankSpace = blankSpace;
            }

            if (false == blankSpace)
            {
                m_SourceAdvanceCollection[currentIndex].TitleIndex = neighborIndex;
            }

            UpdateMaterialForSwitch(
                m_SourceAdvanceCollection[neighborIndex].Material.Filename,
                m_SourceAdvanceCollection[neighborIndex].Material.Orientation,
                m_SourceAdvanceCollection[neighborIndex].Material.TreeDFrameStructure,
                m_SourceAdvanceCollection[neighborIndex].ActiveRange.FrameBegin,
                m_SourceAdvanceCollection[neighborIndex].ActiveRange.TimeBegin,
                m_SourceAdvanceCollection[currentIndex]);

            items.Add(item);
        }

        /// <summary>
        /// Gives desc the material, orientation, structure and start recorded in the first item,
        /// then appends an item pairing that first item's CopyIndex with desc and desc's current
        /// title. At least one item must exist, because the first is read unconditionally.
        /// </summary>
        static private void UpdateDescSourceForSwitch(SwitchSourceItemCollection items, int desc)
        {
            ISwitchSourceItem firstItem = items[0];
            ISwitchSourceItem lastItem = null;


            lastItem = items[0];
            UpdateMaterialForSwitch(
                firstItem.FileName,
                firstItem.StillOrientation,
                firstItem.SBSTreeDStructure,
                firstItem.StartFrame,
                firstItem.StartPoint,
                m_SourceAdvanceCollection[desc]);


            if (null == lastItem)
            {
                return;
            }


            ISwitchSourceItem item = SwitchSourceItemFactory.Create(
            lastItem.CopyIndex, desc,
            m_SourceAdvanceCollection[lastItem.CopyIndex], m_SourceAdvanceCollection[desc],
            m_SourceAdvanceCollection[desc].Source.Title);

            items.Add(item);
        }

        /// <summary>
        /// Looks for video entries using the file whose timeline begins at the same time; the loop
        /// does not stop early, so the last match wins. The file name comparison is ordinal and
        /// case-sensitive; no list or no match leaves activeRange null.
        /// </summary>
        public static void FindSourceWithTimelineRange(string fileName, Qualeno.DataSource.ProjectData.IRange timelineRange, out Qualeno.DataSource.ProjectData.IRange activeRange)
        {
            activeRange = null;
            if (m_SourceAdvanceCollection == null)
                return;
            for (int i = 0; i < m_SourceAdvanceCollection.Count; i++)
            {
                if (m_SourceAdvanceCollection[i].Type == SourceType.Video &&
                    m_SourceAdvanceCollection[i].Material.Filename.Equals(fileName) &&
                    m_SourceAdvanceCollection[i].TimelineRange.TimeBegin == timelineRange.TimeBegin)
                {
                    activeRange = m_SourceAdvanceCollection[i].ActiveRange;
                }
            }
        }
        /// <summary>
        /// Control disabled while the ListView thumbnail task runs and enabled again in the
        /// task-end handler.
        /// </summary>
        static public UserControl MeterialArea
        {
            get { return m_MeterialArea; }
            set { m_MeterialArea = value; }
        }
        /// <summary>
        /// Setting this stops the bulk PMB loops at their next entry; nothing here clears it, so it
        /// stays set until a caller resets it.
        /// </summary>
        static public bool IsClosedTxtDlg
        {
            get { return m_bIsClosedTxtDlg; }
            set { m_bIsClosedTxtDlg = value; }
        }
    }
}
