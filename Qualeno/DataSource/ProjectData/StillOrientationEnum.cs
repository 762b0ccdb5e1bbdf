namespace Qualeno.DataSource.ProjectData
{
    /// <summary>
    /// Orientation of a still picture. The tray (PbMaterialMgr) and the storyboard (PbSourceMgr) name the
    /// same four turns differently; turning left goes Normal, RotateLeft, RotateBD, RotateRight in both.
    /// </summary>
    public enum StillOrientationEnum : int
    {
        /// <summary>Not set</summary>
        OrientationUnset = 0,
        /// <summary>As taken</summary>
        OrientationNormal = 1,
        /// <summary>As taken (same as OrientationNormal)</summary>
        Normal = OrientationNormal,
        /// <summary>Turned left once</summary>
        OrientationRotateLeft = 2,
        /// <summary>Turned left once (same as OrientationRotateLeft)</summary>
        FlipVRotateCW270to = OrientationRotateLeft,
        /// <summary>Upside down</summary>
        OrientationRotateBD = 3,
        /// <summary>Upside down (same as OrientationRotateBD)</summary>
        RotateCW90to = OrientationRotateBD,
        /// <summary>Turned right once</summary>
        OrientationRotateRight = 4,
        /// <summary>Turned right once (same as OrientationRotateRight)</summary>
        FlipVRotateCW90to = OrientationRotateRight,
        /// <summary>Taller than wide</summary>
        OrientationRotateHeight = 5,
        /// <summary>Unknown</summary>
        OrientationRotateUnknown = 6,
    }
}
