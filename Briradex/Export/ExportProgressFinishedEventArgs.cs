/*
 * Carries the ExportResult of a finished export to event handlers.
 */
namespace Briradex.Export
{
    using System;

    public class ExportProgressFinishedEventArgs : EventArgs
    {
        public ExportResult ExportFinishedResult
        { get; set; }
    }
}
