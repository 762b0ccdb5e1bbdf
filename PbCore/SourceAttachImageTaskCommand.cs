/*
 * Runs as a background task that attaches thumbnails to video sources in a slice of a source
 * collection. Run visits up to Count indices from the start index and skips null entries,
 * non-video entries and entries that already have an image. For each remaining source it fetches a
 * thumbnail, freezes its image and raises TaskWorking with the source and the thumbnail, or null.
 * A private event that starts signalled lets callers pause the loop with Suspend and continue with
 * Rusume. The base class handle can stop the loop.
 */
using System;
using System.Drawing;

using Qualeno.DataSource;
using Qualeno.HelperFacade;
using Qualeno.DataSource.ProjectData;
using System.Threading;
using System.Windows.Media;

namespace PbCore
{
    public class SourceAttachImageTaskCommand : TaskCommandBase
    {
        private SourceAdvanceCollection m_collection;
        private int m_Count;


        public SourceAttachImageTaskCommand(SourceAdvanceCollection collection, int startIndex, int Count)
            : base()
        {
            m_collection = collection;
            m_StartIndex = startIndex;
            m_Count = Count;
            // The event starts signalled, so Run proceeds until Suspend is called.
            m_SelfWaitHandle = new ManualResetEvent(true);
        }

        private int m_StartIndex = -1;
        public override event TaskWorkingEventHandler TaskWorking;
        private ManualResetEvent m_SelfWaitHandle;
        /// <summary>
        /// Takes effect at the start of the next item; the current item finishes first.
        /// </summary>
        public void Suspend()
        {
            m_SelfWaitHandle.Reset();
        }

        public void Rusume()
        {
            m_SelfWaitHandle.Set();
        }

        protected override void Run()
        {
            // The end is computed once and clamped to the collection size. Example: start 10,
            // Count 20 and 25 items visit indices 10 to 24.
            int endIndex = m_Count + m_StartIndex;
            int count = m_collection.Count >= endIndex ? endIndex : m_collection.Count;

            for (int index = m_StartIndex; index < count; index++)
            {
                // Blocks here while suspended, before the stop check, so a suspended task does not
                // see a stop request until it is resumed.
                m_SelfWaitHandle.WaitOne();

                if (!SelfWaitHanlde.WaitOne(new TimeSpan(0), false))
                {
                    SelfWaitHanlde.Set();
                    return;
                }
                if (m_collection[index] == null)
                {
                    continue;
                }
                // Only video sources without an image are processed.
                if (m_collection[index].Type != SourceType.Video || m_collection[index].ImageSource != null)
                {
                    continue;
                }

                IThumbnailImage thumbnailImage = null;
                if (thumbnailImage == null)
                {
                    thumbnailImage = GetThumbnailFromDrp(m_collection[index]);
                }

                if (thumbnailImage != null)
                {
                    ImageSource imgSource;
                    if (thumbnailImage.IsWeakImage)
                    {
                        // A weak image may already have been collected, which leaves null and
                        // nothing to freeze.
                        imgSource = thumbnailImage.WeakImage.Target as ImageSource;
                    }
                    else
                    {
                        imgSource = thumbnailImage.StrongImage;
                    }

                    if (imgSource != null)
                    {
                        // Freezing lets the image be used from threads other than this worker.
                        imgSource.Freeze();
                    }
                    OnAttachImageWorking(m_collection[index], thumbnailImage);
                }
                else
                {
                    // Listeners are still notified, with a null image, when no thumbnail came
                    // back.
                    OnAttachImageWorking(m_collection[index], null);
                }
            }
        }

        /// <summary>
        /// This is the overridable source of thumbnails; the base version asks PbSourceMgr for one.
        /// </summary>
        protected virtual IThumbnailImage GetThumbnailFromDrp(SourceAdvance source)
        {
            return PbSourceMgr.AttachImageNotInCollection(source);
        }

        /// <summary>
        /// Returns null when there is no material or the material is audio, caption or logo.
        /// Otherwise it verifies the item, loads its mark list and takes the image at the middle of
        /// the active range.
        /// </summary>
        protected virtual IThumbnailImage GetThumbnailFromSamurai(SourceAdvance source)
        {
            if (source.Material == null)
            {
                return null;
            }
            if (source.Material.Type == MaterialType.Audio 
                || source.Material.Type == MaterialType.Caption 
                || source.Material.Type == MaterialType.Logo)
            {
                return null;
            }

            PbSourceMgr.VerifySamuraiItem(source);

            //get marklist
            PbSourceMgr.GetSamuraiMarkList(source);
            // Example: a begin of 1000 and a duration of 400 give 1200. If the material is only
            // 1100 long, the range start of 1000 is used instead.
            ulong time = source.ActiveRange.TimeBegin + ((ulong)source.ActiveRange.TimeDuration / 2);
            if (time > source.Material.Timelength)
            {
                time = source.ActiveRange.TimeBegin;
            }
            return PbSourceMgr.GetSamuraiImage(source, source.MarkList[time]);
        }

        protected virtual void OnAttachImageWorking(SourceAttachImageTaskEventArgs e)
        {
            if (TaskWorking != null)
            {
                TaskWorking(this, e);
            }
        }

        /// <summary>
        /// Skips building arguments when nobody listens.
        /// </summary>
        private void OnAttachImageWorking(SourceAdvance source, IThumbnailImage image)
        {
            if (TaskWorking != null)
            {
                SourceAttachImageTaskEventArgs e = new SourceAttachImageTaskEventArgs(source, image);
                OnAttachImageWorking(e);
            }
        }
    }

    /// <summary>
    /// Carries each result; Image is null when no thumbnail could be made.
    /// </summary>
    public class SourceAttachImageTaskEventArgs : TaskWorkingEventArgs
    {
        private SourceAdvance m_Source;
        private IThumbnailImage m_image;
 

        public SourceAttachImageTaskEventArgs(SourceAdvance source, IThumbnailImage  image)
        {
            m_Source = source;
            m_image = image;
        }
        public SourceAdvance Source
        {
            get
            {
                return m_Source;
            }
        }

        public IThumbnailImage Image
        {
            get {
                return m_image;
            }
        }
    }
}
