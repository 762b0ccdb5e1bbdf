// Stands in for the media reader of the native video engine (Qualeno.EngineFacade): it tells a file's kind by its
// extension, a picture's size through System.Drawing (a file it cannot read is refused), the length of WAV, AVI and
// MP4/MOV files and the movie's size from their headers (other movies count as DEFAULT_MOVIE_LENGTH), the length of
// other sounds (MP3, WMA, M4A ...) through TagLib#, and the file's date. Nothing is decoded.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Qualeno.DataSource.ProjectData;

namespace Qualeno.EngineFacade
{
    internal static class MaterialReader
    {
        #region Constants
        /// <summary>Length given to a movie whose length the headers do not tell, in milliseconds</summary>
        internal const ulong DEFAULT_MOVIE_LENGTH = 10000;

        private static readonly string[] PICTURE_EXTENSIONS = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff", ".jps", ".mpo" };
        private static readonly string[] MOVIE_EXTENSIONS = { ".mp4", ".m4v", ".mov", ".avi", ".wmv", ".mpg", ".mpeg", ".m2ts", ".mts", ".m2t", ".mod", ".tod", ".3gp" };
        private static readonly string[] AUDIO_EXTENSIONS = { ".wav", ".mp3", ".wma", ".m4a", ".aac" };
        #endregion

        #region Methods
        /// <summary>Kind of the file by its extension, or null when the engine does not take it</summary>
        internal static MaterialType? KindOf(string file)
        {
            string extension = Path.GetExtension(file ?? string.Empty).ToLowerInvariant();
            if (Array.IndexOf(PICTURE_EXTENSIONS, extension) >= 0)
            {
                return MaterialType.StillPicture;
            }
            if (Array.IndexOf(MOVIE_EXTENSIONS, extension) >= 0)
            {
                return MaterialType.Animation;
            }
            if (Array.IndexOf(AUDIO_EXTENSIONS, extension) >= 0)
            {
                return MaterialType.Audio;
            }
            return null;
        }

        /// <summary>Reads what the engine knows of the file; throws Add_Material_Error when it is missing, of no known kind or no readable picture</summary>
        internal static Material Read(string file)
        {
            MaterialType? kind = KindOf(file);
            if (null == kind || !File.Exists(file))
            {
                throw new FacadeException { ErrorID = ErrorId.Add_Material_Error };
            }

            double width = 0;
            double height = 0;
            ulong length = 0;
            if (MaterialType.StillPicture == kind)
            {
                ReadPictureSize(file, out width, out height);
            }
            else
            {
                length = ReadLength(file, out width, out height);
            }

            string extension = Path.GetExtension(file).ToLowerInvariant();
            Material material = new Material(Path.GetFullPath(file), kind.Value, width, height, length,
                ".jps" == extension, ".jps" == extension || ".mpo" == extension);
            material.DateTime = File.GetLastWriteTime(file).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return material;
        }

        /// <summary>Length of a sound or movie file in milliseconds</summary>
        internal static ulong ReadLength(string file)
        {
            double width;
            double height;
            return ReadLength(file, out width, out height);
        }

        /// <summary>Length of a sound or movie file in milliseconds, and the picture size a movie's headers tell</summary>
        private static ulong ReadLength(string file, out double width, out double height)
        {
            ulong length = 0;
            width = 0;
            height = 0;
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
                {
                    string head = Encoding.ASCII.GetString(reader.ReadBytes(12));
                    if (head.StartsWith("RIFF", StringComparison.Ordinal))
                    {
                        length = ReadRiffLength(reader, head.Substring(8), ref width, ref height);
                    }
                    else if (head.Length == 12 && "ftyp" == head.Substring(4, 4))
                    {
                        reader.BaseStream.Position = 0;
                        length = ReadMp4Length(reader, reader.BaseStream.Length, ref width, ref height);
                    }
                }
            }
            catch (IOException)
            {
            }
            if (0 == length && MaterialType.Audio == KindOf(file))
            {
                length = ReadTagLength(file);
            }
            if (0 == length && MaterialType.Animation == KindOf(file))
            {
                length = DEFAULT_MOVIE_LENGTH;
            }
            return length;
        }

        private static void ReadPictureSize(string file, out double width, out double height)
        {
            try
            {
                using (FileStream stream = File.OpenRead(file))
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream, false, false))
                {
                    width = image.Width;
                    height = image.Height;
                }
            }
            catch (Exception)
            {
                // Not a picture System.Drawing can read: the engine refuses it.
                throw new FacadeException { ErrorID = ErrorId.Add_Material_Error };
            }
        }

        /// <summary>Length of a sound file as TagLib# reads it (as the music library does), 0 when it cannot</summary>
        private static ulong ReadTagLength(string file)
        {
            try
            {
                using (TagLib.File tags = TagLib.File.Create(file))
                {
                    return (ulong)tags.Properties.Duration.TotalMilliseconds;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>WAV: data size / bytes per second; AVI: frames x microseconds per frame, and the size, of the main header</summary>
        private static ulong ReadRiffLength(BinaryReader reader, string form, ref double width, ref double height)
        {
            uint bytesPerSecond = 0;
            while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
            {
                string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                uint size = reader.ReadUInt32();
                long next = reader.BaseStream.Position + size + (size & 1);
                if ("LIST" == id)
                {
                    next = reader.BaseStream.Position + 4;
                }
                else if ("fmt " == id && "WAVE" == form)
                {
                    reader.ReadBytes(8);
                    bytesPerSecond = reader.ReadUInt32();
                }
                else if ("data" == id && 0 != bytesPerSecond)
                {
                    return (ulong)size * 1000 / bytesPerSecond;
                }
                else if ("avih" == id)
                {
                    uint microSecondsPerFrame = reader.ReadUInt32();
                    reader.ReadBytes(12);
                    uint frames = reader.ReadUInt32();
                    reader.ReadBytes(12);
                    width = reader.ReadUInt32();
                    height = reader.ReadUInt32();
                    return (ulong)frames * microSecondsPerFrame / 1000;
                }
                reader.BaseStream.Position = next;
            }
            return 0;
        }

        /// <summary>MP4/MOV: duration / time scale of the movie header (moov/mvhd); the size of the first track header that has one (moov/trak/tkhd)</summary>
        private static ulong ReadMp4Length(BinaryReader reader, long end, ref double width, ref double height)
        {
            ulong length = 0;
            while (reader.BaseStream.Position + 8 <= end)
            {
                long start = reader.BaseStream.Position;
                ulong size = ReadBigEndian(reader, 4);
                string type = Encoding.ASCII.GetString(reader.ReadBytes(4));
                if (1 == size)
                {
                    size = ReadBigEndian(reader, 8);
                }
                if ("moov" == type || "trak" == type)
                {
                    length = Math.Max(length, ReadMp4Length(reader, start + (long)size, ref width, ref height));
                }
                else if ("mvhd" == type)
                {
                    int version = reader.ReadByte();
                    reader.ReadBytes(3 + (0 == version ? 8 : 16));
                    ulong timeScale = ReadBigEndian(reader, 4);
                    ulong duration = ReadBigEndian(reader, 0 == version ? 4 : 8);
                    length = 0 == timeScale ? 0 : duration * 1000 / timeScale;
                }
                else if ("tkhd" == type && 0 == width)
                {
                    int version = reader.ReadByte();
                    reader.ReadBytes(3 + (0 == version ? 20 : 32) + 52); // times, track id, duration; layer, group, volume, matrix
                    width = ReadBigEndian(reader, 4) >> 16;
                    height = ReadBigEndian(reader, 4) >> 16;
                }
                if (size < 8)
                {
                    break;
                }
                reader.BaseStream.Position = start + (long)size;
            }
            return length;
        }

        private static ulong ReadBigEndian(BinaryReader reader, int count)
        {
            ulong value = 0;
            foreach (byte b in reader.ReadBytes(count))
            {
                value = (value << 8) | b;
            }
            return value;
        }
        #endregion
    }
}
