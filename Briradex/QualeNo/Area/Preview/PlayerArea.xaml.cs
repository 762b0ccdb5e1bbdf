using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Microsoft.Win32;
using PbCore;
using Qualeno.DataSource.PreviewData;
using Qualeno.DataSource.ProjectData;

namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// The player of the made movie (preview dialog, its full screen, timeline dialog): shows the engine's preview
    /// window in playBorder, sends the play commands to it through PbPreviewMgr, turns the engine's events into
    /// PreviewStart/Play/End/Error and the play status, and runs the seek bar and the time display.
    /// Fast and slow play step the preview along by seeking.
    /// </summary>
    public partial class PlayerArea : UserControl
    {
        #region Constants
        /// <summary>
        /// Shuttle timer period in milliseconds; it is also the time span of each shuttle step.
        /// </summary>
        private const int SHUTTLE_INTERVAL = 100;
        /// <summary>
        /// Multiples of normal speed; backward play uses them negated.
        /// </summary>
        private const double FAST_RATE = 4;
        private const double SLOW_RATE = 0.5;
        private const string TIME_FORMAT = "{0} / {1}";
        /// <summary>
        /// The frame rate is FRAMERATE / FRAMERATE_BASE frames per second, used for the time
        /// display and the shuttle step.
        /// </summary>
        private const uint FRAMERATE = (uint)Qualeno.DataSource.ProjectData.Material.FRAMERATE;
        private const uint FRAMERATE_BASE = (uint)Qualeno.DataSource.ProjectData.Material.FRAMERATE_BASE;
        #endregion

        #region Fields
        private PreviewCommand m_PlayCommand;
        private PreviewHandler m_PlayHandler;
        private string m_WinKey = string.Empty;
        private PlayerWindType m_PlayerWindowType = PlayerWindType.M_PREV;
        private bool m_IsPreviewMainWindow = true;
        private PreviewWindowState m_CurrentPreviewState = PreviewWindowState.Normal;
        private readonly TimelineStatus m_TimelineStatus = new TimelineStatus();
        private double m_CurrentFrame;
        /// <summary>
        /// 0 means the engine has not reported a length yet.
        /// </summary>
        private ulong m_TotalFrames;
        private string m_Mp4Path = string.Empty;
        private bool m_IsVolumeSet;
        /// <summary>
        /// While the thumb is held, position updates leave the seek bar's value alone.
        /// </summary>
        private bool m_IsSeekBarDragging;
        /// <summary>
        /// Set while ShowPosition writes to the seek bar, so that write is not taken as a user
        /// seek.
        /// </summary>
        private bool m_IsSeekBarUpdating;
        /// <summary>
        /// Set once the engine's preview was released; the next SetPlayFrame rebinds the timeline's
        /// preview.
        /// </summary>
        private bool m_IsTimelineReleased;
        private readonly DispatcherTimer m_ShuttleTimer = new DispatcherTimer();
        private double m_ShuttleRate;
        #endregion

        #region Delegate and Events
        public delegate void ButtonFocusHandler();

        public event PreviewEventHandler PreviewStart;
        public event PreviewEventHandler PreviewEnd;
        public event PreviewEventHandler PreviewError;
        public event PreviewEventHandler PreviewPlay;

        /// <summary>
        /// Playing: the play button is to be hidden
        /// </summary>
        public event EventHandler ButtonStatusChangeHidden;

        /// <summary>
        /// Paused, stopped, at the end or playing fast/slow: the play button is to be shown
        /// </summary>
        public event EventHandler ButtonStatusChangeVisibile;

        /// <summary>
        /// The computer is going to sleep (the player has paused)
        /// </summary>
        public event EventHandler PowerManagerTrigger;

        /// <summary>
        /// The seek bar was let go: the focus can go back to the play controls
        /// </summary>
        public event ButtonFocusHandler ButtonFocus;
        #endregion

        #region C'tor
        public PlayerArea()
        {
            InitializeComponent();

            // Init until the first status change.
            m_TimelineStatus.PlayStatus = PlayStatus.Init;
            m_ShuttleTimer.Interval = TimeSpan.FromMilliseconds(SHUTTLE_INTERVAL);
            m_ShuttleTimer.Tick += new EventHandler(m_ShuttleTimer_Tick);
            // A fresh player shows position and length as 0.
            ShowPosition();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Key of the wait hook of the window holding the player
        /// </summary>
        public string WinKey
        {
            get { return m_WinKey; }
            set { m_WinKey = value; }
        }

        /// <summary>
        /// Frame shown; setting it goes there
        /// </summary>
        public double CurrentFrame
        {
            get { return m_CurrentFrame; }
            set { SetPlayFrame(value); }
        }

        /// <summary>
        /// Number of frames of what is played, as the engine tells
        /// </summary>
        public ulong TotalFrames
        {
            get { return m_TotalFrames; }
        }

        public PlayStatus PlayStatus
        {
            get { return m_TimelineStatus.PlayStatus; }
            set { m_TimelineStatus.PlayStatus = value; }
        }

        public ITimelineStatus TimelineStatus
        {
            get { return m_TimelineStatus; }
        }

        public PreviewWindowState CurrentPreviewState
        {
            get { return m_CurrentPreviewState; }
            set { m_CurrentPreviewState = value; }
        }

        /// <summary>
        /// Which window of the engine's preview the player shows
        /// </summary>
        public PlayerWindType PlayerWindowType
        {
            get { return m_PlayerWindowType; }
            set { m_PlayerWindowType = value; }
        }

        /// <summary>
        /// True (the default) for the player of the preview dialog, which plays the movie from the start once shown;
        /// another player shows the movie paused
        /// </summary>
        public bool IsPreviewMainWindow
        {
            set { m_IsPreviewMainWindow = value; }
        }

        public TimelinePlaySeekBar GetTimelinePlaySeekBar
        {
            get { return seekBar; }
        }
        #endregion

        #region Play Commands
        public void PlayPreview()
        {
            // A played-out clip, or a position at or past the end, restarts from 0; while the
            // length is still 0 the position is kept.
            double frame = (PlayStatus.PlayOut == PlayStatus || (0 < m_TotalFrames && m_CurrentFrame >= m_TotalFrames)) ? 0 : m_CurrentFrame;
            if (Send(PreviewCommandID.PlayAndSeek, frame))
            {
                // With no preview bound nothing is sent and the status stays as it was.
                SetStatus(PlayStatus.Play);
            }
        }

        public void PausePreview()
        {
            if (Send(PreviewCommandID.Stop))
            {
                // Pausing keeps PlayOut, so the next play still restarts from 0.
                SetStatus((PlayStatus.PlayOut == PlayStatus) ? PlayStatus.PlayOut : PlayStatus.Pause);
            }
        }

        /// <summary>
        /// Stops and goes back to the start
        /// </summary>
        public void StopPreview()
        {
            if (Send(PreviewCommandID.End))
            {
                m_CurrentFrame = 0;
                ShowPosition();
                SetStatus(PlayStatus.Stop);
            }
        }

        /// <summary>
        /// Stops at the last frame
        /// </summary>
        public void EndPreivew()
        {
            // PausePreview stops any shuttle and shows the play button; PlayOut is set last so the
            // next play restarts from 0.
            PausePreview();
            SetPlayFrame(m_TotalFrames);
            PlayStatus = PlayStatus.PlayOut;
        }

        public void ForwardPreview()
        {
            StartShuttle(FAST_RATE, PlayStatus.Forward);
        }

        public void BackwardPreview()
        {
            StartShuttle(-FAST_RATE, PlayStatus.Backward);
        }

        public void FDSlowPreview()
        {
            StartShuttle(SLOW_RATE, PlayStatus.FarwardSlow);
        }

        public void BWSlowPreview()
        {
            StartShuttle(-SLOW_RATE, PlayStatus.BackwardSlow);
        }

        /// <summary>
        /// Goes to the frame (kept until a preview is bound; after ReleaseTimeline it makes the changed timeline's preview again)
        /// </summary>
        public void SetPlayFrame(double frame)
        {
            // Only the lower bound is clamped here.
            m_CurrentFrame = Math.Max(0, frame);
            ShowPosition();
            if (null == m_PlayCommand)
            {
                // Rebinding goes through Attach, which clears this flag before seeking, so this
                // call does not recur.
                if (m_IsTimelineReleased)
                {
                    ReloadTimeLinePlayer(m_CurrentFrame, PlayStatus.Pause);
                }
                return;
            }
            PbPreviewMgr.RaisePreviewCommand(PreviewCommandID.Seek, m_PlayCommand, m_CurrentFrame);
            // Seeking back from the end leaves PlayOut, so the next play resumes here.
            if (PlayStatus.PlayOut == PlayStatus && m_CurrentFrame < m_TotalFrames)
            {
                PlayStatus = PlayStatus.Pause;
            }
        }

        /// <summary>
        /// Goes to the start of the clip
        /// </summary>
        public void SetPlayFrame(IRange range)
        {
            if (null != range)
            {
                SetPlayFrame(range.FrameBegin);
            }
        }

        /// <summary>
        /// Volume of the preview, 0 to 100 (0 when muted); kept for the previews bound later
        /// </summary>
        public void SetVolume(double value, bool isMuted)
        {
            // Only the value sent is kept: after a mute, unmuting needs the caller to pass the
            // volume again.
            m_TimelineStatus.VolumeValue = isMuted ? 0 : value;
            // Until a volume is given, Attach sends none and the preview keeps the engine's
            // volume.
            m_IsVolumeSet = true;
            SendVolume();
        }

        public bool Is3DModeDetect()
        {
            return PbProjectMgr.DetectIs3DMode();
        }
        #endregion

        #region Binding
        /// <summary>
        /// Shows the timeline's preview (the engine's one, made when there is none) at the frame, playing or paused
        /// </summary>
        public void ReloadTimeLinePlayer(double frame, PlayStatus status)
        {
            // The previous preview is unhooked first so its events no longer reach this player.
            ReleasePlayHandle();

            PreviewCommand playCommand;
            PreviewHandler playHandler;
            IWndWaitHook waitHook = WndWaitHook.GetWaitHook(m_WinKey);
            waitHook.ChangeWaitCursor(true);
            // The engine is given playBorder before the preview is fetched.
            PbProjectMgr.BindPlayWindow(playBorder);
            BindingType binding = PbProjectMgr.GetCurrentProjectPlay(m_PlayerWindowType, out playCommand, out playHandler);
            waitHook.ChangeWaitCursor(false);
            // On failure nothing is bound and the error carries the frame with zero length.
            if (BindingType.Error == binding)
            {
                OnPreviewError(new PreviewEventArgs(frame, 0, 0));
                return;
            }
            Attach(playCommand, playHandler, frame, status);
        }

        /// <summary>
        /// Shows the preview of the MP4 file given last, from the frame, playing or paused
        /// </summary>
        public void ReloadMp4Player(double frame, PlayStatus status)
        {
            // Unlike ReloadTimeLinePlayer, the engine's current preview is released, not only
            // unhooked.
            ReleaseTimeline();

            PreviewCommand playCommand;
            PreviewHandler playHandler;
            IWndWaitHook waitHook = WndWaitHook.GetWaitHook(m_WinKey);
            waitHook.ChangeWaitCursor(true);
            PbProjectMgr.BindPlayWindow(playBorder);
            PbProjectMgr.GetMp4Play(m_Mp4Path, out playCommand, out playHandler);
            waitHook.ChangeWaitCursor(false);
            // A null command or handler is the only sign of failure here.
            if (null == playCommand || null == playHandler)
            {
                OnPreviewError(new PreviewEventArgs(frame, 0, 0));
                return;
            }
            Attach(playCommand, playHandler, frame, status);
        }

        /// <summary>
        /// Plays the MP4 file from its start in place of the timeline
        /// </summary>
        public void ReloadMp4Player(string mp4Path)
        {
            m_Mp4Path = mp4Path;
            ReloadMp4Player(0, PlayStatus.Play);
        }

        /// <summary>
        /// Lets the player go of the engine's preview, which stays for another player to show
        /// </summary>
        public void ReleasePlayHandle()
        {
            // Any shuttle stops even when nothing is bound.
            StopShuttle();
            if (null == m_PlayCommand)
            {
                return;
            }
            // A new delegate for the same method and target removes the one added in Attach.
            m_PlayHandler.OnPreviewStart -= new PreviewStartHandler(Engine_OnPreviewStart);
            m_PlayHandler.OnPreviewPlay -= new PreviewPlayHandler(Engine_OnPreviewPlay);
            m_PlayHandler.OnPreviewStop -= new PreviewStopHandler(Engine_OnPreviewStop);
            m_PlayHandler.OnPreviewEnd -= new PreviewEndHandler(Engine_OnPreviewEnd);
            m_PlayHandler.OnPreviewError -= new PreviewErrorHandler(Engine_OnPreviewError);
            m_PlayHandler.OnPreviewSeek -= new PreviewSeekHandler(Engine_OnPreviewSeek);
            m_PlayCommand = null;
            m_PlayHandler = null;
            // The engine's window is taken out of this player's border.
            playBorder.Child = null;
        }

        /// <summary>
        /// Lets the engine's preview go (the timeline's or the MP4 file's)
        /// </summary>
        public void ReleaseTimeline()
        {
            // Kept before ReleasePlayHandle clears the fields.
            PreviewCommand playCommand = m_PlayCommand;
            PreviewHandler playHandler = m_PlayHandler;
            ReleasePlayHandle();
            if (null != playCommand)
            {
                PbProjectMgr.BindPlayWindow(playBorder);
                PbProjectMgr.ReleasePlayWindow(playCommand, playHandler);
                // Set directly: no play-button event is raised.
                PlayStatus = PlayStatus.Stop;
                m_IsTimelineReleased = true;
            }
        }

        private void Attach(PreviewCommand playCommand, PreviewHandler playHandler, double frame, PlayStatus status)
        {
            // Cleared before SetPlayFrame below, which would otherwise rebind again.
            m_IsTimelineReleased = false;
            m_PlayCommand = playCommand;
            m_PlayHandler = playHandler;
            m_PlayHandler.OnPreviewStart += new PreviewStartHandler(Engine_OnPreviewStart);
            m_PlayHandler.OnPreviewPlay += new PreviewPlayHandler(Engine_OnPreviewPlay);
            m_PlayHandler.OnPreviewStop += new PreviewStopHandler(Engine_OnPreviewStop);
            m_PlayHandler.OnPreviewEnd += new PreviewEndHandler(Engine_OnPreviewEnd);
            m_PlayHandler.OnPreviewError += new PreviewErrorHandler(Engine_OnPreviewError);
            m_PlayHandler.OnPreviewSeek += new PreviewSeekHandler(Engine_OnPreviewSeek);
            if (m_IsVolumeSet)
            {
                SendVolume();
            }

            // The length is unknown until the new preview reports it; the old one must not count
            // as its end.
            m_TotalFrames = 0;
            // Pause first so a PlayOut left from before does not make PlayPreview restart from 0.
            PlayStatus = PlayStatus.Pause;
            SetPlayFrame(frame);
            if (PlayStatus.Play == status)
            {
                PlayPreview();
            }
            else
            {
                PausePreview();
            }
        }

        private void SendVolume()
        {
            if (null != m_PlayCommand)
            {
                // The volume travels in wParam of the shared command object.
                m_PlayCommand.wParam = m_TimelineStatus.VolumeValue;
                PbPreviewMgr.RaisePreviewCommand(PreviewCommandID.OFF_SIGNAL_SCRBAR_VOLUME, m_PlayCommand);
            }
        }
        #endregion

        #region Fast and Slow Play
        private void StartShuttle(double rate, PlayStatus status)
        {
            // Send stops any running shuttle, so the timer is restarted only after it.
            if (Send(PreviewCommandID.Stop))
            {
                m_ShuttleRate = rate;
                SetStatus(status);
                m_ShuttleTimer.Start();
            }
        }

        private void StopShuttle()
        {
            m_ShuttleTimer.Stop();
        }

        private void m_ShuttleTimer_Tick(object sender, EventArgs e)
        {
            // Step = rate × fps × 0.1 s; at 30 frames per second fast play moves 4 × 30 × 0.1 = 12
            // frames per tick, slow play 1.5.
            double frame = m_CurrentFrame + m_ShuttleRate * FRAMERATE * SHUTTLE_INTERVAL / (FRAMERATE_BASE * 1000d);
            // While the length is still 0, the first tick counts as the end.
            if (frame >= m_TotalFrames)
            {
                StopShuttle();
                SetPlayFrame(m_TotalFrames);
                PlayStatus = PlayStatus.PlayOut;
                // Reaching the end raises PreviewEnd just as normal play does.
                Raise(PreviewEnd, m_CurrentFrame);
            }
            else if (frame <= 0)
            {
                StopShuttle();
                SetPlayFrame(0);
                // Reaching the start pauses and raises no event.
                PlayStatus = PlayStatus.Pause;
            }
            else
            {
                SetPlayFrame(frame);
            }
        }
        #endregion

        #region Engine Events
        // The engine raises its events on its own thread: they are handled on the player's.
        private void Engine_OnPreviewStart(object sender, IPreviewEventArgs param)
        {
            Post(OnPreviewStart, param);
        }

        private void Engine_OnPreviewPlay(object sender, IPreviewEventArgs param)
        {
            Post(OnPreviewPlay, param);
        }

        private void Engine_OnPreviewStop(object sender, IPreviewEventArgs param)
        {
            // Stop and seek only move the position; no event is raised.
            Post(UpdatePosition, param);
        }

        private void Engine_OnPreviewEnd(object sender, IPreviewEventArgs param)
        {
            Post(OnPreviewEnd, param);
        }

        private void Engine_OnPreviewError(object sender, IPreviewEventArgs param)
        {
            Post(OnPreviewError, param);
        }

        private void Engine_OnPreviewSeek(object sender, IPreviewEventArgs param)
        {
            Post(UpdatePosition, param);
        }

        private void Post(Action<IPreviewEventArgs> handler, IPreviewEventArgs param)
        {
            // Queued without blocking the engine's thread.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                // Events queued before the preview was released are dropped once nothing is bound.
                if (null != m_PlayHandler)
                {
                    handler(param);
                }
            }));
        }

        private void OnPreviewStart(IPreviewEventArgs param)
        {
            UpdatePosition(param);
            // The full length and duration are taken only from the start event.
            m_TimelineStatus.AllFrames = (long)param.PreviewFrames;
            m_TimelineStatus.TotalTimelength = (long)param.TotalTimelength;
            Raise(PreviewStart, param.CurrentFrameIndex);
        }

        private void OnPreviewPlay(IPreviewEventArgs param)
        {
            // Late play events during pause, stop or shuttle must not move the position.
            if (PlayStatus.Play == PlayStatus)
            {
                UpdatePosition(param);
                Raise(PreviewPlay, param.CurrentFrameIndex);
            }
        }

        private void OnPreviewEnd(IPreviewEventArgs param)
        {
            UpdatePosition(param);
            // PlayOut makes the next play start from 0.
            SetStatus(PlayStatus.PlayOut);
            Raise(PreviewEnd, param.CurrentFrameIndex);
        }

        private void OnPreviewError(IPreviewEventArgs param)
        {
            StopShuttle();
            SetStatus(PlayStatus.Stop);
            Raise(PreviewError, param.CurrentFrameIndex);
        }

        private void UpdatePosition(IPreviewEventArgs param)
        {
            // Every position event refreshes the length as well.
            m_TotalFrames = (ulong)param.PreviewFrames;
            m_CurrentFrame = param.CurrentFrameIndex;
            ShowPosition();
        }
        #endregion

        #region Seek Bar and Time
        private void ShowPosition()
        {
            m_IsSeekBarUpdating = true;
            // Maximum is set before Value so the value is not clamped to the old maximum.
            seekBar.Maximum = m_TotalFrames;
            if (!m_IsSeekBarDragging)
            {
                seekBar.Value = m_CurrentFrame;
            }
            m_IsSeekBarUpdating = false;

            tbPlayTime.Text = string.Format(TIME_FORMAT, FrameToTime(m_CurrentFrame), FrameToTime(m_TotalFrames));
        }

        private static string FrameToTime(double frame)
        {
            // The fraction of a frame is cut off for display.
            return TimeStringConverter.FrameToHHMMSSFF((ulong)frame, FRAMERATE, FRAMERATE_BASE);
        }

        private void seekBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Every user move seeks, during a drag as well.
            if (!m_IsSeekBarUpdating)
            {
                SetPlayFrame(e.NewValue);
            }
        }

        private void seekBar_DragStarted(object sender, DragStartedEventArgs e)
        {
            m_IsSeekBarDragging = true;
        }

        private void seekBar_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            m_IsSeekBarDragging = false;
            // A final seek on release makes the engine end at the thumb.
            SetPlayFrame(seekBar.Value);
            if (null != ButtonFocus)
            {
                ButtonFocus();
            }
        }
        #endregion

        #region Loading and Power
        private void PlayerArea_Loaded(object sender, RoutedEventArgs e)
        {
            // SystemEvents is static: without the removal on Unloaded it would keep this control
            // alive.
            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            // A preview already bound is kept, when loaded again too.
            if (null != m_PlayCommand)
            {
                return;
            }

            // after the window's own Loaded handlers, which subscribe to the player's events
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                // Checked again, since a preview may have been bound while this waited.
                if (null == m_PlayCommand)
                {
                    // The preview dialog plays from 0; other players show the kept frame paused.
                    ReloadTimeLinePlayer(m_IsPreviewMainWindow ? 0 : m_CurrentFrame,
                                         m_IsPreviewMainWindow ? PlayStatus.Play : PlayStatus.Pause);
                }
            }));
        }

        private void PlayerArea_Unloaded(object sender, RoutedEventArgs e)
        {
            SystemEvents.PowerModeChanged -= new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
        }

        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            if (PowerModes.Suspend != e.Mode)
            {
                return;
            }
            // Send priority runs the pause ahead of other queued work before the system sleeps.
            Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                PausePreview();
                if (null != PowerManagerTrigger)
                {
                    PowerManagerTrigger(this, EventArgs.Empty);
                }
            }));
        }
        #endregion

        #region Commands and Raising
        /// <summary>
        /// Ends fast or slow play and sends the command to the bound preview; false when none is bound
        /// </summary>
        private bool Send(PreviewCommandID command, params double[] param)
        {
            StopShuttle();
            if (null == m_PlayCommand)
            {
                return false;
            }
            // Commands without a value send an empty array.
            PbPreviewMgr.RaisePreviewCommand(command, m_PlayCommand, param);
            return true;
        }

        /// <summary>
        /// Sets the play status and tells whether the play button is to be hidden (playing) or shown
        /// </summary>
        private void SetStatus(PlayStatus status)
        {
            PlayStatus = status;
            // Only Play hides the play button; every other status, shuttle play included, shows
            // it.
            EventHandler handler = (PlayStatus.Play == status) ? ButtonStatusChangeHidden : ButtonStatusChangeVisibile;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void Raise(PreviewEventHandler handler, double frame)
        {
            if (null != handler)
            {
                handler(this, new PlayEventArgs(frame));
            }
        }
        #endregion
    }
}
