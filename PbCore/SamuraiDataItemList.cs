/*
 * Wraps a List of ISamuraiDataItem and passes each member straight to it, so order is insertion
 * order, duplicates and null are kept, and the enumerators are those of the list.
 */
using System.Collections;
using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// The scenes (smiles ...) the Samurai content analysis found in an item
    /// </summary>
    public class SamuraiDataItemList : ISamuraiDataItemList
    {
        #region Fields

        private List<ISamuraiDataItem> m_List = new List<ISamuraiDataItem>();

        #endregion

        #region ISamuraiDataItemList Members

        public void Add(ISamuraiDataItem item)
        {
            m_List.Add(item);
        }

        public void Remove(ISamuraiDataItem item)
        {
            // Removes only the first equal item and does nothing when it is absent.
            m_List.Remove(item);
        }

        public void RemoveAt(int index)
        {
            // Throws ArgumentOutOfRangeException for an index outside 0 to Count - 1, as the
            // indexer does.
            m_List.RemoveAt(index);
        }

        public void Clear()
        {
            m_List.Clear();
        }

        public ISamuraiDataItem this[int index]
        {
            get { return m_List[index]; }
        }

        public int Count
        {
            get { return m_List.Count; }
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator<ISamuraiDataItem> GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        #endregion
    }
}
