using System;
using System.IO;
using PbCore;
using Xunit;

namespace PbApplication.Tests
{
    public class SupportHelperTests
    {
        private class AddedException : IMaterialAddedException
        {
            public AddedException(MaterialAddedExceptionOption option)
            {
                Option = option;
            }

            public string FileName { get; set; }

            public MaterialAddedExceptionOption Option { get; set; }
        }

        // the save dialog's default name is the short name of the project file, also when it has no folder
        [Fact]
        public void ShortFileNameOfPathAndOfBareName()
        {
            Assert.Equal("a.vmp", ShortFileNameConverter.GetShortFileName(Path.Combine("dir", "a.vmp")));
            Assert.Equal("a.vmp", ShortFileNameConverter.GetShortFileName("a.vmp"));
            Assert.Equal("a", ShortFileNameConverter.GetShortFileNameWithoutExtension("a.vmp"));
        }

        // the extension is looked for in the file name only, not in the folders
        [Fact]
        public void FileExtensionIgnoresDotsOfFolders()
        {
            Assert.Equal(".vmp", ShortFileNameConverter.GetFileExtension(Path.Combine("a.b", "c.vmp")));
            Assert.Equal(string.Empty, ShortFileNameConverter.GetFileExtension(Path.Combine("a.b", "c")));
        }

        [Fact]
        public void ExceptionCountsFollowRemoveAndReplace()
        {
            MaterialAddedExceptionCollection collection = new MaterialAddedExceptionCollection();
            collection.Add(new AddedException(MaterialAddedExceptionOption.Missing));
            collection.Add(new AddedException(MaterialAddedExceptionOption.OverSize));
            collection.RemoveAt(0);
            collection[0] = new AddedException(MaterialAddedExceptionOption.Existed);

            Assert.Equal(0, collection.MissingExceptionCount);
            Assert.Equal(0, collection.OverSizeExceptionCount);
            Assert.Equal(1, collection.ExistedExceptionCount);
        }

        [Fact]
        public void AllMoodChannelsHoldsEveryMoodChannel()
        {
            ulong all = 0;
            foreach (ChannalEnum channel in Enum.GetValues(typeof(ChannalEnum)))
            {
                if (channel.ToString().StartsWith("MCC_") && channel != ChannalEnum.MCC_All)
                {
                    all |= (ulong)channel;
                }
            }

            Assert.Equal((ulong)ChannalEnum.MCC_All, all);
        }
    }
}
