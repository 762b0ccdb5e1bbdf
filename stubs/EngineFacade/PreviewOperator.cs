// Stands in for the player of the native video engine (Qualeno.EngineFacade): a clock that plays through the length
// of the file or timeline and raises the same events as playback (start, play, stop, seek, end) on its own thread,
// while the windows stay black. Nothing is decoded and no sound is played.
using System;
using System.Threading;
using Qualeno.DataSource.PreviewData;

namespace Qualeno.EngineFacade
{
    internal class PreviewOperator : IPreviewOperator, IDisposable
    {
        #region Constants
        private const int TICK_MILLISECONDS = 100;
        #endregion

        #region Fields
        private readonly object m_Lock = new object();
        private readonly PreviewCommand m_Operate = new PreviewCommand();
        private readonly PreviewHandler m_PlayHandler = new PreviewHandler();
        private readonly Timer m_Timer;
        private readonly double m_TotalTimelength;
        private readonly double m_PreviewFrames;
        private PreviewWindow m_Window;
        private PreviewWindow m_Window1;
        private PreviewWindow m_Window2;
        private IPreviewQuality m_PreviewQuality = new PreviewQuality();
        private double m_Frame = 0;
        private bool m_IsStarted = false;
        private bool m_IsPlaying = false;
        private DateTime m_LastTick;
        #endregion

        #region Constructor
        /// <summary>A preview of the length in milliseconds</summary>
        internal PreviewOperator(ulong length)
        {
            m_TotalTimelength = length;
            m_PreviewFrames = Math.Floor(length * 30000d / 1001000d);
            m_Timer = new Timer(OnTick, null, Timeout.Infinite, Timeout.Infinite);
            m_Operate.OnCommandChange += new PreviewCommandHandler(OnCommandChange);
        }
        #endregion

        #region IPreviewOperator Members
        public PreviewCommand Operate
        {
            get { return m_Operate; }
        }

        public PreviewHandler PlayHandler
        {
            get { return m_PlayHandler; }
        }

        public PreviewWindow Window
        {
            get { return m_Window ?? (m_Window = new PreviewWindow()); }
        }

        public PreviewWindow Window1
        {
            get { return m_Window1 ?? (m_Window1 = new PreviewWindow()); }
        }

        public PreviewWindow Window2
        {
            get { return m_Window2 ?? (m_Window2 = new PreviewWindow()); }
        }

        public PreviewWindow ViewWindow
        {
            get { return Window; }
        }

        public IPreviewQuality PreviewQuality
        {
            get { return m_PreviewQuality; }
            set { m_PreviewQuality = value; }
        }
        #endregion

        #region Methods
        public void Dispose()
        {
            lock (m_Lock)
            {
                m_IsPlaying = false;
                m_Timer.Dispose();
            }
        }

        private void OnCommandChange(PreviewCommand command, object param)
        {
            switch (command.Id)
            {
                case PreviewCommandID.Play:
                case PreviewCommandID.OFF_SIGNAL_PLAY_PAUSE:
                    if (m_IsPlaying)
                    {
                        Pause();
                    }
                    else
                    {
                        Play();
                    }
                    break;
                case PreviewCommandID.OFF_SIGNAL_PLAY_STOP:
                    if (0 != command.wParam)
                    {
                        Play();
                    }
                    else
                    {
                        Pause();
                    }
                    break;
                case PreviewCommandID.PlayFromStart:
                case PreviewCommandID.PlayAndSeek:
                case PreviewCommandID.PlayAndSeekR:
                    Seek(command.wParam);
                    Play();
                    break;
                case PreviewCommandID.PlayEnd:
                case PreviewCommandID.PlayForExTimeLine:
                    Play();
                    break;
                case PreviewCommandID.Stop:
                    Pause();
                    break;
                case PreviewCommandID.End:
                case PreviewCommandID.Destroy:
                case PreviewCommandID.OFF_SIGNAL_PLAY_EXIT:
                case PreviewCommandID.OFF_SIGNAL_CLOSE:
                    Pause();
                    Seek(0);
                    break;
                case PreviewCommandID.Seek:
                case PreviewCommandID.OFF_SIGNAL_SCRBAR_MOVE:
                    Seek(command.wParam);
                    break;
                default:
                    // Volume, 3D, media release: nothing to do without a decoder.
                    break;
            }
        }

        private void Play()
        {
            bool isStarting;
            lock (m_Lock)
            {
                if (m_IsPlaying)
                {
                    return;
                }
                isStarting = !m_IsStarted;
                m_IsStarted = true;
                m_IsPlaying = true;
                if (m_Frame >= m_PreviewFrames)
                {
                    m_Frame = 0;
                }
                m_LastTick = DateTime.Now;
                m_Timer.Change(TICK_MILLISECONDS, TICK_MILLISECONDS);
            }
            if (isStarting)
            {
                m_PlayHandler.raise_OnPreviewStart(this, Position());
            }
        }

        private void Pause()
        {
            lock (m_Lock)
            {
                if (!m_IsPlaying)
                {
                    return;
                }
                m_IsPlaying = false;
                m_Timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            m_PlayHandler.raise_OnPreviewStop(this, Position());
        }

        private void Seek(double frame)
        {
            lock (m_Lock)
            {
                m_Frame = Math.Max(0, Math.Min(frame, m_PreviewFrames));
            }
            m_PlayHandler.raise_OnPreviewSeek(this, Position());
        }

        private void OnTick(object state)
        {
            bool isEnd;
            lock (m_Lock)
            {
                if (!m_IsPlaying)
                {
                    return;
                }
                DateTime now = DateTime.Now;
                m_Frame += (now - m_LastTick).TotalMilliseconds * 30000d / 1001000d;
                m_LastTick = now;
                isEnd = m_Frame >= m_PreviewFrames;
                if (isEnd)
                {
                    m_Frame = m_PreviewFrames;
                    m_IsPlaying = false;
                    m_Timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
            if (isEnd)
            {
                m_PlayHandler.raise_OnPreviewEnd(this, Position());
            }
            else
            {
                m_PlayHandler.raise_OnPreviewPlay(this, Position());
            }
        }

        private IPreviewEventArgs Position()
        {
            lock (m_Lock)
            {
                return new PreviewEventArgs(Math.Floor(m_Frame), m_PreviewFrames, m_TotalTimelength);
            }
        }
        #endregion
    }
}
