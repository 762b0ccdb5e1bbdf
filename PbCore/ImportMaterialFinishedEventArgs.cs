/*
 * Carries the ImportFinishedType of a finished material import to its handlers; the value is set
 * by the constructor and only read afterwards.
 */
using System;

namespace PbCore
{
    /// <summary>
    /// インポート結果
    /// </summary>
    public class ImportMaterialFinishedEventArgs
    {
        private ImportFinishedType m_Type;

        public ImportMaterialFinishedEventArgs(ImportFinishedType type)
        {
            m_Type = type;
        }

        public ImportFinishedType Type
        {
            get
            {
                return m_Type;
            }
        }
    }
}
