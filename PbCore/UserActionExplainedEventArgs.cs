/*
 * Event arguments that carry the UserAction given to the constructor, which cannot be changed
 * afterwards.
 */
using System;

namespace PbCore
{
    class UserActionExplainedEventArgs : EventArgs
    {
        private UserAction m_Action = UserAction.None;
        public UserActionExplainedEventArgs(UserAction action)
        {
            m_Action = action;
        }
        public UserAction Action
        {
            get
            {
                return m_Action;
            }
        }
    }
}
