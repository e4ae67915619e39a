namespace LargeFormatVisionProject
{
    partial class FrmLFormatMatch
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
            this.viewPort1 = new HalconDotNet.HWindowControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.打开图像ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存图像ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.清除显示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labResultDis = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.contStrip10 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.激活ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.取消激活ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveTemplate = new System.Windows.Forms.Button();
            this.Match = new System.Windows.Forms.Button();
            this.CreateTemplate = new System.Windows.Forms.Button();
            this.LoadTemplate = new System.Windows.Forms.Button();
            this.MatchSetting = new System.Windows.Forms.Button();
            this.ClearTemplate = new System.Windows.Forms.Button();
            this.CamSnap = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ConSnap = new System.Windows.Forms.Button();
            this.Calibrate = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.DrawProcessRegion = new System.Windows.Forms.Button();
            this.DrawRegion = new System.Windows.Forms.Button();
            this.timerSnap = new System.Windows.Forms.Timer(this.components);
            this.numLight = new System.Windows.Forms.NumericUpDown();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contStrip10.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLight)).BeginInit();
            this.SuspendLayout();
            // 
            // viewPort1
            // 
            this.viewPort1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.ContextMenuStrip = this.contextMenuStrip1;
            this.viewPort1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.viewPort1.ImagePart = new System.Drawing.Rectangle(0, 0, 640, 480);
            this.viewPort1.Location = new System.Drawing.Point(5, 19);
            this.viewPort1.Margin = new System.Windows.Forms.Padding(5);
            this.viewPort1.Name = "viewPort1";
            this.viewPort1.Size = new System.Drawing.Size(995, 695);
            this.viewPort1.TabIndex = 3;
            this.viewPort1.WindowSize = new System.Drawing.Size(995, 695);
            this.viewPort1.HMouseMove += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseMove);
            this.viewPort1.HMouseDown += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseDown);
            this.viewPort1.HMouseUp += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseUp);
            this.viewPort1.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseWheel);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.打开图像ToolStripMenuItem,
            this.保存图像ToolStripMenuItem,
            this.清除显示ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 70);
            // 
            // 打开图像ToolStripMenuItem
            // 
            this.打开图像ToolStripMenuItem.Name = "打开图像ToolStripMenuItem";
            this.打开图像ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.打开图像ToolStripMenuItem.Text = "打开图像";
            this.打开图像ToolStripMenuItem.Click += new System.EventHandler(this.打开图像ToolStripMenuItem_Click);
            // 
            // 保存图像ToolStripMenuItem
            // 
            this.保存图像ToolStripMenuItem.Name = "保存图像ToolStripMenuItem";
            this.保存图像ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.保存图像ToolStripMenuItem.Text = "保存图像";
            this.保存图像ToolStripMenuItem.Click += new System.EventHandler(this.打开图像ToolStripMenuItem_Click);
            // 
            // 清除显示ToolStripMenuItem
            // 
            this.清除显示ToolStripMenuItem.Name = "清除显示ToolStripMenuItem";
            this.清除显示ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.清除显示ToolStripMenuItem.Text = "清除显示";
            this.清除显示ToolStripMenuItem.Click += new System.EventHandler(this.打开图像ToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panel1.Controls.Add(this.labResultDis);
            this.panel1.Controls.Add(this.viewPort1);
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.panel1.Location = new System.Drawing.Point(5, 12);
            this.panel1.Margin = new System.Windows.Forms.Padding(5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1008, 738);
            this.panel1.TabIndex = 11;
            // 
            // labResultDis
            // 
            this.labResultDis.AutoSize = true;
            this.labResultDis.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            this.labResultDis.ForeColor = System.Drawing.Color.Lime;
            this.labResultDis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labResultDis.Location = new System.Drawing.Point(9, 19);
            this.labResultDis.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labResultDis.Name = "labResultDis";
            this.labResultDis.Size = new System.Drawing.Size(16, 24);
            this.labResultDis.TabIndex = 4;
            this.labResultDis.Text = ".";
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.ContextMenuStrip = this.contStrip10;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(1016, 12);
            this.listView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(353, 344);
            this.listView1.TabIndex = 31;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "模板ID";
            this.columnHeader1.Width = 147;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "模板名称";
            this.columnHeader2.Width = 154;
            // 
            // contStrip10
            // 
            this.contStrip10.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.激活ToolStripMenuItem,
            this.取消激活ToolStripMenuItem,
            this.删除ToolStripMenuItem});
            this.contStrip10.Name = "contStrip10";
            this.contStrip10.Size = new System.Drawing.Size(125, 70);
            // 
            // 激活ToolStripMenuItem
            // 
            this.激活ToolStripMenuItem.Name = "激活ToolStripMenuItem";
            this.激活ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.激活ToolStripMenuItem.Text = "激活";
            this.激活ToolStripMenuItem.Click += new System.EventHandler(this.激活ToolStripMenuItem_Click);
            // 
            // 取消激活ToolStripMenuItem
            // 
            this.取消激活ToolStripMenuItem.Name = "取消激活ToolStripMenuItem";
            this.取消激活ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.取消激活ToolStripMenuItem.Text = "取消激活";
            this.取消激活ToolStripMenuItem.Click += new System.EventHandler(this.激活ToolStripMenuItem_Click);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.激活ToolStripMenuItem_Click);
            // 
            // SaveTemplate
            // 
            this.SaveTemplate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SaveTemplate.Location = new System.Drawing.Point(1238, 666);
            this.SaveTemplate.Margin = new System.Windows.Forms.Padding(5);
            this.SaveTemplate.Name = "SaveTemplate";
            this.SaveTemplate.Size = new System.Drawing.Size(99, 29);
            this.SaveTemplate.TabIndex = 34;
            this.SaveTemplate.Text = "保存模板";
            this.SaveTemplate.UseVisualStyleBackColor = true;
            this.SaveTemplate.Click += new System.EventHandler(this.SaveTemplate_Click);
            // 
            // Match
            // 
            this.Match.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Match.Location = new System.Drawing.Point(1238, 719);
            this.Match.Margin = new System.Windows.Forms.Padding(5);
            this.Match.Name = "Match";
            this.Match.Size = new System.Drawing.Size(99, 29);
            this.Match.TabIndex = 35;
            this.Match.Text = "匹配";
            this.Match.UseVisualStyleBackColor = true;
            this.Match.Click += new System.EventHandler(this.Match_Click);
            // 
            // CreateTemplate
            // 
            this.CreateTemplate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CreateTemplate.Location = new System.Drawing.Point(1060, 614);
            this.CreateTemplate.Margin = new System.Windows.Forms.Padding(5);
            this.CreateTemplate.Name = "CreateTemplate";
            this.CreateTemplate.Size = new System.Drawing.Size(99, 29);
            this.CreateTemplate.TabIndex = 35;
            this.CreateTemplate.Text = "生成模板";
            this.CreateTemplate.UseVisualStyleBackColor = true;
            this.CreateTemplate.Click += new System.EventHandler(this.CreateTemplate_Click);
            // 
            // LoadTemplate
            // 
            this.LoadTemplate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LoadTemplate.Location = new System.Drawing.Point(1060, 666);
            this.LoadTemplate.Margin = new System.Windows.Forms.Padding(5);
            this.LoadTemplate.Name = "LoadTemplate";
            this.LoadTemplate.Size = new System.Drawing.Size(99, 29);
            this.LoadTemplate.TabIndex = 35;
            this.LoadTemplate.Text = "载入模板";
            this.LoadTemplate.UseVisualStyleBackColor = true;
            this.LoadTemplate.Click += new System.EventHandler(this.LoadTemplate_Click);
            // 
            // MatchSetting
            // 
            this.MatchSetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.MatchSetting.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MatchSetting.Location = new System.Drawing.Point(1060, 719);
            this.MatchSetting.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MatchSetting.Name = "MatchSetting";
            this.MatchSetting.Size = new System.Drawing.Size(99, 29);
            this.MatchSetting.TabIndex = 36;
            this.MatchSetting.Text = "匹配设置";
            this.MatchSetting.UseVisualStyleBackColor = true;
            this.MatchSetting.Click += new System.EventHandler(this.MatchSetting_Click);
            // 
            // ClearTemplate
            // 
            this.ClearTemplate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ClearTemplate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ClearTemplate.Location = new System.Drawing.Point(1238, 614);
            this.ClearTemplate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ClearTemplate.Name = "ClearTemplate";
            this.ClearTemplate.Size = new System.Drawing.Size(99, 29);
            this.ClearTemplate.TabIndex = 37;
            this.ClearTemplate.Text = "清空模板";
            this.ClearTemplate.UseVisualStyleBackColor = true;
            this.ClearTemplate.Click += new System.EventHandler(this.ClearTemplate_Click);
            // 
            // CamSnap
            // 
            this.CamSnap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CamSnap.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CamSnap.Location = new System.Drawing.Point(1060, 509);
            this.CamSnap.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.CamSnap.Name = "CamSnap";
            this.CamSnap.Size = new System.Drawing.Size(99, 29);
            this.CamSnap.TabIndex = 38;
            this.CamSnap.Text = "拍照";
            this.CamSnap.UseVisualStyleBackColor = true;
            this.CamSnap.Click += new System.EventHandler(this.CamSnap_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(1214, 509);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 22);
            this.label1.TabIndex = 40;
            this.label1.Text = "亮度:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ConSnap
            // 
            this.ConSnap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ConSnap.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ConSnap.Location = new System.Drawing.Point(1060, 561);
            this.ConSnap.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ConSnap.Name = "ConSnap";
            this.ConSnap.Size = new System.Drawing.Size(99, 29);
            this.ConSnap.TabIndex = 41;
            this.ConSnap.Text = "预览";
            this.ConSnap.UseVisualStyleBackColor = true;
            this.ConSnap.Click += new System.EventHandler(this.ConSnap_Click);
            // 
            // Calibrate
            // 
            this.Calibrate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Calibrate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Calibrate.Location = new System.Drawing.Point(1238, 561);
            this.Calibrate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Calibrate.Name = "Calibrate";
            this.Calibrate.Size = new System.Drawing.Size(99, 29);
            this.Calibrate.TabIndex = 42;
            this.Calibrate.Text = "标定";
            this.Calibrate.UseVisualStyleBackColor = true;
            this.Calibrate.Click += new System.EventHandler(this.Calibrate_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.DrawProcessRegion);
            this.groupBox1.Controls.Add(this.DrawRegion);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.groupBox1.Location = new System.Drawing.Point(1017, 366);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(352, 116);
            this.groupBox1.TabIndex = 43;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "绘制区域设置";
            // 
            // DrawProcessRegion
            // 
            this.DrawProcessRegion.Location = new System.Drawing.Point(233, 46);
            this.DrawProcessRegion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DrawProcessRegion.Name = "DrawProcessRegion";
            this.DrawProcessRegion.Size = new System.Drawing.Size(76, 42);
            this.DrawProcessRegion.TabIndex = 0;
            this.DrawProcessRegion.Text = "加工图档";
            this.DrawProcessRegion.UseVisualStyleBackColor = true;
            this.DrawProcessRegion.Click += new System.EventHandler(this.DrawRegion_Click);
            // 
            // DrawRegion
            // 
            this.DrawRegion.Location = new System.Drawing.Point(66, 46);
            this.DrawRegion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DrawRegion.Name = "DrawRegion";
            this.DrawRegion.Size = new System.Drawing.Size(76, 42);
            this.DrawRegion.TabIndex = 0;
            this.DrawRegion.Text = "特征框";
            this.DrawRegion.UseVisualStyleBackColor = true;
            this.DrawRegion.Click += new System.EventHandler(this.DrawRegion_Click);
            // 
            // timerSnap
            // 
            this.timerSnap.Tick += new System.EventHandler(this.timerSnap_Tick);
            // 
            // numLight
            // 
            this.numLight.Location = new System.Drawing.Point(1269, 511);
            this.numLight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numLight.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numLight.Name = "numLight";
            this.numLight.Size = new System.Drawing.Size(68, 21);
            this.numLight.TabIndex = 45;
            this.numLight.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numLight.ValueChanged += new System.EventHandler(this.numLight_ValueChanged);
            // 
            // FrmLFormatMatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1373, 769);
            this.Controls.Add(this.numLight);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Calibrate);
            this.Controls.Add(this.ConSnap);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CamSnap);
            this.Controls.Add(this.ClearTemplate);
            this.Controls.Add(this.MatchSetting);
            this.Controls.Add(this.SaveTemplate);
            this.Controls.Add(this.LoadTemplate);
            this.Controls.Add(this.CreateTemplate);
            this.Controls.Add(this.Match);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FrmLFormatMatch";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmLFormatMatch";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmLFormatMatch_FormClosed);
            this.Load += new System.EventHandler(this.FrmLFormatMatch_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contStrip10.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numLight)).EndInit();
            this.ResumeLayout(false);

        }

        private HalconDotNet.HWindowControl viewPort1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labResultDis;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button SaveTemplate;
        private System.Windows.Forms.Button Match;
        private System.Windows.Forms.Button CreateTemplate;
        private System.Windows.Forms.Button LoadTemplate;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 打开图像ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存图像ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 清除显示ToolStripMenuItem;
        public System.Windows.Forms.Button MatchSetting;
        public System.Windows.Forms.Button ClearTemplate;
        public System.Windows.Forms.Button CamSnap;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button ConSnap;
        public System.Windows.Forms.Button Calibrate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button DrawProcessRegion;
        private System.Windows.Forms.Button DrawRegion;
        private System.Windows.Forms.ContextMenuStrip contStrip10;
        private System.Windows.Forms.ToolStripMenuItem 激活ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 取消激活ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.Timer timerSnap;
        private System.Windows.Forms.NumericUpDown numLight;
    }
}
