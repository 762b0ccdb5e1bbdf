using System;
using System.IO;
using PbCore;
using Qualeno.DataSource.ProjectData;
using Xunit;

namespace PbApplication.Tests
{
    /// <summary>
    /// The material screen: a folder dropped on the material window adds its material files
    /// (DragDropFileCollector.CollectMaterialFiles, which holds a WPF IDataObject and does not load under Mono,
    /// collects them through FileFinder with DirectoryLevel.First); the file the engine cannot read is refused.
    /// AddMaterialTaskCommand's limit (it asks PbMaterialMgr, whose WPF fields do not load under Mono) and the
    /// tray's "already added" check (MaterialAdvanceCollection, whose items are WPF objects) are not tested here.
    /// </summary>
    public class MaterialTests : IDisposable
    {
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "MaterialTests_" + Guid.NewGuid().ToString("N"));

        public MaterialTests()
        {
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        private string MakeFile(string name)
        {
            string path = Path.Combine(m_Folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Empty);
            return path;
        }

        private object[] CollectFolder(string folder)
        {
            FileFinder finder = new FileFinder();
            finder.FoundFile(new string[] { folder }, DirectoryLevel.First);
            return finder.MaterialList.ToArray();
        }

        // pictures and videos of the folder itself; other files and the files of its sub-folders stay out
        [Fact]
        public void DroppedFolderGivesItsTopLevelPicturesAndVideos()
        {
            string picture = MakeFile(Path.Combine("trip", "beach.jpg"));
            string movie = MakeFile(Path.Combine("trip", "waves.mp4"));
            MakeFile(Path.Combine("trip", "notes.txt"));
            MakeFile(Path.Combine("trip", "day2", "hill.png"));

            object[] files = CollectFolder(Path.Combine(m_Folder, "trip"));

            Assert.Equal(2, files.Length);
            Assert.Contains(picture, files);
            Assert.Contains(movie, files);
        }

        // nothing to add: the window then says that the folder has no photos or videos
        [Fact]
        public void EmptyFolderGivesNoMaterials()
        {
            MakeFile(Path.Combine("empty", "sub", "hill.png"));

            Assert.Empty(CollectFolder(Path.Combine(m_Folder, "empty")));
        }
    }
}
