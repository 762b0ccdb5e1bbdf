/*
 * Carries a single material together with the action a scan task asks for it, either destroy or
 * attach.
 */
using System;

namespace PbCore
{
    /// <summary>
    /// Kind of work a scan event asks for on a material.
    /// </summary>
    public enum ActionType
    {
        At_Destory = 0,

        At_Attach = 1,

    }
    /// <summary>
    /// Both values are set once in the constructor and can only be read afterwards.
    /// </summary>
    public class ScanImageTaskWorkingEventArgs : TaskWorkingEventArgs
    {
        private ActionType m_Type;
        private IMaterialAdvanceBase m_material;
        
        /// <param name="type"></param>
        /// <param name="material"></param>
        public ScanImageTaskWorkingEventArgs(ActionType type,IMaterialAdvanceBase material)
        {
            this.m_material = material;
            this.m_Type = type;
        }

        public ActionType Type
        {
            get { return m_Type; }
        }
        public IMaterialAdvanceBase Material
        {
            get { return m_material; }
        }
    }
}
