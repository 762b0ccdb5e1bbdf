/*
 * Holds the old and new AppState of a transition; both start as asUnknown, and a handler of
 * StateManager's pre-change event may set Cancel to stop the change.
 */
using System;

namespace Briradex.QualeNo.State
{
    public class StateChangeEventArgs : EventArgs
    {
        public StateChangeEventArgs()
        {
            OldState = AppState.asUnknown;
            NewState = AppState.asUnknown;
            Cancel = false;
        }

        public AppState OldState
        {
            get;
            set;
        }

        public AppState NewState
        {
            get;
            set;
        }

        public bool Cancel
        {
            get;
            set;
        }
    }
}
