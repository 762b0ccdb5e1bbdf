using System.Windows;
using System.Windows.Controls;
using PbResource;

namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// The transport bar of the preview: rewind, slow rewind, play/pause, stop, slow forward, fast forward and the volume.
    /// Each button raises its event; the owner drives the player and tells the bar with SetStatus whether it plays.
    /// </summary>
    public partial class PlayCtrlArea : UserControl
    {
        #region Delegate
        /// <summary>
        /// RoutedEventArgs lets one handler type carry both the buttons' click arguments and the
        /// volume's property-change arguments.
        /// </summary>
        public delegate void CtrlHandler(object sender, RoutedEventArgs e);
        #endregion

        #region Event
        public event CtrlHandler CtrlPlay;
        public event CtrlHandler CtrlPause;
        public event CtrlHandler CtrlStop;
        public event CtrlHandler CtrlFowardPlay;
        public event CtrlHandler CtrlFDSlowPlay;
        public event CtrlHandler CtrlBWSlowPlay;
        public event CtrlHandler CtrlBackwardPlay;

        /// <summary>
        /// The volume or the mute state of the volume control changed
        /// </summary>
        public event CtrlHandler CtrlVolume;
        #endregion

        #region C'tor
        public PlayCtrlArea()
        {
            InitializeComponent();

            // The labels are read once here; the XAML gives no text of its own.
            StringLoader loader = StringLoader.GlobalStringLoader;
            btnBackward.Content = loader.GetString("M_PREV_CTRL_1");
            btnBWSlow.Content = loader.GetString("M_PREV_CTRL_2");
            btnPlay.Content = loader.GetString("PB_CTRL_TIP_1_1");
            btnPause.Content = loader.GetString("PB_CTRL_TIP_1_2");
            btnStop.Content = loader.GetString("M_PREV_CTRL_3");
            btnFDSlow.Content = loader.GetString("M_PREV_CTRL_4");
            btnForward.Content = loader.GetString("M_PREV_CTRL_5");

            // Each click passes on its own sender and arguments; a click whose event has no
            // subscriber is dropped.
            btnBackward.Click += delegate(object sender, RoutedEventArgs e) { Raise(CtrlBackwardPlay, sender, e); };
            btnBWSlow.Click += delegate(object sender, RoutedEventArgs e) { Raise(CtrlBWSlowPlay, sender, e); };
            btnPlay.Click += delegate(object sender, RoutedEventArgs e) { Raise(CtrlPlay, sender, e); };
            btnPause.Click += delegate(object sender, RoutedEventArgs e) { Raise(CtrlPause, sender, e); };
            btnStop.Click += delegate(object sender, RoutedEventArgs e) { Raise(CtrlStop, sender, e); };
            btnFDSlow.Click += delegate(object sender, RoutedEventArgs e) { Raise(CtrlFDSlowPlay, sender, e); };
            btnForward.Click += delegate(object sender, RoutedEventArgs e) { Raise(CtrlFowardPlay, sender, e); };
            // A volume change and a mute change both raise CtrlVolume; only the argument type
            // (double or bool) tells them apart.
            volume.ValueChanged += delegate(object sender, RoutedPropertyChangedEventArgs<double> e) { Raise(CtrlVolume, sender, e); };
            volume.MuteChanged += delegate(object sender, RoutedPropertyChangedEventArgs<bool> e) { Raise(CtrlVolume, sender, e); };
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Shows the pause button while the player plays (ON), the play button otherwise (OFF)
        /// </summary>
        public void SetStatus(BitRate status)
        {
            // Any status but ON counts as not playing.
            bool isPlaying = (BitRate.ON == status);
            // Hidden keeps each button's space in the layout.
            btnPlay.Visibility = isPlaying ? Visibility.Hidden : Visibility.Visible;
            btnPause.Visibility = isPlaying ? Visibility.Visible : Visibility.Hidden;
        }
        #endregion

        #region Raising
        /// <summary>
        /// The handler is passed in as a copy of the event's delegate, so it cannot turn null
        /// between the check and the call.
        /// </summary>
        private static void Raise(CtrlHandler handler, object sender, RoutedEventArgs e)
        {
            if (null != handler)
            {
                handler(sender, e);
            }
        }
        #endregion
    }
}
