/*
 * Event data for a source change. It adds a source to the inherited preview command and play
 * handler, and unlike those, the source can be replaced after construction.
 */
using Qualeno.DataSource.PreviewData;
using Qualeno.DataSource.ProjectData;


namespace PbCore
{
    public class CurrentSourceChangedEventArgs :  CurrentObjectChangedEventArgs
    {
        ISource m_source = null;
        public CurrentSourceChangedEventArgs(ISource source, PreviewCommand previewCommand, PreviewHandler playHandler)
            :base(previewCommand, playHandler)
        {
            m_source = source;
        }

        public ISource Source
        {
            get
            {
                return m_source;
            }
            set
            {
                m_source = value;
            }
        }
    }
}
