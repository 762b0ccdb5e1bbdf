using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PbCore;
using Qualeno.DataSource.ProjectData;
using Qualeno.DataSource.TemplateData;
using Qualeno.EngineFacade;
using Qualeno.MusicAccessFacade;
using Xunit;

namespace PbApplication.Tests
{
    // The PbCore managers that carry the jobs (PbProjectMgr, PbMaterialMgr, PbSourceMgr, PbTemplateMgr) and the
    // tray's items (MaterialAdvanceBase ...) hold WPF types in their fields or interfaces, so they cannot load
    // under Mono: these tests run the rules in the classes that load (range bar, channels, file kinds, the
    // tray filter's scene search, the stored aspect) and what a save keeps of the tray (priority marks).
    public class PbCoreManagerTests
    {
        // A movie of 3000 frames (100.1 s at 29.97 fps)
        private static Material Movie()
        {
            return new Material("movie.avi", MaterialType.Animation, 1280, 720, 100100, false, false);
        }

        private static Range Frames(ulong begin, ulong count)
        {
            return new Range(begin, count, 0, 0);
        }

        private static string[] Bar(ISource source)
        {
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

            Assert.Equal(new[] { "0+600 OtherHole", "600+600 CurrentHole", "1200+1800 NotUsing" }, Bar(current));
            Assert.Equal(new[] { "0+1000 OtherHole", "1000+500 CurrentHole", "1500+1500 OtherHole" }, Bar(middle));
        }

        // The whole material as the clip's part (the range bar before a clip is placed)
        [Fact]
        public void TotalRangeIsTheWholeMaterial()
        {
            Timeline timeline = new Timeline();
            Source source = timeline.Add(Movie(), Frames(1000, 500));

            RangeAdvance whole = Assert.Single(PbRangeMgr.GetTotalRange(source));
            Assert.Equal(0UL, whole.StartFrame);
            Assert.Equal(3000.0, whole.FragmentLength);
            Assert.Equal(RangeUsingStatus.CurrentHole, whole.UsingStatus);
        }

        // Materials and project files are told by their extension, in any case; a folder or a music file is neither.
        [Fact]
        public void FileCheckerTellsMaterialsAndProjectsByExtension()
        {
            Assert.True(FileChecker.CheckFile(@"C:\Pictures\Beach.JPG", FileType.Material));
            Assert.True(FileChecker.CheckFile("clip.m2ts", FileType.Material));
            Assert.False(FileChecker.CheckFile("song.mp3", FileType.Material));
            Assert.False(FileChecker.CheckFile(@"C:\Pictures", FileType.Material));
            Assert.True(FileChecker.CheckFile("summer.vmp", FileType.ProjectFile));
            Assert.False(FileChecker.CheckFile("summer.jpg", FileType.ProjectFile));
            Assert.False(FileChecker.CheckFile(string.Empty, FileType.ProjectFile));
        }

        // The tray's people and voice filters: a scene matches when it has a chosen option's bit; with a point,
        // only a scene holding the point counts (a part of an extended video).
        [Fact]
        public void TrayFilterFindsScenesByOptionBitsAndPoint()
        {
            SamuraiPointStructArrayList scenes = new SamuraiPointStructArrayList();
            scenes.Add(new SamuraiPointStruct(0, 4000, PeopleOption.Couple, SoundOption.None));
            scenes.Add(new SamuraiPointStruct(10000, 12000, PeopleOption.None, SoundOption.Laughing));

            Assert.True(scenes.IndexOfWithOption((int)PeopleOption.Couple, true, false));
            Assert.False(scenes.IndexOfWithOption((int)PeopleOption.Many, true, false));
            Assert.True(scenes.IndexOfWithOption((int)(SoundOption.Talking | SoundOption.Laughing), false, true));
            Assert.False(scenes.IndexOfWithOption((int)SoundOption.Laughing, true, false));
            Assert.True(scenes.IndexOfWithOptionAndPoint((int)SoundOption.Laughing, 11000, false, true));
            Assert.False(scenes.IndexOfWithOptionAndPoint((int)SoundOption.Laughing, 5000, false, true));
        }

        // The smile filter: a scene marked as smiling, anywhere or at the point
        [Fact]
        public void TrayFilterFindsSmilingScenes()
        {
            SamuraiPointStructArrayList scenes = new SamuraiPointStructArrayList();
            scenes.Add(new SamuraiPointStruct(0, 4000));
            Assert.False(scenes.IndexOfWidthTrueSmile());

            SamuraiPointStruct smile = new SamuraiPointStruct(6000, 8000);
            smile.IsSmile = true;
            scenes.Add(smile);
            Assert.True(scenes.IndexOfWidthTrueSmile());
            Assert.True(scenes.IndexOfWidthTrueSmileAndPoint(7000));
            Assert.False(scenes.IndexOfWidthTrueSmileAndPoint(2000));
        }

        // The stored aspect setting gives a new project's aspect; an unknown setting is 16:9.
        [Fact]
        public void StoredAspectSettingGivesTheProjectsAspect()
        {
            Assert.Equal(AspectType.Aspect4x3, MovieAspectConverter.ConvertAspectType(MovieAspectConverter.ConvertFromString(" 4:3 ")));
            Assert.Equal(AspectType.AspectHD, MovieAspectConverter.ConvertAspectType(MovieAspectConverter.ConvertFromString(null)));
            Assert.Equal("1:1", MovieAspectConverter.AspectTypeConvertString(AspectType.Aspect1x1));
            Assert.Equal("16:9", MovieAspectConverter.AspectTypeConvertString(AspectType.Wide3DSize));
        }

        // PbProjectMgr.SaveProject first stores the tray's priority marks in the materials (SaveAllPriority);
        // the project file keeps them and opening the project gives them back for LoadProjectPriority.
        [Fact]
        public void SavedProjectKeepsThePriorityMarks()
        {
            string folder = Path.Combine(Path.GetTempPath(), "PbCoreManagerTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates");
                EngineFacade engine = new EngineFacade();
                IProject project = engine.CreateProject(string.Empty, null);
                Material movie = (Material)engine.AddMaterial(project, Path.Combine(shipped, "Album", "movie.avi"));
                Material picture = (Material)engine.AddMaterial(project, Path.Combine(shipped, "Simple", "picture.png"));
                movie.PriorityList.Add(0UL);
                movie.PriorityList.Add(150UL);
                string file = Path.Combine(folder, "marks.vmp");
                engine.SaveProject(file, project);

                Project loaded = (Project)engine.LoadProject(file, string.Empty, string.Empty, null);

                Assert.Equal(new[] { 0UL, 150UL }, ((Material)loaded.Materials[0]).PriorityList.Cast<ulong>());
                Assert.Empty(((Material)loaded.Materials[1]).PriorityList);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }

    // PbChannelMgr over the music library of a music folder made for the test (it shares the folder with
    // MusicLibraryTests, so the two do not run at the same time): a channel bit is the channel's table.
    [Collection(MusicFolderCollection.NAME)]
    public class PbChannelMgrTests : IDisposable
    {
        private static readonly string[] Songs = { "Sunrise.mp3", "Rain.wav" };

        public PbChannelMgrTests()
        {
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

        // Every song is in every mood (MCC) channel of the stand-in library; the Christmas channel, which
        // PbChannelMgr does not load, has no music.
        [Fact]
        public void ChannelBitFindsTheChannelsMusic()
        {
            Assert.True(PbChannelMgr.CheckAllMusic());
            Assert.Equal(2, PbChannelMgr.FindMusicCountOfChannel((uint)ChannalEnum.MCC_FineDay));
            Assert.Equal(2, PbChannelMgr.FindMusicCountOfChannel((uint)ChannalEnum.MCC_Explore));
            Assert.Equal(0, PbChannelMgr.FindMusicCountOfChannel((uint)ChannalEnum.MCC_MerryChristmas));
        }

        // A song is found by its file name, in any case.
        [Fact]
        public void MusicInfoIsFoundByFileName()
        {
            string song = Path.Combine(CVepProxy.MusicFolder, "Rain.wav");
            Assert.Equal(song, PbChannelMgr.GetMusicInfo(song.ToUpperInvariant()).Filename, StringComparer.OrdinalIgnoreCase);
            Assert.Null(PbChannelMgr.GetMusicInfo(Path.Combine(CVepProxy.MusicFolder, "none.mp3")));
        }
    }

    // The tests that make the music folder next to the program
    [CollectionDefinition(NAME)]
    public class MusicFolderCollection
    {
        public const string NAME = "Music folder";
    }
}
