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
