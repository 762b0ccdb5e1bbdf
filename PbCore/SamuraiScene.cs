/*
 * Holds one scene: in, out and thumbnail positions plus a SamuraiDataItemType parsed from a string
 * at construction. An explicit cast turns it into a SamuraiPointStruct that holds the in and out
 * points with IsSmile set.
 */
using System;
using PbResource;

namespace PbCore
{
    public class SamuraiScene : ISamuraiScene
    {
        private long m_inPoint;
        private long m_outPoint;
        private long m_thumbnailPoint;
        private SamuraiDataItemType m_type;

        public SamuraiScene(string type)
        {
            SamuraiDataItemTypeConverter converter = new SamuraiDataItemTypeConverter();
            // SamuraiDataItemTypeConverter parses the string, and its result is unboxed to
            // SamuraiDataItemType, so construction depends on the converter returning that type.
            m_type = (SamuraiDataItemType)converter.ConvertFromString(type);
        }

        /// <summary>
        /// The three positions start at 0 and are not checked against one another.
        /// </summary>
        public long InPoint
        {
            get { return m_inPoint; }
            set { m_inPoint = value; }
        }
        public long OutPoint
        {
            get { return m_outPoint; }
            set { m_outPoint = value; }
        }
        public long ThumbnailPoint
        {
            get { return m_thumbnailPoint; }
            set { m_thumbnailPoint = value; }
        }
        #region ISamuraiDataItem メンバ

        public SamuraiDataItemType Type
        {
            get { return m_type; }
        }

        #endregion
        /// <summary>
        /// Only InPoint and OutPoint carry over; ThumbnailPoint and Type are dropped, and IsSmile
        /// is always true.
        /// </summary>
        public static explicit operator SamuraiPointStruct(SamuraiScene ss)
        {
            SamuraiPointStruct ssp = new SamuraiPointStruct( ss.InPoint, ss.OutPoint);
            ssp.IsSmile = true;
            return ssp;
        }
    }
}
