using System;

namespace PbCore
{
    /// <summary>
    /// Extends a video of the tray into parts of the extend interval (a tail item after the video per part,
    /// with its picture read in the background) and closes them again
    /// </summary>
    public class AnimationExtendManager
    {
        #region Fields

        private IAnimation m_Animation;
        private AnimationExpandTaskCommand m_TaskCommand = null;

        #endregion

        #region Constructor

        public AnimationExtendManager(IAnimation animation)
        {
            m_Animation = animation;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The command reading the parts' pictures, null before ExtendOne
        /// </summary>
        public AnimationExpandTaskCommand TaskCommand
        {
            get { return m_TaskCommand; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Number of parts (the video's own first part included) of extendInterval milliseconds; 0 without an interval
        /// </summary>
        public static int GetExtendAnimationCount(ulong extendInterval, IAnimation animation)
        {
            if (0 == extendInterval)
            {
                return 0;
            }
            // Rounds up, so a short last piece is a part too. For example, 25000 ms at an interval
            // of 10000 gives 3.
            return (int)((animation.Timelength + extendInterval - 1) / extendInterval);
        }

        /// <summary>
        /// Number of frames of extendInterval milliseconds of the video
        /// </summary>
        public static double GetFrameInterval(IAnimation animation, ulong extendInterval)
        {
            // Framerate / FramerateBase is frames per second. 10000 ms at 30 / 1 gives 300 frames.
            // The result may be fractional.
            return (double)extendInterval * animation.Framerate / (animation.FramerateBase * 1000.0);
        }

        /// <summary>
        /// Inserts the parts after the first into the collection from insertIndex and starts reading their pictures
        /// (width and height: the tray's picture size, which PbMaterialMgr.AttachImageNotInCollection gives)
        /// </summary>
        public void ExtendOne(ulong extendInterval, int extendAnimationCount, int insertIndex, MaterialAdvanceCollection collection, uint width, uint height)
        {
            double frameInterval = GetFrameInterval(m_Animation, extendInterval);
            m_TaskCommand = new AnimationExpandTaskCommand(m_Animation);
            m_TaskCommand.TaskWorking += OnTaskWorking;

            // Part 0 is the video itself, so tails start at 1. Tail i goes at insertIndex + i - 1.
            for (int i = 1; i < extendAnimationCount; i++)
            {
                Animation tail = MaterialAdvanceFactory.CreateAnimationExtend(m_Animation.Material);
                tail.Header = m_Animation;
                tail.StartPoint = (ulong)i * extendInterval;
                // Both ends are truncated, so each tail starts right after the previous one ends.
                // At 300 frames and FrameNum 750, tail 1 covers 300..599 and tail 2 covers
                // 600..749.
                tail.StartFrame = (ulong)(i * frameInterval);
                tail.EndFrame = Math.Min((ulong)((i + 1) * frameInterval), m_Animation.FrameNum) - 1;
                collection.Insert(insertIndex + i - 1, tail);
                m_TaskCommand.AttachImageMaterialList.Add(tail);
            }
            // Matches the count - 1 tails inserted, and adds nothing for a count of 0.
            collection.ExpandAnimationCount += Math.Max(extendAnimationCount - 1, 0);

            // The head keeps only its first part, 0..299 in the example.
            m_Animation.EndFrame = Math.Min((ulong)frameInterval, m_Animation.FrameNum) - 1;
            m_Animation.StyleEnum = AnimationStyleEnum.FLASH;
            // Set last, so anything reacting to IsExtend already finds the tails and their frames
            // in place.
            m_Animation.IsExtend = true;
            ThreadTaskManager.Instance.AddCommand(m_TaskCommand);
        }

        /// <summary>
        /// Takes the video's parts (the tails after it at index) out of the collection
        /// </summary>
        public void CloseOne(int extendAnimationCount, int index, MaterialAdvanceCollection collection)
        {
            int removed = 0;
            // Removes only the run of tails right after index whose Header is this video. It stops
            // at the first other item.
            while (index + 1 < collection.Count)
            {
                IAnimation tail = collection[index + 1] as IAnimation;
                if (null == tail || AnimationExtendType.Tail != tail.AnimationExtendType || tail.Header != m_Animation)
                {
                    break;
                }
                collection.RemoveAt(index + 1);
                removed++;
            }
            // Subtracts what was actually removed.
            collection.ExpandAnimationCount -= removed;

            m_Animation.EndFrame = m_Animation.FrameNum;
            m_Animation.StyleEnum = AnimationStyleEnum.AnimationNormal;
        }

        /// <summary>
        /// A part's picture was read
        /// </summary>
        private void OnTaskWorking(object sender, TaskWorkingEventArgs e)
        {
            // Throws InvalidCastException if the command raises any other event args. A null
            // picture clears the thumbnail.
            AttachImageTaskWorkingEventArgs args = (AttachImageTaskWorkingEventArgs)e;
            args.Material.ThumbnailImage = args.ImageSource;
        }

        #endregion
    }
}
