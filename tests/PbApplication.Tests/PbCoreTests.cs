using System;
using System.Collections;
using System.Threading;
using System.Xml;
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

        [Fact]
        public void PopMutexFindsByGuidAndRemovesOnlyWhenAsked()
        {
            MutexStruct mutex = PbMutexManager.CreateMutex("PbApplication.Tests." + Guid.NewGuid().ToString());

            Assert.Same(mutex, PbMutexManager.PopMutex(mutex.Guid, false));
            Assert.Same(mutex, PbMutexManager.PopMutex(mutex.Guid, true));
            Assert.Null(PbMutexManager.PopMutex(mutex.Guid, true));
            mutex.Release();
        }

        // a PMB contents group playlist: the main file of each entry, and the entries marked 3D
        [Fact]
        public void ContentsGroupListReadsMainFilesAndTheir3DMarks()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(
                "<plist><dict><key>ContentsGroupList</key><array><dict>" +
                "<key>ContentsList</key><array>" +
                "<dict><key>Files</key><array><string>C:\\a.mts</string><string>C:\\a.jpg</string></array>" +
                "<key>IsUserDefined3D</key><true/></dict>" +
                "<dict><key>Files</key><array><string>C:\\b.jpg</string></array>" +
                "<key>IsUserDefined3D</key><false/></dict>" +
                "</array></dict></array></dict></plist>");
            Dict root = new Dict(doc.DocumentElement.ChildNodes[0]);
            root.Analyze();

            ArrayList files = new ContentsGroupList(root).ReadFiles();

            Assert.Equal(new object[] { "C:\\a.mts", "C:\\b.jpg" }, files.ToArray());
            Assert.True(PMBDataManager.Instance().FindItem("c:\\A.MTS").Is3D);
            Assert.Null(PMBDataManager.Instance().FindItem("C:\\b.jpg"));
            PMBDataManager.Instance().ReleaseResource();
        }
    }
}
