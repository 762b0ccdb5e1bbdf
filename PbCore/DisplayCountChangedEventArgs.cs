/*
 * Event data for a change in which layers are shown: it holds the new first visible item and
 * display count next to the old pair, so handlers can compare before and after. Every value is
 * stored as given and only read back.
 */
using System;
using System.Windows;

namespace PbCore
{
    public class DisplayCountChangedEventArgs : EventArgs
    {
        //显示时的第一层效果
        private int m_viewportFirstItem;
        //显示的层的数
        private int m_displayCount;
        //原始
        private int m_oldViewPortFirstItem;
        //分层数
        private int m_oldDisplayCount;

        /// <summary>
        /// Argument order is new first item, new count, old first item, old count; swapping them
        /// silently swaps old and new.
        /// </summary>
        public DisplayCountChangedEventArgs(int viewportFirstItem, int displayCount, int oldviewportFirstItem, int olddisplayCount)
        {
            m_viewportFirstItem = viewportFirstItem;
            m_displayCount = displayCount;
            m_oldViewPortFirstItem = oldviewportFirstItem;
            m_oldDisplayCount = olddisplayCount;      
        }

        public int ViewportFirstItem
        {
            get { return m_viewportFirstItem; }
        }

        public int DisplayCount
        {
            get { return m_displayCount; }
        }

        public int OldViewPortFirstItem
        {
            get { return m_oldViewPortFirstItem; }
        }

        public int OldDisplayCount
        {
            get { return m_oldDisplayCount; }
        }


      
    }
}
