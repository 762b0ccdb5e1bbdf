using System;

namespace PbCore
{
    #region ITimelineStatus

    /// <summary>
    /// 再生プレビューステータス情報
    /// </summary>
    public interface ITimelineStatus
    {
        /// <summary>
        /// シーン編集の状態
        /// </summary>
        Boolean IsEditScence
        {
            get;
            set;
        }

        /// <summary>
        /// 再生プレビューステータス
        /// </summary>
        PlayStatus PlayStatus
        {
            get;
            set;
        }

        /// <summary>
        /// メイン画面再生時　初期フレーム
        /// </summary>
        double BeforeEditFrame
        {
            // BeforeEditFrame is a double while AllFrames is Int64. Comparing them converts the
            // Int64 to double, which is exact only up to 2^53.
            get;
            set;
        }

        /// <summary>
        /// 全フレーム
        /// </summary>
        Int64 AllFrames
        {
            get;
            set;
        }

        /// <summary>
        /// 全秒数FOR DISPLAY
        /// </summary>
        Int64 TotalTimelength
        {
            // TotalTimelength is stored separately from AllFrames, and nothing here derives one
            // from the other.
            get;
            set;
        }

        /// <summary>
        /// ボリュームVALUE
        /// </summary>
        double VolumeValue
        {
            get;
            set;
        }
    }
    #endregion

}
