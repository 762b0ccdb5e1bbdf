/*
 * Reports a drive's total space, total free space and caller-available space in bytes, and turns
 * byte counts into KB, MB, GB or TB figures rounded to one decimal. Each disk query reads a local
 * path through DriveInfo and a UNC path through DiskInfoManager.GetDiskFreeSpaceEx. It returns 0
 * when the drive is not ready or any step throws. The converters are independent of the queries:
 * callers pass a query result into one of them. Every converter drops to whole numbers once the
 * rounded value passes Flag.
 */
using System;
using System.IO;

namespace Briradex.Export
{
    /// <summary>
    /// 场所管理类
    /// </summary>
    class VMSDirectoryInfo
    {
        #region 常量定义

        /// <summary>
        /// These are binary divisors for the Convert methods, each 1024 times the one before, so
        /// ConvertToMB(1048576) gives 1.
        /// </summary>
        public const double KB = 1024;
        public const double MB = 1024 * 1024;
        public const double GB = 1024 * 1024 * 1024;
        /// <summary>
        /// The product is formed in Int64 because 1024 to the fourth power, 1099511627776, is
        /// beyond the Int32 range the smaller constants fit in.
        /// </summary>
        public const double TB = (Int64)1024 * 1024 * 1024 * 1024;
        /// <summary>
        /// 以下值是为了防止意外情况下，比如磁盘是1T时判断出来的会是0.9T(<1T)的情况。
        /// </summary>
        private const double Flag = 100;
 
        #endregion

        #region 构造、解析函数

        /// <summary>
        /// 构造函数
        /// </summary>
        private VMSDirectoryInfo()
        {
            
        }


        #endregion

        #region 取其他信息方法

        /// <summary>
        /// 获取磁盘的总空间
        /// </summary>
        /// <param name="path">磁盘驱动字母</param>
        public static double MGetDiskTotalSize(string path)
        {
            // Starts at 0, so a not-ready drive and a thrown exception both return 0, which
            // callers cannot tell apart from a real zero.
            double dSpace = 0;
            try
            {
                // Drive letters and roots go through DriveInfo, which does not accept UNC shares;
                // those take the second branch instead.
                if (!DiskInfoManager.IsUncPath(path))
                {
                    DriveInfo di = new DriveInfo(path);
                    // IsReady is false, for example, for an empty removable drive, where reading
                    // TotalSize would throw, so the size is not read.
                    if (di.IsReady)
                    {
                        dSpace = di.TotalSize;
                    }
                    else
                    {
                        dSpace = 0;
                    }
                }
                else
                {
                    long FreeBytesAvailable = 0;
                    long TotalNumberOfBytes = 0;
                    long TotalNumberOfFreeBytes = 0;
                    // Only the out value named TotalNumberOfBytes is kept; the other two are
                    // filled but not used here.
                    DiskInfoManager.GetDiskFreeSpaceEx(path, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes);

                    dSpace = TotalNumberOfBytes;
                }

            }
            catch 
            {
                // Any exception, such as an invalid drive name passed to the DriveInfo
                // constructor, yields 0 instead of propagating.
                dSpace = 0;
            }
            return dSpace;
        }

        /// <summary>
        /// 获取磁盘的总的空余空间
        /// </summary>
        /// <param name="path">磁盘驱动字母</param>
        public static double MGetDiskTotalFreeSpace(string path)
        {
            double dSpace = 0;
            try
            {
                if (!DiskInfoManager.IsUncPath(path))
                {
                    DriveInfo di = new DriveInfo(path);
                    if (di.IsReady)
                    {
                        // TotalFreeSpace counts every free byte on the volume, regardless of
                        // per-user quotas.
                        dSpace = di.TotalFreeSpace;
                    }
                    else
                    {
                        dSpace = 0;
                    }
                }
                else
                {
                    long FreeBytesAvailable = 0;
                    long TotalNumberOfBytes = 0;
                    long TotalNumberOfFreeBytes = 0;
                    DiskInfoManager.GetDiskFreeSpaceEx(path, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes);

                    // Takes the total free count, matching the DriveInfo.TotalFreeSpace branch
                    // above.
                    dSpace = TotalNumberOfFreeBytes;
                }

            }
            catch
            {
                dSpace = 0;
            }
            return dSpace;
        }

        /// <summary>
        /// 获取磁盘可用的空余空间
        /// </summary>
        /// <param name="path">磁盘驱动字母</param>
        public static double MGetDiskAvailableFreeSpace(string path)
        {
            // Unlike the two methods above, nothing reassigns dSpace on a not-ready drive or in
            // the catch; it simply keeps this initial 0.
            double dSpace = 0;
            try
            {
                if (!DiskInfoManager.IsUncPath(path))
                {
                    DriveInfo di = new DriveInfo(path);
                    if (di.IsReady)
                    {
                        // AvailableFreeSpace honours disk quotas, so it can be smaller than
                        // TotalFreeSpace.
                        dSpace = di.AvailableFreeSpace;
                    }
                }
                else
                {
                    long FreeBytesAvailable = 0;
                    long TotalNumberOfBytes = 0;
                    long TotalNumberOfFreeBytes = 0;
                    DiskInfoManager.GetDiskFreeSpaceEx(path, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes);

                    // FreeBytesAvailable is the quota-aware counterpart of TotalNumberOfFreeBytes,
                    // matching the DriveInfo branch.
                    dSpace = FreeBytesAvailable;
                }
            }
            catch
            {

            }
            return dSpace;
        }

        #endregion

        #region 计算

        /// <summary>
        /// 转换成TB
        /// </summary>
        /// <param name="dByte">大小，单位B</param>
        /// <returns></returns>
        public static double ConvertToTB(double dByte)
        {
            // The division happens before the try, so the catch covers only the rounding steps.
            double dValue = dByte / TB;
            double dTB = 0;
            try
            {
                // Math.Round sends midpoints to the even neighbour, so 1.25 TB becomes 1.2, not
                // 1.3.
                dTB = Math.Round(dValue, 1);
                // Past 100 the decimal is dropped: 150.46 rounds to 150.5 and then, again
                // half-to-even, to 150.
                if (dTB > Flag)
                {
                    dTB = Math.Round(dTB);
                }
                return dTB;
            }
            catch (Exception)
            {
                return dTB;
            }
        }

        /// <summary>
        /// 转换成GB
        /// </summary>
        /// <param name="dByte">大小，单位B</param>
        /// <returns></returns>
        public static double ConvertToGB(double dByte)
        {
            double dValue = dByte / GB;
            double dGB = 0;
            try
            {
                // Scaling by 10, taking the ceiling and dividing by 10 rounds up to one decimal:
                // 1.25 GB becomes 12.5, then 13, then 1.3.
                dValue *= 10;
                dGB = Math.Ceiling(dValue);
                dGB /= 10;
                // Above 100 the value is rounded up again to a whole number: 150.25 becomes
                // 1502.5, then 1503, then 150.3, then 151.
                if (dGB > Flag)
                {
                    dGB = Math.Ceiling(dGB);
                }
                return dGB;
            }
            catch (Exception)
            {
                return dGB;
            }
        }

        /// <summary>
        /// 转换成GB
        /// </summary>
        /// <param name="dByte">大小，单位B</param>
        /// <returns></returns>
        public static double ConvertToGBReduce(double dByte)
        {
            double dValue = dByte / GB;
            double dGB = 0;
            try
            {
                // These are the same steps as ConvertToGB but with Floor, so the size rounds down:
                // 1.25 GB becomes 12.5, then 12, then 1.2.
                dValue *= 10;
                dGB = Math.Floor(dValue);
                dGB /= 10;
                // Above 100 the remaining decimal is cut off, so 150.3 becomes 150.
                if (dGB > Flag)
                {
                    dGB = Math.Floor(dGB);
                }
                return dGB;
            }
            catch (Exception)
            {
                return dGB;
            }
        }
        /// <summary>
        /// 转换成MB
        /// </summary>
        /// <param name="dByte">大小，单位B</param>
        /// <returns></returns>
        public static double ConvertToMB(double dByte)
        {
            double dValue = dByte / MB;
            double dMB = 0;
            try
            {
                // The rounding matches ConvertToTB: 1536000 bytes is 1.4648 MB and becomes 1.5.
                dMB = Math.Round(dValue, 1);
                if (dMB > Flag)
                {
                    dMB = Math.Round(dMB);
                }
                return dMB;
            }
            catch (Exception)
            {
                return dMB;
            }
        }

        /// <summary>
        /// 转换成KB
        /// </summary>
        /// <param name="dByte">大小，单位B</param>
        /// <returns></returns>
        public static double ConvertToKB(double dByte)
        {
            double dValue = dByte / KB;
            double dKB = 0;
            try
            {
                // Midpoints go to the even neighbour, as in ConvertToMB: 2304 bytes is exactly
                // 2.25 KB and becomes 2.2.
                dKB = Math.Round(dValue, 1);
                if (dKB > Flag)
                {
                    dKB = Math.Round(dKB);
                }
                return dKB;
            }
            catch (Exception)
            {
                return dKB;
            }
        }
        #endregion
    }
}
