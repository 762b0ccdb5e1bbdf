using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;
using Xunit;

namespace PbApplication.Tests
{
    public class CommandLineMgrTests : IDisposable
    {
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "CommandLineMgrTests_" + Guid.NewGuid().ToString("N"));
        private readonly CommandLineMgr m_Mgr = new CommandLineMgr();

        public CommandLineMgrTests()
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

        private Collection<ICommandLineCmd> Parse(params string[] args)
        {
            return m_Mgr.GetCommandList(new ReadOnlyCollection<string>(args));
        }

        [Fact]
        public void PictureFileGivesMaterialCommand()
        {
            string picture = MakeFile("photo.jpg");

            Collection<ICommandLineCmd> commands = Parse(picture);

            Assert.IsType<MaterialCommand>(Assert.Single(commands));
            Assert.Equal(CommandOption.Material, commands[0].CommandOption);
            Assert.Equal(picture, commands[0].Parameter.CommandValue);
            Assert.Equal(CommandOption.Material, m_Mgr.CurrentCommandOption);
        }

        // only the folder's top-level materials; a folder first counts as material
        [Fact]
        public void FolderGivesItsTopLevelMaterials()
        {
            string picture = MakeFile(Path.Combine("album", "photo.png"));
            MakeFile(Path.Combine("album", "notes.txt"));
            MakeFile(Path.Combine("album", "sub", "movie.mp4"));

            Collection<ICommandLineCmd> commands = Parse(Path.Combine(m_Folder, "album"));

            Assert.IsType<DirectoryCommand>(Assert.Single(commands));
            Assert.Equal(CommandOption.Directory, commands[0].CommandOption);
            Assert.Equal(new object[] { picture }, ((ArrayList)commands[0].Parameter.CommandValue).ToArray());
            Assert.Equal(CommandOption.Material, m_Mgr.CurrentCommandOption);
        }

        [Fact]
        public void FolderWithoutMaterialsGivesNoCommand()
        {
            MakeFile(Path.Combine("empty", "notes.txt"));

            Assert.Empty(Parse(Path.Combine(m_Folder, "empty")));
        }

        [Fact]
        public void ProjectFileFirstStopsTheParsing()
        {
            string project = MakeFile("story.vmp");
            string picture = MakeFile("photo.jpg");

            Collection<ICommandLineCmd> commands = Parse(project, picture);

            Assert.IsType<ProjectCommand>(Assert.Single(commands));
            Assert.Equal(CommandOption.Project, commands[0].CommandOption);
            Assert.Equal(project, commands[0].Parameter.CommandValue);
            Assert.Equal(CommandOption.Project, m_Mgr.CurrentCommandOption);
        }

        [Fact]
        public void ProjectFileAfterMaterialIsDropped()
        {
            string picture = MakeFile("photo.jpg");
            string project = MakeFile("story.vmp");

            Collection<ICommandLineCmd> commands = Parse(picture, project);

            Assert.IsType<MaterialCommand>(Assert.Single(commands));
        }

        // quit goes first; in quit mode projects and unknown files are kept too
        [Fact]
        public void QuitComesFirstAndKeepsProjectAndUnknownFile()
        {
            string picture = MakeFile("photo.jpg");
            string project = MakeFile("story.vmp");
            string other = MakeFile("notes.txt");

            Collection<ICommandLineCmd> commands = Parse(picture, "/QUIT", project, other);

            Assert.Equal(4, commands.Count);
            Assert.IsType<QuitCommand>(commands[0]);
            Assert.Equal(CommandOption.Quit, commands[0].CommandOption);
            Assert.Null(commands[0].Parameter);
            Assert.IsType<MaterialCommand>(commands[1]);
            Assert.IsType<ProjectCommand>(commands[2]);
            Assert.IsType<UnKnownCommand>(commands[3]);
            Assert.Equal(CommandOption.UnKnown, commands[3].CommandOption);
            Assert.Equal(other, commands[3].Parameter.CommandValue);
            Assert.Equal(CommandOption.Quit, m_Mgr.CurrentCommandOption);
        }

        [Fact]
        public void UnknownFileWithoutQuitIsDropped()
        {
            string other = MakeFile("notes.txt");

            Assert.Empty(Parse(other));
            Assert.Equal(CommandOption.Material, m_Mgr.CurrentCommandOption);
        }

        // /input takes the project files after it; those are not parsed again as projects
        [Fact]
        public void InputTakesTheProjectFilesAfterIt()
        {
            string project = MakeFile("story.vmp");
            string other = MakeFile("notes.txt");

            Collection<ICommandLineCmd> commands = Parse("/input", project, other);

            Assert.IsType<InputCommand>(Assert.Single(commands));
            Assert.Equal(CommandOption.Input, commands[0].CommandOption);
            Assert.Equal(new object[] { project }, ((ArrayList)commands[0].Parameter.CommandValue).ToArray());
            Assert.Equal(CommandOption.Input, m_Mgr.CurrentCommandOption);
        }

        // /tmp takes the project after it; with a second file the project is deleted after it is read
        [Fact]
        public void TempProjectKeepsTheFile()
        {
            string project = MakeFile("tmpprj.vmp");

            Collection<ICommandLineCmd> commands = Parse("/tmp", project);

            Assert.IsType<TempProjectParameterCommand>(Assert.Single(commands));
            Assert.Equal(CommandOption.TempProject, commands[0].CommandOption);
            TempProjectParameterArgs args = (TempProjectParameterArgs)commands[0].Parameter.CommandValue;
            Assert.Equal(project, args.FileName);
            Assert.False(args.IsDeleteProject);
        }

        [Fact]
        public void TempProjectWithTwoFilesIsDeletedAfterwards()
        {
            string project = MakeFile("tmpprj.vmp");

            Collection<ICommandLineCmd> commands = Parse("/tmp", project, project);

            TempProjectParameterArgs args = (TempProjectParameterArgs)Assert.Single(commands).Parameter.CommandValue;
            Assert.Equal(project, args.FileName);
            Assert.True(args.IsDeleteProject);
        }

        [Fact]
        public void DeleteTakesTheProjectAfterIt()
        {
            string project = MakeFile("story.vmp");

            Collection<ICommandLineCmd> commands = Parse("/delete", project);

            Assert.IsType<DeleteProjectCommand>(Assert.Single(commands));
            Assert.Equal(CommandOption.DeleteProject, commands[0].CommandOption);
            Assert.Equal(project, commands[0].Parameter.CommandValue);
        }

        [Fact]
        public void DemoSwitchGivesShopDemoCommand()
        {
            Assert.IsType<ShopDemoCommand>(Assert.Single(Parse("/DEMO")));
            Assert.Equal(CommandOption.ShopDemo, m_Mgr.CurrentCommandOption);
        }

        // a switch without its file gives no command (and does not throw)
        [Fact]
        public void SwitchWithoutFileGivesNoCommand()
        {
            Assert.Empty(Parse("/tmp"));
            Assert.Empty(Parse("/delete"));
        }
    }
}
