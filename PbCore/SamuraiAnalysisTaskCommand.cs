/*
 * Runs as a background task that walks the shared material collection, analyses materials not yet
 * checked and reports each one to listeners. For each such item it first raises
 * AnalysisOneMaterialBegin, whose handlers can skip that item. It then fills the analysis data,
 * builds the mark list under a named mutex and raises TaskWorking, whose handlers can stop the
 * whole run. Materials already analysed are only rechecked for their online state and reported.
 */
using System;
using System.Threading;
using Qualeno.HelperFacade;

using Qualeno.DataSource.ProjectData;
using Qualeno.DataSource;

namespace PbCore
{
    public class SamuraiAnalysisTaskCommand : TaskCommandBase
    {
        public SamuraiAnalysisTaskCommand()
            : base()
        {

        }

        protected virtual void OnSamuraiAnalysisTaskWorking(SamuraiAnalysisTaskWorkingEventArgs e)
        {

            if (TaskWorking != null)
            {
                TaskWorking(this, e);
            }

        }

        protected virtual void OnAnalysisOneMaterialBegin(AnalysisOneMaterialBeginEventArgs e)
        {

            if (AnalysisOneMaterialBegin != null)
            {
                AnalysisOneMaterialBegin(this, e);
            }

        }
        /// <summary>
        /// Builds event arguments only when someone subscribes and returns them so the caller can
        /// read IsCancel. Null means there is no handler.
        /// </summary>
        private AnalysisOneMaterialBeginEventArgs OnAnalysisOneMaterialBegin(MaterialAdvanceBase material)
        {
            if (AnalysisOneMaterialBegin != null)
            {
                AnalysisOneMaterialBeginEventArgs eArg = new AnalysisOneMaterialBeginEventArgs(material);
                OnAnalysisOneMaterialBegin(eArg);
                return eArg;
            }
            return null;
            
        }
        private SamuraiAnalysisTaskWorkingEventArgs OnSamuraiAnalysisTaskWorking(IMaterialAdvanceBase item)
        {
            if (TaskWorking != null)
            {
                SamuraiAnalysisTaskWorkingEventArgs e = new SamuraiAnalysisTaskWorkingEventArgs(item);
                OnSamuraiAnalysisTaskWorking(e);
                return e;
            }
            return null;
        }

        #region methods & event
        public override event TaskWorkingEventHandler TaskWorking;
        public event AnalysisOneMaterialBeginEventHandler AnalysisOneMaterialBegin;
    
        #endregion

        protected override void Run()
        {
            Thread.Sleep(2000);

            // Count is read again on each pass, so items added or removed during the run shift
            // which entries are visited.
            MaterialAdvanceCollection Collection = PbMaterialMgr.GetMaterialCollection();
            for (int i = 0; i < Collection.Count; ++i)
            {
                // This is a zero-timeout check: an unsignalled SelfWaitHanlde ends the run. The
                // handle is set again before returning, so it is left signalled.
                if (!SelfWaitHanlde.WaitOne(new TimeSpan(0), false))
                {
                    SelfWaitHanlde.Set();
                    return;
                }

                IMaterialAdvanceBase item = Collection[i];

                if (item.Status == SamuraiStatus.NotCheck)
                {
                    AnalysisOneMaterialBeginEventArgs analysisOneMaterialBeginEventArgs = OnAnalysisOneMaterialBegin(item as MaterialAdvanceBase);
                    if (analysisOneMaterialBeginEventArgs != null && analysisOneMaterialBeginEventArgs.IsCancel)
                    {
                        // A cancel from the begin event skips only this material; the loop goes
                        // on.
                        continue;
                    }

                    PbMaterialMgr.FillSamuraiData(item as MaterialAdvanceBase);
                    // When IsNew is false the mutex already existed, so this waits on it before
                    // building the mark list.
                    MutexStruct mutexStruct = PbMutexManager.CreateMutex("PbMaterialMgr_BuildSamuraiMarkList");
                    if ((null != mutexStruct) && (false == mutexStruct.IsNew))
                    {
                        mutexStruct.WaitOne();
                    }

                    if (item is ISamuraiThumbnailItem)
                    {
                        PbMaterialMgr.BuildSamuraiMarkList((ISamuraiThumbnailItem)item);
                    }

                    // The mutex is released and popped whether it was newly created or waited on.
                    if (mutexStruct != null)
                    {
                        mutexStruct.Release();
                        PbMutexManager.PopMutex(mutexStruct.Guid, true);
                        mutexStruct = null;
                    }

                    SamuraiAnalysisTaskWorkingEventArgs eArg = OnSamuraiAnalysisTaskWorking(item);
                    if (eArg != null && eArg.IsCancel)
                    {
                        // A cancel from TaskWorking ends the whole run, unlike the begin event.
                        return;
                    }
                }
                else if (item.Status == SamuraiStatus.FinishedAnalysis)
                {
                    // After the online check, only the ONLINE and NOT_LOGIN states are reported.
                    // Materials in any other status are passed over.
                    item.CheckOnLine();
                    if (item.State == samurai_state.ONLINE || item.State == samurai_state.NOT_LOGIN)
                    {
                        SamuraiAnalysisTaskWorkingEventArgs eArg = OnSamuraiAnalysisTaskWorking(item);
                        if (eArg != null && eArg.IsCancel)
                        {
                            return;
                        }
                    } 
                }
            }
        }
    }

    public class SamuraiAnalysisTaskWorkingEventArgs : TaskWorkingEventArgs
    {
        private IMaterialAdvanceBase m_SamuraiItem;

        public SamuraiAnalysisTaskWorkingEventArgs(IMaterialAdvanceBase item)
        {
            m_SamuraiItem = item;
        }
        public IMaterialAdvanceBase SamuraiItem
        {
            get
            {
                return m_SamuraiItem;
            }
        }
    }
}
