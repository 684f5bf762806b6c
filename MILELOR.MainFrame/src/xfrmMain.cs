/*
 * Main window built from two panels that fill the form: login (account, password, captcha image)
 * and user (scan, test, password change, logout). ShowState shows one and hides the other, based
 * on CookieCommon's login state, after a login or logout. The captcha image is fetched on
 * construction, on clicking it and after logout. Scan and test open modal dialogs that are
 * disposed once they close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using MILELOR.ViewModel.Http;

namespace MILELOR.MainFrame
{
    /// <summary>
    /// The main window: login with the captcha, then scanning, the test form, the password
    /// change and logout.
    /// </summary>
    public class xfrmMain : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraEditors.GroupControl grpLogin;
        private DevExpress.XtraEditors.GroupControl grpUser;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.TextBox txtAccount;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.PictureBox picCode;
        private DevExpress.XtraEditors.SimpleButton sbLogin;
        private System.Windows.Forms.Label lblUser;
        private DevExpress.XtraEditors.SimpleButton sbScan;
        private DevExpress.XtraEditors.SimpleButton sbTest;
        private System.Windows.Forms.Label lblOldPwd;
        private System.Windows.Forms.TextBox txtOldPwd;
        private System.Windows.Forms.Label lblNewPwd;
        private System.Windows.Forms.TextBox txtNewPwd;
        private DevExpress.XtraEditors.SimpleButton sbChangePwd;
        private DevExpress.XtraEditors.SimpleButton sbLogout;

        public xfrmMain()
        {
            InitializeComponent();
            RefreshCode();
        }

        private void InitializeComponent()
        {
            this.grpLogin = new DevExpress.XtraEditors.GroupControl();
            this.grpUser = new DevExpress.XtraEditors.GroupControl();
            this.lblAccount = new System.Windows.Forms.Label();
            this.txtAccount = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.picCode = new System.Windows.Forms.PictureBox();
            this.sbLogin = new DevExpress.XtraEditors.SimpleButton();
            this.lblUser = new System.Windows.Forms.Label();
            this.sbScan = new DevExpress.XtraEditors.SimpleButton();
            this.sbTest = new DevExpress.XtraEditors.SimpleButton();
            this.lblOldPwd = new System.Windows.Forms.Label();
            this.txtOldPwd = new System.Windows.Forms.TextBox();
            this.lblNewPwd = new System.Windows.Forms.Label();
            this.txtNewPwd = new System.Windows.Forms.TextBox();
            this.sbChangePwd = new DevExpress.XtraEditors.SimpleButton();
            this.sbLogout = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grpLogin)).BeginInit();
            this.grpLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpUser)).BeginInit();
            this.grpUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCode)).BeginInit();
            this.SuspendLayout();
            // 
            // grpLogin
            // 
            this.grpLogin.Controls.Add(this.lblAccount);
            this.grpLogin.Controls.Add(this.txtAccount);
            this.grpLogin.Controls.Add(this.lblPassword);
            this.grpLogin.Controls.Add(this.txtPassword);
            this.grpLogin.Controls.Add(this.lblCode);
            this.grpLogin.Controls.Add(this.txtCode);
            this.grpLogin.Controls.Add(this.picCode);
            this.grpLogin.Controls.Add(this.sbLogin);
            this.grpLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpLogin.Name = "grpLogin";
            this.grpLogin.ShowCaption = false;
            this.grpLogin.Visible = true;
            // 
            // lblAccount
            // 
            this.lblAccount.Location = new System.Drawing.Point(20, 23);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(70, 24);
            this.lblAccount.Text = "账号";
            // 
            // txtAccount
            // 
            this.txtAccount.Location = new System.Drawing.Point(90, 20);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.Size = new System.Drawing.Size(200, 24);
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(20, 63);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(70, 24);
            this.lblPassword.Text = "密码";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(90, 60);
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(200, 24);
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(20, 103);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(70, 24);
            this.lblCode.Text = "验证码";
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(90, 100);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(100, 24);
            // 
            // picCode
            // 
            this.picCode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picCode.Location = new System.Drawing.Point(200, 96);
            this.picCode.Name = "picCode";
            this.picCode.Size = new System.Drawing.Size(90, 32);
            this.picCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picCode.TabStop = false;
            this.picCode.Click += new System.EventHandler(this.picCode_Click);
            // 
            // sbLogin
            // 
            this.sbLogin.Location = new System.Drawing.Point(90, 145);
            this.sbLogin.Name = "sbLogin";
            this.sbLogin.Size = new System.Drawing.Size(200, 32);
            this.sbLogin.Text = "登录";
            this.sbLogin.Click += new System.EventHandler(this.sbLogin_Click);
            // 
            // grpUser
            // 
            this.grpUser.Controls.Add(this.lblUser);
            this.grpUser.Controls.Add(this.sbScan);
            this.grpUser.Controls.Add(this.sbTest);
            this.grpUser.Controls.Add(this.lblOldPwd);
            this.grpUser.Controls.Add(this.txtOldPwd);
            this.grpUser.Controls.Add(this.lblNewPwd);
            this.grpUser.Controls.Add(this.txtNewPwd);
            this.grpUser.Controls.Add(this.sbChangePwd);
            this.grpUser.Controls.Add(this.sbLogout);
            this.grpUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpUser.Name = "grpUser";
            this.grpUser.ShowCaption = false;
            this.grpUser.Visible = false;
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(20, 20);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(270, 24);
            // 
            // sbScan
            // 
            this.sbScan.Location = new System.Drawing.Point(20, 50);
            this.sbScan.Name = "sbScan";
            this.sbScan.Size = new System.Drawing.Size(100, 32);
            this.sbScan.Text = "扫描";
            this.sbScan.Click += new System.EventHandler(this.sbScan_Click);
            // 
            // sbTest
            // 
            this.sbTest.Location = new System.Drawing.Point(140, 50);
            this.sbTest.Name = "sbTest";
            this.sbTest.Size = new System.Drawing.Size(100, 32);
            this.sbTest.Text = "测试";
            this.sbTest.Click += new System.EventHandler(this.sbTest_Click);
            // 
            // lblOldPwd
            // 
            this.lblOldPwd.Location = new System.Drawing.Point(20, 103);
            this.lblOldPwd.Name = "lblOldPwd";
            this.lblOldPwd.Size = new System.Drawing.Size(70, 24);
            this.lblOldPwd.Text = "原密码";
            // 
            // txtOldPwd
            // 
            this.txtOldPwd.Location = new System.Drawing.Point(90, 100);
            this.txtOldPwd.PasswordChar = '*';
            this.txtOldPwd.Name = "txtOldPwd";
            this.txtOldPwd.Size = new System.Drawing.Size(200, 24);
            // 
            // lblNewPwd
            // 
            this.lblNewPwd.Location = new System.Drawing.Point(20, 143);
            this.lblNewPwd.Name = "lblNewPwd";
            this.lblNewPwd.Size = new System.Drawing.Size(70, 24);
            this.lblNewPwd.Text = "新密码";
            // 
            // txtNewPwd
            // 
            this.txtNewPwd.Location = new System.Drawing.Point(90, 140);
            this.txtNewPwd.PasswordChar = '*';
            this.txtNewPwd.Name = "txtNewPwd";
            this.txtNewPwd.Size = new System.Drawing.Size(200, 24);
            // 
            // sbChangePwd
            // 
            this.sbChangePwd.Location = new System.Drawing.Point(20, 180);
            this.sbChangePwd.Name = "sbChangePwd";
            this.sbChangePwd.Size = new System.Drawing.Size(100, 32);
            this.sbChangePwd.Text = "修改密码";
            this.sbChangePwd.Click += new System.EventHandler(this.sbChangePwd_Click);
            // 
            // sbLogout
            // 
            this.sbLogout.Location = new System.Drawing.Point(140, 180);
            this.sbLogout.Name = "sbLogout";
            this.sbLogout.Size = new System.Drawing.Size(100, 32);
            this.sbLogout.Text = "注销";
            this.sbLogout.Click += new System.EventHandler(this.sbLogout_Click);
            // 
            // xfrmMain
            // 
            this.AcceptButton = this.sbLogin;
            this.ClientSize = new System.Drawing.Size(320, 230);
            this.Controls.Add(this.grpUser);
            this.Controls.Add(this.grpLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "xfrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "发票扫描抵扣";
            ((System.ComponentModel.ISupportInitialize)(this.grpLogin)).EndInit();
            this.grpLogin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpUser)).EndInit();
            this.grpUser.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picCode)).EndInit();
            this.ResumeLayout(false);
        }

        private void RefreshCode()
        {
            // The old image is disposed only after the box shows the new one, so the box never
            // holds a disposed image.
            Image old = this.picCode.Image;
            this.picCode.Image = CookieCommon.GetCodeImage();
            if (old != null)
            {
                old.Dispose();
            }
        }

        private void ShowState()
        {
            bool login = CookieCommon.IsUserIdentity();
            this.lblUser.Text = "当前用户：" + CookieCommon.GetUserIdentity().Value;
            this.grpUser.Visible = login;
            this.grpLogin.Visible = !login;
            // Enter triggers login only while the login panel shows.
            this.AcceptButton = login ? null : this.sbLogin;
        }

        private void picCode_Click(object sender, EventArgs e)
        {
            RefreshCode();
        }

        private void sbLogin_Click(object sender, EventArgs e)
        {
            string errorMessage;
            var vm = new LoginRequestViewModel { yhZh = this.txtAccount.Text, yhMm = this.txtPassword.Text, yzm = this.txtCode.Text };
            // On failure the message is shown and all fields keep their text.
            if (!CookieCommon.Login(vm, out errorMessage))
            {
                XtraMessageBox.Show(errorMessage);
                return;
            }
            // Password and captcha are cleared after a success; the account stays.
            this.txtPassword.Text = "";
            this.txtCode.Text = "";
            ShowState();
        }

        private void sbScan_Click(object sender, EventArgs e)
        {
            using (var form = new xfrmScan())
            {
                form.ShowDialog(this);
            }
        }

        private void sbTest_Click(object sender, EventArgs e)
        {
            using (var form = new xfrmTest())
            {
                form.ShowDialog(this);
            }
        }

        private void sbChangePwd_Click(object sender, EventArgs e)
        {
            string msgs;
            // The new password is passed first here; both fields clear only on success, and the
            // message shows either way.
            if (CookieCommon.ChangePwd(this.txtNewPwd.Text, this.txtOldPwd.Text, out msgs))
            {
                this.txtOldPwd.Text = "";
                this.txtNewPwd.Text = "";
            }
            XtraMessageBox.Show(msgs);
        }

        private void sbLogout_Click(object sender, EventArgs e)
        {
            // After logout the login panel returns with a new captcha image.
            CookieCommon.Clear();
            ShowState();
            RefreshCode();
        }
    }
}
