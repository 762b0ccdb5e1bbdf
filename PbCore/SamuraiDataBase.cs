/*
 * An abstract holder for one query's parameters: the data type, the material type, an XPath, the
 * formatter that fills the XPath, a property-path flag and the result XML. The constructor stores
 * the two types, creates an XPathParamFormater and then calls the virtual SetXPath, where a
 * subclass can assign XPathCore. The public XPath and Formater properties read through the
 * protected virtual XPathCore and FormaterCore, so a subclass can override where both come from.
 */
using System;

using PbResource;

using Qualeno.HelperFacade;

namespace PbCore
{
    #region SamuraiDataBase
    /// <summary>
    ///  save query param
    /// </summary>
    public abstract class SamuraiDataBase : ISamuraiData
    {
        private string m_xpath = string.Empty;
        string xmlResualt = string.Empty;
        /// <summary>
        /// The constructor overwrites this initial value with its materialType argument.
        /// </summary>
        Material_type m_materialType = (Material_type)(-1);

        IXPathParamFormater m_formater;
        SamuraiDataType m_type;
        FLAG_PROPERTY_PATH m_lPropertyPath;

        protected SamuraiDataBase(SamuraiDataType type, Material_type materialType)
        {
            m_formater = new XPathParamFormater();
            m_type = type;
            m_materialType = materialType;

            // This is a virtual call from the base constructor. A subclass override runs before
            // the subclass constructor body, so fields set in that body are still unassigned when
            // it runs.
            SetXPath(type, materialType);
        }

        /// <summary>
        /// The default does nothing and leaves XPath as an empty string.
        /// </summary>
        protected virtual void SetXPath(SamuraiDataType type, Material_type materialType)
        {
        }

        //  export the actual xpath, include the macro values.
        protected virtual string XPathCore
        {
            get
            {
                return m_xpath;
            }
            set
            {
                m_xpath = value;
            }
        }

        // export formater
        protected virtual IXPathParamFormater FormaterCore
        {
            get
            {
                return m_formater;
            }
            set
            {
                m_formater = value;
            }
        }

        // The xpath including the macro
        public string XPath
        {
            get
            {
                return XPathCore;
            }
        }

        // the XMLResualt
        public string XmlResualt
        {
            get
            {
                return xmlResualt;
            }
            set
            {
                xmlResualt = value;
            }
        }
        
        public SamuraiDataType Type
        {
            get { return m_type; }
        }

        public Material_type MaterialType
        {
            get
            {
                return m_materialType;
            }
        }

        public IXPathParamFormater Formater
        {
            get
            {
                return FormaterCore;
            }
        }

        /// <summary>
        /// The constructor does not set this, so it holds the enum's default value until something
        /// assigns it.
        /// </summary>
        public FLAG_PROPERTY_PATH LPropertyPath
        {
            get
            {
                return m_lPropertyPath;
            }
            set
            {
                m_lPropertyPath = value;
            }
        }
    }
    #endregion
}
