namespace PbCore
{
    /// <summary>
    /// Moves a clip of the storyboard from one place to another; taken back, moves it back
    /// </summary>
    public class SourceSwitchCommand : SourceCommandBase
    {
        #region Fields

        private int m_SrcIndex;
        private int m_DescIndex;

        #endregion

        #region Constructor

        public SourceSwitchCommand(int srcIndex, int descIndex)
            : base(SourceCommandOption.Switch)
        {
            m_SrcIndex = srcIndex;
            m_DescIndex = descIndex;
        }

        #endregion

        #region ManagerCommandBase Members

        public override void ForwardExcute()
        {
            PbSourceMgr.SwitchSource(m_SrcIndex, m_DescIndex);
        }

        public override void RearwardExcute()
        {
            // Undo passes the indexes reversed. It restores the order only when it runs right
            // after ForwardExcute, with no other move in between.
            PbSourceMgr.SwitchSource(m_DescIndex, m_SrcIndex);
        }

        #endregion
    }
}
