// Stand-in for the native video engine (Qualeno.EngineFacade): the engine's named error results, compared
// with FacadeException.ErrorID (ErrorMessager.Notify). Only the one the program names.

namespace Qualeno.EngineFacade
{
    /// <summary>
    /// Named error results of the engine.
    /// </summary>
    public static class FacadeError
    {
        /// <summary>
        /// A file the project refers to (its background music) does not exist.
        /// </summary>
        public const ErrorId E_NOT_EXIST = ErrorId.ProjectBlackMusicMaterialMissing;
    }
}
