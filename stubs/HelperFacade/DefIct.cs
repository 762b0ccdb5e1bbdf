// Stands in for the usage-log entry ids of the native helper service (Qualeno.HelperFacade), which
// SubmitSettingEntry / SubmitEventEntry take.
namespace Qualeno.HelperFacade
{
    /// <summary>Usage-log entry ids</summary>
    public static class DefIct
    {
        /// <summary>Setting entries</summary>
        public enum ID_SETTING_ENTRY_POINT : uint
        {
            SE_CONVERT,
        }

        /// <summary>Event entries</summary>
        public enum ID_EVENT_ENTRY_POINT : uint
        {
            EE_LAUNCH,
            EE_MAKE_TIMELINE,
        }
    }
}
