/*
 * Code-behind for the bottom button bar of the template and BGM screens. On Loaded it picks which
 * of Settings, Next, OK, Cancel and Back to show from StateManager.CurrentState. It also snapshots
 * five movie settings of PbProjectMgr.CurrentProject: aspect, length, voice choice, tactic order
 * and mix rate. The Settings dialog writes each edit straight into the project through
 * MovieConfigureValueChanged. Afterwards, OK is enabled only if the project differs from the
 * snapshot or the template/BGM flag is set. OK raises DetailSetChangedEvent before OkEvent when
 * the values differ, and Cancel writes the snapshot back before raising CancelEvent. Volume and
 * mute changes are passed to the parent through VolumeEvent, and once on load.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using PbControls;
using Briradex.QualeNo.State;
using PbCore;
using Qualeno.DataSource.TemplateData;
using Qualeno.DataSource.ProjectData;
using Briradex.QualeNo.View.TemplateView;

namespace Briradex.QualeNo.Area.TemplateView
{
    #region public partial class BottomArea : UserControl

    /// <summary>
    /// 検索エリア下部ユーザコントロール(画面サイズの一番下部の部分)
    /// </summary>
    public partial class BottomArea : UserControl
    {
        #region Constant Variable

        private const string STRING_TRUE = "true";
        /// <summary>
        /// Compared with the selected template's Stereoscopic text after ToLower, to decide whether
        /// it is a 3D template.
        /// </summary>
        private const string IS3DTEM = "true";

        #endregion

        #region Variable

        #region fdw1127

        // 設定クリックイベント
        public event PBottomAreaHandler DetailSettingEvent;
        // 設定再取得用イベント
        public event PBottomAreaHandler DetailSettingRefreshEvent;
        // 戻るボタン押下イベント
        public event PBottomAreaHandler BackEvent;
        // 次へボタン押下イベント
        public event PBottomAreaHandler NextEvent;
        // OKボタン押下イベント
        public event PBottomAreaHandler OkEvent;
        //キャンセルボタン押下イベント
        public event PBottomAreaHandler CancelEvent;

        #endregion

        #region MUK-548 かぶせサウンドのボリューム値の変更

        // Volume値変更イベント
        public event PBottomAreaHandler VolumeEvent;

        #endregion

        #region MUK-552 既存登録の常設画面の内容が表示されない

        // 動画設定変更イベント
        public event PBottomAreaHandler DetailSetChangedEvent;

        #endregion

        /// <summary>
        /// Baseline captured in BottomArea_Loaded, used by IsDetailSettingChanged, OK_Click and
        /// RestoreSettiings. Until Loaded runs they hold these defaults: an empty aspect, length 0,
        /// VoiceNone, NarrationFirst and mix rate 0.
        /// </summary>
        private String m_CurrentMovieAspect = String.Empty;
        private long m_CurrentMovieLength;
        private VoiceType m_CurrentVoiceChoice = VoiceType.VoiceNone;
        private TacticOrderOfMaterials m_CurrentTacticOrder = TacticOrderOfMaterials.NarrationFirst;
        private uint m_CurrentMixRate;
        #endregion

        /// <summary>
        /// Key passed to WndWaitHook.GetWaitHook when the wait cursor is set or checked. Set it
        /// through WinKey before the Settings or Next buttons are used.
        /// </summary>
        private String m_parentWinKey;
        // 常設ボタンで項目変更したことを示すフラグ
        private Boolean m_bIsdetailSettingsChanged = false;

        // テンプレートの変更、BGM変更などメイン画面だけの処理
        private Boolean m_bIsTemplateOrBGMChanged = false;

        #region ボタン表示文字列プロパティ

        /// <summary>
        /// OKボタンの表示文字列
        /// </summary>
        public string OkButtonContent
        {
            // Reads the button's Content through ToString, so a null Content throws.
            get { return OKButton.Content.ToString(); }
            set { OKButton.Content = value; }
        }

        /// <summary>
        /// キャンセルボタンの表示文字列
        /// </summary>
        public string CancelButtonContent
        {
            get { return CancelButton.Content.ToString(); }
            set { CancelButton.Content = value; }
        }

        /// <summary>
        /// 次へボタンの表示文字列
        /// </summary>
        public string NextButtonContent
        {
            get { return NextButton.Content.ToString(); }
            set { NextButton.Content = value; }
        }

        /// <summary>
        /// 戻るボタンの表示文字列
        /// </summary>
        public string BackButtonContent
        {
            get { return BackButton.Content.ToString(); }
            set { BackButton.Content = value; }
        }

        #endregion

        #region テンプレート表示画面用プロパティ

        /// <summary>
        /// 現在の画面がテンプレート画面かどうか
        /// </summary>
        public Boolean IsTemplateView
        {
            get
            {
                // Recomputed from the global state on each read. The field only holds the last
                // result, so the value follows state changes made after this control loaded.
                if (StateManager.CurrentState == AppState.asSelectTemplate || StateManager.CurrentState == AppState.asUpdateTemplate)
                {
                    m_IsTemplateView = true;
                }
                else
                {
                    m_IsTemplateView = false;
                }
                return m_IsTemplateView;
            }
        }
        #endregion

        //親ウインドウキー
        public string WinKey
        {
            get { return m_parentWinKey; }
            set { m_parentWinKey = value; }
        }

        /// <summary>
        /// 常設ボタンが変更されているかを取得する。
        /// </summary>
        public bool IsDetailSettingsChanged
        {
            get { return m_bIsdetailSettingsChanged; }
        }

        /// <summary>
        /// テンプレートの変更、BGM変更フラグ
        /// </summary>
        public Boolean IsTemplateOrBGMChanged
        {
            get { return m_bIsTemplateOrBGMChanged; }
            set { m_bIsTemplateOrBGMChanged = value; }
        }
        /// <summary>
        /// Initial value is irrelevant, because the IsTemplateView getter overwrites it before it
        /// is returned.
        /// </summary>
        private Boolean m_IsTemplateView = true;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BottomArea()
        {
            InitializeComponent();

        }
        /// <summary>
        /// A settable flag for the owner. DetailSet_Click decides 3D from the selected template or
        /// PbProjectMgr.IsCurrent3DTemplate, not from this field.
        /// </summary>
        private Boolean m_Is3DTemplate = false;
        public Boolean IsCurrent3DTemplate
        {
            get { return m_Is3DTemplate; }
            set { m_Is3DTemplate = value; }
        }

        /// <summary>
        /// 設定ボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント</param>
        private void DetailSet_Click(object sender, RoutedEventArgs e)
        {
            // Set when the current template is 3D. It then turns on IsAspectOnly16R9 in the dialog
            // before the dialog is shown.
            Boolean bFlag = false;

            #region fdw1127

            // 設定ボタンが押下された場合
            if (DetailSettingEvent != null)
            {
                // Raised before the dialog values are seeded, so a subscriber can change the
                // project first and the dialog then shows those values.
                DetailSettingEvent(this, new BottomAreaEventArgs());
            }
            // Seeds the dialog's values from the current project so it opens showing them. The
            // aspect enum is turned into its string form for the dialog.
            MovieConfigureBasePage.SetValue(MovieConfigureValueOption.AspectValue, MovieAspectConverter.AspectTypeConvertString(PbProjectMgr.CurrentProject.Aspect));
            MovieConfigureBasePage.SetValue(MovieConfigureValueOption.TimeValue, PbProjectMgr.CurrentProject.MovieLength);
            MovieConfigureBasePage.SetValue(MovieConfigureValueOption.VoicechoiceValue, PbProjectMgr.CurrentProject.VoiceChoice);
            MovieConfigureBasePage.SetValue(MovieConfigureValueOption.TacticsOrder, PbProjectMgr.CurrentProject.TacticOrder);
            MovieConfigureBasePage.SetValue(MovieConfigureValueOption.MixRateValue, PbProjectMgr.CurrentProject.MixRate);
            MovieSetter2 ms = new MovieSetter2();
            ms.IsTemplateView = IsTemplateView;

            // While the modal dialog is open, each edit is written straight into CurrentProject by
            // the handler. The subscription is removed once ShowDialog returns.
            MovieConfigureBasePage.MovieConfigureValueChanged += new MovieConfigureValueChangedEventHandler(MovieConfigureBasePage_MovieConfigureValueChanged);

            // 変更点：残り時間からの変更が必要なら
            // 設定画面が表示されていない時にミュートにしていようが、
            // 画面の状態がテンプレート選択中なら
            Boolean isTempStateIsMute = menubuttonwithchange.IsMuted;
            // In the template select and update states, sound is muted while the dialog is open.
            // isTempStateIsMute keeps the earlier state, so a user who had already muted stays
            // muted afterwards.
            if (StateManager.CurrentState == AppState.asSelectTemplate || StateManager.CurrentState == AppState.asUpdateTemplate)
            {
                if (isTempStateIsMute == false)
                {
                    menubuttonwithchange.IsMuted = true;
                }
            }

            //待機モーダレスウインドウキーセット
            WndWaitHook.GetWaitHook(m_parentWinKey).IsAwaysWait = true;

            //待機表示のカーソルを表示
            WndWaitHook.GetWaitHook(m_parentWinKey).ChangeWaitCursor(true);
            ((Window)ms).Owner = Window.GetWindow(this);
            ((Window)ms).WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // #107 ver1 テンプレート選択時と選んだ後でのチェックを変えている 20110920
            if (StateManager.CurrentState == AppState.asSelectTemplate || StateManager.CurrentState == AppState.asUpdateTemplate)
            {
                // During template selection, the 3D check uses the template picked in the list,
                // which may not be in the project yet. A null Stereoscopic string would throw on
                // ToLower.
                if (this.m_TemplateView != null)
                {
                    TemplateListItem tli = m_TemplateView.GetCurrentSelectTemplate();

                    if (tli != null)
                    {                        
                        if (tli.Stereoscopic.ToLower().Equals(IS3DTEM) == true)
                        {
                            bFlag = true;
                        }

                    }
                }
            }
            else
            {
                // Outside template selection, the template is already applied, so the project-wide
                // flag decides.
                if (PbProjectMgr.IsCurrent3DTemplate == true)
                {
                    bFlag = true;
                }
            }
            if (bFlag == true)
            {
                ms.IsAspectOnly16R9 = true;
            }


            ((Window)ms).ShowDialog();

            // Unmutes only if this method muted it, which happens only when the sound was not
            // muted before the dialog opened.
            if (StateManager.CurrentState == AppState.asSelectTemplate || StateManager.CurrentState == AppState.asUpdateTemplate)
            {
                if (isTempStateIsMute == false)
                {
                    menubuttonwithchange.IsMuted = false;
                }
            }

            #region fdw1127

            // 設定再取得イベントを通知する
            if (DetailSettingRefreshEvent != null)
            {
                // Raised after the dialog closes so the parent can read the settings the dialog
                // may have changed.
                DetailSettingRefreshEvent(this, new BottomAreaEventArgs());
            }
            #endregion
            // Removing a new delegate for the same method and target detaches the handler added
            // earlier. Without this step, each click would add another handler and later edits
            // would run it more than once.
            MovieConfigureBasePage.MovieConfigureValueChanged -= new MovieConfigureValueChangedEventHandler(MovieConfigureBasePage_MovieConfigureValueChanged);

            // Only matters in the update states, where OK is shown. For example, if the length
            // changes from 30 to 60, OK is enabled. If it is set back to 30, OK is disabled again
            // unless m_bIsTemplateOrBGMChanged is true.
            if (OKButton.Visibility == Visibility.Visible)
            {
                if (IsDetailSettingChanged() == true)
                {
                    m_bIsdetailSettingsChanged = true;

                    OKButton.IsEnabled = true;
                }
                else
                {
                    m_bIsdetailSettingsChanged = false;

                    if (m_bIsTemplateOrBGMChanged == true)
                    {
                        OKButton.IsEnabled = true;
                    }
                    else
                    {
                        OKButton.IsEnabled = false;
                    }
                }
            }

            #endregion
        }

        #region fdw1127

        /// <summary>
        /// MovieConfigureBasePage.OnMovieConfigureValueChangedのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント</param>
        private void MovieConfigureBasePage_MovieConfigureValueChanged(object sender, MovieConfigureValueChangedEventArgs e)
        {
            // Each option's NewValue is cast to the matching project property type. A value of a
            // different boxed type throws InvalidCastException.
            switch (e.ValueOption)
            {
                // 尺時間設定
                case MovieConfigureValueOption.TimeValue:
                    PbProjectMgr.CurrentProject.MovieLength = (long)e.NewValue;
                    break;

                // 動画種別設定
                case MovieConfigureValueOption.AspectValue:
                    // The dialog works with the aspect as a string, so it is turned back into the
                    // enum before it is stored.
                    PbProjectMgr.CurrentProject.Aspect = MovieAspectConverter.ConvertAspectType((String)e.NewValue);
                    break;
                //ボイス選択設定
                case MovieConfigureValueOption.VoicechoiceValue:
                    PbProjectMgr.CurrentProject.VoiceChoice = (VoiceType)e.NewValue;
                    break;
                //素材配置順番
                case MovieConfigureValueOption.TacticsOrder:
                    PbProjectMgr.CurrentProject.TacticOrder = (TacticOrderOfMaterials)e.NewValue;
                    break;
                //MIXレート設定
                case MovieConfigureValueOption.MixRateValue:
                    // Convert.ToUInt32 accepts any convertible numeric type, but a negative value
                    // or one above uint.MaxValue throws OverflowException.
                    PbProjectMgr.CurrentProject.MixRate = Convert.ToUInt32 (e.NewValue);
                    break;
                // Options not listed here do not change the project.
                default:
                    break;
            }
        }

        #endregion

        #region fdw1127

        /// <summary>
        /// 戻るボタンを押下した時のイベント
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント</param>
        private void Back_Click(object sender, RoutedEventArgs e)
        {
            // 戻る処理のイベント発生
            if (BackEvent != null)
            {
                // The control only reports the click. What going back means is left to the
                // subscriber.
                BackEvent(this, new BottomAreaEventArgs());
            }
        }

        #endregion

        #region fdw1127

        /// <summary>
        /// 次へボタン押下時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント</param>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            // 次へクリック処理実行
            if ((WndWaitHook.GetWaitHook(m_parentWinKey).IsWaitCursor == false) && (NextEvent != null))
            {
                // Clicks are ignored while the parent window shows the wait cursor, so Next cannot
                // start again during a running operation.
                NextEvent(this, new BottomAreaEventArgs());
            }
        }

        #endregion

        #region fdw1127

        /// <summary>
        /// OKボタン押下時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント</param>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // OKクリック処理実行
            if (OkEvent != null)
            {
                // Nothing happens, DetailSetChangedEvent included, when no OkEvent subscriber
                // exists. The project is compared with the snapshot taken at load. The aspect is
                // compared through its string form.
                if (m_CurrentMovieAspect != MovieAspectConverter.AspectTypeConvertString(PbProjectMgr.CurrentProject.Aspect) ||
                    m_CurrentMovieLength != PbProjectMgr.CurrentProject.MovieLength ||
                    m_CurrentVoiceChoice != PbProjectMgr.CurrentProject.VoiceChoice ||
                    m_CurrentTacticOrder != PbProjectMgr.CurrentProject.TacticOrder ||
                    m_CurrentMixRate != PbProjectMgr.CurrentProject.MixRate
                    )
                {
                    if (DetailSetChangedEvent != null)
                    {
                        // 変更があった場合のみ呼ぶ
                        DetailSetChangedEvent(this, new BottomAreaEventArgs());
                    }
                }

                // 既存登録常設では OKEvent の前に DetailSetChangeEvent を呼ばないといけない
                OkEvent(this, new BottomAreaEventArgs());
            }
        }

        /// <summary>
        /// メインテンプレート設定の常設ボタンで変更が行われているかどうかを返す。
        /// </summary>
        /// <returns></returns>
        public Boolean IsDetailSettingChanged()
        {
            Boolean bRet = false;

            // The same five-field comparison as OK_Click and RestoreSettiings. Any single
            // difference gives true.
            if (m_CurrentMovieAspect != MovieAspectConverter.AspectTypeConvertString(PbProjectMgr.CurrentProject.Aspect) ||

               m_CurrentMovieLength != PbProjectMgr.CurrentProject.MovieLength ||
               m_CurrentVoiceChoice != PbProjectMgr.CurrentProject.VoiceChoice ||
               m_CurrentTacticOrder != PbProjectMgr.CurrentProject.TacticOrder ||
               m_CurrentMixRate != PbProjectMgr.CurrentProject.MixRate
                    )
            {
                bRet = true;
            }

            // 比較処理
            return bRet;
        }

        //選択されているテンプレート情報保持
        private Briradex.QualeNo.View.TemplateView.TemplateView m_TemplateView;

        /// <summary>
        /// 選択されているテンプレート情報を保持
        /// </summary>
        /// <param name="view"></param>
        public void SetTemplateView(Briradex.QualeNo.View.TemplateView.TemplateView view)
        {
            // A null view is ignored, and the view stored earlier is kept for the 3D check in
            // DetailSet_Click.
            if (view != null)
                m_TemplateView = view;
        }

        #endregion

        #region fdw1127

        /// <summary>
        /// キャンセルボタン押下イベント
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント</param>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // The restore runs only when a CancelEvent subscriber exists, and it runs before the
            // event, so handlers already see the original values.
            if (CancelEvent != null)
            {
                RestoreSettiings();

                // キャンセルクリック処理実行
                CancelEvent(this, new BottomAreaEventArgs());
            }
        }

        #region 元あった Cancel ボタン押下時の動画設定項目値戻し部分
        /// <summary>
        /// 動画設定項目を戻す
        /// </summary>
        public void RestoreSettiings()
        {
            // Writes back only when something differs, and then writes all five values. The stored
            // aspect string is turned back into the enum.
            if (m_CurrentMovieAspect != MovieAspectConverter.AspectTypeConvertString(PbProjectMgr.CurrentProject.Aspect) ||
                m_CurrentMovieLength != PbProjectMgr.CurrentProject.MovieLength ||
                m_CurrentVoiceChoice != PbProjectMgr.CurrentProject.VoiceChoice ||
                m_CurrentTacticOrder != PbProjectMgr.CurrentProject.TacticOrder ||
                m_CurrentMixRate != PbProjectMgr.CurrentProject.MixRate
                    )
            {
                PbProjectMgr.CurrentProject.Aspect = MovieAspectConverter.ConvertAspectType(m_CurrentMovieAspect);
                PbProjectMgr.CurrentProject.MovieLength = m_CurrentMovieLength;
                PbProjectMgr.CurrentProject.VoiceChoice = m_CurrentVoiceChoice;
                PbProjectMgr.CurrentProject.TacticOrder = (TacticOrderOfMaterials)m_CurrentTacticOrder;
                PbProjectMgr.CurrentProject.MixRate = m_CurrentMixRate;

            }
        }
        #endregion

        #endregion

        #region MUK-548	かぶせサウンドのボリューム値の変更

        /// <summary>
        /// 動画設定ボタンのボリューム変更のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント</param>
        /// <remarks>呼び元に通知する</remarks>
        private void VolumeMenu_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Double> e)
        {
            // IsValueChanged is true for a volume change and false for a mute change, so a single
            // VolumeEvent subscriber can tell the two apart.
            BottomAreaEventArgs args = new BottomAreaEventArgs();
            args.NewValue = e.NewValue;
            args.IsValueChanged = true;
            if (VolumeEvent != null)
            {
                VolumeEvent(this, args);
            }
        }

        #region fdw1127

        /// <summary>
        /// 動画設定ボタンのミュートのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント</param>
        /// <remarks>呼び元に通知する</remarks>
        private void VolumeMenu_MuteChanged(object sender, RoutedPropertyChangedEventArgs<Boolean> e)
        {
            BottomAreaEventArgs args = new BottomAreaEventArgs();
            args.IsMute = e.NewValue;
            args.IsValueChanged = false;
            if (VolumeEvent != null)
            {
                VolumeEvent(this, args);
            }
            return;
        }

        #endregion

        #endregion
        #region fdw1127

        #region BottomAreaのロード時のイベント

        /// <summary>
        ///  BottomAreaのロード時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BottomArea_Loaded(object sender, RoutedEventArgs e)
        {
            // ここで通知する
            RoutedPropertyChangedEventArgs<Double> volArg = new RoutedPropertyChangedEventArgs<Double>(0, menubuttonwithchange.Value);
            // Sends the current volume and mute state once on load, so subscribers start in step
            // with the control. The old values 0 and false are not read by these handlers.
            VolumeMenu_ValueChanged(this, volArg);
            RoutedPropertyChangedEventArgs<Boolean> muteArg = new RoutedPropertyChangedEventArgs<bool>(false, menubuttonwithchange.IsMuted);
            VolumeMenu_MuteChanged(this, muteArg);

            //初期状態保持
            m_CurrentMovieAspect = MovieAspectConverter.AspectTypeConvertString(PbProjectMgr.CurrentProject.Aspect);
            // Taken at load, so every later comparison and restore is measured against the project
            // as it was when this bar appeared.
            m_CurrentMovieLength = PbProjectMgr.CurrentProject.MovieLength;
            m_CurrentVoiceChoice = PbProjectMgr.CurrentProject.VoiceChoice;
            m_CurrentTacticOrder = PbProjectMgr.CurrentProject.TacticOrder;
            m_CurrentMixRate = PbProjectMgr.CurrentProject.MixRate;

            // Selection states show Next, and the update states show OK and Cancel instead. Back
            // is shown only while a BGM is being selected. Any other state keeps the visibility
            // set in the XAML.
            switch (StateManager.CurrentState)
            {
                // 選択中
                case AppState.asSelectTemplate:
                    DetailSet.Visibility = Visibility.Visible;
                    NextButton.Visibility = Visibility.Visible;
                    OKButton.Visibility = Visibility.Collapsed;
                    CancelButton.Visibility = Visibility.Collapsed;
                    BackButton.Visibility = Visibility.Collapsed;
                    break;

                // 再編集
                case AppState.asUpdateTemplate:
                    DetailSet.Visibility = Visibility.Visible;
                    NextButton.Visibility = Visibility.Collapsed;
                    OKButton.Visibility = Visibility.Visible;
                    CancelButton.Visibility = Visibility.Visible;
                    BackButton.Visibility = Visibility.Collapsed;
                    // OK starts disabled and is enabled only after DetailSet_Click finds a change
                    // or the template/BGM flag is set.
                    OKButton.IsEnabled = false;
                    break;

                // BGM選択中
                case AppState.asSelectBGM:
                    DetailSet.Visibility = Visibility.Visible;
                    NextButton.Visibility = Visibility.Visible;
                    OKButton.Visibility = Visibility.Collapsed;
                    CancelButton.Visibility = Visibility.Collapsed;
                    BackButton.Visibility = Visibility.Visible;
                    break;

                // BGM再編集
                case AppState.asUpdateBGM:
                    DetailSet.Visibility = Visibility.Visible;
                    NextButton.Visibility = Visibility.Collapsed;
                    OKButton.Visibility = Visibility.Visible;
                    CancelButton.Visibility = Visibility.Visible;
                    BackButton.Visibility = Visibility.Collapsed;
                    OKButton.IsEnabled = false;
                    break;
                // Other states leave the buttons as they are.
                default:
                    break;
            }
        }


        #endregion

        #region コントロールアンロード時

        private void BottomArea_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Sets all eight events to null so this control no longer holds its subscribers. The
        /// dialog's MovieConfigureValueChanged subscription is not touched here, because
        /// DetailSet_Click already removes it.
        /// </summary>
        public void Dispose()
        {
            DetailSettingEvent = null;
            DetailSettingRefreshEvent = null;
            BackEvent = null;
            NextEvent = null;
            OkEvent = null;
            CancelEvent = null;
            VolumeEvent = null;
            DetailSetChangedEvent = null;
        }
        #endregion
        #endregion
    }

    #endregion
}
