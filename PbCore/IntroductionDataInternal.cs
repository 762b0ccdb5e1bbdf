using System.Collections.ObjectModel;

using Qualeno.DataSource.PreviewData;

namespace PbCore
{
    /// <summary>
    /// The introduction movie and its texts, as IntroductionDataFactory reads them from the registry
    /// </summary>
    internal class IntroductionDataInternal : IIntroductionData
    {
        #region IIntroductionData Members

        /// <summary>
        /// 説明のアニメーションファイル
        /// </summary>
        public string AnimationFile { get; set; }

        /// <summary>
        /// プレビューコマンド
        /// </summary>
        public PreviewCommand PlayCommand { get; set; }

        /// <summary>
        /// PlayHandler
        /// </summary>
        public PreviewHandler PlayHandler { get; set; }

        /// <summary>
        /// IsLoop
        /// </summary>
        public int IsLoop { get; set; }

        /// <summary>
        /// テキスト情報
        /// </summary>
        public Collection<SubtitleItem> Subtitle { get; set; }

        /// <summary>
        /// ＩＤ（テンプレート用）
        /// </summary>
        public string DescriptionIDForTemplate { get; set; }

        #endregion
    }
}
