// Stands in for the shared memory of the native helper service (Qualeno.HelperFacade).
namespace Qualeno.HelperFacade
{
    /// <summary>A named storage shared between processes</summary>
    public interface IShareStorage
    {
        IShareStorageReader Reader { get; }

        IShareStorageWriter Writer { get; }
    }
}
