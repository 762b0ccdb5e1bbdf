/*
 * Builds an XPath parameter string from the formatting values held in its FormateValueList.
 * Callers add values through the exposed list and then call GetXPathParam. That method
 * concatenates the text each XPathParamBuilder produces, in list order.
 */
using System.Linq;
using System.Text;


namespace PbCore
{
    /// <summary>
    /// 検索用XPathをビルドするXPathBuilder 値は不変です
    /// </summary>
    public class XPathParamFormater : IXPathParamFormater
    {
        /// <summary>
        /// XPath、XPathValueListを保持するセクションリストオブジェクト
        /// </summary>
        private IFormateValueList m_formateValueList = new FormateValueList();

        
        #region Methods

        /// <summary>
        /// XPath検索文字列を返す。
        /// </summary>
        /// <returns>XPathByDictionary文字列</returns>
        public string GetXPathParam()
        {
            StringBuilder paramStrBuilder = new StringBuilder();

            // No separator is inserted between parts, and an empty list gives an empty string.
            foreach ( IFormateValue formateValue in this.FormateValueList )
            {
                //フォーマット値に基づくXPathPatamStringを作成
                XPathParamBuilder paramTagBuilder = new XPathParamBuilder( formateValue );

                paramStrBuilder.Append( paramTagBuilder.ToXPathParamString() );
            }

            return paramStrBuilder.ToString();
        }

        #endregion

        #region properties

        /// <summary>
        /// セクションリストオブジェクト
        /// </summary>
        public IFormateValueList FormateValueList
        {
            get
            {
                return m_formateValueList;
            }
        }

        #endregion
    }
}
