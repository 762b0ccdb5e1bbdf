using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Briradex.QualeNo.Area.BackgroundMusic;
using PbCore;
using Qualeno.DataSource.MusicData;
using Qualeno.MusicAccessFacade;
using Xunit;

namespace PbApplication.Tests
{
    // The rules under the BGM screen: the page of recommended songs of the template's channel, drawn from the
    // music library read from a music folder that each test makes (ten songs without tags).
    [Collection("Music folder")]
    public class BackgroundMusicTests : IDisposable
    {
        private readonly IMusicAccessFacade m_Facade;

        public BackgroundMusicTests()
        {
            Directory.CreateDirectory(CVepProxy.MusicFolder);
            for (int i = 0; i < 10; i++)
            {
                File.WriteAllBytes(Path.Combine(CVepProxy.MusicFolder, "Song" + i + ".mp3"), new byte[0]);
            }
            m_Facade = MusicDataFacadeFactory.CreateMusicAccessFacadeInstance();
        }

        public void Dispose()
        {
            MusicDataFacadeFactory.DeleteInstance();
            Directory.Delete(CVepProxy.MusicFolder, true);
        }

        [Fact]
        public void TheRecommendedPagesHoldAtMostEightSongsOfTheChannelAndRepeatNoneBeforeAllCame()
        {
            MusicLibraryTests.TemplateChannel template = new MusicLibraryTests.TemplateChannel { ChannelID = (uint)ChannalEnum.MCC_Ballad };
            m_Facade.FillMusicCollection(template);
            MusicRandomPageList pages = new MusicRandomPageList(template.MusicCollection, 8);

            pages.RandomNextPage();
            List<IMusicData> first = pages.CurrentPage.ToList();
            pages.RandomNextPage();
            List<IMusicData> second = pages.CurrentPage.ToList();
            pages.RandomNextPage();

            Assert.Equal(8, first.Count);
            Assert.Equal(2, second.Count);
            Assert.Equal(template.MusicCollection.OrderBy(m => m.Filename), first.Concat(second).OrderBy(m => m.Filename));
            Assert.Equal(8, pages.CurrentPage.Count());
        }
    }
}
