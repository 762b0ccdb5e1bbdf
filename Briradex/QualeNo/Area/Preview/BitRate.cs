namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// What the play button of the control bar shows
    /// </summary>
    public enum BitRate
    {
        /// <summary>
        /// Playing: the pause button is shown
        /// </summary>
        ON,

        /// <summary>
        /// Not playing: the play button is shown
        /// </summary>
        OFF
    }
}
