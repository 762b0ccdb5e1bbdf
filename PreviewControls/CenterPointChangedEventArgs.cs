using System;
using System.Windows;
using Qualeno.DataSource.ProjectData;

namespace PreviewControls
{
    /// <summary>
    /// 媒体的位置信息
    /// </summary>
    public class CenterPointChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 新的位置
        /// </summary>
        private Point m_newPoint;

        /// <summary>
        /// 新的媒体(新点所对应的媒体)
        /// </summary>
        private IMaterial m_newMaterial;

        /// <summary>
        /// Initializes a new instance of the <see cref="CenterPointChangedEventArgs"/> class.
        /// </summary>
        /// <param name="newPoint">New point.</param>
        /// <param name="newMaterial">The new material.</param>
        public CenterPointChangedEventArgs(Point newPoint, IMaterial newMaterial)
        {
            // Point is a struct, so this stores a copy; later changes to the caller's variable do
            // not reach handlers.
            m_newPoint = newPoint;
            // The material is kept as passed, including null. Nothing here checks that it belongs
            // to the point.
            m_newMaterial = newMaterial;
        }

        /// <summary>
        /// Gets the new point.
        /// </summary>
        /// <value>The new point.</value>
        public Point NewPoint
        {
            get
            {
                return m_newPoint;
            }
        }

        /// <summary>
        /// Gets the new material.
        /// </summary>
        /// <value>The new material.</value>
        public IMaterial NewMaterial
        {
            get
            {
                return m_newMaterial;
            }
        }
    }
}
