// Stands in for the options of the file dialog of the native helper service (Qualeno.HelperFacade).
using System;

namespace Qualeno.HelperFacade
{
    /// <summary>Options of the open-file dialog</summary>
    public class FileDialogOption
    {
        public string Filter { get; set; }

        public string InitDir { get; set; }

        public string Title { get; set; }

        public IntPtr hWnd { get; set; }

        public bool MutiSelect { get; set; }
    }
}
