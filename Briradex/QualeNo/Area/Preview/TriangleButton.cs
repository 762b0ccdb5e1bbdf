/*
 * Button subclass that only carries values for its control template or style to bind to: an image
 * for the normal state, one for the disabled state, and a flag for whether a context menu is open.
 * The class never reads these values itself. It registers them as dependency properties so they
 * can be bound, styled and animated.
 */
using System.Windows;
using System.Windows.Media;

namespace Briradex.QualeNo.Area.Preview
{
    public class TriangleButton : System.Windows.Controls.Button
    {
        /// <summary>
        /// Both image properties default to null and IsContextMenuOpen defaults to false. The
        /// registered names must match the CLR wrapper names for XAML to resolve them.
        /// </summary>
        private static DependencyProperty TriangleImageProperty = DependencyProperty.Register("TriangleImage", typeof(ImageSource), typeof(TriangleButton),
                                                                                              new PropertyMetadata(null));
        private static DependencyProperty DisableTriangleImageProperty = DependencyProperty.Register("DisableTriangleImage", typeof(ImageSource), typeof(TriangleButton),
                new PropertyMetadata(null));
        private static DependencyProperty IsContextMenuOpenProperty = DependencyProperty.Register("IsContextMenuOpen", typeof(bool), typeof(TriangleButton),
                new FrameworkPropertyMetadata(false));

        public ImageSource TriangleImage
        {
            get
            {
                return (ImageSource)GetValue(TriangleImageProperty);
            }
            set
            {
                // The wrapper skips SetValue when the getter already returns the value. Bindings
                // and XAML setters call SetValue directly and bypass this check.
                if ((ImageSource)GetValue(TriangleImageProperty) != value)
                {
                    SetValue(TriangleImageProperty, value);
                }
            }
        }

        public ImageSource DisableTriangleImage
        {
            get
            {
                return (ImageSource)GetValue(DisableTriangleImageProperty);
            }
            set
            {
                if ((ImageSource)GetValue(DisableTriangleImageProperty) != value)
                {
                    SetValue(DisableTriangleImageProperty, value);
                }
            }
        }

        public bool IsContextMenuOpen
        {
            get
            {
                return (bool)GetValue(IsContextMenuOpenProperty);
            }
            set
            {
                if ((bool)GetValue(IsContextMenuOpenProperty) != value)
                {
                    SetValue(IsContextMenuOpenProperty, value);
                }
            }
        }
    }
}
