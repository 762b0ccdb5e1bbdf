/*
 * Checks the export size estimates of CaculateFileSize and the drive-space and unit helpers of
 * VMSDirectoryInfo and DiskInfoManager. Each estimate is the video rate plus the audio rate, in
 * bytes a second, times the length. A one-minute length therefore makes each expected value sixty
 * times that sum. The disk tests compare the helpers against DriveInfo for the temp folder's
 * drive. The conversion tests feed multiples of 1024 to show which way each unit rounds.
 */
using System.IO;
using Briradex.Export;
using Xunit;

namespace PbApplication.Tests
{
    // The estimate of the file export: bytes = milliseconds x (video + audio bytes a second) / 1000
    public class CaculateFileSizeTests
    {
        /// <summary>
        /// One minute in milliseconds: after the division by 1000 this leaves a factor of 60.
        /// </summary>
        private const double MINUTE = 60000;

        [Fact]
        public void EstimatesMpeg2Mp4AndAvchdAtTheQualitysRate()
        {
            // Each expected value is 60 seconds times the sum of the video bytes a second for the
            // given quality and the audio bytes a second for that format.
            Assert.Equal(60.0 * (625000 + 32000), CaculateFileSize.ConvertToMpeg2(MPEG2Videoquality.SIXMBPS, MINUTE));
            Assert.Equal(60.0 * (1125000 + 16000), CaculateFileSize.ConvertToMpeg4(MPEG4Videoquality.AVC_MP_9M, MINUTE));
            Assert.Equal(60.0 * (1750000 + 32000), CaculateFileSize.ConvertToAVCHD1080i(AVCHD1080iVideoquality.HP14, MINUTE));
        }

        [Fact]
        public void EstimatesHdvAndMvcAtTheirOneRate()
        {
            // HDV and MVC take no quality argument, so each has a single pair of rates.
            Assert.Equal(60.0 * (3125000 + 48000), CaculateFileSize.ConvertToHDV1080i(MINUTE));
            Assert.Equal(60.0 * (4000000 + 32000), CaculateFileSize.ConvertToMVC(MINUTE));
        }

        // A quality without a rate gives no estimate
        [Fact]
        public void EstimatesNothingForAQualityWithoutRate()
        {
            // AUTO maps to no rate, so the estimate is 0 rather than an error.
            Assert.Equal(0.0, CaculateFileSize.ConvertToMpeg2(MPEG2Videoquality.AUTO, MINUTE));
            Assert.Equal(0.0, CaculateFileSize.ConvertToAVCHD1080i(AVCHD1080iVideoquality.AUTO, MINUTE));
        }
    }

    // The free space of the output drive and the units the file settings show it in
    public class DiskSpaceTests
    {
        /// <summary>
        /// The conversions divide by powers of 1024, not 1000.
        /// </summary>
        private const double GB = 1024 * 1024 * 1024;
        private const double MB = 1024 * 1024;
        private const double KB = 1024;

        [Fact]
        public void GivesTheSizeAndTheFreeSpaceUsableOfTheFoldersDrive()
        {
            string folder = Path.GetTempPath();
            DriveInfo drive = new DriveInfo(Path.GetPathRoot(folder));
            // Free space can change between the two reads, so it is allowed a 64 MB window, while
            // the total size must match exactly.
            double tolerance = 64 * MB;

            Assert.Equal(drive.TotalSize, VMSDirectoryInfo.MGetDiskTotalSize(folder));
            Assert.InRange(VMSDirectoryInfo.MGetDiskAvailableFreeSpace(folder), drive.AvailableFreeSpace - tolerance, drive.AvailableFreeSpace + tolerance);
        }

        [Fact]
        public void GivesNoSpaceForAPathOnNoDrive()
        {
            // This assumes no Q: drive exists; both helpers then return 0 instead of throwing.
            Assert.Equal(0.0, VMSDirectoryInfo.MGetDiskTotalSize("Q:\\Movies"));
            Assert.Equal(0.0, VMSDirectoryInfo.MGetDiskAvailableFreeSpace("Q:\\Movies"));
        }

        [Fact]
        public void TellsANetworkPath()
        {
            // A path that opens with two backslashes counts as a network path, and a drive-letter
            // path does not.
            Assert.True(DiskInfoManager.IsUncPath("\\\\server\\movies"));
            Assert.False(DiskInfoManager.IsUncPath("C:\\movies"));
        }

        // Gigabytes: up to the next tenth (the estimate), whole above 100
        [Fact]
        public void ConvertsToGigabytesRoundingUp()
        {
            // 1.01 GB goes up to 1.1. 150.3 GB is over 100, so it goes up to the whole number 151.
            Assert.Equal(1.1, VMSDirectoryInfo.ConvertToGB(1.01 * GB));
            Assert.Equal(151.0, VMSDirectoryInfo.ConvertToGB(150.3 * GB));
        }

        // Gigabytes: down to the tenth below (the disk), whole above 100
        [Fact]
        public void ConvertsToGigabytesRoundingDown()
        {
            // 1.09 GB goes down to 1.0 and 150.7 GB down to 150, so the free space shown is never
            // more than the space there.
            Assert.Equal(1.0, VMSDirectoryInfo.ConvertToGBReduce(1.09 * GB));
            Assert.Equal(150.0, VMSDirectoryInfo.ConvertToGBReduce(150.7 * GB));
        }

        // Megabytes and kilobytes: the nearest tenth, whole above 100
        [Fact]
        public void ConvertsToMegabytesAndKilobytesRoundingToTheNearest()
        {
            // 1.26 MB rounds to 1.3 and 1.24 KB to 1.2. Above 100, 150.7 MB rounds to 151 and
            // 150.3 KB to 150.
            Assert.Equal(1.3, VMSDirectoryInfo.ConvertToMB(1.26 * MB));
            Assert.Equal(151.0, VMSDirectoryInfo.ConvertToMB(150.7 * MB));
            Assert.Equal(1.2, VMSDirectoryInfo.ConvertToKB(1.24 * KB));
            Assert.Equal(150.0, VMSDirectoryInfo.ConvertToKB(150.3 * KB));
        }
    }
}
