/*
 * User control that wraps the playArea player: its public methods and properties forward straight
 * to playArea, and playArea's preview events are re-raised as this control's own events.
 * InitializeComponent must run before InitParam and InitEvent, since both read the named XAML
 * elements. The play button toggles playback based on playArea.PlayStatus, while playArea's
 * ButtonStatusChange events decide which of btnPlay and btnPause is shown. Volume and mute changes
 * are sent to playArea together, and the Loaded handler adjusts playArea's layout and timeline
 * state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using PbCore;
using Qualeno.DataSource.ProjectData;
namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// PreviewArea.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewArea : System.Windows.Controls.UserControl
    {
        public event PreviewEventHandler PreviewEnd;
        public event PreviewEventHandler PreviewError;
        public event PreviewEventHandler PreviewPlay;
        public event PreviewEventHandler PreviewStart;
        public event EventHandler ClickToPlay;
        public event EventHandler ClickToPause;
        public event EventHandler ScenceAdjust;

        /// <summary>
        /// Only these two values change the scene-adjust button; any other value leaves its
        /// visibility as it was.
        /// </summary>
        public void SetPreviewUIType(PreviewUIEnum type)
        {
            switch (type)
            {
                case PreviewUIEnum.ChangeContentUI:
                    btAdjustScene.Visibility = Visibility.Visible;
                    break;
                case PreviewUIEnum.CommentEditUI:
                    btAdjustScene.Visibility = Visibility.Collapsed;
                    break;
                default:
                    break;
            }
        }
        public PreviewArea()
        {
            // Named elements such as playArea and btAdjustScene are null until this call, so it
            // has to come first.
            InitializeComponent();
            InitParam();
            InitEvent();
        }

        public void PlayPreview()
        {
            playArea.PlayPreview();
        }

        public void PausePreview()
        {
            playArea.PausePreview();
        }

        public void SetPlayFrame(double currentFrame)
        {
            playArea.SetPlayFrame(currentFrame);
        }

        public void SetPlayFrame(IRange iRange)
        {
            playArea.SetPlayFrame(iRange);
        }

        public void Release()
        {
            playArea.ReleaseTimeline();
        }
        public void ReleasePlayHandle()
        {
            playArea.ReleasePlayHandle();
        }

        public void EnableScenceAdjustBtn(bool bEnable)
        {
            btAdjustScene.IsEnabled = bEnable;
        }

        /// <summary>
        /// 读取或设置当前帧
        /// </summary>
        public double CurrentFrame
        {
            get
            {
                return playArea.CurrentFrame;
            }
            set
            {
                playArea.CurrentFrame = value;
            }
        }

        /// <summary>
        /// 读取或设置预览窗口编号
        /// </summary>
        public string WinKey
        {
            get
            {
                return playArea.WinKey;
            }
            set
            {
                playArea.WinKey = value;
            }
        }

        /// <summary>
        /// 读取预览窗口状态
        /// </summary>
        public PlayStatus PlayStatus
        {
            get
            {
                return playArea.PlayStatus;
            }
        }

        /// <summary>
        /// 读取或写入预览区类型
        /// </summary>
        public PlayerWindType PlayerWindowType
        {
            get
            {
                return playArea.PlayerWindowType;
            }
            set
            {
                playArea.PlayerWindowType = value;
            }
        }


        #region inner function
        private void InitParam()
        {
            // Marks this player as not the main preview window, from the constructor, before any
            // playback request.
            this.playArea.IsPreviewMainWindow = false;
            // The tooltips and the button label come from the localized string table.
            btnPlay.ToolTip = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CTRL_TIP_1_1");
            btnPause.ToolTip = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CTRL_TIP_1_2");
            btAdjustScene.Content = PbResource.StringLoader.GlobalStringLoader.GetString("M_PREV_CTRL_6");
        }

        private void InitEvent()
        {
            // Handlers are attached once, from the constructor, and this class never detaches
            // them.
            playArea.PreviewStart += new PreviewEventHandler(playArea_PreviewStart);
            playArea.PreviewEnd += new PreviewEventHandler(playArea_PreviewEnd);
            playArea.PreviewPlay += new PreviewEventHandler(playArea_PreviewPlay);
            playArea.PreviewError += new PreviewEventHandler(playArea_PreviewError);
            // Value and mute each have their own handler, but both send the full pair to playArea.
            volume.ValueChanged += new RoutedPropertyChangedEventHandler<double>(OnVolumeValueChanged);
            volume.MuteChanged += new RoutedPropertyChangedEventHandler<bool>(OnVolumeMuteChanged);

            playArea.ButtonStatusChangeHidden += new System.EventHandler(playArea_ButtonStatusChangeHidden);
            playArea.ButtonStatusChangeVisibile += new System.EventHandler(playArea_ButtonStatusChangeVisibile);
        }

        /// <summary>
        /// Shows play and collapses pause, so exactly one of the two buttons is visible.
        /// </summary>
        void playArea_ButtonStatusChangeVisibile(object sender, System.EventArgs e)
        {
            this.btnPause.Visibility = Visibility.Collapsed;
            this.btnPlay.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The reverse state: pause is shown and play is collapsed.
        /// </summary>
        void playArea_ButtonStatusChangeHidden(object sender, System.EventArgs e)
        {
            this.btnPlay.Visibility = Visibility.Collapsed;
            this.btnPause.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Re-raises the event with the original sender, so subscribers receive playArea rather
        /// than this control as sender; the three handlers below do the same.
        /// </summary>
        private void playArea_PreviewStart(object sender, PlayEventArgs e)
        {
            if (this.PreviewStart != null)
                this.PreviewStart(sender, e);
        }

        private void playArea_PreviewError(object sender, PlayEventArgs e)
        {
            if (this.PreviewError != null)
                this.PreviewError(sender, e);
        }

        private void playArea_PreviewPlay(object sender, PlayEventArgs e)
        {
            if (this.PreviewPlay != null)
                this.PreviewPlay(sender, e);
        }

        private void playArea_PreviewEnd(object sender, PlayEventArgs e)
        {
            if (this.PreviewEnd != null)
                this.PreviewEnd(sender, e);
        }

        /// <summary>
        /// Works as a play/pause toggle: when playArea is playing it pauses, and for any other
        /// status, including finished, it plays.
        /// </summary>
        private void OnCtrlPlayClick(object sender, RoutedEventArgs e)
        {
            if (PlayStatus.Play == this.playArea.PlayStatus)
            {
                this.playArea.PausePreview();

                // Moves keyboard focus to btnPlay, the button that
                // playArea_ButtonStatusChangeVisibile makes visible.
                btnPlay.Focus();

                // ClickToPause and ClickToPlay fire only after the playArea call, so handlers run
                // after the request has been issued.
                if (this.ClickToPause != null)
                    this.ClickToPause(sender, e);
            }
            else
            {
                this.playArea.PlayPreview();
                
                btnPause.Focus();

                if (this.ClickToPlay != null)
                    this.ClickToPlay(sender, e);

            }
        }


        private void OnCtrlPauseClick(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Forwards the scene-adjust click unchanged to ScenceAdjust subscribers.
        /// </summary>
        private void OnScenceAdjustClick(object sender, EventArgs e)
        {
            if (this.ScenceAdjust != null)
                this.ScenceAdjust(sender, e);
        }

        private void OnVolumeValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Passes both values together, so a volume change keeps the current mute state and a
            // mute change keeps the volume.
            playArea.SetVolume(volume.Value, volume.IsMuted);
        }

        private void OnVolumeMuteChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            playArea.SetVolume(volume.Value, volume.IsMuted);
        }
        #endregion

        private void PreviewArea_Loaded(object sender, RoutedEventArgs e)
        {
            // Tightens spacing and the seek-bar row inside playArea and resets its timeline status
            // to finished. Loaded can fire again when the control re-enters the tree, and these
            // settings are then simply reapplied.
            playArea.gPlayState.Margin = new Thickness(0, 5, 0, 2);

            playArea.TimelineStatus.PlayStatus = PlayStatus.finished;
            playArea.GrdPlayThree.Height = new GridLength(11);
            playArea.TimeLineSeekBarBorder.Margin = new Thickness(0, 1, 0, 0);
        }
    }
}
