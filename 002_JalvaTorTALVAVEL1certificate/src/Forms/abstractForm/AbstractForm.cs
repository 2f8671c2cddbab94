/*
 * Base class for the application's forms. Constructing any subclass first switches the current
 * thread's culture and UI culture to the configured culture, so later resource lookups on that
 * thread use it. It then creates a component container that Dispose releases. Subclasses implement
 * InitForm, and the mode constructor runs the parameterless one before storing the mode.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using log4net;

namespace JalvaTor.TALVAVEL1_certificate.Forms.abstractForm {
    /// <summary>
    /// 自定义所有窗体基类,目的设置窗体如控件默认名称,
    /// PS(默认的名称：this.Name=C#默认名称)问题：
    /// 方法[new Form]中的窗体Name不会应用；
    /// 方法[new FrmConfigSettings()]中的窗体Name会覆盖掉[base.Name]的窗体Name
    /// </summary>
    [TypeDescriptionProvider(typeof(System.Windows.Forms.Form))]
    public abstract class AbstractForm : Form {
        /// <summary>
        /// Created in InitializeComponent and disposed only when Dispose is called with disposing
        /// true.
        /// </summary>
        private IContainer components;

        protected ResourceManager localRm;
        /// <summary>
        /// 窗口模式
        /// <para>
        /// formMode=1，数据窗口
        /// </para>
        /// <para>
        /// formMode=0，其他窗口(主窗口，登录窗口,系统设置,帮助菜单,报表)
        /// </para>
        /// </summary>
        protected uint formMode = 0;
        
        /// <summary>
        /// 数据初始化抽象函数
        /// </summary>
        protected abstract void InitForm();

        /// <summary>
        /// 抽象窗口
        /// </summary>
        /// <remarks>
        /// 用于一些公共方法的初始化
        /// </remarks>
        public AbstractForm() {
			// Culture is set before anything else so that a subclass constructor, which runs after
			// this one, already loads its resources in that culture.
			SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
        }
        
        /// <summary>
        /// Chaining to this() means culture and components are set up before the mode is stored.
        /// </summary>
        public AbstractForm(uint formMode):this() {
            this.formMode = formMode;
        }
        
        /// <summary>
        /// 释放窗体的元件或组件
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 窗口控件初始化
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "AbstractForm";
        }

        /// <summary>
        /// 设定应用程序的默认区域性
        /// </summary>
        private void SetCultureInfo(string culture) {
            // An unknown culture name makes this constructor throw, which aborts construction of
            // the form.
            CultureInfo info = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = info;
            Thread.CurrentThread.CurrentUICulture = info;
        }
    }
}
