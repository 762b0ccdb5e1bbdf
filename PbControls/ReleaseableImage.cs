using System.Windows.Controls;

namespace PbControls
{
    /// <summary>
    /// The image control of the picture preview (PreviewControls.IUIElementStore.ImagePreview).
    /// </summary>
    public class ReleaseableImage : Image
    {
    }
}
