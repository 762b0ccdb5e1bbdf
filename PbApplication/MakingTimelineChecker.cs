/*
 * App checker that passes through PbProjectMgr.IsMakingTimeline, so Check returns true exactly
 * while that flag is set.
 */
using PbCore;

namespace PbApplication
{
    public class MakingTimelineChecker : IAppChecker
    {
        #region IAppChecker Members

        public bool Check()
        {


            return PbCore.PbProjectMgr.IsMakingTimeline;
        }

        public CheckerType CheckerType
        {
            get { return CheckerType.MakingTimelineChecker; }
        }

        #endregion
    }
}
