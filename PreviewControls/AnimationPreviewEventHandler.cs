/*
 * Delegate signature for animation preview events, passing a sender and plain EventArgs.
 */
using System;

namespace PreviewControls
{
    public delegate void AnimationPreviewEventHandler(object sender, EventArgs e);
}
