using System;
using Microsoft.Win32;
using PbCore;
using Xunit;

namespace PbApplication.Tests
{
    // The preview settings that the Settings dialog (OptionWindow, through PbProjectMgr) changes, kept by
    // PBEnvironment in the registry (HKCU). OptionWindow and PbProjectMgr hold WPF types and cannot load under Mono.
    // The tests put back the values they found and remove the keys they made.
    [Collection(HiddenMessageTests.REGISTRY_COLLECTION)]
    public class PreviewSettingsTests : IDisposable
    {
        private const string SUB_KEY = @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview";
        private static readonly string[] VALUE_NAMES = { "Preview2DMethod", "Preview3DMethod", "Show3DExitInfo" };

        /// <summary>
        /// There is one slot per entry of VALUE_NAMES, null when the key or the value was missing.
        /// </summary>
        private readonly object[] m_Saved = new object[VALUE_NAMES.Length];

        public PreviewSettingsTests()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SUB_KEY))
            {
                for (int i = 0; i < VALUE_NAMES.Length; i++)
                {
                    m_Saved[i] = (key == null) ? null : key.GetValue(VALUE_NAMES[i]);
                }
            }
        }

        public void Dispose()
        {
            // The values are put back as in HiddenMessageTests, deleting those that were not there
            // before.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SUB_KEY))
            {
                for (int i = 0; i < VALUE_NAMES.Length; i++)
                {
                    if (m_Saved[i] == null)
                    {
                        key.DeleteValue(VALUE_NAMES[i], false);
                    }
                    else
                    {
                        key.SetValue(VALUE_NAMES[i], m_Saved[i]);
                    }
                }
            }
            // The walk starts at Preview and then goes on to Movie, so both are removed when left
            // empty.
            HiddenMessageTests.RemoveEmptyKeys(SUB_KEY);
        }

        // Settings: start the preview in full screen, preview 3D movies in 2D, no exit information in 3D full screen
        [Fact]
        public void KeepsTheChosenPreviewSettings()
        {
            // Each setting is set away from its default, so a read that fell back to the default
            // would fail.
            PBEnvironment.Preview2DMethod = Preview2DMethodEnum.FullScreenPreview;
            PBEnvironment.Preview3DMethod = Preview3DMethodEnum.Preview2D;
            PBEnvironment.Show3DExitInfo = false;

            Assert.Equal(Preview2DMethodEnum.FullScreenPreview, PBEnvironment.Preview2DMethod);
            Assert.Equal(Preview3DMethodEnum.Preview2D, PBEnvironment.Preview3DMethod);
            Assert.False(PBEnvironment.Show3DExitInfo);
        }

        // Nothing kept: the preview starts in its window, no 3D preview is chosen, the exit information is shown
        [Fact]
        public void DefaultsWhenNothingIsKept()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SUB_KEY))
            {
                foreach (string name in VALUE_NAMES)
                {
                    // With false, a value that is already absent raises no error.
                    key.DeleteValue(name, false);
                }
            }

            Assert.Equal(Preview2DMethodEnum.WindowPreview, PBEnvironment.Preview2DMethod);
            Assert.Equal(Preview3DMethodEnum.None, PBEnvironment.Preview3DMethod);
            Assert.True(PBEnvironment.Show3DExitInfo);
        }
    }
}
