// Stand-in for CVepProxy, the native proxy of the "Vep" content database (the music library that
// Qualeno.MusicAccessFacade reads). It lists the music files (.mp3 .wma .wav .m4a) of the "Music" folder next
// to the program, with the title, artist, album, track and length that TagLib# reads (the file name as title
// when the file has no tag), and reports each to the event handler as a created content, its full path being
// the content ID. There is no mood analysis: every song is in every MCC channel. The channels are the
// single-bit members of PbCore.ChannalEnum. No change of the folder is watched.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Qualeno.DataSource.MusicData;

/// <summary>コンテンツDBのプロキシ</summary>
public unsafe struct CVepProxy
{
    /// <summary>楽曲ファイルの拡張子と形式</summary>
    private static readonly Dictionary<string, AudioCodecType> s_Codecs = new Dictionary<string, AudioCodecType>(StringComparer.OrdinalIgnoreCase)
    {
        { ".mp3", AudioCodecType.Codec_Audio_MPEG1L3 },
        { ".wma", AudioCodecType.Codec_Audio_WMF },
        { ".wav", AudioCodecType.Codec_Audio_PCM },
        { ".m4a", AudioCodecType.Codec_Audio_AACMP4 },
    };

    /// <summary>更新通知の受け口</summary>
    internal CEventHandler* m_pEventHandler;

    /// <summary>楽曲フォルダ (プログラムの隣の Music フォルダ)</summary>
    public static string MusicFolder
    {
        get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Music"); }
    }

    /// <summary>チャンネル名 (チャンネルがなければnull)</summary>
    /// <param name="tableNo">チャンネルのビット位置</param>
    public string GetChannelName(int tableNo)
    {
        return Enum.GetName(typeof(PbCore.ChannalEnum), 1UL << tableNo);
    }

    /// <summary>楽曲フォルダの楽曲をコンテンツの作成として通知する</summary>
    /// <returns>0=成功/POOL_ERROR_NOEXISTFILE=楽曲フォルダがない</returns>
    public int Open()
    {
        if (!Directory.Exists(MusicFolder))
        {
            return (int)Qualeno.MusicAccessFacade.ErrorId.POOL_ERROR_NOEXISTFILE;
        }
        foreach (string file in Directory.GetFiles(MusicFolder))
        {
            AudioCodecType codec;
            if (s_Codecs.TryGetValue(Path.GetExtension(file), out codec))
            {
                this.Report(file, codec);
            }
        }
        return 0;
    }

    /// <summary>楽曲ファイルひとつを通知する</summary>
    private void Report(string file, AudioCodecType codec)
    {
        string title = Path.GetFileNameWithoutExtension(file);
        string artist = string.Empty;
        string album = string.Empty;
        ulong track = 0;
        ulong length = 0;
        try
        {
            using (TagLib.File tags = TagLib.File.Create(file))
            {
                title = string.IsNullOrEmpty(tags.Tag.Title) ? title : tags.Tag.Title;
                artist = tags.Tag.FirstPerformer ?? string.Empty;
                album = tags.Tag.Album ?? string.Empty;
                track = tags.Tag.Track;
                length = (ulong)tags.Properties.Duration.TotalMilliseconds;
            }
        }
        catch (Exception)
        {
            // TagLib# cannot read the file: the file name stays the title
        }

        tagCDB_PROPERTY* props = stackalloc tagCDB_PROPERTY[8];
        props[0] = Text(CDB_PROPID.Title, title);
        props[1] = Text(CDB_PROPID.Artist, artist);
        props[2] = Text(CDB_PROPID.Album, album);
        props[3] = Text(CDB_PROPID.FilePath, file);
        props[4] = Number(CDB_PROPID.TrackNumber, track);
        props[5] = Number(CDB_PROPID.Duration, length);
        props[6] = Number(CDB_PROPID.Codec, (ulong)codec);
        props[7] = Number(CDB_PROPID.ChannelBit, 0xFFFFFFFFUL);
        try
        {
            fixed (char* contentID = file)
            {
                this.m_pEventHandler->Update.OnChangeContentCreateUpdate(contentID, 8, props);
            }
        }
        finally
        {
            for (int i = 0; i < 4; i++)
            {
                Marshal.FreeBSTR((IntPtr)props[i].bstrVal);
            }
        }
    }

    private static tagCDB_PROPERTY Text(CDB_PROPID id, string value)
    {
        tagCDB_PROPERTY prop = new tagCDB_PROPERTY();
        prop.PropertyID = id;
        prop.bstrVal = (char*)Marshal.StringToBSTR(value);
        return prop;
    }

    private static tagCDB_PROPERTY Number(CDB_PROPID id, ulong value)
    {
        tagCDB_PROPERTY prop = new tagCDB_PROPERTY();
        prop.PropertyID = id;
        prop.ullVal = value;
        return prop;
    }
}
