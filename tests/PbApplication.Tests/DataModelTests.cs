using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Qualeno.DataSource.ProjectData;
using Qualeno.DataSource.TemplateData;
using Qualeno.EngineFacade;
using Xunit;

namespace PbApplication.Tests
{
    public class DataModelTests : IDisposable
    {
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "PbDataModelTests_" + Guid.NewGuid().ToString("N"));

        public DataModelTests()
        {
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        private static Material Still(string file)
        {
            return new Material(file, MaterialType.StillPicture, 640, 480, 0, false, false);
        }

        private class Track : IProjectTrack
        {
            public readonly List<ErrorId> Errors = new List<ErrorId>();
            public readonly List<IMaterial> Loaded = new List<IMaterial>();
            private readonly LoadHandler m_LoadEvent = new LoadHandler();

            public Track()
            {
                m_LoadEvent.OnLoadMaterial += delegate(object sender, IMaterial material) { Loaded.Add(material); };
            }

            public void Notify(FacadeException fex)
            {
                Errors.Add(fex.ErrorID);
            }

            public LoadHandler LoadEvent
            {
                get { return m_LoadEvent; }
            }
        }

        // Open a saved project: what was saved comes back, the template is the one of the template list,
        // the loaded materials are handed to the track and the timeline keeps its clips.
        [Fact]
        public void SavedProjectLoadsBackThroughTheProjectFile()
        {
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates");
            EngineFacade engine = new EngineFacade();
            CategoryCollection categories = engine.LoadTemplatelist(null);
            Template template = categories[0][1];

            IProject project = engine.CreateProject(string.Empty, null);
            engine.AddMaterial(project, Path.Combine(shipped, "Simple", "picture.png"));
            IMaterial movie = engine.AddMaterial(project, Path.Combine(shipped, "Album", "movie.avi"));
            movie.TreeDFrameStructure = TreeDStructureInfoEnum.SEQUENCE_INFO;
            project.Aspect = AspectType.Aspect4x3;
            project.MixRate = 30;
            project.TemplateObject = template;
            template[0].Description = "Our summer";
            engine.BuildTimeline(project);
            ((Title)project.TimelineObject[1].Title).Comment = "At the sea";

            string file = Path.Combine(m_Folder, "summer.xml");
            engine.SaveProject(file, project);
            XmlDocument saved = new XmlDocument();
            saved.Load(file);
            Assert.Equal(1, saved.GetElementsByTagName("drp_edit").Count); // as PbProjectMgr.CheckHasTimeline finds it
            template[0].Description = "changed after saving";

            Track track = new Track();
            IProject loaded = engine.LoadProject(file, string.Empty, string.Empty, track);

            Assert.Empty(track.Errors);
            Assert.Equal(project.Uuid, loaded.Uuid);
            Assert.Equal(file, loaded.Filename);
            Assert.Equal(AspectType.Aspect4x3, loaded.Aspect);
            Assert.Equal(30u, loaded.MixRate);
            Assert.Same(template, loaded.TemplateObject);
            Assert.Equal("Our summer", template[0].Description);
            Assert.Equal(2, loaded.MaterialNum);
            Assert.Equal(new[] { "picture.png", "movie.avi" }, track.Loaded.Select(m => Path.GetFileName(m.Filename)));
            Assert.Equal(TreeDStructureInfoEnum.SEQUENCE_INFO, track.Loaded[1].TreeDFrameStructure);
            Assert.Equal(2, loaded.TimelineObject.Count);
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(project.TimelineObject[i].VedioFile, loaded.TimelineObject[i].VedioFile);
                Assert.Equal(project.TimelineObject[i].TimelineRange.TimeBegin, loaded.TimelineObject[i].TimelineRange.TimeBegin);
                Assert.Equal(project.TimelineObject[i].ActiveRange.FrameDuration, loaded.TimelineObject[i].ActiveRange.FrameDuration);
            }
            Assert.Equal("At the sea", ((Title)loaded.TimelineObject[1].Title).Comment);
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
            Assert.Equal(1u, timeline[1].TotalRangeNum);
        }

        // Titles are reached by index in the template's order; categories find a template by both ids.
        [Fact]
        public void TemplatesAndTitlesAreFoundByIndexAndId()
        {
            Template template = new Template { CategoryId = "c", Id = "t" };
            template.AddTitle(new Title { Name = "Opening" });
            template.AddTitle(new Title { Name = "Ending" });
            Category category = new Category("c", "Basic");
            category.Add(new Template { CategoryId = "c", Id = "other" });
            category.Add(template);
            CategoryCollection categories = new CategoryCollection { category };

            Assert.Equal("Ending", template[1].Name);
            Assert.Equal(new[] { "Opening", "Ending" }, template.Select(t => t.Name));
            Assert.Same(template, categories[0][1]);
            Assert.Same(template, categories.FindTemplate("c", "t"));
            Assert.Null(categories.FindTemplate("x", "t"));
        }

        // A movie's frames are counted at 29.97 frames a second.
        [Fact]
        public void MovieFramesAreCountedAtNtscRate()
        {
            Material movie = new Material("m.mp4", MaterialType.Animation, 1920, 1080, 10000, false, false);

            Assert.Equal(299ul, movie.FrameNum);
        }

        // The spellings the callers use for one value are one value.
        [Fact]
        public void EnumSpellingsOfOneValueAreEqual()
        {
            Assert.Equal(MaterialType.StillPicture, MaterialType.IMAGE);
            Assert.Equal(MaterialType.Animation, MaterialType.Motion);
            Assert.Equal(StillOrientationEnum.OrientationRotateLeft, StillOrientationEnum.FlipVRotateCW270to);
            Assert.Equal(TreeDStructureInfoEnum.SbsFrame, TreeDStructureInfoEnum.WIDTH_INFO);
            Assert.Equal(AspectType.AspectHD, AspectType.WideSize);
            Assert.Equal(PbCore.PlayStatus.Pause, PbCore.PlayStatus.paused);
        }
    }
}
