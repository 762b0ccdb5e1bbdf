/*
 * Defines help command codes and topic context ids, and ICHMHelp, which exposes a read-only
 * FileName, a settable caller window handle and context id, and a Show call.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using PbResource;



namespace PbCore
{ 
    /// <summary>
    /// HTMLHelpCommand
    /// </summary>
    [Flags]
    public enum HTMLHelpCommand : int
    {
        /// <summary>
        /// Though the enum carries [Flags], these are sequential codes: HH_DISPLAY_SEARCH, 3,
        /// equals HH_DISPLAY_TOC | HH_DISPLAY_INDEX, so match them with == rather than HasFlag.
        /// </summary>
        HH_DISPLAY_TOPIC = 0x0000,
        HH_DISPLAY_TOC = 0x0001,
        HH_DISPLAY_INDEX = 0x0002,
        HH_DISPLAY_SEARCH = 0x0003,
        HH_HELP_CONTEXT = 0x000F,
        HH_CLOSE_ALL = 0x0012,
    }

    /// <summary>
    /// HTMLHelpContextID
    /// </summary>
    [Flags]
    public enum HTMLHelpContextID : int
    {
        /// <summary>
        /// These ids are codes, not bits: IDH_UNSET is 0, so HasFlag(IDH_UNSET) is true for any
        /// value, and IDH_WHAT, 1, is a set bit of IDH_ADD_SCENE, 11.
        /// </summary>
        IDH_PREVIEW_WINDOW = 12,
        IDH_STORY_WINDOW = 13,
        IDH_MATERIAL_WINDOW = 14,
        IDH_MUSIC_RECOMMEND = 35,
        IDH_UNSET = 0,
        IDH_WHAT = 1,
        IDH_FLOW = 2,
        IDH_START = 10,
        IDH_ADD_SCENE = 11,
        IDH_SELECT_THEME = 20,
        IDH_SELECT_BGM = 30,
        IDH_SEARCH_BGM = 31,
        IDH_PREVIEW = 40,
        IDH_CHANGE_SCENE = 41,
        IDH_MOVIE_SETTING = 42,
        IDH_INPUT_TEXT = 43,
        IDH_ADJUST_SCENE = 44,
        IDH_SETTING_GENERAL = 45,
        IDH_SETTING_VOLUME = 46,
        IDH_ABOUT_PREVIEW = 47,
        IDH_EXPORT_SETTING = 50,
        IDH_APLSET_GENERAL = 56,
        IDH_APLSET_PREVIEW = 57,
        IDH_APLSET_CONTENTS = 58,
        IDH_APLSET_HEIGHT = 59,
        IDH_LIMITATION = 60,
        IDH_TRADEMARK = 61,
        IDH_FORMAT = 62,
        IDH_TROUBLE = 63,
        /// <summary>
        /// Aliases reuse earlier values, e.g. Template is 20 like IDH_SELECT_THEME, so ToString on
        /// such a value may return either name.
        /// </summary>
        Template = IDH_SELECT_THEME,
        HID_VMS_05_020_000 = IDH_MATERIAL_WINDOW,
        M_General_Preview = IDH_PREVIEW_WINDOW,
        M_General_PreviewQualitySetting = IDH_APLSET_PREVIEW,
    }

    /// <summary>
    /// ICHMHelp
    /// </summary>
    public interface ICHMHelp
    {
        /// <summary>
        /// FileName
        /// </summary>
        String FileName
        {
            get;
        }
        /// <summary>
        /// CallerHwnd
        /// </summary>
        IntPtr CallerHwnd
        {
            get;
            set;
        }
        /// <summary>
        /// ContextID
        /// </summary>
        HTMLHelpContextID ContextID
        {
            get;
            set;
        }
        /// <summary>
        /// Show
        /// </summary>
        void Show();
    }
}
