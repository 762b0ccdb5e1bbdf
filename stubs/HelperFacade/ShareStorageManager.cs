// Stands in for the shared memory of the native helper service (Qualeno.HelperFacade).
using System;

namespace Qualeno.HelperFacade
{
    internal class ShareStorageManager : IShareStorageManager
    {
        public IShareStorage CreateShareStorage(string name, uint length, int count)
        {
            return new ShareStorage(name, length, count);
        }

        public void DestoryShareStorage(IShareStorage storage)
        {
            IDisposable disposable = storage as IDisposable;
            if (null != disposable)
            {
                disposable.Dispose();
            }
        }
    }
}
