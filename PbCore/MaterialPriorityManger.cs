/*
 * Moves frame-priority marks into the project data and restores them on extended animation tails.
 * Saving walks a material collection and writes a PriorityList for each still and each Normal
 * animation. Restoring scans forward from an animation over the consecutive entries of the same
 * file and marks any entry whose frame range covers a stored frame. Stored frames are boxed ulong
 * values, and a still's list holds frame 0 when marked or nothing otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Qualeno.DataSource.ProjectData;
using System.Windows;

namespace PbCore
{
    /// <summary>
    /// Priority管理的类，注：PriorityList是带有优先选中部分帧的成员，PriorityAraay不代表此意思。
    /// </summary>
    class MaterialPriorityManger
    {
        /// <summary>
        /// 保存所有priority
        /// </summary>
        /// <param name="collection"></param>
        internal static void SaveAllPriority(MaterialAdvanceCollection collection)
        {
            for (int i = 0; i < collection.Count; i++)
            {
                IMaterialAdvanceBase item = collection[i];
                // The two checks are independent; tail animations built by CreateAnimationExtend
                // are skipped here, so only the Normal animation's temporary array is stored.
                if (item is StillPicture)
                {
                    PbCore.MaterialPriorityManger.SetStillPicturePriority((IStillPicture)item);
                }
                if ((item is IAnimation) && ((IAnimation)item).AnimationExtendType == AnimationExtendType.Normal)
                {
                    PbCore.MaterialPriorityManger.SetAnimationPriority((IAnimation)item);
                }
            }
        }


        /// <summary>
        /// 把quickselectpanel中选中部分的帧号保存到项目中，依据时调用
        /// 如果Animation未被延长，PriorityList为空
        /// </summary>
        /// <param name="animation"></param>
        private static void SetAnimationPriority(IAnimation animation)
        {
            // The array is cast to IList and assigned directly; a null array stores null.
            animation.PriorityList = animation.TempPriorityArray as IList;
        }


        /// <summary>
        /// 把静态图片的优先选中数组保存到项目中，依据时调用
        /// 当静态图片优先级为文件，PriorityList为空集，当为帧号，里面为0.
        /// </summary>
        /// <param name="stillPicture"></param>
        private static void SetStillPicturePriority(IStillPicture stillPicture)
        {
            ArrayList al = new ArrayList();
            if (stillPicture.ShowSelectPriority == Visibility.Visible)
            {
                ulong value = 0;
                // The 0 is added as a boxed ulong, matching the (ulong) unboxing in
                // ReSetTailPriority; a boxed int there would throw InvalidCastException.
                al.Add(value);
            }
            stillPicture.PriorityList = al;
        }



        /// <summary>
        /// 重置Animation缓存的帧位置，前提条件：被延长
        /// </summary>
        /// <param name="animation"></param>
        /// <param name="index">animation的位置，因为当前没有查找算法，所以必须获知。</param>
        /// <param name="collection"></param>
        internal static void ReSetAnimationPriority(IAnimation animation, int index, MaterialAdvanceCollection collection)
        {
            ArrayList oldPriority = animation.TempPriorityArray;
            // An empty array means no frame was marked, so no entry is touched.
            if (oldPriority.Count > 0)
            {
                // The scan starts at index itself, so the animation at that position is checked
                // too; entries that are neither still nor animation are passed over without ending
                // the scan.
                for (int i = index; i < collection.Count; i++)
                {
                    if (collection[i] is IStillPicture)
                    {
                        return;
                    }
                    if (collection[i] is IAnimation)
                    {
                        // The scan stops at the first still or the first animation of another
                        // file, so only the unbroken run of one file's segments is updated.
                        if (!((IAnimation)collection[i]).Filename.Equals(animation.Filename))
                        {
                            return;
                        }

                        ReSetTailPriority(oldPriority, (IAnimation)collection[i]);
                    }
                }
            }
        }


        /// <summary>
        /// 设置Tail部分的选中数组，前提是原来被勾选
        /// </summary>
        /// <param name="Animation"></param>
        private static void ReSetTailPriority(ArrayList oldPriority, IAnimation animation)
        {
            for (int i = 0; i < oldPriority.Count; i++)
            {
                ulong item = (ulong)oldPriority[i];
                // Bounds are inclusive: with stored frame 150, a tail covering 100 to 150 is
                // marked and one starting at 151 is not. Only Visible is ever set; an entry with
                // no match keeps its current state.
                if (animation.StartFrame <= item && animation.EndFrame >= item)
                {
                    animation.ShowSelectPriority = System.Windows.Visibility.Visible;
                    return;
                }
            }
        }

        /// <summary>
        /// 判断此动画是否有被视为选中的动画帧（关闭面板时）
        /// </summary>
        /// <param name="ExtendCount"></param>
        /// <param name="checkStartIndex"></param>
        /// <param name="collection"></param>
        /// <returns></returns>
        internal static bool CheckPriorityBeforeClose(int ExtendCount, int checkStartIndex, MaterialAdvanceCollection collection)
        {
            bool isChecked = false;
            int checkCount = 0;
            for (int i = checkStartIndex; i < collection.Count; i++)
            {
                // At most ExtendCount entries are read: with ExtendCount 2 and checkStartIndex 3
                // only indices 3 and 4 are checked, and ExtendCount 0 returns false at once.
                if (checkCount == ExtendCount)
                {
                    break;
                }
                IMaterialAdvanceBase tail = collection[i];
                if (tail.ShowSelectPriority == Visibility.Visible)
                {
                    isChecked = true;
                    break;
                }
                checkCount++;
            }
            return isChecked;
        }




    }
}
