/*
 * Wraps an IMelody and replaces only its end point. Type and BeginPoint are read from the wrapped
 * melody, while EndPoint returns the value given to the constructor.
 */
using System;

using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    /// <summary>
    /// 連続メロディー(IChannelAdvance)
    /// </summary>
    public class MelodyAdvance : IMelodyAdvance, IMelody
    {
        private IMelody m_melody;
        private ulong m_endPoint;

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a melody with a
        /// replaced end point.
        /// </summary>
        internal MelodyAdvance(IMelody melody, ulong endpoint)
        {
            m_melody = melody;
            m_endPoint = endpoint;
        }

        /// <summary>
        /// メロディのタイプ
        /// </summary>
        public MelodyTypeEnum Type
        {
            get
            {
                return m_melody.Type;
            }
        }

        /// <summary>
        /// メロディの再生開始点
        /// </summary>
        public ulong BeginPoint
        {
            get
            {
                return m_melody.BeginPoint;
            }
        }

        /// <summary>
        /// メロディの再生終了点
        /// </summary>
        public ulong EndPoint
        {
            get
            {
                return m_endPoint;
            }
        }
    }
}
