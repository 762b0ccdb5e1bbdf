using System.Windows;

namespace PreviewControls
{
    /// <summary>
    /// 坐标转换器接口
    /// </summary>
    interface ICenterPointFormater
    {
        /// <summary>
        /// 百分比价转换
        /// </summary>
        /// <param name="param">The param.</param>
        Point FormatePerPoint(PerPointToLeftPointItem param);

        /// <summary>
        /// 绝对值转换
        /// </summary>
        /// <param name="param">The param.</param>
        Point FormateThumbLeftPoint(LeftPointToPerPointItem param);
    }
}
