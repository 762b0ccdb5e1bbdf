/*
 * Base for string converters that own two native vectors, plus a converter exposing its result
 * string. The vectors are allocated at construction. Both Dispose(true) and the finalizer run
 * InternalCleanUp, and the finalizer path also writes a trace line.
 */
namespace StringUtilities
{
    using System;
    
    abstract partial class StringConvertorBase : IDisposable
    {
        protected unsafe NativeVector* m_vec_hglobal;
        protected unsafe NativeVector* m_vec_bstr;

        protected StringConvertorBase()
        {
            InternalInit();
        }

        ~StringConvertorBase()
        {
            Dispose(false);
        }        
        
        /// <summary>
        /// Each vector is 16 bytes. The ints at offsets 4, 8 and 12 are zeroed, while the first
        /// four bytes stay as allocated. A null allocation leaves the field null.
        /// </summary>
        protected unsafe void InternalInit()
        {
            NativeVector* pHGlobalVector = (NativeVector*)Module1.@new(16u);
            if (pHGlobalVector != null)
            {
                *(int*)((byte*)pHGlobalVector + 4) = 0;
                *(int*)((byte*)pHGlobalVector + 8) = 0;
                *(int*)((byte*)pHGlobalVector + 12) = 0;
            }
            m_vec_hglobal = pHGlobalVector;

            NativeVector* pBstrVector = (NativeVector*)Module1.@new(16u);
            if (pBstrVector != null)
            {
                *(int*)((byte*)pBstrVector + 4) = 0;
                *(int*)((byte*)pBstrVector + 8) = 0;
                *(int*)((byte*)pBstrVector + 12) = 0;
            }
            m_vec_bstr = pBstrVector;
        }

        protected virtual new void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                InternalCleanUp();
            }
            else
            {
                InternalCleanUp();
                System.Diagnostics.Trace.WriteLine("Finalizer should not have got called");
            }
        }

        public new void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    class StringConvertor : StringConvertorBase
    {
        // Retrieves the new string
        public override string ToString()
        {
            return m_String;
        }

        // Implicit conversion from StringConvertor to string
        public static implicit operator string(StringConvertor sc)
        {
            return sc.m_String;
        }

        /// <summary>
        /// Returns a new array on each call, and throws NullReferenceException while m_String is
        /// null.
        /// </summary>
        public char[] CharArray
        {
            get
            {
                return m_String.ToCharArray();
            }             
        }
        protected string m_String;
    }
}
