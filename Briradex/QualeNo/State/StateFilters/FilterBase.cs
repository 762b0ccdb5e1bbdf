using System;

namespace Briradex.QualeNo.State.StateFilters
{
    /// <summary>
    /// An abstract base class used to objects that can filter
    /// state changes.  Filters will either allow or stop a state
    /// change.  Filters are useful for synchronizing certain events
    /// within the application.
    /// </summary>
    public abstract class FilterBase
    {
        /// <summary>
        /// Changed only by Install and UnInstall.
        /// </summary>
        private bool m_installed;

        /// <summary>
        /// An abstract virtual event handler for the StateChanging event.
        /// </summary>
        protected abstract void OnStateChanging(object sender, StateChangeEventArgs e);
        /// <summary>
        /// Handler for StateChange; it is always subscribed and removed together with
        /// OnStateChanging.
        /// </summary>
        protected abstract void OnStateChange(object sender, StateChangeEventArgs e);

        /// <summary>
        /// Flag to determine whether the filter is installed or not
        /// </summary>
        public bool Installed
        {
            get { return m_installed; }
        }

        /// <summary>
        /// Installs the filter into the state framework
        /// </summary>
        public void Install()
        {
            //
            //  Install filter handlers
            //
            StateManager.StateChanging +=new EventHandler<StateChangeEventArgs>(OnStateChanging);
            // Each call adds another subscription, so installing twice runs both handlers twice
            // per event until UnInstall is called as many times.
            StateManager.StateChange += new EventHandler<StateChangeEventArgs>(OnStateChange);
            m_installed = true;
        }

        /// <summary>
        /// Uninstalls the filter from the state framework
        /// </summary>
        public void UnInstall()
        {
            //
            //  Remove filter handlers
            //
            StateManager.StateChanging -= new EventHandler<StateChangeEventArgs>(OnStateChanging);
            // A new delegate still removes the earlier one because delegates compare by target and
            // method. Until then the static events keep this filter alive.
            StateManager.StateChange -= new EventHandler<StateChangeEventArgs>(OnStateChange);
            m_installed = false;
        }
    }
}
