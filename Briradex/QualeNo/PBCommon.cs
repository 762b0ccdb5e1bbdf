namespace Briradex.QualeNo
{
    /// <summary>
    /// Error codes the engine gives when a file cannot be added as a material (AddMaterailTaskWorkingEventArgs.Error),
    /// read as Qualeno.EngineFacade.ErrorId; the engine's stand-in gives none of them.
    /// </summary>
    public static class PBCommon
    {
        /// <summary>
        /// The file is passed over: it cannot be a material
        /// </summary>
        public const int MATERIAL_IMPOSSIBLE_PASS = 0x1001;

        /// <summary>
        /// The file is passed over: it cannot be a material of the project
        /// </summary>
        public const int PROJECT_MATERIAL_IMPOSSIBLE_PASS = 0x1002;

        /// <summary>
        /// The project holds as many materials as it can
        /// </summary>
        public const int PROJECT_MATERAIL_TOMUCH_ERROR = 0x1003;

        /// <summary>
        /// The picture is too wide
        /// </summary>
        public const int PROJECT_PIC_TOBIG_WIDTH_ERROR = 0x1004;

        /// <summary>
        /// The picture is too high
        /// </summary>
        public const int PROJECT_PIC_TOBIG_HEIGHT_ERROR = 0x1005;
    }
}
