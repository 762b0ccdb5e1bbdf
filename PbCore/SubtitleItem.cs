/*
 * Plain data holder for one subtitle entry: two ID strings and four fade times, with the strings
 * starting empty and the times at zero.
 */
namespace PbCore
{
    public class SubtitleItem
    {
        /// <summary>
        /// The IDs default to empty strings, so readers get "" rather than null until a setter
        /// assigns one.
        /// </summary>
        string m_strDescriptionID = string.Empty;
        string m_strSampleNameID = string.Empty;
        /// <summary>
        /// The fade times are plain ints; the setters do not enforce any range or any order such as
        /// start before end.
        /// </summary>
        int m_ulFadeInStartTime = 0;
        int m_ulFadeInEndTime = 0;
        int m_ulFadeOutStartTime = 0;
        int m_ulFadeOutEndTime = 0;

        public string DescriptionID
        {
            get { return m_strDescriptionID; }
            set { m_strDescriptionID = value; }
        }

        public string SampleNameID
        {
            get { return m_strSampleNameID; }
            set { m_strSampleNameID = value; }
        }

        public int FadeInStartTime
        {
            get { return m_ulFadeInStartTime; }
            set { m_ulFadeInStartTime = value; }
        }

        public int FadeInEndTime
        {
            get { return m_ulFadeInEndTime; }
            set { m_ulFadeInEndTime = value; }
        }

        public int FadeOutStartTime
        {
            get { return m_ulFadeOutStartTime; }
            set { m_ulFadeOutStartTime = value; }
        }

        public int FadeOutEndTime
        {
            get { return m_ulFadeOutEndTime; }
            set { m_ulFadeOutEndTime = value; }
        }
    }
}
