/*
 * Exception carrying an ErrorId and the IErrorEventArgs behind it; a new instance starts with
 * PB_MSG_UNEXPECTED_ERROR and a null Param.
 */
using System;

namespace Qualeno.FileSelect
{
    //FacadeException class
    public class FacadeException : Exception
    {
        private IErrorEventArgs _param;
        private ErrorId _errorID;

        public FacadeException()
        {
            this._param = null;
            this._errorID = ErrorId.PB_MSG_UNEXPECTED_ERROR;
        }

        //Property's definition
        public IErrorEventArgs Param
        {
            get { return _param; }
            set { _param = value; }
        }


        //Property's definition
        public ErrorId ErrorID
        {
            get { return _errorID; }
            set { _errorID = value; }
        }
    }
}
