// Stand-in for the native video engine (Qualeno.EngineFacade): the error the engine reports, with its code
// (FacadeException is one).

namespace Qualeno.EngineFacade
{
    /// <summary>
    /// An error of the engine.
    /// </summary>
    public interface IEngineError
    {
        /// <summary>
        /// The error code.
        /// </summary>
        ErrorId ErrorID { get; }
    }
}
