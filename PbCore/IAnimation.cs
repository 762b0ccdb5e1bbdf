/*
 * Describes an animation item that is at once a material, a presentation-time target list and
 * several analysis items, adding a start point, a start and end frame, extension and priority
 * switches, a style and an expanded count.
 */
using System;
using System.Windows;

using Qualeno.DataSource.ProjectData;
using Qualeno.HelperFacade;

using HELPER = Qualeno.HelperFacade.HelperFacade;


namespace PbCore
{
    /// <summary>
    /// IAnimation
    /// </summary>
    public interface IAnimation : IMaterialAdvanceBase, IMaterial, IPresentationTimeTargetList, ISamuraiPeopleItem, ISamuraiSoundItem, ISamuraiThumbnailItem, ISamuraiSmileItem
    {
        /// <summary>
        /// AnimationExtendType
        /// </summary>
        AnimationExtendType AnimationExtendType
        {
            get;
            set;
        }

        /// <summary>
        /// Header
        /// </summary>
        new IAnimation Header
        {
            // Redeclared with new so that callers through IAnimation get and set an IAnimation; a
            // caller holding a base-interface reference reaches the base member instead.
            get;
            set;
        }

        /// <summary>
        /// StartPoint
        /// </summary>
        UInt64 StartPoint
        {
            get;
            set;
        }

        /// <summary>
        /// StartFrame
        /// </summary>
        UInt64 StartFrame
        {
            get;
            set;
        }

        /// <summary>
        /// EndFrame
        /// </summary>
        UInt64 EndFrame
        {
            // StartPoint, StartFrame and EndFrame are unsigned 64-bit, so EndFrame minus a larger
            // StartFrame wraps to a huge value instead of going negative.
            get;
            set;
        }

        /// <summary>
        /// IsExtend
        /// </summary>
        Boolean IsExtend
        {
            get;
            set;
        }

        /// <summary>
        /// IsUnPriorityBeforeClose
        /// </summary>
        Boolean IsUnPriorityBeforeClose
        {
            get;
            set;
        }

        /// <summary>
        /// StyleEnum
        /// </summary>
        AnimationStyleEnum StyleEnum
        {
            get;
            set;
        }

        /// <summary>
        /// ExpandedCount
        /// </summary>
        Int32 ExpandedCount
        {
            get;
            set;
        }
    }
}
