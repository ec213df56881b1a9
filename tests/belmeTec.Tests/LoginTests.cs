using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace belmeTec.Tests
{
    public class LoginTests
    {
        [Fact]
        public void StartShowsVersionAndRestoresSavedAccount()
        {
            string key = (string)typeof(frmLogin).GetField("aeskey", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            using (new AppSettingsOverride("app_set_imei", aes64.AESEncrypt("866123456789012", key),
                "app_set_password", aes64.AESEncrypt("密码pass", key), "app_set_remeberme", "yes"))
            using (var form = new frmLogin())
            {
                Assert.Equal("866123456789012", FormDriver.Get<TextBox>(form, "txtImei").Text);
                Assert.Equal("密码pass", FormDriver.Get<TextBox>(form, "txtPassword").Text);
                Assert.Equal("4.2.1", FormDriver.Get<Label>(form, "labelVesion").Text);
                Assert.True(FormDriver.Get<CheckBox>(form, "checkBoxRemeberMe").Checked);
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
