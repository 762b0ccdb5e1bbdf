/*
 * Checks that XPathParamBuilder's template table matches the thumbnail templates that
 * SamuraiXPathLoader loads. It also checks how XPathParamFormater turns its list of options and
 * values into one parameter string. Each list entry is an option with its ParamValues.
 * GetXPathParam formats an entry's values into that option's template and joins the pieces in the
 * order the entries were added. An entry without values adds nothing, and so does an entry whose
 * option, such as ThumbAll or ThumbMarkCount, has no template case.
 */
using System.Collections.Generic;
using PbCore;
using Xunit;

namespace PbApplication.Tests
{
    public class XPathParamTests
    {
        // each key of the analysis' template table serves the option its parameters are built with
        [Fact]
        public void TemplatesAreKeptUnderTheirOptions()
        {
            Dictionary<SamuraiThumbParam, string> templates;
            // The loader fills templates through the out argument. Each assertion below compares
            // the strings by value, so the two tables only need equal texts, not the same
            // instances.
            SamuraiXPathLoader.GetThumailXPath(out templates, true);
            Dictionary<FormateOption, string> container = XPathParamBuilder.FormateContainer;

            Assert.Equal(templates[SamuraiThumbParam.XMLNODE_CONFIG_LIST_FRAME], container[FormateOption.ThumbInPoint_OutPoint]);
            Assert.Equal(templates[SamuraiThumbParam.XMLNODE_CONFIG_LIST_FRAMEINDEX], container[FormateOption.ThumbIndex]);
            Assert.Equal(templates[SamuraiThumbParam.XMLNODE_CONFIG_LIST_INDEX], container[FormateOption.ThumbInIndex_OutIndex]);
            Assert.Equal(templates[SamuraiThumbParam.XMLNODE_CONFIG_LIST_MARKDIGEST_PERCENTAGE], container[FormateOption.ThumbMarkDigest]);
            Assert.Equal(templates[SamuraiThumbParam.XMLNODE_CONFIG_LIST_POINT], container[FormateOption.ThumbPoint]);
            Assert.Equal(templates[SamuraiThumbParam.XPATH_LIST_STEPTIME], container[FormateOption.ThumbStepTime]);
        }

        // the thumbnail query of PbSourceMgr: each value filled into its option's template, joined in the order added
        [Fact]
        public void ParamIsEachValueFilledIntoItsTemplateInOrder()
        {
            XPathParamFormater formater = new XPathParamFormater();
            // Add returns the new IFormateValue, so a value can be added to it in the same
            // expression.
            formater.FormateValueList.Add(FormateOption.ThumbPoint).ParamValues.Add(1500UL);
            IFormateValue range = formater.FormateValueList.Add(FormateOption.ThumbInPoint_OutPoint);
            range.ParamValues.Add(0UL);
            range.ParamValues.Add(3000UL);

            Dictionary<FormateOption, string> container = XPathParamBuilder.FormateContainer;
            // The expected text is built from the same templates: ThumbPoint filled with 1500,
            // followed by ThumbInPoint_OutPoint filled with 0 and 3000. The test therefore holds
            // whatever the template texts are.
            Assert.Equal(string.Format(container[FormateOption.ThumbPoint], 1500UL)
                         + string.Format(container[FormateOption.ThumbInPoint_OutPoint], 0UL, 3000UL),
                         formater.GetXPathParam());
        }

        // a value with no parameters, the whole list and the mark count add nothing
        [Fact]
        public void ValuesWithoutParamsOrTemplateCaseAddNothing()
        {
            XPathParamFormater formater = new XPathParamFormater();
            formater.FormateValueList.Add(FormateOption.ThumbPoint);
            // ThumbAll is given a value here yet still adds nothing, while ThumbPoint on the line
            // above has a template but no values.
            formater.FormateValueList.Add(FormateOption.ThumbAll).ParamValues.Add(1UL);
            formater.FormateValueList.Add(FormateOption.ThumbMarkCount).ParamValues.Add(2UL);

            // When no entry adds anything, the result is an empty string, not null.
            Assert.Equal(string.Empty, formater.GetXPathParam());
        }
    }
}
