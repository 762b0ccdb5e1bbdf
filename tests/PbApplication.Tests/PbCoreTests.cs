using System;
using System.Threading;
using PbCore;
using Xunit;

namespace PbApplication.Tests
{
    public class PbCoreTests
    {
        // the first creation of a name owns the mutex; a second one waits in WaitOne until the first releases it
        [Fact]
        public void SecondCreationOfANameWaitsForTheFirst()
        {
            string name = "PbApplication.Tests." + Guid.NewGuid().ToString();
            MutexStruct first = PbMutexManager.CreateMutex(name);
            MutexStruct second = PbMutexManager.CreateMutex(name);
            Assert.True(first.IsNew);
            Assert.False(second.IsNew);

            ManualResetEvent taken = new ManualResetEvent(false);
            Thread waiter = new Thread(() =>
            {
                second.WaitOne();
                taken.Set();
                second.Release();
            });
            waiter.Start();

            Assert.False(taken.WaitOne(300));
            first.Release();
            Assert.True(taken.WaitOne(5000));
            waiter.Join();
            Assert.True(second.HasWaited);
        }
    }
}
