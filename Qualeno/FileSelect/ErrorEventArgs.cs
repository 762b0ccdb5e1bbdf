/*
 * Mutable error payload implementing IErrorEventArgs; unlike the interface, it has setters, which
 * ErrorNotifyHandler uses to write the message.
 */
using System;

namespace Qualeno.FileSelect
{
    //IErrorEventArgs Class's implementation
    internal class ErrorEventArgs : EventArgs, IErrorEventArgs, IDisposable                
    {
        uint m_ErrorId = 0;
        public virtual uint ErrorId
        {
            get
            {
                return this.m_ErrorId;
            }
            set
            {
                this.m_ErrorId = value;
            }
        }

        /// <summary>
        /// ObjectId is not part of IErrorEventArgs and can only be reached through this class.
        /// </summary>
        uint m_ObjectId = 0;
        public uint ObjectId
        {
            get
            {
                return this.m_ObjectId;
            }
            set
            {
                this.m_ObjectId = value;
            }
        }

        private string m_What = null;
        public virtual string What
        {
            get
            {
                return this.m_What;
            }
            set
            {
                this.m_What = value;
            }
        }    
    
        /// <summary>
        /// Nothing is released here; the public Dispose only adds suppression of finalization.
        /// </summary>
        protected virtual new void Dispose(bool bDisposing)
        {
        }

        public new void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
