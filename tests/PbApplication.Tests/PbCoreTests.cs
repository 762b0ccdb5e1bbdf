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

        // the drop's kind comes from the extension: music is neither material nor project
        [Fact]
        public void MusicFilesAreToldByTheirExtension()
        {
            Assert.True(FileChecker.CheckFile("Rain.MP3", FileType.Music));
            Assert.False(FileChecker.CheckFile("Rain.MP3", FileType.Material));
            Assert.False(FileChecker.CheckFile("beach.jpg", FileType.Music));
        }

        // a task handed to a work thread as it finishes its list (empty, its last run not yet ended) runs on a new thread
        [Fact]
        public void ATaskAddedAsTheWorkThreadEndsIsRun()
        {
            EndingWorker worker = new EndingWorker();
            EmptyCommand first = new EmptyCommand();
            worker.Late = new EmptyCommand();
            ManualResetEvent lateRun = new ManualResetEvent(false);
            worker.Late.TaskWorkEnded += delegate { lateRun.Set(); };

            worker.AddTask(first);
            worker.Execute();

            Assert.True(lateRun.WaitOne(5000));
        }

        // the first stop waits for the run; the second, as the task ends, finds it no longer running and returns
        [Fact]
        public void AStopAsTheTaskEndsReturns()
        {
            for (int i = 0; i < 100; i++)
            {
                BusyCommand task = new BusyCommand();
                Thread worker = new Thread(task.Execute);
                worker.Start();
                task.Started.WaitOne();
                Thread stopper = new Thread(() => { task.Stop(); task.Stop(); });
                stopper.Start();

                bool stopped = stopper.Join(1000);
                task.SelfWaitHanlde.Set();
                worker.Join();
                Assert.True(stopped);
            }
        }

        private class EndingWorker : WorkThreadBase
        {
            public ITaskCommand Late;

            public EndingWorker() : base(new ManualResetEvent(false), new ManualResetEvent(true)) { }

            protected override void Run(ITaskCommand CurrentCommand)
            {
                CurrentCommand.Execute();
            }

            protected override void Runed()
            {
                ITaskCommand late = Interlocked.Exchange(ref Late, null);
                if (null != late)
                {
                    AddTask(late);
                    Execute();
                }
                base.Runed();
            }
        }

        private class EmptyCommand : TaskCommandBase
        {
            public override event TaskWorkingEventHandler TaskWorking { add { } remove { } }

            protected override void Run() { }
        }

        private class BusyCommand : TaskCommandBase
        {
            public readonly ManualResetEvent Started = new ManualResetEvent(false);

            public override event TaskWorkingEventHandler TaskWorking { add { } remove { } }

            protected override void Run()
            {
                Started.Set();
                Thread.SpinWait(100000);
            }
        }
    }
}
