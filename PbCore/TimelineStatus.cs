/*
 * Holds timeline state as plain read-write properties with no validation: play status, the frame
 * before an end-point drag, an edit flag, frame totals and volume.
 */
namespace PbCore
{

    public class TimelineStatus : ITimelineStatus
    {
        private PlayStatus m_PlayStatus;
        /// <summary>
        /// BeforeEditFrame and VolumeValue are doubles starting at 0, while the frame totals are
        /// longs that start at 0 by default.
        /// </summary>
        private double m_BeforeEditFrame = 0;
        private bool m_IsEditScence = false;
        /// <summary>
        /// Only AllFrames and TotalTimelength differ in meaning; the class never keeps them
        /// consistent with each other.
        /// </summary>
        private long m_AllFrames;
        private long m_TotalTimelength;
        private double m_volumeValue = 0;

        #region Property

        /// <summary>
        /// 再生ステータス
        /// </summary>
        public PlayStatus PlayStatus
        {
            get { return m_PlayStatus; }
            set { m_PlayStatus = value; }
        }

        /// <summary>
        /// 端点ドラッグ編集前のフレーム
        /// </summary>
        public double BeforeEditFrame
        {
            get { return m_BeforeEditFrame; }
            set { m_BeforeEditFrame = value; }
        }

        /// <summary>
        /// 編集されているシーンかどうか
        /// </summary>
        public bool IsEditScence
        {
            get { return m_IsEditScence; }
            set { m_IsEditScence = value; }
        }

        /// <summary>
        /// トータル長さ
        /// </summary>
        public long AllFrames
        {
            get { return m_AllFrames; }
            set { m_AllFrames = value; }
        }

        /// <summary>
        /// BGMを含まないトータル長さ
        /// </summary>
        public long TotalTimelength
        {
            get { return m_TotalTimelength; }
            set { m_TotalTimelength = value; }
        }

        /// <summary>
        /// ボリューム値
        /// </summary>
        public double VolumeValue
        {
            get { return m_volumeValue; }
            set { m_volumeValue = value; }
        }
        #endregion
    }
}
