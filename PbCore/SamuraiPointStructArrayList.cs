using System.Collections;

namespace PbCore
{
    /// <summary>
    /// The scenes (SamuraiPointStruct) the Samurai content analysis found in a material, searched by the tray filter
    /// </summary>
    public class SamuraiPointStructArrayList : ArrayList
    {
        #region Methods

        /// <summary>
        /// True when a scene has a smiling face
        /// </summary>
        public bool IndexOfWidthTrueSmile()
        {
            // Every element is cast to SamuraiPointStruct, so an element of any other type throws
            // InvalidCastException.
            foreach (SamuraiPointStruct point in this)
            {
                if (point.IsSmile)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when a scene holding the point (milliseconds) has a smiling face
        /// </summary>
        public bool IndexOfWidthTrueSmileAndPoint(ulong point)
        {
            // The smile and the point must be in the same scene; a smile elsewhere in the material
            // does not count.
            foreach (SamuraiPointStruct scene in this)
            {
                if (scene.IsSmile && scene.Contains(point))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when a scene has people (isPeople) or voices (isSound) of the condition's bits
        /// </summary>
        public bool IndexOfWithOption(int condition, bool isPeople, bool isSound)
        {
            foreach (SamuraiPointStruct scene in this)
            {
                if (Matches(scene, condition, isPeople, isSound))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when a scene holding the point (milliseconds) has people (isPeople) or voices (isSound) of the condition's bits
        /// </summary>
        public bool IndexOfWithOptionAndPoint(int condition, ulong point, bool isPeople, bool isSound)
        {
            foreach (SamuraiPointStruct scene in this)
            {
                // Contains is tested first, so the option bits are looked at only for scenes
                // holding the point.
                if (scene.Contains(point) && Matches(scene, condition, isPeople, isSound))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool Matches(SamuraiPointStruct scene, int condition, bool isPeople, bool isSound)
        {
            // condition is a bit mask, and any shared bit matches: condition 3 matches an option
            // value of 2. With isPeople and isSound both false, no scene matches.
            return (isPeople && 0 < ((int)scene.PeopleOption & condition))
                || (isSound && 0 < ((int)scene.SoundOption & condition));
        }

        #endregion
    }
}
