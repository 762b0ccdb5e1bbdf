using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// Samurai Melody mark list
    /// </summary>
    public class SamuraiMelodyMarkList : ISamuraiMelodyMarkList
    {
        #region member variable
        /// <summary>
        /// Samurai Melody list
        /// </summary>
        private List<ISamuraiMelodyMark> m_innerList;
        #endregion

        #region constructor function
        /// <summary>
        /// constructor
        /// </summary>
        public SamuraiMelodyMarkList()
        {
            // Marks keep insertion order, with no sorting and no check for duplicate start frames.
            m_innerList = new List<ISamuraiMelodyMark>();
        }
        #endregion

        #region ISamuraiMelodyMarkList memeber
        /// <summary>
        /// index of the specified Samurai Melody
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>Samurai Melody</returns>
        public ISamuraiMelodyMark this[int index]
        {
            get
            {
                // An index outside 0..Count-1 throws, as the underlying List does.
                return m_innerList[index];
            }
        }

        /// <summary>
        /// add Samurai Melody mark
        /// </summary>
        /// <param name="startPoint">start frame</param>
        public void Add(ulong startPoint)
        {
            //get a new object
            ISamuraiMelodyMark mark = new SamuraiMelodyMark(startPoint);

            //add into list 
            this.Add(mark);
        }
        /// <summary>
        /// add Samurai Melody mark
        /// </summary>
        /// <param name="mark">Samurai Melody mark</param>
        public void Add(ISamuraiMelodyMark mark)
        {
            // Null marks are ignored, so nothing added through this method is null.
            if (null == mark)
            {
                return;
            }           

            m_innerList.Add(mark);
        }
        
        /// <summary>
        /// remove Samurai Melody mark
        /// </summary>
        /// <param name="startPoint">start frame</param>
        public void Remove(ulong startPoint)
        {                   
        }
        /// <summary>
        /// remove Samurai Melody mark
        /// </summary>
        /// <param name="mark">Samurai Melody mark</param>
        public void Remove(ISamuraiMelodyMark mark)
        {           
            // Removes only the first equal entry and does nothing when the mark is absent.
            m_innerList.Remove(mark);
        }
        /// <summary>
        /// remove Samurai Melody mark
        /// </summary>
        /// <param name="index">index of remove</param>
        public void RemoveAt(int index)
        {
            // The index must lie within 0..Count-1, or List throws.
            m_innerList.RemoveAt(index);
        }
       
      

        /// <summary>
        /// clear mark
        /// </summary>
        public void Clear()
        {
            m_innerList.Clear();
        }
        #endregion

        #region IEnumerable<ISamuraiMelodyMark> member
        /// <summary>
        /// the length of SamuraiMelodylist
        /// </summary>
        public int Count
        {
            get
            {
                return m_innerList.Count;
            }
        }
        /// <summary>
        /// get enumerator
        /// </summary>
        public IEnumerator<ISamuraiMelodyMark> GetEnumerator()
        {
            // Enumerates the live list, so adding or removing marks during a foreach makes the
            // enumerator throw.
            return m_innerList.GetEnumerator();
        }
        #endregion

        #region IEnumerable member
        /// <summary>
        /// get enumerator
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Same enumerator as the generic version.
            return m_innerList.GetEnumerator();
        }
        #endregion
    }
}
