using System;

namespace PbCore
{
    /// <summary>
    /// IMusicRecentFileReader
    /// </summary>
    public interface IMusicRecentFileReader
    {
        /// <summary>
        /// Direction
        /// </summary>
        ReadDirection Direction
        {
            // Direction has a setter, so one reader can switch between ReadDirection values
            // between Read calls.
            get;
            set;
        }

        /// <summary>
        /// Read
        /// </summary>
        Boolean Read();

        /// <summary>
        /// CanReadCount 読めるの最大件数
        /// </summary>
        int CanReadCount
        {
            get;
        }

        /// <summary>
        /// ファイル名
        /// </summary>
        String MusicRecentFile
        {
            get;
        }
    }
}
