/*
 * Shows how many certificates of the current workstation are in each status for a date range,
 * filtered by senders and goods. The filter expressions come from a new list action. Each is
 * filled from the form, and the manager returns a header and rows of status and count. A failure
 * is shown and logged, and the previous table stays as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.admin
{
    /// <summary>
    /// Статистика выданных сертификатов текущего АРМ по статусам за период; отбор по отправителям и
    /// товарам (по одному в строке, все или любой из них).
    /// </summary>
    public partial class FrmCertificateStat : Form
    {
        public FrmCertificateStat()
        {
            InitializeComponent();
            // The default period runs from the start of the current year to now.
            dtFrom.Value = DateUtil.BeginOfYear(DateTime.Now);
            dtTo.Value = DateTime.Now;
        }

        private static IList<string> Lines(TextBox textBox)
        {
            // Lines are trimmed and blank ones dropped, so an empty box gives an empty list.
            return textBox.Lines.Select(line => line.Trim()).Where(line => line.Length > 0).ToList();
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            IDictionary<string, Expression> expressions = new CertificateListAction().GetExpressions();
            expressions["Arm"].ExpValue = GlobalContextService.GetCurrentArm();
            // The picked dates are widened with BeginOfDay and EndOfDay, so choosing the same date
            // twice covers that whole day.
            expressions["IssuedFrom"].ExpValue = DateUtil.BeginOfDay(dtFrom.Value);
            expressions["IssuedTo"].ExpValue = DateUtil.EndOfDay(dtTo.Value);
            expressions["SenderList"].ExpValue = Lines(tbSenders);
            expressions["SenderListOr"].ExpValue = cbSendersOr.Checked;
            expressions["CertificateItem.Title"].ExpValue = Lines(tbGoods);
            expressions["CertificateItem.Title.Or"].ExpValue = cbGoodsOr.Checked;
            try
            {
                CertificateStat stat = CertificateManager.Instance.GetCertificateStat(expressions);
                lbHeader.Text = stat.BelmevelInfo + ", АРМ " + stat.Arm + ", выданы с " + stat.DateFrom + " по " + stat.DateTo;
                // The grid is cleared only after the statistics arrive, so an error keeps the old
                // rows.
                dgvStat.Rows.Clear();
                foreach (object[] row in stat.StatList)
                {
                    // Each row's first cell is the status and its second cell is the count.
                    dgvStat.Rows.Add(row[0], row[1]);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("message_error", "Не удалось получить статистику", ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
