/*
 * Keeps a process-wide cache of music channels and wraps calls to the music access and engine
 * facades, turning any exception into a default result. The channel collection is loaded lazily on
 * first use and reused after that, and the channel view tree built from it is also built only
 * once. Searches are expressed as a single SearchCondition by file name, album, channel bit or
 * registration date and handed to LoadMusicCollection. The current channel is held in a static
 * field, and changing it invokes a static callback that other code adds or removes through the
 * Registe and UnRegiste methods.
 */
using System;

using Qualeno.MusicAccessFacade;
using Qualeno.DataSource.MusicData;
using Qualeno.DataSource.TemplateData;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PbCore
{
    /// <summary>
    /// 所有频道内容管理类
    /// </summary>
    public class PbChannelMgr : PbManagerBase
    {

        #region 属性,字段,索引

        /// <summary>
        /// 当前频道(扩展)改变事件
        /// </summary>
        private static CurrentChannelExChangedEventHandler m_CurrentChannelExChanged;

        /// <summary>
        /// 当前的频道
        /// </summary>
        private static IChannelDataEx m_CurrentChannel;

        //注: 获取 music library 管理的所有音乐文件对应频道。
        //启动嵌入模式后，如果用户对音乐资产进行操作后，需要同步更新该集合。
        private static IChannelDataCollection m_ChannelCollection;
        /// <summary>
        /// Built once by GetRootChannelList and never rebuilt, even if the channel collection was
        /// missing at that time.
        /// </summary>
        private static ChannelAdvanceListContainer m_ChannelListContainer;

        #endregion

        #region 静态方法

        /// <summary>
        /// 获取各频道中音乐的数量
        /// </summary>
        public static void CheckAllChannelMusicCount()
        {
            // Exceptions from the facade are swallowed, so a failed count refresh is silent to the
            // caller.
            try
            {
                Instance.MusicAccessFacade.CheckAllChannelDataCount();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取每个频道中的音乐集合
        /// </summary>
        /// <returns></returns>
        public static IChannelDataCollection GetChannelCollection()
        {
            // This can still return null when the lazy load failed, because
            // InitializeChannelCollection swallows its exceptions.
            if (m_ChannelCollection == null)
            {
                InitializeChannelCollection();
            }
            return m_ChannelCollection;
        }

        /// <summary>
        /// 判断拥有的音乐个数是否为0，避免mp3的个数为0，muisc asset里数据没有及时更新的情况
        /// </summary>
        /// <returns></returns>
        public static bool CheckAllMusic()
        {
            if (m_ChannelCollection == null)
            {
                InitializeChannelCollection();
            }

            // This second check covers a load that threw inside InitializeChannelCollection; in
            // that case no music is reported.
            if (m_ChannelCollection == null)
            {
                return false;
            }

            // Returns true at the first channel with HasMusic, so an empty collection returns
            // false.
            for (int i = 0; i < m_ChannelCollection.Count; i++)
            {
                if (m_ChannelCollection[i].HasMusic == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 检查操作权限
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool CheckMusicAccess(IMusicData data)
        {
            // The default is true, so the method reports true when the facade throws.
            bool isCheck = true;
            try
            {
                isCheck = Instance.MusicAccessFacade.CheckMusicAccess(data);
            }
            catch
            {
            }
            return isCheck;
        }



        /// <summary>
        /// 通过根据文件名获取音乐详细信息
        /// </summary>
        /// <param name="fileName">Mp3的绝对路径</param>
        public static IMusicData GetMusicInfo(string fileName)
        {
            IMusicData item = null;
            List<SearchCondition> scList = new List<SearchCondition>();
            SearchCondition sc = new SearchCondition();
            // Searches by the given file name; only the first entry of the result is returned, and
            // null when nothing matches or the facade throws.
            sc.Type = SearchConditionType.SearchByFilename;
            sc.Value.Add(fileName);
            scList.Add(sc);

            try
            {
                IMusicDataCollection musicCollection = Instance.MusicAccessFacade.LoadMusicCollection(false, scList, null);
                if (musicCollection == null || musicCollection.Count == 0)
                {
                    return null;
                }
                item = musicCollection[0];
            }
            catch
            {
            }

            return item;
        }

        /// <summary>
        /// 根据专辑名称取得专辑封面路径（专辑的封面都是一样的，只取第一条的封面即可）
        /// </summary>
        /// <param name="album"></param>
        /// <returns>专辑封面路径</returns>
        public static string GetMusicThumbnailPath(string album)
        {
            string thumbnailPath = null;
            List<SearchCondition> scList = new List<SearchCondition>();
            SearchCondition sc = new SearchCondition();
            // Only the first matching entry's ThumbnailPath is read; the result is null when
            // nothing matches or the facade throws.
            sc.Type = SearchConditionType.SearchByAlbum;
            sc.Value.Add(album);
            scList.Add(sc);

            try
            {
                IMusicDataCollection musicCollection = Instance.MusicAccessFacade.LoadMusicCollection(false, scList, null);
                if (musicCollection == null || musicCollection.Count == 0)
                {
                    return null;
                }
                IMusicData music = musicCollection[0];
                thumbnailPath = music.ThumbnailPath;
            }
            catch
            {
            }

            return thumbnailPath;

        }

        /// <summary>
        /// 初始化ChannelCollection缓存，用于VAIO PC环境下的消息过滤功能
        /// 
        /// 每个频道存储了该频道对应的音乐信息，包括MusicCount（音乐总数量）
        /// 客户端需要根据MusicCount排序（如果有过滤功能也需要进行删选），
        /// 显示第一个非0的LastUpdateTime作为最后更新时间。
        /// 
        /// 注意：MusRip过程更新了MusicCount，但是LastUpdateTime可能没有被更新。
        /// 
        /// 由于此方法获取数据全部已经存储在系统中，所以方法性能非常好。
        /// 但是由于MusRip任务会全部更新，可能会有“毛刺”。不过由于VAIO PC环境下对消息过滤功能的要求只是Best Efforts.
        /// 可以接受。
        /// 
        /// 目前客户端的实现是每隔一分钟同步MusRip任务已更新的数据
        /// </summary>
        public static void InitializeChannelCollection()
        {
            try
            {
                // Returns at once when a collection is cached; after a failed load the field stays
                // null, so the next call tries again.
                if (m_ChannelCollection != null)
                {
                    return;
                }
                //为了状态消息的国际化，首先需要将Music Library设定为Resource国际化的语言
                Instance.MusicAccessFacade.SetLanguage(PBEnvironment.Language);
                m_ChannelCollection = Instance.MusicAccessFacade.LoadChannelCollection(false, null, 11529215049289695231ul);

            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取Channel(视图)集合
        /// </summary>
        /// <returns></returns>
        public static ChannelAdvanceListContainer GetRootChannelList()
        {
            // The tree is built only on the first call; later calls return the same container even
            // if the channel collection was loaded or changed afterwards.
            if (m_ChannelListContainer == null)
            {
                InitializeChannelCollection();
                // Each cached channel is wrapped by ChannelAdvanceFactory in collection order;
                // when the collection is null the channel list stays empty.
                ObservableCollection<IChannelAdvance> channels = new ObservableCollection<IChannelAdvance>();

                if (m_ChannelCollection != null)
                {
                    for (int i = 0; i < m_ChannelCollection.Count; i++)
                    {
                        IChannelAdvance channel = ChannelAdvanceFactory.CreateChannelAdvance(m_ChannelCollection[i]);
                        channels.Add(channel);
                    }
                }

                ObservableCollection<IChannelAdvance> rootLists = new ObservableCollection<IChannelAdvance>();

                RootChannelList rootChannelList = new RootChannelList(channels);

                // The All list starts with an empty item collection, and nothing in this method
                // fills it.
                ObservableCollection<IChannelAdvance> musicAllListCollection = new ObservableCollection<IChannelAdvance>();
                MusicAllList muisicAllList = new MusicAllList(musicAllListCollection);

                // The order fixes the root layout: index 0 is the All list and index 1 is the
                // per-channel list.
                rootLists.Add(muisicAllList);//MusicAllLists（All）
                rootLists.Add(rootChannelList);//Channel（FM/BM/MM...）

                m_ChannelListContainer = new ChannelAdvanceListContainer(rootLists);
            }

            return m_ChannelListContainer;
        }

        /// <summary>
        /// 搜索指定频道中的所有音乐文件
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="track"></param>
        /// <returns></returns>
        public static bool SearchMusicInChannelContainer(IChannelAdvance channel, IAudioLoadTrack track)
        {
            // A null channel returns false without searching; otherwise true only means the facade
            // call did not throw.
            if (channel == null)
            {
                return false;
            }

            try
            {
                Instance.MusicAccessFacade.LoadMusicCollection(true, GetChannelChangeSCList(channel), track);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// 根据指定别名称获取给指定Channel频道的SearchCondition集合
        /// （构建只搜索指定频道数据的搜索条件集合）
        /// 
        private static IList<SearchCondition> GetChannelChangeSCList(IChannelAdvance channel)
        {
            // For a non-null channel, the list always holds exactly one condition.
            if (channel == null)
            {
                return null;
            }

            List<SearchCondition> searchConditions = new List<SearchCondition>();
            SearchCondition sc = new SearchCondition();
            //指定频道代表所有频道
            if (channel is ChannelAdvanceList)
            {
                // Only the ALL and ChannelALL list views search everything; other list types leave
                // the condition's Type at its default unless the channel data branch below sets
                // it.
                if (((ChannelAdvanceList)channel).ListType == ChannelListEnum.ALL
                    || ((ChannelAdvanceList)channel).ListType == ChannelListEnum.ChannelALL)
                {
                    sc.Type = SearchConditionType.SearchByAll;
                }
            }
            // This is tested after the list check, so for an object that is both a list and a
            // channel-data holder, this branch overrides SearchByAll.
            if (channel is IHasChannelData)
            {
                IChannelData data = ((IHasChannelData)channel).GetData();
                //指定频道代表最新歌曲频道
                if (channel.Type == ChannalEnum.APP_NEW)
                {
                    // APP_NEW adds two items in order: the channel bit as text, then the moment 30
                    // days before now in local time, in the sortable "s" form yyyy-MM-ddTHH:mm:ss.
                    sc.AddItem(data.ChannelBit.ToString());
                    sc.AddItem(DateTime.Now.AddDays(-30).ToString("s"));
                    sc.Type = SearchConditionType.SearchByRegisteredDateTime;
                }
                //指定频道代表除Latest频道以外的其他频道
                else
                {
                    // Every other channel searches by its bit alone.
                    sc.AddItem(data.ChannelBit.ToString());
                    sc.Type = SearchConditionType.SearchByChannel;
                }
            }
            searchConditions.Add(sc);
            return searchConditions;
        }


        /// <summary>
        /// 查找某个频道包括的音乐个数，频道用位记录
        /// </summary>
        /// <param name="musicChannelId"></param>
        public static int FindMusicCountOfChannel(UInt32 musicChannelId)
        {
            // Returns 0 when the channel cache has not been loaded; unlike the other readers, this
            // method does not trigger the load.
            UInt32 musicCount = 0;
            if (m_ChannelCollection != null)
            {
                double id = System.Convert.ToDouble(musicChannelId);
                // The base-2 log turns a bit flag into a channel position: 8 gives 3, so
                // GetIChannelData(3) is queried. For an id with several bits set the cast
                // truncates, so 12 gives about 3.58 and thus 3.
                int logIndex = (int)Math.Log(id, 2);

                IChannelData iChannelData = m_ChannelCollection.GetIChannelData(logIndex);
                if (iChannelData != null)
                {
                    musicCount = iChannelData.MusicCount;
                }
            }
            // Convert.ToInt32 throws OverflowException for a count above int.MaxValue.
            return System.Convert.ToInt32(musicCount);
        }

        /// <summary>
        /// 设置当前频道
        /// </summary>
        public static void SetCurrentChannel()
        {
            // Finds the template collection entry whose Id equals the current template's and makes
            // it the current channel; with no match, neither the current channel nor the listeners
            // are touched.
            Template template = PbTemplateMgr.GetCurrentTemplate();
            TemplateAdvanceCollection temCollection = PbTemplateMgr.GetTemplateCollection();
            foreach (TemplateAdvance temAdv in temCollection)
            {
                if (temAdv.Id.Equals(template.Id))
                {
                    ChangeCurrentChannelEx(temAdv);
                    break;
                }
            }

        }


        /// <summary>
        /// 通过FactoryTemplate填充现有的Template及它的Channel
        /// </summary>
        /// <param name="collection"></param>
        public static void FillAllTemplate(TemplateAdvanceCollection collection)
        {
            // The channel cache is loaded before the null check, so it is initialised even when no
            // collection is given.
            InitializeChannelCollection();

            if (collection == null)
            {
                return;
            }

            for (int i = 0; i < collection.Count; i++)
            {
                // Each template is filled in turn; a failure for one is swallowed in
                // FillChannelExData and the loop continues.
                FillChannelExData(collection[i]);
            }

        }
 
        #endregion

        #region 属性

        /// <summary>
        /// 前导播中的当前频道(扩展版)
        /// </summary>
        public static IChannelDataEx CurrentChannelEx
        {
            get { return PbChannelMgr.m_CurrentChannel; }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 检查文件是否为可用的音频文件
        /// 主要用于在RIP后，文件被搬移操作后，再进行的Check
        /// 对于MusRip里面的文件是否存在或者是否为音频文件，应该在RIP时进行check
        /// </summary>
        /// <returns></returns>
        public static bool CheckAudio(string fileName)
        {
            bool isAudio = false;
            try
            {
                // Asks the engine, with the current project, whether the file is audio; any
                // exception yields false.
                isAudio = Instance.EngineFacade.IsAudioFile(PbProjectMgr.CurrentProject, fileName);
            }
            catch
            {
            }

            return isAudio;
        }

        /// <summary>
        /// 填充音乐频道的数据信息
        /// </summary>
        public static void FillChannelExData(IChannelDataEx ChannelData)
        {
            try
            {
                //填充单个音乐信息
                Instance.MusicAccessFacade.FillChannelData(ChannelData);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 填充音乐频道的音乐信息
        /// </summary>
        /// <param name="ChannelData"></param>
        public static void FillChannelExMusic(IChannelDataEx ChannelData)
        {
            try
            {
                Instance.MusicAccessFacade.FillMusicCollection(ChannelData);
            }
            catch
            {
            }

        }

        /// <summary>
        /// 改变CurrentChannelEx、并触发CurrentChannelExChanged事件
        /// 可以通过RegisteCurrentChannelExChanged绑定你的“频道发生改变”后想做的事
        /// </summary>
        /// <param name="channel"></param>
        public static void ChangeCurrentChannelEx(IChannelDataEx channel)
        {
            // The field is set before the callback runs, so handlers that read CurrentChannelEx
            // see the new channel. The callback fires even when the same channel is set again.
            m_CurrentChannel = channel;
            OnCurrentChannelExChanged(new CurrentChannelExChangedEventArgs(channel));
        }

        /// <summary>
        /// 当前频道改变事件
        /// </summary>
        public static void RegisteCurrentChannelExChanged(CurrentChannelExChangedEventHandler handler)
        {
            if (handler != null)
            {
                // Null handlers are ignored; a handler added twice is called twice per change, and
                // each UnRegiste call removes one copy.
                m_CurrentChannelExChanged += handler;
            }
        }


        /// <summary>
        /// 取消当前频道改变事件
        /// </summary>
        /// <param name="handler"></param>
        public static void UnRegisteCurrentChannelExChanged(CurrentChannelExChangedEventHandler handler)
        {
            if (handler != null)
            {
                m_CurrentChannelExChanged -= handler;
            }
        }

        #endregion

        #region 私有方法




        /// <summary>
        /// 触发CurrentChannelExChanged事件
        /// </summary>
        /// <param name="e"></param>
        private static void OnCurrentChannelExChanged(CurrentChannelExChangedEventArgs e)
        {
            // Handlers run synchronously on the caller's thread, in the order they were added.
            if (m_CurrentChannelExChanged != null)
            {
                m_CurrentChannelExChanged(e);
            }
        }
        #endregion
    }


    #region 辅助类

    /// <summary>
    /// 过滤项计数改变事件参数类
    /// </summary>
    public class FilterItemCountChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 剩余的记录数
        /// </summary>
        private int m_ItemCount;

        /// <summary>
        /// 用于判断计数是否已经是恢复为初始的Filter列表框的计数。
        /// </summary>
        private bool m_IsItemCountReset;

        /// <summary>
        /// 过滤条件改变事件
        /// </summary>
        /// <param name="count"></param>
        public FilterItemCountChangedEventArgs(int count)
            : this(count, false)
        {
        }

        /// <summary>
        /// 过滤条件变化时记录计数改变事件
        /// </summary>
        /// <param name="count">过滤后的记录数</param>
        /// <param name="IsReset">计数是否已经重置为初始状态（可能是由于清空了过滤器中的过滤条件）</param>
        public FilterItemCountChangedEventArgs(int count, bool IsReset)
        {
            // The one-argument constructor comes here with IsReset set to false.
            m_ItemCount = count;
            m_IsItemCountReset = IsReset;
        }

        /// <summary>
        /// 过滤列表的计数
        /// </summary>
        public int ItemCount
        {
            get { return this.m_ItemCount; }
        }

        /// <summary>
        /// 当前计数是否为重置状态
        /// </summary>
        public bool IsItemCountReset
        {
            get { return this.m_IsItemCountReset; }
        }
    }

    /// <summary>
    /// 当前频道改变触发事件参数类
    /// </summary>
    public class CurrentChannelExChangedEventArgs
    {
        /// <summary>
        /// Set only by the constructor; the class has no setter and does not derive from EventArgs.
        /// </summary>
        private IChannelDataEx m_CurrentChannelEx;

        /// <summary>
        /// 触发CurrentChannelExChangedEventHandler的事件参数
        /// </summary>
        /// <param name="currentChannelEx"></param>
        public CurrentChannelExChangedEventArgs(IChannelDataEx currentChannelEx)
        {
            this.m_CurrentChannelEx = currentChannelEx;
        }

        /// <summary>
        /// 更改后的当前频道
        /// </summary>
        public IChannelDataEx CurrentChannelEx
        {
            get { return this.m_CurrentChannelEx; }
        }

    }
    #endregion
}
