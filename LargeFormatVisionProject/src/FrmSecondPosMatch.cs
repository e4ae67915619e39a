/*
 * Edits the low and high gray thresholds for second-position matching in a small dialog. The
 * constructor keeps either a Configure object or a serial per-model parameter set, chosen by the
 * isSerial flag, and applies the language text and background color. On Load the stored thresholds
 * are copied into the track bars and spin boxes. The change handlers keep each bar in step with
 * its spin box and keep the low value below the high value. When the form closes, the spin box
 * values are written back into whichever parameter object was kept, so the caller reads the result
 * from that object.
 */
using System;
using System.Drawing;

namespace LargeFormatVisionProject
{
    public class FrmSecondPosMatch : System.Windows.Forms.Form
    {
        private LanguageConfig MyLangConfig;
        //视野参数、配置界面对象
        private Configure myParam;
        //串口通信时，单个模板的视野参数
        private RenveBex.SerialModelParamIn myParamS;
        //是否串口传入时的参数列表
        private bool IsSerial;

        #region 控件定义声明区
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.NumericUpDown UDMinGray;
        internal System.Windows.Forms.NumericUpDown UDMaxGray;
        private System.Windows.Forms.Label lblMaxGray;
        private System.Windows.Forms.Label lblMinGray;
        private System.Windows.Forms.TrackBar tBarMaxGray;
        private System.Windows.Forms.TrackBar tBarMinGray;
        #endregion
        //构造函数
        public FrmSecondPosMatch(LanguageConfig LangConfig, Configure MatchParam, RenveBex.SerialModelParamIn ParamS, bool isSerial)
        {
            InitializeComponent();
            // The flag decides which of the two parameter objects is kept and later written back
            // in FormClosed; only one of myParam or myParamS is assigned.
            IsSerial = isSerial;//是否串口传入时的参数列表
            if (IsSerial)
                myParamS = ParamS;
            else
                myParam = MatchParam;
            MyLangConfig = LangConfig;
            LoadLanguageText();
            SetBackColor(MatchParam.O_ColorR, MatchParam.O_ColorG, MatchParam.O_ColorB);
            // These values come from MatchParam whatever the flag is; Load later overwrites them
            // from the kept object.
            UDMinGray.Value = MatchParam.M_SecondPosMinGray;
            UDMaxGray.Value = MatchParam.M_SecondPosMaxGray;

        }



        /// <summary>
        /// 语言加载
        /// </summary>
        public void LoadLanguageText()
        {
            this.Text = MyLangConfig.FMatchSet_SecLocation;//第二位置匹配
            lblMinGray.Text = MyLangConfig.FCal_label2;//低阈值
            lblMaxGray.Text = MyLangConfig.FCal_label3;//高阈值
        }

        //动态设置界面颜色
        public void SetBackColor(int ColorR, int ColorG, int ColorB)
        {
            // FromArgb with three components gives an opaque color; each component must be 0–255,
            // otherwise FromArgb throws ArgumentException.
            System.Drawing.Color Col = System.Drawing.Color.FromArgb(ColorR, ColorG, ColorB);
            this.BackColor = Col;
        }

        #region 参数调节事件
        //最小阈值调节
        private void UDMinGray_ValueChanged(object sender, System.EventArgs e)
        {
            // Setting a track bar's Value from code does not raise Scroll, so this does not loop
            // back into tBarMinGray_Scroll.
            tBarMinGray.Value = (int)UDMinGray.Value;
            // Keeps low strictly below high: raising min to 200 while max is 200 pushes max to
            // 201, which fires UDMaxGray_ValueChanged and moves tBarMaxGray. Min is capped at 254,
            // so +1 stays within max's 255 limit.
            if (UDMinGray.Value >= UDMaxGray.Value)
                UDMaxGray.Value = UDMinGray.Value + 1;
        }
        //最大阈值调节
        private void UDMaxGray_ValueChanged(object sender, System.EventArgs e)
        {
            tBarMaxGray.Value = (int)UDMaxGray.Value;
            // Mirror rule: lowering max to 50 while min is 50 pushes min to 49. Max's minimum is
            // 1, so the result is at least 0, which is within UDMinGray's range.
            if (UDMaxGray.Value <= UDMinGray.Value)
                UDMinGray.Value = UDMaxGray.Value - 1;
        }

        private void tBarMinGray_Scroll(object sender, System.EventArgs e)
        {
            UDMinGray.Value = tBarMinGray.Value;
        }

        private void tBarMaxGray_Scroll(object sender, System.EventArgs e)
        {
            UDMaxGray.Value = tBarMaxGray.Value;
        }
        #endregion

        #region 父窗体控件值传回

        /// <summary>
        /// Runs after the form has closed, so the values are written back however the dialog was
        /// dismissed.
        /// </summary>
        private void FrmSecondPosMatch_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (IsSerial)//如果是串口传入的视野参数列表
            {
                myParamS.SecondPosMinGray = (int)UDMinGray.Value;
                myParamS.SecondPosMaxGray = (int)UDMaxGray.Value;
            }
            else
            {
                myParam.M_SecondPosMinGray = (int)UDMinGray.Value;
                myParam.M_SecondPosMaxGray = (int)UDMaxGray.Value;
            }
        }

        /// <summary>
        /// The track bars are set first. Each spin box assignment then fires its ValueChanged
        /// handler, which re-syncs the bar and enforces low &lt; high. A stored value outside 0–254
        /// or 1–255 makes the assignment throw ArgumentOutOfRangeException.
        /// </summary>
        private void FrmSecondPosMatch_Load(object sender, System.EventArgs e)
        {
            if (IsSerial)
            {
                tBarMinGray.Value = myParamS.SecondPosMinGray;
                tBarMaxGray.Value = myParamS.SecondPosMaxGray;
                UDMinGray.Value = myParamS.SecondPosMinGray;
                UDMaxGray.Value = myParamS.SecondPosMaxGray;
            }
            else
            {
                tBarMinGray.Value = myParam.M_SecondPosMinGray;
                tBarMaxGray.Value = myParam.M_SecondPosMaxGray;
                UDMinGray.Value = myParam.M_SecondPosMinGray;
                UDMaxGray.Value = myParam.M_SecondPosMaxGray;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            UDMinGray = new System.Windows.Forms.NumericUpDown();
            UDMaxGray = new System.Windows.Forms.NumericUpDown();
            lblMaxGray = new System.Windows.Forms.Label();
            lblMinGray = new System.Windows.Forms.Label();
            tBarMaxGray = new System.Windows.Forms.TrackBar();
            tBarMinGray = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)UDMinGray).BeginInit();
            ((System.ComponentModel.ISupportInitialize)UDMaxGray).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tBarMaxGray).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tBarMinGray).BeginInit();
            SuspendLayout();
            // 
            // UDMinGray
            // 
            UDMinGray.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            UDMinGray.Location = new System.Drawing.Point(105, 36);
            UDMinGray.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            UDMinGray.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            UDMinGray.Name = "UDMinGray";
            UDMinGray.Size = new System.Drawing.Size(49, 21);
            UDMinGray.TabIndex = 24;
            UDMinGray.Value = new decimal(new int[] { 100, 0, 0, 0 });
            UDMinGray.ValueChanged += new System.EventHandler(UDMinGray_ValueChanged);
            // 
            // UDMaxGray
            // 
            UDMaxGray.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            UDMaxGray.Location = new System.Drawing.Point(105, 73);
            UDMaxGray.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            UDMaxGray.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            UDMaxGray.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            UDMaxGray.Name = "UDMaxGray";
            UDMaxGray.Size = new System.Drawing.Size(49, 21);
            UDMaxGray.TabIndex = 25;
            UDMaxGray.Value = new decimal(new int[] { 255, 0, 0, 0 });
            UDMaxGray.ValueChanged += new System.EventHandler(UDMaxGray_ValueChanged);
            // 
            // lblMaxGray
            // 
            lblMaxGray.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            lblMaxGray.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lblMaxGray.Location = new System.Drawing.Point(15, 73);
            lblMaxGray.Name = "lblMaxGray";
            lblMaxGray.Size = new System.Drawing.Size(86, 15);
            lblMaxGray.TabIndex = 29;
            lblMaxGray.Text = "高阈值：";
            lblMaxGray.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMinGray
            // 
            lblMinGray.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            lblMinGray.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lblMinGray.Location = new System.Drawing.Point(15, 38);
            lblMinGray.Name = "lblMinGray";
            lblMinGray.Size = new System.Drawing.Size(86, 15);
            lblMinGray.TabIndex = 28;
            lblMinGray.Text = "低阈值：";
            lblMinGray.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tBarMaxGray
            // 
            tBarMaxGray.AutoSize = false;
            tBarMaxGray.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            tBarMaxGray.LargeChange = 1;
            tBarMaxGray.Location = new System.Drawing.Point(159, 71);
            tBarMaxGray.Margin = new System.Windows.Forms.Padding(4);
            tBarMaxGray.Maximum = 255;
            tBarMaxGray.Minimum = 1;
            tBarMaxGray.Name = "tBarMaxGray";
            tBarMaxGray.Size = new System.Drawing.Size(149, 27);
            tBarMaxGray.TabIndex = 30;
            tBarMaxGray.TickStyle = System.Windows.Forms.TickStyle.None;
            tBarMaxGray.Value = 1;
            tBarMaxGray.Scroll += new System.EventHandler(tBarMaxGray_Scroll);
            // 
            // tBarMinGray
            // 
            tBarMinGray.AutoSize = false;
            tBarMinGray.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            tBarMinGray.LargeChange = 1;
            tBarMinGray.Location = new System.Drawing.Point(159, 36);
            tBarMinGray.Margin = new System.Windows.Forms.Padding(4);
            tBarMinGray.Maximum = 254;
            tBarMinGray.Name = "tBarMinGray";
            tBarMinGray.Size = new System.Drawing.Size(149, 27);
            tBarMinGray.TabIndex = 31;
            tBarMinGray.TickStyle = System.Windows.Forms.TickStyle.None;
            tBarMinGray.Value = 1;
            tBarMinGray.Scroll += new System.EventHandler(tBarMinGray_Scroll);
            // 
            // FrmSecondPosMatch
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(332, 128);
            Controls.Add(tBarMaxGray);
            Controls.Add(tBarMinGray);
            Controls.Add(lblMaxGray);
            Controls.Add(lblMinGray);
            Controls.Add(UDMaxGray);
            Controls.Add(UDMinGray);
            Name = "FrmSecondPosMatch";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "FrmSecondPosMatch";
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(FrmSecondPosMatch_FormClosed);
            Load += new System.EventHandler(FrmSecondPosMatch_Load);
            ((System.ComponentModel.ISupportInitialize)UDMinGray).EndInit();
            ((System.ComponentModel.ISupportInitialize)UDMaxGray).EndInit();
            ((System.ComponentModel.ISupportInitialize)tBarMaxGray).EndInit();
            ((System.ComponentModel.ISupportInitialize)tBarMinGray).EndInit();
            ResumeLayout(false);
        }
    }
}
