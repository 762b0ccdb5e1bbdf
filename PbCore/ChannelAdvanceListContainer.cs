/*
 * Wraps an observable collection of IChannelAdvance items in the ChannelAdvanceList base and marks
 * that list as the Container kind through ListType.
 */
using System.Collections.ObjectModel;

using System.ComponentModel;

namespace PbCore
{
    /// <summary>
    /// ChannleAdvanceのList
    /// </summary>
    public class ChannelAdvanceListContainer : ChannelAdvanceList
    {
        public ChannelAdvanceListContainer(ObservableCollection<IChannelAdvance> list)
            : base(list)
        {
        }

        /// <summary>
        /// ChannleList型取得
        /// </summary>
        public override ChannelListEnum ListType
        {
            get
            {
                // A fixed value, so code that switches on ListType always treats this list as a
                // container.
                return ChannelListEnum.Container;
            }
        }

    }
}
