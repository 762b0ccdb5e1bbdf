namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Handles the preview event raised when the 3D panel detects a face</summary>
    public delegate void PreviewSeefrontFaceDetectHandler(object Sender, IPreviewEventArgs Param);
}
