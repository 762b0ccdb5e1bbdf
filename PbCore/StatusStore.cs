/*
 * Keeps one process-wide table of arbitrary values keyed by each IStatusKey's Guid, so keys
 * sharing a Guid share a value; a null key is ignored on writes and reads as null.
 */
namespace PbCore
{
    using System;
    using System.Collections;

    public static class StatusStore
    {
        private static Hashtable m_valueStore = new Hashtable();

        public static void ClearValue(IStatusKey key)
        {
            if (key == null)
            {
                return;
            }
            // Clearing stores null rather than removing the entry, which GetValue reports the same
            // as a missing key.
            m_valueStore[key.Guid] = null;
        }

        public static object GetValue(IStatusKey key)
        {
            if (key == null)
            {
                return null;
            }
            return m_valueStore[key.Guid];
        }

        public static void SetValue(IStatusKey key, object value)
        {
            if (key == null)
            {
                return;
            }
            m_valueStore[key.Guid] = value;
        }
    }
}
