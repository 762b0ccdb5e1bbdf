// Stands in for the exception of the native video engine (Qualeno.EngineFacade). Minimal version; the
// strings-and-message-boxes issue holds the full one.
using System;

namespace Qualeno.EngineFacade
{
    /// <summary>An error the engine reports</summary>
    public class FacadeException : Exception
    {
        /// <summary>What went wrong</summary>
        public ErrorId ErrorID { get; set; }
    }
}
