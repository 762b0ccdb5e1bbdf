using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// The clips a storyboard move touches, in the order their titles pass on
    /// </summary>
    public class SwitchSourceItemCollection : List<ISwitchSourceItem>
    {
        #region Fields

        /// <summary>
        /// Set by whoever fills the list. Nothing here computes it from the items, so it can differ
        /// from them.
        /// </summary>
        private bool m_HasBlankSpace = false;

        #endregion

        #region Properties

        /// <summary>
        /// True when one of the clips has no title
        /// </summary>
        public bool HasBlankSpace
        {
            get { return m_HasBlankSpace; }
            set { m_HasBlankSpace = value; }
        }

        #endregion
    }
}
