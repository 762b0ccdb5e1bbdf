/*
 * Shows the program's alerts and confirmations as modal message boxes and returns the user's
 * answer as a WPF MessageBoxResult. The static constructor runs once, before any method here, and
 * caches three things: the global string loader, the program name used as every box's caption, and
 * a result converter. Each Show method then does the same steps in order. It loads its text by
 * resource key, sometimes formats a value into it, and shows a Windows Forms, checked or custom
 * box, owned by the caller's window when one is given. It then calls FocusParentAffterShown.Focus
 * with the parent and converts the DialogResult. Some confirmations can be silenced: a ticked box
 * sets a bit in PBEnvironment.HiddenMessage, and later calls that test that bit return Yes without
 * showing anything.
 */
using System.Windows;
using PbResource;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Text;
using System.IO;
using PbCore;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxResult = System.Windows.MessageBoxResult;


namespace PbCore
{
	/// <summary>
	/// A static class, so no instances exist. All state lives in the three static fields below, and
	/// every method reads them without changing them. The only shared state any method changes is
	/// the PBEnvironment.HiddenMessage bit field.
	/// </summary>
	public static class PbMessageBox
	{

        /// <summary>
        /// Caption of every box this class shows. It is filled once by the static constructor from
        /// PB_CMMN_PROGRAM_NAME. The empty initial value is never seen by a method, because the
        /// runtime finishes the static constructor before any method body runs.
        /// </summary>
        static string				m_strTitle			= string.Empty ;
        /// <summary>
        /// Holds the loader that StringLoader.GlobalStringLoader returned at first use of the
        /// class. Most methods load their text through this field. Several later methods call
        /// PbResource.StringLoader.GlobalStringLoader again on each call instead of using this
        /// cached value.
        /// </summary>
        static StringLoader m_stringLoader = null;

		/// <summary>
		/// One converter shared by all methods. Each method passes its Windows Forms DialogResult
		/// through ConverteForm, so callers only ever handle WPF MessageBoxResult values.
		/// </summary>
		private static MessageBoxResultConverter m_Converter = null;

		//-----------------------------------------------------------------------// 
		// static constructer
		//-----------------------------------------------------------------------//
		static 
		PbMessageBox()
		{
            // This runs once, before the first access to any member. If GlobalStringLoader returns
            // null here, the next line throws, the type fails to initialize, and every later call
            // into the class throws TypeInitializationException.
            m_stringLoader = StringLoader.GlobalStringLoader;
            // The title is looked up only here. Every caption therefore keeps the text the loader
            // gave at first use, even if the loader's language changes later in the process.
            m_strTitle = m_stringLoader.GetString("PB_CMMN_PROGRAM_NAME");
			// The converter has no dependency on the two fields above, so its position in the
			// constructor does not matter.
			m_Converter = new MessageBoxResultConverter();
        }

        //index: <目次> 
        //index: - 共通メッセージ ++++++++++++++++++++++++++++++++++++++++++++
        // 概要 ： MP4のShellが開始中にエラーが起こったときのメッセージ任せる
        public static MessageBoxResult
        ShowMP4ShellMessage(string Message)
        {
            // Unlike the other methods, this one takes ready-made text from the caller instead of
            // a resource key and has no parent parameter. The box is therefore ownerless, and no
            // focus call follows. With only an OK button, the returned value carries no choice.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;
            result = System.Windows.Forms.MessageBox.Show(
                       Message, m_strTitle,
                       System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            // Converts the OK result to its WPF counterpart, so callers can compare against
            // MessageBoxResult as with every other method here.
            return m_Converter.ConverteForm(result);

        }

        //index: - 要SDK　［４０７２対応確認］++++++++++++++++++++++++++++++++++
        // 概要 ： タイムライン作成中に、ストップする時のメッセージ任せる
        public static MessageBoxResult ShowTimeLineMakingStopInfo(IMessageBoxParent parent)
        {
            // "自動編集を中断しますか？"
            string message = m_stringLoader.GetString("PB_MSG_STOP_AUTO_EDITING_CONF");

            // Starts as None, but both branches below always overwrite it, so None is never
            // returned from this method.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            // With a parent, its WinForm is passed as the owner, so the box is modal to that
            // window. Without one, the overload with no owner is used and Windows picks the active
            // window.
            if (parent != null) {
                // Button2 makes No the default, so pressing Enter by reflex answers No and the
                // auto-edit is not stopped.
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            // Called on both branches, so it receives null when no parent was given. Whatever
            // Focus does with null is decided inside that class.
            FocusParentAffterShown.Focus(parent);
            // A Yes answer converts to MessageBoxResult.Yes; callers should test for Yes before
            // stopping the auto-edit.
            return m_Converter.ConverteForm(result);
        }


        //index: - 要SDK　［４０７２対応確認］++++++++++++++++++++++++++++++++++
        // 概要 ： タイムライン作成中に、マテリアルを追加したい場合のメッセージ任せる
        public static MessageBoxResult ShowAddMaterialStopInfo(IMessageBoxParent parent)
        {
            // "マテリアル追加を中断しますか？"
            string message = m_stringLoader.GetString("PB_MSG_STOP_ADD_MATERIAL_CONF");

            // Same button layout, icon and default as the auto-edit stop prompt, with No as
            // default. Only the resource key differs, so a Yes here asks the caller to stop adding
            // material.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 再編集の確認メッセージ
        public static MessageBoxResult ShowRevokeTimelineInfo(IMessageBoxParent parent)
        {
            // "再編集しますか？"
            string message = m_stringLoader.GetString("PB_MSG_REVOKE_AND_RUTURN_CONF");

            // Uses the same resource key as ShowDestroyTimeLine but a plain box with no tick. It
            // does not consult PBEnvironment.HiddenMessage, so it appears on every call even after
            // the user has silenced the checked version.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK　[架空プロジェクトで作るので、SDK確認不要 / 2009/03/02 ++++++++++++++++++++++++++++++++++
        // 概要 ： プロジェクト保存の表示
        // 注  ： インストーラから使なので、PbProjectMgrが生成仕切るまでは場所がここに
        public static MessageBoxResult ShowSaveProjectInfo(IMessageBoxParent parent)
        {
            // Chooses the wording by save history. A project that has never been saved gets the
            // new-project text (PB_MSG_SAVE_NEW_PROJECT_CONF); any other project gets
            // PB_MSG_SAVE_PROJECT_CONF. Both variants show the same three buttons, so callers must
            // handle Yes, No and Cancel whichever branch runs.
            if (PbProjectMgr.IsNeverSaved) {
                return ShowSaveProjectInfo2(parent);
            } else {
                return ShowSaveProjectInfo1(parent);
            }
        }
        // 過去に保存している場合のプロジェクト保存の表示メッセージ
        private static MessageBoxResult ShowSaveProjectInfo1(IMessageBoxParent parent)
        {
            // "プロジェクトを保存しますか？"
            string message = m_stringLoader.GetString("PB_MSG_SAVE_PROJECT_CONF");

            // YesNoCancel with Button1 makes Yes the default. Closing the box or pressing Esc
            // returns Cancel, which callers receive as MessageBoxResult.Cancel.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 一度も保存せずの場合の保存メッセージ
        private static MessageBoxResult ShowSaveProjectInfo2(IMessageBoxParent parent)
        {
            // "このプロジェクトをファイルに保存しますか？"
            string message = m_stringLoader.GetString("PB_MSG_SAVE_NEW_PROJECT_CONF");

            // Identical to ShowSaveProjectInfo1 apart from the resource key. Changes to buttons or
            // icon must be made in both variants, or the two save prompts will behave differently.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // VAIOじゃないかの警告ダイアログ
        public static MessageBoxResult ShowNotVAIOPCInfo(IMessageBoxParent parent)
        {
            // "お持ちのパソコンでは、ムービーストーリーの使用条件であるVAIOが確認できません"
            string message = m_stringLoader.GetString("PB_MSG_NOT_PELVOVAN");

            // MessageBoxIcon.Stop has the same value as Hand, which most error boxes here use, so
            // this box looks like any other error box. The only button is OK.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 他のユーザがもうPMBを使用中か用のダイアログ
        public static MessageBoxResult ShowAnotherUsingInfo(IMessageBoxParent parent)
        {
            // "現在、お使いのパソコンでは別のユーザが「ムービーストーリー」を使用しているため、ご利用できません。\n
            // ほかのユーザが終了するまで、お待ちください。"
            string message = m_stringLoader.GetString("PB_MSG_ANOTHER_USER_USING");

            // Shown with MessageBoxIcon.None, so the box has no icon even though it reports that
            // the program cannot be used right now.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // ゲストユーザだったら使用できないダイアログ
        public static MessageBoxResult ShowGuestUsingInfo(IMessageBoxParent parent)
        {
            // "ゲストユーザーではご利用いただけません。"
            string message = m_stringLoader.GetString("PB_MSG_GUEST_CANNOT_USE");

            // Error icon with a single OK button. The return value only confirms that the box was
            // closed.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        // VCEがないダイアログ
        public static MessageBoxResult ShowNoVCEfoundInfo(IMessageBoxParent parent)
        {
            // PMB_MSG_022
            // "エクスポートプログラム（VCE）が見つかりません。再インストールをお試しください"
            string message = m_stringLoader.GetString("PB_MSG_NO_EXPORTER_FOUND");

            // Exclamation rather than Hand, although the text reports a missing component. Callers
            // get OK back whichever way the box is dismissed.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // テンプレートプログラムがないダイアログ
        public static MessageBoxResult ShowTemplatesEmptyInfo(IMessageBoxParent parent)
        {
            // PMB_MSG_028
            // テンプレートプログラムが見つかりません。再インストールをお試しください。
            string message = m_stringLoader.GetString("PB_MSG_NO_TEMPLATES_FOUND");

            // Same Hand icon and OK-only layout as the other missing-component errors. The text is
            // loaded from PB_MSG_NO_TEMPLATES_FOUND.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 3d imge or movie プレビューが始め無理の場合
        public static MessageBoxResult Show3DPreviewStartError(IMessageBoxParent parent)
        {
            // "3Dムービーの再生開始を停止しました"
            string message = m_stringLoader.GetString("PB_MSG_CANNOT_PLAYBACK_3DMOVIE");

            // Reported with the error icon. The method only shows the text and does not stop any
            // preview itself.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK ++++++++++++++++++++++++++++++++++
        // 概要 ： ムービーを含むマテリアルが消失してたら警告を出す
        public static MessageBoxResult
        ShowProjectNotHasMovieMaterialMissingInfo(IMessageBoxParent parent)
        {
            // "マテリアルで参照しているファイルが存在しません。"
            string message = m_stringLoader.GetString("PB_MSG_MATERIAL_SP_MISSING");

            // Uses PB_MSG_MATERIAL_SP_MISSING. Its partner ShowProjectHasMovieMaterialMissingInfo
            // uses PB_MSG_MATERIAL_SP_ON_MOVIE_MISSING, and the caller chooses between the two.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }



        //index: - 不要SDK [単にメッセージを出すつー用事をするので、SDK確認不要/2009-02-24 ++++++++++++++++++++++++++++++++++
        // 概要 ： プロジェクトの言語は設定ファイールと違う時出すメッセージ
        public static MessageBoxResult ShowProjectFileLangErrorInfo(IMessageBoxParent parent)
        {
            // "大変申し訳ございませんが、作成したプロジェクトと設定ファイール内の言語の情報に差異があります。\n
            // 編集ファイールの保存ファイールに指定した言語で編集を開始しますよろしいでしょうか。"
            string message = m_stringLoader.GetString("PB_MSG_PROJECT_DIFF_LANG");

            // The loaded text ends with a question, but the box offers only OK. The value returned
            // therefore never differs by the user's choice.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[４０７２対応確認］任意のオーディオ選択しない時の警告処理++++++++++++++++++++++++++++++++++
        public static MessageBoxResult ShowBlackMusicNoneInfo(IMessageBoxParent parent)
        {
            // PMB_MSG_020
            // 「クリックして曲を選択してください」
            string message = m_stringLoader.GetString("PB_MSG_NO_AUDIO_SELECTED");

            // Exclamation icon, one OK button. The text is loaded from PB_MSG_NO_AUDIO_SELECTED.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        //index: - 要SDK　[４０７２対応確認］マテリアル追加出来なかったメッセージ処理++++++++++++++++++++++++++++++++++
        public static MessageBoxResult ShowAddMaterialErrorInfo(IMessageBoxParent parent)
        {
            // "マテリアルを読み込めません。ファイルが壊れている可能性があります。"
            string message = m_stringLoader.GetString("PB_MSG_MATERIAL_SP_CANNOT_READ");

            // Shares the error icon and OK-only layout with the other material errors. Only the
            // key PB_MSG_MATERIAL_SP_CANNOT_READ sets it apart.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        //index: - 要SDK　[４０７２対応確認］サンプルムービー再生出来なかったメッセージ処理
        public static MessageBoxResult ShowSampleMoviePreviewErrorInfo(IMessageBoxParent parent)
        {
            // "予期しないエラーが発生しました"
            string message = m_stringLoader.GetString("PB_MSG_UNEXPECTED_ERROR");

            // The key PB_MSG_UNEXPECTED_ERROR is also used by ShowUnKnownErrorInfo, so both
            // methods show exactly the same text.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        //index: - 要SDK　[４０７２対応確認］ビデオマテリアル再生できなかったメッセージ処理
        public static MessageBoxResult ShowMaterialPreviewErrorInfo(IMessageBoxParent parent)
        {
            // "ビデオ写真を再生することができませんでした"
            string message = m_stringLoader.GetString("PB_MSG_VIDEO_PLAY_ERROR");

            // Shows the text stored under PB_MSG_VIDEO_PLAY_ERROR with the error icon and OK only.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        //index: - 要SDK　[４０７２対応確認］ムービー作成できなかったメッセージ処理
        public static MessageBoxResult ShowMovieMakingErrorInfo(IMessageBoxParent parent)
        {
            // "予期しないエラーが発生しました"
            string message = m_stringLoader.GetString("PB_MSG_MOVIE_CREATE_ERROR");

            // The key here is PB_MSG_MOVIE_CREATE_ERROR, not the shared unexpected-error key, so
            // its wording can be changed apart from ShowUnKnownErrorInfo.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        //index: - 要SDK　[４０７２対応確認］タイムラインプレビュー出来なかったメッセージ処理
        public static MessageBoxResult ShowTimelinePreviewErrorInfo(IMessageBoxParent parent)
        {
            // "ムービールックを再生することができませんでした。"
            string message = m_stringLoader.GetString("PB_MSG_MOVIE_PLAY_ERROR");

            // Timeline preview failures use PB_MSG_MOVIE_PLAY_ERROR. The sample-movie preview
            // method above uses a different key.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        //index: - 要SDK　[４０７２対応確認］タイムラインエクスポートできなかったメッセージ処理
        public static MessageBoxResult ShowTimelineExportErrorInfo(IMessageBoxParent parent)
        {
            // "この動画ファイルをシェア中に問題が発生しました。"
            string message = m_stringLoader.GetString("PB_MSG_MOVIE_EXPORT_ERROR");

            // Export failure box with the error icon and OK only. The text is loaded from
            // PB_MSG_MOVIE_EXPORT_ERROR.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[４０７２対応確認］マテリアル変更出来なかったメッセージ処理
        public static MessageBoxResult ShowMaterialReplaceErrorInfo(IMessageBoxParent parent)
        {
            // "クリップを入れ替えることができませんでした。"
            string message = m_stringLoader.GetString("PB_MSG_CHANGE_MATERIALS_ERROR");

            // Shown when replacing clips fails. ShowMaterialReplaceCannotReadErrorInfo covers the
            // unreadable-file case with a separate key.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        //index: - 要SDK　[４０７２対応確認］テンプロットの挿入文字データないメッセージ処理
        public static MessageBoxResult ShowTemplateTilteCollectionEmptyInfo(IMessageBoxParent parent)
        {
            //  "編集可能な文字列がありません"
            string message = m_stringLoader.GetString("PB_MSG_NO_EDIT_TXT");

            // No icon is shown, which marks this as a notice rather than an error. The only button
            // is OK.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        //index: - 要SDK　[４０７２対応確認］ムービー作成中メッセージ処理
        public static MessageBoxResult ShowMovieCreatingInfo(IMessageBoxParent parent)
        {
            // "ムービー作成中です。しばらくお待ちください。"
            string message = m_stringLoader.GetString("PB_MSG_MOVIE_CREATING");

            // Another icon-less, OK-only notice. The method returns once the user closes the box
            // and does not wait for any movie work.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        //index: - 不要SDK　[プロジェクトファイルの読み込み単なるPbCore処理でSDK確認不要/2009-02-24 ++++++++++++++++++++++++++++++++++
        // 概要 ： プロジェクトファイルの読み込みたらエラーなメッセージ
        public static MessageBoxResult ShowProjectFileReadErrorInfo(IMessageBoxParent parent)
        {
            // "プロジェクトが壊れています。"
            string message = m_stringLoader.GetString("PB_MSG_PJ_CORRUPTED");

            // Corrupted-project error with the Hand icon. Only the key PB_MSG_PJ_CORRUPTED differs
            // from the neighbouring error boxes.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[プロジェクトファイルの読み込みだがSDKにある部分。準備出来てないのに読み込みし安い所うまくフォロー出来ない機能 / 2009-02-24 ++++++++++++++++++++++++++++++++++
        // 概要 ： プロジェクトファイルの作成失敗した時のエラーメッセージ
        public static MessageBoxResult ShowProjectFileCreateErrorInfo(IMessageBoxParent parent)
        {
            // Loads the text for a failed project-file creation. The steps below are the same
            // owner check, error icon and OK button as the other error boxes.
            string message = m_stringLoader.GetString("PB_MSG_CANNOT_CREATE_PJ_FILE");

            // As in every method here, both branches below overwrite this initial None.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }




        //index: - 要SDK　[４０７２対応確認］VCE起動出来ないメッセージ処理
        public static MessageBoxResult ShowCanNotConnectVCEInfo(IMessageBoxParent parent)
        {
            // "起動に失敗しました。エクスポートプログラム（VCE）を再インストールしてください"
            string message = m_stringLoader.GetString("PB_MSG_CANNOT_LAUNCH_EXPORTER");

            // Exporter launch failure, with the Hand icon. It is separate from ShowNoVCEfoundInfo,
            // which uses PB_MSG_NO_EXPORTER_FOUND and the Exclamation icon.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        /// <summary>
        /// Despite the name, the key loaded is PB_MSG_CANNOT_LAUNCH_IMPORTER. It follows the same
        /// owner-or-ownerless pattern, with the error icon and OK only.
        /// </summary>
        public static MessageBoxResult ShowNoVCIfoundInfo(IMessageBoxParent parent)
        {
            // "起動に失敗しました。インポートプログラム（VCI）を再インストールしてください"
            string message = m_stringLoader.GetString("PB_MSG_CANNOT_LAUNCH_IMPORTER");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[４０７２対応確認］BGM読み込み出来ないメッセージ処理
        public static MessageBoxResult ShowBackMusicCannotRead(IMessageBoxParent parent)
        {
            // "BGMを読み込むことができませんでした。"
            string message = m_stringLoader.GetString("PB_MSG_MOVIE_CREATE_CANNOT_READ_AUDIO");

            // The key PB_MSG_MOVIE_CREATE_CANNOT_READ_AUDIO is also used by
            // ShowBackMusicCannotCreateMovie, so both methods show the same text.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[４０７２対応確認］マテリアル 入れ替え出来ないメッセージ処理
        public static MessageBoxResult ShowMaterialReplaceCannotReadErrorInfo(IMessageBoxParent parent)
        {
            // "マテリアルを読み込めません。\nマテリアルファイルが壊れている可能性があります。"
            string message = m_stringLoader.GetString("PB_MSG_CHANGE_MATERIAL_S_CANNOT_READ");

            // Shown when a replacement material cannot be read. Its key,
            // PB_MSG_CHANGE_MATERIAL_S_CANNOT_READ, is separate from the add-material read error.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[４０７２対応確認］分類不明なエラーメッセージ処理
        public static MessageBoxResult ShowUnKnownErrorInfo(IMessageBoxParent parent)
        {
            // "予期しないエラーが発生しました。"
            string message = m_stringLoader.GetString("PB_MSG_UNEXPECTED_ERROR");

            // Catch-all error box. Its text comes from the same key as
            // ShowSampleMoviePreviewErrorInfo, so editing that resource changes both.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                        parent.WinForm, message, m_strTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                        message, m_strTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK　[プロジェクトファイルの読み込みだがSDKにある部分。準備出来てないのに読み込みし安い所うまくフォロー出来ない機能 / 2009-02-24 ++++++++++++++++++++++++++++++++++
        // 概要 ： ファイルは壊れているけど、プロジェクトの方で、音楽データ足りない場合のエラーメッセージ
        public static MessageBoxResult ShowProjectBlackMusicMissingInfo(IMessageBoxParent parent)
        {
            // "プロジェクト内で使用しているオーディオファイルが存在しません。"
            string message = m_stringLoader.GetString("PB_MSG_PJ_AUDIO_S_MISSING");

            // Missing-audio error for a loaded project, with the Hand icon and OK only.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　［４０７２対応確認］ムービーを含むマテリアルが消失してたら警告++++++++++++++++++++++++++++++++++
        public static MessageBoxResult
        ShowProjectHasMovieMaterialMissingInfo(IMessageBoxParent parent)
        {
            // "動画が含まれるマテリアルで参照しているファイルが存在しません。"
            string message = m_stringLoader.GetString("PB_MSG_MATERIAL_SP_ON_MOVIE_MISSING");

            // The counterpart to ShowProjectNotHasMovieMaterialMissingInfo. The buttons and icon
            // match; only the key differs.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[４０７２対応確認］エクスポート終わりました Movie Story　　のプロジェクトの場合
        public static MessageBoxResult ShowMP4ExportEndInfo(IMessageBoxParent parent)
        {
            // "エクスポートファイルを再生しますか？"
            string message = m_stringLoader.GetString("PB_MSG_PLAY_EXPORTED_FILE_S_CONF");

            // Unlike the other yes/no prompts, this one uses the Asterisk (information) icon and
            // Button1, so Enter answers Yes and plays the exported file.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[４０７２対応確認］VCE で　中止 Movie Story　　のプロジェクトの場合
        public static MessageBoxResult ShowMP4ExportStopInfo(IMessageBoxParent parent)
        {
            // "ファイルの出力を中止しますか？"
            string message = m_stringLoader.GetString("PB_MSG_CANCEL_FILE_OUTPUT");

            // No is the default, so an accidental Enter keeps the file output running.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[４０７２対応確認］VCE 保存出来ない時　Movie Story　　のプロジェクトの場合
        public static MessageBoxResult ShowMP4CannotCreateInfo(IMessageBoxParent parent)
        {
            // "ファイルを出力できませんでした"
            string message = m_stringLoader.GetString("PB_MSG_CANNOT_OUTPUT_FILE");

            // Output failure box with the Hand icon. Its text comes from
            // PB_MSG_CANNOT_OUTPUT_FILE.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK　[MPEG出力をホルダーを選択、決定するので、SDKは不要 / 2009-02-26 ++++++++++++++++++++++++++++++++++
        // 概要 ： ムービー作成用にディスクスペース出ない時のメッセージ
        // 注  ： 目次表示を気をつけて ： MPEG作成
        public static MessageBoxResult ShowMP4ExportSpaceNotEnoughInfo(IMessageBoxParent parent)
        {
            // With no current project there is nothing to report. The box is skipped and OK is
            // returned, as if the user had acknowledged it.
            if (PbProjectMgr.CurrentProject != null) {
                // "空き容量が不足しているため、「{0}」ドライブへのファイル出力を実施することができません。対象としているファイルより大きい空き容量を持つドライブを指定して、再度ファイル出力を行ってください。"
                string message = m_stringLoader.GetString("PB_MSG_FILE_OUTPUT_SPACE_ERROR");
                // Fills {0} with the first character of the output file name. For example,
                // MP4FileName "E:\Movies\a.mp4" gives "E", and the text names drive E. This
                // Substring is not inside a try, unlike the two methods below, so an empty or null
                // name throws out to the caller.
                message = string.Format(message, PbProjectMgr.MP4FileName.Substring(0, 1)); // PELVOVAN Media only need 1 char "c","d".

                // This is reached only when a project exists, so the drive letter above has
                // already been formatted in.
                System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

                if (parent != null) {
                    result = System.Windows.Forms.MessageBox.Show(
                        parent.WinForm, message, m_strTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                } else {
                    result = System.Windows.Forms.MessageBox.Show(
                        message, m_strTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                FocusParentAffterShown.Focus(parent);
                return m_Converter.ConverteForm(result);
            }
            // The no-project path. It is the only way this method returns without converting a
            // dialog result.
            return MessageBoxResult.OK;
        }


        //index: - 不要SDK　[webへアップロード場合、MPEG出力をホルダーを選択、決定するので、SDKは不要 / 2009-02-26 ++++++++++++++++++++++++++++++++++
        // 概要 ： ムービー作成用にディスクスペース出ない時のメッセージ
        // 注  ： 目次表示を気をつけて ： MPEG作成
        public static MessageBoxResult ShowWebMP4ExportSpaceNotEnoughInfo(IMessageBoxParent parent)
        {
            // "空き容量が不足しているため、「{0}」ドライブへのファイル出力を実施することができません。対象としているファイルより大きい空き容量を持つドライブを指定して、再度ファイル出力を行ってください。"
            string message = m_stringLoader.GetString("PB_MSG_FILE_OUTPUT_SPACE_ERROR");
            // Stays empty if the lookup below throws. In that case string.Format puts nothing
            // where {0} stands, and the box still appears.
            string strDriive = string.Empty;
            try {
                // Takes the drive letter of the temp folder. For example, "C:\Users\...\Temp\"
                // gives "C". The bare catch swallows any exception, so a failure here never stops
                // the message from being shown.
                strDriive = Path.GetTempPath().Substring(0, 1); // PELVOVAN Media only need 1 char "c","d".
            } catch {
            }
            // Runs even when strDriive is still empty, so the resource text must tolerate an empty
            // {0}.
            message = string.Format(message, strDriive);

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK　[MPEG出力をホルダーを選択、決定するので、SDKは不要 / 2009-02-26 ++++++++++++++++++++++++++++++++++
        // 概要 ： ムービー作成用にディスクスペース出ない時のメッセージ
        // 注  ： 目次表示を気をつけて ： MPEG作成
        public static MessageBoxResult ShowFileExportSpaceNotEnoughInfo(IMessageBoxParent parent)
        {
            // "空き容量が不足しているため、「{0}」ドライブへのファイル出力を実施することができません。対象としているファイルより大きい空き容量を持つドライブを指定して、再度ファイル出力を行ってください。"
            string message = m_stringLoader.GetString("PB_MSG_FILE_OUTPUT_SPACE_ERROR");
            // Same fallback as the web variant: an empty drive letter if the export folder cannot
            // be read.
            string strDriive = string.Empty;
            try {
                // Reads the drive from PBEnvironment.ExporteFolder. A null or empty folder string
                // throws inside the try, so the message shows an empty drive instead of failing.
                strDriive = PBEnvironment.ExporteFolder.Substring(0, 1); // PELVOVAN Media only need 1 char "c","d".
            } catch {
            }
            // Formats the drive letter, or nothing, into {0} of the same resource text used by the
            // two methods above.
            message = string.Format(message, strDriive);

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK [最大limitを決っている、SDK確認不要 / 2009-02-24 ++++++++++++++++++++++++++
        // 概要 ： 上限超えて、写真直インポート場合のメッセージ
        // 注  ： 冗長 ：PMB_MSG_011
        public static MessageBoxResult ShowMaterialBeyondInfo(IMessageBoxParent parent)
        {
            // "ビデオ写真の表示上限数を超えたため、追加できません。ビデオ写真は最大{0}まで表示できます。"
            string message = m_stringLoader.GetString("PB_MSG_MATERIAL_SP_CANNOT_ADD_REACHED_MAX_NUM");
            // MaterialMax fills {0}. If it were 500, the text would give 500 as the limit. The
            // value is read at call time, so later changes to the limit appear in the message.
            message = string.Format(message, PBEnvironment.MaterialMax);

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK [最大limitを決っている、SDK確認不要 / 2009-02-24 ++++++++++++++++++++++++++
        // 概要 ： 写真とビ川プログラムともに上限超えたら　マテリアル追加の場合のメッセージ
        // 注  ： PMB_MSG_009
        public static MessageBoxResult ShowMaterialBeyondWithExporterInfo(int count, IMessageBoxParent parent)
        {
            // "その他のマテリアルは表示上限数を超えたため追加できませんでした。マテリアルは最大{0}まで表示できます。"
            string message = m_stringLoader.GetString("PB_MSG_MATERIAL_S_CANNOT_ADD_ALREADY_MAX_NUM");
            // Here the limit comes from the caller's count argument instead of
            // PBEnvironment.MaterialMax. Callers must pass the number they want shown.
            message = string.Format(message, count);

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK　[SDK確認不要 / 2009-02-27 ++++++++++++++++++++++++++++++++++
        // 概要 ： トレーにある全てのタイプのマテリアルが同じ時　修正ボタ押した時のメッセージ
        // 注  ： 冗長 ：PMB_MSG_010
        public static MessageBoxResult ShowAllMaterialInTrayInfo(IMessageBoxParent parent)
        {
            // "マテリアルは追加済です。"
            string message = m_stringLoader.GetString("PB_MSG_MATERIAL_SP_ALREADY_ADDED");

            // Icon-less, OK-only notice. Its text comes from PB_MSG_MATERIAL_SP_ALREADY_ADDED.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[SDKにカウントしたフォルダがあるは対処必要 / 2009-02-27 ++++++++++++++++++++++++++++++++++
        // 概要 ： マテリアル追加したら、中に何をない場合のメッセージ
        public static MessageBoxResult ShowDragEmptyFolder(IMessageBoxParent parent)
        {
            // "ビデオ写真のないフォルダは取り込まれません。"
            string message = m_stringLoader.GetString("PB_MSG_ADD_EMPTY_FOLDER");

            // Icon-less notice shown for a folder that yields nothing to import. The method only
            // informs; it does not stop any import itself.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK [誘導文だけです、SDK確認不要 / 2009-02-27 +++++++++++++++++++++++++++++++
        // 概要 ： ムービー作成中メッセージ
        public static MessageBoxResult ShowMovieExportingInfo(IMessageBoxParent parent)
        {
            // "ムービー出力しています。しばらくお待ちください。"
            string message = m_stringLoader.GetString("PB_MSG_MOVIE_SIMPLE_EXPORTING");

            // Icon-less notice for an export in progress, with a single OK button.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK [DPI縮小率設定イスがチェックして、止める処理、SDK確認不要 / 2009-02-24 +++++++++++++++++++++++++++++++
        // 概要 ： DPI拡大を検出し、起動を確認します。
        // 注  ： 起動時にのみ使用します。
        // 注  ： プロジェクト準備前なので、SDK問い合わせはしません。
        public static MessageBoxResult ShowLargeDPIInfo(IMessageBoxParent parent)
        {
            // "PCの「画面のプロパティ」にて、縮小率を100%に設定されていないため、正常に動作しない可能性があります。\n
            // 続行しますよろしいでしょうか。"
            string message = m_stringLoader.GetString("PB_MSG_LARGE_DPI_SCALE_LAUNCH_CONF");

            // Default Button2 makes No the default answer at startup. Callers should treat
            // anything other than Yes as a refusal to continue.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK [解像度設定をチェックして、止める処理、SDK確認不要 / 2009-02-24 +++++++++++++++++++++++++++++++
        // 概要 ： 解像度が小さいことを検出し、起動を確認します。
        // 注  ： 起動時にのみ使用します。
        // 注  ： プロジェクト準備前なので、SDK問い合わせはしません。
        public static MessageBoxResult ShowSmallScreenInfo(IMessageBoxParent parent)
        {
            // "お使いのパソコンの解像度が小さいため、動作が保障できません（推奨解像度１０２４×７６８）。\n
            // このま起動しますか?"
            string message = m_stringLoader.GetString("PB_MSG_SMALL_SCREEN_RES_LAUNCH_CONF");

            // Same layout as the DPI prompt: Yes continues, and No is the default. Only the
            // resource key differs.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK [上限超えて、縮小メッセージ / SDK確認不要 2009-02-24 ++++++++++++++++++++++++++++++++++
        // 概要 ： 拡大終わると、状態を戻ります場合表示内容がなくなります
        public static MessageBoxResult ShowThumbnailMaxInfo(IMessageBoxParent parent)
        {
            // "表示上限数を超えたため、表示内容を拡大できません。"
            string message = m_stringLoader.GetString("PB_MSG_CANNOT_EXPAND_VIDEO_THUMB_MAX_NUM");

            // Error icon, OK only. Its text comes from PB_MSG_CANNOT_EXPAND_VIDEO_THUMB_MAX_NUM.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - プロジェクトの時間は多すぎ時　SDk情報が必要　プロジェクトの情報を取る方法
        public static MessageBoxResult ShowMovieLengthError(IMessageBoxParent parent, int min, int sec)
        {
            // "ムービーが最大時間を超えています。最大時間以下にして再度出力を行ってください。"
            string message = string.Format(m_stringLoader.GetString("PB_MSG_MOVIE_LENGTH_ERROR"), sec, min);

            // The format call above passes sec as {0} and min as {1}. For example, min 15 and sec
            // 30 put 30 where {0} stands and 15 where {1} stands, so the resource text must use
            // its placeholders in that order.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[４０７２対応確認］VCE 大丈夫決っている　新しいVCEが欲しい
        public static MessageBoxResult ShowVCEVersionError(IMessageBoxParent parent)
        {
            // "使用しているエクスポートプログラム（VCE）のバージョンが古いため、ムービー出力できません。最新のVCE をインストールしてください。"
            string message = m_stringLoader.GetString("PB_MSG_OLD_EXPORTER");

            // Icon-less box for an exporter whose version is too old. The method only informs;
            // callers decide whether to stop the output.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        //index: - 不要SDK [最大limitを決っている、SDK確認不要 / 2009-02-24 ++++++++++++++++++++++++++
        // 概要 ： 入るパースを存在出ない場合のメッセージ
        public static MessageBoxResult ShowInputPathError(IMessageBoxParent parent, string path)
        {
            // "指定されたパスのコンテナが存在しません。" + '\n' + path
            string message = string.Format(m_stringLoader.GetString("PB_MSG_CANNOT_FIND_CONTAINER"), path);

            // The caller's path fills {0}. string.Format writes a null argument as empty text, so
            // a null path gives the message without a path instead of throwing.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK [最大limitを決っている、SDK確認不要 / 2009-02-24 ++++++++++++++++++++++++++
        // 概要 ： 指定入力列のサイズは超え時のメッセージ
        // 注  ： 冗長 ：PMB_MSG_024
        public static MessageBoxResult ShowMaxPathOverInfo(IMessageBoxParent parent)
        {
            // "パスの長さが規定を超えたため、パスが正しく処理できません。"
            string message = m_stringLoader.GetString("PB_MSG_MAX_PATH_OVER");

            // Hand icon, OK only. Shown for over-long paths with the text from
            // PB_MSG_MAX_PATH_OVER.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　［４０７２対応確認］ラベル名を入力してもいいと言う話
        public static MessageBoxResult ShowInputLabelNameInfo(IMessageBoxParent parent)
        {
            // "ラベル名を入力してください。"
            string message = m_stringLoader.GetString("PB_MSG_PLEASE_INPUT_A_LABEL_NAME");

            // Icon-less prompt asking for a label name. Returning from it does not imply that a
            // name was entered.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK [最大limitを決っている、SDK確認不要 / 2009-02-24 ++++++++++++++++++++++++++

        public static MessageBoxResult ShowConfirmCreatFolderInfo(IMessageBoxParent parent)
        {
            // "出力先のフォルダがないようです。" + '\n' + "新規に作りますか?"
            string message = m_stringLoader.GetString("PB_MSG_CONFIRM_CREATE_AN_OUTPUT_FOLDER");

            // No is the default, so a folder is only created after an explicit Yes. Callers
            // receive MessageBoxResult.Yes or No.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK　[単にメッセージを出すつー用事をするので、SDK確認不要/2009-02-24 ++++++++++++++++++++++++++++++++++
        public static MessageBoxResult ShowCantCreatFolderInfo(IMessageBoxParent parent)
        {
            // "指定されたフォルダの作成に失敗しました。"
            string message = m_stringLoader.GetString("PB_MSG_CANT_CREATE_AN_OUTPUT_FOLDER");

            // Error box for a failed folder creation, with a single OK button.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK　[難しくしてが、 メッセージを出すのだけ / 2009-02-24 ++++++++++++++++++++++++++++++++++
        // 概要 ： ディスクスペースなくなる場合のメッセージ
        public static MessageBoxResult ShowConfirmNotEnoughSpaceInfo(IMessageBoxParent parent, string strDrive)
        {
            // "出力先ドライブ[{0}]の空き容量が不足しています。" + '\n' + "ビデオファイルを出力しますか?"
            string message = string.Format(m_stringLoader.GetString("PB_MSG_CONFIRM_NOT_ENOUGH_MEMORY_FILE_OUTPUT"), strDrive);

            // strDrive fills {0}. Passing "D" gives the drive D in the text. The box asks Yes/No
            // with No as default, so output goes ahead only after an explicit Yes.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK　[単にメッセージを出すつー用事をするので、SDK確認不要/2009-02-24 ++++++++++++++++++++++++++++++++++
        public static MessageBoxResult ShowConfirmAbortingOutputInfo(IMessageBoxParent parent)
        {
            // "ファイルの出力を中止しますか"
            string message = m_stringLoader.GetString("PB_MSG_CONFIRM_ABORTING_FILE_OUTPUTTING");

            // Same buttons and No default as ShowMP4ExportStopInfo, but with a different key
            // (PB_MSG_CONFIRM_ABORTING_FILE_OUTPUTTING).
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： ファイルアイトム異常検知場合、ハードファイルリトライ帰る場合のメッセージ
        public static MessageBoxResult ShowConfirmOutputHDFileInfo(IMessageBoxParent parent)
        {
            // "ハードディスク上に再度出力を行います。よろしいですか？"
            string message = m_stringLoader.GetString("PB_MSG_CONFIRM_OUTPUTTING_HD_FILES");

            // No default button is passed, so the Windows Forms default of Button1 applies and
            // Enter answers Yes to outputting to the hard disk again.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        // 概要 ： ラベルを選択してくださいメッセージ
        // 注  ： 冗長 ：PMB_MSG_027
        public static MessageBoxResult ShowSelectLabelInfo(IMessageBoxParent parent)
        {
            // "ラベルを選択してください。"
            string message = m_stringLoader.GetString("PB_MSG_PLEASE_SELECT_LABEL");

            // Icon-less reminder with OK only. Its text comes from PB_MSG_PLEASE_SELECT_LABEL.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        /// <summary>
        /// Error box for an output folder that cannot be selected, following the usual pattern of
        /// owner check, Hand icon and OK.
        /// </summary>
        public static MessageBoxResult ShowOutputFolderInvalidInfo(IMessageBoxParent parent)
        {
            // "出力先のフォルダを選択できません。"
            string message = m_stringLoader.GetString("PB_MSG_CANNOT_SELECT_OUTPUT_FOLDER");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[４０７２対応確認］CTD バージョンの確認出ない場合
        public static MessageBoxResult ShowTorontoVersionErrorInfo(IMessageBoxParent parent)
        {
            // "使用しているオンラインメディア編集ソフト(CTD)のバージョンが古いため、機能によっては利用できない可能性があります。最新のCTD をインストールしてください。"
            string message = m_stringLoader.GetString("PB_MSG_OLD_CTD");

            // Exclamation rather than Hand: the text says some functions may not work, not that
            // the operation failed.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　［４０７２対応確認］CTD を起動できなかった場合
        public static MessageBoxResult ShowStartTorontoErrorInfo(IMessageBoxParent parent)
        {
            // "オンラインメディア編集ソフト(CTD)を起動できませんでした。再インストールしてください。"
            string message = m_stringLoader.GetString("PB_MSG_CANT_LAUNCH_CTD");

            // Launch failure for the CTD program, with the Hand icon and OK only.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }


        //index: - 不要SDK　[単にメッセージを出すつー用事をするので、SDK確認不要/2009-02-24 ++++++++++++++++++++++++++++++++++
        public static MessageBoxResult ShowFileUploadStopInfo(IMessageBoxParent parent)
        {
            // "ファイルの送信を中止しますか"
            string message = m_stringLoader.GetString("PB_MSG_CONFIRM_ABORTING_FILE_UPLOAD");

            // Yes stops the upload, and No is the default, so the transfer continues unless the
            // user explicitly confirms.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　[４０７２対応確認］アップロード出来なかったメッセージ処理
        public static MessageBoxResult ShowCannotUploadInfo(IMessageBoxParent parent)
        {
            // "ネットワークに接続されていないか、出力したファイルが削除されているため、アップロードに失敗しました。"
            string message = m_stringLoader.GetString("PB_MSG_NET_CANT_UPLOAD");

            // Error icon, OK only. Its text comes from PB_MSG_NET_CANT_UPLOAD.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //LocationOfCJWindow で使われてた
        public static MessageBoxResult ShowIsOrNotDestroyTimeLine(IMessageBoxParent parent, out  bool IsChecked)
        {
            // Bit 1 of HiddenMessage records an earlier ticked Yes. For example, HiddenMessage 5
            // gives 5 & 1 = 1, so Yes is returned at once with IsChecked true and no box; a value
            // of 4 gives 0, so the box is shown. The out parameter must be assigned before this
            // early return.
            if ((PBEnvironment.HiddenMessage & 1) == 1) {
                IsChecked = true;
                return MessageBoxResult.Yes;
            }

            // When the bit is clear, the call is handed to ShowDestroyTimeLine, which sets
            // IsChecked and may set the bit.
            return ShowDestroyTimeLine(parent, out IsChecked);
        }

        // TrayControl.cs, FxSelect.cs, MaterialSelect.cs で使われてた
        public static MessageBoxResult ShowDestroyTimeLine(IMessageBoxParent parent, out bool IsChecked)
        {
            // "再編集しますか？"
            // 展開したマテリアル等を再び入れ替えるための確認文
            string message = m_stringLoader.GetString("PB_MSG_REVOKE_AND_RUTURN_CONF");

            // This method never tests bit 1 itself, so callers that call it directly see the box
            // every time. Only the ShowIsOrNotDestroyTimeLine path skips it.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                // The checked box takes parent.WPFWindow as owner, not the WinForm used by the
                // plain boxes. The IMessageBoxParent passed in must provide both for the different
                // methods to work.
                result = CheckedMessageBox.ShowCheckedMessageBox(
                    parent.WPFWindow,
                    message, m_strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, out IsChecked);
            } else {
                // With no parent, the overload without an owner argument is used.
                result = CheckedMessageBox.ShowCheckedMessageBox(
                    message, m_strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, out IsChecked);
            }

            // The choice is remembered only when the answer is Yes and the box is ticked. A ticked
            // No sets nothing, which is why the skip path in ShowIsOrNotDestroyTimeLine can always
            // return Yes.
            if (result == System.Windows.Forms.DialogResult.Yes) {
                if (IsChecked == true) {
                    // The OR keeps the other bits. For example, 4 | 1 = 5, so an earlier silenced
                    // preview notice stays silenced.
                    PBEnvironment.HiddenMessage |= 1;
                }
            }

            // Focus is requested before converting, but after the flag update, so the flag is
            // already stored when control returns to the caller's window.
            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        /// <summary>
        /// Bit 8 silences this upload notice. For example, HiddenMessage 9 gives 9 &amp; 8 = 8, so
        /// Yes is returned with IsChecked true and nothing is shown.
        /// </summary>
        public static MessageBoxResult ShowUploadCautionMessage(IMessageBoxParent parent, out bool IsChecked)
        {
            if ((PBEnvironment.HiddenMessage & 8) == 8) {
                IsChecked = true;
                return MessageBoxResult.Yes;
            }

            // "公開範囲をより限定したい場合には、ログイン画面の関連事業者メンバーの登録を行ってください。"
            string message = m_stringLoader.GetString("D_SLGIN_STR_01");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                // ShowCheckedOKMessageBox is given only an OK button, while the check below
                // records the tick only when the result is Yes.
                result = CheckedMessageBox.ShowCheckedOKMessageBox(
                    parent.WPFWindow,
                    message, m_strTitle, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, out IsChecked);
            } else {
                // Unlike ShowDestroyTimeLine, the no-parent branch passes an explicit null owner
                // to the same method instead of calling a different overload.
                result = CheckedMessageBox.ShowCheckedOKMessageBox(
                    null, message, m_strTitle, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, out IsChecked);
            }

            if (result == System.Windows.Forms.DialogResult.Yes) {
                if (IsChecked == true) {
                    // Sets bit 8 while keeping the others. For example, 1 | 8 = 9.
                    PBEnvironment.HiddenMessage |= 8;
                }
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        /// <summary>
        /// min fills {0} and sec fills {1}. For example, min 10 and sec 0 give 10 minutes and 0
        /// seconds. No is the default, so the upload continues only after an explicit Yes.
        /// </summary>
        public static MessageBoxResult ShowUploadWarningMessage(IMessageBoxParent parent, uint min, uint sec)
        {
            // 動画アップロード確認文
            string message = m_stringLoader.GetString("D_SLGIN_STR_03");
            message = string.Format(message, min, sec);

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = CustomMessageBox.ShowCustomMessageBox(
                    parent.WPFWindow,
                    message, m_strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

            } else {
                // Without a parent, the application's main WPF window becomes the owner. This
                // needs a running WPF Application, because Application.Current is null otherwise.
                result = CustomMessageBox.ShowCustomMessageBox(
                    System.Windows.Application.Current.MainWindow,
                    message, m_strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        /// <summary>
        /// Reads the text through GlobalStringLoader at call time instead of the cached loader.
        /// AppNames fills {0}, and a null value shows as empty text.
        /// </summary>
        public static MessageBoxResult ShowNotUpdataAllMessage(IMessageBoxParent parent, string AppNames)
        {
            string message = string.Format(PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_NOT_UPDATA_ALL"), AppNames);

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        /// <summary>
        /// Exclamation icon, OK only. Its text comes from PB_MSG_LONG_BGM_SELECTED.
        /// </summary>
        public static MessageBoxResult ShowTrackMaxLimitMessage(IMessageBoxParent parent)
        {
            // "設定中のバックグラウンドミュージック(BGM)の時間が編集ソフトの時間上限を超えていましたので、ムービー編集画面で時間を制限して表示しています。"
            string message = m_stringLoader.GetString("PB_MSG_LONG_BGM_SELECTED");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK[単にメッセージを出すつー用事をするので、SDK確認不要/2009-02-24 ++++++++++++++++++++++++++++++++++
        public static MessageBoxResult Show3DTo2DCheckBoxWaringMessage(IMessageBoxParent parent)
        {
            // "3Dディスクに出力する場合は、この設定は無効となります。"
            string message = m_stringLoader.GetString("PB_MSG_CANT_2D_DUE_TO_MVC_OUTPUT");

            // OK-only warning with the Exclamation icon, using PB_MSG_CANT_2D_DUE_TO_MVC_OUTPUT.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK　 ["ファイルアップロード場合外部容量足りない場合のメッセージ
        public static MessageBoxResult ShowWebSpaceNotEnoughWaringMessage(IMessageBoxParent parent)
        {
            // "アップロード先の空き容量が不足しています。ビデオファイルの容量を減らして、再度アップロードを行ってください。"
            string message = m_stringLoader.GetString("PB_MSG_FILE_UPLOAD_SPACE_ERROR");

            // Exclamation icon and OK only for an upload target that lacks space. No drive or size
            // is formatted in.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 不要SDK[単にメッセージを出すつー用事をするので、SDK確認不要/2009-02-24 ++++++++++++++++++++++++++++++++++
        public static MessageBoxResult ShowMVCWaringMessage(IMessageBoxParent parent, out  bool IsChecked)
        {
            // Bit 16 silences this warning. For example, HiddenMessage 17 gives 17 & 16 = 16, so
            // the method returns Yes with IsChecked true.
            if ((PBEnvironment.HiddenMessage & 16) == 16) {
                IsChecked = true;
                return MessageBoxResult.Yes;
            }

            string message = m_stringLoader.GetString("PB_MSG_INPUT_MVC");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                // Uses the icon-bearing checked box with OK only and the WPF window as owner.
                result = CheckedMessageBox.ShowCheckedIconMessageBox(
                    parent.WPFWindow,
                    message, m_strTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, out IsChecked);
            } else {
                // With no parent, null is passed as the owner.
                result = CheckedMessageBox.ShowCheckedIconMessageBox(
                    null,
                    message, m_strTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, out IsChecked);
            }

            if (result == System.Windows.Forms.DialogResult.Yes) {
                if (IsChecked == true) {
                    // The bit is stored only when the dialog's result is Yes and the tick is set.
                    // The OR leaves all other bits unchanged.
                    PBEnvironment.HiddenMessage |= 16;
                }
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： プレビュー画質についての案内 (shown once at the first preview; its tick is HiddenMessage bit 4)
        public static MessageBoxResult ShowExcuseAboutPreviewMessage(IMessageBoxParent parent, ref bool IsChecked)
        {
            // Bit 4 marks the preview-quality notice as already seen. IsChecked is a ref
            // parameter, but the method always writes it, either here or through the out argument
            // below, so the caller's incoming value is never read.
            if ((PBEnvironment.HiddenMessage & 4) == 4) {
                IsChecked = true;
                return MessageBoxResult.Yes;
            }

            string message = m_stringLoader.GetString("PB_MSG_PREVIEW_QUALITY_INFO");

            // One call covers both cases by choosing the owner inline: the parent's WPF window, or
            // null.
            System.Windows.Forms.DialogResult result = CheckedMessageBox.ShowCheckedIconMessageBox(
                (parent != null) ? parent.WPFWindow : null,
                message, m_strTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, out IsChecked);

            // The same rule as the other checked prompts, written as one condition: only a Yes
            // with the tick set stores bit 4. For example, 0 | 4 = 4.
            if (result == System.Windows.Forms.DialogResult.Yes && IsChecked == true) {
                PBEnvironment.HiddenMessage |= 4;
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　3D機器表示の情報
        public static MessageBoxResult Show3DPanelInitializeInfo(IMessageBoxParent parent)
        {
            // "3D描画エンジンを初期化します。よろしいですか？"
            string message = PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_PREV_PREP_PELVOVAN3DPANEL");

            // OKCancel: closing the box or pressing Esc returns Cancel, so callers should start
            // initialization only on OK.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　3D機器未対応のメッセージ
        public static MessageBoxResult Show3DPanelNotInitializedInfo(IMessageBoxParent parent)
        {
            // "3D描画エンジンが初期化されませんでした。\n3D機器での確認はできません。\nもう一度初期化のボタンから、初期化を行ってください。"
            string message = PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_PREV_INIT_PELVOVAN3DPANEL");

            // Reads the key through GlobalStringLoader at each call. The box is icon-less with OK
            // only.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　3D Vision 初期化の情報
        public static MessageBoxResult Show3DVisionInitializeInfo(IMessageBoxParent parent)
        {
            // No comment in the file records this text; it comes from PB_MSG_PREV_PREP_3DVISION
            // and asks OK or Cancel like the 3D panel prompt.
            string message = PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_PREV_PREP_3DVISION");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ：　3D機器未対応のメッセージ
        public static MessageBoxResult Show3DVisionNotInitializedInfo(IMessageBoxParent parent)
        {
            // Icon-less, OK-only counterpart to the initialization prompt above, loaded from
            // PB_MSG_PREV_INIT_3DVISION.
            string message = PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_PREV_INIT_3DVISION");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　コンテンツが見つからない時のメッセージ
        public static MessageBoxResult ShowPortDisconnectInfo(IMessageBoxParent parent)
        {
            // Offers OK and Cancel although the name suggests a plain notice. Callers receive
            // either answer, and Cancel also results from closing the box.
            string message = PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_CONTENT_NOT_FOUND");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　3D設定完了のお知らせをメッセージ
        public static MessageBoxResult ShowAdvancedSettingsInfo(IMessageBoxParent parent)
        {
            // Icon-less, OK-only notice loaded from PB_MSG_AUTO_CALIBRATION_DONE.
            string message = PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_AUTO_CALIBRATION_DONE");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　BGM表示上限数超えのメッセージ
        public static MessageBoxResult ShowMusicMaxNumberInfo(IMessageBoxParent parent)
        {
            // "表示上限数を超えているため、編集画面では制限数までの表示となります。"
            string message = PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_LIMIT_DISPLAY_BGM_MAX_NUMBER");

            // Exclamation icon, OK only. The method does not enforce the limit; it only reports
            // it.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　［４０７２対応確認］BGM不足場合
        public static MessageBoxResult ShowBackMusicMissing(IMessageBoxParent parent)
        {
            // Loads PB_MSG_CANT_OPERATE_VIDEOPHOTO_DELETE_OR_MOVE_2, the second of two related
            // keys. ShowMaterialDelete uses the one without the suffix.
            string message = m_stringLoader.GetString("PB_MSG_CANT_OPERATE_VIDEOPHOTO_DELETE_OR_MOVE_2");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　簡単作成項目を削除メッセージ
        public static MessageBoxResult ShowProjectDeleteInfo(IMessageBoxParent parent, out bool IsChecked)
        {
            // Bit 64 silences this delete prompt. For example, HiddenMessage 65 gives 65 & 64 =
            // 64, so Yes is returned without asking.
            if ((PBEnvironment.HiddenMessage & 64) == 64) {
                IsChecked = true;
                return MessageBoxResult.Yes;
            }

            string message = m_stringLoader.GetString("PB_MSG_DELETE_SHORTMOVIE");

            // No is the default on both branches, so a deletion needs an explicit Yes.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = CheckedMessageBox.ShowCheckedMessageBox(
                    parent.WPFWindow,
                    message, m_strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, out IsChecked);
            } else {
                result = CheckedMessageBox.ShowCheckedMessageBox(
                    message, m_strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, out IsChecked);
            }

            // Here focus is requested before the flag update, the reverse of ShowDestroyTimeLine.
            // The order has no effect on the value stored in HiddenMessage.
            FocusParentAffterShown.Focus(parent);

            if (result == System.Windows.Forms.DialogResult.Yes) {
                if (IsChecked == true) {
                    // A ticked Yes stores bit 64. For example, 1 | 64 = 65.
                    PBEnvironment.HiddenMessage |= 64;
                }
            }

            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　簡単作成項目削除できなかったメッセージ
        public static MessageBoxResult ShowCanNotDelteInfo(IMessageBoxParent parent)
        {
            // "簡単作成項目のファイルを削除する権限がありませんでした。削除できたファイルは削除しましたので、\n
            // 可能であれば簡単作成項目のフォルダを直接ご確認ください。"
            string message = PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_CANT_DELETE_SHORTMOVIE_NO_ACCESS_RIGHT");

            // Exclamation icon, OK only. Its text comes from
            // PB_MSG_CANT_DELETE_SHORTMOVIE_NO_ACCESS_RIGHT.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　履歴読み込み失敗メッセージ
        public static MessageBoxResult ShowCanNotReadXml(IMessageBoxParent parent)
        {
            // "履歴データが壊れているか、指定した履歴へのアクセス権がありません。"
            string message = PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_CANT_LOAD_SHORTMOVIE_BROKEN_HISTORY");

            // Reports a history that could not be read, with the text from
            // PB_MSG_CANT_LOAD_SHORTMOVIE_BROKEN_HISTORY.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　削除後の履歴保存失敗メッセージ
        public static MessageBoxResult ShowCanNotWriteXml(IMessageBoxParent parent)
        {
            // "簡単作成項目は削除されましたが、履歴の保存に失敗しました。エクスプローラ等で、簡単作成項目のファイルを直接ご確認ください。"
            string message = PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_SUCCESS_DELETE_SHORTMOVIE_BUT_CANT_LOAD_SHORTMOVIE_BROKEN_HISTORY");

            // Shown after a deletion whose history save failed. The method only informs and does
            // not retry the save.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　履歴更新失敗メッセージ
        public static MessageBoxResult ShowCanNotUpdateXml(IMessageBoxParent parent, string strXmlpath)
        {
            // strXmlpath fills {0}, so the user sees which history file could not be updated. A
            // null path shows as empty text.
            string message = string.Format(PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_CANT_UPDATE_HISTORY"), strXmlpath);

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　タイムライン削除場合のメッセージ
        public static MessageBoxResult ShowDestroyTimelineInfo(IMessageBoxParent parent, out bool IsChecked)
        {
            // Bit 256 silences this prompt. For example, HiddenMessage 257 gives 257 & 256 = 256,
            // so Yes is returned with IsChecked true and nothing is shown.
            if ((PBEnvironment.HiddenMessage & 256) == 256) {
                IsChecked = true;
                return MessageBoxResult.Yes;
            }

            // "現在お使いの簡単作成は、削除され作成したタイムラインは無効となります。\n
            // 簡単作成から作り直しますか?"
            string message = m_stringLoader.GetString("PB_MSG_REMAKE_SHORTMOVIE");

            // No is the default below, so the short movie is discarded only after an explicit Yes.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = CheckedMessageBox.ShowCheckedMessageBox(
                    parent.WPFWindow,
                    message, m_strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, out IsChecked);
            } else {
                result = CheckedMessageBox.ShowCheckedMessageBox(
                    message, m_strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, out IsChecked);
            }

            FocusParentAffterShown.Focus(parent);

            if (result == System.Windows.Forms.DialogResult.Yes) {
                if (IsChecked == true) {
                    // A ticked Yes stores bit 256. For example, 1 | 256 = 257, and bit 1 stays
                    // set.
                    PBEnvironment.HiddenMessage |= 256;
                }
            }

            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK[最大limitを決っている、SDK確認不要 /  2009-02-24 ++++++++++++++++++++++++++
        // 概要 ： 上限超えて、 行わないメッセージ
        public static MessageBoxResult ShowMaterialBeyondMaxInfo(IMessageBoxParent parent)
        {
            // "表示上限数を超えているため、追加できません。オブジェクトは最大{0}まで表示できます。"
            string message = m_stringLoader.GetString("PB_MSG_LIMIT_DISPLAY_VIDEOPHOTO_MAX_NUMBER");
            // Like ShowMaterialBeyondInfo, this fills {0} from PBEnvironment.MaterialMax at call
            // time, but it uses a different key.
            message = string.Format(message, PBEnvironment.MaterialMax);

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　［４０７２対応確認］マテリアル削除出ない場合のメッセージ
        public static MessageBoxResult ShowMaterialDelete(IMessageBoxParent parent)
        {
            // Reads PB_MSG_CANT_OPERATE_VIDEOPHOTO_DELETE_OR_MOVE through GlobalStringLoader, then
            // shows it with the Exclamation icon and OK only.
            string message = PbResource.StringLoader.GlobalStringLoader.GetString("PB_MSG_CANT_OPERATE_VIDEOPHOTO_DELETE_OR_MOVE");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK critical Information [削除の情報を出すのは、マテリアルの数分必要 / 2009-02-26 ++++++++++++++++++++++++++++++++++
        public static MessageBoxResult ShowDeleteMaterialError(IMessageBoxParent parent, int materialCount, out bool IsChecked)
        {
            IsChecked = true;
            return MessageBoxResult.None;
        }

        // 概要 ： プロジェクトの時、止めるのメッセージ
        // 注 ： 呼出し先 ： 目次:プロジェクトフレイム停止
        public static MessageBoxResult ShowStopProjectLoading(IMessageBoxParent parent)
        {
            // "プロジェクトのロードを中断しますか？"
            string message = m_stringLoader.GetString("PB_MSG_CANCEL_PROJECT_LOAD");

            // No is the default, so project loading goes on unless the user explicitly answers
            // Yes.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　オーディオプレイ場合のメッセージ
        // 呼出先命令で： PreviewItemDraw.cs
        public static MessageBoxResult ShowMusicPlayError(IMessageBoxParent parent)
        {
            // "オーディオの再生が失敗しました。オーディオファイルが壊れている可能性があります。"
            string message = m_stringLoader.GetString("PB_MSG_AUDIO_PLAY_ERROR_GENERAL");

            // Error icon, OK only. Its text comes from PB_MSG_AUDIO_PLAY_ERROR_GENERAL.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　オーディオプロテクトプレイ時のメッセージ
        // 呼出先命令で ： PreviewItemDraw.cs
        public static MessageBoxResult ShowProtectedMusicPlayError(IMessageBoxParent parent)
        {
            // "オーディオファイルは著作権保護された状態になっているために再生できません。"
            string message = m_stringLoader.GetString("PB_MSG_AUDIO_PLAY_ERROR_PROTECTION");

            // A separate key from the general audio error, so callers can tell protected files
            // apart from damaged ones.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK　シーン移動の確認メッセージ
        public static MessageBoxResult ShowSceneMoveInfo(IMessageBoxParent parent, out  bool IsChecked)
        {
            // Bit 2 silences the scene-move prompt. For example, HiddenMessage 3 gives 3 & 2 = 2,
            // so the method returns Yes with IsChecked true.
            if ((PBEnvironment.HiddenMessage & 2) == 2) {
                IsChecked = true;
                return MessageBoxResult.Yes;
            }

            string message = m_stringLoader.GetString("PB_MSG_SCENE_MOVE_CONF");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                // Unlike the other checked yes/no prompts, Button1 is passed here, so Enter
                // answers Yes and moves the scene.
                result = CheckedMessageBox.ShowCheckedMessageBox(
                    parent.WPFWindow,
                    message, m_strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, out  IsChecked);
            } else {
                result = CheckedMessageBox.ShowCheckedMessageBox(
                    message, m_strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, out  IsChecked);
            }

            FocusParentAffterShown.Focus(parent);

            if (result == System.Windows.Forms.DialogResult.Yes) {
                if (IsChecked == true) {
                    // A ticked Yes stores bit 2. For example, 1 | 2 = 3.
                    PBEnvironment.HiddenMessage |= 2;
                }
            }
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　BGM読み込み出来ずムービー作成できない時のメッセージ
        public static MessageBoxResult ShowBackMusicCannotCreateMovie(IMessageBoxParent parent)
        {
            // Loads the same key as ShowBackMusicCannotRead, so the two methods show identical
            // text.
            string message = m_stringLoader.GetString("PB_MSG_MOVIE_CREATE_CANNOT_READ_AUDIO");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　プロテクトされたBGMでムービー作成できない時のメッセージ
        public static MessageBoxResult ShowProtectedMusicCannotCreateMovie(IMessageBoxParent parent)
        {
            // "プロテクトされた状態のオーディオファイルは使用できません。"
            string message = m_stringLoader.GetString("PB_MSG_MOVIE_CREATE_AUDIO_PROTECTED");

            // Loads PB_MSG_MOVIE_CREATE_AUDIO_PROTECTED, the protected-audio key, as opposed to
            // the unreadable-audio key used just above.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        //index: - 要SDK　［４０７２対応確認］大きすぎるメッセージ時
        public static MessageBoxResult ShowAddMaterialOverSize(IMessageBoxParent parent)
        {
            // Error icon, OK only. Its text comes from
            // PB_MSG_MATERIAL_SP_CANNOT_READ_LARGE_PICTURE.
            string message = m_stringLoader.GetString("PB_MSG_MATERIAL_SP_CANNOT_READ_LARGE_PICTURE");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK[マテリアル時間足りない時]
        // 呼出先命令で ： DisplayLoadProject.cs
        public static MessageBoxResult ShowNoMaterialToCreatMovie(IMessageBoxParent parent)
        {
            // No icon argument is passed, so the overload used shows no icon.
            string message = m_stringLoader.GetString("PB_MSG_NO_CONTENT");

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK「不正名ファイル」時
        // 呼出先命令で ： DisplayLoadProject.cs
        public static MessageBoxResult ShowInvalidFileNameInputInfo(IMessageBoxParent parent)
        {
            // "入力された名前には使用できない文字が含まれています。"
            string message = m_stringLoader.GetString("PB_MSG_INVALID_FILE_NAME_CHAR");

            // Icon-less, OK-only notice for a name with invalid characters. Callers must do the
            // character check themselves before calling.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }

        // 概要 ： 要SDK「ファイルネーム入力してください。」メッセージ
        // 呼出先命令で ： DisplayOutput.cs
        public static MessageBoxResult ShowInputFileNameInfo(IMessageBoxParent parent)
        {
            // "ファイル名を入力してください。"
            string message = m_stringLoader.GetString("PB_MSG_PLEASE_INPUT_A_FILE_NAME");

            // Icon-less prompt to enter a file name. The method returns after OK without checking
            // whether any name was entered.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            if (parent != null) {
                result = System.Windows.Forms.MessageBox.Show(
                    parent.WinForm, message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            } else {
                result = System.Windows.Forms.MessageBox.Show(
                    message, m_strTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }

            FocusParentAffterShown.Focus(parent);
            return m_Converter.ConverteForm(result);
        }
    }
}
