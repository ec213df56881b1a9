using System;
using System.Windows.Forms;

namespace belmeTec
{
    /// <summary>
    /// 注册账号说明窗口：账号在手机 APP 内注册，帮助页面给出步骤。
    /// </summary>
    public partial class frmRegNavi : Form
    {
        public frmRegNavi()
        {
            InitializeComponent();
        }

        private void linkLabelHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("www.ixvonia.com/helpme.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开帮助页面：\r\n" + ex.Message, "注册账号", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
