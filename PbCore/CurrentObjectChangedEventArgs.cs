/*
 * Event data base carrying a preview command and play handler fixed at construction. The
 * constructor is protected, so only derived types such as CurrentSourceChangedEventArgs create it,
 * and they can override the virtual getters.
 */
using System;
using Qualeno.DataSource.PreviewData;


namespace PbCore
{
    public class CurrentObjectChangedEventArgs : EventArgs
    {
        PreviewCommand m_PreviewCommand;
        PreviewHandler m_PlayHandler;

        protected CurrentObjectChangedEventArgs(PreviewCommand previewCommand, PreviewHandler playHandler)
        {
            m_PreviewCommand = previewCommand;
            m_PlayHandler = playHandler;
        }

        public virtual PreviewCommand PreviewCommand
        {
            get
            {
                return m_PreviewCommand;
            }
        }
        public virtual PreviewHandler PlayHandler
        {
            get
            {
                return m_PlayHandler;
            }
        }
    }
}
