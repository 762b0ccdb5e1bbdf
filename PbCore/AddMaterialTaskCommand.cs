/*
 * Adds material files one at a time on a task thread and reports each result through TaskWorking.
 * Run calls AddMaterialByFiles, which walks m_fileNames by index. Other threads may call
 * AddFileNames at any time: it stages names in a locked buffer that the loop merges at the top of
 * each pass, and it pauses the loop through a ManualResetEvent while doing so. For each file the
 * loop checks a material count limit, adds the file through PbMaterialMgr and estimates the time
 * left. It then asks PbMutexManager for a mutex under a fixed key and releases it, raising
 * MutexBlocked around any wait. The loop stops after a final event whose values are all -1, when a
 * handler cancels, when the limit is hit, or when CheckContinue returns false.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Qualeno.EngineFacade;

namespace PbCore
{
    public class AddMaterialTaskCommand : TaskCommandBase
    {
        /// <summary>
        /// Key handed to PbMutexManager.CreateMutex once per file; the loop waits whenever that
        /// call reports the mutex is not new.
        /// </summary>
        private const string VMSTORY_LAUNCH_MUTEX_KEY = "Sony_PELVOVANMovieStory_Launch_Mutex";
        /// <summary>
        /// Gate that the loop waits on before each file; it starts signaled, so the loop runs
        /// freely until Suspend resets it.
        /// </summary>
        private ManualResetEvent m_SelfWaitHandle;

        /// <summary>
        /// Start time in milliseconds, taken at index 0; the remaining-time estimate averages over
        /// it.
        /// </summary>
        private long m_nBegin;
        /// <summary>
        /// Always i + 1 for the file being handled, reported as PassedCount.
        /// </summary>
        private int m_passedCount;
        /// <summary>
        /// Set to the list size at index 0 and raised by each later merge from the buffer, so
        /// progress totals grow as names arrive.
        /// </summary>
        private int m_totalCount;

        /// <summary>
        /// Names being processed; the loop reads Count afresh on every pass, so merged names extend
        /// it. Set to null when the loop ends.
        /// </summary>
        private MaterialArrayList m_fileNames;
        /// <summary>
        /// Staging list for AddFileNames; always touched under its own lock and emptied after each
        /// merge.
        /// </summary>
        private MaterialArrayList m_FileNamesBuffer = new MaterialArrayList();

        /// <summary>
        /// True selects AddMaterial with the PBEnvironment.MaterialMax limit; false selects
        /// AddIexploreMaterial with the 10000 limit on GetLExplorerMaterialNum.
        /// </summary>
        private bool m_IsAddedMaterial = false;

        /// <summary>
        /// Guid of the mutex last returned by CreateMutex, which ReleaseMutex uses to pop it;
        /// CheckMutexSignal also locks on this field.
        /// </summary>
        private string m_MutexGuid = string.Empty;

        public AddMaterialTaskCommand(MaterialArrayList fileNames)
        {
            m_fileNames = fileNames;
            m_SelfWaitHandle = new ManualResetEvent(true);
        }

        /// <summary>
        /// Resets the gate so the loop blocks at its next WaitOne, appends under the buffer lock,
        /// then sets the gate again; the loop picks the names up in its next merge.
        /// </summary>
        public void AddFileNames(MaterialArrayList fileNames)
        {
            Suspend();
            lock (m_FileNamesBuffer)
            {
                m_FileNamesBuffer.AddRange(fileNames);
            }
            Resume();
        }


        public void Suspend()
        {
            m_SelfWaitHandle.Reset();
        }

        public void Resume()
        {
            m_SelfWaitHandle.Set();
        }

        public bool IsAddedMaterial
        {
            get
            {
                return this.m_IsAddedMaterial;
            }
            set
            {
                this.m_IsAddedMaterial = value;
            }
        }

        public override event TaskWorkingEventHandler TaskWorking;
        protected override void Run()
        {
            AddMaterialByFiles();
        }

        private bool m_HasMVC = false;
        private void AddMaterialByFiles()
        {
            // The bound is <= on purpose: one extra pass at i == Count sleeps 500 ms so late
            // AddFileNames calls can land. With 3 files, indices 0-2 are added; at i = 3, if 2
            // names arrived, Count becomes 5 and index 3 is processed; if none arrived, the end
            // event is raised.
            for (int i = 0; i <= m_fileNames.Count; ++i)
            {
                if (i == m_fileNames.Count)
                {
                    System.Threading.Thread.Sleep(500);
                }

                lock (m_FileNamesBuffer)
                {
                    if (0 < m_FileNamesBuffer.Count)
                    {
                        m_fileNames.AddRange(m_FileNamesBuffer);
                        m_totalCount += m_FileNamesBuffer.Count;
                        m_FileNamesBuffer.Clear();
                    }
                }
                // Blocks indefinitely while Suspend has the gate reset.
                m_SelfWaitHandle.WaitOne(Timeout.Infinite, false);

                if (i == m_fileNames.Count)
                {
                    // End marker: all -1 values, no material, IsNumBeyond false and no error.
                    AddMaterailTaskWorkingEventArgs args = new AddMaterailTaskWorkingEventArgs(-1, -1, -1, null, false, null);
                    OnAddMaterial(args);
                    break;
                }

                if (!CheckContinue())
                {
                    break;
                }

                // The first file starts the clock, and the total is taken from the list size,
                // which already includes any names merged before it.
                if (0 == i)
                {
                    m_nBegin = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                    m_totalCount = m_fileNames.Count;
                }

                m_passedCount = i + 1;
                AddMaterailTaskWorkingEventArgs e = null;
                // The limit is tested before each add with an exact equality check; at the limit a
                // single event with IsNumBeyond true and LeftTime -1 is raised and the loop stops
                // without the end marker.
                if (this.IsAddedMaterial)
                {
                    if (PBEnvironment.MaterialMax == PbMaterialMgr.GetMaterialNum())
                    {
                        e = new AddMaterailTaskWorkingEventArgs(-1, m_passedCount, m_totalCount, null, true, null);
                        OnAddMaterial(e);
                        break;
                    }
                }
                else
                {
                    if (10000 == PbMaterialMgr.GetLExplorerMaterialNum())
                    {
                        e = new AddMaterailTaskWorkingEventArgs(-1, m_passedCount, m_totalCount, null, true, null);
                        OnAddMaterial(e);
                        break;
                    }
                }

                FacadeException facadeException = null;
                MaterialAdvanceBase material;
                if (!this.IsAddedMaterial)
                {
                    material = PbMaterialMgr.AddIexploreMaterial((string)m_fileNames[i], out facadeException);
                }
                else
                {
                    material = PbMaterialMgr.AddMaterial((string)m_fileNames[i], out facadeException);
                }

                // Average ms per file times (total - i) gives the time left. Example: 4000 ms
                // after start at i = 1 with 10 files, per file is 4000 / 2 = 2000 and left is 2000
                // * 9 = 18000.
                long nEnd = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                long nPerTime = (nEnd - m_nBegin) / (i + 1);
                long nLeftTime = nPerTime * (m_totalCount - i);

                // mutexの取得を試す
                CheckMutexSignal();
                // mutex解放
                ReleaseMutex();

                // With a subscriber, success reports the material and the MVC flag. Failure
                // reports a null material, the FacadeException and the file name.
                if (null != TaskWorking)
                {
                    if (null == facadeException)
                    {
                        // Once GetIsMVC returns true the flag stays true and is not queried again,
                        // so all later events report IsMVC true.
                        if (!m_HasMVC)
                        {
                            m_HasMVC = PbMaterialMgr.GetIsMVC();
                        }
                        e = OnAddMaterial(nLeftTime, m_passedCount, m_totalCount, material, m_HasMVC);
                    }
                    else
                    {
                        e = new AddMaterailTaskWorkingEventArgs(nLeftTime, m_passedCount, m_totalCount, null, false, facadeException);
                        e.FileName = (string)m_fileNames[i];
                        OnAddMaterial(e);
                    }

                    // A handler cancels by setting IsCancel on the args; the loop then clears its
                    // state and returns without raising the end marker.
                    if (e.IsCancel || null == e)
                    {
                        m_nBegin = 0;
                        m_fileNames = null;
                        return;
                    }
                }
                else
                {
                    // With no TaskWorking subscriber, each material just added is removed again at
                    // once.
                    if (null != material)
                    {
                        PbMaterialMgr.RemoveMaterial(material);
                    }
                }
            }

            m_nBegin = 0;
            m_fileNames = null;
        }

        protected virtual void OnAddMaterial(AddMaterailTaskWorkingEventArgs e)
        {
            if (null != TaskWorking)
            {
                TaskWorking(this, e);
            }
        }

        /// <summary>
        /// Builds the success args with the MVC flag and raises them; it returns null when there is
        /// no subscriber.
        /// </summary>
        private AddMaterailTaskWorkingEventArgs OnAddMaterial(long leftTime, int passCount, int totalCount, MaterialAdvanceBase material, bool isMVC)
        {
            if (null != TaskWorking)
            {
                AddMaterailTaskWorkingEventArgs e = new AddMaterailTaskWorkingEventArgs(leftTime, passCount, totalCount, material, isMVC);
                OnAddMaterial(e);
                return e;
            }

            return null;
        }

        // mutexをかけようとしてとれなかったとき実行されるイベント。ハンドラがない場合何もしない
        public event MutexBlockEventHandler MutexBlocked;
        /// <summary>
        /// Raised with Blocked before a wait and with Release after a waited mutex is popped.
        /// </summary>
        protected virtual void OnMutexBlocked(MutexBlockedEventArgs e)
        {
            if (null != MutexBlocked)
            {
                MutexBlocked(this, e);
            }
        }

        /// <summary>
        /// Under the lock, asks PbMutexManager for the mutex under the fixed key and stores its
        /// Guid. If the mutex already existed, it raises Blocked and waits on it, which pauses the
        /// add loop until the other holder lets go. A null result skips everything and leaves the
        /// old Guid in place.
        /// </summary>
        protected void CheckMutexSignal()
        {
            MutexStruct mutexStruct;
            lock (m_MutexGuid)
            {
                mutexStruct = PbMutexManager.CreateMutex(VMSTORY_LAUNCH_MUTEX_KEY);
                if (mutexStruct != null)
                {
                    m_MutexGuid = mutexStruct.Guid;

                    if (!mutexStruct.IsNew)
                    {
                        OnMutexBlocked(new MutexBlockedEventArgs(MutexBlockedOption.Blocked));
                        mutexStruct.WaitOne();
                    }
                }
            }
        }

        /// <summary>
        /// Pops the mutex stored under m_MutexGuid; if it had to wait, it raises Release first,
        /// then releases it.
        /// </summary>
        protected void ReleaseMutex()
        {
            MutexStruct mutexStruct = PbMutexManager.PopMutex(m_MutexGuid, true);
            if (mutexStruct != null)
            {
                if (mutexStruct.HasWaited)
                {
                    OnMutexBlocked(new MutexBlockedEventArgs(MutexBlockedOption.Release));
                }
                mutexStruct.Release();
            }
        }
    }

    /// <summary>
    /// Progress payload for one add step; the six-argument constructor sets every stored value, and
    /// the others chain to it.
    /// </summary>
    public class AddMaterailTaskWorkingEventArgs : TaskWorkingEventArgs
    {
        private string m_FileName = String.Empty;
        private bool m_IsMVC;
        /// <summary>
        /// Chains with IsNumBeyond false and no error, then sets the MVC flag, the only constructor
        /// that does.
        /// </summary>
        public AddMaterailTaskWorkingEventArgs(long leftTime, int passCount, int totalCount, MaterialAdvanceBase material, bool isMVC)
            : this(leftTime, passCount, totalCount, material, false, null)
        {
            m_IsMVC = isMVC;
        }

        public AddMaterailTaskWorkingEventArgs(long leftTime, int passCount, int totalCount, MaterialAdvanceBase material)
            : this(leftTime, passCount, totalCount, material, false, null)
        {
        }

        public AddMaterailTaskWorkingEventArgs(long leftTime, int passCount, int totalCount, MaterialAdvanceBase material, FacadeException fex)
            : this(leftTime, passCount, totalCount, material, false, fex)
        {
        }

        public AddMaterailTaskWorkingEventArgs(long leftTime, int passCount, int totalCount, MaterialAdvanceBase material, bool isnumBeyond, FacadeException fex)
        {
            m_LeftTime = leftTime;
            m_PassedCount = passCount;
            m_TotalCount = totalCount;
            m_Material = material;
            m_IsNumBeyond = isnumBeyond;
            m_Error = fex;
        }

        /// <summary>
        /// True only in the event raised when the material count limit stops the loop.
        /// </summary>
        private bool m_IsNumBeyond;
        public bool IsNumBeyond
        {
            get
            {
                return m_IsNumBeyond;
            }
        }


        /// <summary>
        /// Estimated milliseconds left; -1 in the limit and end events.
        /// </summary>
        private long m_LeftTime;
        public long LeftTime
        {
            get
            {
                return m_LeftTime;
            }
        }

        private int m_PassedCount;
        public int PassedCount
        {
            get
            {
                return m_PassedCount;
            }
        }

        private int m_TotalCount;
        public int TotalCount
        {
            get
            {
                return m_TotalCount;
            }
        }

        private MaterialAdvanceBase m_Material;
        public MaterialAdvanceBase Material
        {
            get
            {
                return m_Material;
            }
        }

        /// <summary>
        /// Null on success; set when PbMaterialMgr reported a FacadeException for the file.
        /// </summary>
        private FacadeException m_Error;
        public FacadeException Error
        {
            get
            {
                return m_Error;
            }
        }
        /// <summary>
        /// Set by the loop only on the failure path; otherwise empty.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                this.m_FileName = value;
            }
        }
        public bool IsMVC
        {
            get
            {
                return this.m_IsMVC;
            }
            set
            {
                this.m_IsMVC = value;
            }
        }
    }

    /// <summary>
    /// Tells MutexBlocked handlers whether the loop is about to wait (Blocked) or a waited mutex is
    /// being released (Release).
    /// </summary>
    public class MutexBlockedEventArgs : EventArgs
    {
        private MutexBlockedOption m_option;
        public MutexBlockedEventArgs(MutexBlockedOption option)
        {
            m_option = option;
        }

        public MutexBlockedOption MutexBlockedOption
        {
            get
            {
                return m_option;
            }
        }
    }
}
