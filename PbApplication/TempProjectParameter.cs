/*
 * Command-line parameter that wraps a TempProjectParameterArgs and returns that same instance from
 * CommandValue, typed as object for callers to cast back.
 */
namespace PbApplication
{
    public class TempProjectParameter : ICommandLineParameter
    {
        TempProjectParameterArgs m_Patameter;

        public TempProjectParameter(TempProjectParameterArgs tmpProjectParameter)
        {
            this.m_Patameter = tmpProjectParameter;
        }

        #region ICommandLineParameter Members

        public object CommandValue
        {
            get { return this.m_Patameter; }
        }

        #endregion

    }
}
