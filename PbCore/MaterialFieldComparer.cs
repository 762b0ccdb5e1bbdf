using System.Collections;
using System.ComponentModel;

namespace PbCore
{
    /// <summary>
    /// Sorts the tray by one field of its materials in the direction of the sort description; materials equal
    /// in it follow by file name, path and (parts of one video) start point, always ascending
    /// </summary>
    internal abstract class MaterialFieldComparer : IComparer
    {
        #region Fields

        private SortDescription m_SortDescription;

        #endregion

        #region Properties

        public SortDescription SortDescription
        {
            get { return m_SortDescription; }
            set { m_SortDescription = value; }
        }

        #endregion

        #region IComparer Members

        public int Compare(object x, object y)
        {
            // Both items must implement IMaterialAdvanceBase; anything else throws
            // InvalidCastException.
            IMaterialAdvanceBase materialX = (IMaterialAdvanceBase)x;
            IMaterialAdvanceBase materialY = (IMaterialAdvanceBase)y;

            int result = CompareField(materialX, materialY);
            if (0 != result)
            {
                // Only the field's result follows the sort direction; ties are broken ascending
                // whatever the direction.
                return ListSortDirection.Ascending == m_SortDescription.Direction ? result : -result;
            }
            // Compared with the current culture.
            result = materialX.ShortFileName.CompareTo(materialY.ShortFileName);
            if (0 == result)
            {
                result = materialX.Filename.CompareTo(materialY.Filename);
            }
            if (0 == result && materialX is IAnimation && materialY is IAnimation)
            {
                // Parts of one video share the file name and path, so their start points order
                // them.
                result = ((IAnimation)materialX).StartPoint.CompareTo(((IAnimation)materialY).StartPoint);
            }
            // 0 here means the materials tie in every key.
            return result;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Compares the field, ascending
        /// </summary>
        protected abstract int CompareField(IMaterialAdvanceBase x, IMaterialAdvanceBase y);

        #endregion
    }
}
