/*
 * Bit flags recording whether a property has changed, with zero meaning unchanged.
 */
using System;

namespace PbCore
{
    [Flags]
    public enum PropertyChangeStatus
    {
        Default  = 0,
        Changed = 1 << 0
    }
}
