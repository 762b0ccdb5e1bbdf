namespace PbCore
{
    public enum DownloadType : int
    {
        NONE,
        Downloading,
        DownloadFail,
        DownloadSucceed
    }
}
