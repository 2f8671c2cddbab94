using System;
using System.Windows.Forms;

namespace JalvaTor.TALVAVEL1_certificate.Forms.certificate
{
    /// <summary>
    /// Выбор видимых колонок списка сертификатов: правит owner.MainGridColumnVisible и
    /// применяет его через owner.RefreshMainGrid().
    /// </summary>
    public partial class FrmColumnVisible : Form
    {
        private readonly FrmCertificates owner;

        public FrmColumnVisible(FrmCertificates owner)
        {
            InitializeComponent();
            this.owner = owner;
            foreach (FrmCertificates._ColumnVisible column in owner.MainGridColumnVisible)
            {
                clbColumns.Items.Add(column.ColumnDisplayName, column.Visible);
            }
        }

        /// <summary>
        /// Хотя бы одна колонка должна остаться видимой: по первой видимой список раскрашивается.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (clbColumns.CheckedIndices.Count == 0)
            {
                MessageBox.Show(this, "Оставьте видимой хотя бы одну колонку.", "Предупреждение", MessageBoxButtons.OK);
                return;
            }
            for (int i = 0; i < owner.MainGridColumnVisible.Count; i++)
            {
                owner.MainGridColumnVisible[i].Visible = clbColumns.GetItemChecked(i);
            }
            owner.RefreshMainGrid();
            DialogResult = DialogResult.OK;
        }
    }
}
