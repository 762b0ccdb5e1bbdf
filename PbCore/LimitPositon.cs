/*
 * Keeps a window inside the work area by moving its top-left point. The point is scaled by the DPI
 * ratio and compared with the work area. It is pushed back inside and then scaled back by the
 * inverse ratio, and the method reports whether anything moved.
 */
using System.Windows;

namespace PbCore
{
    /// <summary>
    /// ウィンドウ位置制御接続クラス
    /// </summary>
    internal class LimitPositon : ILimitPositon
    {
        private WorkArea m_workArea;

        /// <summary>
        /// インスタンス生成
        /// </summary>
        public LimitPositon()
        {
           m_workArea = WorkArea.CreateInstance();
        }

        /// <summary>
        /// ウィンドウ位置強制修正
        /// </summary>
        /// <param name="leftTopPoint">ウィンドウ左上位置の座標(強制変更あり)</param>
        /// <param name="rightBottomPoint">ウィンドウ右下位置の座標</param>
        /// <returns>true;ウィンドウ位置が修正された false:ウィンドウ位置は変更されなかった</returns>
        public bool ForcePosition(ref Point leftTopPoint, Point rightBottomPoint)
        {

            bool result = false;

            ISystemInfo systemInfo = SystemInfoManager.CreateInstance();

            // Ratio of current to default DPI; for example, a DPIValue of 144 against a default of
            // 96 gives 1.5.
            double dpiRate = (double)systemInfo.DPIValue / (double)systemInfo.DefaultDPIValue;

            leftTopPoint.X = leftTopPoint.X * dpiRate;
            leftTopPoint.Y = leftTopPoint.Y * dpiRate;

            // Refreshes the work area bounds on every call, before RightBottom and TopLeft are
            // read.
            m_workArea.GetWorkArea();

            //右下座標制御
            if (rightBottomPoint.X > m_workArea.RightBottom.X)
            {
                // Moves the window left by the width of its overhang. rightBottomPoint is used as
                // passed in, without the DPI scaling applied to leftTopPoint.
                leftTopPoint.X = leftTopPoint.X - (rightBottomPoint.X - m_workArea.RightBottom.X);
                result = true;
            }

            if (rightBottomPoint.Y > m_workArea.RightBottom.Y)
            {
                leftTopPoint.Y = leftTopPoint.Y - (rightBottomPoint.Y - m_workArea.RightBottom.Y);
                result = true;
            }

            //左上座標制御
            if (leftTopPoint.X < m_workArea.TopLeft.X)
            {
                // The left and top limits are applied after the right and bottom shifts. So when a
                // window is wider or taller than the work area, its top-left edge is the one kept
                // inside.
                leftTopPoint.X = m_workArea.TopLeft.X;
                result = true;
            }

            if (leftTopPoint.Y < m_workArea.TopLeft.Y)
            {
                leftTopPoint.Y = m_workArea.TopLeft.Y;
                result = true;
            }

            // Inverts the ratio to return the point in the caller's units; with a ratio of 1.5, a
            // corrected X of 300 comes back as 200.
            dpiRate = 1.0 / dpiRate;
            leftTopPoint.X = leftTopPoint.X * dpiRate;
            leftTopPoint.Y = leftTopPoint.Y * dpiRate;

            return result;
        }
    }
}
