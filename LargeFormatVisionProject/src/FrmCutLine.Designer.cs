using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LargeFormatVisionProject
{
    partial class FrmCutLine
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.viewPort1 = new HalconDotNet.HWindowControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.清除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开图像ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存图像ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CutLineS = new System.Windows.Forms.Button();
            this.CreateTemplate = new System.Windows.Forms.Button();
            this.CamSnap = new System.Windows.Forms.Button();
            this.GetResult = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.texYCor = new System.Windows.Forms.TextBox();
            this.texXCor = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SendResult = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel1.Controls.Add(this.viewPort1);
            this.panel1.Location = new System.Drawing.Point(8, 8);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(856, 601);
            this.panel1.TabIndex = 8;
            // 
            // viewPort1
            // 
            this.viewPort1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.ContextMenuStrip = this.contextMenuStrip1;
            this.viewPort1.ImagePart = new System.Drawing.Rectangle(0, 0, 640, 480);
            this.viewPort1.Location = new System.Drawing.Point(3, 8);
            this.viewPort1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.viewPort1.Name = "viewPort1";
            this.viewPort1.Size = new System.Drawing.Size(846, 590);
            this.viewPort1.TabIndex = 2;
            this.viewPort1.WindowSize = new System.Drawing.Size(846, 590);
            this.viewPort1.HMouseDown += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseDown);
            this.viewPort1.HMouseUp += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseUp);
            this.viewPort1.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseWheel);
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
            this.清除ToolStripMenuItem.Click += new System.EventHandler(this.清除ToolStripMenuItem_Click);
            // 
            // 打开图像ToolStripMenuItem
            // 
            this.打开图像ToolStripMenuItem.Name = "打开图像ToolStripMenuItem";
            this.打开图像ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.打开图像ToolStripMenuItem.Text = "打开图像";
            this.打开图像ToolStripMenuItem.Click += new System.EventHandler(this.清除ToolStripMenuItem_Click);
            // 
            // 保存图像ToolStripMenuItem
            // 
            this.保存图像ToolStripMenuItem.Name = "保存图像ToolStripMenuItem";
            this.保存图像ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.保存图像ToolStripMenuItem.Text = "保存图像";
            this.保存图像ToolStripMenuItem.Click += new System.EventHandler(this.清除ToolStripMenuItem_Click);
            // 
            // CutLineS
            // 
            this.CutLineS.Location = new System.Drawing.Point(902, 35);
            this.CutLineS.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.CutLineS.Name = "CutLineS";
            this.CutLineS.Size = new System.Drawing.Size(121, 36);
            this.CutLineS.TabIndex = 25;
            this.CutLineS.Text = "切十字";
            this.CutLineS.UseVisualStyleBackColor = true;
            this.CutLineS.Click += new System.EventHandler(this.CutLineS_Click);
            // 
            // CreateTemplate
            // 
            this.CreateTemplate.Location = new System.Drawing.Point(902, 200);
            this.CreateTemplate.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.CreateTemplate.Name = "CreateTemplate";
            this.CreateTemplate.Size = new System.Drawing.Size(121, 36);
            this.CreateTemplate.TabIndex = 24;
            this.CreateTemplate.Text = "创建模板";
            this.CreateTemplate.UseVisualStyleBackColor = true;
            this.CreateTemplate.Click += new System.EventHandler(this.CreateTemplate_Click);
            // 
            // CamSnap
            // 
            this.CamSnap.Location = new System.Drawing.Point(902, 118);
            this.CamSnap.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.CamSnap.Name = "CamSnap";
            this.CamSnap.Size = new System.Drawing.Size(121, 36);
            this.CamSnap.TabIndex = 23;
            this.CamSnap.Text = "拍照";
            this.CamSnap.UseVisualStyleBackColor = true;
            this.CamSnap.Click += new System.EventHandler(this.CamSnap_Click);
            // 
            // GetResult
            // 
            this.GetResult.Location = new System.Drawing.Point(902, 282);
            this.GetResult.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.GetResult.Name = "GetResult";
            this.GetResult.Size = new System.Drawing.Size(121, 36);
            this.GetResult.TabIndex = 22;
            this.GetResult.Text = "获取十字中心";
            this.GetResult.UseVisualStyleBackColor = true;
            this.GetResult.Click += new System.EventHandler(this.GetResult_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.texYCor);
            this.groupBox1.Controls.Add(this.texXCor);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(871, 424);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(181, 180);
            this.groupBox1.TabIndex = 26;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "结果";
            // 
            // texYCor
            // 
            this.texYCor.Location = new System.Drawing.Point(41, 116);
            this.texYCor.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.texYCor.Name = "texYCor";
            this.texYCor.Size = new System.Drawing.Size(93, 21);
            this.texYCor.TabIndex = 1;
            // 
            // texXCor
            // 
            this.texXCor.Location = new System.Drawing.Point(41, 48);
            this.texXCor.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.texXCor.Name = "texXCor";
            this.texXCor.Size = new System.Drawing.Size(93, 21);
            this.texXCor.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "Y：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(141, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 15);
            this.label4.TabIndex = 0;
            this.label4.Text = "mm";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(141, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 15);
            this.label3.TabIndex = 0;
            this.label3.Text = "mm";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "X：";
            // 
            // SendResult
            // 
            this.SendResult.Location = new System.Drawing.Point(902, 365);
            this.SendResult.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.SendResult.Name = "SendResult";
            this.SendResult.Size = new System.Drawing.Size(121, 36);
            this.SendResult.TabIndex = 22;
            this.SendResult.Text = "发送结果";
            this.SendResult.UseVisualStyleBackColor = true;
            this.SendResult.Click += new System.EventHandler(this.SendResult_Click);
            // 
            // FrmCutLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1057, 616);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.CutLineS);
            this.Controls.Add(this.CreateTemplate);
            this.Controls.Add(this.CamSnap);
            this.Controls.Add(this.SendResult);
            this.Controls.Add(this.GetResult);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FrmCutLine";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "切十字";
            this.Load += new System.EventHandler(this.FrmCutLine_Load);
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private HalconDotNet.HWindowControl viewPort1;//显示窗体控件对象
        public InteractiveROI.ROIController roiController1;//显示窗体控制对象
        private Panel panel1;

        private Button CutLineS;
        private Button CreateTemplate;
        private Button CamSnap;
        private Button GetResult;
        private GroupBox groupBox1;
        private TextBox texYCor;
        private TextBox texXCor;
        private Label label2;
        private Label label4;
        private Label label3;
        private Label label1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 清除ToolStripMenuItem;
        private ToolStripMenuItem 打开图像ToolStripMenuItem;
        private ToolStripMenuItem 保存图像ToolStripMenuItem;
        private Button SendResult;
    }
}
