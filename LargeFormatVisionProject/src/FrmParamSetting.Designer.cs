namespace LargeFormatVisionProject
{
    partial class FrmParamSetting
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labRunMode = new System.Windows.Forms.Label();
            this.combRunMode = new System.Windows.Forms.ComboBox();
            this.combCamType = new System.Windows.Forms.ComboBox();
            this.labCamType = new System.Windows.Forms.Label();
            this.combCamRot = new System.Windows.Forms.ComboBox();
            this.labCamRot = new System.Windows.Forms.Label();
            this.ChekCutImg = new System.Windows.Forms.CheckBox();
            this.numCutImgH = new System.Windows.Forms.NumericUpDown();
            this.labCutImgH = new System.Windows.Forms.Label();
            this.combMosCamRot = new System.Windows.Forms.ComboBox();
            this.labMosCamDir = new System.Windows.Forms.Label();
            this.combUseType = new System.Windows.Forms.ComboBox();
            this.labUseType = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numCutImgH)).BeginInit();
            this.SuspendLayout();
            // 
            // labRunMode
            // 
            this.labRunMode.Location = new System.Drawing.Point(34, 32);
            this.labRunMode.Name = "labRunMode";
            this.labRunMode.Size = new System.Drawing.Size(97, 17);
            this.labRunMode.TabIndex = 3;
            this.labRunMode.Text = "运行模式：";
            this.labRunMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // combRunMode
            // 
            this.combRunMode.FormattingEnabled = true;
            this.combRunMode.Items.AddRange(new object[] {
            "在线模式",
            "离线模式"});
            this.combRunMode.Location = new System.Drawing.Point(168, 31);
            this.combRunMode.Name = "combRunMode";
            this.combRunMode.Size = new System.Drawing.Size(131, 20);
            this.combRunMode.TabIndex = 4;
            this.combRunMode.Text = "在线模式";
            // 
            // combCamType
            // 
            this.combCamType.FormattingEnabled = true;
            this.combCamType.Items.AddRange(new object[] {
            "单反相机",
            "工业相机",
            "双拼接相机",
            "大小幅面相机",
            "硬触发相机",
            "单反工业相机"});
            this.combCamType.Location = new System.Drawing.Point(168, 73);
            this.combCamType.Name = "combCamType";
            this.combCamType.Size = new System.Drawing.Size(131, 20);
            this.combCamType.TabIndex = 4;
            this.combCamType.Text = "单反相机";
            this.combCamType.SelectedIndexChanged += new System.EventHandler(this.combCamType_SelectedIndexChanged);
            // 
            // labCamType
            // 
            this.labCamType.Location = new System.Drawing.Point(34, 75);
            this.labCamType.Name = "labCamType";
            this.labCamType.Size = new System.Drawing.Size(97, 17);
            this.labCamType.TabIndex = 3;
            this.labCamType.Text = "相机类型：";
            this.labCamType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // combCamRot
            // 
            this.combCamRot.FormattingEnabled = true;
            this.combCamRot.Items.AddRange(new object[] {
            "0",
            "90",
            "180",
            "270"});
            this.combCamRot.Location = new System.Drawing.Point(168, 115);
            this.combCamRot.Name = "combCamRot";
            this.combCamRot.Size = new System.Drawing.Size(131, 20);
            this.combCamRot.TabIndex = 4;
            this.combCamRot.Text = "0";
            // 
            // labCamRot
            // 
            this.labCamRot.Location = new System.Drawing.Point(21, 117);
            this.labCamRot.Name = "labCamRot";
            this.labCamRot.Size = new System.Drawing.Size(110, 17);
            this.labCamRot.TabIndex = 3;
            this.labCamRot.Text = "相机旋转角度：";
            this.labCamRot.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ChekCutImg
            // 
            this.ChekCutImg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ChekCutImg.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ChekCutImg.Location = new System.Drawing.Point(36, 243);
            this.ChekCutImg.Name = "ChekCutImg";
            this.ChekCutImg.Size = new System.Drawing.Size(91, 20);
            this.ChekCutImg.TabIndex = 32;
            this.ChekCutImg.Text = "启用裁图";
            this.ChekCutImg.UseVisualStyleBackColor = true;
            // 
            // numCutImgH
            // 
            this.numCutImgH.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.numCutImgH.Location = new System.Drawing.Point(229, 240);
            this.numCutImgH.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.numCutImgH.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numCutImgH.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numCutImgH.Name = "numCutImgH";
            this.numCutImgH.Size = new System.Drawing.Size(70, 21);
            this.numCutImgH.TabIndex = 35;
            this.numCutImgH.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // labCutImgH
            // 
            this.labCutImgH.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCutImgH.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labCutImgH.Location = new System.Drawing.Point(133, 243);
            this.labCutImgH.Name = "labCutImgH";
            this.labCutImgH.Size = new System.Drawing.Size(92, 15);
            this.labCutImgH.TabIndex = 36;
            this.labCutImgH.Text = "裁图高度：";
            this.labCutImgH.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // combMosCamRot
            // 
            this.combMosCamRot.FormattingEnabled = true;
            this.combMosCamRot.Items.AddRange(new object[] {
            "短边拼接",
            "长边拼接"});
            this.combMosCamRot.Location = new System.Drawing.Point(168, 155);
            this.combMosCamRot.Name = "combMosCamRot";
            this.combMosCamRot.Size = new System.Drawing.Size(131, 20);
            this.combMosCamRot.TabIndex = 4;
            this.combMosCamRot.Text = "短边拼接";
            // 
            // labMosCamDir
            // 
            this.labMosCamDir.Location = new System.Drawing.Point(21, 157);
            this.labMosCamDir.Name = "labMosCamDir";
            this.labMosCamDir.Size = new System.Drawing.Size(110, 17);
            this.labMosCamDir.TabIndex = 3;
            this.labMosCamDir.Text = "双拼接相机方向：";
            this.labMosCamDir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // combUseType
            // 
            this.combUseType.FormattingEnabled = true;
            this.combUseType.Items.AddRange(new object[] {
            "常规应用",
            "蕾丝切割"});
            this.combUseType.Location = new System.Drawing.Point(168, 197);
            this.combUseType.Name = "combUseType";
            this.combUseType.Size = new System.Drawing.Size(131, 20);
            this.combUseType.TabIndex = 4;
            this.combUseType.Text = "常规应用";
            // 
            // labUseType
            // 
            this.labUseType.Location = new System.Drawing.Point(21, 199);
            this.labUseType.Name = "labUseType";
            this.labUseType.Size = new System.Drawing.Size(110, 17);
            this.labUseType.TabIndex = 3;
            this.labUseType.Text = "应用类型：";
            this.labUseType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FrmParamSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 270);
            this.Controls.Add(this.ChekCutImg);
            this.Controls.Add(this.numCutImgH);
            this.Controls.Add(this.labCutImgH);
            this.Controls.Add(this.labUseType);
            this.Controls.Add(this.labMosCamDir);
            this.Controls.Add(this.labCamRot);
            this.Controls.Add(this.labCamType);
            this.Controls.Add(this.combUseType);
            this.Controls.Add(this.combMosCamRot);
            this.Controls.Add(this.combCamRot);
            this.Controls.Add(this.combCamType);
            this.Controls.Add(this.labRunMode);
            this.Controls.Add(this.combRunMode);
            this.Name = "FrmParamSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "视觉配置";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmParamSetting_FormClosed);
            this.Load += new System.EventHandler(this.FrmParamSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numCutImgH)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label labRunMode;
        private System.Windows.Forms.ComboBox combRunMode;
        private System.Windows.Forms.ComboBox combCamType;
        private System.Windows.Forms.Label labCamType;
        private System.Windows.Forms.ComboBox combCamRot;
        private System.Windows.Forms.Label labCamRot;
        private System.Windows.Forms.CheckBox ChekCutImg;
        internal System.Windows.Forms.NumericUpDown numCutImgH;
        private System.Windows.Forms.Label labCutImgH;
        private System.Windows.Forms.ComboBox combMosCamRot;
        private System.Windows.Forms.Label labMosCamDir;
        private System.Windows.Forms.ComboBox combUseType;
        private System.Windows.Forms.Label labUseType;
    }
}
