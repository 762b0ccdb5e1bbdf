namespace PbCore
{
    /// <summary>
    /// フォント情報タイプ
    /// </summary>
    public enum FontInfoType : int
    {
        /// <summary>
        /// 該当なし
        /// </summary>
        None,
        /// <summary>
        /// フォント
        /// </summary>
        Font,
        /// <summary>
        /// ボールド
        /// </summary>
        Blod,
        /// <summary>
        /// イタリック
        /// </summary>
        Italic,
        /// <summary>
        /// フォントサイズ
        /// </summary>
        FontSize,
        /// <summary>
        /// フォント色
        /// </summary>
        FontColor,
        /// <summary>
        /// シャドウ色
        /// </summary>
        ShadowColor,
        /// <summary>
        /// 全部
        /// </summary>
        All
    }
}
