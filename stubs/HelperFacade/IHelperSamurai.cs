// Stands in for the contract of the Samurai content analysis of the native helper service (Qualeno.HelperFacade):
// implemented by the program's materials.
namespace Qualeno.HelperFacade
{
    /// <summary>A file and its analysis</summary>
    public interface IHelperSamurai
    {
        /// <summary>The file</summary>
        string FilePath { get; }

        /// <summary>State of its analysis</summary>
        samurai_state State { get; }

        /// <summary>The analysis, null when the file was not analysed</summary>
        IHelperSamuraiItem Item { get; }
    }
}
