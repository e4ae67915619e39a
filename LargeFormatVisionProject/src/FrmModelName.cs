using System;
using System.Drawing;
using System.Windows.Forms;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// 设置模板名称
    /// </summary>
    public class FrmModelName : Form
    {
        /// <summary>
        /// Public so the caller can read the entered name after ShowDialog returns OK. Enter
        /// triggers Yes and Esc triggers Cancel.
        /// </summary>
        public TextBox textBox1;
        private Button btnYes;
        private Button btnCancel;

        public FrmModelName(LanguageConfig MyLangConfig, Configure MConfig)
        {
            InitializeComponent();
            this.Text = MyLangConfig.FModelName_FrmModelName;
            btnYes.Text = MyLangConfig.FModelName_YesButton;
            btnCancel.Text = MyLangConfig.FModelName_CancelButton;
            this.BackColor = Color.FromArgb(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.btnYes = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.textBox1.Location = new Point(20, 20);
            this.textBox1.Size = new Size(260, 25);
            this.btnYes.DialogResult = DialogResult.OK;
            this.btnYes.Location = new Point(40, 60);
            this.btnYes.Size = new Size(90, 30);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(170, 60);
            this.btnCancel.Size = new Size(90, 30);
            this.ClientSize = new Size(300, 105);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
