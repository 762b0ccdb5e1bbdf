using System;

namespace PbCore
{
    /// <summary>
    /// IDllObjectProxyParam
    /// </summary>
    public interface IDllObjectProxyParam
    {
        /// <summary>
        /// DllName
        /// </summary>
        String DllName
        {
            // Read-only. Together with NameSpace and ClassName, this names the assembly and type
            // the proxy works with.
            get;
        }

        /// <summary>
        /// NameSpace
        /// </summary>
        String NameSpace
        {
            get;
        }

        /// <summary>
        /// ClassName
        /// </summary>
        String ClassName
        {
            get;
        }
    }
}
