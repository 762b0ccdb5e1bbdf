using System;
using System.Runtime.InteropServices;

namespace PbCore
{
    /// <summary>
    /// DwmTimingInfo
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DwmTimingInfo
    {
        /// <summary>
        /// cbSize
        /// </summary>
        public Int32 cbSize;
        /// <summary>
        /// rateRefresh
        /// </summary>
        public UNSIGNED_RATIO rateRefresh;
        /// <summary>
        /// qpcRefreshPeriod
        /// </summary>
        public UInt64 qpcRefreshPeriod;
        /// <summary>
        /// rateCompose
        /// </summary>
        public UNSIGNED_RATIO rateCompose;
        /// <summary>
        /// qpcVBlank
        /// </summary>
        public UInt64 qpcVBlank;

        /// <summary>
        /// cRefresh
        /// </summary>
        public UInt64 cRefresh;

        /// <summary>
        /// cDXRefresh
        /// </summary>
        public UInt32 cDXRefresh;
        /// <summary>
        /// qpcCompose
        /// </summary>
        public UInt64 qpcCompose;
        /// <summary>
        /// cFrame
        /// </summary>
        public UInt64 cFrame;
        /// <summary>
        /// cDXPresent
        /// </summary>
        public UInt32 cDXPresent;

        /// <summary>
        /// cRefreshFrame
        /// </summary>
        public UInt64 cRefreshFrame;
        /// <summary>
        /// cFrameSubmitted
        /// </summary>
        public UInt64 cFrameSubmitted;
        /// <summary>
        /// cDXPresentSubmitted
        /// </summary>
        public UInt32 cDXPresentSubmitted;
        /// <summary>
        /// cFrameConfirmed
        /// </summary>
        public UInt64 cFrameConfirmed;
        /// <summary>
        /// cDXPresentConfirmed
        /// </summary>
        public UInt32 cDXPresentConfirmed;
        /// <summary>
        /// cRefreshConfirmed
        /// </summary>
        public UInt64 cRefreshConfirmed;
        /// <summary>
        /// cDXRefreshConfirmed
        /// </summary>
        public UInt32 cDXRefreshConfirmed;
        /// <summary>
        /// cFramesLate
        /// </summary>
        public UInt64 cFramesLate;
        /// <summary>
        /// cFramesOutstanding
        /// </summary>
        public UInt32 cFramesOutstanding;
        /// <summary>
        /// cFrameDisplayed
        /// </summary>
        public UInt64 cFrameDisplayed;

        /// <summary>
        /// qpcFrameDisplayed
        /// </summary>
        public UInt64 qpcFrameDisplayed;

        /// <summary>
        /// cRefreshFrameDisplayed
        /// </summary>
        public UInt64 cRefreshFrameDisplayed;
        /// <summary>
        /// cFrameComplete
        /// </summary>
        public UInt64 cFrameComplete;
        /// <summary>
        /// qpcFrameComplete
        /// </summary>
        public UInt64 qpcFrameComplete;
        /// <summary>
        /// cFramePending
        /// </summary>
        public UInt64 cFramePending;
        /// <summary>
        /// qpcFramePending
        /// </summary>
        public UInt64 qpcFramePending;
        /// <summary>
        /// cFramesDisplayed
        /// </summary>
        public UInt64 cFramesDisplayed;
        /// <summary>
        /// cFramesComplete
        /// </summary>
        public UInt64 cFramesComplete;
        /// <summary>
        /// cFramesPending
        /// </summary>
        public UInt64 cFramesPending;
        /// <summary>
        /// cFramesAvailable
        /// </summary>
        public UInt64 cFramesAvailable;
        /// <summary>
        /// cFramesDropped
        /// </summary>
        public UInt64 cFramesDropped;
        /// <summary>
        /// cFramesMissed
        /// </summary>
        public UInt64 cFramesMissed;
        /// <summary>
        /// cRefreshNextDisplayed
        /// </summary>
        public UInt64 cRefreshNextDisplayed;
        /// <summary>
        /// cRefreshNextPresented
        /// </summary>
        public UInt64 cRefreshNextPresented;
        /// <summary>
        /// cRefreshesDisplayed
        /// </summary>
        public UInt64 cRefreshesDisplayed;
        /// <summary>
        /// cRefreshesPresented
        /// </summary>
        public UInt64 cRefreshesPresented;
        /// <summary>
        /// cRefreshStarted
        /// </summary>
        public UInt64 cRefreshStarted;
        /// <summary>
        /// cPixelsReceived
        /// </summary>
        public UInt64 cPixelsReceived;
        /// <summary>
        /// cPixelsDrawn
        /// </summary>
        public UInt64 cPixelsDrawn;
        /// <summary>
        /// cBuffersEmpty
        /// </summary>
        public UInt64 cBuffersEmpty;
    }
}
