/*
 * Keeps a picture either strongly, so it stays in memory, or only through a weak reference the
 * garbage collector may clear. The weak reference is made in both modes, so WeakImage can always
 * be read. IsWeakImage tells which mode is in effect from whether a strong reference is held.
 */
using System;
using System.Windows.Media;

namespace Qualeno.DataSource.ProjectData
{
    /// <summary>A picture of a material</summary>
    public class ThumbnailImage : IThumbnailImage
    {
        #region Fields
        private ImageSource m_StrongImage;
        private readonly WeakReference m_WeakImage;
        #endregion

        #region Constructor
        /// <summary>Holds the picture strongly, or only weakly when isWeak</summary>
        public ThumbnailImage(ImageSource image, bool isWeak)
        {
            m_WeakImage = new WeakReference(image);
            if (!isWeak)
            {
                m_StrongImage = image;
            }
        }
        #endregion

        #region IThumbnailImage Members
        public bool IsWeakImage
        {
            get { return null == m_StrongImage; }
        }

        public ImageSource StrongImage
        {
            get { return m_StrongImage; }
            // Setting null makes IsWeakImage true and a picture makes it false, while WeakImage
            // still refers to the picture given at construction.
            set { m_StrongImage = value; }
        }

        public WeakReference WeakImage
        {
            get { return m_WeakImage; }
        }
        #endregion
    }
}
