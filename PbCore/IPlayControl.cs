/*
 * Contract for a playback controller: it exposes timeline status, an owner handle and a slow-play
 * rate, raises status and volume change events, and offers save, clear, release and child-window
 * calls.
 */
using System;

namespace PbCore
{
    public interface IPlayControl
    {
        void SaveTimelineStatus();

        void OnShowChildWindow();
        void OnCloseChildWindow();

        void RoutingRelease();

        IntPtr OwnerHwnd
        {
            get;
        }

        event TimelineStatusChangedEventHandler TimelineStatusChanged;
        ITimelineStatus TimelineStatus
        {
            get;
        }

        event TimelineVolumeChangedEventHandler TimelineVolumeChanged;

        /// <summary>
        /// SlowRate
        /// </summary>
        ITimelinePreviewRate SlowRate
        {
            get;
            set;
        }

        void ClearTimelineStatus();
    }
}
