/*
 * Carries the index, the new material and a ChangedOption for a current-material-changed
 * notification; all three are set once in the constructor and only read back afterwards.
 */
using System;
namespace PbCore
{
    /// <summary>
    /// 现在的素材改变的消息发送
    /// </summary>
    public class CurrentMaterialChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 被改变的素材的序欧
        /// </summary>
        private int m_Index;
        /// <summary>
        /// 改变后的素材
        /// </summary>
        private IMaterialAdvanceBase m_Material;

        private ChangedOption m_Option;

        /// <summary>
        /// 发送的消息为显示给定的层
        /// </summary>
        /// <param name="index">显示的素材的索引</param>
        public CurrentMaterialChangedEventArgs(int index,IMaterialAdvanceBase material,ChangedOption option)
        {
            m_Index = index;
            m_Material = material;

            m_Option = option;
        }

        public int Index
        {
            get { return m_Index; }
        }

        public IMaterialAdvanceBase Material
        {
            get { return m_Material; }
        }

        public ChangedOption Option
        {
            get { return m_Option; }
        }
    }
}
