using System;
using System.Drawing;
using System.Windows.Forms;
using RenveBex;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// 搜索区域设置：X/Y起点、X/Y间距、区域宽高、行列数和Y向居中（像素），关闭时写回串口传入的模板参数或配置
    /// </summary>
    public class FrmMatchRegSetting : Form
    {
        private LanguageConfig MyLangConfig;
        //视野参数、配置界面对象
        private Configure myParam;
        //串口通信时，单个模板的视野参数
        private SerialModelParamIn myParamS;
        //是否串口传入时的参数列表
        private bool IsSerial;

        //X起点、Y起点、X间距、Y间距、区域宽、区域高、行数、列数
        private NumericUpDown[] UDValues = new NumericUpDown[8];
        private Label[] lblValues = new Label[8];
        private CheckBox chkYCenter;
        private Button btnOK;

        public FrmMatchRegSetting(ref Configure InputConfig, ref SerialModelParamIn ModelParam, ref LanguageConfig LConfig, double Scale, bool IsSerial)
        {
            // InitializeComponent must run first. It fills lblValues and UDValues, which
            // LoadLanguageText and SetValues index.
            InitializeComponent();
            this.IsSerial = IsSerial;
            myParam = InputConfig;
            myParamS = ModelParam;
            MyLangConfig = LConfig;
            LoadLanguageText();
            BackColor = Color.FromArgb(myParam.O_ColorR, myParam.O_ColorG, myParam.O_ColorB);
            //串口传入时显示该模板的区域，否则显示配置中的区域
            if (IsSerial)
                SetValues(myParamS.M_nOffsetX, myParamS.M_nOffsetY, myParamS.M_nIntervalX, myParamS.M_nIntervalY, myParamS.M_nRegWidth,
                    myParamS.M_nRegHeight, myParamS.M_nRowNum, myParamS.M_nColumnNum, myParamS.M_IsYCenter);
            else
                SetValues(myParam.M_nOffsetX, myParam.M_nOffsetY, myParam.M_nIntervalX, myParam.M_nIntervalY, myParam.M_nRegWidth,
                    myParam.M_nRegHeight, myParam.M_nRowNum, myParam.M_nColumnNum, myParam.M_IsYCenter);
        }

        /// <summary>
        /// 语言加载
        /// </summary>
        public void LoadLanguageText()
        {
            this.Text = MyLangConfig.FSearchR_Text;//搜索区域设置
            string[] texts = { MyLangConfig.FSearchR_XOrigin, MyLangConfig.FSearchR_YOrigin, MyLangConfig.FSearchR_XSpacing, MyLangConfig.FSearchR_YSpacing,
                MyLangConfig.FSearchR_RegionWidth, MyLangConfig.FSearchR_RegionHeight, MyLangConfig.FSearchR_RegionRow, MyLangConfig.FSearchR_RegionCol };
            for (int i = 0; i < texts.Length; i++)
                lblValues[i].Text = texts[i];
            chkYCenter.Text = MyLangConfig.FSearchR_CenterY;
            btnOK.Text = MyLangConfig.FMsg_OKButton;
        }

        /// <summary>
        /// Arguments follow the UDValues order and then the Y-centre flag. The first eight must be
        /// boxed ints, because the (int) unboxing cast throws for any other type, and the ninth
        /// must be a bool. Each value is clamped to its box's range first, because assigning Value
        /// outside Minimum and Maximum throws. For example, a stored row count of 0 shows as 1.
        /// </summary>
        private void SetValues(params object[] v)
        {
            for (int i = 0; i < UDValues.Length; i++)
                UDValues[i].Value = Math.Max(UDValues[i].Minimum, Math.Min(UDValues[i].Maximum, (int)v[i]));
            chkYCenter.Checked = (bool)v[8];
        }

        #region 父窗体控件值传回
        /// <summary>
        /// 关闭时写回；串口传入时模板参数和配置都写，调用方按配置重画区域网格
        /// </summary>
        private void FrmMatchRegSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            int[] v = new int[UDValues.Length];
            for (int i = 0; i < v.Length; i++)
                v[i] = (int)UDValues[i].Value;
            if (IsSerial)
            {
                myParamS.M_nOffsetX = v[0]; myParamS.M_nOffsetY = v[1];
                myParamS.M_nIntervalX = v[2]; myParamS.M_nIntervalY = v[3];
                myParamS.M_nRegWidth = v[4]; myParamS.M_nRegHeight = v[5];
                myParamS.M_nRowNum = v[6]; myParamS.M_nColumnNum = v[7];
                myParamS.M_IsYCenter = chkYCenter.Checked;
            }
            // Config is written on every close, including when the window is closed without OK,
            // because this runs in FormClosed. In the serial case both copies end up holding the
            // same values.
            myParam.M_nOffsetX = v[0]; myParam.M_nOffsetY = v[1];
            myParam.M_nIntervalX = v[2]; myParam.M_nIntervalY = v[3];
            myParam.M_nRegWidth = v[4]; myParam.M_nRegHeight = v[5];
            myParam.M_nRowNum = v[6]; myParam.M_nColumnNum = v[7];
            myParam.M_IsYCenter = chkYCenter.Checked;
        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblValues[0] = new Label();
            this.UDValues[0] = new NumericUpDown();
            this.lblValues[1] = new Label();
            this.UDValues[1] = new NumericUpDown();
            this.lblValues[2] = new Label();
            this.UDValues[2] = new NumericUpDown();
            this.lblValues[3] = new Label();
            this.UDValues[3] = new NumericUpDown();
            this.lblValues[4] = new Label();
            this.UDValues[4] = new NumericUpDown();
            this.lblValues[5] = new Label();
            this.UDValues[5] = new NumericUpDown();
            this.lblValues[6] = new Label();
            this.UDValues[6] = new NumericUpDown();
            this.lblValues[7] = new Label();
            this.UDValues[7] = new NumericUpDown();
            this.chkYCenter = new CheckBox();
            this.btnOK = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[0])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[1])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[2])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[3])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[4])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[5])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[6])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[7])).BeginInit();
            this.SuspendLayout();
            //两列排列，每行一对
            // 
            // lblValues[0]
            // 
            this.lblValues[0].Location = new Point(15, 23);
            this.lblValues[0].Size = new Size(85, 15);
            this.lblValues[0].TextAlign = ContentAlignment.MiddleRight;
            // 
            // UDValues[0]
            // 
            this.UDValues[0].Location = new Point(105, 20);
            this.UDValues[0].Maximum = 100000;
            this.UDValues[0].Size = new Size(80, 21);
            this.UDValues[0].TabIndex = 0;
            // 
            // lblValues[1]
            // 
            this.lblValues[1].Location = new Point(215, 23);
            this.lblValues[1].Size = new Size(85, 15);
            this.lblValues[1].TextAlign = ContentAlignment.MiddleRight;
            // 
            // UDValues[1]
            // 
            this.UDValues[1].Location = new Point(305, 20);
            this.UDValues[1].Maximum = 100000;
            this.UDValues[1].Size = new Size(80, 21);
            this.UDValues[1].TabIndex = 1;
            // 
            // lblValues[2]
            // 
            this.lblValues[2].Location = new Point(15, 58);
            this.lblValues[2].Size = new Size(85, 15);
            this.lblValues[2].TextAlign = ContentAlignment.MiddleRight;
            // 
            // UDValues[2]
            // 
            this.UDValues[2].Location = new Point(105, 55);
            this.UDValues[2].Maximum = 100000;
            this.UDValues[2].Size = new Size(80, 21);
            this.UDValues[2].TabIndex = 2;
            // 
            // lblValues[3]
            // 
            this.lblValues[3].Location = new Point(215, 58);
            this.lblValues[3].Size = new Size(85, 15);
            this.lblValues[3].TextAlign = ContentAlignment.MiddleRight;
            // 
            // UDValues[3]
            // 
            this.UDValues[3].Location = new Point(305, 55);
            this.UDValues[3].Maximum = 100000;
            this.UDValues[3].Size = new Size(80, 21);
            this.UDValues[3].TabIndex = 3;
            // 
            // lblValues[4]
            // 
            this.lblValues[4].Location = new Point(15, 93);
            this.lblValues[4].Size = new Size(85, 15);
            this.lblValues[4].TextAlign = ContentAlignment.MiddleRight;
            // 
            // UDValues[4]
            // 
            this.UDValues[4].Location = new Point(105, 90);
            this.UDValues[4].Maximum = 100000;
            this.UDValues[4].Minimum = 1;//区域宽高和行列数至少为1
            this.UDValues[4].Size = new Size(80, 21);
            this.UDValues[4].TabIndex = 4;
            // 
            // lblValues[5]
            // 
            this.lblValues[5].Location = new Point(215, 93);
            this.lblValues[5].Size = new Size(85, 15);
            this.lblValues[5].TextAlign = ContentAlignment.MiddleRight;
            // 
            // UDValues[5]
            // 
            this.UDValues[5].Location = new Point(305, 90);
            this.UDValues[5].Maximum = 100000;
            this.UDValues[5].Minimum = 1;
            this.UDValues[5].Size = new Size(80, 21);
            this.UDValues[5].TabIndex = 5;
            // 
            // lblValues[6]
            // 
            this.lblValues[6].Location = new Point(15, 128);
            this.lblValues[6].Size = new Size(85, 15);
            this.lblValues[6].TextAlign = ContentAlignment.MiddleRight;
            // 
            // UDValues[6]
            // 
            this.UDValues[6].Location = new Point(105, 125);
            this.UDValues[6].Maximum = 100000;
            this.UDValues[6].Minimum = 1;
            this.UDValues[6].Size = new Size(80, 21);
            this.UDValues[6].TabIndex = 6;
            // 
            // lblValues[7]
            // 
            this.lblValues[7].Location = new Point(215, 128);
            this.lblValues[7].Size = new Size(85, 15);
            this.lblValues[7].TextAlign = ContentAlignment.MiddleRight;
            // 
            // UDValues[7]
            // 
            this.UDValues[7].Location = new Point(305, 125);
            this.UDValues[7].Maximum = 100000;
            this.UDValues[7].Minimum = 1;
            this.UDValues[7].Size = new Size(80, 21);
            this.UDValues[7].TabIndex = 7;
            // 
            // chkYCenter
            // 
            this.chkYCenter.CheckAlign = ContentAlignment.MiddleRight;
            this.chkYCenter.Location = new Point(30, 162);
            this.chkYCenter.Size = new Size(150, 20);
            this.chkYCenter.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(305, 160);
            this.btnOK.Size = new Size(80, 25);
            this.btnOK.TabIndex = 9;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // FrmMatchRegSetting
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(410, 200);
            this.Controls.Add(this.lblValues[0]);
            this.Controls.Add(this.UDValues[0]);
            this.Controls.Add(this.lblValues[1]);
            this.Controls.Add(this.UDValues[1]);
            this.Controls.Add(this.lblValues[2]);
            this.Controls.Add(this.UDValues[2]);
            this.Controls.Add(this.lblValues[3]);
            this.Controls.Add(this.UDValues[3]);
            this.Controls.Add(this.lblValues[4]);
            this.Controls.Add(this.UDValues[4]);
            this.Controls.Add(this.lblValues[5]);
            this.Controls.Add(this.UDValues[5]);
            this.Controls.Add(this.lblValues[6]);
            this.Controls.Add(this.UDValues[6]);
            this.Controls.Add(this.lblValues[7]);
            this.Controls.Add(this.UDValues[7]);
            this.Controls.Add(this.chkYCenter);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FrmMatchRegSetting";
            this.FormClosed += new FormClosedEventHandler(this.FrmMatchRegSetting_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[0])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[1])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[2])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[3])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[4])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[5])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[6])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDValues[7])).EndInit();
            this.ResumeLayout(false);
        }
    }
}
