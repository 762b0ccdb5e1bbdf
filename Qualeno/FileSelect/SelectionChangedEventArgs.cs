/*
 * Immutable event data carrying the selected or double-clicked item text, stored exactly as
 * passed, including null. Dispose releases nothing and only suppresses finalization.
 */
using System;

namespace Qualeno.FileSelect
{
    public class SelectionChangedEventArgs : EventArgs, IDisposable
    {
        private String m_StrFilename = null;
        public SelectionChangedEventArgs(string SelectedItem)
        {
            m_StrFilename = SelectedItem;
        }
        public string SelectedItem 
        {
            get
            {
                return m_StrFilename;
            }
        }

        protected virtual new void Dispose(bool bDisposing)
        {
        }

        public new void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }   
}
