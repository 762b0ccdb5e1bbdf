using Qualeno.HelperFacade;
using Qualeno.EngineFacade;
using PbCore;
using PbControls;
namespace Briradex.QualeNo.Area.BackgroundMusic
{
    /// <summary>
    /// Save the music fade in and fade out time data.
    /// </summary>
    public class FadePlayData
    {

        /// <summary>
        /// 1000 ms per second, for converting between the two units.
        /// </summary>
        private const long SEC_TO_MSEC = 1000L;//1s = 1000ms

        private long beginFadeInPoint;//the time stamp (msec) that fade in begin, default = 0;
        private long endFadeInPoint;//the time stamp (msec) that fade in end, default = 3000;
        private long beginFadeOutPoint;//the time stamp (msec) that fade out begin, default = duration - 3000;
        private long endFadeOutPoint;//the time stamp (msec) that fade out end, default duration;

        public FadePlayData(string filePath, long musicLength)
        {
            Initialize(filePath, musicLength);
        }

        /// <summary>
        /// the time stamp (msec) that fade in begin, default = 0;
        /// </summary>
        public long BeginFadeInPoint
        {
            get { return beginFadeInPoint; }
            set { beginFadeInPoint = value; }
        }

        /// <summary>
        /// the time stamp (msec) that fade in end, default = 3000;
        /// </summary>
        public long EndFadeInPoint
        {
            get { return endFadeInPoint; }
            set { endFadeInPoint = value; }
        }

        /// <summary>
        /// the time stamp (msec) that fade out begin, default = duration - 3000;
        /// </summary>
        public long BeginFadeOutPoint
        {
            get { return beginFadeOutPoint; }
            set { beginFadeOutPoint = value; }
        }

        /// <summary>
        /// the time stamp (msec) that fade out end, default duration;
        /// </summary>
        public long EndFadeOutPoint
        {
            get { return endFadeOutPoint; }
            set { endFadeOutPoint = value; }
        }

        /// <summary>
        /// Uses the sabi item's four points only when the melody data is in the SABI state and an
        /// item exists for this length; in every other case it falls back to the three-second
        /// defaults.
        /// </summary>
        private void Initialize(string filePath, long musicLength)
        {
            DataItemExtend dataItem = new DataItemExtend(filePath);
            dataItem.FilePath = filePath;
            SamuraiDataAdapter.GetSamuraiMelodyData(dataItem);
            if (samurai_state.SABI == dataItem.State)
            {
                ISabiItem sabi = dataItem.GetSabiItem(musicLength);
                if (null != sabi)
                {
                    this.beginFadeInPoint = sabi.BeginFadeInPoint;
                    this.endFadeInPoint = sabi.EndFadeInPoint;
                    this.beginFadeOutPoint = sabi.BeginFadeOutPoint;
                    this.endFadeOutPoint = sabi.EndFadeOutPoint;
                }
                else
                {
                    GetFadeData(musicLength);
                }
            }
            else
            {
                GetFadeData(musicLength);
            }
        }

        /// <summary>
        /// For example, a duration of 10000 gives fade in 0..3000 and fade out 7000..10000. A
        /// duration of 2000 gives fade in 0..2000 and fade out 0..2000. Under 6000 ms the two fades
        /// overlap.
        /// </summary>
        private void GetFadeData(long duration)  // Default 3 second for fadein and fadeout.
        {
            this.beginFadeInPoint = 0;
            this.endFadeInPoint = 3000;
            if (this.endFadeInPoint > duration)
            {
                this.endFadeInPoint = duration;
            }

            // Does not overflow for long.MaxValue, the unknown length MusicArea passes in; the
            // fade out then begins about 3 s before the end of time.
            this.beginFadeOutPoint = duration - 3000;
            if (this.beginFadeOutPoint < 0)
            {
                this.beginFadeOutPoint = 0;
            }

            this.endFadeOutPoint = duration;
        }
    }
}
