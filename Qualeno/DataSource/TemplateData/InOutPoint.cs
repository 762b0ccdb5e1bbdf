namespace Qualeno.DataSource.TemplateData
{
    /// <summary>Where a title comes in and goes out on the timeline (in frames or in milliseconds)</summary>
    public class InOutPoint
    {
        #region Fields
        /// <summary>
        /// Both start at zero and cannot hold negatives; nothing keeps InPoint at or before
        /// OutPoint.
        /// </summary>
        private ulong m_InPoint;
        private ulong m_OutPoint;
        #endregion

        #region Properties
        public ulong InPoint
        {
            get { return m_InPoint; }
            set { m_InPoint = value; }
        }

        public ulong OutPoint
        {
            get { return m_OutPoint; }
            set { m_OutPoint = value; }
        }
        #endregion
    }
}
