using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTor.TALVAVEL1_certificate.Forms.controls
{
    /// <summary>
    /// Поле ввода, показывающее подсказку (PromptText) серым, пока оно пустое и без фокуса.
    /// FocusSelect выделяет весь текст при входе в поле.
    /// </summary>
    public class PromptedTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;

        private string promptText = "";
        private Font promptFont;
        private Color promptForeColor = SystemColors.GrayText;

        public bool FocusSelect { get; set; }

        public string PromptText
        {
            get { return promptText; }
            set { promptText = value ?? ""; Invalidate(); }
        }

        public Font PromptFont
        {
            get { return promptFont ?? Font; }
            set { promptFont = value; Invalidate(); }
        }

        public Color PromptForeColor
        {
            get { return promptForeColor; }
            set { promptForeColor = value; Invalidate(); }
        }

        /// <summary>
        /// Mono's TextBox shows its own Undo/Cut/Copy menu instead of ContextMenuStrip until
        /// ContextMenu has been set; setting it to null lets the strip show.
        /// </summary>
        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            ContextMenu = null;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (FocusSelect)
                SelectAll();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Подсказка рисуется поверх пустого поля после его собственной отрисовки.
            if (m.Msg == WM_PAINT && Text.Length == 0 && !Focused && promptText.Length > 0)
            {
                using (Graphics g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, promptText, PromptFont, ClientRectangle, promptForeColor, BackColor,
                        TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.TextBoxControl);
                }
            }
        }
    }
}
