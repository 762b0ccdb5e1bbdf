/*
 * Channel list of type ChannelALL, built over the given collection and named from a localized
 * resource string.
 */
using System.Collections.ObjectModel;
using System.Text;

namespace PbCore
{ 
    /// <summary>
    /// 「根」チャンネル一覧
    /// </summary>
    public class RootChannelList : ChannelAdvanceList
    {
        /// <summary>
        /// オーバーライド
        /// </summary>
        public override ChannelListEnum ListType
        {
            get { return ChannelListEnum.ChannelALL; }
        }

        public RootChannelList(ObservableCollection<IChannelAdvance> list) : base(list)
        {
            // The name is read from resources once, when the list is constructed.
            this.Name = PbResource.StringLoader.GlobalStringLoader.GetString("D_BGM_STR_10a_2");
        }
    }
}
