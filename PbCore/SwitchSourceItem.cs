/*
 * Builds a fixed snapshot of a destination source for a title. The factory reads the target
 * SourceAdvance and its material and passes the file name, orientation, 3D layout and the start of
 * the active range to the item. Once built, the item exposes these values only through get-only
 * properties.
 */
using System;

using Qualeno.DataSource.TemplateData;
using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    /// <summary>
    /// 切换素材用辅助类
    /// </summary>
    public static class SwitchSourceItemFactory
    {
        public static ISwitchSourceItem Create(int srcIndex, int descIndex, SourceAdvance src, SourceAdvance desc, ITitle title)
        {
            // Every value is read from desc and desc.Material, so both must be non-null. descIndex
            // becomes CopyIndex, FrameBegin becomes StartFrame and TimeBegin becomes StartPoint.
            return new SwitchSourceItem(title, descIndex, desc.Material.Filename, desc.Material.Orientation, desc.Material.TreeDFrameStructure, desc.ActiveRange.FrameBegin, desc.ActiveRange.TimeBegin);
        }
    }

    /// <summary>
    /// All members are get-only and set once in the constructor, so an item does not change after
    /// construction.
    /// </summary>
    public class SwitchSourceItem : ISwitchSourceItem
    {
        // start frame of active range
        public SwitchSourceItem(ITitle title, int copyIndex, string fileName, StillOrientationEnum stillOrientation, TreeDStructureInfoEnum SBSTreeDStructure, ulong startFrame, ulong startPoint)
        {
            m_Title = title;
            m_copyIndex = copyIndex;
            m_FileName = fileName;
            m_StillOrientation = stillOrientation;
            m_SBSTreeDStructure = SBSTreeDStructure;
            m_startFrame = startFrame;
            m_startPoint = startPoint;
        }

        #region ISwitchSourceItem Members

        public ITitle Title
        {
            get
            {
                return m_Title;
            }
        }

        public int CopyIndex
        {
            get { return m_copyIndex; }
        }

        public string FileName
        {
            get { return m_FileName; }
        }

        public StillOrientationEnum StillOrientation
        {
            get { return m_StillOrientation; }
        }

        public TreeDStructureInfoEnum SBSTreeDStructure
        {
            get { return m_SBSTreeDStructure; }
        }

        public ulong StartFrame
        {
            get { return m_startFrame; }
        }

        /// <summary>
        /// point
        /// </summary>
        public ulong StartPoint
        {
            get
            {
                return m_startPoint;
            }
        }

        #endregion

        #region 字段

        private ITitle m_Title;
        private int m_copyIndex;
        /// <summary>
        /// The String.Empty default is always replaced by the constructor argument, which may
        /// itself be null.
        /// </summary>
        private string m_FileName = String.Empty;
        private StillOrientationEnum m_StillOrientation;
        private TreeDStructureInfoEnum m_SBSTreeDStructure;
        private ulong m_startFrame;
        private ulong m_startPoint;
        #endregion
    }

}
