using Qualeno.DataSource.TemplateData;

namespace Qualeno.DataSource.ProjectData
{
    /// <summary>A movie project: its settings, materials, template, music and timeline</summary>
    public interface IProject
    {
        /// <summary>Identity of the project</summary>
        string Uuid { get; }

        /// <summary>File the project was saved to or loaded from (empty for a new project)</summary>
        string Filename { get; }

        /// <summary>Number of materials</summary>
        int MaterialNum { get; }

        /// <summary>Aspect of the movie</summary>
        AspectType Aspect { get; set; }

        /// <summary>Narration of the movie</summary>
        VoiceType VoiceChoice { get; set; }

        /// <summary>Mix of the background music against the materials' own sound, in percent</summary>
        uint MixRate { get; set; }

        /// <summary>Wanted length of the movie in milliseconds (0: as long as the materials)</summary>
        long MovieLength { get; set; }

        /// <summary>Order of the materials on the timeline</summary>
        TacticOrderOfMaterials TacticOrder { get; set; }

        /// <summary>True when bad shots are left out</summary>
        bool BadShot { get; set; }

        /// <summary>Background music file</summary>
        string AudioFile { get; }

        /// <summary>Template of the movie</summary>
        ITemplate TemplateObject { get; set; }

        /// <summary>The timeline, null until it is made</summary>
        ITimeline TimelineObject { get; }
    }
}
