/*
 * Carries one error's code, object ID and message text to error handlers; each is a plain
 * read-write property with no validation. ErrorNotifyHandler reads ErrorId and overwrites What
 * with a message chosen from that code. Disposal releases nothing: Dispose(true) calls the empty
 * Destroy, and the class declares no finalizer.
 */
using System;

namespace Qualeno.MusicAccessFacade
{
    /// <summary>
    /// エラー情報格納クラス
    /// </summary>
    class ErrorEventArgs : EventArgs, IErrorEventArgs, System.IDisposable
    {
        #region Fields
        /// <summary>
        /// エラーコード
        /// </summary>
        private UInt32 m_ErrorId;
        /// <summary>
        /// エラー情報を格納した文字列
        /// </summary>
        private string m_What;

        /// <summary>
        /// オブジェクトのID
        /// </summary>
        private uint m_ObjectId;
        #endregion

        #region Properties
        /// <summary>
        /// エラーコード取得
        /// </summary>
        public virtual uint ErrorId
        {
            get { return m_ErrorId; }
            // Any value is accepted; ErrorNotifyHandler compares it against the pool ErrorId
            // codes, and any code it does not list maps to the unknown error.
            set { m_ErrorId = value; }
        }

        /// <summary>
        /// オブジェクトのIDを取得・設定
        /// </summary>
        public UInt32 ObjectId
        {
            get { return this.m_ObjectId; }
            set { this.m_ObjectId = value; }
        }

        /// <summary>
        /// エラー情報を格納した文字列を取得・設定
        /// </summary>
        public virtual string What
        {
            get { return m_What; }
            set { m_What = value; }
        }
        #endregion 

        #region Constructors
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ErrorEventArgs() : base() 
        { 
            //nop
        }
        #endregion

        #region 破棄
        /// <summary>
        /// マネージリソースの破棄
        /// </summary>
        private void Destroy() { }
        #endregion
        
        #region ILoadEventArgs メンバ
        /// <summary>
        /// メモリの解放
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            // Only the true path does anything, and it calls the empty Destroy, so the fields are
            // left as they are.
            if (bDisposing)
            {
              // Dispose its managed resources
              this.Destroy();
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
