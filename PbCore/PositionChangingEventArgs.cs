/*
 * Cancelable event data for a window whose position is changing. It holds the window's top-left
 * and bottom-right screen points, both fixed at construction, and a ForcePoint that a handler can
 * set to a corrected position. Inheriting CancelEventArgs also gives handlers a Cancel flag to
 * set.
 */
using System.Windows;
using System.ComponentModel;

namespace PbCore
{
    /// <summary>
    /// ウィンドウ位置始動中イベント用データ
    /// </summary>
    internal class PositionChangingEventArgs : CancelEventArgs
    {
        private Point m_LeftTopPoint;
        private Point m_RightBottomPoint;
        /// <summary>
        /// Neither constructor sets this field, so it stays the default (0,0) until a handler
        /// assigns ForcePoint.
        /// </summary>
        private Point m_ForcePoint;

        /// <summary>
        /// ウィンドウ位置始動中イベント用データ生成
        /// </summary>
        /// <param name="left">ウィンドウ前面左枠位置</param>
        /// <param name="top">ウィンドウ前面上枠位置</param>
        /// <param name="right">ウィンドウ前面右枠位置</param>
        /// <param name="bottom">ウィンドウ前面下枠位置</param>
        public PositionChangingEventArgs(double left, double top, double right, double bottom)
            : this(new Point(left, top), new Point(right, bottom))
        {
        }

        /// <summary>
        /// ウィンドウ位置始動中イベント用データ生成
        /// </summary>
        /// <param name="leftTopPoint">ウィンドウ左上位置の座標</param>
        /// <param name="rightBottomPoint">ウィンドウ右下位置の座標</param>
        public PositionChangingEventArgs(Point leftTopPoint, Point rightBottomPoint)
        {
            // The double-based constructor pairs left with top and right with bottom before
            // arriving here. Point is a struct, so the stored copies do not follow later changes
            // to the caller's values.
            m_LeftTopPoint = leftTopPoint;
            m_RightBottomPoint = rightBottomPoint;
        }

        /// <summary>
        /// ウィンドウ前面左上位置座標(スクリーン座標)取得
        /// </summary>
        public Point LeftTopPoint
        {
            get
            {
                return m_LeftTopPoint;
            }
        }

        /// <summary>
        /// ウィンドウ前面右下位置座標(スクリーン座標)取得
        /// </summary>
        public Point RightBottomPoint
        {
            get
            {
                return m_RightBottomPoint;
            }
        }

        /// <summary>
        /// 強制位置座標設定、取得
        /// </summary>
        public Point ForcePoint
        {
            get
            {
                return m_ForcePoint;
            }
            set
            {
                m_ForcePoint = value;
            }
        }

    }
}
