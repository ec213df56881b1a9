using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace belmeTec.Tests
{
    public class LoginTests
    {
        private static void SaveAccount(string imei, string password)
        {
            string key = (string)typeof(frmLogin).GetField("aeskey", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            configuration.AppSettings.Settings["app_set_imei"].Value = imei.Length == 0 ? string.Empty : aes64.AESEncrypt(imei, key);
            configuration.AppSettings.Settings["app_set_password"].Value = password.Length == 0 ? string.Empty : aes64.AESEncrypt(password, key);
            configuration.AppSettings.Settings["app_set_remeberme"].Value = imei.Length == 0 ? "no" : "yes";
            configuration.Save(ConfigurationSaveMode.Modified);
        }

        [Fact]
        public void StartShowsVersionAndRestoresSavedAccount()
        {
            SaveAccount("866123456789012", "密码pass");
            try
            {
                using (var form = new frmLogin())
                {
                    Assert.Equal("866123456789012", FormDriver.Get<TextBox>(form, "txtImei").Text);
                    Assert.Equal("密码pass", FormDriver.Get<TextBox>(form, "txtPassword").Text);
                    Assert.Equal("4.0", FormDriver.Get<Label>(form, "labelVesion").Text);
                    Assert.True(FormDriver.Get<CheckBox>(form, "checkBoxRemeberMe").Checked);
                }
            }
            finally
            {
                SaveAccount(string.Empty, string.Empty);
            }
        }

        [Fact]
        public void LoginRefusesWrongImeiAndNonMembers()
        {
            using (var form = new frmLogin())
            {
                TextBox imei = FormDriver.Get<TextBox>(form, "txtImei");
                imei.Text = "8661234567";
                Assert.Equal(new[] { "IMEI输入错误,必须为15位" }, FormDriver.AnswerMessageBoxes(() => FormDriver.Call(form, "btnLogin_Click")));

                imei.Text = "866123456789012";
                FormDriver.Get<TextBox>(form, "txtPassword").Text = "any";
                string answer = Assert.Single(FormDriver.AnswerMessageBoxes(() => FormDriver.Call(form, "btnLogin_Click")));
                Assert.StartsWith("抱歉，PC版本仅对会员开放", answer);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), open => open is frmMainIxvonia);
            }
        }

        [Fact]
        public void RegisterLinkOpensRegistrationWindow()
        {
            using (var form = new frmLogin())
            {
                FormDriver.Call(form, "linkLabelReg_LinkClicked_1", form, null);
                frmRegNavi navi = Application.OpenForms.OfType<frmRegNavi>().Single();
                Assert.True(navi.Visible);
                navi.Close();
            }
        }

        [Fact]
        public void MainWindowShowsAccountAndOpensWalletAnalysis()
        {
            using (var form = new frmMainIxvonia("866123456789012", "pw", "2027-06-30 00:00:00", "False", string.Empty))
            {
                Assert.Contains("866123456789012", FormDriver.Get<Label>(form, "labelAccount").Text);
                Assert.Contains("2027-06-30", FormDriver.Get<Label>(form, "labelVipOvertime").Text);

                bool opened = false;
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        foreach (frmBtcAnalysis analysis in Application.OpenForms.OfType<frmBtcAnalysis>().ToList())
                        {
                            opened = analysis.Modal;
                            analysis.Close();
                        }
                    };
                    timer.Start();
                    FormDriver.Call(form, "钱包分析ToolStripMenuItem_Click");
                    timer.Stop();
                }
                Assert.True(opened);
            }
        }
    }
}
