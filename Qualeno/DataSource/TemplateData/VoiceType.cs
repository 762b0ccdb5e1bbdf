namespace Qualeno.DataSource.TemplateData
{
    /// <summary>Narration of the movie</summary>
    public enum VoiceType : int
    {
        /// <summary>No narration</summary>
        VoiceNone = 0,
        /// <summary>The sound recorded with the materials</summary>
        Record = 1,
        /// <summary>A male voice</summary>
        Male = 2,
        /// <summary>A female voice</summary>
        Female = 3,
        /// <summary>A neutral voice</summary>
        Neutrality = 4,
    }
}
