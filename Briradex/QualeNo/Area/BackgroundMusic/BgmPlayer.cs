/*
 * Plays one music file in a preview player hosted inside a given Border, and loops it with a
 * volume envelope. Play stops any current file and gets a player from PbPreviewMgr. It then
 * subscribes to the player's start and play events and sends commands through one shared
 * PreviewCommand object. On start the player seeks to the fade-in point. On each play tick the
 * current time picks a region: ramp the volume up, send full volume once, ramp it down, or seek
 * back to loop. Stop sends the exit command and tears the player down, and bgmPlayStatus decides
 * which commands are actually raised.
 */
using System;
using System.Windows.Controls;
using System.Windows;

using Qualeno.DataSource.PreviewData;
using PbCore;
using PbApplication;

namespace Briradex.QualeNo.Area.BackgroundMusic
{
    /// <summary>
    /// Background music player
    /// </summary>
    public class BgmPlayer : UserControl
    {
        PreviewCommand previewCommand = null;
        PreviewHandler previewHandler = null;
        private double frameRate = 0.0;

        #region member variables

        private Border playBorder;
        private FadePlayData musicFadePlayData = null;
        /// <summary>
        /// True once full volume has been sent in the middle region of the current pass. Play and
        /// each loop reset it, so the command goes out once per pass instead of on every tick.
        /// </summary>
        private bool commonVolumeSetted = false;
        private double currentVolume = 100.0;

        private string m_strFilePath = string.Empty;
        private PlayStatus bgmPlayStatus = PlayStatus.ePlaystopped;
        private bool playInitialized = false;
        #endregion

        public BgmPlayer(Border border)
        {
            playBorder = border;
            bgmPlayStatus = PlayStatus.ePlaystopped;
            playInitialized = false;
        }

        #region Property
        /// <summary>
        /// The new volume reaches the player only while a command object exists and the status is
        /// playing or paused. In the middle region it takes effect at once; in a fade region the
        /// next tick recomputes the volume from the new value.
        /// </summary>
        public double CurrentVolume
        {
            get
            {
                return currentVolume;
            }
            set
            {
                currentVolume = value;
                if (null != previewCommand)
                {
                    SetPlayerCommand(PreviewCommandID.OFF_SIGNAL_SCRBAR_VOLUME, currentVolume);
                }
            }
        }
        #endregion

        #region common operator
        private void InitializePlay(String filePath)
        {
            if (!playInitialized)
            {
                m_strFilePath = filePath;
                IPreviewOperator previewOperator = PbPreviewMgr.GetFilePlayer(filePath);

                previewCommand = previewOperator.Operate;
                previewHandler = previewOperator.PlayHandler;
                playBorder.Child = previewOperator.Window;
                previewHandler.OnPreviewStart += new PreviewStartHandler(PlayHandler_OnPreviewStart);
                previewHandler.OnPreviewPlay += new PreviewPlayHandler(PlayHandler_OnPreviewPlay);
                playInitialized = true;
            }
        }

        private void UnInitializePlay()
        {
            if (playInitialized)
            {//to destroy player
                // The player is destroyed by the stored path before the handlers are detached.
                // Removing a new delegate for the same method and target removes the one added in
                // InitializePlay.
                PbPreviewMgr.DestroyMp4Player(m_strFilePath);
                previewHandler.OnPreviewStart -= new PreviewStartHandler(PlayHandler_OnPreviewStart);
                previewHandler.OnPreviewPlay -= new PreviewPlayHandler(PlayHandler_OnPreviewPlay);
                playBorder.Child = null;
                previewHandler = null;
                previewCommand = null;
                playInitialized = false;
            }
        }


        private void PlayHandler_OnPreviewStart(object Sender, IPreviewEventArgs param)
        {
            // Example: a TotalTimelength of 60000 over 1500 frames gives 40 per frame, so a
            // BeginFadeInPoint of 2000 seeks to frame 50.
            frameRate = param.TotalTimelength / param.PreviewFrames;
            ulong startFrame = (ulong)(musicFadePlayData.BeginFadeInPoint / frameRate);
            SetPlayerCommand(PreviewCommandID.OFF_SIGNAL_SCRBAR_MOVE, startFrame);
            // If the status is ePlaying, as Play leaves it, this PLAY_STOP is raised and marks the
            // status ePlayPaused; otherwise it is not forwarded.
            SetPlayerCommand(PreviewCommandID.OFF_SIGNAL_PLAY_STOP, 1);
        }

        private void PlayHandler_OnPreviewPlay(object Sender, IPreviewEventArgs param)
        {
            // Off the UI thread the handler re-enters itself through a synchronous
            // Dispatcher.Invoke at Send priority, so the region logic and the commands always run
            // on the UI thread.
            if (this.Dispatcher.CheckAccess())
            {
            if (0 == param.PreviewFrames)
            {
                return;
            }
            // The frame index is scaled to time: frame 750 of 1500 with a TotalTimelength of 60000
            // gives 30000.
            long currentTime = (long)(((double)param.CurrentFrameIndex / (double)param.PreviewFrames) * param.TotalTimelength);

            // All bounds are strict, so a time exactly on a fade point, or before
            // BeginFadeInPoint, matches no branch and sends nothing for that tick.
            if (musicFadePlayData.BeginFadeInPoint < currentTime && musicFadePlayData.EndFadeInPoint > currentTime)
            {
                PlayFadeIn(currentTime);
            }
            else if (musicFadePlayData.EndFadeInPoint < currentTime && musicFadePlayData.BeginFadeOutPoint > currentTime)
            {//play nomalize volume
                if (!commonVolumeSetted)
                {
                    SetPlayerCommand(PreviewCommandID.OFF_SIGNAL_SCRBAR_VOLUME, currentVolume);
                    commonVolumeSetted = true;
                }
            }
            else if (musicFadePlayData.BeginFadeOutPoint < currentTime && musicFadePlayData.EndFadeOutPoint > currentTime)
            {
                PlayFadeOut(currentTime);
            }
            else if (musicFadePlayData.EndFadeOutPoint < currentTime)
            {//replay
                // Looping seeks back to the fade-in frame and clears commonVolumeSetted so the
                // next pass sends full volume again. startFrame stays 0 if no frames are reported.
                double frameRate = 0.0;
                ulong startFrame = 0;
                if (0 != param.PreviewFrames)
                {
                    frameRate = ((double)param.TotalTimelength / (double)param.PreviewFrames);
                    startFrame = (ulong)(musicFadePlayData.BeginFadeInPoint / frameRate);
                }
                commonVolumeSetted = false;
                SetPlayerCommand(PreviewCommandID.OFF_SIGNAL_SCRBAR_MOVE, startFrame);
            }
            }
            else
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new PreviewPlayHandler(this.PlayHandler_OnPreviewPlay), Sender, param);
            }
        }

        private void PlayFadeIn(long CurrentTime)
        {
            // This is a linear ramp up from 0. With a fade-in from 1000 to 3000, a time of 2000
            // and currentVolume 100, Percent is 1000 / 2000 = 0.5, so the volume is 50.
            long fadeInLen = musicFadePlayData.EndFadeInPoint - musicFadePlayData.BeginFadeInPoint;
            double Percent = (double)(CurrentTime - musicFadePlayData.BeginFadeInPoint) / (double)fadeInLen;
            double volume = currentVolume * Percent;
            SetPlayerCommand(PreviewCommandID.OFF_SIGNAL_SCRBAR_VOLUME, volume);
        }

        private void PlayFadeOut(long CurrentTime)
        {
            // This is a linear ramp down. With a fade-out from 8000 to 10000 and a time of 9500,
            // Percent is 500 / 2000 = 0.25, so the volume is 25 of 100.
            long fadeOutLen = musicFadePlayData.EndFadeOutPoint - musicFadePlayData.BeginFadeOutPoint;
            double Percent = (double)(musicFadePlayData.EndFadeOutPoint - CurrentTime) / (double)fadeOutLen;
            double volume = currentVolume * Percent;
            SetPlayerCommand(PreviewCommandID.OFF_SIGNAL_SCRBAR_VOLUME, volume);
        }

        /// <summary>
        /// Writes the id and value into the shared command object first, then raises
        /// OnCommandChange only when the status allows it. It needs the command object that
        /// InitializePlay sets.
        /// </summary>
        private void SetPlayerCommand(PreviewCommandID commandID, double param)
        {
            previewCommand.Id = commandID;
            previewCommand.wParam = param;

            switch (commandID)
            {
                case PreviewCommandID.OFF_SIGNAL_PLAY_EXIT:
                    {
                        bgmPlayStatus = PlayStatus.ePlaystopped;
                        previewCommand.Id = PreviewCommandID.OFF_SIGNAL_CLOSE;
                        previewCommand.raise_OnCommandChange(null);
                    }
                    break;
                // PLAY_PAUSE is always raised and moves the status to ePlaying. PLAY_STOP is
                // raised only while playing and moves the status to ePlayPaused.
                case PreviewCommandID.OFF_SIGNAL_PLAY_PAUSE:
                    {
                        bgmPlayStatus = PlayStatus.ePlaying;
                        previewCommand.raise_OnCommandChange(null);
                    }
                    break;
                case PreviewCommandID.OFF_SIGNAL_PLAY_STOP:
                    {
                        if (bgmPlayStatus == PlayStatus.ePlaying)
                        {
                            bgmPlayStatus = PlayStatus.ePlayPaused;
                            previewCommand.raise_OnCommandChange(null);
                        }
                    }
                    break;
                // Seeks and volume changes are dropped while stopped, though their id and value
                // stay written on the command object.
                case PreviewCommandID.OFF_SIGNAL_SCRBAR_MOVE:
                    {
                        if ((bgmPlayStatus == PlayStatus.ePlaying) || (bgmPlayStatus == PlayStatus.ePlayPaused))
                        {
                            previewCommand.raise_OnCommandChange(null);
                        }
                    }
                    break;
                case PreviewCommandID.OFF_SIGNAL_SCRBAR_VOLUME:
                    {
                        if ((bgmPlayStatus == PlayStatus.ePlaying) || (bgmPlayStatus == PlayStatus.ePlayPaused))
                        {
                            previewCommand.raise_OnCommandChange(null);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region independence operate
        /// <summary>
        /// start play music
        /// </summary>
        public void Play(string filePath, FadePlayData playData)
        {
            if (bgmPlayStatus != PlayStatus.ePlaystopped)
            {
                Stop();
            }
            if (String.IsNullOrEmpty(filePath) || null == playData)
            {
                return;
            }

            musicFadePlayData = playData;

            commonVolumeSetted = false;

            InitializePlay(filePath);
            // The order matters here. PLAY_PAUSE sets the status to ePlaying, which lets the
            // volume-0 command be raised, so the music starts silent and the fade-in ramps up from
            // there.
            SetPlayerCommand(PreviewCommandID.OFF_SIGNAL_PLAY_PAUSE, 0);
            SetPlayerCommand(PreviewCommandID.OFF_SIGNAL_SCRBAR_VOLUME, 0);
        }
        /// <summary>
        /// stop playing
        /// </summary>
        public void Stop()
        {
            if (bgmPlayStatus == PlayStatus.ePlaystopped)
            {
                return;
            }
            // The finally block tears the player down even if the exit command throws; the catch
            // only rethrows.
            try
            {
                SetPlayerCommand(PreviewCommandID.OFF_SIGNAL_PLAY_EXIT, 0);
            }
            catch
            {
                throw;
            }
            finally
            {
                UnInitializePlay();
            }
        }
        #endregion

    }
}
