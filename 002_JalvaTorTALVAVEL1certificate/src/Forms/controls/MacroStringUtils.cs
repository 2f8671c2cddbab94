/*
 * Sizes text fields inside a MacroString's tlpMain table from their text. It estimates a box's
 * pixel height as the number of lines times the height of one space in the box's font, plus the
 * border, which is the box's outer height minus its client height. The field lookups find a box by
 * its string Tag. SetHeightMacroStringByTextBound sets the whole control to the tallest of five
 * tagged fields. The IsFullText checks compare such heights against fixed limits, and
 * ContentsResizedOnTextChanged feeds measured heights to a ContentsResized handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace JalvaTor.TALVAVEL1_certificate.Forms.controls {
    public class MacroStringUtils {

        /// <summary>
        /// Text height limits in pixels; each IsFullText check is true only when the height is
        /// strictly above the limit, so 96 gives false and 97 gives true.
        /// </summary>
        private const int grafa1_text_height_px = 96;
        private const int grafa1_width_px = 348;
        private const int grafa2_text_height_px = 96;
        private const int grafa2_width_px = 348;

        private const int grafa3_text_height_px = 96;
        private const int grafa5_text_height_px = 96;

        public static bool IsFullTextGrafa1(int newHeight) {
            return newHeight > grafa1_text_height_px;
        }

        public static bool IsFullTextGrafa2(int newHeight) {
            return newHeight > grafa2_text_height_px;
        }
        public static bool IsFullTextGrafa3(int newHeight) {
            return newHeight > grafa3_text_height_px;
        }

        public static bool IsFullTextGrafa5(int newHeight) {
            return newHeight > grafa5_text_height_px;
        }

        /// <summary>
        /// Mono never raises RichTextBox.ContentsResized, so the handler gets it from TextChanged,
        /// with the measured content height. Like ContentsResized, this starts once the box has its
        /// window. Returns the raising handler, for other events that should raise it too.
        /// </summary>
        public static EventHandler ContentsResizedOnTextChanged(RichTextBox box, ContentsResizedEventHandler handler) {
            EventHandler raise = (sender, e) => {
                if (box.IsHandleCreated)
                    handler(box, new ContentsResizedEventArgs(new Rectangle(0, 0, box.Width, GetRichTextBoxHeight(box))));
            };
            box.TextChanged += raise;
            // With HandleCreated also raising, text assigned before the window existed, whose
            // TextChanged was skipped by the check above, is still reported once.
            box.HandleCreated += raise;
            return raise;
        }

        public static int GetRichTextBoxHeight(RichTextBox ctrl) {
            Font f = ctrl.Font;              //Get font
            int textLength = ctrl.Text.Length;     //Get Text len
            //Get num. of lines
            int lineCount;
            // This is the zero-based index of the line that holds the end of the text, hence the
            // +1 below; for example, text with two line breaks gives index 2, so 3 lines.
            int lineFromCharIndex = ctrl.GetLineFromCharIndex(textLength);
            //get extra height (height of rich text box - height of client area)
            int rtf_border_height = ctrl.Bounds.Height - ctrl.ClientSize.Height;
            //extra height +line height = total needed height
            lineCount = lineFromCharIndex + 1;
            // Worked example: a space 15 px high, 3 lines and a 4 px border give 15 * 3 + 4 = 49.
            float newHeight = TextRenderer.MeasureText(" ", f).Height * lineCount + rtf_border_height;
            return (int)newHeight;
        }


        /// <summary>
        /// Like GetRichTextBoxHeight, but takes a caller-chosen line count instead of counting
        /// lines, and accepts any TextBoxBase.
        /// </summary>
        public static int GetRichTextBoxHeightLines(TextBoxBase ctrl, int line_count)
        {
            Font f = ctrl.Font;              //Get font
            //get extra height (height of rich text box - height of client area)
            int rtf_border_height = ctrl.Bounds.Height - ctrl.ClientSize.Height;
            //extra height +line height = total needed height
            float newHeight = TextRenderer.MeasureText(" ", f).Height * line_count + rtf_border_height;
            return (int)newHeight;
        }

        public static int GetRichTextBoxHeightLines(MacroString ctrl, String fieldName, int line_count)
        {
            // The first matching control wins, and 0 is returned when no control matches; a Tag
            // that is not a string makes the cast throw.
            foreach (Control c in ctrl.tlpMain.Controls)
            {
                if ((c.Tag != null) && (((String)c.Tag).Equals(fieldName)) && (c is TextBoxBase))
                {
                    return GetRichTextBoxHeightLines((TextBoxBase)c, line_count);
                }
            }

            return 0;
        }

        public static int GetRichTextBoxHeight(MacroString ctrl, String fieldName) {
            foreach( Control c in ctrl.tlpMain.Controls) {
                // Unlike the line-count overload, this needs the exact RichTextBox type, so
                // subclasses and plain TextBoxes are skipped.
                if( (c.Tag != null) && (((string)c.Tag).Equals (fieldName)) && (c.GetType().Equals(typeof(RichTextBox))) ){
                    return GetRichTextBoxHeight((RichTextBox)c);
                }
            }

            return 0;
        }

        public static void SetHeightMacroStringByTextBound(MacroString ctrl) {
            int packageCountHeight = 0, titleHeight = 0,
                originHeight = 0, bruttoHeight = 0, documentHeight = 0;
            // Fields that are not found keep height 0, and if two boxes share a tag, the later one
            // overwrites the earlier.
            foreach( Control c in ctrl.tlpMain.Controls) {
                if( c.GetType().Equals(typeof(RichTextBox)) &&
                        c.Tag != null && !string.IsNullOrEmpty((string)c.Tag) ) {
                    if( ((string)c.Tag).Equals("PackageCount") ) {
                        packageCountHeight = GetRichTextBoxHeight((RichTextBox)c);
                    }
                    if( ((string)c.Tag).Equals("Title") ) {
                        titleHeight = GetRichTextBoxHeight((RichTextBox)c);
                    }
                    if( ((string)c.Tag).Equals("Origin") ) {
                        originHeight = GetRichTextBoxHeight((RichTextBox)c);
                    }
                    if( ((string)c.Tag).Equals("Brutto") ) {
                        bruttoHeight = GetRichTextBoxHeight((RichTextBox)c);
                    }
                    if( ((string)c.Tag).Equals("Documents") ) {
                        documentHeight = GetRichTextBoxHeight((RichTextBox)c);
                    }
                }
            }
            // The result is never below MinimumSize.Height; for example, heights 40, 70, 0, 55, 30
            // with a 50 minimum give 70.
            ctrl.Height = Math.Max(Math.Max(Math.Max(packageCountHeight, titleHeight), 
                Math.Max(originHeight, bruttoHeight)), Math.Max(documentHeight, ctrl.MinimumSize.Height));
        }

        /// <summary>
        /// Returns the Tag of the RichTextBox or TextBox (exact types only) with the largest font
        /// size, or an empty string if there are none; because of the strict comparison, a tie
        /// keeps the earlier control.
        /// </summary>
        public static string GetColumnNameMaximumHeightFont(MacroString ctrl) {
            string result = string.Empty;
            float maxHeight = 0;
            for (int i = 0; ctrl.tlpMain.Controls.Count > i; i++) {
                if (ctrl.tlpMain.Controls[i].GetType().Equals(typeof(RichTextBox)) || 
                    ctrl.tlpMain.Controls[i].GetType().Equals(typeof(System.Windows.Forms.TextBox))) {
                    if (ctrl.tlpMain.Controls[i].Font.Size > maxHeight) {
                        maxHeight = ctrl.tlpMain.Controls[i].Font.Size;
                        result = (string)ctrl.tlpMain.Controls[i].Tag;
                    }
                }
            }
            return result;
        }
    }
}
