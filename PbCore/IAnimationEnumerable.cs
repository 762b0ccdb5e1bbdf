using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// The parts of an extended video in the tray, listed from its head (AnimationEnumerableFactory)
    /// </summary>
    public interface IAnimationEnumerable : IEnumerable<IAnimation>
    {
    }
}
