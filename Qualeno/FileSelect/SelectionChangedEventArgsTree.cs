/*
 * Immutable tree-selection event data that holds the TreeItem reference given to the constructor;
 * CFileTree's SelectedItem setter creates one per assignment. Dispose releases nothing.
 */
using System;

namespace Qualeno.FileSelect
{
    public class SelectionChangedEventArgsTree : EventArgs, IDisposable
    {
        private TreeItem m_SelectedItem = null;

        public SelectionChangedEventArgsTree(TreeItem SelectedItem)
        {
            m_SelectedItem = SelectedItem;
        }
        public TreeItem SelectedItem
        {
            get
            {
                return m_SelectedItem;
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
