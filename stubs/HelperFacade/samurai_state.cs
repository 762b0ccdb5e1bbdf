// Stands in for the states of the Samurai content analysis of the native helper service (Qualeno.HelperFacade).
namespace Qualeno.HelperFacade
{
    /// <summary>State of the content analysis of a file</summary>
    public enum samurai_state : int
    {
        SAMURAI_STATE_NOT_ANALYZED = 0,
        SAMURAI_STATE_ANALYZEDOK,
        SAMURAI_STATE_INVALID,
        SAMURAI_SUCCESS,
        ONLINE,
        NOT_LOGIN,
        UPDATED,
        SABI,
    }
}
