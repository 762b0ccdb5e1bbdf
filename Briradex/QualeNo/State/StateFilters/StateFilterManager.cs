using System.Collections.Generic;

namespace Briradex.QualeNo.State.StateFilters
{
    /// <summary>
    /// Installs the state filters into the state framework (from StateManager's static constructor)
    /// and removes them when the application shuts down
    /// </summary>
    internal static class StateFilterManager
    {
        /// <summary>
        /// The set of filters is fixed when the type is initialized.
        /// </summary>
        private static List<FilterBase> m_Filters = new List<FilterBase>();

        static StateFilterManager()
        {
            m_Filters.Add(new VcmControlFilter());
        }

        public static void InstallStateFilters()
        {
            foreach (FilterBase filter in m_Filters)
            {
                // The Installed checks make repeated install or uninstall calls harmless: a filter
                // is never installed twice.
                if (!filter.Installed)
                {
                    filter.Install();
                }
            }
        }

        public static void UnInstallStateFilters()
        {
            foreach (FilterBase filter in m_Filters)
            {
                if (filter.Installed)
                {
                    filter.UnInstall();
                }
            }
        }
    }
}
