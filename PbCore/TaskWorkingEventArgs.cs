/*
 * Declares the TaskWorking delegate and its argument types. The abstract base carries a settable
 * IsCancel flag. LoadProjectMaterialWorkingEventArgs adds a read-only snapshot of one load step:
 * the material just added, the total and added counts, and the estimated remaining time.
 */
using System;

namespace PbCore
{
    #region TaskWorkingEventHandler
    public delegate void TaskWorkingEventHandler(object sender, TaskWorkingEventArgs e);
    #endregion

    #region TaskWorkingEventArgs
    public abstract class TaskWorkingEventArgs : EventArgs
    {
        /// <summary>
        /// Starts false; no code in these classes reads it to stop a task.
        /// </summary>
        private bool m_IsCancel;

        protected TaskWorkingEventArgs()
        {
            
        }

        public bool IsCancel
        {
            get
            {
                return m_IsCancel;
            }
            set
            {
                m_IsCancel = value;
            }
        }
    }
    #endregion

    #region LoadProjectMaterialWorkingEventArgs

    public class LoadProjectMaterialWorkingEventArgs : TaskWorkingEventArgs
    {
        /// <summary>
        /// Null when the queued item was not an IMaterial.
        /// </summary>
        private MaterialAdvanceBase m_Material;
        public LoadProjectMaterialWorkingEventArgs(MaterialAdvanceBase material, long materialCount, long addedMaterialCount, long leftTime)
        {
            m_Material = material;
            m_MaterialCount = materialCount;
            m_AddedMaterialCount = addedMaterialCount;
            m_LeftTime = leftTime;
        }

        public MaterialAdvanceBase Material
        {
            get
            {
                return m_Material;
            }
        }

        private long m_MaterialCount;
        public long MaterialCount
        {
            get
            {
                return m_MaterialCount;
            }
        }

        /// <summary>
        /// Counts processed items, including those that produced a null Material.
        /// </summary>
        private long m_AddedMaterialCount;
        public long AddedMaterialCount
        {
            get
            {
                return m_AddedMaterialCount;
            }
        }

        /// <summary>
        /// Milliseconds, computed by LoadProjectMaterialTaskCommand as the average time per item
        /// multiplied by the number of items left.
        /// </summary>
        private long m_LeftTime;
        public long LeftTime
        {
            get
            {
                return m_LeftTime;
            }
        }
    }

    #endregion
}
