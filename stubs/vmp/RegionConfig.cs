// Stand-in for the region configuration library (namespace vmp) that reads RegionConf.xml, the file naming the
// video format of the region the program was installed for (PBEnvironment.Format asks it when no format is set).
// No region file ships with this build: the stand-in answers NTSC.

namespace vmp
{
    /// <summary>
    /// The region configuration of the installation.
    /// </summary>
    public class RegionConfig
    {
        /// <summary>
        /// Video formats of the regions.
        /// </summary>
        public enum VideoFormat
        {
            NTSC,
            PAL,
        }

        #region Constructor
        public RegionConfig(string path)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// The region's video format.
        /// </summary>
        public VideoFormat GetVideoFormat()
        {
            return VideoFormat.NTSC;
        }
        #endregion
    }
}
