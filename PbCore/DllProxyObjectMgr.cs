using System;
using System.Reflection;

namespace PbCore
{
    /// <summary>
    /// Creates an object of a class held by a DLL that the program loads by its path, and calls it by reflection
    /// </summary>
    public static class DllProxyObjectMgr
    {
        /// <summary>
        /// Loads the DLL and creates the object of namespace.className
        /// </summary>
        public static IDllObjectProxyResult CreateInstance(string dllPath, string nameSpace, string className)
        {
            // LoadFrom loads by path into the current AppDomain, and the assembly stays there.
            // Release does not unload it.
            Assembly assembly = Assembly.LoadFrom(dllPath);
            // With true, an unknown type name throws TypeLoadException instead of answering null.
            Type type = assembly.GetType(nameSpace + "." + className, true);
            // The class needs a public parameterless constructor; otherwise MissingMethodException
            // is thrown.
            return new DllObjectProxyResult(Activator.CreateInstance(type));
        }

        /// <summary>
        /// Lets the object go
        /// </summary>
        public static void ReleaseInstance(IDllObjectProxyResult proxy)
        {
            // A proxy not made here is ignored.
            DllObjectProxyResult result = proxy as DllObjectProxyResult;
            if (null != result)
            {
                result.Release();
            }
        }

        private class DllObjectProxyResult : IDllObjectProxyResult
        {
            private object m_Target;

            public DllObjectProxyResult(object target)
            {
                m_Target = target;
                // Always the current domain, the one LoadFrom loaded into.
                LoadDllDomain = AppDomain.CurrentDomain;
            }

            public Object Excute(String methodName, Type[] paramTypes, Object[] paramList)
            {
                // paramTypes must match a public method's parameter types exactly.
                MethodInfo method = m_Target.GetType().GetMethod(methodName, paramTypes);
                // An exception thrown by the target arrives wrapped in TargetInvocationException.
                return method.Invoke(m_Target, paramList);
            }

            public AppDomain LoadDllDomain
            {
                get;
                set;
            }

            public void Release()
            {
                IDisposable disposable = m_Target as IDisposable;
                if (null != disposable)
                {
                    disposable.Dispose();
                }
                // After Release, Excute can no longer be used on this proxy.
                m_Target = null;
            }
        }
    }
}
