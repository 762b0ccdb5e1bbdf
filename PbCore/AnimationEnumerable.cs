/*
 * Enumerates the run of animation entries that sit next to a header entry in PbMaterialMgr's
 * material collection, either forward or backward. Each step moves one index and stops at a
 * collection edge or a still picture. It also stops at an animation whose Filename differs from
 * the header's and, going backward, at an OriginalAnimation entry. Every GetEnumerator call builds
 * a fresh enumerator that fetches the collection at that moment.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace PbCore
{
    /// <summary>
    /// Holds only the header and direction; all walking happens in the nested enumerator.
    /// </summary>
    class AnimationEnumerable : IAnimationEnumerable
    {
        private IAnimation m_header;
        private AnimationEnumerableDirection m_direction;

        public AnimationEnumerable(IAnimation header, AnimationEnumerableDirection direction)
        {
            m_header = header;
            m_direction = direction;
        }


        public IEnumerator<IAnimation> GetEnumerator()
        {
            return new AnimationEnumerator(m_header, m_direction);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new AnimationEnumerator(m_header, m_direction);
        }

        /// <summary>
        /// Cursor over the shared collection; m_current is a collection index, not a position
        /// within the run.
        /// </summary>
        class AnimationEnumerator : IEnumerator<IAnimation>
        {
            private int m_current;
            private MaterialAdvanceCollection m_collection;
            private IAnimation m_header;
            private AnimationEnumerableDirection m_direction;

            public AnimationEnumerator(IAnimation header, AnimationEnumerableDirection direction)
            {
                m_header = header;
                m_direction = direction;
                // Taken once per enumerator, so it reflects the collection at the time enumeration
                // starts.
                m_collection = PbMaterialMgr.GetMaterialCollection();
                Reset();
            }

            #region IEnumerator<Animation> 成員

            public IAnimation Current
            {
                get { return (IAnimation)m_collection[m_current]; }
            }

            #endregion

            #region IDisposable 成員

            public void Dispose()
            {
            }

            #endregion

            #region IEnumerator 成員

            object IEnumerator.Current
            {
                get { return m_collection[m_current]; }
            }

            /// <summary>
            /// Advances only if the next entry is an IAnimation with exactly the header's Filename
            /// (case-sensitive Equals). Since Reset starts on the header, foreach yields the
            /// entries after the header but not the header itself.
            /// </summary>
            private bool ForwardMoveNext()
            {
                if ((m_current + 1) == m_collection.Count)
                {
                    return false;
                }

                IMaterialAdvanceBase advance = m_collection[m_current + 1];
                if (advance is IStillPicture)
                {
                    return false;
                }
                else if (advance is IAnimation)
                {
                    IAnimation animation = advance as IAnimation;
                    if (animation.Filename.Equals(m_header.Filename))
                    {
                        ++m_current;
                        return true;
                    }

                    return false;

                }

                return false;
            }

            /// <summary>
            /// Steps to the previous entry under the same rules as forward, and also stops at an
            /// OriginalAnimation entry. That entry is never yielded, so a header of that type ends
            /// the backward walk before reaching itself.
            /// </summary>
            private bool BackwardMoveNext()
            {
                if ((m_current - 1) < 0)
                {
                    return false;
                }

                IMaterialAdvanceBase advance = m_collection[m_current - 1];
                if (advance is IStillPicture)
                {
                    return false;
                }
                else if (advance is IAnimation)
                {
                    IAnimation animation = advance as IAnimation;
                    if (AnimationExtendType.OriginalAnimation == animation.AnimationExtendType)
                    {
                        return false;
                    }

                    if (animation.Filename.Equals(m_header.Filename))
                    {
                        --m_current;
                        return true;
                    }

                    return false;
                }

                return false;
            }

            public bool MoveNext()
            {
                if (AnimationEnumerableDirection.Forward == m_direction)
                {
                    return ForwardMoveNext();
                }
                else
                {
                    return BackwardMoveNext();
                }
            }

            /// <summary>
            /// Forward starts at the header's index. Backward moves past the end of the run of
            /// entries sharing the header's Filename, compared ignoring case. Example: header at 2
            /// with 3 and 4 matching and 5 not gives m_current 5, so MoveNext yields 4, then 3,
            /// then 2.
            /// </summary>
            public void Reset()
            {
                m_current = m_collection.IndexOf((IMaterialAdvanceBase)m_header);

                if (m_direction == AnimationEnumerableDirection.Backward)
                {
                    for (int i = m_current; i < m_collection.Count; ++i)
                    {
                        if (!((IMaterialAdvanceBase)m_collection[i]).Filename.Equals(m_header.Filename, StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }

                        ++m_current;
                    }
                }

            }

            #endregion
        }
    }
}
