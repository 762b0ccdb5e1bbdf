/*
 * Fills the fields of MusicLoadEventArgs through write-only setters: the total item count, the
 * number read so far, and the current music item. Disposal with true runs the empty Destroy and
 * then calls base.Dispose(true) in a finally block, so the base class is disposed even if Destroy
 * throws. The false path calls only base.Dispose(false).
 */
using System;

namespace Qualeno.DataSource.MusicData
{
    /// <summary>音楽データ読み込みイベント引数(実装)クラス</summary>
    internal class MusicLoadEventArgsImp: MusicLoadEventArgs
    {
        #region プロパティ
        /// <summary>総アイテム数</summary>
        public UInt32 Total
        {
            set
            {
                // Writes a field the base class declares; readers get the value through the base
                // class, since this property has no getter.
                this.m_Total = value;
            }
        }

        /// <summary>取得済み数</summary>
        public UInt32 ReadedNum
        {
            set
            {
                this.m_ReadedNum = value;
            }
        }

        /// <summary>楽曲</summary>
        public IMusicData Music
        {
            set
            {
                this.m_MusicData = value;
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>コンストラクタ</summary>
        public MusicLoadEventArgsImp()
        {
        }
        #endregion

        #region Destroy

        private void Destroy() { }
        #endregion

        #region オーバーライド メソッド
        /// <summary>
        /// The override adds only the Destroy step before base disposal; every other teardown
        /// belongs to MusicLoadEventArgs.
        /// </summary>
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
