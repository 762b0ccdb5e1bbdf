// Stands in for the chorus ("sabi") found by the Samurai analysis of the native helper service (Qualeno.HelperFacade).
namespace Qualeno.HelperFacade
{
    /// <summary>Fade points around the chorus of a song, in milliseconds</summary>
    public interface ISabiItem
    {
        long BeginFadeInPoint { get; }

        long EndFadeInPoint { get; }

        long BeginFadeOutPoint { get; }

        long EndFadeOutPoint { get; }
    }
}
