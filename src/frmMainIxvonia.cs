using System;
using System.Windows.Forms;

namespace belmeTec
{
    /// <summary>
    /// 会员登录后的主窗口：显示账号与会员到期时间，从菜单打开各个工具。
    /// </summary>
    public partial class frmMainIxvonia : Form
    {
        private readonly string imei;
        private readonly string password;
        private readonly string vipOvertime;
        private readonly string isOpenZeus;
        private readonly string zeusUrl;

        public frmMainIxvonia(string imei, string password, string vipOvertime, string isOpenZeus, string zeusUrl)
        {
            InitializeComponent();
            this.imei = imei;
            this.password = password;
            this.vipOvertime = vipOvertime;
            this.isOpenZeus = isOpenZeus;
            this.zeusUrl = zeusUrl;
            labelAccount.Text = "账号：" + imei;
            labelVipOvertime.Text = "会员到期时间：" + vipOvertime;
        }

        private void 钱包分析ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (frmBtcAnalysis fm = new frmBtcAnalysis())
            {
                fm.ShowDialog(this);
            }
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
