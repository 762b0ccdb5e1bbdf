/*
 * Observable list of RangeAdvance fragments with a CurrentRange reference, null by default, that
 * PbRangeMgr points at the active range it inserts.
 */
using System.Collections.ObjectModel;

namespace PbCore
{
    public class RangeAdvanceCollection : ObservableCollection<RangeAdvance>
    {
        RangeAdvance m_currentRange = null;
        public RangeAdvance CurrentRange
        {
            get
            {
                return m_currentRange;
            }
            set
            {
                m_currentRange = value;
            }
        }
    }
}
