using System;
using System.Windows;


namespace PbCore
{
    /// <summary>
    /// Internal. ForcePosition may change leftTopPoint through ref, while rightBottomPoint is
    /// passed by value.
    /// </summary>
    interface ILimitPositon
    {
        /// <summary>
        /// 位置を確保する
        /// </summary>
        /// <param name="leftTopPoint">左上</param>
        /// <param name="rightBottomPoint">右下</param>
        /// <returns></returns>
        Boolean ForcePosition(ref Point leftTopPoint, Point rightBottomPoint);
    }
}
