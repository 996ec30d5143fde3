/*
 * Edits the Twitter ID and password in a caller's OptionData: the constructor fills the text
 * boxes, and only OK writes their text back into that same object.
 */
using System;
using System.Windows.Forms;
using Hiwitt.Utilities;
namespace Hiwitt.Forms {
    public class LoginForm : Form {
        private OptionData optionData;
        private Label label1;
        private Label label2;
        private TextBox txtBoxID;
        private TextBox txtBoxPassword;
        private Button btnOK;

        public LoginForm(OptionData optionData) {
            this.InitializeComponent();
            this.optionData = optionData;
            this.txtBoxID.Text = optionData.TwitterID;
            this.txtBoxPassword.Text = optionData.TwitterPassword;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            this.optionData.TwitterID = this.txtBoxID.Text;
            this.optionData.TwitterPassword = this.txtBoxPassword.Text;
            // Closes a form shown with ShowDialog; Enter triggers it too, since btnOK is the
            // AcceptButton.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBoxID = new System.Windows.Forms.TextBox();
            this.txtBoxPassword = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 20);
            this.label1.Text = "Twitter ID";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 20);
            this.label2.Text = "パスワード";
            // 
            // txtBoxID
            // 
            this.txtBoxID.Location = new System.Drawing.Point(108, 12);
            this.txtBoxID.Name = "txtBoxID";
            this.txtBoxID.Size = new System.Drawing.Size(160, 20);
            this.txtBoxID.TabIndex = 0;
            // 
            // txtBoxPassword
            // 
            this.txtBoxPassword.Location = new System.Drawing.Point(108, 42);
            this.txtBoxPassword.Name = "txtBoxPassword";
            this.txtBoxPassword.PasswordChar = '*';
            this.txtBoxPassword.Size = new System.Drawing.Size(160, 20);
            this.txtBoxPassword.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(188, 75);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(280, 115);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtBoxID);
            this.Controls.Add(this.txtBoxPassword);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "アカウント設定";
            this.ResumeLayout(false);

        }
    }
}
