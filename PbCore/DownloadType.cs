/*
 * Lists download-related states and contexts as plain sequential integers, NONE being zero, not as
 * bit flags.
 */
namespace PbCore
{
    public enum DownloadType : int
    {
        NONE,
        Downloading,
        DownloadFail,
        DownloadSucceed,
        Start,
        InMainWindow,
        InDownLoadDialog,
        install,
        upgrade,
        exit,
        PbDownLoadProject,
        PbDownLoadMaterialAndEffect,
        PbNoDownload
    }
}
