namespace PbCore
{
    /// <summary>
    /// State of a player. The preview dialogs, the preview area and the music player name the states
    /// differently; equal values are one state.
    /// </summary>
    public enum PlayStatus
    {
        /// <summary>No state yet</summary>
        None = 0,
        /// <summary>Being set up</summary>
        Init,
        /// <summary>Ready to play</summary>
        Ready,
        /// <summary>Playing</summary>
        Play,
        /// <summary>Playing (music player)</summary>
        ePlaying = Play,
        /// <summary>Paused</summary>
        Pause,
        /// <summary>Paused (music player)</summary>
        ePlayPaused = Pause,
        /// <summary>Paused (preview area)</summary>
        paused = Pause,
        /// <summary>Stopped</summary>
        Stop,
        /// <summary>Stopped (music player)</summary>
        ePlaystopped = Stop,
        /// <summary>Played to the end</summary>
        PlayOut,
        /// <summary>Played to the end (preview area)</summary>
        finished = PlayOut,
        /// <summary>Playing fast forward</summary>
        Forward,
        /// <summary>Playing fast backward</summary>
        Backward,
        /// <summary>Playing slowly forward</summary>
        FarwardSlow,
        /// <summary>Playing slowly backward</summary>
        BackwardSlow,
    }
}
