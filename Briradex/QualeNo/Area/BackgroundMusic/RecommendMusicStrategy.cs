/*
 * Serves a page of recommended music, caching a random page list per channel id in a lazily
 * created singleton. A call for the same channel id only advances the cached list to another
 * random page. A call for a new id first refills the current channel's music and builds a new
 * list.
 */
namespace Briradex.QualeNo.Area.BackgroundMusic
{
    using PbCore;
    using PbControls;

    /// <summary>
    /// Recommend Music
    /// </summary>
    public class RecommendMusicStrategy
    {
        #region Const Fileds

        private const int MaxCount = 8;

        #endregion // Const Fileds

        #region Constructors

        private RecommendMusicStrategy()
        {
        }   
        #endregion // Constructors

        #region Interface of RecommendMusicStrategy

        public static RecommendMusicStrategy Instance
        {
            get
            {
                // Double-checked locking: the unlocked test skips the lock once the instance
                // exists, and the second test inside the lock stops two racing threads from each
                // constructing one.
                if (null == instance)
                {
                    lock (lockObject)
                    {
                        if (null == instance)
                        {
                            instance = new RecommendMusicStrategy();
                        }
                    }
                }

                return instance;
            }
        }

        public IMusicRandomPage RandomMusicRecommend(string currentChannelId)
        {
            // The id only serves as the cache key, compared after trimming. While the stored id is
            // still empty, including after a call with an empty id, the list is rebuilt on every
            // call.
            if (!this.oldChanelID.Trim().Equals(currentChannelId.Trim())
                || string.IsNullOrEmpty(this.oldChanelID))
            {
                PbChannelMgr.FillChannelExMusic(PbChannelMgr.CurrentChannelEx);
                // Builds pages of at most MaxCount (8) items from PbChannelMgr.CurrentChannelEx,
                // not from a lookup by currentChannelId.
                this.musicRandomPage = new MusicRandomPageList(PbChannelMgr.CurrentChannelEx.MusicCollection, MaxCount);
                this.oldChanelID = currentChannelId;
            }

            this.musicRandomPage.RandomNextPage();

            return this.musicRandomPage.CurrentPage;
        }

        #endregion // Interface of RecommendMusicStrategy

        #region Fields

        private string oldChanelID = string.Empty;

        private MusicRandomPageList musicRandomPage;

        private static RecommendMusicStrategy instance;
        private static object lockObject = new object();

        #endregion // Fields
    }
}
