/*
 * Prepares and runs an image-attach task for one thumbnail item. It builds the item's mark list
 * under a named mutex, then blocks until ResumeWaitHandle or Cancel signals the wait handle, and
 * only then takes the expand mutex before handing over to the base execution. CheckMutexSignal
 * stores the guid that ReleaseMutex later pops in OnExecuted, so the two must run in that order.
 * GetThumbnailWithAnimation swaps in a mark-based image for left-right animations whose start
 * point has a mark.
 */
using System;
using System.Threading;

using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    public class AnimationExpandTaskCommand : AttachImageTaskCommand
    {
        private const string VMSTORY_EXPAND_MUTEX_KEY = "Sony_PELVOVANMovieStory_AnimationExpand_Mutex";
        private const string BUILD_MARK_LIST_MUTEX_KEY = "PbMaterialMgr_BuildSamuraiMarkList";

        private ISamuraiThumbnailItem m_item;
        /// <summary>
        /// Starts unsignaled; OnExecuting blocks on it until ResumeWaitHandle is called, either
        /// from outside or through Cancel.
        /// </summary>
        private ManualResetEvent m_GetMarkListWaitHandle = new ManualResetEvent(false);
        private string m_MutexGuid = string.Empty;

        public AnimationExpandTaskCommand(ISamuraiThumbnailItem item) : base()
        {
            m_item = item;
            m_GetMarkListWaitHandle = new ManualResetEvent(false);
        }

        public void ResumeWaitHandle()
        {
            m_GetMarkListWaitHandle.Set();
        }

        protected override void Cancel()
        {
            // Signals the wait handle first so an OnExecuting blocked on it can go on instead of
            // waiting forever.
            ResumeWaitHandle();

            base.Cancel();
        }

        protected override void OnExecuting()
        {
            GetMarkList();
            // Waits with no timeout, so execution stays here until ResumeWaitHandle runs.
            m_GetMarkListWaitHandle.WaitOne(Timeout.Infinite, true);

            // When CheckContinue returns false, the material list is emptied, so base.OnExecuting
            // still runs but with an empty AttachImageMaterialList.
            if (!CheckContinue())
            {
                AttachImageMaterialList.Clear();
            }

            CheckMutexSignal();

            base.OnExecuting();
        }

        protected override void OnExecuted()
        {
            base.OnExecuted();

            // Runs after the base work, so the expand mutex taken in CheckMutexSignal stays held
            // for the whole base execution.
            ReleaseMutex();
        }

        protected void CheckMutexSignal()
        {
            lock (m_MutexGuid)
            {
                MutexStruct newMutex = PbMutexManager.CreateMutex(VMSTORY_EXPAND_MUTEX_KEY);
                if (newMutex != null)
                {
                    m_MutexGuid = newMutex.Guid;
                    // A mutex that already existed is waited on before going on; the guid is kept
                    // either way for ReleaseMutex.
                    if (newMutex.IsNew == false)
                    {
                        newMutex.WaitOne();
                    }
                }
            }
        }

        protected void ReleaseMutex()
        {
            MutexStruct mtStruct = PbMutexManager.PopMutex(m_MutexGuid, true);
            // Nothing is released when PopMutex returns no entry for the stored guid.
            if (mtStruct != null)
            {
                mtStruct.Release();
            }
        }

        protected override IThumbnailImage GetThumbnailWithAnimation(IAnimation material)
        {
            IThumbnailImage thumbn;
            // Uses the mark image only when the item has a mark at the animation's start point and
            // the material is LEFT_RIGHT; otherwise, or when GetSamuraiImage returns null, the
            // base thumbnail is used.
            if (m_item.MarkList[material.StartPoint] != null && ((IMaterial)material).TreeDFrameStructure == TreeDStructureInfoEnum.LEFT_RIGHT)
            {
                thumbn = PbMaterialMgr.GetSamuraiImage(m_item, m_item.MarkList[material.StartPoint]);
                if (thumbn == null)
                {
                    thumbn = base.GetThumbnailWithAnimation(material);
                }
            }
            else
            {
                thumbn = base.GetThumbnailWithAnimation(material);
            }
            return thumbn;
        }

        private void GetMarkList()
        {
            MutexStruct mtStruct = PbMutexManager.CreateMutex(BUILD_MARK_LIST_MUTEX_KEY);
            if (mtStruct != null && mtStruct.IsNew == false)
            {
                mtStruct.WaitOne();
            }

            PbMaterialMgr.BuildSamuraiMarkList(m_item);

            // The build-mark-list mutex is released and popped right after building, so it guards
            // only BuildSamuraiMarkList and not the later wait.
            if (mtStruct != null)
            {
                mtStruct.Release();
                PbMutexManager.PopMutex(mtStruct.Guid, true);
                mtStruct = null;
            }
        }
    }
}
