// Stands in for an analysed file of the Samurai content analysis of the native helper service (Qualeno.HelperFacade).
// No file is analysed, so the helper gives none.
using Qualeno.DataSource.ProjectData;

namespace Qualeno.HelperFacade
{
    /// <summary>The analysis of one file</summary>
    public interface IHelperSamuraiItem
    {
        /// <summary>A picture the analysis kept</summary>
        IThumbnailImage ObtainImage(string path, uint width, uint height);

        /// <summary>The result found at the XPath</summary>
        string ObtainProperty(string xpath, string param, FLAG_PROPERTY_PATH flag);
    }
}
