/*
 * Event data that reports the preview size option in effect after a change; the option is set by
 * the constructor and only read afterwards through CurrentPreviewSizeOption.
 */
namespace PbCore
{
    /// <summary>
    /// プレビューサイズ変更イベント用データ
    /// </summary>
    public class PreviewSizeOptionChangedEventArgs
    {
        private PreviewSizeOption m_PreviewSizeOption;

        public PreviewSizeOptionChangedEventArgs(PreviewSizeOption currentPreviewSizeOption)
        {
            m_PreviewSizeOption = currentPreviewSizeOption;
        }

        /// <summary>
        /// プレビューサイズ
        /// </summary>
        public PreviewSizeOption CurrentPreviewSizeOption
        {
            get
            {
                return m_PreviewSizeOption;
            }
        }
    }
}
