using System.Collections.Generic;
using System.Collections;

namespace PreviewControls
{
    /// <summary>
    /// 快进速度接口
    /// </summary>
    interface IFastwardRate:IEnumerator, IEnumerable
    {
        /// <summary>
        /// Gets the rate.
        /// </summary>
        /// <value>The rate.</value>
        int Rate { get;}

        /// <summary>
        /// Gets or sets the direction.
        /// </summary>
        /// <value>The direction.</value>
        double Direction { get; set;}

        /// <summary>
        /// Gets the next rate.
        /// </summary>
        /// <value>The next rate.</value>
        IFastwardRate NextRate { get;}
    }
}
