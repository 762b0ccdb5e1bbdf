/*
 * Keeps the music library in step with content-database updates, where each song arrives as a
 * native null-terminated content ID plus an array of typed properties. The constructor creates the
 * channel, per-key music, all-music and callback collections along with the monitor, all of them
 * empty. The create, update and remove methods each call CheckItemExist first, which reports
 * whether the ID is present and writes its position in m_AllMusic into index. Changes to
 * m_AllMusic are reported to m_MusicMonitor once the list itself has changed. A song must exist in
 * m_AllMusic before it can be placed into channels, and channel counts are only refreshed when
 * UpdateMusicNumInChannel is called.
 */
using System;
using System.Collections.Generic;

namespace Qualeno.DataSource.MusicData
{
    /// <summary>データマネージャ (コンストラクタとVep更新の処理)</summary>
    internal sealed partial class DataManager
    {
        #region コンストラクタ
        /// <summary>コンストラクタ</summary>
        public DataManager()
        {
            this.m_AllChannel = new ChannelDataCollection();
            this.m_dicMusic = new Dictionary<int, IMusicDataCollection>();
            this.m_AllMusic = new MusicDataCollection();
            this.m_MusicMonitor = new MusicMonitor();
            // Keyed by the ContentID string; a second callback for the same ID replaces the
            // earlier entry.
            this.m_CallBackMusicDic = new Dictionary<string, IMusicData>();
        }
        #endregion

        #region Vep更新のプライベート メソッド
        /// <summary>全音楽データ管理下に楽曲を作成する</summary>
        /// <param name="contentID">コンテンツID</param>
        /// <param name="sizeProps">プロパティの数</param>
        /// <param name="pPropertyList">プロパティの配列</param>
        /// <returns>結果(True=作成あり/False=既に存在する)</returns>
        private unsafe Boolean CreateMusicData(char* contentID, int sizeProps, tagCDB_PROPERTY* pPropertyList)
        {
            Int32 index = 0;
            // An ID that already exists is skipped, so each content ID appears at most once in
            // m_AllMusic.
            if (this.CheckItemExist(contentID, &index))
            {
                return false;
            }
            MusicData music = new MusicData();
            // String(char*) copies characters up to the first null, so the native buffer is not
            // kept.
            music.ContentID = new String(contentID);
            // The properties are filled before the song is added and announced, so listeners
            // receive a complete song.
            this.SetProperties(music, sizeProps, pPropertyList);
            this.m_AllMusic.AddItem(music);
            this.m_MusicMonitor.NotifyMusicAdd(music);
            return true;
        }

        /// <summary>全音楽データ管理下の楽曲をチャンネルデータコレクションに追加する</summary>
        /// <param name="contentID">コンテンツID</param>
        /// <param name="sizeProps">プロパティの数</param>
        /// <param name="pPropertyList">プロパティの配列</param>
        /// <returns>結果(True=追加あり/False=追加なし)</returns>
        private unsafe Boolean CreateMusicDataFromChannelDataCollection(char* contentID, int sizeProps, tagCDB_PROPERTY* pPropertyList)
        {
            Int32 index = 0;
            if (!this.CheckItemExist(contentID, &index))
            {
                return false;
            }
            // The cast holds for songs added by CreateMusicData, which always stores MusicData
            // objects.
            MusicData music = (MusicData)this.m_AllMusic[index];
            // The indexer inserts a new entry or overwrites an existing one, so a repeated ID does
            // not throw as Add would.
            this.m_CallBackMusicDic[music.ContentID] = music;
            // Slot 0 takes the low-word bits and slot 1 the high-word bits (see SetProperties).
            Boolean result = this.AddMusicItemToChannelDataCollection(music, 0, music.ChannelDataBit.mccBit);
            // With |= both calls always run, so the song is placed by both bit sets, and the
            // result is true if either call added it.
            result |= this.AddMusicItemToChannelDataCollection(music, 1, music.ChannelDataBit.appBit);
            return result;
        }

        /// <summary>全音楽データ管理下から楽曲を削除する</summary>
        /// <param name="contentID">削除対象のコンテンツID</param>
        /// <returns>結果(True=削除あり/False=削除なし)</returns>
        private unsafe Boolean RemoveMusicDataByContentID(char* contentID)
        {
            Int32 index = 0;
            if (!this.CheckItemExist(contentID, &index))
            {
                return false;
            }
            // The song is read before RemoveAt so that the removed object can still be passed to
            // the monitor.
            IMusicData music = this.m_AllMusic[index];
            this.m_AllMusic.RemoveAt(index);
            this.m_MusicMonitor.NotifyMusicRemove(music);
            return true;
        }

        /// <summary>全音楽データ管理下の楽曲を更新する</summary>
        /// <param name="contentID">コンテンツID</param>
        /// <param name="sizeProps">プロパティの数</param>
        /// <param name="pPropertyList">更新されたプロパティの配列</param>
        /// <returns>結果(True=更新あり/False=更新なし)</returns>
        private unsafe Boolean UpdateMusicDataByContentID(char* contentID, int sizeProps, tagCDB_PROPERTY* pPropertyList)
        {
            Int32 index = 0;
            if (!this.CheckItemExist(contentID, &index))
            {
                return false;
            }
            MusicData music = (MusicData)this.m_AllMusic[index];
            // Only the properties present in the list are overwritten; every other field keeps its
            // earlier value.
            this.SetProperties(music, sizeProps, pPropertyList);
            this.m_MusicMonitor.NotifyMusicUpdate(music);
            return true;
        }

        /// <summary>チャンネルデータコレクションの楽曲を更新する(チャンネルを付け直す)</summary>
        /// <param name="contentID">コンテンツID</param>
        /// <param name="sizeProps">プロパティの数</param>
        /// <param name="pPropertyList">更新されたプロパティの配列</param>
        /// <returns>結果(True=追加あり/False=追加なし)</returns>
        private unsafe Boolean UpdateMusicDataFromChannelDataCollection(char* contentID, int sizeProps, tagCDB_PROPERTY* pPropertyList)
        {
            // Removing the old channel membership first means a channel whose bit was cleared
            // loses the song; only the result of the re-add is returned.
            this.RemoveMusicDataFromChannelDataCollection(contentID);
            return this.CreateMusicDataFromChannelDataCollection(contentID, sizeProps, pPropertyList);
        }

        /// <summary>各チャンネルの楽曲数を更新する</summary>
        private void UpdateMusicNumInChannel()
        {
            foreach (ChannelData channel in this.m_AllChannel)
            {
                // The counts come from each channel's Musics list, so this must run after channel
                // membership changes.
                channel.MusicCount = (uint)channel.Musics.Count;
                // A channel with zero songs gets HasMusic false.
                channel.HasMusic = (channel.MusicCount > 0);
            }
        }

        /// <summary>プロパティを楽曲に設定する</summary>
        /// <param name="music">楽曲</param>
        /// <param name="sizeProps">プロパティの数</param>
        /// <param name="pPropertyList">プロパティの配列</param>
        private unsafe void SetProperties(MusicData music, int sizeProps, tagCDB_PROPERTY* pPropertyList)
        {
            // If sizeProps is zero or negative, nothing is set.
            for (int i = 0; i < sizeProps; i++)
            {
                // The caller must supply at least sizeProps contiguous entries. Property IDs with
                // no case below are ignored.
                tagCDB_PROPERTY* prop = pPropertyList + i;
                switch (prop->PropertyID)
                {
                    case CDB_PROPID.Title:
                        music.MusicName = this.ConvertValue(&prop->bstrVal);
                        break;
                    case CDB_PROPID.Artist:
                        music.Artist = this.ConvertValue(&prop->bstrVal);
                        break;
                    case CDB_PROPID.Album:
                        music.Album = this.ConvertValue(&prop->bstrVal);
                        break;
                    case CDB_PROPID.FilePath:
                        music.Filename = this.ConvertValue(&prop->bstrVal);
                        break;
                    case CDB_PROPID.TrackNumber:
                        // The cast keeps only the low 32 bits of the 64-bit value.
                        music.TrackNum = (int)prop->ullVal;
                        break;
                    case CDB_PROPID.Duration:
                        // Dividing by a double keeps the fraction: 183500 gives 183.5, not 183.
                        music.Duration = prop->ullVal / 1000.0;
                        break;
                    case CDB_PROPID.Codec:
                        music.CodecAudioType = (AudioCodecType)prop->ullVal;
                        break;
                    case CDB_PROPID.ChannelBit:
                        // The low 32 bits go to mccBit and the high 32 bits to appBit, left in
                        // place and not shifted; for example, 0x0000000500000003 gives mccBit 3
                        // and appBit 0x0000000500000000.
                        music.ChannelDataBit.mccBit = prop->ullVal & 0xFFFFFFFFUL;
                        music.ChannelDataBit.appBit = prop->ullVal & 0xFFFFFFFF00000000UL;
                        break;
                }
            }
        }
        #endregion
    }
}
