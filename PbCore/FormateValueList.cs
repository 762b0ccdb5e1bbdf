using System.Collections;
using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// The XPath parameters of one query, in the order they are added
    /// </summary>
    public class FormateValueList : IFormateValueList
    {
        #region メンバ変数

        private List<IFormateValue> m_Values = new List<IFormateValue>();

        #endregion

        #region IFormateValueList Members

        /// <summary>
        /// Add a parameter of the option
        /// </summary>
        /// <param name="option">ヘルパー処理への拡張ヘルプオプション</param>
        /// <returns>the new parameter, to be given its values</returns>
        public IFormateValue Add(FormateOption option)
        {
            // The list keeps the same object it returns, so values added to the returned parameter
            // show up in the list.
            IFormateValue value = new FormateValue(option);
            m_Values.Add(value);
            return value;
        }

        /// <summary>
        /// Add
        /// </summary>
        public void Add(IFormateValue value)
        {
            // Adding the same value twice keeps both entries.
            m_Values.Add(value);
        }

        /// <summary>
        /// Remove every parameter of the option
        /// </summary>
        public void Remove(FormateOption option)
        {
            // Removes every entry whose Option equals the given one. Removing an option with no
            // entries is not an error.
            m_Values.RemoveAll(value => value.Option == option);
        }

        /// <summary>
        /// Remove
        /// </summary>
        public void Remove(IFormateValue value)
        {
            // Removes only the first occurrence of that value. An absent value is ignored.
            m_Values.Remove(value);
        }

        /// <summary>
        /// RemoveAt
        /// </summary>
        public void RemoveAt(int index)
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException, as does the
            // indexer.
            m_Values.RemoveAt(index);
        }

        /// <summary>
        /// Clear
        /// </summary>
        public void Clear()
        {
            m_Values.Clear();
        }

        /// <summary>
        /// instance indexer
        /// </summary>
        public IFormateValue this[int index]
        {
            get
            {
                return m_Values[index];
            }
        }

        /// <summary>
        /// Count
        /// </summary>
        public int Count
        {
            get
            {
                return m_Values.Count;
            }
        }

        /// <summary>
        /// The parameters of the option
        /// </summary>
        public IFormateValueList Select(FormateOption option)
        {
            FormateValueList list = new FormateValueList();
            // The new list shares the same value objects. Editing a selected value's ParamValues
            // changes it here too, but adding to or removing from the selection does not.
            list.m_Values = m_Values.FindAll(value => value.Option == option);
            return list;
        }

        public IEnumerator<IFormateValue> GetEnumerator()
        {
            return m_Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
