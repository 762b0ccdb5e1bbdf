using System;


namespace PbCore
{
    /// <summary>
    /// IVistaFileDialog
    /// </summary>
    public interface IVistaFileDialog
    {
        /// <summary>
        /// タイトル
        /// </summary>
        string Title
        {
            // Title, InitialDirectory and Filter are plain strings with setters, and they must be
            // set before calling Show.
            get;
            set;
        }

        /// <summary>
        /// ハンドル
        /// </summary>
        IntPtr HWnd
        {
            get;
            set;
        }

        /// <summary>
        /// 初期化ディレクトリー
        /// </summary>
        string InitialDirectory
        {
            get;
            set;
        }

        /// <summary>
        /// フィルター
        /// </summary>
        string Filter
        {
            get;
            set;
        }

        /// <summary>
        /// 複数選択
        /// </summary>
        Boolean Multiselect
        {
            // With Multiselect on, read the selection from IOpenFileDialog.FileNames, a
            // MaterialArrayList, rather than a single name.
            get;
            set;
        }

        /// <summary>
        /// 開く/保存　ダイヤログを開く
        /// </summary>
        /// <returns>結  VistaFileDialogResualt</returns>
        VistaFileDialogResualt Show();
    }
}
