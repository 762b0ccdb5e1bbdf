namespace Qualeno.DataSource.ProjectData
{
    /// <summary>3D frame structure of a material; equal values are one structure under two names.</summary>
    public enum TreeDStructureInfoEnum : uint
    {
        /// <summary>No 3D information</summary>
        NoTreeD = 0,
        /// <summary>Shown as a plain 2D frame</summary>
        Plain2DFrame = 1,
        /// <summary>Left and right pictures side by side</summary>
        SbsFrame = 2,
        /// <summary>Left and right side by side (same as SbsFrame)</summary>
        LEFT_RIGHT = SbsFrame,
        /// <summary>Left and right side by side (same as SbsFrame)</summary>
        WIDTH_INFO = SbsFrame,
        /// <summary>Left eye frames followed by right eye frames</summary>
        LeftEyeFrame = 3,
        /// <summary>Frame sequential (same as LeftEyeFrame)</summary>
        SEQUENCE_INFO = LeftEyeFrame,
    }
}
