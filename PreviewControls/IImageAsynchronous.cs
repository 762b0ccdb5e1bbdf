namespace PreviewControls
{
    /// <summary>
    /// 图片异步对象
    /// </summary>
    public interface IImageAsynchronous
    {
        /// <summary>
        /// Starts this instance.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops this instance.
        /// </summary>
        void Stop();

        /// <summary>
        /// Starts the by index.
        /// </summary>
        void StartByIndex();

        /// <summary>
        /// Gets a value indicating whether this instance is finished.
        /// </summary>
        /// <value><c>true</c> if this instance is finished; otherwise, <c>false</c>.</value>
        bool IsFinished { get;}
    }
}
