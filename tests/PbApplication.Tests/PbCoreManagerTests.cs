using System;
using System.IO;
using System.Linq;
using PbCore;
using Qualeno.DataSource.ProjectData;
using Qualeno.MusicAccessFacade;
using Xunit;

namespace PbApplication.Tests
{
    // The PbCore managers that carry the jobs (PbProjectMgr, PbMaterialMgr, PbSourceMgr, PbTemplateMgr) and the
    // tray's items (MaterialAdvanceBase ...) hold WPF types in their fields or interfaces, so they cannot load
    // under Mono: these tests run the rules in the classes that load (the range bar, the channels).
    public class PbCoreManagerTests
    {
        // A movie of 3000 frames (100.1 s at 29.97 fps)
        private static Material Movie()
        {
            return new Material("movie.avi", MaterialType.Animation, 1280, 720, 100100, false, false);
        }

        private static Range Frames(ulong begin, ulong count)
        {
            // The bar is built from the frames only, so the times stay 0.
            return new Range(begin, count, 0, 0);
        }

        private static string[] Bar(ISource source)
        {
            // Each part becomes "start+length status", so a whole bar can be compared in one
            // check.
            return PbRangeMgr.GetRangeAdvanceCollection(source)
                .Select(range => range.StartFrame + "+" + range.FragmentLength + " " + range.UsingStatus).ToArray();
        }

        // The range bar of a clip: the whole material in order, the clip's own part, the parts other clips
        // of the same material use, and the unused rest.
        [Fact]
        public void RangeBarSplitsTheMaterialIntoTheClipsParts()
        {
            Material movie = Movie();
            Timeline timeline = new Timeline();
            Source current = timeline.Add(movie, Frames(1000, 500));
            timeline.Add(movie, Frames(2000, 500));

            // The parts are 1000 + 500 + 500 + 500 + 500 = 3000, covering the movie without gap.
            Assert.Equal(new[] { "0+1000 NotUsing", "1000+500 CurrentHole", "1500+500 NotUsing", "2000+500 OtherHole", "2500+500 NotUsing" }, Bar(current));
        }

        // Where the clip's part overlaps another clip's part, the clip's part wins: the other part is cut
        // before it, or split around it.
        [Fact]
        public void RangeBarCutsAndSplitsTheOtherClipsPartsAroundTheClips()
        {
            Material movie = Movie();
            Timeline overlapping = new Timeline();
            overlapping.Add(movie, Frames(0, 900));
            Source current = overlapping.Add(movie, Frames(600, 600));
            Timeline inside = new Timeline();
            inside.Add(movie, Frames(0, 3000));
            Source middle = inside.Add(movie, Frames(1000, 500));

            // The other clip's 0+900 overlaps 600+600, so it is cut to 0+600; the rest, 1200+1800,
            // runs to frame 3000.
            Assert.Equal(new[] { "0+600 OtherHole", "600+600 CurrentHole", "1200+1800 NotUsing" }, Bar(current));
            // The other clip's 0+3000 is split around 1000+500 into 0+1000 and 1500+1500.
            Assert.Equal(new[] { "0+1000 OtherHole", "1000+500 CurrentHole", "1500+1500 OtherHole" }, Bar(middle));
        }
    }

    // PbChannelMgr over the music library of a music folder made for the test (it shares the folder with
    // MusicLibraryTests, so the two do not run at the same time).
    [Collection(MusicFolderCollection.NAME)]
    public class PbChannelMgrTests : IDisposable
    {
        private static readonly string[] Songs = { "Sunrise.mp3", "Rain.wav" };

        public PbChannelMgrTests()
        {
            // This is the same folder MusicLibraryTests makes, hence the shared collection.
            Directory.CreateDirectory(CVepProxy.MusicFolder);
            foreach (string name in Songs)
            {
                File.WriteAllBytes(Path.Combine(CVepProxy.MusicFolder, name), new byte[0]);
            }
        }

        public void Dispose()
        {
            MusicDataFacadeFactory.DeleteInstance();
            Directory.Delete(CVepProxy.MusicFolder, true);
        }

        // A song is found by its file name, in any case.
        [Fact]
        public void MusicInfoIsFoundByFileName()
        {
            string song = Path.Combine(CVepProxy.MusicFolder, "Rain.wav");
            // The upper-case path still finds the song. The name is compared ignoring case because
            // the case it comes back in is not fixed here.
            Assert.Equal(song, PbChannelMgr.GetMusicInfo(song.ToUpperInvariant()).Filename, StringComparer.OrdinalIgnoreCase);
            Assert.Null(PbChannelMgr.GetMusicInfo(Path.Combine(CVepProxy.MusicFolder, "none.mp3")));
        }
    }

    // The tests that make the music folder next to the program
    [CollectionDefinition(NAME)]
    public class MusicFolderCollection
    {
        /// <summary>
        /// xUnit runs the classes of one collection one at a time, so the folder is never made and
        /// deleted at once.
        /// </summary>
        public const string NAME = "Music folder";
    }
}
