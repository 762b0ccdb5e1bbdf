/*
 * Rounds a time point to the nearest multiple of 1000 ticks. A remainder of exactly 500 rounds
 * down.
 */
namespace PbCore
{
    /// <summary>
    /// 报点格式管理器，负责将输入的伪（即移花接木后的）时间点转化为自然轴时间点
    /// 当前报点是取零处理
    /// </summary>
    public class MarkPointFormater : IMarkPointFormater 
    {
        /// <summary>
        /// 取整界限：500(时间刻度)
        /// </summary>
        private const ulong LIMIT_VALUE = 500;
        /// <summary>
        /// 步长：1000(时间刻度)
        /// </summary>
        private const ulong STEP_VALUE = 1000;

        /// <summary>
        /// 将输入的伪时间点转化为自然轴时间点
        /// </summary>
        /// <param name="point">输入伪时间点</param>
        /// <returns>输出自然轴时间点</returns>
        public ulong FormatePoint(ulong point)
        {
            ulong mod = point % STEP_VALUE;
            // Only a remainder above 500 rounds up. Examples: 1501 gives mod 501, so the result is
            // 2000; 1500 gives mod 500, so the result is 1000; 2499 gives 2000.
            if (mod > LIMIT_VALUE)
            {
                return point / STEP_VALUE * STEP_VALUE + STEP_VALUE;
            }
            else
            {
                return point / STEP_VALUE * STEP_VALUE;
            }
        }
    }
}
