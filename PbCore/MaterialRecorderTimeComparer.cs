/*
 * Orders materials by their recorded timestamp, breaking ties first by short file name and then by
 * file path. Each argument is cast to the project-data material type, so any other implementation
 * throws InvalidCastException.
 */
using System;

namespace PbCore
{
    public class MaterialRecorderTimeComparer : IMaterialComparer
    {
        private const int BIG   =  1;
        private const int SMALL = -1;

        #region Implement Interface IMaterialComparer

        public int Compare(IMaterialAdvanceBase leftMaterial, IMaterialAdvanceBase rightMaterial)
        {
            // Timestamps are parsed with the current culture; an unparseable string throws
            // FormatException instead of producing an order.
            DateTime leftTime  = DateTime.Parse(((Qualeno.DataSource.ProjectData.IMaterial)leftMaterial).DateTime);
            DateTime rightTime = DateTime.Parse(((Qualeno.DataSource.ProjectData.IMaterial)rightMaterial).DateTime);

            if (leftTime.Ticks == rightTime.Ticks)
            {
                int result = IFRecorderTimeEquals(ShortFileNameConverter.GetShortFileName(((Qualeno.DataSource.ProjectData.IMaterial)leftMaterial).Filename),
                                                  ShortFileNameConverter.GetShortFileName(((Qualeno.DataSource.ProjectData.IMaterial)rightMaterial).Filename));
                // File path is consulted only when short names tie, e.g. equal times and names in
                // different folders order by folder path.
                if (result == 0)
                {
                    result = IFShortFileNameEquals(ShortFileNameConverter.GetFilePath(((Qualeno.DataSource.ProjectData.IMaterial)leftMaterial).Filename),
                                                   ShortFileNameConverter.GetFilePath(((Qualeno.DataSource.ProjectData.IMaterial)rightMaterial).Filename));
                }
                return result;
            }
            else if (leftTime.Ticks > rightTime.Ticks)
                return BIG;

            return SMALL;      
        }
        
        #endregion 

        #region Private Method

        /// <summary>
        /// Culture-sensitive string comparison whose result may be any negative or positive value,
        /// unlike the ±1 returned for differing times.
        /// </summary>
        private int IFRecorderTimeEquals(string leftFileName, string rightFileName)
        {
            return string.Compare(leftFileName, rightFileName);
        }

        private int IFShortFileNameEquals(string leftFilePath, string rightFilePath)
        {
            return string.Compare(leftFilePath, rightFilePath);
        }

        #endregion
    }
}
