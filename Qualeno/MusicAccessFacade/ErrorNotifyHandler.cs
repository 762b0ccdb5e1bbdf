/*
 * Translates low-level pool error codes into user-level error IDs and messages and reports them by
 * throwing a FacadeException. raise_OnErrorHandler rewrites the What text of the incoming
 * arguments, attaches the arguments to one exception instance owned by the handler, and throws
 * that instance on every call. It does not invoke the subscribers; handlers added through
 * OnErrorHandler run only when raise_m_OnErrorHandler is called. Both disposal paths call empty
 * methods.
 */
using System;

namespace Qualeno.MusicAccessFacade
{
    /// <summary>
    /// エラー情報受信クラス
    /// </summary>
    class ErrorNotifyHandler : IErrorNotifyHandler, System.IDisposable
    {
        #region Fields
        /// <summary>
        /// エラー受信イベントハンドラー
        /// </summary>
        private event ErrorHandler m_OnErrorHandler;

        /// <summary>
        /// 例外の作成
        /// </summary>
        private readonly FacadeException m_Except = new FacadeException();

        #endregion

        #region プロパティ

        /// <summary>
        /// エラー受信イベント
        /// </summary>
        public virtual event ErrorHandler OnErrorHandler
        {
            add { this.m_OnErrorHandler += value; }
            remove { this.m_OnErrorHandler -= value; }
        }

        #endregion

        #region コンストラクタとデストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ErrorNotifyHandler() { }

        /// <summary>
        /// デストラクタ(終結子)
        /// </summary>
        ~ErrorNotifyHandler()
        {
            this.Dispose(false);
        }

        #endregion

        #region イベントコール用メソッド
        /// <summary>
        /// エラー受信イベント発生呼び出しメソッド
        /// </summary>
        public virtual void raise_OnErrorHandler(object Sender, IErrorEventArgs Param)
        {
            // Each branch casts Param to ErrorEventArgs to set What, so any other IErrorEventArgs
            // implementation throws InvalidCastException before the FacadeException is reached.
            switch (Param.ErrorId)
            {
                // Debug builds stop on the assertion here; release builds go on and map the code
                // like any other.
                case unchecked((UInt32)Qualeno.MusicAccessFacade.ErrorId.POOL_ERROR_NULLPOINTER):
                    //このエラーは発生するべきでない
                    //DEBUGビルド時にアサート
                    System.Diagnostics.Debug.Assert(false);

                    m_Except.ErrorID = (ErrorId)ErrorId.POOL_USER_ERROR_SYSCONTROL_FAIL;
                    ((ErrorEventArgs)Param).What = "Failed to Open VepDB.";

                    break;
                case unchecked((UInt32)Qualeno.MusicAccessFacade.ErrorId.POOL_ERROR_PARAM_OVERFLOW ):
                    //Errorの可能性あり
                    m_Except.ErrorID = (ErrorId)ErrorId.POOL_USER_ERROR_SYSCONTROL_GET;
                    ((ErrorEventArgs)Param).What = "Failed to Get Vep channel Data.";
                    break;
                case unchecked((UInt32)Qualeno.MusicAccessFacade.ErrorId.POOL_ERROR_NOEXISTOBJECT):
                    //接続するサーバが見つからない。
                    m_Except.ErrorID = (ErrorId)ErrorId.POOL_USER_ERROR_MUSIC_CONNECTSERV;
                    ((ErrorEventArgs)Param).What = "Failed to Connect Samurai.";
                    break;
                case unchecked((UInt32)Qualeno.MusicAccessFacade.ErrorId.POOL_ERROR_NOEXISTFILE):
                    m_Except.ErrorID = (ErrorId)ErrorId.POOL_USER_ERROR_MUSIC_GET;
                    ((ErrorEventArgs)Param).What = "Failed to Get data from Samurai.";
                    break;
                default:
                    // Any code not listed above maps to the unknown user error with a generic
                    // message.
                    m_Except.ErrorID = (ErrorId)ErrorId.POOL_USER_ERROR_UNKNOWN;
                    ((ErrorEventArgs)Param).What = "An unknown error occurred.";
                    break;
            }
            // The same exception object is reused, so each call overwrites the ErrorID and Param
            // left from an earlier throw.
            m_Except.Param = Param;
            throw m_Except;


        }

        /// <summary>
        /// エラー受信イベント受信イベント発生呼び出しメソッド
        /// </summary>
        protected void raise_m_OnErrorHandler(Object value0, IErrorEventArgs value1) 
        {
            // Copying the delegate to a local means that an unsubscribe between the null check and
            // the call cannot make the call run on null.
            ErrorHandler d = this.m_OnErrorHandler;
            if (d != null)
                d(value0, value1);
        }
        #endregion

        #region 破棄
        /// <summary>
        /// マネージリソースの破棄
        /// </summary>
        private void Destroy() { }

        /// <summary>
        /// アンマネージリソースの解放
        /// </summary>
        private void ReleaseUnmanaged() { }
        #endregion

        #region ILoadNotifyHandler メンバ
        /// <summary>
        /// メモリの解放
        /// </summary>
        /// <param name="bDisposing">bool値</param>
        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                // Dispose its managed resources
                this.Destroy();
            }
            else
            {
                // Release it unmanaged resources
                this.ReleaseUnmanaged();
            }
        }

        #endregion

        #region IDisposable メンバ
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion

    }
}
