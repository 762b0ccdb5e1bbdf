using System.IO;
using PbCore;
using Xunit;

namespace PbApplication.Tests
{
    public class SupportHelperTests
    {
        // the save dialog's default name is the short name of the project file, also when it has no folder
        [Fact]
        public void ShortFileNameOfPathAndOfBareName()
        {
            // Path.Combine uses the platform's separator, so this holds wherever the tests run.
            Assert.Equal("a.vmp", ShortFileNameConverter.GetShortFileName(Path.Combine("dir", "a.vmp")));
            Assert.Equal("a.vmp", ShortFileNameConverter.GetShortFileName("a.vmp"));
        }
    }
}
