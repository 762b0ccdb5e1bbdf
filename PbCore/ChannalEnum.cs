#region Using directives


#endregion

namespace PbCore
{
    /// <summary>
    ///  ChannalEnum 列挙
    /// </summary>
    public enum ChannalEnum : ulong
    {
        /// <summary>
        /// ■Recommended 朝
        /// </summary>
        MCC_Recommended_Morning = 0x1,
        /// <summary>
        /// ■Recommended 昼
        /// </summary>
        MCC_Recommended_Noon = 0x2,
        /// <summary>
        /// ■Recommended 昼
        /// </summary>
        MCC_Recommended_Afternoon = 0x4,
        /// <summary>
        /// ■Recommended 夜
        /// </summary>
        MCC_Recommended_Night = 0x8,
        /// <summary>
        /// ■Recommended 深夜
        /// </summary>
        MCC_Recommended_Midnight = 0x10,
        /// <summary>
        /// ●FineDay
        /// </summary>
        MCC_FineDay = 0x20,
        /// <summary>
        /// ●RainyDay
        /// </summary>
        MCC_RainyDay = 0x40,
        /// <summary>
        /// ●Energized
        /// </summary>
        MCC_Energized = 0x80,
        /// <summary>
        /// ●SlowLife
        /// </summary>
        MCC_SlowLife = 0x100,
        /// <summary>
        /// ●Lounge
        /// </summary>
        MCC_Lounge = 0x200,
        /// <summary>
        /// ●Classical
        /// </summary>
        MCC_Classical = 0x400,
        /// <summary>
        /// ●Urban
        /// </summary>
        MCC_Urban = 0x800,
        /// <summary>
        /// ●Extreme
        /// </summary>
        MCC_Extreme = 0x1000,
        /// <summary>
        /// ●Ballad
        /// </summary>
        MCC_Ballad = 0x2000,
        /// <summary>
        /// ●Retro
        /// </summary>
        MCC_Retro = 0x4000,
        /// <summary>
        /// ●Acoustic
        /// </summary>
        MCC_Acoustic = 0x8000,
        /// <summary>
        /// ●Electronic
        /// </summary>
        MCC_Electronic = 0x10000,
        /// <summary>
        /// ●Instrumental
        /// </summary>
        MCC_Instrumental = 0x20000,
        /// <summary>
        /// ●Vocal
        /// </summary>
        MCC_Vocal = 0x40000,
        /// <summary>
        /// ●Good Morning
        /// </summary>
        MCC_GoodMorning = 0x80000,
        /// <summary>
        /// ●GoodNight
        /// </summary>
        MCC_GoodNight = 0x100000,
        /// <summary>
        /// ●PartyTime
        /// </summary>
        MCC_PartyTime = 0x200000,
        /// <summary>
        /// ●Housekeeping
        /// </summary>
        MCC_Housekeeping = 0x400000,
        /// <summary>
        /// ●Walking
        /// </summary>
        MCC_Walking = 0x800000,
        /// <summary>
        /// ●Running
        /// </summary>
        MCC_Running = 0x1000000,
        /// <summary>
        /// ●Meditation
        /// </summary>
        MCC_Meditation = 0x2000000,
        /// <summary>
        /// ●Spring Channel
        /// </summary>
        MCC_SpringChannel = 0x4000000,
        /// <summary>
        /// ●Summer Channel
        /// </summary>
        MCC_SummerChannel = 0x8000000,
        /// <summary>
        /// ●Autumn Channel
        /// </summary>
        MCC_AutumnChannel = 0x10000000,
        /// <summary>
        /// ●Winter Channel
        /// </summary>
        MCC_WinterChannel = 0x20000000,
        /// <summary>
        /// ●Merry Christmas
        /// </summary>
        MCC_MerryChristmas = 0x40000000,
        /// <summary>
        /// ●Explore
        /// </summary>
        MCC_Explore = 0x80000000,
        /// <summary>
        /// ●All
        /// </summary>
        MCC_All = MCC_Recommended_Morning | MCC_Recommended_Noon | MCC_Recommended_Afternoon | MCC_Recommended_Night | MCC_Recommended_Midnight |
                        MCC_FineDay | MCC_RainyDay | MCC_Energized | MCC_SlowLife | MCC_Lounge | MCC_Classical | MCC_Urban | MCC_Extreme | MCC_Ballad | MCC_Retro |
                        MCC_Acoustic | MCC_Electronic | MCC_Instrumental | MCC_Vocal | MCC_GoodMorning | MCC_GoodNight | MCC_PartyTime | MCC_Housekeeping | MCC_Walking | MCC_Running |
                        MCC_Meditation | MCC_SpringChannel | MCC_SummerChannel | MCC_AutumnChannel | MCC_WinterChannel | MCC_Explore,

        /// <summary>
        /// ◆New-pickup
        /// </summary>
        APP_NEW = 0x2000000000000000,


        /// <summary>
        /// ◆Favourites
        /// </summary>
        APP_FAVOURITES = 0x8000000000000000,

        /// <summary>
        /// ◆All
        /// </summary>
        APP_AND_MCC = 0xFFFFFFFFFFFFFFFF

    }
}
