// Stands in for the shared memory of the native helper service (Qualeno.HelperFacade).
namespace Qualeno.HelperFacade
{
    /// <summary>Reads the slots of a shared storage</summary>
    public interface IShareStorageReader
    {
        string ReadData(int index);
    }
}
