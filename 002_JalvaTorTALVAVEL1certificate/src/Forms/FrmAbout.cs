using System.Reflection;
using System.Windows.Forms;

namespace JalvaTor.TALVAVEL1_certificate.Forms
{
    /// <summary>
    /// Окно "О программе": название и версия программы.
    /// </summary>
    public partial class FrmAbout : Form
    {
        public FrmAbout()
        {
            InitializeComponent();
            lbVersion.Text = "Версия " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
