using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.controls;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.WysiwygEditor
{
    /// <summary>
    /// Первая страница сертификата: шапка таблицы товаров (графы 6-11), строки товаров и место
    /// графы 12 внизу листа.
    /// </summary>
    public partial class Page1 : Page
    {
        public Page1(uint formMode, Certificate certificate, int pageNr, FrmWysiwygEditor owner)
            : this(formMode, certificate, pageNr, owner, true)
        {
        }

        /// <summary>
        /// withGrafa12 = false - лист без графы 12 (Page2).
        /// </summary>
        protected Page1(uint formMode, Certificate certificate, int pageNr, FrmWysiwygEditor owner, bool withGrafa12)
            : base(certificate, pageNr, owner)
        {
            InitializeComponent();

            // Строки распаковывают Tag владельца как uint.
            this.Tag = formMode;
            this.Size = new Size(page_width_px, page_height_px);
            tlpHeader.Height = Convert.ToInt32(table_header_height_inch * newGraphics.DpiY);
            pnlGrafa12.Visible = withGrafa12;
            pnlGrafa12.Height = withGrafa12 ? Convert.ToInt32(grafa12_height_inch * newGraphics.DpiY) : 0;
            table_height_px = page_height_px - page_padding_top_px - page_padding_bottom_px - tlpHeader.Height - pnlGrafa12.Height;

            this.Load += Page_Load;
        }

        public override void AddMacroString(CertificateItem item)
        {
            PlaceMacroString(item, msList.Count, true);
        }

        /// <summary>
        /// Новый товар - в конец документа, его строка - в конец страницы.
        /// </summary>
        public override void AddMacroString()
        {
            AddMacroString(owner.currentAction.AddNewItemForGui((Certificate)bsCertificate.DataSource));
        }

        public override void InsertMacroString(CertificateItem item, int idx)
        {
            PlaceMacroString(item, idx, true);
        }

        public override void InsertMacroString(CertificateItem item)
        {
            PlaceMacroString(item, 0, true);
        }

        public override void InsertMacroStringWithoutEvents(CertificateItem item)
        {
            PlaceMacroString(item, 0, false);
        }

        public override void InsertMacroStringEnd(CertificateItem item)
        {
            PlaceMacroString(item, msList.Count, true);
        }

        public override void InsertMacroStringEndWithoutEvents(CertificateItem item)
        {
            PlaceMacroString(item, msList.Count, false);
        }

        /// <summary>
        /// Строка по тексту получает свою высоту. Если страница переполнилась, последняя строка
        /// уменьшается на избыток и отдаёт не поместившийся текст (или весь товар) на следующую
        /// страницу.
        /// </summary>
        private void PlaceMacroString(CertificateItem item, int idx, bool withEvents)
        {
            MacroString macroString = new MacroString(this, item, (Certificate)bsCertificate.DataSource);
            if (withEvents)
                macroString.AttachMacroString(tlpHeader.ColumnStyles);
            else
                macroString.AttachMacroStringWithoutEvents(tlpHeader.ColumnStyles);

            msList.Insert(idx, macroString);
            RenderedTable();
            MacroStringUtils.SetHeightMacroStringByTextBound(macroString);

            if (withEvents && IsOverflow())
                msList[msList.Count - 1].AfterInsertNewMarcoString(pageNr, GetWholeTableHeight() - table_height_px);
        }

        /// <summary>
        /// Таблица показывает строки msList в их порядке; строки, ушедшие из msList (на другую
        /// страницу), из неё убираются.
        /// </summary>
        public override void RenderedTable()
        {
            flpTable.SuspendLayout();
            foreach (Control ctrl in flpTable.Controls.Cast<Control>().Where(c => !msList.Contains(c as MacroString)).ToList())
                flpTable.Controls.Remove(ctrl);
            for (int i = 0; i < msList.Count; i++)
            {
                msList[i].Margin = Padding.Empty;
                msList[i].Width = flpTable.ClientSize.Width;
                if (!flpTable.Controls.Contains(msList[i]))
                    flpTable.Controls.Add(msList[i]);
                flpTable.Controls.SetChildIndex(msList[i], i);
            }
            flpTable.ResumeLayout();
        }

        /// <summary>
        /// Редактор перерисовывает страницы после переноса строк: таблица перестраивается по msList.
        /// </summary>
        public override void Refresh()
        {
            RenderedTable();
            base.Refresh();
        }

        public override MacroString GetNextMacroString(MacroString macroString)
        {
            int idx = msList.IndexOf(macroString);
            if (idx >= 0 && idx < msList.Count - 1)
                return msList[idx + 1];
            return GetNextMacroString(pageNr);
        }

        /// <summary>
        /// Первая строка страницы, следующей за pageNr; null, если её нет или она пуста.
        /// </summary>
        public override MacroString GetNextMacroString(int pageNr)
        {
            Page nextPage = owner.GetPageByNr(pageNr + 1);
            if (nextPage == null || nextPage.IsEmpty())
                return null;
            return nextPage.msList[0];
        }

        public override MacroString GetPrevMacroString(MacroString macroString)
        {
            int idx = msList.IndexOf(macroString);
            if (idx > 0)
                return msList[idx - 1];
            return null;
        }

        public override void SetFocus()
        {
            if (msList.Count > 0)
                msList[0].Focus();
        }
    }
}
