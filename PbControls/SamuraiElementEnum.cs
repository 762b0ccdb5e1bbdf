namespace PbControls
{
    /// <summary>
    /// The elements of the Samurai content analysis whose skill SamuraiSkillChecker checks.
    /// </summary>
    public enum SamuraiElementEnum
    {
        /// <summary>
        /// Rendering with the analysis results (leaving out failed shots).
        /// </summary>
        HYOU_KEKKA_RENDER,
    }
}
