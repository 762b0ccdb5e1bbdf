/*
 * The constructor creates the data manager, wires the shared error notifier to OnErrorRaise, then
 * creates the native event handler around the data manager and the database proxy around that
 * handler. Each public method first calls LoadContents, which once per instance fills the channel
 * set from the proxy's names and opens the database. The proxy reports the database's contents to
 * the data manager. Channel lists and song searches are then filtered from the data manager's
 * sets. A search may run on a thread-pool thread, filling a collection that stays unsigned until
 * it ends and reporting progress to an optional track.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Qualeno.DataSource.MusicData;

namespace Qualeno.MusicAccessFacade
{
    /// <summary>音楽データアクセス (コンストラクタと読み込み)</summary>
    sealed partial class MusicDataFacade
    {
        #region フィールド
        /// <summary>コンテンツDBの楽曲を読み込んだか</summary>
        private bool m_IsLoaded = false;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public unsafe MusicDataFacade()
        {
            this.m_dataMgr = new DataManager();
            // These objects are shared through GlobalObjects. LoadContents reuses the one
            // arguments object for each error, overwriting its ErrorId.
            GlobalObjects.g_MusicHandler = new ErrorNotifyHandler();
            GlobalObjects.g_MusicParam = new ErrorEventArgs();
            GlobalObjects.g_MusicHandler.OnErrorHandler += new ErrorHandler(this.OnErrorRaise);
            // The order is needed: the proxy is handed the event handler, so the handler must
            // exist first.
            this.m_pEventHandler = global::Module1.CreateEventHandler(this.m_dataMgr);
            this.m_pProxy = global::Module1.CreateVepProxy(this.m_pEventHandler);
        }
        #endregion

        #region パブリック メソッド
        /// <summary>
        /// チャンネルのコレクションを取得する
        /// </summary>
        public IChannelDataCollection LoadChannelCollection(bool async, IList<SearchCondition> conditions, ulong channelMask)
        {
            this.LoadContents();
            ChannelDataCollection channels = new ChannelDataCollection();
            foreach (ChannelData channel in this.m_dataMgr.ChannelSet)
            {
                // A channel is kept when its bit is set in the mask. For example, mask 0x5 keeps
                // the channels at bit positions 0 and 2, and mask 0 returns an empty collection.
                if (0 != (channel.ChannelBit & channelMask))
                {
                    // Keyed by channel ID, which LoadContents sets to the bit position.
                    channels.AddItem((int)channel.ChannelId, channel);
                }
            }
            return channels;
        }

        /// <summary>
        /// 検索条件に合う楽曲のコレクションを取得する(非同期の時は読み込み中のコレクションを返す)
        /// </summary>
        public IMusicDataCollection LoadMusicCollection(bool async, IList<SearchCondition> conditions, IAudioLoadTrack track)
        {
            this.LoadContents();
            MusicDataCollection musics = new MusicDataCollection();
            // The collection stays unsigned until SearchMusic calls Signed at its end, so an async
            // caller gets it while it is still filling.
            musics.UnSigned();
            if (async)
            {
                // The delegate captures musics, conditions and track; the collection is filled on
                // a pool thread after this method returns.
                ThreadPool.QueueUserWorkItem(delegate { this.SearchMusic(musics, conditions, track); });
            }
            else
            {
                this.SearchMusic(musics, conditions, track);
            }
            return musics;
        }

        /// <summary>
        /// チャンネルのデータを設定する
        /// </summary>
        public void FillChannelData(IChannelDataEx channelData)
        {
            // The argument's ChannelID holds a channel bit. When no channel has that bit,
            // channelData is left unchanged.
            IChannelData channel = this.FindChannel(channelData.ChannelID);
            if (null != channel)
            {
                channelData.AttachChannelData(channel);
            }
        }

        /// <summary>
        /// チャンネルの楽曲をコレクションに設定する
        /// </summary>
        public void FillMusicCollection(IChannelDataEx channelData)
        {
            IChannelData channel = this.FindChannel(channelData.ChannelID);
            // The collection is cleared first, so an unknown bit leaves it empty rather than
            // holding an earlier channel's songs.
            channelData.MusicCollection.Clear();
            if (null != channel)
            {
                foreach (IMusicData music in channel.Musics)
                {
                    channelData.MusicCollection.Add(music);
                }
            }
        }
        #endregion

        #region プライベート メソッド
        /// <summary>
        /// コンテンツDBを開き、チャンネルと楽曲を読み込む(読み込めない時はエラーを通知する)
        /// </summary>
        unsafe private void LoadContents()
        {
            // m_IsLoaded is set even when Open fails, so a failed open is reported once and later
            // calls do not retry.
            if (this.m_IsLoaded)
            {
                return;
            }
            if (0 == this.m_dataMgr.ChannelSet.Count)
            {
                // The 64 positions match the width of the ulong mask. Where the proxy returns
                // null, the position has no channel and is skipped.
                for (int tableNo = 0; tableNo < 64; tableNo++)
                {
                    string name = this.m_pProxy->GetChannelName(tableNo);
                    if (null != name)
                    {
                        ChannelData channel = new ChannelData();
                        channel.ChannelId = (uint)tableNo;
                        // For example, tableNo 3 gives ChannelId 3 and ChannelBit 0x8.
                        channel.ChannelBit = 1UL << tableNo;
                        channel.Name = name;
                        channel.Type = CategoryType.ct_Channel;
                        this.m_dataMgr.ChannelSet.AddItem(tableNo, channel);
                    }
                }
            }
            int ret = this.m_pProxy->Open();
            if (0 != ret)
            {
                // The int code keeps its bits as uint, so 0x80044103 stays 0x80044103. The error
                // is raised synchronously, and loading then carries on.
                GlobalObjects.g_MusicParam.ErrorId = unchecked((uint)ret);
                GlobalObjects.g_MusicHandler.raise_OnErrorHandler(this, GlobalObjects.g_MusicParam);
            }
            this.m_IsLoaded = true;
        }

        /// <summary>
        /// チャンネルのビットからチャンネルを探す
        /// </summary>
        private IChannelData FindChannel(uint channelBit)
        {
            // Loads contents itself, so the Fill methods need no earlier load. A channel matches
            // only on an exact bit value, so a value with two bits set finds nothing.
            this.LoadContents();
            foreach (IChannelData channel in this.m_dataMgr.ChannelSet)
            {
                if (channel.ChannelBit == channelBit)
                {
                    return channel;
                }
            }
            return null;
        }

        /// <summary>
        /// 検索条件に合う楽曲をコレクションに読み込み、トラックに経過を通知する
        /// </summary>
        private void SearchMusic(MusicDataCollection musics, IList<SearchCondition> conditions, IAudioLoadTrack track)
        {
            // Matches are gathered first so that Total is known before OnLoadStart.
            List<IMusicData> found = new List<IMusicData>();
            MusicLoadEventArgsImp param = new MusicLoadEventArgsImp();
            foreach (IMusicData music in this.m_dataMgr.MusicDataSet)
            {
                if (IsMatch(music, conditions))
                {
                    found.Add(music);
                }
            }
            param.Total = (uint)found.Count;
            // Null conditions act as an empty list. With several channel conditions, the last one
            // sets ChannelBit. Its value goes through UInt64.Parse, so it must be decimal digits.
            foreach (SearchCondition condition in conditions ?? new SearchCondition[0])
            {
                if (SearchConditionType.SearchByChannel == condition.Type)
                {
                    param.ChannelBit = UInt64.Parse(condition.Value[0]);
                }
            }
            if (null != track)
            {
                track.LoadEvent.raise_OnLoadStart(this, param);
            }
            // Cancel is checked before each song, so a handler that sets it stops the load. Songs
            // already added stay, and OnLoadEnd and Signed still follow.
            for (int i = 0; i < found.Count && !param.Cancel; i++)
            {
                musics.AddItem(found[i]);
                // Counts songs added so far: 1 after the first, and Total after the last unless
                // the load was cancelled.
                param.ReadedNum = (uint)(i + 1);
                param.Music = found[i];
                if (null != track)
                {
                    track.LoadEvent.raise_OnLoading(this, param);
                }
            }
            if (null != track)
            {
                track.LoadEvent.raise_OnLoadEnd(this, param);
            }
            musics.Signed();
        }

        /// <summary>
        /// 楽曲がすべての検索条件に合うか
        /// </summary>
        private static bool IsMatch(IMusicData music, IList<SearchCondition> conditions)
        {
            foreach (SearchCondition condition in conditions ?? new SearchCondition[0])
            {
                // Only the first value is used; a condition with no values compares with null.
                string value = (condition.Value.Count > 0) ? condition.Value[0] : null;
                bool match;
                switch (condition.Type)
                {
                    case SearchConditionType.SearchByChannel:
                        ChannelBit bit = ((MusicData)music).ChannelDataBit;
                        // MCC and APP bits are combined, so mccBit 0x2, appBit 0 and mask 0x3
                        // match. The cast throws for an IMusicData that is not MusicData.
                        match = (0 != ((bit.mccBit | bit.appBit) & UInt64.Parse(value)));
                        break;
                    case SearchConditionType.SearchByArtist:
                        // Artist, album and song name compare case-sensitively; only file names
                        // ignore case.
                        match = (value == music.Artist);
                        break;
                    case SearchConditionType.SearchByAlbum:
                        match = (value == music.Album);
                        break;
                    case SearchConditionType.SearchByMusicname:
                        match = (value == music.MusicName);
                        break;
                    case SearchConditionType.SearchByFilename:
                        match = String.Equals(value, music.Filename, StringComparison.OrdinalIgnoreCase);
                        break;
                    case SearchConditionType.SearchByAll:
                        // A missing value matches every song; otherwise any one of the four fields
                        // equal to it matches.
                        match = (null == value) || (value == music.MusicName) || (value == music.Artist)
                            || (value == music.Album) || String.Equals(value, music.Filename, StringComparison.OrdinalIgnoreCase);
                        break;
                    default:
                        // 登録日時は音楽ライブラリが持たない
                        match = false;
                        break;
                }
                // Conditions are ANDed: the first failure rejects the song, and a null or empty
                // list accepts every song.
                if (!match)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>アンマネージリソースの解放</summary>
        unsafe private void ReleaseUnmanaged()
        {
            this.ReleaseResource();
            if (null != this.m_pEventHandler)
            {
                global::Module1.DeleteEventHandler(this.m_pEventHandler);
                // Nulled so a second call skips the delete.
                this.m_pEventHandler = null;
            }
        }
        #endregion
    }
}
