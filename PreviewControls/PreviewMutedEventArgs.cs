using System;
using System.Windows.Forms;

namespace PreviewControls
{
    /// <summary>
    /// This class provide event arguments for an event indicating that the preview volume has been muted or unmuted.
    /// </summary>
    public class PreviewMutedEventArgs : EventArgs
    {
        /// <summary>
        /// The state is fixed here; the property has no setter, so every handler of the event sees
        /// the same value.
        /// </summary>
        public PreviewMutedEventArgs(bool IsMuted)
        {
            m_IsMuted = IsMuted;
        }

        // -------- PROPERTIES ----------

        /// <summary>
        /// Indicates if the preview volume has been muted or unmuted.
        /// </summary>
        public bool IsMuted
        {
            get
            {
                return m_IsMuted;
            }
        }

        // -------- FIELDS ----------

        // Stores the Muted state.
        private bool m_IsMuted;
    }
}
