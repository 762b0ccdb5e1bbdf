namespace Qualeno.DataSource.RenderData
{
    /// <summary>The events of a render; the renderer raises them through the raise_ methods</summary>
    public class RenderHandler
    {
        #region Events
        /// <summary>Raised when the render writes on</summary>
        public event RenderEventHandler OnRenderProgress;

        /// <summary>Raised when the file is written</summary>
        public event RenderEventHandler OnRenderEnd;

        /// <summary>Raised when the render fails or is cancelled</summary>
        public event RenderEventHandler OnRenderError;
        #endregion

        #region Methods
        /// <summary>Raises OnRenderProgress</summary>
        public void raise_OnRenderProgress(object sender, RenderEventArgs e)
        {
            // Copied into a local, so a handler removed on another thread between the test and the
            // call does not leave it null.
            RenderEventHandler handler = OnRenderProgress;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>Raises OnRenderEnd</summary>
        public void raise_OnRenderEnd(object sender, RenderEventArgs e)
        {
            // Same local copy as for progress.
            RenderEventHandler handler = OnRenderEnd;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>Raises OnRenderError</summary>
        public void raise_OnRenderError(object sender, RenderEventArgs e)
        {
            // With no subscriber the error is dropped silently, and the caller gets no sign that
            // nobody heard it.
            RenderEventHandler handler = OnRenderError;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        #endregion
    }
}
