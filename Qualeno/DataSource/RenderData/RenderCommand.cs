namespace Qualeno.DataSource.RenderData
{
    /// <summary>The command channel of a render: set Id, then call raise_OnCommandChange</summary>
    public class RenderCommand
    {
        #region Fields
        /// <summary>
        /// A new command channel holds Start until Id is set.
        /// </summary>
        private RenderCommandID m_Id = RenderCommandID.Start;
        #endregion

        #region Events
        /// <summary>Raised for each command sent</summary>
        public event RenderCommandHandler OnCommandChange;
        #endregion

        #region Properties
        public RenderCommandID Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        #endregion

        #region Methods
        /// <summary>Sends the command set in Id</summary>
        public void raise_OnCommandChange(object param)
        {
            // The event is copied first, so an unsubscribe between the null test and the call
            // cannot leave it null.
            RenderCommandHandler handler = OnCommandChange;
            if (handler != null)
            {
                handler(this, param);
            }
        }
        #endregion
    }
}
