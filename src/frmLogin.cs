using Newtonsoft.Json.Linq;
using System;
using System.Configuration;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Web;
using System.Security.Cryptography;
using belmeTec.ServiceRefereixvonia;
namespace belmeTec
{
    public partial class frmLogin : Form
    {
        private static string aeskey = "LOCAL_AES_KEY_PLACEHOLDER";

        public string imei;
        public string realimei;
        public string password;
        public string isRemeberMe;
        public string isAutoLogin;
        public string vip_overtime;
        private AppSettingsSection app;
        Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);


        public frmLogin()
        {
            InitializeComponent();

            app = configuration.AppSettings;

            checkBoxAutoLogin.Enabled = false;
            checkBoxRemeberMe.Enabled = false;

            labelVesion.Text = app.Settings["app_version"].Value.ToString();

            string get_ximei = app.Settings["app_set_imei"].Value.ToString();

            if (get_ximei.Equals(String.Empty))
            {
                txtImei.Text = "";
                txtPassword.Text = "";
            }
            else
            {
                txtImei.Text = aes64.AESDecrypt(app.Settings["app_set_imei"].Value.ToString(), aeskey);
                txtPassword.Text = aes64.AESDecrypt(app.Settings["app_set_password"].Value.ToString(), aeskey);

                if (app.Settings["app_set_remeberme"].Value.ToString().Equals("yes"))
                {
                    checkBoxRemeberMe.Checked = true;
                }
                else
                {
                    checkBoxRemeberMe.Checked = false;
                }

                if (app.Settings["app_set_autologin"].Value.ToString().Equals("yes"))
                {
                    checkBoxAutoLogin.Checked = true;
                }
                else
                {
                    checkBoxAutoLogin.Checked = false;
                }

            }
        }

        private void linkLabelReg_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("www.ixvonia.com/helpme.html");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                Environment.Exit(Environment.ExitCode);
            }
            catch (Exception)
            {
                Close();
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            imei = "";
            password = "";
            app.Settings["app_set_imei"].Value = imei.ToString();
            app.Settings["app_set_remeberme"].Value = "no";
            app.Settings["app_set_autologin"].Value = "no";
            app.Settings["app_set_password"].Value = password.ToString();
            configuration.Save(ConfigurationSaveMode.Modified);
            MessageBox.Show("退出账号成功!\r\n\r\n点击确定退出本程序", "布谷鸟基站", MessageBoxButtons.OK, MessageBoxIcon.Information);
            try
            {
                Application.Exit();
            }
            catch (Exception)
            {
                Close();
            }
        }

        private void frmLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                Application.Exit();
            }
            catch (Exception)
            {
                Close();
            }
        }

        private void linkLabelReg_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            frmRegNavi fm = new frmRegNavi();
            fm.Show();
        }

        private void linkLabelResetPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("www.ixvonia.com/modifyPassword.aspx");
        }

        private void linkLabelHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) 
        {
            System.Diagnostics.Process.Start("www.ixvonia.com");
        }

        public bool date_compare(String dateStr1, String dateStr2)
        {
            DateTime d1 = Convert.ToDateTime(dateStr1);
            DateTime d2 = Convert.ToDateTime(dateStr2);
            int result = DateTime.Compare(d1, d2);
            Boolean resultbool = false;
            if (result > 0)
            {
                resultbool = true;
            }
            else
            {
                resultbool = false;
            }
            return resultbool;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            imei = txtImei.Text.ToString().Replace("'","");
            password = txtPassword.Text.ToString().Replace("'", "");

            if (imei.Length <= 13 || imei.Length >= 16)
            {
                MessageBox.Show("IMEI输入错误,必须为15位", "布谷鸟基站", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtImei.Focus();
            } else 
            {

                if (checkBoxRemeberMe.Checked)
                {
                    isRemeberMe = "yes";
                }
                else 
                {
                    isRemeberMe = "no";
                }

                if (checkBoxAutoLogin.Checked)
                {
                    isAutoLogin = "yes";
                }
                else
                {
                    isAutoLogin = "no";
                }

                try
                {
                    string md = DateTime.Now.ToString("yyyyMMdd");
                    string loginKey = "KEY_PREFIX_PLACEHOLDER" + md;
                    string img_url = aes64.AesEncryptNew(imei.ToString(), loginKey.ToString());
                    ServiceSoapClient serviceSoapClient = new ServiceSoapClient();
                    string rtnAppReg = serviceSoapClient.pc_api_get_user_info_by_imei_password(img_url, imei, password);
                    JObject jo = JObject.Parse(rtnAppReg);
                    if (jo["status"].ToString().Equals("200"))
                    {
                        if (jo["cIsVip"].ToString().Equals("True")) 
                        {
                            if (jo["cVipOvertime"].ToString().Equals(String.Empty))
                            {
                                MessageBox.Show("抱歉，PC版本仅对会员开放，您可在手机APP内按提示购买激活码", "布谷鸟基站", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else 
                            {
                                if (date_compare(jo["cVipOvertime"].ToString(), jo["cServertime"].ToString()))
                                {
                                    realimei = imei;
                                    vip_overtime = jo["cVipOvertime"].ToString();
                                    app.Settings["app_set_imei"].Value = aes64.AESEncrypt(imei.ToString(), aeskey);
                                    app.Settings["app_set_remeberme"].Value = isRemeberMe.ToString();
                                    app.Settings["app_set_autologin"].Value = isAutoLogin.ToString();
                                    app.Settings["app_set_password"].Value = aes64.AESEncrypt(txtPassword.Text.ToString(), aeskey);

                                    app.Settings["app_set_face_fix"].Value = aes64.AESEncrypt(jo["cIsFaceFixMustVip"].ToString(), aeskey);
                                    app.Settings["app_set_cell_lot"].Value = aes64.AESEncrypt(jo["cIsCellLostSearchMustVip"].ToString(), aeskey);
                                    app.Settings["app_set_gps_convert"].Value = aes64.AESEncrypt(jo["cIsPcGpsConvertMustVip"].ToString(), aeskey);

                                    app.Settings["app_set_isshow_chatgpt"].Value = jo["cAndroidIsShowChatGPT"].ToString();

                                    app.Settings["app_set_cAndroidChatGPTPassword"].Value = jo["cAndroidChatGPTPassword"].ToString();
                                    
                                    string isOpenZeus = jo["isOpenZeus"].ToString();
                                    string zeusUrl = jo["cZeusUrl"].ToString();
                                    
                                    configuration.Save(ConfigurationSaveMode.Modified);

                                    frmMainIxvonia fm = new frmMainIxvonia(realimei.ToString(), password.ToString(), vip_overtime.ToString(),isOpenZeus,zeusUrl);
                                    this.Hide();
                                    fm.ShowDialog();
                                    this.Dispose();

                                }
                                else 
                                {
                                    MessageBox.Show("抱歉，您的会员已过期，可在手机APP内按提示购买激活码", "布谷鸟基站", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        } else 
                        {
                            MessageBox.Show("抱歉，PC版本仅对会员开放，您可在手机APP内按提示购买激活码", "布谷鸟基站", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        MessageBox.Show("抱歉，登录失败!\r\n账号或密码错误\n" + jo["msg"].ToString(), "布谷鸟基站", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("抱歉，登录失败!\r\n" + ex.ToString(), "布谷鸟基站", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
    }
}
