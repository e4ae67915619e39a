namespace LargeFormatVisionProject
{
    partial class FrmWidthMeasure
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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labResultDis = new System.Windows.Forms.Label();
            this.viewPort1 = new HalconDotNet.HWindowControl();
            this.CamSnap = new System.Windows.Forms.Button();
            this.SaveImage = new System.Windows.Forms.Button();
            this.OpenImage = new System.Windows.Forms.Button();
            this.bntMeasure = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.nOffsetY = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nOffsetX = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.radioMeaLineW = new System.Windows.Forms.RadioButton();
            this.radioMeaLineDis = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textROIH = new System.Windows.Forms.TextBox();
            this.textROIT = new System.Windows.Forms.TextBox();
            this.textROIW = new System.Windows.Forms.TextBox();
            this.Label49 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textROIY = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textROIX = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textROIH2 = new System.Windows.Forms.TextBox();
            this.textROIT2 = new System.Windows.Forms.TextBox();
            this.textROIW2 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textROIY2 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textROIX2 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.textROIH3 = new System.Windows.Forms.TextBox();
            this.textROIW3 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.textROIY3 = new System.Windows.Forms.TextBox();
            this.btnRegionMea = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.textROIX3 = new System.Windows.Forms.TextBox();
            this.btnRegion1 = new System.Windows.Forms.Button();
            this.btnRegion2 = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.tOffsetmmpixel = new System.Windows.Forms.NumericUpDown();
            this.mm = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nOffsetY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOffsetX)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tOffsetmmpixel)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel1.Controls.Add(this.labResultDis);
            this.panel1.Controls.Add(this.viewPort1);
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1005, 759);
            this.panel1.TabIndex = 8;
            // 
            // labResultDis
            // 
            this.labResultDis.AutoSize = true;
            this.labResultDis.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            this.labResultDis.ForeColor = System.Drawing.Color.Lime;
            this.labResultDis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labResultDis.Location = new System.Drawing.Point(12, 11);
            this.labResultDis.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labResultDis.Name = "labResultDis";
            this.labResultDis.Size = new System.Drawing.Size(16, 24);
            this.labResultDis.TabIndex = 5;
            this.labResultDis.Text = ".";
            // 
            // viewPort1
            // 
            this.viewPort1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.ImagePart = new System.Drawing.Rectangle(0, 0, 640, 480);
            this.viewPort1.Location = new System.Drawing.Point(3, 3);
            this.viewPort1.Name = "viewPort1";
            this.viewPort1.Size = new System.Drawing.Size(992, 746);
            this.viewPort1.TabIndex = 2;
            this.viewPort1.WindowSize = new System.Drawing.Size(992, 746);
            this.viewPort1.HMouseMove += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseMove);
            this.viewPort1.HMouseUp += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseUp);
            this.viewPort1.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseWheel);
            // 
            // CamSnap
            // 
            this.CamSnap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CamSnap.Location = new System.Drawing.Point(1012, 643);
            this.CamSnap.Name = "CamSnap";
            this.CamSnap.Size = new System.Drawing.Size(100, 29);
            this.CamSnap.TabIndex = 9;
            this.CamSnap.Text = "拍照";
            this.CamSnap.UseVisualStyleBackColor = true;
            this.CamSnap.Click += new System.EventHandler(this.CamSnap_Click);
            // 
            // SaveImage
            // 
            this.SaveImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.SaveImage.Location = new System.Drawing.Point(1133, 720);
            this.SaveImage.Name = "SaveImage";
            this.SaveImage.Size = new System.Drawing.Size(100, 29);
            this.SaveImage.TabIndex = 10;
            this.SaveImage.Text = "保存图像";
            this.SaveImage.UseVisualStyleBackColor = true;
            this.SaveImage.Click += new System.EventHandler(this.SaveImage_Click);
            // 
            // OpenImage
            // 
            this.OpenImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.OpenImage.Location = new System.Drawing.Point(1012, 720);
            this.OpenImage.Name = "OpenImage";
            this.OpenImage.Size = new System.Drawing.Size(100, 29);
            this.OpenImage.TabIndex = 11;
            this.OpenImage.Text = "打开图像";
            this.OpenImage.UseVisualStyleBackColor = true;
            this.OpenImage.Click += new System.EventHandler(this.OpenImage_Click);
            // 
            // bntMeasure
            // 
            this.bntMeasure.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.bntMeasure.Location = new System.Drawing.Point(1133, 642);
            this.bntMeasure.Name = "bntMeasure";
            this.bntMeasure.Size = new System.Drawing.Size(100, 29);
            this.bntMeasure.TabIndex = 9;
            this.bntMeasure.Text = "测量";
            this.bntMeasure.UseVisualStyleBackColor = true;
            this.bntMeasure.Click += new System.EventHandler(this.bntMeasure_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.mm);
            this.groupBox2.Controls.Add(this.tOffsetmmpixel);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.nOffsetY);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.nOffsetX);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(1012, 119);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(227, 151);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "测量参数";
            // 
            // nOffsetY
            // 
            this.nOffsetY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.nOffsetY.Location = new System.Drawing.Point(106, 71);
            this.nOffsetY.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.nOffsetY.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nOffsetY.Name = "nOffsetY";
            this.nOffsetY.Size = new System.Drawing.Size(69, 21);
            this.nOffsetY.TabIndex = 18;
            this.nOffsetY.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nOffsetY.ValueChanged += new System.EventHandler(this.nOffsetY_ValueChanged);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(4, 72);
            this.label4.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 15);
            this.label4.TabIndex = 16;
            this.label4.Text = "高阈值:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nOffsetX
            // 
            this.nOffsetX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.nOffsetX.Location = new System.Drawing.Point(106, 32);
            this.nOffsetX.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.nOffsetX.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nOffsetX.Name = "nOffsetX";
            this.nOffsetX.Size = new System.Drawing.Size(69, 21);
            this.nOffsetX.TabIndex = 18;
            this.nOffsetX.ValueChanged += new System.EventHandler(this.nOffsetX_ValueChanged);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(4, 33);
            this.label7.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(94, 15);
            this.label7.TabIndex = 16;
            this.label7.Text = "低阈值:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // radioMeaLineW
            // 
            this.radioMeaLineW.AutoSize = true;
            this.radioMeaLineW.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioMeaLineW.Location = new System.Drawing.Point(50, 33);
            this.radioMeaLineW.Name = "radioMeaLineW";
            this.radioMeaLineW.Size = new System.Drawing.Size(59, 16);
            this.radioMeaLineW.TabIndex = 19;
            this.radioMeaLineW.TabStop = true;
            this.radioMeaLineW.Text = "测线宽";
            this.radioMeaLineW.UseVisualStyleBackColor = true;
            // 
            // radioMeaLineDis
            // 
            this.radioMeaLineDis.AutoSize = true;
            this.radioMeaLineDis.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioMeaLineDis.Location = new System.Drawing.Point(50, 78);
            this.radioMeaLineDis.Name = "radioMeaLineDis";
            this.radioMeaLineDis.Size = new System.Drawing.Size(95, 16);
            this.radioMeaLineDis.TabIndex = 20;
            this.radioMeaLineDis.TabStop = true;
            this.radioMeaLineDis.Text = "测两线的距离";
            this.radioMeaLineDis.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioMeaLineDis);
            this.groupBox1.Controls.Add(this.radioMeaLineW);
            this.groupBox1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox1.Location = new System.Drawing.Point(1012, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(227, 102);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "测量项";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox3.Controls.Add(this.textROIH);
            this.groupBox3.Controls.Add(this.textROIT);
            this.groupBox3.Controls.Add(this.textROIW);
            this.groupBox3.Controls.Add(this.Label49);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.textROIY);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.textROIX);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Location = new System.Drawing.Point(6, 7);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(221, 241);
            this.groupBox3.TabIndex = 40;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "ROI显示信息";
            // 
            // textROIH
            // 
            this.textROIH.Location = new System.Drawing.Point(100, 213);
            this.textROIH.Name = "textROIH";
            this.textROIH.Size = new System.Drawing.Size(120, 21);
            this.textROIH.TabIndex = 43;
            // 
            // textROIT
            // 
            this.textROIT.Location = new System.Drawing.Point(99, 119);
            this.textROIT.Name = "textROIT";
            this.textROIT.Size = new System.Drawing.Size(120, 21);
            this.textROIT.TabIndex = 43;
            // 
            // textROIW
            // 
            this.textROIW.Location = new System.Drawing.Point(101, 166);
            this.textROIW.Name = "textROIW";
            this.textROIW.Size = new System.Drawing.Size(119, 21);
            this.textROIW.TabIndex = 44;
            // 
            // Label49
            // 
            this.Label49.BackColor = System.Drawing.Color.Transparent;
            this.Label49.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label49.ForeColor = System.Drawing.Color.Black;
            this.Label49.Location = new System.Drawing.Point(15, 28);
            this.Label49.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.Label49.Name = "Label49";
            this.Label49.Size = new System.Drawing.Size(79, 20);
            this.Label49.TabIndex = 42;
            this.Label49.Text = "中心点X：";
            this.Label49.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(38, 166);
            this.label1.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 20);
            this.label1.TabIndex = 41;
            this.label1.Text = "宽度：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textROIY
            // 
            this.textROIY.Location = new System.Drawing.Point(100, 73);
            this.textROIY.Name = "textROIY";
            this.textROIY.Size = new System.Drawing.Size(119, 21);
            this.textROIY.TabIndex = 44;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(16, 73);
            this.label2.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 20);
            this.label2.TabIndex = 41;
            this.label2.Text = "中心点Y：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(38, 213);
            this.label3.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 20);
            this.label3.TabIndex = 40;
            this.label3.Text = "高度：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textROIX
            // 
            this.textROIX.Location = new System.Drawing.Point(100, 28);
            this.textROIX.Name = "textROIX";
            this.textROIX.Size = new System.Drawing.Size(119, 21);
            this.textROIX.TabIndex = 45;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(-4, 119);
            this.label5.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(98, 20);
            this.label5.TabIndex = 40;
            this.label5.Text = "中心点角度：";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(1012, 276);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(237, 274);
            this.tabControl1.TabIndex = 14;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(229, 248);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "区域1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(229, 248);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "区域2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox4.Controls.Add(this.textROIH2);
            this.groupBox4.Controls.Add(this.textROIT2);
            this.groupBox4.Controls.Add(this.textROIW2);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.textROIY2);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.textROIX2);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Location = new System.Drawing.Point(2, 8);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(221, 241);
            this.groupBox4.TabIndex = 41;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "ROI显示信息";
            // 
            // textROIH2
            // 
            this.textROIH2.Location = new System.Drawing.Point(100, 213);
            this.textROIH2.Name = "textROIH2";
            this.textROIH2.Size = new System.Drawing.Size(120, 21);
            this.textROIH2.TabIndex = 43;
            // 
            // textROIT2
            // 
            this.textROIT2.Location = new System.Drawing.Point(99, 119);
            this.textROIT2.Name = "textROIT2";
            this.textROIT2.Size = new System.Drawing.Size(120, 21);
            this.textROIT2.TabIndex = 43;
            // 
            // textROIW2
            // 
            this.textROIW2.Location = new System.Drawing.Point(101, 166);
            this.textROIW2.Name = "textROIW2";
            this.textROIW2.Size = new System.Drawing.Size(119, 21);
            this.textROIW2.TabIndex = 44;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(15, 28);
            this.label6.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 20);
            this.label6.TabIndex = 42;
            this.label6.Text = "中心点X：";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(38, 166);
            this.label8.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 20);
            this.label8.TabIndex = 41;
            this.label8.Text = "宽度：";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textROIY2
            // 
            this.textROIY2.Location = new System.Drawing.Point(100, 73);
            this.textROIY2.Name = "textROIY2";
            this.textROIY2.Size = new System.Drawing.Size(119, 21);
            this.textROIY2.TabIndex = 44;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(16, 73);
            this.label9.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 20);
            this.label9.TabIndex = 41;
            this.label9.Text = "中心点Y：";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(38, 213);
            this.label10.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 20);
            this.label10.TabIndex = 40;
            this.label10.Text = "高度：";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textROIX2
            // 
            this.textROIX2.Location = new System.Drawing.Point(100, 28);
            this.textROIX2.Name = "textROIX2";
            this.textROIX2.Size = new System.Drawing.Size(119, 21);
            this.textROIX2.TabIndex = 45;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Location = new System.Drawing.Point(-4, 119);
            this.label11.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(98, 20);
            this.label11.TabIndex = 40;
            this.label11.Text = "中心点角度：";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox5);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(229, 248);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "测量显示框";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox5.Controls.Add(this.textROIH3);
            this.groupBox5.Controls.Add(this.textROIW3);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.textROIY3);
            this.groupBox5.Controls.Add(this.btnRegionMea);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.label15);
            this.groupBox5.Controls.Add(this.textROIX3);
            this.groupBox5.Location = new System.Drawing.Point(4, 4);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(221, 241);
            this.groupBox5.TabIndex = 42;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "ROI显示信息";
            // 
            // textROIH3
            // 
            this.textROIH3.Location = new System.Drawing.Point(100, 165);
            this.textROIH3.Name = "textROIH3";
            this.textROIH3.Size = new System.Drawing.Size(120, 21);
            this.textROIH3.TabIndex = 43;
            // 
            // textROIW3
            // 
            this.textROIW3.Location = new System.Drawing.Point(101, 118);
            this.textROIW3.Name = "textROIW3";
            this.textROIW3.Size = new System.Drawing.Size(119, 21);
            this.textROIW3.TabIndex = 44;
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(15, 28);
            this.label12.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(79, 20);
            this.label12.TabIndex = 42;
            this.label12.Text = "中心点X：";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(38, 118);
            this.label13.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(56, 20);
            this.label13.TabIndex = 41;
            this.label13.Text = "宽度：";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textROIY3
            // 
            this.textROIY3.Location = new System.Drawing.Point(100, 73);
            this.textROIY3.Name = "textROIY3";
            this.textROIY3.Size = new System.Drawing.Size(119, 21);
            this.textROIY3.TabIndex = 44;
            // 
            // btnRegionMea
            // 
            this.btnRegionMea.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btnRegionMea.Location = new System.Drawing.Point(120, 206);
            this.btnRegionMea.Name = "btnRegionMea";
            this.btnRegionMea.Size = new System.Drawing.Size(100, 29);
            this.btnRegionMea.TabIndex = 9;
            this.btnRegionMea.Text = "测量框";
            this.btnRegionMea.UseVisualStyleBackColor = true;
            this.btnRegionMea.Click += new System.EventHandler(this.btnRegionMea_Click);
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(16, 73);
            this.label14.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(78, 20);
            this.label14.TabIndex = 41;
            this.label14.Text = "中心点Y：";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(38, 165);
            this.label15.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 20);
            this.label15.TabIndex = 40;
            this.label15.Text = "高度：";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textROIX3
            // 
            this.textROIX3.Location = new System.Drawing.Point(100, 28);
            this.textROIX3.Name = "textROIX3";
            this.textROIX3.Size = new System.Drawing.Size(119, 21);
            this.textROIX3.TabIndex = 45;
            // 
            // btnRegion1
            // 
            this.btnRegion1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btnRegion1.Location = new System.Drawing.Point(1012, 566);
            this.btnRegion1.Name = "btnRegion1";
            this.btnRegion1.Size = new System.Drawing.Size(100, 29);
            this.btnRegion1.TabIndex = 9;
            this.btnRegion1.Text = "区域1";
            this.btnRegion1.UseVisualStyleBackColor = true;
            this.btnRegion1.Click += new System.EventHandler(this.btnRegion1_Click);
            // 
            // btnRegion2
            // 
            this.btnRegion2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btnRegion2.Location = new System.Drawing.Point(1133, 566);
            this.btnRegion2.Name = "btnRegion2";
            this.btnRegion2.Size = new System.Drawing.Size(100, 29);
            this.btnRegion2.TabIndex = 9;
            this.btnRegion2.Text = "区域2";
            this.btnRegion2.UseVisualStyleBackColor = true;
            this.btnRegion2.Click += new System.EventHandler(this.btnRegion2_Click);
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Location = new System.Drawing.Point(4, 112);
            this.label16.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(94, 15);
            this.label16.TabIndex = 16;
            this.label16.Text = "当量补偿:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tOffsetmmpixel
            // 
            this.tOffsetmmpixel.DecimalPlaces = 4;
            this.tOffsetmmpixel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tOffsetmmpixel.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.tOffsetmmpixel.Location = new System.Drawing.Point(106, 111);
            this.tOffsetmmpixel.Margin = new System.Windows.Forms.Padding(1, 8, 1, 8);
            this.tOffsetmmpixel.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.tOffsetmmpixel.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.tOffsetmmpixel.Name = "tOffsetmmpixel";
            this.tOffsetmmpixel.Size = new System.Drawing.Size(69, 21);
            this.tOffsetmmpixel.TabIndex = 18;
            this.tOffsetmmpixel.ValueChanged += new System.EventHandler(this.tOffsetmmpixel_ValueChanged);
            // 
            // mm
            // 
            this.mm.AutoSize = true;
            this.mm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mm.Location = new System.Drawing.Point(178, 113);
            this.mm.Name = "mm";
            this.mm.Size = new System.Drawing.Size(39, 15);
            this.mm.TabIndex = 19;
            this.mm.Text = "mm/p";
            // 
            // FrmWidthMeasure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1249, 762);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.SaveImage);
            this.Controls.Add(this.OpenImage);
            this.Controls.Add(this.btnRegion2);
            this.Controls.Add(this.btnRegion1);
            this.Controls.Add(this.bntMeasure);
            this.Controls.Add(this.CamSnap);
            this.Controls.Add(this.panel1);
            this.Name = "FrmWidthMeasure";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "宽度测量";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmWidthMeasure_FormClosed);
            this.Load += new System.EventHandler(this.FrmWidthMeasure_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nOffsetY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOffsetX)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tOffsetmmpixel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private HalconDotNet.HWindowControl viewPort1;
        private System.Windows.Forms.Button CamSnap;
        private System.Windows.Forms.Button SaveImage;
        private System.Windows.Forms.Button OpenImage;
        private System.Windows.Forms.Button bntMeasure;
        private System.Windows.Forms.GroupBox groupBox2;
        internal System.Windows.Forms.NumericUpDown nOffsetY;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.NumericUpDown nOffsetX;
        internal System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labResultDis;
        private System.Windows.Forms.RadioButton radioMeaLineDis;
        private System.Windows.Forms.RadioButton radioMeaLineW;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textROIH;
        private System.Windows.Forms.TextBox textROIT;
        private System.Windows.Forms.TextBox textROIW;
        internal System.Windows.Forms.Label Label49;
        internal System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textROIY;
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textROIX;
        internal System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox textROIH2;
        private System.Windows.Forms.TextBox textROIT2;
        private System.Windows.Forms.TextBox textROIW2;
        internal System.Windows.Forms.Label label6;
        internal System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textROIY2;
        internal System.Windows.Forms.Label label9;
        internal System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textROIX2;
        internal System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnRegion1;
        private System.Windows.Forms.Button btnRegion2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox textROIH3;
        private System.Windows.Forms.TextBox textROIW3;
        internal System.Windows.Forms.Label label12;
        internal System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textROIY3;
        private System.Windows.Forms.Button btnRegionMea;
        internal System.Windows.Forms.Label label14;
        internal System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textROIX3;
        internal System.Windows.Forms.NumericUpDown tOffsetmmpixel;
        internal System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label mm;


    }
}
