using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PbCore;
using Qualeno.DataSource.ProjectData;

namespace PreviewControls
{
    /// <summary>
    /// 场景调整 (scene adjust): which part of its movie the current clip of PbSourceMgr shows. The bar shows the
    /// movie's parts (PbRangeMgr: the clip's own part, the parts other clips use, the unused rest); the slider moves
    /// the start of the clip's part, keeping its length; OK sets it (PbSourceMgr.SetBeginFrame).
    /// </summary>
    public partial class MaterialEditor : Window
    {
        /// <summary>
        /// Requested size of the preview picture, a 16:9 frame.
        /// </summary>
        private const uint PICTURE_WIDTH = 480;
        private const uint PICTURE_HEIGHT = 270;

        #region Fields
        private readonly SourceAdvance m_Source;
        private readonly ulong m_FrameBegin;
        private bool m_IsScenceMoved;
        #endregion

        #region Events
        /// <summary>
        /// The clip shows another part of its movie
        /// </summary>
        public event EventHandler ScenceChanged;
        #endregion

        #region Constructor
        public MaterialEditor(ulong frameBegin, ulong timeBegin)
        {
            InitializeComponent();
            m_Source = PbSourceMgr.GetCurrentSource();
            m_FrameBegin = frameBegin;

            ulong frameNum = m_Source.Material.FrameNum;
            ulong duration = m_Source.ActiveRange.FrameDuration;
            // The slider's maximum is the last start frame that keeps the clip's part inside the
            // movie. For example, 3000 frames with a 500-frame part gives 2500. If the movie is
            // not longer than the part, the maximum is 0 and the start cannot move. The check also
            // prevents unsigned underflow.
            this.startSlider.Maximum = (frameNum > duration) ? frameNum - duration : 0;
            this.startSlider.Value = frameBegin;
            ShowRangeBar();
            ShowStart(frameBegin, timeBegin);
        }
        #endregion

        #region Properties
        /// <summary>
        /// True when OK moved the clip's part
        /// </summary>
        public bool IsScenceMoved
        {
            get { return m_IsScenceMoved; }
        }
        #endregion

        #region Inner functions
        private void ShowRangeBar()
        {
            foreach (RangeAdvance range in PbRangeMgr.GetRangeAdvanceCollection(m_Source.Source))
            {
                ColumnDefinition column = new ColumnDefinition();
                // Star widths make each column's share of the bar proportional to its fragment
                // length.
                column.Width = new GridLength(range.FragmentLength, GridUnitType.Star);
                this.rangeBar.ColumnDefinitions.Add(column);

                Border part = new Border();
                switch (range.UsingStatus)
                {
                    case RangeUsingStatus.CurrentHole:
                        part.Background = Brushes.Orange;
                        break;
                    case RangeUsingStatus.OtherHole:
                        part.Background = Brushes.Gray;
                        break;
                    default:
                        part.Background = Brushes.LightGray;
                        break;
                }
                // Places the part in the column just added.
                Grid.SetColumn(part, this.rangeBar.ColumnDefinitions.Count - 1);
                this.rangeBar.Children.Add(part);
            }
        }

        /// <summary>
        /// Shows the picture and time of the frame the clip would start at
        /// </summary>
        private void ShowStart(ulong frame, ulong time)
        {
            IThumbnailImage image = PbSourceMgr.AttachAnimationImage(m_Source, frame, PICTURE_WIDTH, PICTURE_HEIGHT);
            if (null != image)
            {
                // A weak image whose target was already collected gives a null Source.
                this.picture.Source = image.IsWeakImage ? image.WeakImage.Target as ImageSource : image.StrongImage;
            }
            // The time is shown as hours, minutes, seconds and tenths; for example, 83500 ms shows
            // as 0:01:23.5.
            this.startTime.Text = TimeSpan.FromMilliseconds(time).ToString(@"h\:mm\:ss\.f");
        }

        private ulong SliderFrame
        {
            // Rounds the slider's double value to the nearest whole frame.
            get { return (ulong)Math.Round(this.startSlider.Value); }
        }

        private void OnStartChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // With a zero frame rate the time would divide by zero, so the shown picture and time
            // stay unchanged.
            if (0 == m_Source.Material.Framerate)
            {
                return;
            }
            ulong frame = SliderFrame;
            // Time in ms is frame * 1000 * FramerateBase / Framerate, truncated. For example,
            // frame 90 at 30000/1001 gives 3003 ms.
            ShowStart(frame, frame * 1000 * m_Source.Material.FramerateBase / m_Source.Material.Framerate);
        }

        private void OnClickOK(object sender, RoutedEventArgs e)
        {
            // An unchanged start sets nothing and raises no event, but the dialog still returns
            // true.
            if (SliderFrame != m_FrameBegin)
            {
                PbSourceMgr.SetBeginFrame(SliderFrame);
                m_IsScenceMoved = true;
                if (null != ScenceChanged)
                {
                    ScenceChanged(this, EventArgs.Empty);
                }
            }
            this.DialogResult = true;
        }
        #endregion
    }
}
