namespace PbCore
{
    /// <summary>
    /// An aspect ratio, width to height (16:9, 4:3, 1:1)
    /// </summary>
    public class AspectEntry
    {
        private double m_Width;
        private double m_Height;

        public AspectEntry(int width, int height)
        {
            m_Width = width;
            // Stored as double so Aspect divides in floating point. 16:9 gives 1.777..., not 1.
            m_Height = height;
        }

        /// <summary>
        /// Width part of the ratio
        /// </summary>
        public double Width
        {
            get
            {
                return m_Width;
            }
        }

        /// <summary>
        /// Height part of the ratio
        /// </summary>
        public double Height
        {
            get
            {
                return m_Height;
            }
        }

        /// <summary>
        /// Width divided by height
        /// </summary>
        public double Aspect
        {
            get
            {
                // A height of 0 gives infinity (NaN for 0:0) rather than an exception.
                return m_Width / m_Height;
            }
        }

        /// <summary>
        /// Narrower than
        /// </summary>
        public static bool operator <(AspectEntry left, AspectEntry right)
        {
            // A null operand throws. Equal ratios, such as 4:3 and 8:6, are neither < nor >.
            return left.Aspect < right.Aspect;
        }

        /// <summary>
        /// Wider than
        /// </summary>
        public static bool operator >(AspectEntry left, AspectEntry right)
        {
            return left.Aspect > right.Aspect;
        }
    }
}
