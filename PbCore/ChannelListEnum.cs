#region Using directives


#endregion

namespace PbCore
{
    /// <summary>
    ///  ChannelListEnum 列挙
    /// </summary>
    public enum ChannelListEnum : int
    {
        /// <summary>
        /// ■Recommended 
        /// </summary>
        APP = 0x1,
        /// <summary>
        ///  MCC
        /// </summary>
        MCC = 0x2,
        /// <summary>
        ///  Channel
        /// </summary>
        ChannelALL = APP | MCC,

        /// <summary>
        ///  APP&amp;MCC
        /// </summary>
        ALL = 0x4,

        /// <summary>
        ///  ChannelAdvanceList 
        /// </summary>
        Container = 0x8

    }
}
