namespace LargeFormatVisionProject
{
    partial class FrmScannerCali
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.viewPort1 = new HalconDotNet.HWindowControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.清除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开图像ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存图像ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BtnCorrection = new System.Windows.Forms.Button();
            this.GridCombox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ScannerArea1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ScannerArea2 = new System.Windows.Forms.TextBox();
            this.CamSnap = new System.Windows.Forms.Button();
            this.CreateTemplate = new System.Windows.Forms.Button();
            this.OpenImage = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.SaveImage = new System.Windows.Forms.Button();
            this.CurtGrid = new System.Windows.Forms.Button();
            this.Calculate = new System.Windows.Forms.Button();
            this.cbMirrorX = new System.Windows.Forms.CheckBox();
            this.cbMirrorY = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.AngleCombox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.NumMatchScore = new System.Windows.Forms.NumericUpDown();
            this.labmodelLen = new System.Windows.Forms.Label();
            this.ModelLen = new System.Windows.Forms.NumericUpDown();
            this.cbPartCali = new System.Windows.Forms.CheckBox();
            this.lbStartRow = new System.Windows.Forms.Label();
            this.startRow = new System.Windows.Forms.TextBox();
            this.startColum = new System.Windows.Forms.TextBox();
            this.lbStartCol = new System.Windows.Forms.Label();
            this.RowNum = new System.Windows.Forms.TextBox();
            this.columNum = new System.Windows.Forms.TextBox();
            this.lbColNum = new System.Windows.Forms.Label();
            this.cbRoiRegion = new System.Windows.Forms.CheckBox();
            this.lbRowNum = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumMatchScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ModelLen)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel1.Controls.Add(this.viewPort1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(989, 751);
            this.panel1.TabIndex = 8;
            // 
            // viewPort1
            // 
            this.viewPort1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.ImagePart = new System.Drawing.Rectangle(0, 0, 640, 480);
            this.viewPort1.Location = new System.Drawing.Point(0, 0);
            this.viewPort1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.viewPort1.Name = "viewPort1";
            this.viewPort1.Size = new System.Drawing.Size(977, 733);
            this.viewPort1.TabIndex = 2;
            this.viewPort1.WindowSize = new System.Drawing.Size(977, 733);
            this.viewPort1.HMouseMove += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseMove);
            this.viewPort1.HMouseDown += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseDown);
            this.viewPort1.HMouseUp += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseUp);
            this.viewPort1.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseWheel);
            this.viewPort1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.viewPort1_KeyDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.清除ToolStripMenuItem,
            this.打开图像ToolStripMenuItem,
            this.保存图像ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 70);
            // 
            // 清除ToolStripMenuItem
            // 
            this.清除ToolStripMenuItem.Name = "清除ToolStripMenuItem";
            this.清除ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.清除ToolStripMenuItem.Text = "清除显示";
            this.清除ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // 打开图像ToolStripMenuItem
            // 
            this.打开图像ToolStripMenuItem.Name = "打开图像ToolStripMenuItem";
            this.打开图像ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.打开图像ToolStripMenuItem.Text = "打开图像";
            this.打开图像ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // 保存图像ToolStripMenuItem
            // 
            this.保存图像ToolStripMenuItem.Name = "保存图像ToolStripMenuItem";
            this.保存图像ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.保存图像ToolStripMenuItem.Text = "保存图像";
            this.保存图像ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // BtnCorrection
            // 
            this.BtnCorrection.Location = new System.Drawing.Point(1004, 279);
            this.BtnCorrection.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.BtnCorrection.Name = "BtnCorrection";
            this.BtnCorrection.Size = new System.Drawing.Size(104, 29);
            this.BtnCorrection.TabIndex = 9;
            this.BtnCorrection.Text = "获取校正数据";
            this.BtnCorrection.UseVisualStyleBackColor = true;
            this.BtnCorrection.Click += new System.EventHandler(this.BtnCorrection_Click);
            // 
            // GridCombox
            // 
            this.GridCombox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GridCombox.FormattingEnabled = true;
            this.GridCombox.Location = new System.Drawing.Point(1090, 29);
            this.GridCombox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GridCombox.Name = "GridCombox";
            this.GridCombox.Size = new System.Drawing.Size(72, 23);
            this.GridCombox.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1001, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 15);
            this.label1.TabIndex = 11;
            this.label1.Text = "网格数量：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1004, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 15);
            this.label2.TabIndex = 12;
            this.label2.Text = "幅面：";
            // 
            // ScannerArea1
            // 
            this.ScannerArea1.Location = new System.Drawing.Point(1090, 77);
            this.ScannerArea1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ScannerArea1.Name = "ScannerArea1";
            this.ScannerArea1.Size = new System.Drawing.Size(51, 21);
            this.ScannerArea1.TabIndex = 13;
            this.ScannerArea1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScannerArea_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1148, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 15);
            this.label3.TabIndex = 14;
            this.label3.Text = "×";
            // 
            // ScannerArea2
            // 
            this.ScannerArea2.Location = new System.Drawing.Point(1165, 77);
            this.ScannerArea2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ScannerArea2.Name = "ScannerArea2";
            this.ScannerArea2.Size = new System.Drawing.Size(58, 21);
            this.ScannerArea2.TabIndex = 15;
            this.ScannerArea2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScannerArea_KeyPress);
            // 
            // CamSnap
            // 
            this.CamSnap.Location = new System.Drawing.Point(1004, 242);
            this.CamSnap.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.CamSnap.Name = "CamSnap";
            this.CamSnap.Size = new System.Drawing.Size(104, 29);
            this.CamSnap.TabIndex = 16;
            this.CamSnap.Text = "拍照";
            this.CamSnap.UseVisualStyleBackColor = true;
            this.CamSnap.Click += new System.EventHandler(this.CamSnap_Click);
            // 
            // CreateTemplate
            // 
            this.CreateTemplate.Location = new System.Drawing.Point(1135, 242);
            this.CreateTemplate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.CreateTemplate.Name = "CreateTemplate";
            this.CreateTemplate.Size = new System.Drawing.Size(104, 29);
            this.CreateTemplate.TabIndex = 17;
            this.CreateTemplate.Text = "创建模板";
            this.CreateTemplate.UseVisualStyleBackColor = true;
            this.CreateTemplate.Click += new System.EventHandler(this.CreateTemplate_Click);
            // 
            // OpenImage
            // 
            this.OpenImage.Location = new System.Drawing.Point(1003, 205);
            this.OpenImage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.OpenImage.Name = "OpenImage";
            this.OpenImage.Size = new System.Drawing.Size(104, 29);
            this.OpenImage.TabIndex = 18;
            this.OpenImage.Text = "打开图片";
            this.OpenImage.UseVisualStyleBackColor = true;
            this.OpenImage.Click += new System.EventHandler(this.OpenImage_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1224, 83);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 15);
            this.label4.TabIndex = 19;
            this.label4.Text = "mm";
            // 
            // SaveImage
            // 
            this.SaveImage.Location = new System.Drawing.Point(1135, 205);
            this.SaveImage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.SaveImage.Name = "SaveImage";
            this.SaveImage.Size = new System.Drawing.Size(104, 29);
            this.SaveImage.TabIndex = 20;
            this.SaveImage.Text = "保存图片";
            this.SaveImage.UseVisualStyleBackColor = true;
            this.SaveImage.Click += new System.EventHandler(this.SaveImage_Click);
            // 
            // CurtGrid
            // 
            this.CurtGrid.Location = new System.Drawing.Point(1004, 315);
            this.CurtGrid.Name = "CurtGrid";
            this.CurtGrid.Size = new System.Drawing.Size(104, 29);
            this.CurtGrid.TabIndex = 21;
            this.CurtGrid.Text = "切十字";
            this.CurtGrid.UseVisualStyleBackColor = true;
            this.CurtGrid.Visible = false;
            this.CurtGrid.Click += new System.EventHandler(this.CurtGrid_Click);
            // 
            // Calculate
            // 
            this.Calculate.Location = new System.Drawing.Point(1135, 278);
            this.Calculate.Name = "Calculate";
            this.Calculate.Size = new System.Drawing.Size(104, 29);
            this.Calculate.TabIndex = 22;
            this.Calculate.Text = "生成校正文件";
            this.Calculate.UseVisualStyleBackColor = true;
            this.Calculate.Click += new System.EventHandler(this.Calculate_Click);
            // 
            // cbMirrorX
            // 
            this.cbMirrorX.AutoSize = true;
            this.cbMirrorX.Location = new System.Drawing.Point(1007, 163);
            this.cbMirrorX.Name = "cbMirrorX";
            this.cbMirrorX.Size = new System.Drawing.Size(82, 19);
            this.cbMirrorX.TabIndex = 23;
            this.cbMirrorX.Text = "X方向镜像";
            this.cbMirrorX.UseVisualStyleBackColor = true;
            this.cbMirrorX.CheckedChanged += new System.EventHandler(this.cbMirror_CheckedChanged);
            // 
            // cbMirrorY
            // 
            this.cbMirrorY.AutoSize = true;
            this.cbMirrorY.Location = new System.Drawing.Point(1135, 163);
            this.cbMirrorY.Name = "cbMirrorY";
            this.cbMirrorY.Size = new System.Drawing.Size(81, 19);
            this.cbMirrorY.TabIndex = 24;
            this.cbMirrorY.Text = "Y方向镜像";
            this.cbMirrorY.UseVisualStyleBackColor = true;
            this.cbMirrorY.CheckedChanged += new System.EventHandler(this.cbMirror_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1004, 121);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(67, 15);
            this.label5.TabIndex = 25;
            this.label5.Text = "旋转角度：";
            // 
            // AngleCombox
            // 
            this.AngleCombox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AngleCombox.FormattingEnabled = true;
            this.AngleCombox.Location = new System.Drawing.Point(1090, 121);
            this.AngleCombox.Name = "AngleCombox";
            this.AngleCombox.Size = new System.Drawing.Size(51, 23);
            this.AngleCombox.TabIndex = 26;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(1004, 553);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 15);
            this.label6.TabIndex = 27;
            this.label6.Text = "匹配分数:";
            // 
            // NumMatchScore
            // 
            this.NumMatchScore.Location = new System.Drawing.Point(1068, 551);
            this.NumMatchScore.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NumMatchScore.Name = "NumMatchScore";
            this.NumMatchScore.Size = new System.Drawing.Size(57, 21);
            this.NumMatchScore.TabIndex = 28;
            this.NumMatchScore.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // labmodelLen
            // 
            this.labmodelLen.AutoSize = true;
            this.labmodelLen.Location = new System.Drawing.Point(1001, 512);
            this.labmodelLen.Name = "labmodelLen";
            this.labmodelLen.Size = new System.Drawing.Size(58, 15);
            this.labmodelLen.TabIndex = 27;
            this.labmodelLen.Text = "模板大小:";
            // 
            // ModelLen
            // 
            this.ModelLen.Location = new System.Drawing.Point(1068, 510);
            this.ModelLen.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.ModelLen.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ModelLen.Name = "ModelLen";
            this.ModelLen.Size = new System.Drawing.Size(57, 21);
            this.ModelLen.TabIndex = 28;
            this.ModelLen.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // cbPartCali
            // 
            this.cbPartCali.AutoSize = true;
            this.cbPartCali.Location = new System.Drawing.Point(1007, 350);
            this.cbPartCali.Name = "cbPartCali";
            this.cbPartCali.Size = new System.Drawing.Size(74, 19);
            this.cbPartCali.TabIndex = 29;
            this.cbPartCali.Text = "部分标定";
            this.cbPartCali.UseVisualStyleBackColor = true;
            // 
            // lbStartRow
            // 
            this.lbStartRow.Location = new System.Drawing.Point(998, 380);
            this.lbStartRow.Name = "lbStartRow";
            this.lbStartRow.Size = new System.Drawing.Size(67, 15);
            this.lbStartRow.TabIndex = 30;
            this.lbStartRow.Text = "起始行数：";
            this.lbStartRow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // startRow
            // 
            this.startRow.Location = new System.Drawing.Point(1068, 377);
            this.startRow.Name = "startRow";
            this.startRow.Size = new System.Drawing.Size(53, 21);
            this.startRow.TabIndex = 31;
            // 
            // startColum
            // 
            this.startColum.Location = new System.Drawing.Point(1200, 377);
            this.startColum.Name = "startColum";
            this.startColum.Size = new System.Drawing.Size(53, 21);
            this.startColum.TabIndex = 33;
            // 
            // lbStartCol
            // 
            this.lbStartCol.Location = new System.Drawing.Point(1135, 382);
            this.lbStartCol.Name = "lbStartCol";
            this.lbStartCol.Size = new System.Drawing.Size(67, 15);
            this.lbStartCol.TabIndex = 32;
            this.lbStartCol.Text = "起始列数：";
            this.lbStartCol.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RowNum
            // 
            this.RowNum.Location = new System.Drawing.Point(1068, 407);
            this.RowNum.Name = "RowNum";
            this.RowNum.Size = new System.Drawing.Size(53, 21);
            this.RowNum.TabIndex = 35;
            // 
            // columNum
            // 
            this.columNum.Location = new System.Drawing.Point(1200, 407);
            this.columNum.Name = "columNum";
            this.columNum.Size = new System.Drawing.Size(53, 21);
            this.columNum.TabIndex = 37;
            // 
            // lbColNum
            // 
            this.lbColNum.Location = new System.Drawing.Point(1159, 409);
            this.lbColNum.Name = "lbColNum";
            this.lbColNum.Size = new System.Drawing.Size(43, 15);
            this.lbColNum.TabIndex = 36;
            this.lbColNum.Text = "列数：";
            this.lbColNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbRoiRegion
            // 
            this.cbRoiRegion.AutoSize = true;
            this.cbRoiRegion.Location = new System.Drawing.Point(1135, 348);
            this.cbRoiRegion.Name = "cbRoiRegion";
            this.cbRoiRegion.Size = new System.Drawing.Size(95, 19);
            this.cbRoiRegion.TabIndex = 38;
            this.cbRoiRegion.Text = "绘制ROI区域";
            this.cbRoiRegion.UseVisualStyleBackColor = true;
            this.cbRoiRegion.CheckedChanged += new System.EventHandler(this.cbRoiRegion_CheckedChanged);
            // 
            // lbRowNum
            // 
            this.lbRowNum.Location = new System.Drawing.Point(1022, 407);
            this.lbRowNum.Name = "lbRowNum";
            this.lbRowNum.Size = new System.Drawing.Size(43, 15);
            this.lbRowNum.TabIndex = 39;
            this.lbRowNum.Text = "行数：";
            this.lbRowNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FrmScannerCali
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1257, 759);
            this.Controls.Add(this.lbRowNum);
            this.Controls.Add(this.cbRoiRegion);
            this.Controls.Add(this.columNum);
            this.Controls.Add(this.lbColNum);
            this.Controls.Add(this.RowNum);
            this.Controls.Add(this.startColum);
            this.Controls.Add(this.lbStartCol);
            this.Controls.Add(this.startRow);
            this.Controls.Add(this.lbStartRow);
            this.Controls.Add(this.cbPartCali);
            this.Controls.Add(this.ModelLen);
            this.Controls.Add(this.NumMatchScore);
            this.Controls.Add(this.labmodelLen);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.AngleCombox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbMirrorY);
            this.Controls.Add(this.cbMirrorX);
            this.Controls.Add(this.Calculate);
            this.Controls.Add(this.CurtGrid);
            this.Controls.Add(this.SaveImage);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.OpenImage);
            this.Controls.Add(this.CreateTemplate);
            this.Controls.Add(this.CamSnap);
            this.Controls.Add(this.ScannerArea2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ScannerArea1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.GridCombox);
            this.Controls.Add(this.BtnCorrection);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmScannerCali";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ScannerCali";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmScannerCali_FormClosed);
            this.Load += new System.EventHandler(this.FrmScannerCali_Load);
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumMatchScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ModelLen)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private HalconDotNet.HWindowControl viewPort1;
        private System.Windows.Forms.Button BtnCorrection;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button CamSnap;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 清除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打开图像ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存图像ToolStripMenuItem;
        private System.Windows.Forms.Button CreateTemplate;
        private System.Windows.Forms.Button OpenImage;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button SaveImage;
        private System.Windows.Forms.Button CurtGrid;
        public System.Windows.Forms.ComboBox GridCombox;
        public System.Windows.Forms.TextBox ScannerArea1;
        public System.Windows.Forms.TextBox ScannerArea2;
        private System.Windows.Forms.Button Calculate;
        private System.Windows.Forms.CheckBox cbMirrorX;
        private System.Windows.Forms.CheckBox cbMirrorY;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox AngleCombox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown NumMatchScore;
        private System.Windows.Forms.Label labmodelLen;
        private System.Windows.Forms.NumericUpDown ModelLen;
        private System.Windows.Forms.CheckBox cbPartCali;
        private System.Windows.Forms.Label lbStartRow;
        private System.Windows.Forms.TextBox startRow;
        private System.Windows.Forms.TextBox startColum;
        private System.Windows.Forms.Label lbStartCol;
        private System.Windows.Forms.TextBox RowNum;
        private System.Windows.Forms.TextBox columNum;
        private System.Windows.Forms.Label lbColNum;
        private System.Windows.Forms.CheckBox cbRoiRegion;
        private System.Windows.Forms.Label lbRowNum;
    }
}
