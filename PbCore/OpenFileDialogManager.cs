/*
 * Provides cached file dialogs for choosing music, choosing materials, opening and saving
 * projects, and exporting MP4. Each getter builds its dialog once, on first use, with a filter
 * made from the pattern constants and localized labels, a title and a multi-select setting. After
 * that, every call refreshes the initial folder from PBEnvironment and the owner window handle,
 * and returns the same instance with whatever state it still holds. The project save dialog also
 * makes sure the project folder exists and picks a default file name from the current project. The
 * dialogs and the string loader are static, so all callers share them.
 */
using PbCore;
using Qualeno.EngineFacade;
using PbResource;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace PbCore
{
    /// <summary>
    /// ファイルダイアログ管理クラス
    /// </summary>
    public static class OpenFileDialogManager
    {
        #region 定数

        /// <summary>
        /// 音楽ファイルフィルター
        /// </summary>
        private const string MUSICE_FILTER = "{0}|*.oma;*.aa3;*.wav;*.mp3;*.ac3;*.m4a;*.wma";

        /// <summary>
        /// すべての素材ファイルフィルター
        /// </summary>
        private const string ALL_MATERIAL_FILTER = "{0}|*.mpg;*.mpeg;*.m2ts;*.mmv;*.m2t;*.mp4;*.avi;*.wmv;*.bmp;*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.arw;*.sr2;*.srf";

        /// <summary>
        /// 動画素材ファイルフィルター
        /// </summary>
        private const string VIDEO_MATERIAL_FILTER = "{0}|*.mpg;*.mpeg;*.m2ts;*.mmv;*.m2t;*.mp4;*.avi;*.wmv";

        /// <summary>
        /// 静止画素材ファイルフィルター
        /// </summary>
        private const string PICTURE_MATERIAL_FILTER = "{0}|*.bmp;*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.arw;*.sr2;*.srf";

        /// <summary>
        /// プロジェクトファイルフィルター
        /// </summary>
        private const string PROJECT_FILTER = "{0}| *.vmp";

        /// <summary>
        /// 書き出し先ファイルフィルター
        /// </summary>
        private const string MP4_FILTER = "{0}|*.mp4";

        /// <summary>
        /// すべてファイルフィルター
        /// </summary>
        private const string ALL_FILE_FILTER = "{0}|*.*";

        /// <summary>
        /// ファイルフィルター区分け
        /// </summary>
        private const string FILE_FILTER_SPLITTOR = "|";

        private const bool MULTISELECT_DEFAULT = false;

        #endregion

        #region メンバ変数

        /// <summary>
        /// 音楽ファイル選択ダイアログ
        /// </summary>
        private static PbOpenFileDialog m_MusicSelectDialog;

        /// <summary>
        /// プロジェクトファイル選択ダイアログ
        /// </summary>
        private static PbOpenFileDialog m_ProjectFileSelectDialog;

        /// <summary>
        /// 素材ファイル選択ダイアログ
        /// </summary>
        private static PbOpenFileDialog m_MaterialsSelectDialog;

        /// <summary>
        /// プロジェクトファイル書き込みダイアログ
        /// </summary>
        private static PbSaveFileDialog m_ProjectFileSaveDialog;

        /// <summary>
        /// MP4ファイル書き込みダイアログ
        /// </summary>
        private static PbSaveFileDialog m_MP4FileSaveDialog;

        /// <summary>
        /// 文字Loader
        /// </summary>
        private static StringLoader loader;

        #endregion

        /// <summary>
        /// Runs before any getter is first used, so loader is ready; the getters read labels from
        /// this instance, not from StringLoader.GlobalStringLoader.
        /// </summary>
        static OpenFileDialogManager()
        {
            loader = new StringLoader();
        }

        #region プロパティ

        /// <summary>
        /// 音楽素材ファイル選択
        /// </summary>
        /// <param name="hwnd"></param>
        /// <returns></returns>
        public static IOpenFileDialog GetMusicSelectDialog(IntPtr hwnd)
        {
            // Filter, title and multi-select are set only when the dialog is created; later calls
            // reuse those strings as they were loaded then.
            if (m_MusicSelectDialog == null)
            {
                m_MusicSelectDialog = new PbOpenFileDialog();
                // フィルタ設定
                StringBuilder filter = new StringBuilder(string.Format(MUSICE_FILTER, loader.GetString("D_FILE_STR_O_2_FILES_1")));
                // Filter entries are "label|patterns" pairs joined by "|", giving "<music
                // label>|*.oma;...|<all files label>|*.*": two choices, with music first.
                filter.Append(FILE_FILTER_SPLITTOR);
                filter.Append(string.Format(ALL_FILE_FILTER, loader.GetString("D_FILE_STR_O_1_FILES_4")));
                m_MusicSelectDialog.Filter = filter.ToString();
                m_MusicSelectDialog.Title = loader.GetString("D_FILE_STR_O_2");
                m_MusicSelectDialog.Multiselect = false;
            }

            // Reassigned on every call, so the dialog opens in the current PBEnvironment folder
            // and is owned by the caller's window.
            m_MusicSelectDialog.InitialDirectory = PBEnvironment.FilePathOfMusic;
            m_MusicSelectDialog.HWnd = hwnd;
            return m_MusicSelectDialog;
        }

        /// <summary>
        /// 素材ファイル選択
        /// </summary>
        /// <param name="hwnd"></param>
        /// <returns></returns>
        public static IOpenFileDialog GetMaterialsSelectDialog(IntPtr hwnd)
        {
            if (m_MaterialsSelectDialog == null)
            {
                m_MaterialsSelectDialog = new PbOpenFileDialog();
                // Builds four choices in this order: all materials, video, still pictures, all
                // files. The all-materials pattern list is the video list followed by the picture
                // list.
                StringBuilder filter = new StringBuilder(string.Format(ALL_MATERIAL_FILTER, loader.GetString("D_FILE_STR_O_1_FILES_1")));
                filter.Append(FILE_FILTER_SPLITTOR);
                filter.Append(string.Format(VIDEO_MATERIAL_FILTER, loader.GetString("D_FILE_STR_O_1_FILES_2")));
                filter.Append(FILE_FILTER_SPLITTOR);
                filter.Append(string.Format(PICTURE_MATERIAL_FILTER, loader.GetString("D_FILE_STR_O_1_FILES_3")));
                filter.Append(FILE_FILTER_SPLITTOR);
                filter.Append(string.Format(ALL_FILE_FILTER, loader.GetString("D_FILE_STR_O_1_FILES_4")));

                m_MaterialsSelectDialog.Filter = filter.ToString();
                m_MaterialsSelectDialog.Title = loader.GetString("D_FILE_STR_O_1");
                // The only dialog here that allows selecting several files at once.
                m_MaterialsSelectDialog.Multiselect = true;
            }

            m_MaterialsSelectDialog.InitialDirectory = PBEnvironment.MaterialFolder;
            m_MaterialsSelectDialog.HWnd = hwnd;
            return m_MaterialsSelectDialog;
        }

        /// <summary>
        /// プロジェクトファイル読み込み
        /// </summary>
        /// <returns></returns>
        public static IOpenFileDialog GetProjectFileSelectDialog(IntPtr hwnd)
        {
            if (m_ProjectFileSelectDialog == null)
            {
                m_ProjectFileSelectDialog = new PbOpenFileDialog();
                // Two choices: project files first, then all files.
                StringBuilder filter = new StringBuilder(string.Format(PROJECT_FILTER, loader.GetString("PB_CMMN_DIALOG_FILTER_PJ_FILE")));
                filter.Append(FILE_FILTER_SPLITTOR);
                filter.Append(string.Format(ALL_FILE_FILTER, loader.GetString("D_FILE_STR_O_1_FILES_4")));

                m_ProjectFileSelectDialog.Filter = filter.ToString();
                // タイトル設定
                m_ProjectFileSelectDialog.Title = loader.GetString("D_FILE_STR_O_3");
                m_ProjectFileSelectDialog.Multiselect = false;
            }

            m_ProjectFileSelectDialog.InitialDirectory = PBEnvironment.ProjectFolder;
            m_ProjectFileSelectDialog.HWnd = hwnd;
            return m_ProjectFileSelectDialog;
        }

        /// <summary>
        /// プロジェクトファイル書き込み
        /// </summary>
        /// <returns></returns>
        public static ISaveFileDialog GetProjectFileSaveDialog(IntPtr hwnd, int projectIndex)
        {
            if (m_ProjectFileSaveDialog == null)
            {
                m_ProjectFileSaveDialog = new PbSaveFileDialog();
                // タイトル設定
                m_ProjectFileSaveDialog.Title = loader.GetString("D_FILE_STR_S_1");
                m_ProjectFileSaveDialog.Multiselect = false;

                // The save dialog offers only the project filter, with no all-files entry.
                StringBuilder filter = new StringBuilder(string.Format(PROJECT_FILTER, loader.GetString("PB_CMMN_DIALOG_FILTER_PJ_FILE")));
                m_ProjectFileSaveDialog.Filter = filter.ToString();
            }

            // Creates the project folder, including any missing parent folders, so the initial
            // directory exists when the dialog opens.
            if (!Directory.Exists(PBEnvironment.ProjectFolder))
            {
                Directory.CreateDirectory(PBEnvironment.ProjectFolder);
            }

            m_ProjectFileSaveDialog.InitialDirectory = PBEnvironment.ProjectFolder;
            m_ProjectFileSaveDialog.HWnd = hwnd;

            // A project with no file name yet, or a temporary one, gets a numbered default name:
            // projectIndex fills {0} of the localized template. Otherwise the short form of the
            // current file name is offered.
            if (string.IsNullOrEmpty(PbProjectMgr.CurrentProject.Filename) || PbProjectMgr.IsTempProject)
            {
                m_ProjectFileSaveDialog.DefaultSaveFileName = string.Format(loader.GetString("D_FILE_STR_S_1_1"), projectIndex);
            }
            else
            {
                m_ProjectFileSaveDialog.DefaultSaveFileName = ShortFileNameConverter.GetShortFileName(PbProjectMgr.CurrentProject.Filename);
            }

            return m_ProjectFileSaveDialog;
        }

        /// <summary>
        /// MP4ファイル書き込み
        /// </summary>
        /// <returns></returns>
        public static ISaveFileDialog GetMP4SaveDialog(IntPtr hwnd)
        {
            if (m_MP4FileSaveDialog == null)
            {
                m_MP4FileSaveDialog = new PbSaveFileDialog();
                // タイトル設定
                m_MP4FileSaveDialog.Title = loader.GetString("D_FILE_STR_S_2");
                m_MP4FileSaveDialog.Multiselect = false;
                // フィルタ設定
                m_MP4FileSaveDialog.Filter = string.Format(MP4_FILTER, loader.GetString("D_FILE_STR_S_2_1"));
            }

            m_MP4FileSaveDialog.InitialDirectory = PBEnvironment.MP4ExporteFolder;
            m_MP4FileSaveDialog.HWnd = hwnd;
            // The default name is reset to "*.mp4" on every call, replacing any name left from an
            // earlier use.
            m_MP4FileSaveDialog.DefaultSaveFileName = "*.mp4";
            return m_MP4FileSaveDialog;
        }

        #endregion
    }
}
