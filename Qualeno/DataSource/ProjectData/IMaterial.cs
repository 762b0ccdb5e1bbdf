namespace Qualeno.DataSource.ProjectData
{
    /// <summary>A picture or movie file of the project</summary>
    public interface IMaterial
    {
        /// <summary>Full path of the file</summary>
        string Filename { get; }

        /// <summary>Kind of the file</summary>
        MaterialType Type { get; }

        /// <summary>Width in pixels</summary>
        double Width { get; }

        /// <summary>Height in pixels</summary>
        double Height { get; }

        /// <summary>Length in milliseconds (0 for a still picture)</summary>
        ulong Timelength { get; }

        /// <summary>Number of frames</summary>
        ulong FrameNum { get; }

        /// <summary>Frame rate numerator</summary>
        ulong Framerate { get; }

        /// <summary>Frame rate denominator</summary>
        ulong FramerateBase { get; }

        /// <summary>Date the material was recorded</summary>
        string DateTime { get; set; }

        /// <summary>How the decoder is used</summary>
        MaterialState DecoderState { get; set; }

        /// <summary>Orientation of a still picture</summary>
        StillOrientationEnum Orientation { get; set; }

        /// <summary>3D frame structure</summary>
        TreeDStructureInfoEnum TreeDFrameStructure { get; set; }

        /// <summary>True for a stereo JPEG (.jps)</summary>
        bool IsNvJPS { get; }

        /// <summary>True when the file itself holds 3D pictures</summary>
        bool IsOriginal3D { get; }
    }
}
