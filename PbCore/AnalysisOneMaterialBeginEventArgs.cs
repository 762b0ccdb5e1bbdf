using System;

namespace PbCore
{
    /// <summary>
    /// The background analysis is about to look at one material; a handler may skip it
    /// </summary>
    public class AnalysisOneMaterialBeginEventArgs : EventArgs
    {
        #region Fields

        private MaterialAdvanceBase m_Material;
        /// <summary>
        /// Starts false, so the material is looked at unless a handler sets IsCancel. A later
        /// handler can set it back to false.
        /// </summary>
        private bool m_IsCancel;

        #endregion

        #region Constructor

        public AnalysisOneMaterialBeginEventArgs(MaterialAdvanceBase material)
        {
            m_Material = material;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The material
        /// </summary>
        public MaterialAdvanceBase Material
        {
            get { return m_Material; }
        }

        /// <summary>
        /// Set by a handler to skip the material
        /// </summary>
        public bool IsCancel
        {
            get { return m_IsCancel; }
            set { m_IsCancel = value; }
        }

        #endregion
    }
}
