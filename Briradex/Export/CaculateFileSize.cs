/*
 * Estimates export sizes from a duration in milliseconds. Each static method picks a per-second
 * video rate for the requested quality and adds the matching per-second audio rate. It then
 * multiplies that sum by the duration and divides by MESC to turn milliseconds into seconds. The
 * class holds no state and cannot be instantiated, so callers use the static methods directly.
 * Every result is in the same unit as the rate constants.
 */
namespace Briradex.Export
{
    using System;

    /// <summary>
    /// Pure static calculator. The constants below are per-second amounts, and each format pairs
    /// one audio constant with one or more video constants.
    /// </summary>
    internal class CaculateFileSize
    {//The file size = time(ms) * bitrate(bit) /1000 per second; 
        #region varables
        /// <summary>
        /// Applied last in every formula. Because millsec is a Double, this division is
        /// floating-point, so fractional seconds are kept.
        /// </summary>
        private const uint MESC = 1000;//1000 millisecond = 1 second;
        //Mpeg2 video quality 100 bit
        private const uint MPEG2_VIDEO_SIXMBPS = 625000;
        private const uint MPEG2_VIDEO_NINEMBPS = 1000000; 
        private const uint MPEG2_VIDEO_THREEEMBPS = 312500;
        private const uint MPEG2_AUDIO_STANDER = 32000;
        //Mpeg4 video quality 100 bit
        private const uint MPEG4_VIDEO_HIGHT = 96000;
        private const uint MPEG4_VIDEO_LOW = 48000;
        //MPEG4 AVC HP MP
        private const uint MPEG4_VIDEO_15M = 1875000;
        private const uint MPEG4_VIDEO_9M = 1125000;
        private const uint MPEG4_VIDEO_3M = 375000;
        //Mpeg4 audio quality 100 bit
        private const uint MPEG4_AUDIO_STANDER = 16000;
        //Mpeg2 HDV 1080i video quality 100 bit
        private const uint HDV1080i_VIDEO_STANDER = 3125000;
        private const uint HDV1080i_AUDIO_STANDER = 48000;
        //MVC quality 100 bit
        private const uint MVC_VIDEO_STANDER_28M = 4000000;
        private const uint MVC_AUDIO_STANDER = 32000;
        // AVCHD 1080i video quality 100 bit
        private const uint AVCHD1080_VIDEO_24M = 3000000;
        private const uint AVCHD1080_VIDEO_16M = 2000000;
        private const uint AVCHD1080_VIDEO_14M = 1750000;
        private const uint AVCHD1080_VIDEO_9M = 1125000;
        private const uint AVCHD1080_VIDEO_7M = 875000;
        private const uint AVCHD1080_VIDEO_5M = 625000;
        private const uint AVCHD1080_AUDIO_STANDER = 32000;
        #endregion

        /// <summary>
        /// Private so the class cannot be instantiated; every member is static.
        /// </summary>
        private CaculateFileSize()
        {
        }
        
        /// <summary>
        /// Convert the move time to the file size for export mpeg2
        /// </summary>
        /// <param name="videoQuality">mpeg2 video quality</param>
        /// <param name="millsec">Project length</param>
        /// <returns>caculated file size value</returns>
        public static Double ConvertToMpeg2(MPEG2Videoquality videoQuality, Double millsec)
        {
            // Stays 0 when videoQuality matches no case, because the switch has no default branch.
            Double fileSize = 0;
            switch(videoQuality)
            { 
                case MPEG2Videoquality.NINEMBPS:
                {
                    // Example: 2000 ms at NINEMBPS gives 2000 * (1000000 + 32000) / 1000 =
                    // 2064000.
                    fileSize = (Double)millsec * (MPEG2_VIDEO_NINEMBPS + MPEG2_AUDIO_STANDER) / MESC;
                    break;
                }
                case MPEG2Videoquality.SIXMBPS:
                {
                    fileSize = (Double)millsec * (MPEG2_VIDEO_SIXMBPS + MPEG2_AUDIO_STANDER) / MESC;
                    break;
                }
                case MPEG2Videoquality.THREEEMBPS:
                {
                    // All three MPEG-2 cases add the same audio rate, so only the video rate
                    // differs between tiers.
                    fileSize = (Double)millsec * (MPEG2_VIDEO_THREEEMBPS + MPEG2_AUDIO_STANDER) / MESC;
                    break;
                }
            }
            return fileSize;
        }

        /// <summary>
        /// Convert the move time to the file size for export mpeg4
        /// </summary>
        /// <param name="videoQuality">mpeg4 video quality</param>
        /// <param name="millsec">Project length</param>
        /// <returns>caculated file size value</returns>
        public static Double ConvertToMpeg4(MPEG4Videoquality videoQuality, Double millsec)
        {
            // Returns 0 for any quality that has no case below.
            Double fileSize = 0;
            switch (videoQuality)
            { 
                case MPEG4Videoquality.HIGHT:
                {
                    // Example: 1500 ms at HIGHT gives 1500 * (96000 + 16000) / 1000 = 168000.
                    fileSize = (Double)millsec * (MPEG4_VIDEO_HIGHT + MPEG4_AUDIO_STANDER) / MESC;
                    break;
                }
                case MPEG4Videoquality.LOW:
                {
                    fileSize = (Double)millsec * (MPEG4_VIDEO_LOW + MPEG4_AUDIO_STANDER) / MESC;
                    break;
                }

                // The AVC tiers share MPEG4_AUDIO_STANDER with HIGHT and LOW. Their rates equal
                // the MP4 rates the web upload exporter compares against.
                case MPEG4Videoquality.AVC_HP_15M:
                {
                    fileSize = (Double)millsec * (MPEG4_VIDEO_15M + MPEG4_AUDIO_STANDER) / MESC;
                    break;
                }
                case MPEG4Videoquality.AVC_MP_9M:
                {
                    fileSize = (Double)millsec * (MPEG4_VIDEO_9M + MPEG4_AUDIO_STANDER) / MESC;
                    break;
                }
                case MPEG4Videoquality.AVC_MP_3M:
                {
                    fileSize = (Double)millsec * (MPEG4_VIDEO_3M + MPEG4_AUDIO_STANDER) / MESC;
                    break;
                }
            }
            return fileSize;
        }

        /// <summary>
        /// Convert the move time to the file size for export MVC
        /// </summary>
        /// <param name="millsec">Project length</param>
        /// <returns>caculated file size value</returns>
        public static Double ConvertToMVC(Double millsec)
        {
            Double fileSize = 0;
            // One fixed rate, so the size grows linearly with duration: 1000 ms gives 4000000 +
            // 32000 = 4032000.
            fileSize = (Double)millsec * (MVC_VIDEO_STANDER_28M + MVC_AUDIO_STANDER) / MESC;
            return fileSize;
        }

        /// <summary>
        /// Convert the move time to the file size for export HDV 1080i
        /// </summary>
        /// <param name="millsec">Project length</param>
        /// <returns>caculated file size value</returns>
        public static Double ConvertToHDV1080i(Double millsec)
        {
            Double fileSize = 0;
            // Example: 1000 ms gives 3125000 + 48000 = 3173000.
            fileSize = (Double)millsec * (HDV1080i_VIDEO_STANDER + HDV1080i_AUDIO_STANDER) / MESC;
            return fileSize;
        }

        /// <summary>
        /// Uses the same formula as the other converters, over six AVCHD video tiers that share one
        /// audio rate. An unmatched quality returns 0.
        /// </summary>
        public static Double ConvertToAVCHD1080i(AVCHD1080iVideoquality videoQuality, Double millsec)
        {
            Double fileSize = 0;
            switch (videoQuality)
            {
                case AVCHD1080iVideoquality.HP5:
                    {
                        // Example: 4000 ms at HP5 gives 4000 * (625000 + 32000) / 1000 = 2628000.
                        fileSize = (Double)millsec * (AVCHD1080_VIDEO_5M + AVCHD1080_AUDIO_STANDER) / MESC;
                        break;
                    }
                case AVCHD1080iVideoquality.HP7:
                    {
                        fileSize = (Double)millsec * (AVCHD1080_VIDEO_7M + AVCHD1080_AUDIO_STANDER) / MESC;
                        break;
                    }
                case AVCHD1080iVideoquality.HP9:
                    {
                        fileSize = (Double)millsec * (AVCHD1080_VIDEO_9M + AVCHD1080_AUDIO_STANDER) / MESC;
                        break;
                    }
                case AVCHD1080iVideoquality.HP14:
                    {
                        fileSize = (Double)millsec * (AVCHD1080_VIDEO_14M + AVCHD1080_AUDIO_STANDER) / MESC;
                        break;
                    }
                case AVCHD1080iVideoquality.HP16:
                    {
                        fileSize = (Double)millsec * (AVCHD1080_VIDEO_16M + AVCHD1080_AUDIO_STANDER) / MESC;
                        break;
                    }
                case AVCHD1080iVideoquality.HP24:
                    {
                        // HP24 uses the highest rate, so it gives the largest estimate for any
                        // positive duration.
                        fileSize = (Double)millsec * (AVCHD1080_VIDEO_24M + AVCHD1080_AUDIO_STANDER) / MESC;
                        break;
                    }
            }
            return fileSize;
        }
    }
}
