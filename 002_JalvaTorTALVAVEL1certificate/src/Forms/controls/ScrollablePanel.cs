using System.Windows.Forms;

namespace JalvaTor.TALVAVEL1_certificate.Forms.controls
{
    /// <summary>
    /// Панель с автопрокруткой, сообщающая о прокрутке отдельными событиями по направлению и
    /// о прокрутке колесом мыши. Позиция прокрутки доступна как положительные смещения.
    /// </summary>
    public class ScrollablePanel : Panel
    {
        private bool enableAutoScrollHorizontal;
        private bool enableAutoScrollVertical;

        public event ScrollEventHandler ScrollHorizontal;
        public event ScrollEventHandler ScrollVertical;
        public event MouseEventHandler ScrollMouseWheel;

        /// <summary>
        /// Горизонтальное смещение содержимого (0 — начало).
        /// </summary>
        public int AutoScrollHPos
        {
            get { return -AutoScrollPosition.X; }
            set { AutoScrollPosition = new System.Drawing.Point(value, AutoScrollVPos); }
        }

        /// <summary>
        /// Вертикальное смещение содержимого (0 — начало).
        /// </summary>
        public int AutoScrollVPos
        {
            get { return -AutoScrollPosition.Y; }
            set { AutoScrollPosition = new System.Drawing.Point(AutoScrollHPos, value); }
        }

        // Диапазон прокрутки задаёт размер содержимого (AutoScroll); эти значения только хранятся.
        public int AutoScrollHorizontalMinimum { get; set; }
        public int AutoScrollHorizontalMaximum { get; set; }
        public int AutoScrollVerticalMinimum { get; set; }
        public int AutoScrollVerticalMaximum { get; set; }

        /// <summary>
        /// Автопрокрутка включена, если разрешено хотя бы одно направление.
        /// </summary>
        public bool EnableAutoScrollHorizontal
        {
            get { return enableAutoScrollHorizontal; }
            set { enableAutoScrollHorizontal = value; AutoScroll = enableAutoScrollHorizontal || enableAutoScrollVertical; }
        }

        public bool EnableAutoScrollVertical
        {
            get { return enableAutoScrollVertical; }
            set { enableAutoScrollVertical = value; AutoScroll = enableAutoScrollHorizontal || enableAutoScrollVertical; }
        }

        // Полосы прокрутки показываются автопрокруткой по мере надобности; значения только хранятся.
        public bool VisibleAutoScrollHorizontal { get; set; }
        public bool VisibleAutoScrollVertical { get; set; }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            // Mono не заполняет ScrollOrientation (всегда HorizontalScroll); без горизонтальной
            // полосы прокрутка может быть только вертикальной.
            bool vertical = se.ScrollOrientation == ScrollOrientation.VerticalScroll || !HorizontalScroll.Visible;
            ScrollEventHandler handler = vertical ? ScrollVertical : ScrollHorizontal;
            if (handler != null)
                handler(this, se);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (ScrollMouseWheel != null)
                ScrollMouseWheel(this, e);
        }
    }
}
