/*
 * Keeps the master music collection, the channel collection and the update monitor together, and
 * applies content create, delete and change notifications to them through IVepUpdate. Each
 * notification handler updates the master music list first, then the channel collections, then
 * refreshes the per-channel music counts, and maps the outcome to 0 or 1. A content ID arrives as
 * a null-terminated char pointer and is copied into a string for each comparison against
 * MusicData.ContentID. Channel membership comes from a 64-bit mask whose bit positions are channel
 * table numbers. Explicit Dispose tears down the monitor and both collections, while the finalizer
 * only disposes individual music items and collections.
 */
using System;
using System.Collections.Generic;

namespace Qualeno.DataSource.MusicData
{
    /// <summary>データマネージャ。
    /// <para>データソースプラグインのデータコレクションのインスタンスを</para>
    /// <para>そのデータコレクション, チャンネルリストのデータをまとめて保持し</para>
    /// <para>AddMusic, RemoveMusic等楽曲データの追加、削除等管理を行います。</para>
    /// <para>楽曲データが追加、削除されると</para>
    /// <para>チャンネルのデータコレクションに楽曲データの追加削除を行います。</para>
    /// </summary>
    internal sealed partial class DataManager : IDisposable, IVepUpdate
    {
        #region フィールド
        /// <summary>総チャンネルのコレクション</summary>
        private readonly ChannelDataCollection m_AllChannel;
        /// <summary>コールバック用のディクショナリ</summary>
        private readonly Dictionary<int, IMusicDataCollection> m_dicMusic;
        /// <summary>全データが取得したVepデータコレクションのインスタンス</summary>
        private readonly MusicDataCollection m_AllMusic;
        /// <summary>データ更新通知クラスのインスタンス</summary>
        private readonly MusicMonitor m_MusicMonitor;
        /// <summary>
        /// Keyed by content ID string; a deleted content ID loses its entry here in
        /// RemoveMusicDataFromChannelDataCollection.
        /// </summary>
        private readonly Dictionary<string, IMusicData> m_CallBackMusicDic;
        #endregion

        #region プロパティ
        /// <summary>チャンネルリスト</summary>
        public ChannelDataCollection ChannelSet
        {
            get
            {
                return this.m_AllChannel;
            }
        }
        /// <summary>音楽データの更新モニター</summary>
        public MusicMonitor MusicDataMonitor
        {
            get
            {
                return this.m_MusicMonitor;
            }
        }

        /// <summary>音楽データリスト</summary>
        public MusicDataCollection MusicDataSet
        {
            get
            {
                return this.m_AllMusic;
            }
        }

        #endregion
        #region デストラクタ
        /// <summary>デストラクタ</summary>
        ~DataManager()
        {
            // Passing false means only ReleaseMusicData runs on this path, and the monitor and
            // both collections are left alone.
            this.Dispose(false);
        }
        #endregion

        #region Add/RemoveMusicData
        /// <summary>楽曲の追加</summary>
        /// <param name="key">key(好きなように)</param>
        /// <param name="music">楽曲</param>
        public void AddMusicData(Int32 key, IMusicData music)
        {
        }

        /// <summary>楽曲の削除</summary>
        /// <param name="music">楽曲</param>
        public void RemoveMusicData(IMusicData music)
        {
        }
        /// <summary>データ取得用のメソッド</summary>
        /// <returns>音楽データコレクション</returns>
        public IMusicDataCollection LoadMusicCollection(Int32 key)
        {
            IMusicDataCollection collect = null;

            return collect;
        }
        #endregion

        #region IVepUpdate::メンバ
        /// <summary>Vep更新</summary>
        /// <param name="sizeProps">プロパティの数</param>
        /// <param name="pPropertyList">更新されたプロパティの配列</param>
        /// <returns>0=成功/!0=失敗</returns>
        public unsafe int OnChangeContentCreateUpdate(
            char* contentID, int sizeProps, tagCDB_PROPERTY* pPropertyList)
        {
            Boolean ret = false;
            // 全Vepデータ管理下の楽曲を更新
            ret = this.CreateMusicData(contentID, sizeProps, pPropertyList);
            // ret is reassigned here, so the value turned into the return code is the result of
            // this channel step alone.
            ret = this.CreateMusicDataFromChannelDataCollection(contentID, sizeProps, pPropertyList);
            //chシーク処理
            UpdateMusicNumInChannel();

            int resultValue;
            // Maps the Boolean onto the interface's codes: 0 when ret is true, 1 otherwise.
            if (ret)
            {
                resultValue = 0;
            }
            else
            {
                resultValue = 1;
            }
            return resultValue;

        }

        /// <summary>
        /// Removes the content from the master list first, then from every channel, then refreshes
        /// the channel counts, returning 0 only when the channel removal reported true.
        /// </summary>
        public unsafe int OnChangeContentDeleteUpdate(char* contentID)
        {
            Boolean ret = false;
            // 全Vepデータ管理下の楽曲を更新
            ret = this.RemoveMusicDataByContentID(contentID);
            ret = this.RemoveMusicDataFromChannelDataCollection(contentID);
            UpdateMusicNumInChannel();

            int resultValue;
            if (ret)
            {
                resultValue = 0;
            }
            else
            {
                resultValue = 1;
            }
            return resultValue;

        }

        /// <summary>
        /// Applies a property change to the master list, then to the channels, then refreshes the
        /// counts, using the same mapping of the channel step's result to 0 or 1.
        /// </summary>
        public unsafe int OnChangeContentUpdate(char* contentID, int sizeProps, tagCDB_PROPERTY* pPropertyList)
        {
            Boolean ret = false;

            ret = UpdateMusicDataByContentID(contentID, sizeProps, pPropertyList);
            ret = UpdateMusicDataFromChannelDataCollection(contentID, sizeProps, pPropertyList);
            UpdateMusicNumInChannel();

            int resultValue;
            if (ret)
            {
                resultValue = 0;
            }
            else
            {
                resultValue = 1;
            }
            return resultValue;
        }
        #endregion

        #region プライベート メソッド
        
        /// <summary>全音楽データ管理下に存在するか判定する</summary>
        /// <param name="contentID">コンテンツID</param>
        /// <param name="index">インデックス</param>
        /// <returns>判定結果(TRUE=存在する/FLASE=存在しない)</returns>
        private unsafe Boolean CheckItemExist(char* contentID, Int32* index)
        {

            // Copies the null-terminated ID into a managed string once, then scans m_AllMusic in
            // order, and the first matching element wins.
            System.String tmp = new String(contentID);
            int cnt = this.m_AllMusic.Count;
            Boolean resultFlg = false;
            for (int i = 0; i < cnt; i++)
            {
                // Every element is cast to MusicData, so an element of any other IMusicData type
                // throws InvalidCastException here.
                if (0 == String.Compare(tmp, ((MusicData)this.m_AllMusic[i]).ContentID))
                {
                    resultFlg = true;
                    *index = i;
                    break;
                }
            }
            // *index is written only on a hit; on a miss it keeps whatever the caller put there,
            // so check the return value before reading it.
            return resultFlg;
        }

        /// <summary>チャンネルデータコレクション系で楽曲データを削除する</summary>
        /// <param name="contentID">削除対象のコンテンツID</param>
        /// <returns>結果(True=削除あり/False=削除なし)</returns>
        private unsafe Boolean RemoveMusicDataFromChannelDataCollection(char* contentID) 
        {
            Boolean hasMusic = false;

            //全チャンネルコレクションを回る
            foreach (ChannelData itemChannelTmp in this.m_AllChannel)
            {
                System.String tmp = new String(contentID);
                int cnt = itemChannelTmp.Musics.Count;
                for (int i = 0; i < cnt; i++)
                {
                    if (0 == String.Compare(tmp, ((MusicData)itemChannelTmp.Musics[i]).ContentID))
                    {
                        MusicData music = (MusicData)itemChannelTmp.Musics[i];
                        // The entry is removed from the channel through both RemoveMusicData and
                        // RemoveMusicDataEx, in that order.
                        itemChannelTmp.RemoveMusicData(music);
                        itemChannelTmp.RemoveMusicDataEx(music);

                        hasMusic = true;
                        // Re-reads the count and steps i back, so that when a removal shifts later
                        // items down, the item now at index i is checked instead of skipped.
                        cnt = itemChannelTmp.Musics.Count;
                        i--;
                    }
                }
            }

            //        コールバック削除データ削除
            if (this.m_CallBackMusicDic.ContainsKey(new String(contentID)))
            {
                this.m_CallBackMusicDic.Remove(new String(contentID));
            }

            // True when at least one channel had the content ID and removed it; the callback
            // dictionary entry is dropped either way.
            return hasMusic;
        }

        /// <summary>chデータに楽曲を追加する</summary>
        /// <param name="item">追加対象</param>
        /// <param name="channelTye">チャンネル種別(0=下位32ビット/それ以外=上位32ビット)</param>
        /// <param name="ChannelChangeID">チャンネルのビット列</param>
        /// <returns>結果(True=追加あり/False=追加なし)</returns>
        private Boolean AddMusicItemToChannelDataCollection(MusicData item, UInt16 channelTye, UInt64 ChannelChangeID)
        {
            // Tests 32 bits of ChannelChangeID: the low half when channelTye is 0, otherwise the
            // high half walked from bit 63 down. Example: channelTye 0 with mask 0x5 matches bits
            // 0 and 2, so the item goes to tables 0 and 2.
            UInt64 baseID = 0;
            Int32 tableNo = 0;
            IChannelData itemChannel = null;
            Boolean result = false;

            //ビット数分回る
            for (int i = 0; i < 32; i++)
            {
                if (0 == channelTye)
                {
                    // For i = 31, 1 << 31 is int.MinValue, and casting it to UInt32 gives
                    // 0x80000000, so bit 31 is still the bit tested.
                    baseID = (UInt32)(1 << i);
                }
                else
                {
                    // Example: i = 0 gives 0x80000000 shifted left 32, which is bit 63 and so
                    // table 63; i = 31 gives bit 32 and table 32.
                    baseID = ((UInt64)(UInt32)(1 << (31 - i))) << 32;
                }

                //台帳に番号があるかどうか
                if ((ChannelChangeID & baseID) > 0)
                {
                    //番号からテーブルＩＤを求める
                    tableNo = (Int32)(System.Math.Log(baseID, 2d));

                    //中に楽曲がない場合、番号として求まったiが、インデックスを越えてる時
                    if (false == m_AllChannel.Exist(tableNo))
                    {
                        // A bit whose table number the channel set does not contain is skipped
                        // rather than treated as an error.
                        continue;
                    }

                    itemChannel = this.m_AllChannel[tableNo];
                    if (itemChannel != null)
                    {
                        ((ChannelData)itemChannel).AddMusicData(item);
                        // Set on the first successful add and never cleared, so the result is true
                        // if any channel received the item.
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>文字列変換</summary>
        /// <param name="bstr">文字列</param>
        /// <returns>文字列</returns>
        private unsafe String ConvertValue(char** bstr)
        {
            System.String strValue;
            // A null pointer, or a string whose length SysStringLen reports as 0, yields an empty
            // string instead of a copy.
            if ((null != *bstr) && (global::Module1.SysStringLen(*bstr) > 0))
            {
                strValue = new System.String(*bstr);
            }
            else
            {
                strValue = "";
            }
            return strValue;
        }
        #endregion

        #region 作成途中のデバッグメソッド
        /// <summary>作成途中のデバッグメソッド</summary>
        private void DebugShowData() { }
        #endregion

        #region 破棄
        /// <summary>マネージリソースの破棄</summary>
        private void Destroy() { }

        /// <summary>データ解放</summary>
        private void ReleaseMusicData()
        {
            // Runs on the finalizer path: each music item and each collection in m_dicMusic is
            // disposed only if it implements IDisposable, and the rest are skipped.
            foreach (IMusicData music in this.m_AllMusic)
            {
                if (music is IDisposable)
                {
                    ((IDisposable)music).Dispose();
                }
            }
            foreach (IMusicDataCollection music in this.m_dicMusic.Values)
            {
                if (music is IDisposable)
                {
                    ((IDisposable)music).Dispose();
                }
            }
        }
        #endregion

        #region プロテクト メソッド
        protected void Dispose(Boolean bDisposing)
        {
            if (bDisposing)
            {
                // Dispose its managed resources
                try
                {
                    this.Destroy();
                }
                finally
                {
                    // The nested finally blocks make sure each later teardown step still runs if
                    // an earlier one throws, in the order Destroy, monitor, music collection,
                    // channel collection.
                    try
                    {
                        m_MusicMonitor.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_AllMusic.Dispose();
                        }
                        finally
                        {
                            m_AllChannel.Dispose();
                        }
                    }
                }
            }
            else
            {
                //データ解放
                // Release it unmanaged resources
                this.ReleaseMusicData();
            }
        }
        #endregion

        #region IDisposable メンバ
        public void Dispose()
        {
            this.Dispose(true);
            // Once disposal has been done explicitly, this stops the finalizer from running
            // ReleaseMusicData again later.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }

}
