using System;

using Qualeno.DataSource.ProjectData;


namespace PbCore
{
    /// <summary>
    /// IMelodyAdvance
    /// </summary>
    public interface IMelodyAdvance : IMelody
    {
        /// <summary>
        /// EndPoint
        /// </summary>
        UInt64 EndPoint
        {
            // EndPoint is a read-only unsigned 64-bit position added on top of IMelody.
            get;
        }
    }
}
