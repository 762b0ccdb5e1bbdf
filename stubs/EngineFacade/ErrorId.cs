// Stands in for the error numbers of the native video engine (Qualeno.EngineFacade). Minimal version with the
// values the engine stand-in uses; the strings-and-message-boxes issue holds the full list.
namespace Qualeno.EngineFacade
{
    /// <summary>Errors the engine reports</summary>
    public enum ErrorId : int
    {
        Nothing = 0,
        Unknown,
        ProjectFileReadFailed,
        CanNotCreateProjectFile,
        Add_Material_Error,
        ProjectHasMovieMaterialMissing,
        ProjectNotHasMovieMaterialMissing,
        Music_CanNot_Read,
    }
}
