/*
 * Orders Animation and StillPicture items by their DateTime strings, parsed with the invariant
 * culture, in the direction of a shared SortDescription. Ties on date are broken by ShortFileName
 * and then by Filename. The public Compare picks one of four typed overloads by checking which
 * argument is an Animation; any object that is not an Animation is cast to StillPicture. Only the
 * date comparison follows the sort direction, while the name tie-breakers always sort ascending.
 * One instance is shared, and each GetInstance call replaces its sort description, so the latest
 * caller's direction applies.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;

namespace PbCore
{
    class RecordTimeComparer : IComparer
    {
        #region val

        /// <summary>
        /// Only Direction is read; the property name in the description is not used.
        /// </summary>
        private SortDescription m_SortDescription;
        /// <summary>
        /// Shared instance reused by every GetInstance call.
        /// </summary>
        private static RecordTimeComparer m_recordTimeComparer = null;
        #endregion

        #region create singleton

        /// <summary>
        /// Creates the instance on first use; later calls keep the same object and overwrite its
        /// sort description, which also changes the order for any sort still holding it.
        /// </summary>
        public static RecordTimeComparer GetInstance(SortDescription description)
        {
            if( null == m_recordTimeComparer )
            {
                m_recordTimeComparer = new RecordTimeComparer( description );
            }
            else
            {
                m_recordTimeComparer.m_SortDescription = description;
            }

            return m_recordTimeComparer;
        }

        #endregion

        #region ctor

        /// <summary>
        /// Private, so instances come only from GetInstance.
        /// </summary>
        private RecordTimeComparer(SortDescription description)
        {
            m_SortDescription = description;
        }

        #endregion

        #region IComparer

        /// <summary>
        /// Any argument that is not an Animation, including null, goes to a StillPicture overload;
        /// a cast to StillPicture throws for other types.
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
            // Convert.ToDateTime returns DateTime.MinValue for a null string and throws
            // FormatException for text it cannot parse.
            DateTime dtx = Convert.ToDateTime( animationX.DateTime, CultureInfo.InvariantCulture);
            DateTime dty = Convert.ToDateTime(animationY.DateTime, CultureInfo.InvariantCulture);

            if (m_SortDescription.Direction == ListSortDirection.Ascending)
            {      
                if (dtx.CompareTo(dty) == 0)
                {
                    if (animationX.ShortFileName.CompareTo(animationY.ShortFileName) == 0)
                    {
                        if (animationX.Filename.CompareTo(animationY.Filename) == 0)
                        {
                            // StartPoint is the last tie-breaker and exists only when both items
                            // are animations; two animations equal in date, both names and start
                            // point compare as 0.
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
                    return dtx.CompareTo(dty);
                }
            }
            else
            {     
                // The descending branch negates only the date result; its name and StartPoint
                // tie-breakers match the ascending branch.
                if (dtx.CompareTo(dty) == 0)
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
                    // Negation reverses the date order, so an earlier x now returns a positive
                    // value and sorts after y.
                    return -dtx.CompareTo(dty);
                }
            }

        }

        /// <summary>
        /// An animation against a still picture has no StartPoint tie-breaker, so equal dates and
        /// names end with the Filename comparison.
        /// </summary>
        private int Compare(Animation animationX, StillPicture stillPictureY)
        {
            DateTime dtx = Convert.ToDateTime(animationX.DateTime, CultureInfo.InvariantCulture);
            DateTime dty = Convert.ToDateTime(stillPictureY.DateTime, CultureInfo.InvariantCulture);

            if (m_SortDescription.Direction == ListSortDirection.Ascending)
            {     
                if (dtx.CompareTo(dty) == 0)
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
                    return dtx.CompareTo(dty);
                }
            }
            else
            {    
                if (dtx.CompareTo(dty) == 0)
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
                    return -dtx.CompareTo(dty);
                }
            }
        }

        /// <summary>
        /// Mirror of the previous overload with the argument types swapped, keeping the same sign
        /// convention for x against y.
        /// </summary>
        private int Compare(StillPicture stillPictureX, Animation animationY)
        {
            DateTime dtx = Convert.ToDateTime(stillPictureX.DateTime, CultureInfo.InvariantCulture);
            DateTime dty = Convert.ToDateTime(animationY.DateTime, CultureInfo.InvariantCulture);

            if (m_SortDescription.Direction == ListSortDirection.Ascending)
            {       
                if (dtx.CompareTo(dty) == 0)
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
                    return dtx.CompareTo(dty);
                }
            }
            else
            {      
                if (dtx.CompareTo(dty) == 0)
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
                    return -dtx.CompareTo(dty);
                }
            }
        }

        /// <summary>
        /// Two still pictures also stop at Filename, so items equal in date and both names compare
        /// as 0.
        /// </summary>
        private int Compare(StillPicture stillPictureX, StillPicture stillPictureY)
        {
            DateTime dtx = Convert.ToDateTime(stillPictureX.DateTime, CultureInfo.InvariantCulture);
            DateTime dty = Convert.ToDateTime(stillPictureY.DateTime, CultureInfo.InvariantCulture);

            if (m_SortDescription.Direction == ListSortDirection.Ascending)
            {      
                if (dtx.CompareTo(dty) == 0)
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
                    return dtx.CompareTo(dty);
                }
            }
            else
            {         
                if (dtx.CompareTo(dty) == 0)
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
                    return -dtx.CompareTo(dty);
                }
            }
        }
        #endregion
    }
}
