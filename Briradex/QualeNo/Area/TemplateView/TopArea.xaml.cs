/*
 * Header strip for a view: a main label, a sub label and a help button. Its properties pass values
 * straight through to those controls. The help button is tied to its host window on Loaded.
 * Dispose takes the strip apart, so the properties must not be used after it runs.
 */
namespace Briradex.QualeNo.Area.TemplateView
{
    using System.Windows;
    using System.Windows.Controls;
    
    using PbCore;
    
    /// <summary>
    /// Interaction logic for TopArea.xaml
    /// </summary>
    public partial class TopArea : UserControl
    {
        public TopArea()
            : base()
        {
            this.InitializeComponent();
        }

        #region Properties

        public string MainLabelContent
        {
            get
            {
                // MainLabel exposes Text while SubLabel exposes Content, so the two properties
                // read different members.
                return this.MainLabel.Text.ToString();
            }
            set
            {
                this.MainLabel.Text = value;
            }
        }

        public string SubLabelContent
        {
            get
            {
                // Reading fails if Content was never assigned.
                return this.SubLabel.Content.ToString();
            }
            set
            {
                this.SubLabel.Content = value;
            }
        }

        /// <summary>
        /// The help topic lives on the button itself; this property only forwards to it.
        /// </summary>
        public HTMLHelpContextID HTMLHelpContextID
        {
            get
            {
                return this.btnHelp.HTMLHelpContextID;
            }
            set
            {
                this.btnHelp.HTMLHelpContextID = value;
            }            
        }

        #endregion

        #region Event

        private void topArea_Loaded(object sender, RoutedEventArgs e)
        {
            // The host window exists only once the control is in the visual tree, so Caller is set
            // here rather than in the constructor.
            this.btnHelp.Caller = Window.GetWindow(this.btnHelp);
        }

        private void topArea_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion
    
        #region Methods

        public void Dispose()
        {
            // Caller is cleared before btnHelp is nulled, since it cannot be reached afterwards.
            // Any later use of HTMLHelpContextID then fails on the null button.
            this.btnHelp.Caller = null;
            this.btnHelp = null;
            this.Content = null;
            this.TopGrid.Children.Clear();
        }

        #endregion
    }
}
