using System;
using System.Collections.Generic;
using System.IO;
using PbCore;
using Qualeno.DataSource.MusicData;
using Qualeno.MusicAccessFacade;
using Xunit;

namespace PbApplication.Tests
{
    // The music library (Qualeno.DataSource.MusicData, Qualeno.MusicAccessFacade) loaded from a music folder that each test makes (the stand-in's
    // "Music" folder next to the program): three songs without tags and a text file.
    [Collection(MusicFolderCollection.NAME)]
    public class MusicLibraryTests : IDisposable
    {
        private const ulong AllChannels = 0xA0000000BFFFFFFFUL; // what PbChannelMgr asks for
        private static readonly string[] Songs = { "Sunrise.mp3", "Rain.wav", "Night.wma" };

        private readonly IMusicAccessFacade m_Facade;

        public MusicLibraryTests()
        {
            Directory.CreateDirectory(CVepProxy.MusicFolder);
            foreach (string name in Songs)
            {
                File.WriteAllBytes(Song(name), new byte[0]);
            }
            File.WriteAllText(Path.Combine(CVepProxy.MusicFolder, "notes.txt"), "not music");
            m_Facade = MusicDataFacadeFactory.CreateMusicAccessFacadeInstance();
        }

        public void Dispose()
        {
            MusicDataFacadeFactory.DeleteInstance();
            if (Directory.Exists(CVepProxy.MusicFolder))
            {
                Directory.Delete(CVepProxy.MusicFolder, true);
            }
        }

        private static string Song(string name)
        {
            return Path.Combine(CVepProxy.MusicFolder, name);
        }

        private static List<SearchCondition> Conditions(params object[] typeAndValue)
        {
            List<SearchCondition> conditions = new List<SearchCondition>();
            for (int i = 0; i < typeAndValue.Length; i += 2)
            {
                SearchCondition condition = new SearchCondition();
                condition.Type = (SearchConditionType)typeAndValue[i];
                if (null != typeAndValue[i + 1])
                {
                    condition.AddItem((string)typeAndValue[i + 1]);
                }
                conditions.Add(condition);
            }
            return conditions;
        }

        internal class TemplateChannel : IChannelDataEx
        {
            public uint ChannelID { get; set; }
            public IMusicDataCollection MusicCollection { get; } = new MusicDataCollection();
            public IChannelData Attached { get; private set; }
            public void AttachChannelData(IChannelData channelData) { Attached = channelData; }
        }

        private class CountingTrack : IAudioLoadTrack
        {
            public AudioLoadHandler LoadEvent { get; } = new AudioLoadHandler();
            public IntPtr WaitEvent { get { return IntPtr.Zero; } }
        }

        [Fact]
        public void ListsTheChannelsWithTheSongsOfTheMusicFolder()
        {
            IChannelDataCollection channels = m_Facade.LoadChannelCollection(false, null, AllChannels);

            Assert.Equal(33, channels.Count); // 31 mood channels + New + Favourites
            Assert.Null(channels.GetIChannelData(30)); // Merry Christmas is outside the mask
            IChannelData fineDay = channels.GetIChannelData(5);
            Assert.Equal((ulong)ChannalEnum.MCC_FineDay, fineDay.ChannelBit);
            Assert.True(fineDay.HasMusic);
            Assert.Equal(3u, fineDay.MusicCount);
            Assert.False(channels.GetIChannelData(61).HasMusic);

            IMusicDataCollection found = m_Facade.LoadMusicCollection(false, Conditions(SearchConditionType.SearchByFilename, Song("rain.WAV")), null);
            Assert.Single(found);
            Assert.Equal("Rain", found[0].MusicName); // no tag: the file name
        }

        [Fact]
        public void FillsATemplatesChannelWithItsSongs()
        {
            TemplateChannel template = new TemplateChannel { ChannelID = (uint)ChannalEnum.MCC_Ballad };
            m_Facade.FillChannelData(template);
            m_Facade.FillMusicCollection(template);
            m_Facade.FillMusicCollection(template);

            Assert.Equal((ulong)ChannalEnum.MCC_Ballad, template.Attached.ChannelBit);
            Assert.Equal(3, template.MusicCollection.Count);

            TemplateChannel none = new TemplateChannel { ChannelID = 0 };
            m_Facade.FillChannelData(none);
            m_Facade.FillMusicCollection(none);
            Assert.Null(none.Attached);
            Assert.Empty(none.MusicCollection);
        }

        [Fact]
        public void SearchesWithAllConditionsTogether()
        {
            Assert.Single(m_Facade.LoadMusicCollection(false, Conditions(
                SearchConditionType.SearchByChannel, ((ulong)ChannalEnum.MCC_Urban).ToString(),
                SearchConditionType.SearchByMusicname, "Night"), null));
            Assert.Empty(m_Facade.LoadMusicCollection(false, Conditions(
                SearchConditionType.SearchByChannel, ((ulong)ChannalEnum.APP_NEW).ToString()), null));
            Assert.Equal(3, m_Facade.LoadMusicCollection(false, Conditions(SearchConditionType.SearchByAll, null), null).Count);
            Assert.Single(m_Facade.LoadMusicCollection(false, Conditions(SearchConditionType.SearchByAll, "Sunrise"), null));
            Assert.Empty(m_Facade.LoadMusicCollection(false, Conditions(
                SearchConditionType.SearchByRegisteredDateTime, DateTime.Now.AddDays(-30).ToString("s")), null));
        }

        [Fact]
        public void ATrackThatCancelsAtTheStartGetsTheCountOnly()
        {
            CountingTrack track = new CountingTrack();
            uint total = 0;
            ulong channelBit = 0;
            track.LoadEvent.OnLoadStart += delegate (object sender, AudioLoadEventArgs param)
            {
                total = param.Total;
                channelBit = param.ChannelBit;
                param.Cancel = true;
            };

            MusicDataCollection musics = (MusicDataCollection)m_Facade.LoadMusicCollection(true, Conditions(SearchConditionType.SearchByChannel, "32"), track);
            musics.Wait();

            Assert.Equal(3u, total);
            Assert.Equal(32ul, channelBit);
            Assert.Empty(musics);
        }

        [Fact]
        public void AMissingMusicFolderIsAnErrorUntilItIsThere()
        {
            Directory.Delete(CVepProxy.MusicFolder, true);

            FacadeException error = Assert.Throws<FacadeException>(() => m_Facade.LoadChannelCollection(false, null, AllChannels));
            Assert.Equal(ErrorId.POOL_USER_ERROR_MUSIC_GET, error.ErrorID);
            Assert.Equal(unchecked((uint)ErrorId.POOL_ERROR_NOEXISTFILE), error.Param.ErrorId);

            Directory.CreateDirectory(CVepProxy.MusicFolder);
            File.WriteAllBytes(Song("Late.m4a"), new byte[0]);
            Assert.Equal(1u, m_Facade.LoadChannelCollection(false, null, AllChannels).GetIChannelData(0).MusicCount);
        }

        [Fact]
        public void AChannelKeepsOneSongAFileAndRemovesTheStoredOne()
        {
            ChannelData channel = new ChannelData();
            MusicData song = new MusicData { Filename = Song("Rain.wav") };
            channel.AddMusicData(song);
            channel.AddMusicData(new MusicData { Filename = Song("Rain.wav") });
            Assert.Equal(1u, channel.MusicCount);

            channel.RemoveMusicData(new MusicData { Filename = Song("Rain.wav") });

            Assert.Empty(channel.Musics);
            Assert.False(channel.HasMusic);
        }

        // a song goes to the channels of its own bits: low bits for mood channels, high bits for the program's channels
        [Fact]
        public void AnAddedSongGoesToTheChannelsOfItsBits()
        {
            ChannelDataCollection channels = new ChannelDataCollection();
            ChannelData snow = new ChannelData { ChannelBit = 1UL << 29 };
            ChannelData fresh = new ChannelData { ChannelBit = (ulong)ChannalEnum.APP_NEW };
            channels.AddItem(29, snow);
            channels.AddItem(61, fresh);
            MusicData song = new MusicData { Filename = Song("Rain.wav") };
            song.ChannelDataBit.mccBit = 1UL << 29;

            channels.AddMusicData(song);

            Assert.Single(snow.Musics);
            Assert.Empty(fresh.Musics);

            MusicData newSong = new MusicData { Filename = Song("Night.wma") };
            newSong.ChannelDataBit.appBit = (ulong)ChannalEnum.APP_NEW;
            channels.AddMusicData(newSong);
            Assert.Single(snow.Musics);
            Assert.Single(fresh.Musics);
        }

        [Fact]
        public unsafe void ADeletedContentLeavesTheLibraryAndEveryChannel()
        {
            DataManager library = new DataManager();
            ChannelData morning = new ChannelData { ChannelBit = 1 };
            ChannelData explore = new ChannelData { ChannelBit = 1UL << 31 };
            library.ChannelSet.AddItem(0, morning);
            library.ChannelSet.AddItem(31, explore);
            CEventHandler* handler = Module1.CreateEventHandler(library);
            CVepProxy* proxy = Module1.CreateVepProxy(handler);
            try
            {
                Assert.Equal(0, proxy->Open());
                Assert.Equal(3u, explore.MusicCount);

                foreach (string name in Songs)
                {
                    fixed (char* contentID = Song(name))
                    {
                        library.OnChangeContentDeleteUpdate(contentID);
                    }
                }

                Assert.Empty(library.MusicDataSet);
                Assert.Empty(morning.Musics);
                Assert.False(explore.HasMusic);
            }
            finally
            {
                Module1.DeleteVepProxy(proxy, 1u);
                Module1.DeleteEventHandler(handler);
            }
        }
    }
}
