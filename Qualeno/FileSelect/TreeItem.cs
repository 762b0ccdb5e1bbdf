/*
 * Immutable pair of a tree item's text and its native icon handle. The handle is stored as given,
 * and Dispose releases nothing, so this class never frees the icon.
 */
using System;

namespace Qualeno.FileSelect
{
    public class TreeItem : IDisposable
    {
        private String m_StrFilename = null;
        private IntPtr m_SelectedIcon;

        public TreeItem(string SelectedItem, IntPtr SelectedIcon)
        {
            m_StrFilename = SelectedItem;
            m_SelectedIcon = SelectedIcon;
        }

        public string SelectedItem
        {
            get
            {
                return m_StrFilename;
            }
        }

        public IntPtr SelectedIcon
        {
            get
            {
                return m_SelectedIcon;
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
