namespace Qualeno.DataSource.PreviewData
{
    /// <summary>The events of a preview; the player raises them through the raise_ methods</summary>
    public class PreviewHandler
    {
        #region Events
        /// <summary>Raised when playing starts</summary>
        public event PreviewStartHandler OnPreviewStart;

        /// <summary>Raised when the position changes while playing</summary>
        public event PreviewPlayHandler OnPreviewPlay;

        /// <summary>Raised when playing pauses</summary>
        public event PreviewStopHandler OnPreviewStop;

        /// <summary>Raised when playing reaches the end</summary>
        public event PreviewEndHandler OnPreviewEnd;

        /// <summary>Raised when the preview fails</summary>
        public event PreviewErrorHandler OnPreviewError;

        /// <summary>Raised when the preview goes to another frame</summary>
        public event PreviewSeekHandler OnPreviewSeek;

        /// <summary>Raised when the 3D panel detects a face</summary>
        public event PreviewSeefrontFaceDetectHandler OnPreviewSeefrontFaceDetect;
        #endregion

        #region Methods
        /// <summary>Raises OnPreviewStart</summary>
        public void raise_OnPreviewStart(object sender, IPreviewEventArgs param)
        {
            // Copying the event to a local before the null test keeps a handler that unsubscribes
            // on another thread from turning the call into a null call.
            PreviewStartHandler handler = OnPreviewStart;
            if (handler != null)
            {
                // Handlers run on the caller's thread, one after another in subscription order. An
                // exception from one skips the rest and reaches the player that raised the event.
                handler(sender, param);
            }
        }

        /// <summary>Raises OnPreviewPlay</summary>
        public void raise_OnPreviewPlay(object sender, IPreviewEventArgs param)
        {
            PreviewPlayHandler handler = OnPreviewPlay;
            if (handler != null)
            {
                // With no subscriber the call does nothing, so the player may raise every event
                // without checking first.
                handler(sender, param);
            }
        }

        /// <summary>Raises OnPreviewStop</summary>
        public void raise_OnPreviewStop(object sender, IPreviewEventArgs param)
        {
            PreviewStopHandler handler = OnPreviewStop;
            if (handler != null)
            {
                handler(sender, param);
            }
        }

        /// <summary>Raises OnPreviewEnd</summary>
        public void raise_OnPreviewEnd(object sender, IPreviewEventArgs param)
        {
            PreviewEndHandler handler = OnPreviewEnd;
            if (handler != null)
            {
                handler(sender, param);
            }
        }

        /// <summary>Raises OnPreviewError</summary>
        public void raise_OnPreviewError(object sender, IPreviewEventArgs param)
        {
            PreviewErrorHandler handler = OnPreviewError;
            if (handler != null)
            {
                handler(sender, param);
            }
        }

        /// <summary>Raises OnPreviewSeek</summary>
        public void raise_OnPreviewSeek(object sender, IPreviewEventArgs param)
        {
            PreviewSeekHandler handler = OnPreviewSeek;
            if (handler != null)
            {
                handler(sender, param);
            }
        }

        /// <summary>Raises OnPreviewSeefrontFaceDetect</summary>
        public void raise_OnPreviewSeefrontFaceDetect(object sender, IPreviewEventArgs param)
        {
            // Same copy-then-test pattern as the other raise_ methods; the sender passed in is
            // handed on unchanged, not replaced by this object.
            PreviewSeefrontFaceDetectHandler handler = OnPreviewSeefrontFaceDetect;
            if (handler != null)
            {
                handler(sender, param);
            }
        }
        #endregion
    }
}
