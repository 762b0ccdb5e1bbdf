// Stands in for the shared memory of the native helper service (Qualeno.HelperFacade), through which a second start
// of the program hands its command line to the first.
namespace Qualeno.HelperFacade
{
    /// <summary>Creates and lets go named shared storages</summary>
    public interface IShareStorageManager
    {
        /// <summary>The storage of the name with count slots of length characters, shared by every process opening it</summary>
        IShareStorage CreateShareStorage(string name, uint length, int count);

        void DestoryShareStorage(IShareStorage storage);
    }
}
