using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalvaTor.TALVAVEL1_certificate.Forms.controls
{
    /// <summary>
    /// ErrorProvider, который помнит отмеченные поля (HasErrors, IsErrorControl, ClearErrors) и,
    /// кроме значка, подсвечивает поле заданным цветом (SetErrorBackColor). Одно поле могут
    /// отмечать несколько провайдеров (ошибка и предупреждение): исходный цвет поля
    /// возвращается, когда его не отмечает ни один.
    /// </summary>
    public class ErrorProvider : System.Windows.Forms.ErrorProvider, ISupportInitialize
    {
        private class Mark
        {
            public Color OriginalBackColor;
            public readonly List<ErrorProvider> Providers = new List<ErrorProvider>();
        }

        private static readonly ConditionalWeakTable<Control, Mark> marks = new ConditionalWeakTable<Control, Mark>();

        private readonly Dictionary<Control, Color> errorBackColors = new Dictionary<Control, Color>();
        private readonly Dictionary<Control, string> errors = new Dictionary<Control, string>();

        public ErrorProvider(IContainer container)
            : base(container)
        {
        }

        public void SetErrorBackColor(Control control, Color color)
        {
            errorBackColors[control] = color;
        }

        /// <summary>
        /// null или "" снимает отметку с поля.
        /// </summary>
        public new void SetError(Control control, string value)
        {
            base.SetError(control, value ?? "");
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
            Clear();
        }

        private void MarkBack(Control control)
        {
            if (!errorBackColors.ContainsKey(control))
                return;
            Mark mark = marks.GetOrCreateValue(control);
            if (mark.Providers.Count == 0)
                mark.OriginalBackColor = control.BackColor;
            mark.Providers.Add(this);
            control.BackColor = errorBackColors[control];
        }

        private void Unmark(Control control)
        {
            Mark mark;
            if (!errorBackColors.ContainsKey(control) || !marks.TryGetValue(control, out mark))
                return;
            mark.Providers.Remove(this);
            control.BackColor = mark.Providers.Count == 0
                ? mark.OriginalBackColor
                : mark.Providers[mark.Providers.Count - 1].errorBackColors[control];
        }
    }
}
