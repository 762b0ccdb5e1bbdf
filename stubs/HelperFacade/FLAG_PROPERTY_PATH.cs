// Stands in for the query flags of the Samurai content analysis of the native helper service (Qualeno.HelperFacade).
namespace Qualeno.HelperFacade
{
    /// <summary>What a Samurai property query asks</summary>
    public enum FLAG_PROPERTY_PATH : int
    {
        /// <summary>Whether the property exists</summary>
        FLAG_PROPERTY_PATH_IS_EXIST = 1,
    }
}
