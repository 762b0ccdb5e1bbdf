/*
 * Hands out the center-point coordinate converter, typed only as the ICenterPointFormater
 * interface.
 */
using System.Windows;

namespace PreviewControls
{
    /// <summary>
    /// 坐标转换工厂类
    /// </summary>
    static class CenterPointFormaterFactory
    {
        /// <summary>
        /// 创建坐标转换器
        /// </summary>
        public static ICenterPointFormater CreateFormater()
        {
            ICenterPointFormater formater;
            // Each call builds a new PercentPointFormater; no instance is cached or shared between
            // callers.
            formater = new PercentPointFormater();
            return formater;
        }
    }
}
