/*
 * Fills the fields of ChannelDataLoadEventArgs through write-only setters: the total count, the
 * count read so far, and the channel. Disposal with true runs the empty Destroy and then calls
 * base.Dispose(true) in a finally block, so the base class is disposed even if Destroy throws. The
 * false path goes straight to base.Dispose(false).
 */
using System;

namespace Qualeno.DataSource.MusicData
{
    /// <summary>チャンネルデータ読み込みイベント引数(実装)クラス</summary>
    internal class ChannelDataLoadEventArgsImp: ChannelDataLoadEventArgs
    {
        #region プロパティ
        /// <summary>
        /// The setter writes m_Total, a field this class does not declare, so any read must go
        /// through the base class.
        /// </summary>
        public UInt32 Total
        {
            set
            {
                this.m_Total = value;
            }
        }

        /// <summary>
        /// Stores the number of items read so far into the base class field m_ReadedNum; this class
        /// gives no getter.
        /// </summary>
        public UInt32 ReadedNum
        {
            set
            {
                this.m_ReadedNum = value;
            }
        }
        /// <summary>チャンネル</summary>
        public IChannelData Channel
        {
            set
            {
                this.m_ChannelData = value;
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>コンストラクタ</summary>
        public ChannelDataLoadEventArgsImp()
        {
        }
        #endregion

        #region Destroy

        private void Destroy() { }
        #endregion

        #region オーバーライド メソッド
        protected override void Dispose(Boolean bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    this.Destroy();
                }
                finally
                {
                    // Dispose its managed resources
                    base.Dispose(true);
                }
            }
            else
            {
                // Release it unmanaged resources
                base.Dispose(false);
            }
        }

        #endregion
    }

}
