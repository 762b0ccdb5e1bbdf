// Stand-in for the native video engine (Qualeno.EngineFacade): the engine's error codes, as carried by
// FacadeException.ErrorID and passed to PbCore.ErrorCase.ShowErrorMessage. Only the codes the program names.

namespace Qualeno.EngineFacade
{
    /// <summary>
    /// Error codes of the engine.
    /// </summary>
    public enum ErrorId
    {
        Nothing = 0,
        Unknown,
        UncatchedException,
        RegionConf_Not_Found,
        CanNotSetRegionConf,
        MaterialSizeOverError,
        NoEffectInTemplate,
        TrayIsNoMaterial,
        Add_Material_Error,
        PreviewClipFile_Error,
        Material_Preview_Error,
        Music_CanNot_Read,
        CanNotCreateMovie,
        Timeline_Preview_Error,
        Timeline_Export_Error,
        Material_Replace_Error,
        Material_Replace_Material_CanNot_Read,
        MP4CannotCreateErrorInfo,
        MP4ExportSpaceNotEnoughInfo,
        ProjectFileLangError,
        ProjectFileReadFailed,
        ProjectNotHasMovieMaterialMissing,
        ProjectBlackMusicMaterialMissing,
        ProjectHasMovieMaterialMissing,
        CanNotCreateProjectFile,
        CanNot3DPlayerWhenOPMMode,
        ERR_GETIMAGE_FAILED,
        ENGINE_INPUT__TEMPLATE_FILE_ERROR,
        orientation_is_empty,
        temp_black_material_can_not_be_supported,
    }
}
