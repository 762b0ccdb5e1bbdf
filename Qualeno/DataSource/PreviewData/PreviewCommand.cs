namespace Qualeno.DataSource.PreviewData
{
    /// <summary>The command channel of a preview: set Id and the parameters, then call raise_OnCommandChange</summary>
    public class PreviewCommand
    {
        #region Fields
        /// <summary>
        /// A new command channel sends Play until Id is set.
        /// </summary>
        private PreviewCommandID m_Id = PreviewCommandID.Play;
        /// <summary>
        /// The parameters keep their values between sends, so set every one the command reads
        /// before raising it.
        /// </summary>
        private double m_wParam;
        private double m_lParam;
        private double m_zParam;
        #endregion

        #region Events
        /// <summary>Raised for each command sent</summary>
        public event PreviewCommandHandler OnCommandChange;
        #endregion

        #region Properties
        public PreviewCommandID Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public double wParam
        {
            get { return m_wParam; }
            set { m_wParam = value; }
        }

        public double lParam
        {
            get { return m_lParam; }
            set { m_lParam = value; }
        }

        public double zParam
        {
            get { return m_zParam; }
            set { m_zParam = value; }
        }
        #endregion

        #region Methods
        /// <summary>Sends the command set in Id and the parameters</summary>
        public void raise_OnCommandChange(object param)
        {
            // Copied to a local so a handler removed on another thread between the check and the
            // call cannot leave a null to invoke.
            PreviewCommandHandler handler = OnCommandChange;
            if (handler != null)
            {
                handler(this, param);
            }
        }
        #endregion
    }
}
