namespace Briradex.QualeNo.Area.TemplateView
{
    /// <summary>
    /// The movie settings that MovieSetter2 shows (MovieConfigureBasePage.SetValue)
    /// </summary>
    public enum MovieConfigureValueOption : int
    {
        /// <summary>
        /// Aspect (string of MovieAspectConverter)
        /// </summary>
        AspectValue,

        /// <summary>
        /// Movie length in milliseconds (long; 0: as long as the materials)
        /// </summary>
        TimeValue,

        /// <summary>
        /// Narration (VoiceType)
        /// </summary>
        VoicechoiceValue,

        /// <summary>
        /// Order of the materials (TacticOrderOfMaterials)
        /// </summary>
        TacticsOrder,

        /// <summary>
        /// Level of the music against the sound of the materials, 0 to 100 (uint)
        /// </summary>
        MixRateValue
    }
}
