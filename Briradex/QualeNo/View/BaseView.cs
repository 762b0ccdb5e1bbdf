namespace Briradex.QualeNo.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// The base of the views that TemplateAndBGMDlg shows (TemplateView, BgmView):
    /// OnInit runs once, when the view is first loaded; Uninitialize runs OnUninit.
    /// </summary>
    public class BaseView : UserControl
    {
        #region Fields

        /// <summary>
        /// Loaded fires each time the view enters the visual tree. This flag limits OnInit to the
        /// first time.
        /// </summary>
        private bool m_IsInited = false;

        #endregion

        #region Constructor

        public BaseView()
            : base()
        {
            this.Loaded += new RoutedEventHandler(this.BaseView_Loaded);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases the view (its owner calls it when the view is no longer shown).
        /// </summary>
        public void Uninitialize()
        {
            // Removing a new delegate for the same target and method removes the earlier
            // subscription. A later load then runs nothing. Calling this twice runs OnUninit
            // twice.
            this.Loaded -= new RoutedEventHandler(this.BaseView_Loaded);
            this.OnUninit();
        }

        /// <summary>
        /// Sets the view up when it is first loaded.
        /// </summary>
        protected virtual void OnInit()
        {
        }

        /// <summary>
        /// Releases what OnInit set up.
        /// </summary>
        protected virtual void OnUninit()
        {
        }

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            if (!this.m_IsInited)
            {
                // The flag is set before OnInit, so a Loaded raised during OnInit does not run it
                // again.
                this.m_IsInited = true;
                this.OnInit();
            }
        }

        #endregion
    }
}
