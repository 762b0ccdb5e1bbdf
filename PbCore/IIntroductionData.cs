using System;
using System.Collections.ObjectModel;

using Qualeno.DataSource.PreviewData;

namespace PbCore
{
    /// <summary>
    /// IIntroductionData
    /// </summary>
    public interface IIntroductionData
    {
        /// <summary>
        /// 説明のアニメーションファイル
        /// </summary>
        String AnimationFile
        {
            get;
            set;
        }

        /// <summary>
        /// プレビューコマンド
        /// </summary>
        PreviewCommand PlayCommand
        {
            get;
            set;
        }

        /// <summary>
        /// PlayHandler
        /// </summary>
        PreviewHandler PlayHandler
        {
            get;
            set;
        }

        /// <summary>
        /// IsLoop
        /// </summary>
        int IsLoop
        {
            // IsLoop is typed int rather than Boolean, so values other than 0 and 1 can be stored.
            get;
            set;
        }

        /// <summary>
        /// テキスト情報
        /// </summary>
        Collection<SubtitleItem> Subtitle
        {
            // Subtitle is settable as a whole, so callers can replace the collection or set it to
            // null, not only edit its items.
            get;
            set;
        }


        /// <summary>
        /// ＩＤ（テンプレート用）
        /// </summary>
        String DescriptionIDForTemplate
        {
            get;
            set;
        }
    }
}
