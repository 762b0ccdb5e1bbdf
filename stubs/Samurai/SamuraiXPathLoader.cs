// Stands in for the XPath configuration of the Samurai content analysis (native helper service): the templates of
// the thumbnail query parameters, each filled by XPathParamBuilder with string.Format. The analysis is not
// installed here, so the templates are this file's own, one "name=value;" pair per value.
using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// Templates of the Samurai thumbnail XPath parameters
    /// </summary>
    public static class SamuraiXPathLoader
    {
        /// <summary>
        /// The thumbnail parameter templates by key
        /// </summary>
        /// <param name="thumbnailXpath">the templates</param>
        /// <param name="isParam">true: the parameter templates</param>
        public static void GetThumailXPath(out Dictionary<SamuraiThumbParam, string> thumbnailXpath, bool isParam)
        {
            thumbnailXpath = new Dictionary<SamuraiThumbParam, string>();
            thumbnailXpath.Add(SamuraiThumbParam.XMLNODE_CONFIG_LIST_FRAME, "InPoint={0};OutPoint={1};");
            thumbnailXpath.Add(SamuraiThumbParam.XMLNODE_CONFIG_LIST_FRAMEINDEX, "FrameIndex={0};");
            thumbnailXpath.Add(SamuraiThumbParam.XMLNODE_CONFIG_LIST_INDEX, "InIndex={0};OutIndex={1};");
            thumbnailXpath.Add(SamuraiThumbParam.XMLNODE_CONFIG_LIST_MARKDIGEST_PERCENTAGE, "Percentage={0};");
            thumbnailXpath.Add(SamuraiThumbParam.XMLNODE_CONFIG_LIST_MARKDIGEST, "MarkCount={0};");
            thumbnailXpath.Add(SamuraiThumbParam.XMLNODE_CONFIG_LIST_POINT, "Point={0};");
            thumbnailXpath.Add(SamuraiThumbParam.XPATH_LIST_STEPTIME, "StepTime={0};");
            thumbnailXpath.Add(SamuraiThumbParam.XPATH_LIST, "List;");
        }
    }
}
