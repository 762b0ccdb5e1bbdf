/*
 * Picks the comparer used to sort a list by matching the sort description's property name against
 * a fixed set of names, and hands the whole description to that comparer's GetInstance.
 */
using System.Collections;
using System.ComponentModel;

namespace PbCore
{
    internal static class ComparerFactory
    {
        public static IComparer ComparerGenerator(SortDescription sortDescription)
        {
            switch (sortDescription.PropertyName)
            {
                case "ShortFileName":
                    return ShortFileNameComparer.GetInstance(sortDescription);
                case "FullFileName":
                    return FullFileNameComparer.GetInstance(sortDescription);
                case "RecorderTicks":
                    return RecordTimeComparer.GetInstance(sortDescription);
                case "Timelength":
                    return LengthComparer.GetInstance(sortDescription);
                case "PrioritySortPath":
                    return PriorityComparer.GetInstance(sortDescription);
                case "Size":
                    return SizeComparer.GetInstance(sortDescription);
                case "Status":
                    return SamuraiStatusComparer.GetInstance(sortDescription);
                case "PresentationTime":
                    return PresentationTimeComparer.GetInstance(sortDescription);
                // Unknown property names, and a null name, fall through to here, so sorting by a
                // property not listed above orders by full file name.
                default:
                    return FullFileNameComparer.GetInstance(sortDescription);
            }
        }
    }
}
