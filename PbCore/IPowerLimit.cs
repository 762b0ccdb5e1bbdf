namespace PbCore
{

    /// <summary>
    /// IPowerLimit
    /// </summary>
    public interface IPowerLimit
    {
        /// <summary>
        /// IsNeedResume
        /// </summary>
        bool IsNeedResume
        {
            // Both flags are read-only. Play and Stop are the only members that act.
            get;
        }

        /// <summary>
        /// HasPlayWindow
        /// </summary>
        bool HasPlayWindow
        {
            get;
        }

        /// <summary>
        /// Play
        /// </summary>
        void Play();

        /// <summary>
        /// Stop
        /// </summary>
        void Stop();
    }
}
