using System;

namespace Briradex.QualeNo.Dialog.Preview
{
    /// <summary>
    /// Handles the end of the easy export by an error (MP4ExportProgress.ErrorExisted).
    /// </summary>
    public delegate void OnErrorExit(object sender, EventArgs e);
}
