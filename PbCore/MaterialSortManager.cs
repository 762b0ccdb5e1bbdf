/*
 * Sorts WPF item collections of Animation and StillPicture materials with a custom IComparer
 * instead of property-based sorting. MaterialSortManager remembers the last sort path and
 * direction in static fields, fetches the default ListCollectionView over a collection's source
 * and installs a comparer from ComparerFactory for that SortDescription. Each of the two comparers
 * keeps one shared static instance, and every GetInstance call overwrites its sort description, so
 * the latest caller's direction applies to every view that holds it. Both dispatch on the runtime
 * types of the two items and break ties by short file name, full file name and, for two
 * animations, start point.
 */
using System;
using System.Collections.Generic;

using System.Windows.Data;
using System.Windows.Controls;
using System.ComponentModel;

namespace PbCore
{
    internal static class MaterialSortManager
    {
        /// <summary>
        /// Last direction and path passed to the three-argument overload; the one-argument overload
        /// reuses them, so until that overload has run it sorts by an empty path in ascending
        /// order.
        /// </summary>
        static MaterialSortMode m_materialSortMode = MaterialSortMode.Ascending;
        static string m_sortPath = string.Empty;
        /// <summary>
        /// View sorted by the most recent three-argument call; the one-argument overload does not
        /// update it.
        /// </summary>
        internal static ListCollectionView lcvSortMaterialCollection = null;

        internal static void SortMaterialCollection(string sortPath, ItemCollection collection, MaterialSortMode mode)
        {
            // Stored before the view is touched so that later one-argument calls reuse this path
            // and direction.
            m_materialSortMode = mode;
            m_sortPath = sortPath;

            // The cast assumes the default view is a ListCollectionView, which WPF provides for
            // IList sources; any other kind of view makes the cast throw.
            ListCollectionView lcv = (ListCollectionView)CollectionViewSource.GetDefaultView(
                collection.SourceCollection);

            // MaterialSortMode is converted to ListSortDirection by its numeric value, so the two
            // enums must keep matching values.
            SortDescription sd = new SortDescription(sortPath, (global::System.ComponentModel.ListSortDirection)mode);

            // Add the IComparer implementation!
            lcv.CustomSort = ComparerFactory.ComparerGenerator(sd);

            lcvSortMaterialCollection = lcv;
        }

        /// <summary>
        /// Re-applies the remembered path and direction to another collection's default view
        /// without changing the stored state.
        /// </summary>
        internal static void SortMaterialCollection(ItemCollection collection)
        {
            ListCollectionView lcv = (ListCollectionView)CollectionViewSource.GetDefaultView(
                collection.SourceCollection);

            SortDescription sd = new SortDescription(m_sortPath, (global::System.ComponentModel.ListSortDirection)m_materialSortMode);

            // Add the IComparer implementation!
            lcv.CustomSort = ComparerFactory.ComparerGenerator(sd);
        }
    }



    /// <summary>
    /// Orders materials by status. An Animation's status is read from its Header cast to
    /// ISamuraiSearchItem, while a StillPicture exposes Status directly.
    /// </summary>
    internal class SamuraiStatusComparer :System.Collections.IComparer
    {
        private SortDescription m_SortDescription;
        /// <summary>
        /// One instance serves every caller; GetInstance replaces its sort description rather than
        /// creating a new comparer.
        /// </summary>
        private static SamuraiStatusComparer m_samuraiStatusComparer;
        public static SamuraiStatusComparer GetInstance(SortDescription description)
        {
            if (m_samuraiStatusComparer == null)
            {
                m_samuraiStatusComparer = new SamuraiStatusComparer(description);
            }
            else
            {
                // Replacing the field on the existing instance changes the ordering of any view
                // already using this comparer the next time that view re-sorts.
                m_samuraiStatusComparer.m_SortDescription = description;
            }
            return m_samuraiStatusComparer;
        }

        private SamuraiStatusComparer(SortDescription description) 
        {
            m_SortDescription = description;
        }

        /// <summary>
        /// Dispatches on runtime types; any item that is not an Animation is cast to StillPicture,
        /// so other item types throw at the cast.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (x is Animation)
            {
                if (y is Animation)
                {  
                    return Compare((Animation)x, (Animation)y);                    
                }
                else
                {
                    return Compare((Animation)x, (StillPicture)y);  
                }
            }
            else
            {
                if (y is Animation)
                {
                    return Compare((StillPicture)x, (Animation)y);
                }
                else
                {
                    return Compare((StillPicture)x, (StillPicture)y);
                }
            }
        }

        // 如果两个源文件相同比例，根据文件名排列如果相同根据offset进行比较
        // 如果不同时，按照比例的大小排列，比例相同按文件名排列 如果文件名相同比对文件路径
        private int Compare(Animation animationX, Animation animationY)
        {
            // Two animations with the same short and full file name are ordered by StartPoint
            // ascending before status is checked, whatever the direction; for example, start
            // points 100 and 40 give 1, which puts the 100 after the 40.
            if (animationX.ShortFileName.CompareTo(animationY.ShortFileName) == 0
                && animationX.Filename.CompareTo(animationY.Filename) == 0)
            {
                if (animationX.StartPoint > animationY.StartPoint)
                {
                    return 1;
                }
                else if (animationX.StartPoint == animationY.StartPoint)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            // Equal status falls back to short file name and then full path, both ascending
            // regardless of the chosen direction.
            if (((ISamuraiSearchItem)animationX.Header).Status == ((ISamuraiSearchItem)animationY.Header).Status)
            {
                if (animationX.ShortFileName.CompareTo(animationY.ShortFileName) == 0)
                {
                    return animationX.Filename.CompareTo(animationY.Filename);
                }
                else
                {
                    return animationX.ShortFileName.CompareTo(animationY.ShortFileName);
                }
            }
            else
            {
                // Only the status comparison follows the direction. With X status 3 and Y status
                // 1, ascending returns 1 and descending returns -1, so the higher status comes
                // first when descending.
                if (m_SortDescription.Direction == ListSortDirection.Ascending)
                {
                    if (((ISamuraiSearchItem)animationX.Header).Status > ((ISamuraiSearchItem)animationY.Header).Status)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (((ISamuraiSearchItem)animationX.Header).Status > ((ISamuraiSearchItem)animationY.Header).Status)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }        
        }

        /// <summary>
        /// Mixed pairs skip the start-point check and go straight to status, then to the name
        /// tie-breaks.
        /// </summary>
        private int Compare(Animation animationX, StillPicture stillPictureY)
        {
            if (((ISamuraiSearchItem)animationX.Header).Status == stillPictureY.Status)
            {
                if (animationX.ShortFileName.CompareTo(stillPictureY.ShortFileName) == 0)
                {
                    return animationX.Filename.CompareTo(stillPictureY.Filename);
                }
                else
                {
                    return animationX.ShortFileName.CompareTo(stillPictureY.ShortFileName);
                }
            }
            else
            {
                // Direction is applied the same way as for two animations: the higher status sorts
                // later when ascending and earlier when descending.
                if (m_SortDescription.Direction == ListSortDirection.Ascending)
                {
                    if (((ISamuraiSearchItem)animationX.Header).Status > stillPictureY.Status)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (((ISamuraiSearchItem)animationX.Header).Status > stillPictureY.Status)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }                      
        }

        private int Compare(StillPicture stillPictureX, Animation animationY)
        {
            if (stillPictureX.Status == ((ISamuraiSearchItem)animationY.Header).Status)
            {
                if (stillPictureX.ShortFileName.CompareTo(animationY.ShortFileName) == 0)
                {
                    return stillPictureX.Filename.CompareTo(animationY.Filename);
                }
                else
                {
                    return stillPictureX.ShortFileName.CompareTo(animationY.ShortFileName);
                }
            }
            else
            {
                if (m_SortDescription.Direction == ListSortDirection.Ascending)
                {
                    if (stillPictureX.Status > ((ISamuraiSearchItem)animationY.Header).Status)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (stillPictureX.Status > ((ISamuraiSearchItem)animationY.Header).Status)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
        }

        /// <summary>
        /// Two still pictures use the same order of status, short name and full path; identical
        /// status and names return the full-path comparison, which is 0 for the same path.
        /// </summary>
        private int Compare(StillPicture stillPictureX, StillPicture stillPictureY)
        {
            if (stillPictureX.Status == stillPictureY.Status)
            {
                if (stillPictureX.ShortFileName.CompareTo(stillPictureY.ShortFileName) == 0)
                {
                    return stillPictureX.Filename.CompareTo(stillPictureY.Filename);
                }
                else
                {
                    return stillPictureX.ShortFileName.CompareTo(stillPictureY.ShortFileName);
                }
            }
            else
            {
                // Unequal statuses never return 0, so the result depends only on which status is
                // larger and on the direction.
                if (m_SortDescription.Direction == ListSortDirection.Ascending)
                {
                    if (stillPictureX.Status > stillPictureY.Status)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (stillPictureX.Status > stillPictureY.Status)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
        }
    }

   
    /// <summary>
    /// Orders animations by Timelength; still pictures have no length and are grouped apart from
    /// animations.
    /// </summary>
    internal class LengthComparer : System.Collections.IComparer
    {
        private SortDescription m_SortDescription;
        /// <summary>
        /// Shared instance, as in the status comparer: each GetInstance call overwrites the
        /// direction seen by all users.
        /// </summary>
        private static LengthComparer m_lengthComparer;
        public static LengthComparer GetInstance(SortDescription description)
        {
            if (m_lengthComparer == null)
            {
                m_lengthComparer = new LengthComparer(description);
            }
            else
            {
                m_lengthComparer.m_SortDescription = description;
            }
            return m_lengthComparer;
        }

        private LengthComparer(SortDescription description) 
        {
            m_SortDescription = description;
        }

        /// <summary>
        /// Same type dispatch as the status comparer; items that are not Animation are treated as
        /// StillPicture.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (x is Animation)
            {
                if (y is Animation)
                {
                    return Compare((Animation)x, (Animation)y);
                }
                else
                {
                    return Compare((Animation)x, (StillPicture)y);
                }
            }
            else
            {
                if (y is Animation)
                {
                    return Compare((StillPicture)x, (Animation)y);
                }
                else
                {
                    return Compare((StillPicture)x, (StillPicture)y);
                }
            }
        }


        // 动画按照原始长度进行排序
        // 如果长度相同 则升序按照文件名排序 再同按照文件offset排列 降序按照文件名排序再按照offset排列
        private int Compare(Animation animationX, Animation animationY)
        {
            // Lengths are unsigned, so CompareTo is used rather than subtraction, which would wrap
            // around when X is shorter.
            ulong AniimationLengthX = animationX.Timelength;
            ulong AniimationLengthY = animationY.Timelength;

            // Only the length step depends on direction; ties break by short name, full path and
            // start point, ascending in both branches.
            if (m_SortDescription.Direction == ListSortDirection.Ascending)
            {
                if (AniimationLengthX.CompareTo(AniimationLengthY) == 0)
                {
                    if (animationX.ShortFileName.CompareTo(animationY.ShortFileName) == 0)
                    {
                        if (animationX.Filename.CompareTo(animationY.Filename) == 0)
                        {
                            if (animationX.StartPoint > animationY.StartPoint)
                            {
                                return 1;
                            }
                            else if (animationX.StartPoint == animationY.StartPoint)
                            {
                                return 0;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            return animationX.Filename.CompareTo(animationY.Filename);
                        }
                    }
                    else
                    {
                        return animationX.ShortFileName.CompareTo(animationY.ShortFileName);
                    }
                }
                else
                {
                    // Ascending returns the raw length comparison, so shorter animations come
                    // first.
                    return AniimationLengthX.CompareTo(AniimationLengthY);
                }
            }
            else
            {
                if (AniimationLengthX.CompareTo(AniimationLengthY) == 0)
                {
                    if (animationX.ShortFileName.CompareTo(animationY.ShortFileName) == 0)
                    {
                        if (animationX.Filename.CompareTo(animationY.Filename) == 0)
                        {
                            if (animationX.StartPoint > animationY.StartPoint)
                            {
                                return 1;
                            }
                            else if (animationX.StartPoint == animationY.StartPoint)
                            {
                                return 0;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            return animationX.Filename.CompareTo(animationY.Filename);
                        }
                    }
                    else
                    {
                        return animationX.ShortFileName.CompareTo(animationY.ShortFileName);
                    }
                }
                else
                {
                    // Descending negates the length comparison: lengths 5000 and 3000 give -1,
                    // which puts the longer animation first.
                    return -AniimationLengthX.CompareTo(AniimationLengthY);
                }
            }
        }

        /// <summary>
        /// When ascending, still pictures sort before every animation; when descending, animations
        /// come first. Names and lengths play no part here.
        /// </summary>
        private int Compare(Animation animationX, StillPicture stillPictureY)
        {
            if (m_SortDescription.Direction == ListSortDirection.Ascending)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Mirror of the previous method: a still picture against an animation yields the opposite
        /// sign, so the pair is ordered consistently either way round.
        /// </summary>
        private int Compare(StillPicture stillPictureX, Animation animationY)
        {
            if (m_SortDescription.Direction == ListSortDirection.Ascending)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        // 按照文件名进行排序如果文件名同按照文件路径名进行排序。
        private int Compare(StillPicture stillPictureX, StillPicture stillPictureY)
        {
            // Still pictures ignore the direction and sort by short name, then by full path,
            // ascending.
            if (stillPictureX.ShortFileName.CompareTo(stillPictureY.ShortFileName) == 0)
            {
                return stillPictureX.Filename.CompareTo(stillPictureY.Filename);
            }
            else
            {
                return stillPictureX.ShortFileName.CompareTo(stillPictureY.ShortFileName);
            }
        }
    }
}
