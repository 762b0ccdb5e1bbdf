using System.Windows.Controls;
using System.Windows.Media;

namespace PbControls
{
    /// <summary>
    /// The heading (main instruction) text of a window or area: larger, dark blue text.
    /// </summary>
    public class MainInstructionTextBlock : TextBlock
    {
        private const double MAIN_INSTRUCTION_FONT_SIZE = 16;

        private static readonly Color MAIN_INSTRUCTION_COLOR = Color.FromRgb(0x00, 0x33, 0x99);

        public MainInstructionTextBlock()
        {
            this.FontSize = MAIN_INSTRUCTION_FONT_SIZE;
            this.Foreground = new SolidColorBrush(MAIN_INSTRUCTION_COLOR);
        }
    }
}
