/*
 * Pairs a settable FormateOption flag set with a read-only list of parameter values, the unit that
 * IFormateValueList adds, removes and selects by option.
 */
using System.Collections;
using System.Collections.Generic;

using PbResource;
using Qualeno.HelperFacade;

namespace PbCore
{
    /// <summary>
    /// IFormateValue
    /// </summary>
    public interface IFormateValue
    {
        /// <summary>
        /// Option
        /// </summary>
        FormateOption Option
        {
            get;
            set;
        }

        /// <summary>
        /// ParamValues
        /// </summary>
        IList ParamValues
        {
            get;
        }
    }
}
