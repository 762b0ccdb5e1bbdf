/*
 * Shows a localized message box for an error ID and records static flags about it, then raises
 * ErrorHappen with that ID. All state is static and shared by the whole application.
 * ShowErrorMessage stores the load-project flags, the last error ID and the parent before the
 * dialog, keeps IsMessageShowing true while the switch runs, and fires the event last, so handlers
 * read the updated values. Other code resets the load-project flags and the error ID through the
 * public setters.
 */
using System;

using Qualeno.EngineFacade;
using Qualeno.DataSource;

namespace PbCore
{
    /// <summary>
    /// エラーが発生する時の終了処理を管理
    /// </summary>
    public static class ErrorCase
    {
        /// <summary>
        /// Raised at the end of every ShowErrorMessage call, with a null sender and the error ID
        /// wrapped in ErrorMessageEventArgs.
        /// </summary>
        public static event ErrorEventHandler ErrorHappen;

        static bool m_AppMustExitedWithError = false;   // アプリケーションは異常終了する必要のあるエラー発生したかどうか
        /// <summary>
        /// True only between the start of the switch in ShowErrorMessage and the statement after
        /// it.
        /// </summary>
        static bool m_IsMessageShowing = false;
        static bool m_IsLoadProjectErrorOccur = false;  // プロジェクトファイル読み込み失敗エラーが発生するかどうか
        static bool m_IsLoadProjectMsgShowed = false;   // プロジェクトファイル読み込み失敗エラーメッセージが表示するかどうか
        /// <summary>
        /// Last ID passed to ShowErrorMessage, or whatever was last assigned through MErrorId.
        /// </summary>
        static ErrorId m_ErrorId = ErrorId.Nothing;
        /// <summary>
        /// Parent of the most recent message; null after the one-argument overload.
        /// </summary>
        static IMessageBoxParent m_MessageParent = null;

        public static void ShowErrorMessage(ErrorId errorId)
        {
            // Passes no parent window to the message box.
            ShowErrorMessage(errorId, null);
        }

        public static void ShowErrorMessage(ErrorId errorId, IMessageBoxParent parent)
        {
            // Every call marks both load-project flags true, even for errors unrelated to loading
            // a project; only the three missing-material cases below set IsLoadProjectErrorOccur
            // back to false.
            m_IsLoadProjectMsgShowed = true;
            m_ErrorId = errorId;
            m_IsLoadProjectErrorOccur = true;
            m_MessageParent = parent;

            m_IsMessageShowing = true;

            switch (errorId)
            {
                case ErrorId.RegionConf_Not_Found:
                    PbMessageBox.Show3DPreviewStartError(parent);
                    break;
                case ErrorId.MaterialSizeOverError:
                    PbMessageBox.ShowAddMaterialOverSize(parent);
                    break;
                case ErrorId.NoEffectInTemplate:
                    PbMessageBox.ShowTemplatesEmptyInfo(parent);
                    break;
                case ErrorId.TrayIsNoMaterial:
                    PbMessageBox.ShowAllMaterialInTrayInfo(parent);
                    break;
                case ErrorId.Add_Material_Error:
                    PbMessageBox.ShowAddMaterialErrorInfo(parent);
                    break;
                case ErrorId.PreviewClipFile_Error:
                    PbMessageBox.ShowSampleMoviePreviewErrorInfo(parent);
                    break;
                case ErrorId.Material_Preview_Error:
                    PbMessageBox.ShowMaterialPreviewErrorInfo(parent);
                    break;
                case ErrorId.Music_CanNot_Read:
                    PbMessageBox.ShowBackMusicCannotRead(parent);
                    break;
                case ErrorId.CanNotCreateMovie:
                    PbMessageBox.ShowMovieMakingErrorInfo(parent);
                    break;
                case ErrorId.Timeline_Preview_Error:
                    PbMessageBox.ShowTimelinePreviewErrorInfo(parent);
                    break;
                case ErrorId.Timeline_Export_Error:
                    PbMessageBox.ShowTimelineExportErrorInfo(parent);
                    break;
                case ErrorId.Material_Replace_Error:
                    PbMessageBox.ShowMaterialReplaceErrorInfo(parent);
                    break;
                case ErrorId.Material_Replace_Material_CanNot_Read:
                    PbMessageBox.ShowMaterialReplaceCannotReadErrorInfo(parent);
                    break;
                // No message is shown for this ID, but the flags are still set and ErrorHappen is
                // still raised.
                case ErrorId.CanNotSetRegionConf:
                    break;
                case ErrorId.MP4CannotCreateErrorInfo:
                    PbMessageBox.ShowMP4CannotCreateInfo(parent);
                    break;
                case ErrorId.MP4ExportSpaceNotEnoughInfo:
                    PbMessageBox.ShowMP4ExportSpaceNotEnoughInfo(parent);
                    break;
                case ErrorId.ProjectFileLangError:
                    PbMessageBox.ShowProjectFileLangErrorInfo(parent);
                    break;
                case ErrorId.ProjectFileReadFailed:
                    PbMessageBox.ShowProjectFileReadErrorInfo(parent);
                    break;
                case ErrorId.ProjectNotHasMovieMaterialMissing:
                    // プロジェクトファイルは正常に開くのであって
                    // プロジェクトを開いた後に、エラーメッセージを表示する
                    m_IsLoadProjectErrorOccur = false;
                    PbMessageBox.ShowProjectNotHasMovieMaterialMissingInfo(parent);
                    break;
                case ErrorId.ProjectBlackMusicMaterialMissing:
                    // プロジェクトファイルは正常に開くのであって
                    // プロジェクトを開いた後に、エラーメッセージを表示する
                    m_IsLoadProjectErrorOccur = false;
                    // タイムライン作成エラーを設定
                    PbProjectMgr.IsLoadMakingTimelineError = true;
                    PbMessageBox.ShowProjectBlackMusicMissingInfo(parent);
                    break;
                case ErrorId.ProjectHasMovieMaterialMissing:
                    // プロジェクトファイルは正常に開くのであって
                    // プロジェクトを開いた後に、エラーメッセージを表示する
                    m_IsLoadProjectErrorOccur = false;
                    PbMessageBox.ShowProjectHasMovieMaterialMissingInfo(parent);
                    break;
                case ErrorId.CanNotCreateProjectFile:
                    PbMessageBox.ShowProjectFileCreateErrorInfo(parent);
                    break;
                // Unknown and any ID not listed above get the generic unknown-error message.
                case ErrorId.Unknown:
                default:
                    PbMessageBox.ShowUnKnownErrorInfo(parent);
                    break;
            }

            m_IsMessageShowing = false;

            // Handlers run after the message call has returned and the flags are updated, so they
            // can read MErrorId and the load-project flags.
            if (ErrorHappen != null)
            {
                ErrorHappen(null, new ErrorMessageEventArgs(errorId));
            }
        }

        /// <summary>
        /// アプリケーションは異常終了する必要のあるエラー発生したかどうか
        /// </summary>
        public static bool AppMustExitedWithError
        {
            // Starts false and has no setter in this class.
            get { return ErrorCase.m_AppMustExitedWithError; }
        }

        /// <summary>
        /// メッセージ表示中かどうか
        /// </summary>
        public static bool IsMessageShowing
        {
            get { return ErrorCase.m_IsMessageShowing; }
        }

        /// <summary>
        /// プロジェクトファイル読み込み失敗エラーが発生するかどうか
        /// </summary>
        public static bool IsLoadProjectErrorOccur
        {
            get { return ErrorCase.m_IsLoadProjectErrorOccur; }
            // Setter lets callers clear the flag after they have handled a failed load.
            set { ErrorCase.m_IsLoadProjectErrorOccur = value; }
        }

        /// <summary>
        /// プロジェクトファイル読み込み失敗エラーメッセージが表示されたかどうか
        /// </summary>
        public static bool IsLoadProjectMsgShowed
        {
            get { return ErrorCase.m_IsLoadProjectMsgShowed; }
            set { ErrorCase.m_IsLoadProjectMsgShowed = value; }
        }

        /// <summary>
        /// 発生するエラーのID
        /// </summary>
        public static ErrorId MErrorId
        {
            get { return ErrorCase.m_ErrorId; }
            set { ErrorCase.m_ErrorId = value; }
        }

        /// <summary>
        /// エラーメッセージの親オブジェクト
        /// </summary>
        public static IMessageBoxParent MessageParent
        {
            get { return ErrorCase.m_MessageParent; }
        }
    }

    /// <summary>
    /// Carries the error ID from ShowErrorMessage to ErrorHappen handlers.
    /// </summary>
    public class ErrorMessageEventArgs : EventArgs
    {
        ErrorId m_ErrorId;

        public ErrorMessageEventArgs(ErrorId errorId)
        {
            m_ErrorId = errorId;
        }

        /// <summary>
        /// The ID given at construction; it is read-only.
        /// </summary>
        public ErrorId Error
        {
            get { return m_ErrorId; }
        }
    }
}
