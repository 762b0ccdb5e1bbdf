using System;

namespace PbCore
{
    /// <summary>
    /// IDllObjectProxyResult
    /// </summary>
    public interface IDllObjectProxyResult
    {
        /// <summary>
        /// Excute
        /// </summary>
        /// <param name="methodName">methodName</param>
        /// <param name="paramTypes">paramTypes</param>
        /// <param name="paramList">paramList</param>
        /// <returns>戻り値</returns>
        Object Excute(String methodName, Type[] paramTypes, Object[] paramList);

        /// <summary>
        /// LoadDllDomain
        /// </summary>
        AppDomain LoadDllDomain
        {
            // The AppDomain is settable. Unloading an AppDomain unloads every assembly loaded into
            // it.
            get;
            set;
        }
    }
}
