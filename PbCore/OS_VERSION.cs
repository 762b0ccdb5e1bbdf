namespace PbCore
{
    /// <summary>
    ///  OS のバージョン
    /// </summary>
    public enum OS_VERSION
    {
        /// <summary>
        ///  Windows XP 以前
        /// </summary>
        XP,
        /// <summary>
        ///  Windows Vista
        /// </summary>
        Vista,
        /// <summary>
        ///  Windows 7 以降
        /// </summary>
        Windows7
    }
}
