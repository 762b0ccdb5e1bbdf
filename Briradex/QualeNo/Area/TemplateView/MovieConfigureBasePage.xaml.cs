/*
 * Keeps the movie settings in a static dictionary shared by every instance of the page. SetValue
 * fills the dictionary, and ShowValues copies it into the tabs, combos, time boxes and slider.
 * ApplyValues reads the controls back, then stores and reports through the static
 * MovieConfigureValueChanged only the values that differ. Every option that ShowValues and
 * ApplyValues read must first be handed in through SetValue, because the dictionary's indexer
 * throws KeyNotFoundException for a missing key.
 */
namespace Briradex.QualeNo.Area.TemplateView
{
    using System.Collections.Generic;
    using System.Windows.Controls;

    using PbCore;
    using PbResource;
    using Qualeno.DataSource.TemplateData;

    /// <summary>
    /// The page of the movie settings in MovieSetter2. The values it shows are handed in beforehand
    /// (SetValue); each value the user changes is told through MovieConfigureValueChanged.
    /// </summary>
    public partial class MovieConfigureBasePage : Page
    {
        #region Fields

        /// <summary>
        /// The time is stored in milliseconds; this converts between milliseconds and seconds.
        /// </summary>
        private const int SECOND_MSEC = 1000;
        private const int MINUTE_SEC = 60;

        /// <summary>
        /// The keys of the texts the page shows ({DynamicResource key})
        /// </summary>
        private static readonly string[] TEXT_KEYS =
        {
            "D_MSET_STR_2", "D_MSET_STR_3", "D_MSET_STR_4", "D_MSET_STR_5", "D_MSET_STR_6", "D_MSET_STR_7",
            "D_MSET_STR_8", "D_MSET_STR_9", "D_MSET_STR_10", "D_MSET_STR_11", "D_MSET_STR_12", "D_MSET_STR_13",
            "D_MSET_STR_14", "D_CRT_02_STR_14", "D_CRT_02_STR_16", "M_CRT_01_STR_35_1", "M_CRT_01_STR_35_2",
            "M_CRT_01_STR_35_3"
        };

        /// <summary>
        /// Because it is static, values set through one page are seen by every page.
        /// </summary>
        private static Dictionary<MovieConfigureValueOption, object> m_Values = new Dictionary<MovieConfigureValueOption, object>();

        /// <summary>
        /// A value was changed by the user
        /// </summary>
        public static event MovieConfigureValueChangedEventHandler MovieConfigureValueChanged;

        #endregion

        #region Constructor

        public MovieConfigureBasePage()
        {
            foreach (string key in TEXT_KEYS)
            {
                // The texts are filled in before InitializeComponent, so the markup's
                // DynamicResource references find them in the page's own resources.
                this.Resources[key] = StringLoader.GlobalStringLoader.GetString(key);
            }

            this.InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Hands in a value the page shows.
        /// </summary>
        public static void SetValue(MovieConfigureValueOption option, object value)
        {
            m_Values[option] = value;
        }

        /// <summary>
        /// Shows the values: the movie tab first in the template view, else the sound tab;
        /// the aspect is fixed at 16:9 for a 3D template.
        /// </summary>
        public void ShowValues(bool isTemplateView, bool isAspectOnly16R9)
        {
            this.settingTab.SelectedItem = isTemplateView ? this.movieTab : this.soundTab;

            foreach (ComboBoxItem item in this.aspectCombo.Items)
            {
                // In the 16:9-only case the WideSize item is chosen whatever is stored; otherwise
                // it is the item whose tag converts to the stored aspect string. The loop does not
                // stop at a match, so the last match wins.
                if (isAspectOnly16R9 ? AspectType.WideSize == (AspectType)item.Tag
                    : object.Equals(m_Values[MovieConfigureValueOption.AspectValue], MovieAspectConverter.AspectTypeConvertString((AspectType)item.Tag)))
                {
                    this.aspectCombo.SelectedItem = item;
                }
            }
            // A disabled aspect combo makes ApplyValues skip the aspect, so the stored aspect
            // stays as it was.
            this.aspectCombo.IsEnabled = !isAspectOnly16R9;

            // The stored value must be a boxed long for this unboxing cast. Integer division drops
            // the milliseconds: 125500 gives 125 s, shown as 2 and 5.
            long length = (long)m_Values[MovieConfigureValueOption.TimeValue] / SECOND_MSEC;
            this.minuteBox.Text = (length / MINUTE_SEC).ToString();
            this.secondBox.Text = (length % MINUTE_SEC).ToString();

            // SelectByTag leaves the current selection in place when no tag matches.
            SelectByTag(this.voiceCombo, m_Values[MovieConfigureValueOption.VoicechoiceValue]);
            SelectByTag(this.orderCombo, m_Values[MovieConfigureValueOption.TacticsOrder]);
            this.mixSlider.Value = System.Convert.ToDouble(m_Values[MovieConfigureValueOption.MixRateValue]);
        }

        /// <summary>
        /// Tells each value the user changed.
        /// </summary>
        public void ApplyValues()
        {
            ComboBoxItem aspect = this.aspectCombo.SelectedItem as ComboBoxItem;
            if (this.aspectCombo.IsEnabled && null != aspect)
            {
                this.ChangeValue(MovieConfigureValueOption.AspectValue, MovieAspectConverter.AspectTypeConvertString((AspectType)aspect.Tag));
            }

            int minute;
            int second;
            // The time changes only when both boxes hold integers, neither is negative and the
            // seconds are below 60; otherwise the stored time stays.
            if (int.TryParse(this.minuteBox.Text, out minute) && int.TryParse(this.secondBox.Text, out second)
                && 0 <= minute && 0 <= second && second < MINUTE_SEC)
            {
                // The minutes are widened to long before multiplying so that large counts do not
                // overflow int; 3 and 20 give (180 + 20) × 1000 = 200000.
                this.ChangeValue(MovieConfigureValueOption.TimeValue, ((long)minute * MINUTE_SEC + second) * SECOND_MSEC);
            }

            this.ChangeSelectedValue(MovieConfigureValueOption.VoicechoiceValue, this.voiceCombo);
            this.ChangeSelectedValue(MovieConfigureValueOption.TacticsOrder, this.orderCombo);
            // The cast drops the slider's fraction (49.7 gives 49) and stores a boxed uint.
            this.ChangeValue(MovieConfigureValueOption.MixRateValue, (uint)this.mixSlider.Value);
        }

        private static void SelectByTag(ComboBox combo, object value)
        {
            foreach (ComboBoxItem item in combo.Items)
            {
                if (object.Equals(item.Tag, value))
                {
                    combo.SelectedItem = item;
                }
            }
        }

        private void ChangeSelectedValue(MovieConfigureValueOption option, ComboBox combo)
        {
            ComboBoxItem item = combo.SelectedItem as ComboBoxItem;
            if (null != item)
            {
                this.ChangeValue(option, item.Tag);
            }
        }

        private void ChangeValue(MovieConfigureValueOption option, object newValue)
        {
            // object.Equals compares the boxed values by type and value, so a boxed int 50 and a
            // boxed uint 50 count as different and are reported as a change.
            if (!object.Equals(m_Values[option], newValue))
            {
                // The value is stored before raising, so a later ApplyValues with the same control
                // values reports nothing.
                m_Values[option] = newValue;
                if (null != MovieConfigureValueChanged)
                {
                    MovieConfigureValueChanged(this, new MovieConfigureValueChangedEventArgs(option, newValue));
                }
            }
        }

        #endregion
    }
}
