/*
 * Measures how wide text will be drawn, for fitting labels into controls. It uses two methods:
 * GDI+ MeasureString on a temporary WinForms control's Graphics, which returns whole pixels, and
 * WPF FormattedText built from an element's font family, size, flow direction and brush, which
 * returns a double. GetSubStringWithWidth relies on the GDI+ default-font measurement to shorten a
 * string that does not fit, ending it with the omission suffix. Button and window widths share one
 * private helper, which falls back to a freshly created default Control when given null. The class
 * holds no state between calls.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using System.Globalization;

namespace PbCore
{
    public class CharWidthConverter
    {
        #region 定数定義

        /// <summary>
        /// Suffix added to shortened text; its width is counted in every trial measurement, so the
        /// returned string fits with the suffix included.
        /// </summary>
        private const string ID_OMIT = "...";

        #endregion

         /// <summary>
        /// 指定文字列から、指定ボタンサイズに
        ///     収まる文字数を取得する
        /// </summary>
        /// <param name="str"></param>
        /// <param name="controlWidth"></param>
        /// <returns></returns>
        public static string GetSubStringWithWidth(string str, double controlWidth)
        {
            int strWidth = 0;
            strWidth = GetCharWidth(str);

            // Only strings wider than controlWidth are cut; a string whose measured width is equal
            // to or below it is returned unchanged.
            if (strWidth > controlWidth)
            {
                // Grows a prefix one character at a time and measures prefix plus suffix; the
                // first length i that overflows means i-1 characters is the longest prefix that
                // fits. For example, if "AB..." fits but "ABC..." does not, i is 3 and "AB..." is
                // returned; if even one character plus the suffix overflows, i is 1 and only the
                // suffix is returned. Each step measures the whole prefix again with a new
                // Graphics.
                for (int i = 1; i <= str.Length; i++)
                {
                    if (GetCharWidth(str.Substring(0, i) + ID_OMIT) > controlWidth)
                    {
                        return str.Substring(0, i - 1) + ID_OMIT;
                    }
                }
            }

            // Reached when the full string already fits, or when no prefix plus suffix overflowed
            // during the loop.
            return str;
        }

        /// <summary>
        /// 文字列の長さ取得
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static int GetCharWidth(string text)
        {
            // The throwaway Control only supplies a screen Graphics; the control, the Graphics and
            // the font are all disposed when the block ends. The font copies the family and size
            // of the system default font.
            using (System.Windows.Forms.Control ctrl = new System.Windows.Forms.Control())
            using (System.Drawing.Graphics g = ctrl.CreateGraphics())
            using (System.Drawing.Font font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, System.Drawing.SystemFonts.DefaultFont.Size))
            {
                // The int cast truncates toward zero, so a measured width of 42.8 becomes 42.
                return (int)g.MeasureString(text, font).Width;
            }
        }

        /// <summary>
        /// 文字列の長さ取得
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static int GetCharWidth(string text, System.Drawing.FontFamily fontFamily, float emSize)
        {
            // Same measurement as the default-font overload, but with the caller's font family and
            // em size.
            using (System.Windows.Forms.Control ctrl = new System.Windows.Forms.Control())
            using (System.Drawing.Graphics g = ctrl.CreateGraphics())
            using (System.Drawing.Font font = new System.Drawing.Font(fontFamily, emSize))
            {
                return (int)g.MeasureString(text, font).Width;
            }
        }

        /// <summary>
        /// 指定Runオブジェクトの文字長を取得する
        /// </summary>
        /// <param name="run"></param>
        /// <returns></returns>
        public static double GetRunWidth(Run run)
        {
            // A null run measures as zero width.
            if( null == run )
            {
                return 0d;
            }

            // Only the family name is passed on, so the run's weight, style and stretch are not
            // part of the measurement.
            Typeface typeFace = new System.Windows.Media.Typeface(run.FontFamily.Source);
            // Uses the current UI culture rather than anything taken from the run itself.
            FormattedText formatText = new FormattedText(run.Text, CultureInfo.CurrentUICulture, run.FlowDirection, typeFace, run.FontSize, run.Foreground);

            // Width is in WPF device-independent units as a double, not the truncated int that
            // GetCharWidth returns.
            return formatText.Width;
        }

        /// <summary>
        /// 指定textを表示するTextBlockオブジェクトの文字長を取得する
        /// </summary>
        /// <param name="textblock"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static double GetTextBlockWidth(TextBlock textblock, string text)
        {
            // A null TextBlock gives zero, whereas a null Button or Window falls back to default
            // control settings.
            if (null == textblock)
            {
                return 0d;
            }

            // The caller's text is measured, not textblock.Text; only the font settings come from
            // the TextBlock.
            Typeface typeFace = new System.Windows.Media.Typeface(textblock.FontFamily.Source);
            FormattedText formatText = new FormattedText(text,
                                                         CultureInfo.CurrentUICulture,
                                                         textblock.FlowDirection,
                                                         typeFace,
                                                         textblock.FontSize,
                                                         textblock.Foreground);

            return formatText.Width;
        }

        /// <summary>
        /// 指定textを表示するButtonオブジェクトの文字長を取得する
        /// </summary>
        /// <param name="button"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static double GetButtonWidth(Button button, string text)
        {
            return GetControlTextWidth(button, text);
        }

        /// <summary>
        /// Windowオブジェクトのタイトルバー文字長を取得する
        /// </summary>
        /// <param name="window"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static double GetWindowWidth(Window window, string text)
        {
            return GetControlTextWidth(window, text);
        }

        /// <summary>
        /// Shared by GetButtonWidth and GetWindowWidth; it measures the given text with the
        /// control's font family, size, flow direction and foreground.
        /// </summary>
        private static double GetControlTextWidth(Control control, string text)
        {
            if (null == control)
            {
                // With no control, the text is still measured, using a new Control's default font
                // settings.
                return GetDefaultTextWidth(text); ;
            }

            Typeface typeFace = new System.Windows.Media.Typeface(control.FontFamily.Source);
            FormattedText formatText = new FormattedText(text,
                                                         CultureInfo.CurrentUICulture,
                                                         control.FlowDirection,
                                                         typeFace,
                                                         control.FontSize,
                                                         control.Foreground);

            return formatText.Width;
        }

        private static double GetDefaultTextWidth(string text)
        {
            // A new Control that is not in any visual tree, so FontFamily, FontSize, FlowDirection
            // and Foreground hold their property defaults.
            Control control = new Control();

            Typeface typeFace = new System.Windows.Media.Typeface(control.FontFamily.Source);
            FormattedText formatText = new FormattedText(text,
                                                         CultureInfo.CurrentUICulture,
                                                         control.FlowDirection,
                                                         typeFace,
                                                         control.FontSize,
                                                         control.Foreground);

            return formatText.Width;
        }
    }
}
