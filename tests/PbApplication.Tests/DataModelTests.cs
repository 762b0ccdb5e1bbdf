/*
 * Checks how Timeline lays out clips made from Material and how clips of one material share their
 * ranges. A Range takes a frame begin, a frame count, a time begin and a time length in
 * milliseconds. Add places each new clip where the previous one ends and returns its ISource.
 */
using Qualeno.DataSource.ProjectData;
using Xunit;

namespace PbApplication.Tests
{
    public class DataModelTests
    {
        /// <summary>
        /// A 640 by 480 still with a zero length; each clip's length comes only from the range
        /// given to Add.
        /// </summary>
        private static Material Still(string file)
        {
            return new Material(file, MaterialType.StillPicture, 640, 480, 0, false, false);
        }

        // Clips follow one another on the timeline in the order they were added.
        [Fact]
        public void TimelineClipsFollowOneAnother()
        {
            Timeline timeline = new Timeline();
            timeline.Add(Still("a.jpg"), new Range(0, 150, 0, 5000));
            timeline.Add(Still("b.jpg"), new Range(0, 90, 0, 3000));

            Assert.Equal(2, timeline.Count);
            Assert.Equal("b.jpg", timeline[1].VedioFile);
            // b.jpg starts at frame 150 and at 5000 ms, where a.jpg ends. The timeline is 5000 +
            // 3000 = 8000 ms long.
            Assert.Equal(150ul, timeline[1].TimelineRange.FrameBegin);
            Assert.Equal(5000ul, timeline[1].TimelineRange.TimeBegin);
            Assert.Equal(8000ul, timeline.TimeLength);
        }

        // Every clip of one material lists the ranges of all its clips; its own is at ActiveRangeIndex.
        [Fact]
        public void ClipsOfOneMaterialShareTheirRanges()
        {
            Material a = Still("a.jpg");
            Timeline timeline = new Timeline();
            ISource first = timeline.Add(a, new Range(0, 30, 0, 1000));
            timeline.Add(Still("b.jpg"), new Range(0, 30, 0, 1000));
            ISource again = timeline.Add(a, new Range(60, 30, 2000, 1000));

            Assert.Equal(2u, again.TotalRangeNum);
            Assert.Same(first.ActiveRange, again.TotalRangeList[0u]);
            Assert.Equal(1, again.ActiveRangeIndex);
            Assert.Equal(0, first.ActiveRangeIndex);
            // b.jpg is a material of its own, so its clip lists only its one range.
            Assert.Equal(1u, timeline[1].TotalRangeNum);
        }
    }
}
