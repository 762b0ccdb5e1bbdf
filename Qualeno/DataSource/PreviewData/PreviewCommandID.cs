namespace Qualeno.DataSource.PreviewData
{
    /// <summary>
    /// Commands sent to a preview through PreviewCommand (frames in wParam). The timeline player and the
    /// music player (OFF_SIGNAL_*) name their commands differently; each name is one command.
    /// </summary>
    public enum PreviewCommandID : int
    {
        /// <summary>Pauses a playing preview, resumes a paused one</summary>
        Play = 0,
        /// <summary>Pauses, keeping the position</summary>
        Stop,
        /// <summary>Stops and goes back to the start</summary>
        End,
        /// <summary>Stops and lets the media go</summary>
        Destroy,
        /// <summary>Goes to frame wParam</summary>
        Seek,
        /// <summary>Plays from frame wParam</summary>
        PlayFromStart,
        /// <summary>Goes to frame wParam and plays</summary>
        PlayAndSeek,
        /// <summary>Goes to frame wParam and plays (lParam, zParam: range)</summary>
        PlayAndSeekR,
        /// <summary>Plays on to the end</summary>
        PlayEnd,
        /// <summary>Plays the changed timeline</summary>
        PlayForExTimeLine,
        /// <summary>The timeline was changed</summary>
        ExTimeLineChange,
        /// <summary>Moves the 3D cross point (wParam, lParam, zParam)</summary>
        ChangeCrossPos,
        /// <summary>Face detection of the 3D panel (wParam)</summary>
        Seefront,
        /// <summary>Switches between 2D and 3D (wParam: display option, lParam: 1 for 3D, zParam: window)</summary>
        SetPreview2D3Dmode,
        /// <summary>Lets the decoder go while the window is hidden</summary>
        RELEASE_MEDIA,
        /// <summary>Takes the decoder back</summary>
        RECOVER_MEDIA,
        /// <summary>Music player: pauses when playing, plays when paused</summary>
        OFF_SIGNAL_PLAY_PAUSE,
        /// <summary>Music player: plays when wParam is not 0, else pauses</summary>
        OFF_SIGNAL_PLAY_STOP,
        /// <summary>Music player: stops playing</summary>
        OFF_SIGNAL_PLAY_EXIT,
        /// <summary>Music player: lets the media go</summary>
        OFF_SIGNAL_CLOSE,
        /// <summary>Music player: goes to frame wParam</summary>
        OFF_SIGNAL_SCRBAR_MOVE,
        /// <summary>Music player: volume wParam (0 to 100)</summary>
        OFF_SIGNAL_SCRBAR_VOLUME,
    }
}
