// Stands in for the material kinds of the Samurai content analysis of the native helper service (Qualeno.HelperFacade).
namespace Qualeno.HelperFacade
{
    /// <summary>Kind of file a Samurai query is about</summary>
    public enum Material_type : int
    {
        NULL = 0,
        MOVIE,
        ANIMATION,
    }
}
