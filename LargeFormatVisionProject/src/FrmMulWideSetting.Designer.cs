namespace LargeFormatVisionProject
{
    partial class FrmMulWideSetting
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.checkbIsOff = new System.Windows.Forms.CheckBox();
            this.combWideNums = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numOff6 = new System.Windows.Forms.NumericUpDown();
            this.numOff5 = new System.Windows.Forms.NumericUpDown();
            this.numOff4 = new System.Windows.Forms.NumericUpDown();
            this.numOff3 = new System.Windows.Forms.NumericUpDown();
            this.numOff2 = new System.Windows.Forms.NumericUpDown();
            this.numOff1 = new System.Windows.Forms.NumericUpDown();
            this.labO6 = new System.Windows.Forms.Label();
            this.labO5 = new System.Windows.Forms.Label();
            this.labO4 = new System.Windows.Forms.Label();
            this.labO3 = new System.Windows.Forms.Label();
            this.labO2 = new System.Windows.Forms.Label();
            this.labO1 = new System.Windows.Forms.Label();
            this.labNum = new System.Windows.Forms.Label();
            this.labUnit = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOff6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOff5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOff4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOff3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOff2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOff1)).BeginInit();
            this.SuspendLayout();
            // 
            // checkbIsOff
            // 
            this.checkbIsOff.AutoSize = true;
            this.checkbIsOff.Location = new System.Drawing.Point(30, 27);
            this.checkbIsOff.Name = "checkbIsOff";
            this.checkbIsOff.Size = new System.Drawing.Size(72, 16);
            this.checkbIsOff.TabIndex = 0;
            this.checkbIsOff.Text = "启用补偿";
            this.checkbIsOff.UseVisualStyleBackColor = true;
            // 
            // combWideNums
            // 
            this.combWideNums.FormattingEnabled = true;
            this.combWideNums.Items.AddRange(new object[] {
            "2",
            "3",
            "4",
            "5",
            "6"});
            this.combWideNums.Location = new System.Drawing.Point(137, 20);
            this.combWideNums.Name = "combWideNums";
            this.combWideNums.Size = new System.Drawing.Size(86, 20);
            this.combWideNums.TabIndex = 2;
            this.combWideNums.Text = "2";
            this.combWideNums.SelectedIndexChanged += new System.EventHandler(this.combWideNums_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numOff6);
            this.groupBox1.Controls.Add(this.numOff5);
            this.groupBox1.Controls.Add(this.numOff4);
            this.groupBox1.Controls.Add(this.numOff3);
            this.groupBox1.Controls.Add(this.numOff2);
            this.groupBox1.Controls.Add(this.numOff1);
            this.groupBox1.Controls.Add(this.labO6);
            this.groupBox1.Controls.Add(this.labO5);
            this.groupBox1.Controls.Add(this.labO4);
            this.groupBox1.Controls.Add(this.labO3);
            this.groupBox1.Controls.Add(this.labO2);
            this.groupBox1.Controls.Add(this.labO1);
            this.groupBox1.Controls.Add(this.labNum);
            this.groupBox1.Controls.Add(this.combWideNums);
            this.groupBox1.Location = new System.Drawing.Point(27, 61);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(250, 249);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "每版幅面的送料补偿值";
            // 
            // numOff6
            // 
            this.numOff6.Location = new System.Drawing.Point(137, 221);
            this.numOff6.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numOff6.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numOff6.Name = "numOff6";
            this.numOff6.Size = new System.Drawing.Size(86, 21);
            this.numOff6.TabIndex = 3;
            // 
            // numOff5
            // 
            this.numOff5.Location = new System.Drawing.Point(137, 188);
            this.numOff5.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numOff5.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numOff5.Name = "numOff5";
            this.numOff5.Size = new System.Drawing.Size(86, 21);
            this.numOff5.TabIndex = 3;
            // 
            // numOff4
            // 
            this.numOff4.Location = new System.Drawing.Point(137, 155);
            this.numOff4.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numOff4.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numOff4.Name = "numOff4";
            this.numOff4.Size = new System.Drawing.Size(86, 21);
            this.numOff4.TabIndex = 3;
            // 
            // numOff3
            // 
            this.numOff3.Location = new System.Drawing.Point(137, 120);
            this.numOff3.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numOff3.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numOff3.Name = "numOff3";
            this.numOff3.Size = new System.Drawing.Size(86, 21);
            this.numOff3.TabIndex = 3;
            // 
            // numOff2
            // 
            this.numOff2.Location = new System.Drawing.Point(137, 87);
            this.numOff2.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numOff2.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numOff2.Name = "numOff2";
            this.numOff2.Size = new System.Drawing.Size(86, 21);
            this.numOff2.TabIndex = 3;
            // 
            // numOff1
            // 
            this.numOff1.Location = new System.Drawing.Point(137, 54);
            this.numOff1.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numOff1.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numOff1.Name = "numOff1";
            this.numOff1.Size = new System.Drawing.Size(86, 21);
            this.numOff1.TabIndex = 3;
            // 
            // labO6
            // 
            this.labO6.Location = new System.Drawing.Point(35, 223);
            this.labO6.Name = "labO6";
            this.labO6.Size = new System.Drawing.Size(83, 12);
            this.labO6.TabIndex = 2;
            this.labO6.Text = "6：";
            this.labO6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labO5
            // 
            this.labO5.Location = new System.Drawing.Point(35, 190);
            this.labO5.Name = "labO5";
            this.labO5.Size = new System.Drawing.Size(83, 12);
            this.labO5.TabIndex = 2;
            this.labO5.Text = "5：";
            this.labO5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labO4
            // 
            this.labO4.Location = new System.Drawing.Point(35, 157);
            this.labO4.Name = "labO4";
            this.labO4.Size = new System.Drawing.Size(83, 12);
            this.labO4.TabIndex = 2;
            this.labO4.Text = "4：";
            this.labO4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labO3
            // 
            this.labO3.Location = new System.Drawing.Point(35, 124);
            this.labO3.Name = "labO3";
            this.labO3.Size = new System.Drawing.Size(83, 12);
            this.labO3.TabIndex = 2;
            this.labO3.Text = "3：";
            this.labO3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labO2
            // 
            this.labO2.Location = new System.Drawing.Point(35, 91);
            this.labO2.Name = "labO2";
            this.labO2.Size = new System.Drawing.Size(83, 12);
            this.labO2.TabIndex = 2;
            this.labO2.Text = "2：";
            this.labO2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labO1
            // 
            this.labO1.Location = new System.Drawing.Point(35, 58);
            this.labO1.Name = "labO1";
            this.labO1.Size = new System.Drawing.Size(83, 12);
            this.labO1.TabIndex = 2;
            this.labO1.Text = "1：";
            this.labO1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labNum
            // 
            this.labNum.Location = new System.Drawing.Point(27, 20);
            this.labNum.Name = "labNum";
            this.labNum.Size = new System.Drawing.Size(91, 15);
            this.labNum.TabIndex = 2;
            this.labNum.Text = "版数：";
            this.labNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labUnit
            // 
            this.labUnit.Location = new System.Drawing.Point(175, 31);
            this.labUnit.Name = "labUnit";
            this.labUnit.Size = new System.Drawing.Size(79, 12);
            this.labUnit.TabIndex = 2;
            this.labUnit.Text = "单位：";
            this.labUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(260, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "mm";
            // 
            // FrmMulWideSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(306, 322);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkbIsOff);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labUnit);
            this.Name = "FrmMulWideSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "超幅面送料补偿设置";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMulWideSetting_FormClosed);
            this.Load += new System.EventHandler(this.FrmMulWideSetting_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numOff6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOff5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOff4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOff3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOff2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOff1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkbIsOff;
        private System.Windows.Forms.ComboBox combWideNums;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labNum;
        private System.Windows.Forms.Label labO6;
        private System.Windows.Forms.Label labO5;
        private System.Windows.Forms.Label labO4;
        private System.Windows.Forms.Label labO3;
        private System.Windows.Forms.Label labO2;
        private System.Windows.Forms.Label labO1;
        private System.Windows.Forms.NumericUpDown numOff1;
        private System.Windows.Forms.Label labUnit;
        private System.Windows.Forms.NumericUpDown numOff6;
        private System.Windows.Forms.NumericUpDown numOff5;
        private System.Windows.Forms.NumericUpDown numOff4;
        private System.Windows.Forms.NumericUpDown numOff3;
        private System.Windows.Forms.NumericUpDown numOff2;
        private System.Windows.Forms.Label label2;
    }
}
