using System.Collections;
using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// The marked points of a movie (with their thumbnails) found by the Samurai content analysis,
    /// found again by a point rounded by the PointFormater (to the second by default)
    /// </summary>
    public class SamuraiMarkList : ISamuraiMarkList
    {
        #region Fields

        private List<ISamuraiMark> m_List = new List<ISamuraiMark>();
        /// <summary>
        /// Defaults to MarkPointFormater. Every lookup and the duplicate check in Add go through
        /// it.
        /// </summary>
        private IMarkPointFormater m_PointFormater = new MarkPointFormater();

        #endregion

        #region ISamuraiMarkList Members

        public ISamuraiMark this[int index]
        {
            get { return m_List[index]; }
        }

        /// <summary>
        /// The mark at the point (after rounding), null when there is none
        /// </summary>
        public ISamuraiMark this[ulong point]
        {
            get
            {
                // Both the asked point and each stored point are rounded, so points that round
                // alike find the same mark. The first such mark in the list wins.
                ulong key = m_PointFormater.FormatePoint(point);
                return m_List.Find(delegate(ISamuraiMark mark) { return m_PointFormater.FormatePoint(mark.Point) == key; });
            }
        }

        public IMarkPointFormater PointFormater
        {
            get { return m_PointFormater; }
            // Marks already stored are not checked again under a new formater. Two of them may
            // then share a key, and lookup finds only the first.
            set { m_PointFormater = value; }
        }

        public void Add(ulong point, string thumbnailPath)
        {
            Add(new SamuraiMark(point, thumbnailPath));
        }

        /// <summary>
        /// Adds the mark unless one stands at its point
        /// </summary>
        public void Add(ISamuraiMark mark)
        {
            // A mark whose point rounds like a stored one is dropped, so the first mark at a point
            // is kept.
            if (null != mark && null == this[mark.Point])
            {
                m_List.Add(mark);
            }
        }

        public void Remove(ulong point)
        {
            // With no mark at the point, null is passed on and the list stays unchanged.
            Remove(this[point]);
        }

        public void Remove(ISamuraiMark mark)
        {
            m_List.Remove(mark);
        }

        public void RemoveAt(int index)
        {
            m_List.RemoveAt(index);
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

        public IEnumerator<ISamuraiMark> GetEnumerator()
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
