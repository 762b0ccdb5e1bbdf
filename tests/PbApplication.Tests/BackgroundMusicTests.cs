/*
 * Checks the background-music rules against a music folder of ten empty .mp3 files. The
 * constructor lays out the folder before each test, and Dispose drops the music facade instance
 * and deletes the folder. The recommendation test first makes a template channel current through
 * PbChannelMgr, then calls RandomMusicRecommend on the shared strategy several times. The fade
 * tests build FadePlayData from a file path and a length in milliseconds.
 */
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
    // music library read from a music folder that each test makes (ten songs without tags), and the fade points
    // of a song (the helper service stand-in analyses no song: there is never a chorus).
    [Collection(MusicFolderCollection.NAME)]
    public class BackgroundMusicTests : IDisposable
    {
        /// <summary>
        /// Ten songs make one full page of eight plus a remainder of two.
        /// </summary>
        public BackgroundMusicTests()
        {
            Directory.CreateDirectory(CVepProxy.MusicFolder);
            for (int i = 0; i < 10; i++)
            {
                File.WriteAllBytes(Path.Combine(CVepProxy.MusicFolder, "Song" + i + ".mp3"), new byte[0]);
            }
        }

        public void Dispose()
        {
            // The instance is deleted first, so the next test gets a new facade over its own
            // folder.
            MusicDataFacadeFactory.DeleteInstance();
            Directory.Delete(CVepProxy.MusicFolder, true);
        }

        [Fact]
        public void TheRecommendationIsAPageOfAtMostEightSongsOfTheTemplatesChannelRepeatingNoneBeforeAllCame()
        {
            MusicLibraryTests.TemplateChannel template = new MusicLibraryTests.TemplateChannel { ChannelID = (uint)ChannalEnum.MCC_Ballad };
            // Making the channel current is what fills template.MusicCollection, as the count of
            // 10 below checks.
            PbChannelMgr.ChangeCurrentChannelEx(template);
            string channelId = template.ChannelID.ToString();

            // Both calls go to the shared Instance: the first takes eight of the ten songs and the
            // second takes the two left.
            List<IMusicData> first = RecommendMusicStrategy.Instance.RandomMusicRecommend(channelId).ToList();
            List<IMusicData> second = RecommendMusicStrategy.Instance.RandomMusicRecommend(channelId).ToList();

            Assert.Equal(10, template.MusicCollection.Count);
            Assert.Equal(8, first.Count);
            Assert.Equal(2, second.Count);
            // Both sides are sorted by file name, so this compares them as sets: the two pages
            // together are exactly the ten songs.
            Assert.Equal(template.MusicCollection.OrderBy(m => m.Filename), first.Concat(second).OrderBy(m => m.Filename));
            // Once all ten have been given out, the next call starts over with a full page.
            Assert.Equal(8, RecommendMusicStrategy.Instance.RandomMusicRecommend(channelId).Count());
        }

        [Fact]
        public void ASongWithoutAnalysisFadesInOverItsFirstAndOutOverItsLastThreeSeconds()
        {
            // For a 60000 ms song, fade-in runs from 0 to 3000 and fade-out from 57000 to 60000.
            FadePlayData fade = new FadePlayData(Path.Combine(CVepProxy.MusicFolder, "Song0.mp3"), 60000);

            Assert.Equal(new long[] { 0, 3000, 57000, 60000 },
                new[] { fade.BeginFadeInPoint, fade.EndFadeInPoint, fade.BeginFadeOutPoint, fade.EndFadeOutPoint });
        }

        [Fact]
        public void ASongShorterThanAFadeFadesOverItsWholeLength()
        {
            // At 2000 ms the song is shorter than the 3000 ms fade, so each fade spans the whole
            // song, from 0 to 2000.
            FadePlayData fade = new FadePlayData(Path.Combine(CVepProxy.MusicFolder, "Song0.mp3"), 2000);

            Assert.Equal(new long[] { 0, 2000, 0, 2000 },
                new[] { fade.BeginFadeInPoint, fade.EndFadeInPoint, fade.BeginFadeOutPoint, fade.EndFadeOutPoint });
        }
    }
}
