/*
 * Builds in code a horizontal panel holding a toggle button and a slider, bound to this control's
 * IsMuted and Value dependency properties, so a change on either side shows on the other. Value is
 * clamped into 0 to 100 before it is stored. Each property's change callback then raises a direct
 * routed event that carries the old and new values. Both properties bind two-way by default, so
 * outside bindings receive the user's changes without setting a binding mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace PbControls
{
    /// <summary>
    /// Volume control: a mute button and a volume slider (0 to 100).
    /// Raises ValueChanged when the volume changes and MuteChanged when the mute state changes.
    /// </summary>
    public class VolumeController : UserControl
    {
        #region Fields

        private const double VOLUME_MIN_VALUE = 0;
        private const double VOLUME_MAX_VALUE = 100;
        /// <summary>
        /// Default of Value in its property metadata, used until something sets the volume.
        /// </summary>
        private const double VOLUME_DEFAULT_VALUE = 50;
        /// <summary>
        /// Slider step for the arrow keys; LargeChange is the step for Page Up and Page Down and
        /// for clicks on the track.
        /// </summary>
        private const double VOLUME_SMALL_CHANGE = 5;
        private const double VOLUME_LARGE_CHANGE = 10;
        private const double SLIDER_WIDTH = 80;
        private const double MUTE_BUTTON_WIDTH = 20;

        /// <summary>
        /// Value dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(VolumeController),
            new FrameworkPropertyMetadata(VOLUME_DEFAULT_VALUE, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        /// <summary>
        /// IsMuted dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMutedProperty = DependencyProperty.Register(
            "IsMuted", typeof(bool), typeof(VolumeController),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsMutedChanged));

        /// <summary>
        /// ValueChanged routed event.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Direct, typeof(RoutedPropertyChangedEventHandler<double>), typeof(VolumeController));

        /// <summary>
        /// MuteChanged routed event.
        /// </summary>
        public static readonly RoutedEvent MuteChangedEvent = EventManager.RegisterRoutedEvent(
            "MuteChanged", RoutingStrategy.Direct, typeof(RoutedPropertyChangedEventHandler<bool>), typeof(VolumeController));

        #endregion

        #region Constructor

        public VolumeController()
        {
            ToggleButton muteButton = new ToggleButton();
            muteButton.Width = MUTE_BUTTON_WIDTH;
            // ToggleButton.IsChecked binds two-way by default, so pressing the button writes
            // IsMuted, and setting IsMuted from code redraws the button state.
            muteButton.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsMuted") { Source = this });

            Slider volumeSlider = new Slider();
            volumeSlider.Minimum = VOLUME_MIN_VALUE;
            volumeSlider.Maximum = VOLUME_MAX_VALUE;
            volumeSlider.SmallChange = VOLUME_SMALL_CHANGE;
            volumeSlider.LargeChange = VOLUME_LARGE_CHANGE;
            volumeSlider.Width = SLIDER_WIDTH;
            volumeSlider.VerticalAlignment = VerticalAlignment.Center;
            // RangeBase.Value also binds two-way by default, so dragging the slider writes Value,
            // which passes through CoerceValue and then OnValueChanged.
            volumeSlider.SetBinding(RangeBase.ValueProperty, new Binding("Value") { Source = this });

            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            panel.Children.Add(muteButton);
            panel.Children.Add(volumeSlider);
            this.Content = panel;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Volume, 0 to 100.
        /// </summary>
        public double Value
        {
            // GetValue returns the effective value, which is the coerced one when CoerceValue
            // changed it.
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Whether the sound is muted.
        /// </summary>
        public bool IsMuted
        {
            get { return (bool)GetValue(IsMutedProperty); }
            set { SetValue(IsMutedProperty, value); }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the volume changes.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> ValueChanged
        {
            // Handlers are kept in the element's routed event store, so AddHandler and
            // RemoveHandler manage them instead of a delegate field.
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// Raised when the mute state changes.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> MuteChanged
        {
            add { AddHandler(MuteChangedEvent, value); }
            remove { RemoveHandler(MuteChangedEvent, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VolumeController controller = (VolumeController)d;
            // WPF runs this only when the effective value really changes, so setting the same
            // volume again raises nothing. With Direct routing, only handlers attached to this
            // controller receive it; a drag from 50 to 55 gives OldValue 50 and NewValue 55.
            controller.RaiseEvent(new RoutedPropertyChangedEventArgs<double>((double)e.OldValue, (double)e.NewValue, ValueChangedEvent));
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            // Coercion runs before the change callback, so the event sees the clamped number:
            // setting 150 while at 50 stores 100 and raises 50 to 100, and setting -5 stores 0.
            double volume = (double)value;
            if (volume < VOLUME_MIN_VALUE)
            {
                return VOLUME_MIN_VALUE;
            }
            if (volume > VOLUME_MAX_VALUE)
            {
                return VOLUME_MAX_VALUE;
            }
            return volume;
        }

        private static void OnIsMutedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VolumeController controller = (VolumeController)d;
            // As with the volume, this fires only on a real change, such as unchecking the mute
            // button, which gives OldValue true and NewValue false.
            controller.RaiseEvent(new RoutedPropertyChangedEventArgs<bool>((bool)e.OldValue, (bool)e.NewValue, MuteChangedEvent));
        }

        #endregion
    }
}
