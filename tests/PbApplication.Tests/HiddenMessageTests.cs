using System;
using Microsoft.Win32;
using PbCore;
using Xunit;

namespace PbApplication.Tests
{
    // PBEnvironment.HiddenMessage keeps the "do not show again" ticks of PbMessageBox as bits in the registry
    // (HKCU). The tests put back the value they found and remove the keys they made.
    [Collection(REGISTRY_COLLECTION)]
    public class HiddenMessageTests : IDisposable
    {
        private const string SUB_KEY = @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common";
        private const string VALUE_NAME = "HiddenMessage";

        // the tests that write the program's keys run one after another
        internal const string REGISTRY_COLLECTION = "HKCU";

        /// <summary>
        /// This is null when the key or the value was missing, and Dispose then deletes the value
        /// instead of writing it.
        /// </summary>
        private readonly object m_Saved;

        public HiddenMessageTests()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SUB_KEY))
            {
                m_Saved = (key == null) ? null : key.GetValue(VALUE_NAME);
            }
        }

        public void Dispose()
        {
            // CreateSubKey opens the key, or makes it if it is gone, so the old value can be
            // written back. RemoveEmptyKeys then drops it again if it is left empty.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SUB_KEY))
            {
                if (m_Saved == null)
                {
                    // With false, no exception is thrown when the value is absent.
                    key.DeleteValue(VALUE_NAME, false);
                }
                else
                {
                    key.SetValue(VALUE_NAME, m_Saved);
                }
            }
            RemoveEmptyKeys(SUB_KEY);
        }

        // removes the keys left empty, up to the Sony key
        internal static void RemoveEmptyKeys(string subKey)
        {
            // The loop climbs one level at a time by cutting off the last "\" part, and stops
            // before "Software". It stops at the first key that still holds something. Every key
            // on the path must exist, since OpenSubKey gives null for a missing one.
            for (string path = subKey; path != "Software"; path = path.Substring(0, path.LastIndexOf('\\')))
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
                {
                    if (key.SubKeyCount > 0 || key.ValueCount > 0)
                    {
                        return;
                    }
                }
                // DeleteSubKey removes only a key without subkeys, which the check above has made
                // sure of.
                Registry.CurrentUser.DeleteSubKey(path);
            }
        }

        // As ShowMVCWaringMessage (16) and ShowDestroyTimeLine (1) keep a ticked box, and test it next time.
        [Fact]
        public void KeepsEachTickedMessageAsABit()
        {
            // Starting from 0 keeps bits the user had set out of the sums.
            PBEnvironment.HiddenMessage = 0;

            PBEnvironment.HiddenMessage |= 16;
            PBEnvironment.HiddenMessage |= 1;

            // 16 | 1 = 17; bit 8 was never set, so it reads as 0.
            Assert.Equal(17, PBEnvironment.HiddenMessage);
            Assert.Equal(16, PBEnvironment.HiddenMessage & 16);
            Assert.Equal(0, PBEnvironment.HiddenMessage & 8);
        }

        [Fact]
        public void ShowsEveryMessageWhenNothingIsKeptOrTheValueIsNegative()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SUB_KEY))
            {
                key.DeleteValue(VALUE_NAME, false);
            }
            Assert.Equal(0, PBEnvironment.HiddenMessage);

            // A negative stored value reads back as 0, so every message is shown.
            PBEnvironment.HiddenMessage = -1;
            Assert.Equal(0, PBEnvironment.HiddenMessage);
        }
    }
}
