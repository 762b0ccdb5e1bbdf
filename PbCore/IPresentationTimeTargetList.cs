/*
 * Composite presentation-time target that is itself a target and enumerates child targets, adding
 * a list-changed flag with its property name, the IsGetOriginList and IsPauseListen switches, and
 * Refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using Qualeno.DataSource.ProjectData;


namespace PbCore
{
    /// <summary>
    /// IPresentationTimeTargetList 
    /// </summary>
    public interface IPresentationTimeTargetList : IPresentationTimeTarget, IEnumerable<IPresentationTimeTarget>
    {
        /// <summary>
        /// ListChangedFlagProperty
        /// </summary>
        string ListChangedFlagProperty
        {
            get;
        }

        /// <summary>
        /// ListChangedFlag
        /// </summary>
        Boolean ListChangedFlag
        {
            get;
        }

        Boolean IsGetOriginList
        {
            get;
            set;
        }

        Boolean IsPauseListen
        {
            get;
            set;
        }

        void Refresh();
        /// <summary>
        /// Takes one child's ranges, the combined range list and that child itself.
        /// </summary>
        void CheckInChild(ObservableCollection<IRange> childRanges, ObservableCollection<IRange> allRanges, IPresentationTimeTarget child);
    }
}
