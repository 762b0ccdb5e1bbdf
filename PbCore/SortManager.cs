/*
 * Provides sorting helpers for WPF item collections and timeline items. TemplateSortManager
 * replaces a collection's sort with one key, can stash the current sort in a single static list
 * and can later reapply it to a collection's default view. PresentationTimeComparer is one shared
 * comparer whose direction is overwritten on each GetInstance call. It orders animations and still
 * pictures by the start of their first range. Items with no range come first in ascending order
 * and last in descending order, and names decide when neither item has a range.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.Generic;
using Qualeno.DataSource.ProjectData;
using System.ComponentModel;
using System.Collections;

namespace PbCore
{
    /// <summary>
    /// The values equal those of ListSortDirection, so a mode casts straight to a direction.
    /// </summary>
    public enum TemplateSortMode
    {
        Ascending = ListSortDirection.Ascending,
        Descending = ListSortDirection.Descending
    }
    internal static class TemplateSortManager
    {
        /// <summary>
        /// One saved sort is shared by every collection; each SaveSort with a non-empty sort
        /// replaces it.
        /// </summary>
        private static IList<SortDescription> m_descriptArray;
        /// <summary>
        /// Clears any earlier sort on the collection's default view and adds sortPath in the given
        /// direction. Refresh applies the new order at once.
        /// </summary>
        internal static void SortTemplate(string sortPath, ItemCollection collection, TemplateSortMode mode)
        {
            ICollectionView dataView = CollectionViewSource.GetDefaultView(collection);
            dataView.SortDescriptions.Clear();
            SortDescription desc = new SortDescription(sortPath, (ListSortDirection)mode);
            dataView.SortDescriptions.Add(desc);

            // Category sorting adds Sort as a second key, so items in the same category are
            // ordered by Sort. Both keys use the same direction.
            if (sortPath == "CategoryIndex")
            {
                SortDescription desc2 = new SortDescription("Sort", (ListSortDirection)mode);
                dataView.SortDescriptions.Add(desc2);
            }

            dataView.Refresh();
        }

        /// <summary>
        /// With no sort set this returns early and keeps the previously saved list, so a later
        /// ReSoreSort brings that older sort back.
        /// </summary>
        internal static void SaveSort(ItemCollection collection)
        {
            if (collection.SortDescriptions.Count == 0)
            {
                return;
            }
            EnsureArray();
            m_descriptArray.Clear();
            SortDescription desc;
            foreach (SortDescription i in collection.SortDescriptions)
            {
                desc = new SortDescription(i.PropertyName, i.Direction);
                m_descriptArray.Add(desc);
            }
            // Clearing after the copy leaves the collection unsorted until ReSoreSort runs.
            collection.SortDescriptions.Clear();
        }

        /// <summary>
        /// Does nothing when nothing was saved. The saved list is not cleared, so it can be
        /// reapplied more than once.
        /// </summary>
        internal static void ReSoreSort(ItemCollection collection)
        {
            if (m_descriptArray != null && m_descriptArray.Count > 0)
            {
                ICollectionView dataView = CollectionViewSource.GetDefaultView(collection);
                dataView.SortDescriptions.Clear();
                for (int i = 0; i < m_descriptArray.Count; i++)
                {
                    dataView.SortDescriptions.Add(m_descriptArray[i]);
                }
                dataView.Refresh();
            }
        }

        private static void EnsureArray()
        {
            if (m_descriptArray == null)
            {
                m_descriptArray = new List<SortDescription>();
            }
        }
    }

    internal class PresentationTimeComparer : IComparer
    {
        private SortDescription m_SortDescription;
        /// <summary>
        /// This single instance is shared. GetInstance changes its direction in place, so an
        /// earlier caller still holding it sorts with the newest description.
        /// </summary>
        private static PresentationTimeComparer m_presentationTimeComparer;

        public static PresentationTimeComparer GetInstance(SortDescription description)
        {
            if (m_presentationTimeComparer == null)
            {
                m_presentationTimeComparer = new PresentationTimeComparer(description);
            }
            else
            {
                m_presentationTimeComparer.m_SortDescription = description;
            }

            return m_presentationTimeComparer;
        }

        private PresentationTimeComparer(SortDescription description)
        {
            this.m_SortDescription = description;
        }

        #region IComparer Members

        /// <summary>
        /// Any object that is not an Animation is cast to StillPicture, so other types throw
        /// InvalidCastException.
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

        private int Compare(Animation animationX, Animation animationY)
        {
            // Two parts with the same ShortFileName and Filename are ordered by StartPoint, always
            // ascending whatever the direction, before ranges are looked at.
            if (animationX.ShortFileName.CompareTo(animationY.ShortFileName) == 0 && animationX.Filename.CompareTo(animationY.Filename) == 0)
            {
                if (animationX.StartPoint > animationY.StartPoint)
                {
                    return (int)1;
                }
                else if (animationX.StartPoint == animationY.StartPoint)
                {
                    return (int)0;
                }
                else
                {
                    return (int)-1;
                }
            }

            // When neither side has a range, the order is by ShortFileName, then Filename, and the
            // direction is ignored.
            if (animationX.RangeCollection.Count == 0 && animationY.RangeCollection.Count == 0)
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

            // In ascending order a side with no range comes first; otherwise the first range's
            // TimeBegin decides. Example: 100 against 250 gives -1.
            if (m_SortDescription.Direction == ListSortDirection.Ascending)
            {
                if (animationX.RangeCollection.Count == 0 && animationY.RangeCollection.Count != 0)
                {
                    return -1;
                }

                if (animationX.RangeCollection.Count != 0 && animationY.RangeCollection.Count == 0)
                {
                    return 1;
                }

                // Only the first range is compared; later ranges are ignored.
                ulong startPoint1 = (ulong)(animationX.RangeCollection[0].TimeBegin);
                return startPoint1.CompareTo(animationY.RangeCollection[0].TimeBegin);
            }
            else
            {
                if (animationX.RangeCollection.Count == 0 && animationY.RangeCollection.Count != 0)
                {
                    return 1;
                }

                if (animationX.RangeCollection.Count != 0 && animationY.RangeCollection.Count == 0)
                {
                    return -1;
                }
                // Descending order puts items without ranges last and negates the comparison, so
                // 100 against 250 gives 1.
                return -((ulong)(animationX.RangeCollection[0].TimeBegin)).CompareTo(animationY.RangeCollection[0].TimeBegin);
            }
        }

        /// <summary>
        /// Follows the same rules as the Animation pair but without the same-file StartPoint step.
        /// </summary>
        private int Compare(Animation animationX, StillPicture stillPictureY)
        {
            if (animationX.RangeCollection.Count == 0 && stillPictureY.RangeCollection.Count == 0)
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

            if (m_SortDescription.Direction == ListSortDirection.Ascending)
            {
                if (animationX.RangeCollection.Count == 0 && stillPictureY.RangeCollection.Count != 0)
                {
                    return -1;
                }

                if (animationX.RangeCollection.Count != 0 && stillPictureY.RangeCollection.Count == 0)
                {
                    return 1;
                }

                ulong startPoint1 = (ulong)(animationX.RangeCollection[0].TimeBegin);
                return startPoint1.CompareTo(stillPictureY.RangeCollection[0].TimeBegin);
            }
            else
            {
                if (animationX.RangeCollection.Count == 0 && stillPictureY.RangeCollection.Count != 0)
                {
                    return 1;
                }

                if (animationX.RangeCollection.Count != 0 && stillPictureY.RangeCollection.Count == 0)
                {
                    return -1;
                }

                return -((ulong)(animationX.RangeCollection[0].TimeBegin)).CompareTo(stillPictureY.RangeCollection[0].TimeBegin);
            }
        }

        /// <summary>
        /// Uses the same rules with the sides swapped: the still picture is x and the animation is
        /// y.
        /// </summary>
        private int Compare(StillPicture stillPictureX, Animation animationY)
        {
            if (stillPictureX.RangeCollection.Count == 0 && animationY.RangeCollection.Count == 0)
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

            if (m_SortDescription.Direction == ListSortDirection.Ascending)
            {
                if (stillPictureX.RangeCollection.Count == 0 && animationY.RangeCollection.Count != 0)
                {
                    return -1;
                }

                if (stillPictureX.RangeCollection.Count != 0 && animationY.RangeCollection.Count == 0)
                {
                    return 1;
                }

                ulong startPoint1 = (ulong)(stillPictureX.RangeCollection[0].TimeBegin);
                return startPoint1.CompareTo(animationY.RangeCollection[0].TimeBegin);
            }
            else
            {
                if (stillPictureX.RangeCollection.Count == 0 && animationY.RangeCollection.Count != 0)
                {
                    return 1;
                }

                if (stillPictureX.RangeCollection.Count != 0 && animationY.RangeCollection.Count == 0)
                {
                    return -1;
                }

                return -((ulong)(stillPictureX.RangeCollection[0].TimeBegin)).CompareTo(animationY.RangeCollection[0].TimeBegin);
            }
        }

        /// <summary>
        /// There is no StartPoint tie-break here, so two still pictures with equal first TimeBegin
        /// compare as 0.
        /// </summary>
        private int Compare(StillPicture stillPictureX, StillPicture stillPictureY)
        {
            if (stillPictureX.RangeCollection.Count == 0 && stillPictureY.RangeCollection.Count == 0)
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
            if (m_SortDescription.Direction == ListSortDirection.Ascending)
            {
                if (stillPictureX.RangeCollection.Count == 0 && stillPictureY.RangeCollection.Count != 0)
                {
                    return -1;
                }

                if (stillPictureX.RangeCollection.Count != 0 && stillPictureY.RangeCollection.Count == 0)
                {
                    return 1;
                }

                ulong startPoint1 = (ulong)(stillPictureX.RangeCollection[0].TimeBegin);
                return startPoint1.CompareTo(stillPictureY.RangeCollection[0].TimeBegin);
            }
            else
            {
                if (stillPictureX.RangeCollection.Count == 0 && stillPictureY.RangeCollection.Count != 0)
                {
                    return 1;
                }

                if (stillPictureX.RangeCollection.Count != 0 && stillPictureY.RangeCollection.Count == 0)
                {
                    return -1;
                }
                return -((ulong)(stillPictureX.RangeCollection[0].TimeBegin)).CompareTo(stillPictureY.RangeCollection[0].TimeBegin);
            }
        }

        #endregion
    }
}
