/*
 * Keeps an item's Samurai queries in a List in insertion order; lookup and removal by
 * SamuraiDataType scan the whole list, and Add does not check for a query of the same type, so the
 * type indexer returns the first match and Remove by type drops every match.
 */
using System.Collections;
using System.Collections.Generic;
using Qualeno.HelperFacade;

namespace PbCore
{
    /// <summary>
    /// The Samurai queries of an item, one per SamuraiDataType
    /// </summary>
    public class SamuraiDataList : ISamuraiDataList
    {
        #region Fields

        private List<ISamuraiData> m_List = new List<ISamuraiData>();

        #endregion

        #region ISamuraiDataList Members

        public ISamuraiData this[int index]
        {
            get { return m_List[index]; }
        }

        /// <summary>
        /// The query of the type, null when there is none
        /// </summary>
        public ISamuraiData this[SamuraiDataType type]
        {
            get { return m_List.Find(delegate(ISamuraiData data) { return data.Type == type; }); }
        }

        public void Add(SamuraiDataType type, Material_type materialType)
        {
            // Wraps the pair in a new SamuraiData and goes through the other overload's null
            // check, which a new object always passes.
            Add(new SamuraiData(type, materialType));
        }

        public void Add(ISamuraiData item)
        {
            // A null query is dropped silently, which keeps the Find and RemoveAll delegates from
            // reading Type on a null element.
            if (null != item)
            {
                m_List.Add(item);
            }
        }

        public void RemoveAt(int index)
        {
            m_List.RemoveAt(index);
        }

        public void Remove(SamuraiDataType type)
        {
            m_List.RemoveAll(delegate(ISamuraiData data) { return data.Type == type; });
        }

        public void Remove(ISamuraiData item)
        {
            m_List.Remove(item);
        }

        public void Clear()
        {
            m_List.Clear();
        }

        public int Count
        {
            get { return m_List.Count; }
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator<ISamuraiData> GetEnumerator()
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
