using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace PbCore
{
    /// <summary>
    /// Finds the material before or after the current one in the order the tray shows (its items control's
    /// sorted items, or the collection's order without one), passing over materials the filter hides
    /// </summary>
    internal static class MaterialIndexManager
    {
        #region Methods

        /// <summary>
        /// Place of the material in the collection
        /// </summary>
        internal static int GetCurrentMaterialIndex(MaterialAdvanceCollection collection, IMaterialAdvanceBase material)
        {
            return collection.IndexOf(material);
        }

        /// <summary>
        /// Place in the collection of the next shown material (-1 when there is none); index: its place in the tray
        /// </summary>
        internal static int GetMaterialNextIndex(ItemsControl control, MaterialAdvanceCollection collection, IMaterialAdvanceBase current, out int index)
        {
            return Find(control, collection, current, 1, out index);
        }

        /// <summary>
        /// Place in the collection of the previous shown material (-1 when there is none); index: its place in the tray
        /// </summary>
        internal static int GetMaterialPrevIndex(ItemsControl control, MaterialAdvanceCollection collection, IMaterialAdvanceBase current, out int index)
        {
            return Find(control, collection, current, -1, out index);
        }

        /// <summary>
        /// True when no shown material follows the current one
        /// </summary>
        internal static bool CheckNextIsBeyond(ItemsControl control, MaterialAdvanceCollection collection, IMaterialAdvanceBase current)
        {
            int index;
            return -1 == Find(control, collection, current, 1, out index);
        }

        /// <summary>
        /// True when no shown material comes before the current one
        /// </summary>
        internal static bool CheckPrevIsBeyond(ItemsControl control, MaterialAdvanceCollection collection, IMaterialAdvanceBase current)
        {
            int index;
            return -1 == Find(control, collection, current, -1, out index);
        }

        /// <summary>
        /// Walks the view one step at a time (step is 1 or -1) from the current material and stops
        /// at the first material whose FilterVisibility is Visible. The return value is its place
        /// in the collection, and index is its place in the view.
        /// </summary>
        private static int Find(ItemsControl control, MaterialAdvanceCollection collection, IMaterialAdvanceBase current, int step, out int index)
        {
            IList view = null == control ? (IList)collection : control.Items;
            if (null != view && null != collection)
            {
                // When current is not in the view, IndexOf gives -1. A forward walk then starts at
                // 0, the first shown material, and a backward walk starts at -2 and finds nothing.
                for (index = view.IndexOf(current) + step; 0 <= index && index < view.Count; index += step)
                {
                    // Items that are not IMaterialAdvanceBase are passed over like hidden ones.
                    IMaterialAdvanceBase material = view[index] as IMaterialAdvanceBase;
                    if (null != material && Visibility.Visible == material.FilterVisibility)
                    {
                        // The two places differ when the items control sorts: view place 0 can be
                        // collection place 5.
                        return collection.IndexOf(material);
                    }
                }
            }
            // Also reached when the view or the collection is null, since out must be set on every
            // path.
            index = -1;
            return -1;
        }

        #endregion
    }
}
