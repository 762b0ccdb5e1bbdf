using System.Collections;

namespace PbCore
{
    /// <summary>
    /// One XPath parameter: its option and the values its template is filled with
    /// </summary>
    public class FormateValue : IFormateValue
    {
        #region メンバ変数

        private FormateOption m_Option;

        /// <summary>
        /// Created once and returned by reference, so callers fill it in place. Its order is the
        /// order the template is filled in.
        /// </summary>
        private ArrayList m_ParamValues = new ArrayList();

        #endregion

        public FormateValue(FormateOption option)
        {
            m_Option = option;
        }

        #region IFormateValue Members

        /// <summary>
        /// Option
        /// </summary>
        public FormateOption Option
        {
            get
            {
                return m_Option;
            }
            // Changing Option after the value has been added to a FormateValueList also changes
            // which entries Select and Remove(option) match.
            set
            {
                m_Option = value;
            }
        }

        /// <summary>
        /// ParamValues (filled into the option's template in this order)
        /// </summary>
        public IList ParamValues
        {
            get
            {
                return m_ParamValues;
            }
        }

        #endregion
    }
}
