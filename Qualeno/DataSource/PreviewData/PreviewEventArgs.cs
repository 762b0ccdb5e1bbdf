/*
 * An immutable snapshot of where a preview stands. The constructor stores the frame index, the
 * frame count and the length in readonly fields, and the getters return them unchanged, so a
 * handler can keep the object.
 */
namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Where a preview stands</summary>
    public class PreviewEventArgs : IPreviewEventArgs
    {
        #region Fields
        private readonly double m_CurrentFrameIndex;
        private readonly double m_PreviewFrames;
        private readonly double m_TotalTimelength;
        #endregion

        #region Constructor
        /// <summary>
        /// Values are stored as given, and nothing checks that the frame index lies within
        /// previewFrames.
        /// </summary>
        public PreviewEventArgs(double currentFrameIndex, double previewFrames, double totalTimelength)
        {
            m_CurrentFrameIndex = currentFrameIndex;
            m_PreviewFrames = previewFrames;
            m_TotalTimelength = totalTimelength;
        }
        #endregion

        #region IPreviewEventArgs Members
        public double CurrentFrameIndex
        {
            get { return m_CurrentFrameIndex; }
        }

        public double PreviewFrames
        {
            get { return m_PreviewFrames; }
        }

        public double TotalTimelength
        {
            get { return m_TotalTimelength; }
        }
        #endregion
    }
}
