// Stands in for the shared memory of the native helper service (Qualeno.HelperFacade).
namespace Qualeno.HelperFacade
{
    /// <summary>Writes the slots of a shared storage</summary>
    public interface IShareStorageWriter
    {
        void WriteData(int index, string value);
    }
}
