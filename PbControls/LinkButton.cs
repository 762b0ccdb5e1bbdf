/*
 * Builds one control template when the type is first used and gives it to each new LinkButton, so
 * the button draws only a TextBlock showing its Content, underlined, in blue under a hand cursor,
 * without a button frame.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace PbControls
{
    /// <summary>
    /// A button that looks like a hyperlink: its content as underlined blue text with the hand cursor.
    /// </summary>
    public class LinkButton : Button
    {
        private static readonly ControlTemplate LINK_TEMPLATE = CreateLinkTemplate();

        public LinkButton()
        {
            this.Template = LINK_TEMPLATE;
            this.Foreground = Brushes.Blue;
            this.Cursor = Cursors.Hand;
        }

        private static ControlTemplate CreateLinkTemplate()
        {
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            // Binding through TemplatedParent makes the text follow later changes to the button's
            // Content.
            text.SetBinding(TextBlock.TextProperty, new Binding("Content") { RelativeSource = RelativeSource.TemplatedParent });
            text.SetValue(TextBlock.TextDecorationsProperty, TextDecorations.Underline);

            ControlTemplate template = new ControlTemplate(typeof(LinkButton));
            template.VisualTree = text;
            // Sealing makes the template read-only, so the one static instance can be shared by
            // every button.
            template.Seal();
            return template;
        }
    }
}
