/*
 * Channel list of type ALL, built over the given collection, whose display name comes from a
 * localized resource string.
 */
using System.Collections.ObjectModel;
using System.Text;

namespace PbCore
{
    /// <summary>
    /// 全チャンネル一覧
    /// </summary>
    public class MusicAllList : ChannelAdvanceList
    {
        /// <summary>
        /// オーバーライド
        /// </summary>
        public override ChannelListEnum ListType
        {
            get { return ChannelListEnum.ALL; }
        }

        public MusicAllList(ObservableCollection<IChannelAdvance> list) : base(list)
        {
            // The name is looked up once at construction, so it does not follow a later change of
            // resource language.
            this.Name = PbResource.StringLoader.GlobalStringLoader.GetString( "D_BGM_STR_10a_1" );
        }
    }
}
