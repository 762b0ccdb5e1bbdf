using PbCore;
using Qualeno.DataSource.ProjectData;
using Xunit;

namespace PbApplication.Tests
{
    // The preview's seek bar runs over the frames of the movie and its time display shows them as time
    // (TimeStringConverter.FrameToHHMMSSFF at the data model's 29.97 frames a second).
    public class PreviewTests
    {
        /// <summary>
        /// Taken from the data model, so these tests follow any change to its rate. The frame
        /// counts below are worked at 29.97 frames a second.
        /// </summary>
        private const uint FRAMERATE = (uint)Material.FRAMERATE;
        private const uint FRAMERATE_BASE = (uint)Material.FRAMERATE_BASE;

        // the time display: hours, minutes, seconds and hundredths of the frame shown
        [Fact]
        public void FramesShowAsTimeAtNtscRate()
        {
            Assert.Equal("0:00:00.00", TimeStringConverter.FrameToHHMMSSFF(0, FRAMERATE, FRAMERATE_BASE));
            // 1798 frames / 29.97 ≈ 59.99 s, one frame short of a minute, so the minutes stay 0.
            Assert.Equal("0:00:59.99", TimeStringConverter.FrameToHHMMSSFF(1798, FRAMERATE, FRAMERATE_BASE));
            // 107893 frames land just after the full hour, so the hours field reaches 1.
            Assert.Equal("1:00:00.02", TimeStringConverter.FrameToHHMMSSFF(107893, FRAMERATE, FRAMERATE_BASE));
        }

        // ten hours and more take two digits for the hours
        [Fact]
        public void TenHoursShowTwoDigitHours()
        {
            Assert.Equal("10:00:00.03", TimeStringConverter.FrameToHHMMSSFF(1078922, FRAMERATE, FRAMERATE_BASE));
        }

        // without a frame rate no time can be told
        [Fact]
        public void NoFrameRateShowsNoTime()
        {
            // A zero in either the rate or its base is enough on its own to give an empty string.
            Assert.Equal(string.Empty, TimeStringConverter.FrameToHHMMSSFF(30, 0, FRAMERATE_BASE));
            Assert.Equal(string.Empty, TimeStringConverter.FrameToHHMMSSFF(30, FRAMERATE, 0));
        }
    }
}
