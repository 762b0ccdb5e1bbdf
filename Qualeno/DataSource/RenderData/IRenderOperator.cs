using Qualeno.DataSource.TemplateData;

namespace Qualeno.DataSource.RenderData
{
    /// <summary>A render of the timeline to a file: its settings, its command channel and its events</summary>
    public interface IRenderOperator
    {
        /// <summary>File written</summary>
        string ExportFilename { get; set; }

        /// <summary>Kind of file</summary>
        ExportMediaType ExportType { get; set; }

        /// <summary>Aspect of the movie</summary>
        AspectType AspectType { get; set; }

        /// <summary>Quality of an MPEG-4 AVC file</summary>
        RenderMP4AVCQuality Mp4AvcQuality { get; set; }

        /// <summary>Quality of an AVCHD file</summary>
        RenderAVCHDQuality AvchdQuality { get; set; }

        /// <summary>Bit rate of an MPEG-2 file</summary>
        RenderMPEG2Quality Mpeg2Quality { get; set; }

        /// <summary>Video standard (NTSC or PAL)</summary>
        ExportStandar Standard { get; set; }

        /// <summary>Whether the video is enhanced</summary>
        RenderEnhanceVideo EnhanceVideo { get; set; }

        /// <summary>Last frame written, at 30000/1001 frames a second (-1: to the end of the timeline)</summary>
        int OutPoint { get; set; }

        /// <summary>Priority of the render</summary>
        ExportPriority Priority { get; set; }

        /// <summary>Number of sound channels</summary>
        uint AduioChannel { get; set; }

        /// <summary>Render mode (1: whole timeline)</summary>
        uint Rendermode { get; set; }

        /// <summary>Commands to the render</summary>
        RenderCommand Operate { get; }

        /// <summary>Events of the render</summary>
        RenderHandler EventHandler { get; }
    }
}
