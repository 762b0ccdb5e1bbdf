/*
 * Turns a source's ranges into an ordered list of frame fragments spanning the whole material,
 * each tagged as the active range (CurrentHole), another range (OtherHole) or unused (NotUsing).
 * GetRangeAdvanceCollection builds through a static cache. AddOtherRangeAndNotUsingRange clips,
 * sorts, merges and gap-fills the non-active ranges and pulls the active one out into
 * m_CurrentHole. AddCurrentRange then splices that range back in, trimming or splitting what it
 * overlaps, and zero-length leftovers are dropped. All working state is static and shared between
 * calls.
 */
using System;
using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    public class PbRangeMgr
    {
        /// <summary>
        /// Number of calls one cached collection may serve; at 1 every call rebuilds, as traced in
        /// BuildRangeAdvanceCollection.
        /// </summary>
        private const int GETCOLLECTION_MAXCOUNT = 1;
        /// <summary>
        /// Material frame count of the last built source; ModifyCollection sizes the all-unused
        /// range and the trailing gap from it.
        /// </summary>
        private static ulong m_totalFrame = 0;
        /// <summary>
        /// Active range taken out of the list by AddOtherRangeAndNotUsingRange and reinserted by
        /// AddCurrentRange, which needs it set first.
        /// </summary>
        private static RangeAdvance m_CurrentHole = null;
        private static RangeAdvanceCollection m_CacheCollection = null;
        private static int m_GetCount = 0;
        /// <summary>
        /// Callers receive the static cached object itself, not a private copy.
        /// </summary>
        public static RangeAdvanceCollection GetRangeAdvanceCollection(ISource source)
        {
            return BuildRangeAdvanceCollection(source);
        }

        /// <summary>
        /// Builds a fresh one-entry list and bypasses the cache: a CurrentHole range from frame 0
        /// whose length is the material's whole frame count.
        /// </summary>
        public static RangeAdvanceCollection GetTotalRange(ISource source)
        {
            RangeAdvanceCollection ret = new RangeAdvanceCollection();
            RangeAdvance rangeAdvance = RangeAdvanceFactory.CreateRangeAdvance(source.Material.FrameNum, RangeUsingStatus.CurrentHole);
            rangeAdvance.StartFrame = 0;
            ret.Add(rangeAdvance);
            return ret;
        }

        private static RangeAdvanceCollection BuildRangeAdvanceCollection(ISource source)
        {
            // Trace with the limit at 1: the first call finds no cache, builds it and sets the
            // count to 1. The next call sees 1 >= 1, clears count and cache, and rebuilds, so the
            // cached branch below is not reached.
            if (GETCOLLECTION_MAXCOUNT <= m_GetCount)
            {
                m_GetCount = 0;
                m_CacheCollection = null;

            }
            if (null != m_CacheCollection && GETCOLLECTION_MAXCOUNT > m_GetCount)
            {
                ++m_GetCount;
            }
            else if (null == m_CacheCollection)
            {
                ++m_GetCount;

                m_CacheCollection = new RangeAdvanceCollection();
                // Without a source or material, the empty collection is cached and returned, with
                // CurrentRange left null.
                if ((null != source) && (null != source.Material))
                {
                    m_totalFrame = source.Material.FrameNum;
                    // Order matters here: this call sets m_CurrentHole and leaves a sorted,
                    // contiguous list, and AddCurrentRange depends on both.
                    AddOtherRangeAndNotUsingRange(m_CacheCollection, source);
                    AddCurrentRange(m_CacheCollection, source);
                    // Gap filling between touching ranges, and cutting a fragment at the active
                    // range's first frame, can leave zero-length fragments. They are removed here,
                    // and stepping i back makes sure the element that shifted into slot i is
                    // checked too.
                    for (int i = 0; i < m_CacheCollection.Count; ++i)
                    {
                        if (0.0f == m_CacheCollection[i].FragmentLength)
                        {
                            m_CacheCollection.RemoveAt(i);
                            --i;
                        }
                    }
                }
            }
            return m_CacheCollection;
        }

        /// <summary>
        /// Walks the sorted list once and compares each fragment with the active range. Fragments
        /// ending before it are kept; the one containing its start is cut before it, and split if
        /// it also contains its end. Later fragments inside it are removed, and one straddling its
        /// end is moved to start after it.
        /// </summary>
        private static void AddCurrentRange(RangeAdvanceCollection collection, ISource source)
        {
            collection.CurrentRange = m_CurrentHole;
            for (int i = 0; i < collection.Count; ++i)
            {
                // Fragment starts at or before the active range; if it also ends before it, no
                // branch applies and it is kept as is.
                if (collection[i].StartFrame <= m_CurrentHole.StartFrame)
                {
                    if (m_CurrentHole.StartFrame <= collection[i].StartFrame + 
                        (ulong)collection[i].FragmentLength -1) // currentHole start frame is in collection[i] range.
                    {
                        // Active range starts on this fragment's last frame, so it is inserted
                        // right after it and the fragment keeps that frame.
                        if (m_CurrentHole.StartFrame == collection[i].StartFrame +
                            (ulong)collection[i].FragmentLength -1) //at the last point of the previous range
                        {
                            i = i + 1;
                            collection.Insert(i, m_CurrentHole);
                        }
                        else if (m_CurrentHole.StartFrame + 
                            (ulong)m_CurrentHole.FragmentLength -1 <= collection[i].StartFrame 
                            + (ulong)collection[i].FragmentLength -1 ) // currentHole end frame is in collection[i] range.
                        {
                            // Active range lies inside this fragment, so the fragment is split.
                            // Example: fragment 0..99, active 20..49 gives a tail starting at 50
                            // with length 99 - 50 + 1 = 50. The head is cut to length 20, and the
                            // active range goes between them.
                            RangeAdvance temp1 = new RangeAdvance();
                            temp1.FragmentLength = collection[i].StartFrame +
                                (ulong)collection[i].FragmentLength - 1 -
                                (m_CurrentHole.StartFrame + (ulong)m_CurrentHole.FragmentLength) + 1;
                            temp1.StartFrame = m_CurrentHole.StartFrame +
                                (ulong)m_CurrentHole.FragmentLength;
                            temp1.UsingStatus = collection[i].UsingStatus;
                            collection.Insert(i + 1, temp1);

                            collection[i].FragmentLength = m_CurrentHole.StartFrame - collection[i].StartFrame;
                            collection.Insert(i + 1, m_CurrentHole);
                            // Steps past the inserted active range and the tail, so the loop's ++i
                            // moves beyond both.
                            i++;
                            i++;
                        }
                        else// the collection[i] totally is covered by m_CurrentHole;
                        {
                            // Active range runs past this fragment's end, so only the part before
                            // it is kept. If both start on the same frame this leaves length 0,
                            // which the caller removes.
                            collection[i].FragmentLength = m_CurrentHole.StartFrame - collection[i].StartFrame;
                            collection.Insert(i + 1, m_CurrentHole);
                            i++;
                        }
                    }
                }
                else //start frame is not in collection[i] range
                {
                    // Fragment starts after the active range's start; it is removed when it also
                    // ends inside the active range, with i stepped back.
                    if (m_CurrentHole.StartFrame <= collection[i].StartFrame && collection[i].StartFrame + collection[i].FragmentLength - 1 <= m_CurrentHole.FragmentLength + m_CurrentHole.StartFrame - 1 )
                    {
                        collection.RemoveAt(i);
                        i--;
                    }
                    else if (collection[i].StartFrame <= m_CurrentHole.StartFrame + m_CurrentHole.FragmentLength - 1 && m_CurrentHole.StartFrame + m_CurrentHole.FragmentLength - 1 <= collection[i].StartFrame + collection[i].FragmentLength - 1)
                    {
                        // Fragment straddles the active range's end, so only its part after that
                        // end is kept. Example: fragment 40..69, active 20..49 gives length 70 -
                        // 50 = 20 and a new start of 50.
                        collection[i].FragmentLength = collection[i].StartFrame + collection[i].FragmentLength - (m_CurrentHole.StartFrame + m_CurrentHole.FragmentLength);						
                        collection[i].StartFrame = m_CurrentHole.StartFrame +
                            (ulong)m_CurrentHole.FragmentLength;
                    }
                }
            }
        }

        private static void AddOtherRangeAndNotUsingRange(RangeAdvanceCollection collection, ISource source)
        {
            // Copies every range as OtherHole in the source's order, so ActiveRangeIndex still
            // points at the active one when it is picked out below.
            for (uint i = 0; i < source.TotalRangeNum; ++i)
            {
                IRange range = source.TotalRangeList[i];
                RangeAdvance rangeAdvance = RangeAdvanceFactory.CreateRangeAdvance(
                    range.FrameDuration, RangeUsingStatus.OtherHole);
                rangeAdvance.StartFrame = range.FrameBegin;
                // Clips ranges that run past the material end. Example: with 100 frames, a range
                // beginning at 90 with duration 20 gets length 100 - 90 = 10.
                if (rangeAdvance.StartFrame + rangeAdvance.FragmentLength > source.Material.FrameNum)
                {
                    rangeAdvance.FragmentLength = source.Material.FrameNum - rangeAdvance.StartFrame;
                }
                collection.Insert((int)i, rangeAdvance);
            }
            // ActiveRangeIndex must be a valid index into the ranges just added. The active one is
            // relabeled and taken out, so the following steps only see the other ranges.
            m_CurrentHole = collection[source.ActiveRangeIndex];
            m_CurrentHole.UsingStatus = RangeUsingStatus.CurrentHole;
            collection.RemoveAt(source.ActiveRangeIndex);

            // Sorting must come first, because merging equal starts and filling gaps only compare
            // neighbours.
            OrderCollection(collection); 

            EraseSameStartPoint(collection);

            ModifyCollection(collection);
        }

        /// <summary>
        /// On the sorted list, neighbours with equal StartFrame are merged into the first, which
        /// keeps its status and takes the longer length; for example 0/5 and 0/8 become 0/8.
        /// Stepping i back lets three or more equal starts collapse into one.
        /// </summary>
        private static void EraseSameStartPoint(RangeAdvanceCollection collection)
        {
			if (0 == collection.Count) 
			{
				return;
			}

            for (int i = 0; i < collection.Count - 1; ++i)
            {
                if (collection[i].StartFrame == collection[i + 1].StartFrame)
                {
					if (collection[i].FragmentLength < collection[i + 1].FragmentLength )
					{
						collection[i].FragmentLength = collection[i + 1].FragmentLength;
					}
					collection.RemoveAt(i+1);
					--i;
                }
            }
        }

        /// <summary>
        /// Makes the sorted list cover frames 0 to m_totalFrame without overlaps. It adds NotUsing
        /// ranges for the leading gap, the gaps between ranges and the trailing gap, and merges
        /// overlapping neighbours.
        /// </summary>
        private static void ModifyCollection(RangeAdvanceCollection collection)
        {
            // No other ranges remain, only the active one existed, so one NotUsing range spans all
            // frames; AddCurrentRange later cuts it around the active range.
            if (0 == collection.Count)
            {
                RangeAdvance range = new RangeAdvance();
                range.FragmentLength = m_totalFrame;
                range.StartFrame = 0;
                range.UsingStatus = RangeUsingStatus.NotUsing;
                collection.Add(range);
            }
            int i = 0;
            // First range starts after frame 0, so frames 0 up to its start are filled with
            // NotUsing and i skips the new entry.
            if (0 < collection[0].StartFrame)
            {
				RangeAdvance tempHole = RangeAdvanceFactory.CreateRangeAdvance(collection[0].StartFrame, RangeUsingStatus.NotUsing);
				tempHole.StartFrame = 0;
				collection.Insert(0, tempHole);
                ++i;
            }
            for (; i < collection.Count - 1; ++i)
            {
                // Next range overlaps and ends at or beyond this one's end, so this one is
                // extended to that end and the next is dropped. Example: 0..9 and 5..14 give
                // length 5 + 10 - 0 = 15, that is 0..14; stepping i back rechecks the merged range
                // against its new neighbour.
                if (collection[i].StartFrame + collection[i].FragmentLength - 1  >= collection[i + 1].StartFrame && collection[i + 1].StartFrame + collection[i + 1].FragmentLength - 1 >= collection[i].StartFrame + collection[i].FragmentLength - 1)
                {
					collection[i].FragmentLength = collection[i + 1].StartFrame + collection[i + 1].FragmentLength - collection[i].StartFrame;
                    collection.RemoveAt(i + 1);
                    --i;
                }
                else if (collection[i].StartFrame + collection[i].FragmentLength - 1 >= collection[i + 1].StartFrame && collection[i + 1].StartFrame + collection[i + 1].FragmentLength - 1 <= collection[i].StartFrame + collection[i].FragmentLength - 1)
                {
                    // Next range lies wholly within this one, so it is dropped and the same
                    // position rechecked.
                    collection.RemoveAt(i + 1);
                    --i;
                }
                else
                {
                    // Disjoint ranges: a NotUsing gap is inserted from this range's end + 1 up to
                    // the next start. Example: 0..9 with the next range at 15 gives a gap starting
                    // at 10 with length 15 - 1 - 9 = 5. If the ranges touch, the gap has length 0
                    // and the caller removes it later; ++i skips the inserted gap.
                    RangeAdvance tmpRange = new RangeAdvance();
                    tmpRange.FragmentLength = collection[i + 1].StartFrame - 1 - (collection[i].StartFrame + collection[i].FragmentLength - 1);
                    tmpRange.StartFrame = collection[i].StartFrame +
                        (ulong)collection[i].FragmentLength;
                    tmpRange.UsingStatus = RangeUsingStatus.NotUsing;
                    collection.Insert(i+1, tmpRange);
                    ++i;
                }
            }
            //add a new range ,before this,the last hole has end frame.
            if (0 != m_totalFrame - (collection[collection.Count - 1].StartFrame + collection[collection.Count - 1].FragmentLength))
            {
                // Adds a NotUsing range from the last range's end to the material end. Example:
                // with 100 frames and a last range of 60..89, the gap starts at 90 with length 10.
                RangeAdvance tempHole = new RangeAdvance();
                tempHole.FragmentLength = m_totalFrame - (collection[collection.Count - 1].StartFrame + collection[collection.Count - 1].FragmentLength);
                tempHole.StartFrame = collection[collection.Count - 1].StartFrame +
                    (ulong)collection[collection.Count - 1].FragmentLength;
                tempHole.UsingStatus = RangeUsingStatus.NotUsing;
                collection.Add(tempHole);
            }
        }

        /// <summary>
        /// order by the RangeAdvance Class'sstartFrame filed.
        /// </summary>
        private static void OrderCollection(RangeAdvanceCollection collection)
        {
            // Bubble sort ascending by StartFrame. It swaps only on strictly greater starts, so
            // ranges with equal starts keep their relative order, and it stops after a pass with
            // no swaps.
            if (0 == collection.Count)
            {
                return;
            }
            RangeAdvance rangeAdvance = null;
            bool isOrdered = true;
            for (int i = 0; i < collection.Count - 1; ++i)
            {
                isOrdered = true;
                for (int j = 0; j < collection.Count - i - 1; ++j)
                {
                    if (collection[j].StartFrame > collection[j + 1].StartFrame)
                    {
                        rangeAdvance = collection[j];
                        collection[j] = collection[j + 1];
                        collection[j + 1] = rangeAdvance;
                        isOrdered = false;
                    }
                }
                if (true == isOrdered)
                {
                    break;
                }
            }
        }
    }
}
