/*
 * Receives load-start notifications and writes each channel's music total and has-music flag into
 * a configured channel collection, and also manages one process-wide Win32 event handle through
 * static helpers. ConfigChannelSet must supply the collection before LoadEvent_OnLoadStart runs,
 * because the handler indexes it directly. Every instance shares the same event handle:
 * CreateWaitEvent replaces it, Signed and Unsigned set and reset it, and DeleteWaitEvent closes it
 * and sets it to zero. Explicit Dispose disposes the load event object, while the false path only
 * detaches the load-start handler.
 */
using System;
using Qualeno.DataSource.MusicData;


namespace Qualeno.MusicAccessFacade
{
    /// <summary>
    /// 再生可否判定用トラック
    /// </summary>
    public class CAudioLoadTrack : IAudioLoadTrack, System.IDisposable
    {
        #region Fields
        /// <summary>
        /// 再生可否判定読み込みイベント
        /// </summary>
        private readonly AudioLoadHandler m_LoadEvent;

        /// <summary>
        /// Assigned only through ConfigChannelSet and indexed by channel table number, the same
        /// numbering DataManager derives from a channel bit.
        /// </summary>
        private ChannelDataCollection m_ChannelSet;

        /// <summary>ハンドル</summary>
        private static System.IntPtr m_hEvent = new IntPtr();
        #endregion

        #region プロパティ
        /// <summary>
        /// 再生可否判定読み込みイベントをを取得
        /// </summary>
        public virtual AudioLoadHandler LoadEvent
        {
            get { return m_LoadEvent; }
        }
        #endregion

        #region デストラクタ
        /// <summary>デストラクタ</summary>
        ~CAudioLoadTrack()
        {
            this.Dispose(false);
        }
        #endregion

        #region イベントコール用メソッド

        /// <summary>ユーザー解除処理</summary>
        unsafe private void Close()
        {
            this.LoadEvent.OnLoadStart -= new AudioLoadStartHandler(this.LoadEvent_OnLoadStart);
        }

        /// <summary>イベント解除</summary>
        unsafe static public void Signed()
        {
            // Each static helper treats a zero handle as having no event and does nothing in that
            // case.
            if(m_hEvent.ToPointer() != null)
            {
                global::Module1.SetEvent(m_hEvent.ToPointer());
            }
        }
        /// <summary>イベント設定</summary>
        unsafe static public void Unsigned()
        {
            if(m_hEvent.ToPointer() != null)
            {
                global::Module1.ResetEvent(m_hEvent.ToPointer());
            }
        }
  
        public virtual IntPtr WaitEvent
        {
            get{return m_hEvent;}
        }

        /// <summary>イベント作成</summary>
        unsafe static public IntPtr CreateWaitEvent()
        {
            //イベントオブジェクトを作成
            if(m_hEvent.ToPointer() != null)
            {
                // Closes any existing handle before creating a new one, so calling this again does
                // not leave the old handle open.
                global::Module1.CloseHandle(m_hEvent.ToPointer());
            }
            // CreateEventW is called with no security attributes, manual reset, initially signaled
            // and no name, so the event stays set until Unsigned resets it.
            m_hEvent = new IntPtr((void*)global::Module1.CreateEventW(null,1,1,null));
            return m_hEvent;
        }

        /// <summary>イベント削除</summary>
        unsafe static public void DeleteWaitEvent()
        {
            if(m_hEvent.ToPointer() != null)
            {
                global::Module1.CloseHandle(m_hEvent.ToPointer());
            }
            // With the handle set to zero, later Signed and Unsigned calls do nothing until
            // CreateWaitEvent runs again.
            m_hEvent = new IntPtr(0);
        }

        #endregion;
        public void ConfigChannelSet(ChannelDataCollection value)
        {
            m_ChannelSet = value;
        }

        private void LoadEvent_OnLoadStart(Object Sender, AudioLoadEventArgs Param)
        {
            IChannelData itemChannel = null;
            int tableNo = 0;

            // ChannelBit is read as a one-bit mask and log2 gives its bit position; for example, 8
            // gives table 3.
            tableNo = (int)(System.Math.Log(Param.ChannelBit, 2d));

            itemChannel = this.m_ChannelSet[tableNo];
            if (itemChannel != null)
            {
                ((ChannelData)itemChannel).MusicCount = (uint)(Param.Total);
                if (Param.Total > 0)
                {
                    ((ChannelData)itemChannel).HasMusic = true;
                }
                else
                {
                    ((ChannelData)itemChannel).HasMusic = false;
                }
            }
            // Cancel is set to true on every call, whether or not the channel was found.
            Param.Cancel = true;
            return;
        }

        #region 破棄
        /// <summary>
        /// 破棄
        /// </summary>
        public void DisposeManagedState()
        { }

        #endregion


        #region プロテクト メソッド
        protected virtual void Dispose(Boolean bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    this.DisposeManagedState();
                }
                finally
                {
                    // Dispose its managed resources
                    m_LoadEvent.Dispose();
                }
            }
            else
            {
                // Release it unmanaged resources
                this.Close();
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
