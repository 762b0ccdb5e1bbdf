/*
 * Defining TRACE makes the Trace.WriteLine call in this file compile in. The base class allocates
 * two 16-byte unmanaged blocks, zeroed, on construction and frees them on Dispose or in the
 * finalizer. StringConvertor builds a managed string from a char pointer, a char array or a
 * string, rejects null, and disposes itself if construction fails. The result is read through
 * ToString, an implicit string conversion or CharArray.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace StringUtilities
{
    //Base class for string convertors
    internal abstract partial class StringConvertorBase : IDisposable
    {
        /// <summary>
        /// Owned unmanaged memory; InternalCleanUp frees it and sets the pointers to null.
        /// </summary>
        protected unsafe byte* m_vec_hglobal;
        protected unsafe byte* m_vec_bstr;

        protected StringConvertorBase()
        {
            InternalInit();
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~StringConvertorBase()
        {
            Dispose(false);
        }

        // Allocates the two 16-byte native vectors, zeroed.
        protected unsafe void InternalInit()
        {
            m_vec_hglobal = (byte*)Marshal.AllocHGlobal(16);
            m_vec_bstr = (byte*)Marshal.AllocHGlobal(16);
            for (int i = 0; i < 16; i++)
            {
                m_vec_hglobal[i] = 0;
                m_vec_bstr[i] = 0;
            }
        }

        protected unsafe void InternalCleanUp()
        {
            // Nulling each pointer after freeing makes repeated cleanup a no-op.
            if (m_vec_hglobal != null)
            {
                Marshal.FreeHGlobal((IntPtr)m_vec_hglobal);
                m_vec_hglobal = null;
            }
            if (m_vec_bstr != null)
            {
                Marshal.FreeHGlobal((IntPtr)m_vec_bstr);
                m_vec_bstr = null;
            }
        }

        void DisposeCore()
        {
            InternalCleanUp();
        }

        /// <summary>
        /// Both paths free the native blocks; only the finalizer path writes a trace line.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeCore();
            }
            else
            {
                InternalCleanUp();
                Trace.WriteLine("Finalizer should not have got called");
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    internal class StringConvertor : StringConvertorBase
    {
        protected string m_String;

        /// <summary>
        /// new string(char*) reads characters up to the first null character.
        /// </summary>
        public unsafe StringConvertor(char* s)
        {
            bool OK = false;
            try
            {
                if (s == null)
                {
                    throw new Exception("You need to pass a non-null BSTR");
                }

                m_String = new string(s);
                OK = true;
            }
            finally
            {
                // Frees the native blocks before the exception propagates. Finalization is not
                // suppressed, so the finalizer still runs later; its cleanup finds null pointers,
                // but it still writes the trace line.
                if (!OK)
                {
                    Dispose(true);
                }
            }
        }

        public StringConvertor(char[] s)
        {
            bool OK = false;
            try
            {
                if (s == null)
                {
                    throw new Exception("You need to pass a non-null Char array");
                }
                m_String = new string(s);
                OK = true;
            }
            finally
            {
                if (!OK)
                {
                    Dispose(true);
                }
            }
        }

        public StringConvertor(string s)
        {
            m_String = s;
            bool OK = false;
            try
            {
                if (m_String == null)
                {
                    throw new Exception("You need to pass a non-null String");
                }
                OK = true;
            }
            finally
            {
                if (!OK)
                {
                    Dispose(true);
                }
            }
        }

        //Makes it more visible and explicit that the value of the instance is
        //reported rather than the variable name :)
        public override string ToString()
        {
            return m_String;
        }

        // Implicit conversion from StringConvertor to string
        public static implicit operator string(StringConvertor sc)
        {
            return sc.m_String;
        }

        public char[] CharArray
        {
            // Returns a new array on each read, so changes to it do not affect the stored string.
            get { return m_String.ToCharArray(); }
        }
    }
}
