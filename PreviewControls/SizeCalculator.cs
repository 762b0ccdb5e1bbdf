using PbCore;
using System.Windows;

namespace PreviewControls
{
    /// <summary>
    /// 窗体大小计算器
    /// </summary>
    class SizeCalculator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SizeCalculator"/> class.
        /// </summary>
        public SizeCalculator()
        {
        }

        /// <summary>
        /// Gets the size of the mask.
        /// </summary>
        /// <param name="ImageVisualSize">Size of the image visual.</param>
        /// <param name="ImageAspect">The image aspect.</param>
        /// <param name="MovieAspect">The movie aspect.</param>
        public Size GetMaskSize(Size ImageVisualSize,AspectEntry ImageAspect,AspectEntry MovieAspect)
        {
            // Starts at 0 x 0; every branch below overwrites both sides.
            Size MaskSize = new Size(0, 0);
            // 比较宽高比
            if (ImageAspect < MovieAspect)
            {
                // 画面高
                MaskSize.Height = ImageVisualSize.Height;
                // The height fits the view and the width follows the movie aspect. For example,
                // height 400 with Aspect 1.5 gives width 600.
                MaskSize.Width = ImageVisualSize.Height * MovieAspect.Aspect;
            }
            else if (ImageAspect > MovieAspect)
            {
                // 画面宽
                MaskSize.Width = ImageVisualSize.Width;
                // The width fits the view. For example, width 800 with Aspect 2 gives height 400.
                MaskSize.Height = ImageVisualSize.Width / MovieAspect.Aspect;
            }
            else
            {
                // 显示画面和素材比例完全相同
                MaskSize.Width = ImageVisualSize.Width;
                // Uses the aspect's Width and Height rather than Aspect. For example, view width
                // 800 with 16 by 9 gives height 450.
                MaskSize.Height = ImageVisualSize.Width * MovieAspect.Height / MovieAspect.Width;
            }
            return MaskSize;
        }
    }
}
