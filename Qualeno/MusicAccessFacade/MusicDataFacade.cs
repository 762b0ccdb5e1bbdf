/*
 * Provides a facade over the music DataManager and over a native proxy and event handler reached
 * through raw pointers. Explicit disposal runs Destroy, which calls ReleaseUnmanaged, and then
 * disposes the data manager in a finally block, so the data manager is disposed even if the first
 * step throws. The finalizer path runs only ReleaseUnmanaged. ReleaseResource tears down the
 * native proxy, the global error handler and arguments, and the audio track.
 */
using System;
using Qualeno.DataSource.MusicData;

namespace Qualeno.MusicAccessFacade
{
    sealed partial class MusicDataFacade : IMusicAccessFacade, System.IDisposable
    {
        #region フィールド
        /// <summary>vep音楽データ</summary>
        readonly private DataManager m_dataMgr = null;

        /// <summary>
        /// 内部アクセス用のプロキシオブジェクトへのポインタ
        /// </summary>
        unsafe private CVepProxy* m_pProxy = null;

        /// <summary>
        /// 内部アクセス用のイベントハンドラーへのポインタ
        /// </summary>
        unsafe private CEventHandler* m_pEventHandler = null;

        /// <summary>
        /// 再生可否判定用トラック
        /// </summary>
        private IAudioLoadTrack m_pTrack = null;

        /// <summary>
        /// Stores the string passed to SetLanguage unchanged, and null is accepted.
        /// </summary>
        private string m_strLanguage = null;
        #endregion

        #region デストラクタ
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~MusicDataFacade()
        {
            this.Dispose(false);
        }
        #endregion

        #region パブリック メソッド
        public  void CheckAllChannelDataCount()
        {
        }

        /// <summary>
        /// 言語を設定する
        /// </summary>
        /// <param name="lang">言語文字列</param>
        public void SetLanguage(string lang)
        {
            this.m_strLanguage = lang;
        }

        /// <summary>
        /// 再生可否を判定する。
        /// </summary>
        /// <param name="musicData">楽曲情報</param>
        /// <returns>再生可否(True=再生可/False=再生不可)</returns>
        public Boolean CheckMusicAccess(Qualeno.DataSource.MusicData.IMusicData musicData)
        {
            // Returns true for every input; musicData is not read.
            Boolean retCanAccess = true;
            return retCanAccess;
        }

        #endregion
        #region プライベート メソッド
        /// <summary>
        /// エラー受信イベント受信関数
        /// </summary>
        private void OnErrorRaise(Object sender, IErrorEventArgs Param)
        { 
        }

        /// <summary>リソース解放</summary>
        unsafe private void ReleaseResource()
        {
            //Vep内部アドレス解放
            if (this.m_pProxy != null)
            {
                var pProxy = m_pProxy;
                if (pProxy != null)
                {
                    // Deletes the proxy through DeleteVepProxy with 1u and then sets the field to
                    // null, so a second ReleaseResource call skips the deletion.
                    global::Module1.DeleteVepProxy(pProxy, 1u);
                }
                this.m_pProxy = null;
            }

            //エラーイベントハンドラー削除
            if (null != GlobalObjects.g_MusicHandler)
            {
                GlobalObjects.g_MusicHandler.Dispose();
            }
            // The global slots are set to null even when they were already null, so whoever uses
            // them next starts from an empty state.
            GlobalObjects.g_MusicHandler = null;
            if (null != GlobalObjects.g_MusicParam)
            {
                GlobalObjects.g_MusicParam.Dispose();
            }
            GlobalObjects.g_MusicParam = null;
            if (null != this.m_pTrack)
            {
                // The track is disposed only if it implements IDisposable; otherwise it is left as
                // it is.
                IDisposable track = this.m_pTrack as IDisposable;
                if (track != null)
                {
                    track.Dispose();
                }
            }
        }

        /// <summary>マネージリソースの破棄</summary>
        private void Destroy()
        {
            this.ReleaseUnmanaged();
        }
        #endregion

        #region IDisposable メンバ
        protected void Dispose(Boolean bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    // Destroy runs inside try, so m_dataMgr.Dispose in the finally block still
                    // runs if ReleaseUnmanaged throws.
                    this.Destroy();
                }
                finally
                {
                    // Dispose its managed resources
                    m_dataMgr.Dispose();
                }
            }
            else
            {
                // Release it unmanaged resources
                this.ReleaseUnmanaged();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization keeps the finalizer from calling ReleaseUnmanaged a second
            // time after explicit disposal.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
