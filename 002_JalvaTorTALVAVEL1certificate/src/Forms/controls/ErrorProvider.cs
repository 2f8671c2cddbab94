using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalvaTor.TALVAVEL1_certificate.Forms.controls
{
    /// <summary>
    /// Провайдер ошибок формы: помнит отмеченные поля (HasErrors, IsErrorControl, ClearErrors),
    /// подсвечивает отмеченное поле цветом и показывает текст ошибки во всплывающей подсказке.
    /// Значок System.Windows.Forms.ErrorProvider не используется: под Mono он добавляется в
    /// Controls родителя и сдвигает ячейки TableLayoutPanel.
    /// Цвет поля задаёт SetErrorBackColor; поле без своего цвета получает последний заданный
    /// этому провайдеру цвет, а если цветов не задано — розовый. Одно поле могут отмечать
    /// несколько провайдеров (ошибка и предупреждение): исходный цвет возвращается, когда
    /// поле не отмечает ни один.
    /// </summary>
    public class ErrorProvider : Component, ISupportInitialize
    {
        private class Mark
        {
            public Color OriginalBackColor;
            public readonly List<ErrorProvider> Providers = new List<ErrorProvider>();
        }

        private static readonly ConditionalWeakTable<Control, Mark> marks = new ConditionalWeakTable<Control, Mark>();

        private readonly Dictionary<Control, Color> errorBackColors = new Dictionary<Control, Color>();
        private readonly Dictionary<Control, string> errors = new Dictionary<Control, string>();
        private readonly ToolTip toolTip = new ToolTip();
        private Color backColor = Color.FromArgb(255, 192, 192);

        public ErrorProvider(IContainer container)
        {
            container.Add(this);
        }

        public ContainerControl ContainerControl { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public void SetErrorBackColor(Control control, Color color)
        {
            errorBackColors[control] = color;
            backColor = color;
        }

        /// <summary>
        /// null или "" снимает отметку с поля.
        /// </summary>
        public void SetError(Control control, string value)
        {
            toolTip.SetToolTip(control, value);
            if (string.IsNullOrEmpty(value))
            {
                if (errors.Remove(control))
                    Unmark(control);
            }
            else
            {
                if (!errors.ContainsKey(control))
                    MarkBack(control);
                errors[control] = value;
            }
        }

        public bool HasErrors
        {
            get { return errors.Count > 0; }
        }

        public bool IsErrorControl(Control control)
        {
            return errors.ContainsKey(control);
        }

        public void ClearErrors()
        {
            foreach (Control control in new List<Control>(errors.Keys))
                SetError(control, null);
        }

        private Color GetErrorBackColor(Control control)
        {
            Color color;
            return errorBackColors.TryGetValue(control, out color) ? color : backColor;
        }

        private void MarkBack(Control control)
        {
            Mark mark = marks.GetOrCreateValue(control);
            if (mark.Providers.Count == 0)
                mark.OriginalBackColor = control.BackColor;
            mark.Providers.Add(this);
            control.BackColor = GetErrorBackColor(control);
        }

        private void Unmark(Control control)
        {
            Mark mark;
            if (!marks.TryGetValue(control, out mark))
                return;
            mark.Providers.Remove(this);
            control.BackColor = mark.Providers.Count == 0
                ? mark.OriginalBackColor
                : mark.Providers[mark.Providers.Count - 1].GetErrorBackColor(control);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
