using Briradex.Export;
using Xunit;

namespace PbApplication.Tests
{
    public class CaculateFileSizeTests
    {
        // bytes = milliseconds x (video + audio byte rate) / 1000
        [Fact]
        public void EstimatesBytesFromLengthAndRate()
        {
            Assert.Equal(60000.0 * (1000000 + 32000) / 1000, CaculateFileSize.ConvertToMpeg2(MPEG2Videoquality.NINEMBPS, 60000));
            Assert.Equal(2500.0 * (375000 + 16000) / 1000, CaculateFileSize.ConvertToMpeg4(MPEG4Videoquality.AVC_MP_3M, 2500));
            Assert.Equal(0.0, CaculateFileSize.ConvertToMVC(0));
        }
    }
}
