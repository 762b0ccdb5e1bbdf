/*
 * Turns a numeric error id into an ErrorId and message, then throws them as a FacadeException.
 * raise_OnErrorHandler writes the message into the ErrorEventArgs, records both on the exception
 * and always throws; it never calls subscribers. Param must be an ErrorEventArgs, or the casts
 * throw InvalidCastException. The public OnErrorHandler event forwards to a private event with
 * synchronized accessors, and raise_m_OnErrorHandler invokes those subscribers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Qualeno.FileSelect
{
    //IErrorNotifyHandler Class's implementation
    class ErrorNotifyHandler : IErrorNotifyHandler, IDisposable
    {
        private const int SearchFileErrorBase = -2147204864;

        public virtual event ErrorHandler OnErrorHandler
        {
            add
            {
                m_OnErrorHandler += value;
            }
            remove
            {
                m_OnErrorHandler -= value;
            }
        }

        public virtual void raise_OnErrorHandler(object Sender, IErrorEventArgs Param)
        {

            // unchecked stops the subtraction from throwing on wrap-around. An ErrorId equal to
            // SearchFileErrorBase gives 0, which maps to PB_MSG_SEARCH_FILE_ERROR. Base plus 3
            // gives PB_MSG_LOAD_FILE_MANAGER_ERROR, and any result outside 0 to 3 gives
            // PB_MSG_UNEXPECTED_ERROR.
            switch (unchecked((int)Param.ErrorId - SearchFileErrorBase))
            {
                case 0:
                    m_Except.ErrorID = ErrorId.PB_MSG_SEARCH_FILE_ERROR;
                    ((ErrorEventArgs)Param).What = "Failed to Open VepDB.";
                    break;

                case 1:
                    m_Except.ErrorID = ErrorId.PB_MSG_FILE_FILTER_ERROR;
                    ((ErrorEventArgs)Param).What = "Failed to Get Vep channel Data.";
                    break;

                case 2:
                    m_Except.ErrorID = ErrorId.PB_MSG_CHANGE_DIRECTORY_ERROR;
                    ((ErrorEventArgs)Param).What = "Failed to Connect Samurai.";
                    break;

                case 3:
                    m_Except.ErrorID = ErrorId.PB_MSG_LOAD_FILE_MANAGER_ERROR;
                    ((ErrorEventArgs)Param).What = "Failed to Get data from Samurai.";
                    break;

                default:
                    m_Except.ErrorID = ErrorId.PB_MSG_UNEXPECTED_ERROR;
                    ((ErrorEventArgs)Param).What = "An unknown error occurred.";
                    break;
            }
            // The same FacadeException instance is reused, so each call overwrites the ErrorID and
            // Param seen by any earlier catcher that still holds it.
            m_Except.Param = Param;
            throw m_Except;
        }

        private ErrorHandler m_OnErrorHandlerDelegate;
        private event ErrorHandler m_OnErrorHandler
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_OnErrorHandlerDelegate = (ErrorHandler)System.Delegate.Combine(m_OnErrorHandlerDelegate, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_OnErrorHandlerDelegate = (ErrorHandler)System.Delegate.Remove(m_OnErrorHandlerDelegate, value);
            }
        }
        protected void raise_m_OnErrorHandler(object value0, IErrorEventArgs value1)
        {
            // Copying to a local means a concurrent remove cannot null the delegate between the
            // check and the call.
            ErrorHandler tempDelegate = m_OnErrorHandlerDelegate;
            if (tempDelegate != null)
            {
                tempDelegate(value0, value1);
            }
        }
        private readonly FacadeException m_Except = new FacadeException();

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
