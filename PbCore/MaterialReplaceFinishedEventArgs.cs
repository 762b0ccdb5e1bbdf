using System;
using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    /// <summary>
    /// A clip of the storyboard now shows another material
    /// </summary>
    public class MaterialReplaceFinishedEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Plain settable fields with no checks; both stay null until the raiser of the event sets
        /// them.
        /// </summary>
        private IMaterial m_MaterialUsed;
        private IMaterial m_MaterialUnused;

        #endregion

        #region Properties

        /// <summary>
        /// The material the clip shows now
        /// </summary>
        public IMaterial MaterialUsed
        {
            get { return m_MaterialUsed; }
            set { m_MaterialUsed = value; }
        }

        /// <summary>
        /// The material the clip showed before
        /// </summary>
        public IMaterial MaterialUnused
        {
            get { return m_MaterialUnused; }
            set { m_MaterialUnused = value; }
        }

        #endregion
    }
}
