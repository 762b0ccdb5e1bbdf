/*
 * Builds the parameter string for a thumbnail XPath query. A static table maps each FormateOption
 * to a format pattern, and ToXPathParamString fills the pattern for the value's option with one or
 * two entries from ParamValues. The table is filled on first access to FormateContainer, under a
 * lock, from the thumbnail XPaths that SamuraiXPathLoader returns. ThumbAll and options not
 * handled in the switch produce an empty string.
 */
using System;
using System.Collections.Generic;

using PbResource;

namespace PbCore
{
    public class XPathParamBuilder
    {
        IFormateValue m_formateValue;
        /// <summary>
        /// All instances share this table, and the shown code never clears it once it is filled.
        /// </summary>
        static Dictionary<FormateOption, string> m_FormateContainer = new Dictionary<FormateOption, string>();

        public XPathParamBuilder(IFormateValue formateValue)
        {
            m_formateValue = formateValue;
        }

        public string ToXPathParamString()
        {
            return ToXPathParamStringCore();
        }

        protected virtual string ToXPathParamStringCore()
        {
            string formateParam = string.Empty;
            string formateString = string.Empty;
            // With a null value or no parameters, the result is an empty string whatever the
            // option.
            if (m_formateValue != null && 0 < m_formateValue.ParamValues.Count)
            {
                switch (m_formateValue.Option)
                {
                    // ThumbAll takes no parameter and returns an empty string.
                    case FormateOption.ThumbAll:
                        {
                            break;
                        }
                    case FormateOption.ThumbStepTime:
                    case FormateOption.ThumbPoint:
                    case FormateOption.ThumbMarkDigest:
                        {
                            // The pattern used below comes from the indexer, so this option must
                            // have an entry in the table. For example, the pattern "x{0}" with
                            // ParamValues[0] = 5 gives "x5".
                            FormateContainer.TryGetValue(m_formateValue.Option, out formateString);

                            formateParam = string.Format(FormateContainer[m_formateValue.Option], m_formateValue.ParamValues[0]);
                            break;
                        }
                    case FormateOption.ThumbIndex:
                        FormateContainer.TryGetValue(m_formateValue.Option, out formateString);

                        formateParam = string.Format(FormateContainer[m_formateValue.Option], m_formateValue.ParamValues[0]);
                        break;
                    case FormateOption.ThumbInPoint_OutPoint:
                    case FormateOption.ThumbInIndex_OutIndex:
                        {
    						FormateContainer.TryGetValue(m_formateValue.Option, out formateString);

                            // Both ParamValues[0] and ParamValues[1] must exist. If the option has
                            // no entry, formateString stays null and string.Format throws.
                            formateParam = string.Format(formateString, m_formateValue.ParamValues[0], m_formateValue.ParamValues[1]);
                            break;
                        }
                   // ThumbMarkCount falls through to here and gives an empty string, even though
                   // the table can hold a pattern for it.
                   default:
                        {
                            break;
                        }
                }
            }

            return formateParam;
        }

        private static void InitFormateContainer()
        {
            Dictionary<SamuraiThumbParam, string> thumbnailXpath = null;
            // The loader is called on every attempt to initialize, including when it returns null.
            SamuraiXPathLoader.GetThumailXPath(out thumbnailXpath, true);

            // A null loader result leaves the table empty, so the next FormateContainer access
            // tries again.
            if (m_FormateContainer.Count == 0 && thumbnailXpath != null)
            {
                // Ready formate container
                foreach (KeyValuePair<SamuraiThumbParam, string> node in thumbnailXpath)
                {
                    SamuraiThumbParam samuraiXpath = node.Key;
                    // Keys the switch does not match, including XPATH_ERROR, fall back to
                    // ThumbAll.
                    FormateOption option = FormateOption.ThumbAll;
                    switch (samuraiXpath)
                    {
                        case SamuraiThumbParam.XMLNODE_CONFIG_LIST_FRAME:
                            option = FormateOption.ThumbInPoint_OutPoint;
                            break;
                        case SamuraiThumbParam.XMLNODE_CONFIG_LIST_FRAMEINDEX:
                            option = FormateOption.ThumbIndex;
                            break;
                        case SamuraiThumbParam.XMLNODE_CONFIG_LIST_INDEX:
                            option = FormateOption.ThumbInIndex_OutIndex;
                            break;
                        case SamuraiThumbParam.XMLNODE_CONFIG_LIST_MARKDIGEST_PERCENTAGE:
                            option = FormateOption.ThumbMarkDigest;
                            break;
                        case SamuraiThumbParam.XMLNODE_CONFIG_LIST_MARKDIGEST:
                            option = FormateOption.ThumbMarkCount;
                            break;
                        case SamuraiThumbParam.XMLNODE_CONFIG_LIST_POINT:
                            option = FormateOption.ThumbPoint;
                            break;
                        case SamuraiThumbParam.XPATH_LIST_STEPTIME:
                            option = FormateOption.ThumbStepTime;
                            break;
                        case SamuraiThumbParam.XPATH_LIST:
                            option = FormateOption.ThumbAll;
                            break;
                        case SamuraiThumbParam.XPATH_ERROR:
                        default:
                            break;
                    }
                    // Each option may appear only once. Add throws ArgumentException if a second
                    // key maps to the same option.
                    m_FormateContainer.Add(option, node.Value);
                }
            }
        }

        public static Dictionary<FormateOption,string> FormateContainer
        {
            get
            {
                // The lock means concurrent first accesses run the initialization only once; later
                // calls only check Count.
                lock (m_FormateContainer)
                {
                    if (0 == m_FormateContainer.Count)
                    {
                        InitFormateContainer();
                    }
                    return m_FormateContainer;
                }
            }
        }
    }
}
