/*
 * Prepares WinForms by turning on visual styles and making controls draw text with GDI rather than
 * GDI+.
 */
namespace PbCore
{
    /// <summary>
    /// WinForms の実行環境（ビジュアルスタイル、テキスト描画）を設定するクラス
    /// </summary>
    public static class WinFormEnvironment
    {
        /// <summary>
        /// WinForms のウィンドウを作る前に呼ぶ
        /// </summary>
        public static void RunWinFormEnviron()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            // This throws InvalidOperationException if any WinForms window already exists, so it
            // must run first.
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
