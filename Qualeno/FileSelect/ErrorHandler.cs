/*
 * Error contract: read-only error arguments, an event source exposing OnErrorHandler, and the
 * handler delegate.
 */
namespace Qualeno.FileSelect
{
    public interface IErrorEventArgs
    {
        uint ErrorId { get; }
        string What { get; }
    }
    public interface IErrorNotifyHandler
    {
        event ErrorHandler OnErrorHandler;
    }

    public delegate void ErrorHandler(object sender, IErrorEventArgs param);
}
