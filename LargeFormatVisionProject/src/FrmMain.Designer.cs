using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LargeFormatVisionProject
{
    partial class FrmMain
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.contStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.激活ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.选择ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.返回预览toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.下一个ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.激活ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.选择ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.返回预览toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.上一个ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.下一个ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.contStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.激活ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.选择ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.返回预览toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.上一个ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.下一个ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.contStrip9 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.激活ToolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.选择ToolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.返回预览toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.上一个ToolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.contStrip8 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.激活ToolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.选择ToolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.返回预览toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.上一个ToolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.下一个ToolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.contStrip7 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.激活ToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.选择ToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.返回预览toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.上一个ToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.下一个ToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.contStrip4 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.激活ToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.选择ToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.返回预览toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.上一个ToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.下一个ToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.contStrip6 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.激活ToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.选择ToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.返回预览toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.上一个ToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.下一个ToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.contStrip5 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.激活ToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.选择ToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.返回预览toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.上一个ToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.下一个ToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.Strip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.打开图像toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.保存图像toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.补偿设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.超幅面设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.视觉配置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.宽度测量ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImagePicBox = new System.Windows.Forms.PictureBox();
            this.hWindowC5 = new HalconDotNet.HWindowControl();
            this.hWindowC6 = new HalconDotNet.HWindowControl();
            this.hWindowC4 = new HalconDotNet.HWindowControl();
            this.hWindowC7 = new HalconDotNet.HWindowControl();
            this.hWindowC8 = new HalconDotNet.HWindowControl();
            this.hWindowC9 = new HalconDotNet.HWindowControl();
            this.hWindowC3 = new HalconDotNet.HWindowControl();
            this.hWindowC2 = new HalconDotNet.HWindowControl();
            this.hWindowC1 = new HalconDotNet.HWindowControl();
            this.labN7 = new System.Windows.Forms.Label();
            this.labN3 = new System.Windows.Forms.Label();
            this.labN5 = new System.Windows.Forms.Label();
            this.labN4 = new System.Windows.Forms.Label();
            this.labN6 = new System.Windows.Forms.Label();
            this.labN2 = new System.Windows.Forms.Label();
            this.labN8 = new System.Windows.Forms.Label();
            this.labN1 = new System.Windows.Forms.Label();
            this.labN9 = new System.Windows.Forms.Label();
            this.dThickness = new System.Windows.Forms.TextBox();
            this.CreateTemplate = new System.Windows.Forms.Button();
            this.Calibrate = new System.Windows.Forms.Button();
            this.LoadTemplate = new System.Windows.Forms.Button();
            this.GetEdge = new System.Windows.Forms.Button();
            this.Match = new System.Windows.Forms.Button();
            this.ComLight = new System.Windows.Forms.ComboBox();
            this.SaveTemplate = new System.Windows.Forms.Button();
            this.ConSnap = new System.Windows.Forms.Button();
            this.ClearTemplate = new System.Windows.Forms.Button();
            this.CamSnap = new System.Windows.Forms.Button();
            this.EdgeSetting = new System.Windows.Forms.Button();
            this.MatchSetting = new System.Windows.Forms.Button();
            this.contStrip10 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.激活ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.取消激活ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnVLib = new System.Windows.Forms.Button();
            this.labLight = new System.Windows.Forms.Label();
            this.labThick = new System.Windows.Forms.Label();
            this.labmm = new System.Windows.Forms.Label();
            this.hWindowControl1 = new HalconDotNet.HWindowControl();
            this.Mosaic = new System.Windows.Forms.Button();
            this.LFrageMatch = new System.Windows.Forms.Button();
            this.BtnScannerCali = new System.Windows.Forms.Button();
            this.ModTemplate = new System.Windows.Forms.Button();
            this.numLight = new System.Windows.Forms.TextBox();
            this.contStrip1.SuspendLayout();
            this.contStrip2.SuspendLayout();
            this.contStrip3.SuspendLayout();
            this.contStrip9.SuspendLayout();
            this.contStrip8.SuspendLayout();
            this.contStrip7.SuspendLayout();
            this.contStrip4.SuspendLayout();
            this.contStrip6.SuspendLayout();
            this.contStrip5.SuspendLayout();
            this.Strip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImagePicBox)).BeginInit();
            this.contStrip10.SuspendLayout();
            this.SuspendLayout();
            // 
            // contStrip1
            // 
            this.contStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.激活ToolStripMenuItem1,
            this.选择ToolStripMenuItem1,
            this.取消选择ToolStripMenuItem1,
            this.返回预览toolStripMenuItem1,
            this.下一个ToolStripMenuItem1,
            this.删除ToolStripMenuItem1});
            this.contStrip1.Name = "contStrip1";
            resources.ApplyResources(this.contStrip1, "contStrip1");
            // 
            // 激活ToolStripMenuItem1
            // 
            this.激活ToolStripMenuItem1.Name = "激活ToolStripMenuItem1";
            resources.ApplyResources(this.激活ToolStripMenuItem1, "激活ToolStripMenuItem1");
            this.激活ToolStripMenuItem1.Click += new System.EventHandler(this.激活ToolStripMenuItem1_Click);
            // 
            // 选择ToolStripMenuItem1
            // 
            this.选择ToolStripMenuItem1.Name = "选择ToolStripMenuItem1";
            resources.ApplyResources(this.选择ToolStripMenuItem1, "选择ToolStripMenuItem1");
            this.选择ToolStripMenuItem1.Click += new System.EventHandler(this.激活ToolStripMenuItem1_Click);
            // 
            // 取消选择ToolStripMenuItem1
            // 
            this.取消选择ToolStripMenuItem1.Name = "取消选择ToolStripMenuItem1";
            resources.ApplyResources(this.取消选择ToolStripMenuItem1, "取消选择ToolStripMenuItem1");
            this.取消选择ToolStripMenuItem1.Click += new System.EventHandler(this.激活ToolStripMenuItem1_Click);
            // 
            // 返回预览toolStripMenuItem1
            // 
            this.返回预览toolStripMenuItem1.Name = "返回预览toolStripMenuItem1";
            resources.ApplyResources(this.返回预览toolStripMenuItem1, "返回预览toolStripMenuItem1");
            this.返回预览toolStripMenuItem1.Click += new System.EventHandler(this.激活ToolStripMenuItem1_Click);
            // 
            // 下一个ToolStripMenuItem1
            // 
            this.下一个ToolStripMenuItem1.Name = "下一个ToolStripMenuItem1";
            resources.ApplyResources(this.下一个ToolStripMenuItem1, "下一个ToolStripMenuItem1");
            this.下一个ToolStripMenuItem1.Click += new System.EventHandler(this.激活ToolStripMenuItem1_Click);
            // 
            // 删除ToolStripMenuItem1
            // 
            this.删除ToolStripMenuItem1.Name = "删除ToolStripMenuItem1";
            resources.ApplyResources(this.删除ToolStripMenuItem1, "删除ToolStripMenuItem1");
            this.删除ToolStripMenuItem1.Click += new System.EventHandler(this.激活ToolStripMenuItem1_Click);
            // 
            // contStrip2
            // 
            this.contStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.激活ToolStripMenuItem2,
            this.选择ToolStripMenuItem2,
            this.取消选择ToolStripMenuItem2,
            this.返回预览toolStripMenuItem2,
            this.上一个ToolStripMenuItem2,
            this.下一个ToolStripMenuItem2,
            this.删除ToolStripMenuItem2});
            this.contStrip2.Name = "contStrip1";
            resources.ApplyResources(this.contStrip2, "contStrip2");
            // 
            // 激活ToolStripMenuItem2
            // 
            this.激活ToolStripMenuItem2.Name = "激活ToolStripMenuItem2";
            resources.ApplyResources(this.激活ToolStripMenuItem2, "激活ToolStripMenuItem2");
            this.激活ToolStripMenuItem2.Click += new System.EventHandler(this.激活ToolStripMenuItem2_Click);
            // 
            // 选择ToolStripMenuItem2
            // 
            this.选择ToolStripMenuItem2.Name = "选择ToolStripMenuItem2";
            resources.ApplyResources(this.选择ToolStripMenuItem2, "选择ToolStripMenuItem2");
            this.选择ToolStripMenuItem2.Click += new System.EventHandler(this.激活ToolStripMenuItem2_Click);
            // 
            // 取消选择ToolStripMenuItem2
            // 
            this.取消选择ToolStripMenuItem2.Name = "取消选择ToolStripMenuItem2";
            resources.ApplyResources(this.取消选择ToolStripMenuItem2, "取消选择ToolStripMenuItem2");
            this.取消选择ToolStripMenuItem2.Click += new System.EventHandler(this.激活ToolStripMenuItem2_Click);
            // 
            // 返回预览toolStripMenuItem2
            // 
            this.返回预览toolStripMenuItem2.Name = "返回预览toolStripMenuItem2";
            resources.ApplyResources(this.返回预览toolStripMenuItem2, "返回预览toolStripMenuItem2");
            this.返回预览toolStripMenuItem2.Click += new System.EventHandler(this.激活ToolStripMenuItem2_Click);
            // 
            // 上一个ToolStripMenuItem2
            // 
            this.上一个ToolStripMenuItem2.Name = "上一个ToolStripMenuItem2";
            resources.ApplyResources(this.上一个ToolStripMenuItem2, "上一个ToolStripMenuItem2");
            this.上一个ToolStripMenuItem2.Click += new System.EventHandler(this.激活ToolStripMenuItem2_Click);
            // 
            // 下一个ToolStripMenuItem2
            // 
            this.下一个ToolStripMenuItem2.Name = "下一个ToolStripMenuItem2";
            resources.ApplyResources(this.下一个ToolStripMenuItem2, "下一个ToolStripMenuItem2");
            this.下一个ToolStripMenuItem2.Click += new System.EventHandler(this.激活ToolStripMenuItem2_Click);
            // 
            // 删除ToolStripMenuItem2
            // 
            this.删除ToolStripMenuItem2.Name = "删除ToolStripMenuItem2";
            resources.ApplyResources(this.删除ToolStripMenuItem2, "删除ToolStripMenuItem2");
            this.删除ToolStripMenuItem2.Click += new System.EventHandler(this.激活ToolStripMenuItem2_Click);
            // 
            // contStrip3
            // 
            this.contStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.激活ToolStripMenuItem3,
            this.选择ToolStripMenuItem3,
            this.取消选择ToolStripMenuItem3,
            this.返回预览toolStripMenuItem3,
            this.上一个ToolStripMenuItem3,
            this.下一个ToolStripMenuItem3,
            this.删除ToolStripMenuItem3});
            this.contStrip3.Name = "contStrip1";
            resources.ApplyResources(this.contStrip3, "contStrip3");
            // 
            // 激活ToolStripMenuItem3
            // 
            this.激活ToolStripMenuItem3.Name = "激活ToolStripMenuItem3";
            resources.ApplyResources(this.激活ToolStripMenuItem3, "激活ToolStripMenuItem3");
            this.激活ToolStripMenuItem3.Click += new System.EventHandler(this.激活ToolStripMenuItem3_Click);
            // 
            // 选择ToolStripMenuItem3
            // 
            this.选择ToolStripMenuItem3.Name = "选择ToolStripMenuItem3";
            resources.ApplyResources(this.选择ToolStripMenuItem3, "选择ToolStripMenuItem3");
            this.选择ToolStripMenuItem3.Click += new System.EventHandler(this.激活ToolStripMenuItem3_Click);
            // 
            // 取消选择ToolStripMenuItem3
            // 
            this.取消选择ToolStripMenuItem3.Name = "取消选择ToolStripMenuItem3";
            resources.ApplyResources(this.取消选择ToolStripMenuItem3, "取消选择ToolStripMenuItem3");
            this.取消选择ToolStripMenuItem3.Click += new System.EventHandler(this.激活ToolStripMenuItem3_Click);
            // 
            // 返回预览toolStripMenuItem3
            // 
            this.返回预览toolStripMenuItem3.Name = "返回预览toolStripMenuItem3";
            resources.ApplyResources(this.返回预览toolStripMenuItem3, "返回预览toolStripMenuItem3");
            this.返回预览toolStripMenuItem3.Click += new System.EventHandler(this.激活ToolStripMenuItem3_Click);
            // 
            // 上一个ToolStripMenuItem3
            // 
            this.上一个ToolStripMenuItem3.Name = "上一个ToolStripMenuItem3";
            resources.ApplyResources(this.上一个ToolStripMenuItem3, "上一个ToolStripMenuItem3");
            this.上一个ToolStripMenuItem3.Click += new System.EventHandler(this.激活ToolStripMenuItem3_Click);
            // 
            // 下一个ToolStripMenuItem3
            // 
            this.下一个ToolStripMenuItem3.Name = "下一个ToolStripMenuItem3";
            resources.ApplyResources(this.下一个ToolStripMenuItem3, "下一个ToolStripMenuItem3");
            this.下一个ToolStripMenuItem3.Click += new System.EventHandler(this.激活ToolStripMenuItem3_Click);
            // 
            // 删除ToolStripMenuItem3
            // 
            this.删除ToolStripMenuItem3.Name = "删除ToolStripMenuItem3";
            resources.ApplyResources(this.删除ToolStripMenuItem3, "删除ToolStripMenuItem3");
            this.删除ToolStripMenuItem3.Click += new System.EventHandler(this.激活ToolStripMenuItem3_Click);
            // 
            // contStrip9
            // 
            this.contStrip9.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.激活ToolStripMenuItem9,
            this.选择ToolStripMenuItem9,
            this.取消选择ToolStripMenuItem9,
            this.返回预览toolStripMenuItem9,
            this.上一个ToolStripMenuItem9,
            this.删除ToolStripMenuItem9});
            this.contStrip9.Name = "contStrip1";
            resources.ApplyResources(this.contStrip9, "contStrip9");
            // 
            // 激活ToolStripMenuItem9
            // 
            this.激活ToolStripMenuItem9.Name = "激活ToolStripMenuItem9";
            resources.ApplyResources(this.激活ToolStripMenuItem9, "激活ToolStripMenuItem9");
            this.激活ToolStripMenuItem9.Click += new System.EventHandler(this.激活ToolStripMenuItem9_Click);
            // 
            // 选择ToolStripMenuItem9
            // 
            this.选择ToolStripMenuItem9.Name = "选择ToolStripMenuItem9";
            resources.ApplyResources(this.选择ToolStripMenuItem9, "选择ToolStripMenuItem9");
            this.选择ToolStripMenuItem9.Click += new System.EventHandler(this.激活ToolStripMenuItem9_Click);
            // 
            // 取消选择ToolStripMenuItem9
            // 
            this.取消选择ToolStripMenuItem9.Name = "取消选择ToolStripMenuItem9";
            resources.ApplyResources(this.取消选择ToolStripMenuItem9, "取消选择ToolStripMenuItem9");
            this.取消选择ToolStripMenuItem9.Click += new System.EventHandler(this.激活ToolStripMenuItem9_Click);
            // 
            // 返回预览toolStripMenuItem9
            // 
            this.返回预览toolStripMenuItem9.Name = "返回预览toolStripMenuItem9";
            resources.ApplyResources(this.返回预览toolStripMenuItem9, "返回预览toolStripMenuItem9");
            this.返回预览toolStripMenuItem9.Click += new System.EventHandler(this.激活ToolStripMenuItem9_Click);
            // 
            // 上一个ToolStripMenuItem9
            // 
            this.上一个ToolStripMenuItem9.Name = "上一个ToolStripMenuItem9";
            resources.ApplyResources(this.上一个ToolStripMenuItem9, "上一个ToolStripMenuItem9");
            this.上一个ToolStripMenuItem9.Click += new System.EventHandler(this.激活ToolStripMenuItem9_Click);
            // 
            // 删除ToolStripMenuItem9
            // 
            this.删除ToolStripMenuItem9.Name = "删除ToolStripMenuItem9";
            resources.ApplyResources(this.删除ToolStripMenuItem9, "删除ToolStripMenuItem9");
            this.删除ToolStripMenuItem9.Click += new System.EventHandler(this.激活ToolStripMenuItem9_Click);
            // 
            // contStrip8
            // 
            this.contStrip8.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.激活ToolStripMenuItem8,
            this.选择ToolStripMenuItem8,
            this.取消选择ToolStripMenuItem8,
            this.返回预览toolStripMenuItem8,
            this.上一个ToolStripMenuItem8,
            this.下一个ToolStripMenuItem8,
            this.删除ToolStripMenuItem8});
            this.contStrip8.Name = "contStrip1";
            resources.ApplyResources(this.contStrip8, "contStrip8");
            // 
            // 激活ToolStripMenuItem8
            // 
            this.激活ToolStripMenuItem8.Name = "激活ToolStripMenuItem8";
            resources.ApplyResources(this.激活ToolStripMenuItem8, "激活ToolStripMenuItem8");
            this.激活ToolStripMenuItem8.Click += new System.EventHandler(this.激活ToolStripMenuItem8_Click);
            // 
            // 选择ToolStripMenuItem8
            // 
            this.选择ToolStripMenuItem8.Name = "选择ToolStripMenuItem8";
            resources.ApplyResources(this.选择ToolStripMenuItem8, "选择ToolStripMenuItem8");
            this.选择ToolStripMenuItem8.Click += new System.EventHandler(this.激活ToolStripMenuItem8_Click);
            // 
            // 取消选择ToolStripMenuItem8
            // 
            this.取消选择ToolStripMenuItem8.Name = "取消选择ToolStripMenuItem8";
            resources.ApplyResources(this.取消选择ToolStripMenuItem8, "取消选择ToolStripMenuItem8");
            this.取消选择ToolStripMenuItem8.Click += new System.EventHandler(this.激活ToolStripMenuItem8_Click);
            // 
            // 返回预览toolStripMenuItem8
            // 
            this.返回预览toolStripMenuItem8.Name = "返回预览toolStripMenuItem8";
            resources.ApplyResources(this.返回预览toolStripMenuItem8, "返回预览toolStripMenuItem8");
            this.返回预览toolStripMenuItem8.Click += new System.EventHandler(this.激活ToolStripMenuItem8_Click);
            // 
            // 上一个ToolStripMenuItem8
            // 
            this.上一个ToolStripMenuItem8.Name = "上一个ToolStripMenuItem8";
            resources.ApplyResources(this.上一个ToolStripMenuItem8, "上一个ToolStripMenuItem8");
            this.上一个ToolStripMenuItem8.Click += new System.EventHandler(this.激活ToolStripMenuItem8_Click);
            // 
            // 下一个ToolStripMenuItem8
            // 
            this.下一个ToolStripMenuItem8.Name = "下一个ToolStripMenuItem8";
            resources.ApplyResources(this.下一个ToolStripMenuItem8, "下一个ToolStripMenuItem8");
            this.下一个ToolStripMenuItem8.Click += new System.EventHandler(this.激活ToolStripMenuItem8_Click);
            // 
            // 删除ToolStripMenuItem8
            // 
            this.删除ToolStripMenuItem8.Name = "删除ToolStripMenuItem8";
            resources.ApplyResources(this.删除ToolStripMenuItem8, "删除ToolStripMenuItem8");
            this.删除ToolStripMenuItem8.Click += new System.EventHandler(this.激活ToolStripMenuItem8_Click);
            // 
            // contStrip7
            // 
            this.contStrip7.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.激活ToolStripMenuItem7,
            this.选择ToolStripMenuItem7,
            this.取消选择ToolStripMenuItem7,
            this.返回预览toolStripMenuItem7,
            this.上一个ToolStripMenuItem7,
            this.下一个ToolStripMenuItem7,
            this.删除ToolStripMenuItem7});
            this.contStrip7.Name = "contStrip1";
            resources.ApplyResources(this.contStrip7, "contStrip7");
            // 
            // 激活ToolStripMenuItem7
            // 
            this.激活ToolStripMenuItem7.Name = "激活ToolStripMenuItem7";
            resources.ApplyResources(this.激活ToolStripMenuItem7, "激活ToolStripMenuItem7");
            this.激活ToolStripMenuItem7.Click += new System.EventHandler(this.激活ToolStripMenuItem7_Click);
            // 
            // 选择ToolStripMenuItem7
            // 
            this.选择ToolStripMenuItem7.Name = "选择ToolStripMenuItem7";
            resources.ApplyResources(this.选择ToolStripMenuItem7, "选择ToolStripMenuItem7");
            this.选择ToolStripMenuItem7.Click += new System.EventHandler(this.激活ToolStripMenuItem7_Click);
            // 
            // 取消选择ToolStripMenuItem7
            // 
            this.取消选择ToolStripMenuItem7.Name = "取消选择ToolStripMenuItem7";
            resources.ApplyResources(this.取消选择ToolStripMenuItem7, "取消选择ToolStripMenuItem7");
            this.取消选择ToolStripMenuItem7.Click += new System.EventHandler(this.激活ToolStripMenuItem7_Click);
            // 
            // 返回预览toolStripMenuItem7
            // 
            this.返回预览toolStripMenuItem7.Name = "返回预览toolStripMenuItem7";
            resources.ApplyResources(this.返回预览toolStripMenuItem7, "返回预览toolStripMenuItem7");
            this.返回预览toolStripMenuItem7.Click += new System.EventHandler(this.激活ToolStripMenuItem7_Click);
            // 
            // 上一个ToolStripMenuItem7
            // 
            this.上一个ToolStripMenuItem7.Name = "上一个ToolStripMenuItem7";
            resources.ApplyResources(this.上一个ToolStripMenuItem7, "上一个ToolStripMenuItem7");
            this.上一个ToolStripMenuItem7.Click += new System.EventHandler(this.激活ToolStripMenuItem7_Click);
            // 
            // 下一个ToolStripMenuItem7
            // 
            this.下一个ToolStripMenuItem7.Name = "下一个ToolStripMenuItem7";
            resources.ApplyResources(this.下一个ToolStripMenuItem7, "下一个ToolStripMenuItem7");
            this.下一个ToolStripMenuItem7.Click += new System.EventHandler(this.激活ToolStripMenuItem7_Click);
            // 
            // 删除ToolStripMenuItem7
            // 
            this.删除ToolStripMenuItem7.Name = "删除ToolStripMenuItem7";
            resources.ApplyResources(this.删除ToolStripMenuItem7, "删除ToolStripMenuItem7");
            this.删除ToolStripMenuItem7.Click += new System.EventHandler(this.激活ToolStripMenuItem7_Click);
            // 
            // contStrip4
            // 
            this.contStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.激活ToolStripMenuItem4,
            this.选择ToolStripMenuItem4,
            this.取消选择ToolStripMenuItem4,
            this.返回预览toolStripMenuItem4,
            this.上一个ToolStripMenuItem4,
            this.下一个ToolStripMenuItem4,
            this.删除ToolStripMenuItem4});
            this.contStrip4.Name = "contStrip1";
            resources.ApplyResources(this.contStrip4, "contStrip4");
            // 
            // 激活ToolStripMenuItem4
            // 
            this.激活ToolStripMenuItem4.Name = "激活ToolStripMenuItem4";
            resources.ApplyResources(this.激活ToolStripMenuItem4, "激活ToolStripMenuItem4");
            this.激活ToolStripMenuItem4.Click += new System.EventHandler(this.激活ToolStripMenuItem4_Click);
            // 
            // 选择ToolStripMenuItem4
            // 
            this.选择ToolStripMenuItem4.Name = "选择ToolStripMenuItem4";
            resources.ApplyResources(this.选择ToolStripMenuItem4, "选择ToolStripMenuItem4");
            this.选择ToolStripMenuItem4.Click += new System.EventHandler(this.激活ToolStripMenuItem4_Click);
            // 
            // 取消选择ToolStripMenuItem4
            // 
            this.取消选择ToolStripMenuItem4.Name = "取消选择ToolStripMenuItem4";
            resources.ApplyResources(this.取消选择ToolStripMenuItem4, "取消选择ToolStripMenuItem4");
            this.取消选择ToolStripMenuItem4.Click += new System.EventHandler(this.激活ToolStripMenuItem4_Click);
            // 
            // 返回预览toolStripMenuItem4
            // 
            this.返回预览toolStripMenuItem4.Name = "返回预览toolStripMenuItem4";
            resources.ApplyResources(this.返回预览toolStripMenuItem4, "返回预览toolStripMenuItem4");
            this.返回预览toolStripMenuItem4.Click += new System.EventHandler(this.激活ToolStripMenuItem4_Click);
            // 
            // 上一个ToolStripMenuItem4
            // 
            this.上一个ToolStripMenuItem4.Name = "上一个ToolStripMenuItem4";
            resources.ApplyResources(this.上一个ToolStripMenuItem4, "上一个ToolStripMenuItem4");
            this.上一个ToolStripMenuItem4.Click += new System.EventHandler(this.激活ToolStripMenuItem4_Click);
            // 
            // 下一个ToolStripMenuItem4
            // 
            this.下一个ToolStripMenuItem4.Name = "下一个ToolStripMenuItem4";
            resources.ApplyResources(this.下一个ToolStripMenuItem4, "下一个ToolStripMenuItem4");
            this.下一个ToolStripMenuItem4.Click += new System.EventHandler(this.激活ToolStripMenuItem4_Click);
            // 
            // 删除ToolStripMenuItem4
            // 
            this.删除ToolStripMenuItem4.Name = "删除ToolStripMenuItem4";
            resources.ApplyResources(this.删除ToolStripMenuItem4, "删除ToolStripMenuItem4");
            this.删除ToolStripMenuItem4.Click += new System.EventHandler(this.激活ToolStripMenuItem4_Click);
            // 
            // contStrip6
            // 
            this.contStrip6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.激活ToolStripMenuItem6,
            this.选择ToolStripMenuItem6,
            this.取消选择ToolStripMenuItem6,
            this.返回预览toolStripMenuItem6,
            this.上一个ToolStripMenuItem6,
            this.下一个ToolStripMenuItem6,
            this.删除ToolStripMenuItem6});
            this.contStrip6.Name = "contStrip1";
            resources.ApplyResources(this.contStrip6, "contStrip6");
            // 
            // 激活ToolStripMenuItem6
            // 
            this.激活ToolStripMenuItem6.Name = "激活ToolStripMenuItem6";
            resources.ApplyResources(this.激活ToolStripMenuItem6, "激活ToolStripMenuItem6");
            this.激活ToolStripMenuItem6.Click += new System.EventHandler(this.激活ToolStripMenuItem6_Click);
            // 
            // 选择ToolStripMenuItem6
            // 
            this.选择ToolStripMenuItem6.Name = "选择ToolStripMenuItem6";
            resources.ApplyResources(this.选择ToolStripMenuItem6, "选择ToolStripMenuItem6");
            this.选择ToolStripMenuItem6.Click += new System.EventHandler(this.激活ToolStripMenuItem6_Click);
            // 
            // 取消选择ToolStripMenuItem6
            // 
            this.取消选择ToolStripMenuItem6.Name = "取消选择ToolStripMenuItem6";
            resources.ApplyResources(this.取消选择ToolStripMenuItem6, "取消选择ToolStripMenuItem6");
            this.取消选择ToolStripMenuItem6.Click += new System.EventHandler(this.激活ToolStripMenuItem6_Click);
            // 
            // 返回预览toolStripMenuItem6
            // 
            this.返回预览toolStripMenuItem6.Name = "返回预览toolStripMenuItem6";
            resources.ApplyResources(this.返回预览toolStripMenuItem6, "返回预览toolStripMenuItem6");
            this.返回预览toolStripMenuItem6.Click += new System.EventHandler(this.激活ToolStripMenuItem6_Click);
            // 
            // 上一个ToolStripMenuItem6
            // 
            this.上一个ToolStripMenuItem6.Name = "上一个ToolStripMenuItem6";
            resources.ApplyResources(this.上一个ToolStripMenuItem6, "上一个ToolStripMenuItem6");
            this.上一个ToolStripMenuItem6.Click += new System.EventHandler(this.激活ToolStripMenuItem6_Click);
            // 
            // 下一个ToolStripMenuItem6
            // 
            this.下一个ToolStripMenuItem6.Name = "下一个ToolStripMenuItem6";
            resources.ApplyResources(this.下一个ToolStripMenuItem6, "下一个ToolStripMenuItem6");
            this.下一个ToolStripMenuItem6.Click += new System.EventHandler(this.激活ToolStripMenuItem6_Click);
            // 
            // 删除ToolStripMenuItem6
            // 
            this.删除ToolStripMenuItem6.Name = "删除ToolStripMenuItem6";
            resources.ApplyResources(this.删除ToolStripMenuItem6, "删除ToolStripMenuItem6");
            this.删除ToolStripMenuItem6.Click += new System.EventHandler(this.激活ToolStripMenuItem6_Click);
            // 
            // contStrip5
            // 
            this.contStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.激活ToolStripMenuItem5,
            this.选择ToolStripMenuItem5,
            this.取消选择ToolStripMenuItem5,
            this.返回预览toolStripMenuItem5,
            this.上一个ToolStripMenuItem5,
            this.下一个ToolStripMenuItem5,
            this.删除ToolStripMenuItem5});
            this.contStrip5.Name = "contStrip1";
            resources.ApplyResources(this.contStrip5, "contStrip5");
            // 
            // 激活ToolStripMenuItem5
            // 
            this.激活ToolStripMenuItem5.Name = "激活ToolStripMenuItem5";
            resources.ApplyResources(this.激活ToolStripMenuItem5, "激活ToolStripMenuItem5");
            this.激活ToolStripMenuItem5.Click += new System.EventHandler(this.激活ToolStripMenuItem5_Click);
            // 
            // 选择ToolStripMenuItem5
            // 
            this.选择ToolStripMenuItem5.Name = "选择ToolStripMenuItem5";
            resources.ApplyResources(this.选择ToolStripMenuItem5, "选择ToolStripMenuItem5");
            this.选择ToolStripMenuItem5.Click += new System.EventHandler(this.激活ToolStripMenuItem5_Click);
            // 
            // 取消选择ToolStripMenuItem5
            // 
            this.取消选择ToolStripMenuItem5.Name = "取消选择ToolStripMenuItem5";
            resources.ApplyResources(this.取消选择ToolStripMenuItem5, "取消选择ToolStripMenuItem5");
            this.取消选择ToolStripMenuItem5.Click += new System.EventHandler(this.激活ToolStripMenuItem5_Click);
            // 
            // 返回预览toolStripMenuItem5
            // 
            this.返回预览toolStripMenuItem5.Name = "返回预览toolStripMenuItem5";
            resources.ApplyResources(this.返回预览toolStripMenuItem5, "返回预览toolStripMenuItem5");
            this.返回预览toolStripMenuItem5.Click += new System.EventHandler(this.激活ToolStripMenuItem5_Click);
            // 
            // 上一个ToolStripMenuItem5
            // 
            this.上一个ToolStripMenuItem5.Name = "上一个ToolStripMenuItem5";
            resources.ApplyResources(this.上一个ToolStripMenuItem5, "上一个ToolStripMenuItem5");
            this.上一个ToolStripMenuItem5.Click += new System.EventHandler(this.激活ToolStripMenuItem5_Click);
            // 
            // 下一个ToolStripMenuItem5
            // 
            this.下一个ToolStripMenuItem5.Name = "下一个ToolStripMenuItem5";
            resources.ApplyResources(this.下一个ToolStripMenuItem5, "下一个ToolStripMenuItem5");
            this.下一个ToolStripMenuItem5.Click += new System.EventHandler(this.激活ToolStripMenuItem5_Click);
            // 
            // 删除ToolStripMenuItem5
            // 
            this.删除ToolStripMenuItem5.Name = "删除ToolStripMenuItem5";
            resources.ApplyResources(this.删除ToolStripMenuItem5, "删除ToolStripMenuItem5");
            this.删除ToolStripMenuItem5.Click += new System.EventHandler(this.激活ToolStripMenuItem5_Click);
            // 
            // Strip1
            // 
            this.Strip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.打开图像toolStripMenuItem1,
            this.保存图像toolStripMenuItem1,
            this.补偿设置ToolStripMenuItem,
            this.超幅面设置ToolStripMenuItem,
            this.视觉配置ToolStripMenuItem,
            this.宽度测量ToolStripMenuItem});
            this.Strip1.Name = "contStrip1";
            resources.ApplyResources(this.Strip1, "Strip1");
            // 
            // 打开图像toolStripMenuItem1
            // 
            this.打开图像toolStripMenuItem1.Name = "打开图像toolStripMenuItem1";
            resources.ApplyResources(this.打开图像toolStripMenuItem1, "打开图像toolStripMenuItem1");
            this.打开图像toolStripMenuItem1.Click += new System.EventHandler(this.打开图像toolStripMenuItem1_Click);
            // 
            // 保存图像toolStripMenuItem1
            // 
            this.保存图像toolStripMenuItem1.Name = "保存图像toolStripMenuItem1";
            resources.ApplyResources(this.保存图像toolStripMenuItem1, "保存图像toolStripMenuItem1");
            this.保存图像toolStripMenuItem1.Click += new System.EventHandler(this.打开图像toolStripMenuItem1_Click);
            // 
            // 补偿设置ToolStripMenuItem
            // 
            this.补偿设置ToolStripMenuItem.Name = "补偿设置ToolStripMenuItem";
            resources.ApplyResources(this.补偿设置ToolStripMenuItem, "补偿设置ToolStripMenuItem");
            this.补偿设置ToolStripMenuItem.Click += new System.EventHandler(this.打开图像toolStripMenuItem1_Click);
            // 
            // 超幅面设置ToolStripMenuItem
            // 
            this.超幅面设置ToolStripMenuItem.Name = "超幅面设置ToolStripMenuItem";
            resources.ApplyResources(this.超幅面设置ToolStripMenuItem, "超幅面设置ToolStripMenuItem");
            this.超幅面设置ToolStripMenuItem.Click += new System.EventHandler(this.打开图像toolStripMenuItem1_Click);
            // 
            // 视觉配置ToolStripMenuItem
            // 
            this.视觉配置ToolStripMenuItem.Name = "视觉配置ToolStripMenuItem";
            resources.ApplyResources(this.视觉配置ToolStripMenuItem, "视觉配置ToolStripMenuItem");
            this.视觉配置ToolStripMenuItem.Click += new System.EventHandler(this.打开图像toolStripMenuItem1_Click);
            // 
            // 宽度测量ToolStripMenuItem
            // 
            this.宽度测量ToolStripMenuItem.Name = "宽度测量ToolStripMenuItem";
            resources.ApplyResources(this.宽度测量ToolStripMenuItem, "宽度测量ToolStripMenuItem");
            this.宽度测量ToolStripMenuItem.Click += new System.EventHandler(this.宽度测量ToolStripMenuItem_Click);
            // 
            // ImagePicBox
            // 
            this.ImagePicBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ImagePicBox.ContextMenuStrip = this.Strip1;
            resources.ApplyResources(this.ImagePicBox, "ImagePicBox");
            this.ImagePicBox.Name = "ImagePicBox";
            this.ImagePicBox.TabStop = false;
            // 
            // hWindowC5
            // 
            this.hWindowC5.BackColor = System.Drawing.Color.Black;
            this.hWindowC5.BorderColor = System.Drawing.Color.Black;
            this.hWindowC5.ContextMenuStrip = this.contStrip5;
            resources.ApplyResources(this.hWindowC5, "hWindowC5");
            this.hWindowC5.ImagePart = new System.Drawing.Rectangle(0, 0, 640, YM_PHOTO_LIVE_VIEW);
            this.hWindowC5.Name = "hWindowC5";
            this.hWindowC5.WindowSize = new System.Drawing.Size(107, 84);
            this.hWindowC5.HMouseMove += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseMove);
            this.hWindowC5.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseWheel);
            this.hWindowC5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.hWindowC1_MouseUp);
            // 
            // hWindowC6
            // 
            this.hWindowC6.BackColor = System.Drawing.Color.Black;
            this.hWindowC6.BorderColor = System.Drawing.Color.Black;
            this.hWindowC6.ContextMenuStrip = this.contStrip6;
            resources.ApplyResources(this.hWindowC6, "hWindowC6");
            this.hWindowC6.ImagePart = new System.Drawing.Rectangle(0, 0, 640, YM_PHOTO_LIVE_VIEW);
            this.hWindowC6.Name = "hWindowC6";
            this.hWindowC6.WindowSize = new System.Drawing.Size(107, 84);
            this.hWindowC6.HMouseMove += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseMove);
            this.hWindowC6.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseWheel);
            this.hWindowC6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.hWindowC1_MouseUp);
            // 
            // hWindowC4
            // 
            this.hWindowC4.BackColor = System.Drawing.Color.Black;
            this.hWindowC4.BorderColor = System.Drawing.Color.Black;
            this.hWindowC4.ContextMenuStrip = this.contStrip4;
            resources.ApplyResources(this.hWindowC4, "hWindowC4");
            this.hWindowC4.ImagePart = new System.Drawing.Rectangle(0, 0, 640, YM_PHOTO_LIVE_VIEW);
            this.hWindowC4.Name = "hWindowC4";
            this.hWindowC4.WindowSize = new System.Drawing.Size(107, 84);
            this.hWindowC4.HMouseMove += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseMove);
            this.hWindowC4.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseWheel);
            this.hWindowC4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.hWindowC1_MouseUp);
            // 
            // hWindowC7
            // 
            this.hWindowC7.BackColor = System.Drawing.Color.Black;
            this.hWindowC7.BorderColor = System.Drawing.Color.Black;
            this.hWindowC7.ContextMenuStrip = this.contStrip7;
            resources.ApplyResources(this.hWindowC7, "hWindowC7");
            this.hWindowC7.ImagePart = new System.Drawing.Rectangle(0, 0, 640, YM_PHOTO_LIVE_VIEW);
            this.hWindowC7.Name = "hWindowC7";
            this.hWindowC7.WindowSize = new System.Drawing.Size(107, 84);
            this.hWindowC7.HMouseMove += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseMove);
            this.hWindowC7.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseWheel);
            this.hWindowC7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.hWindowC1_MouseUp);
            // 
            // hWindowC8
            // 
            this.hWindowC8.BackColor = System.Drawing.Color.Black;
            this.hWindowC8.BorderColor = System.Drawing.Color.Black;
            this.hWindowC8.ContextMenuStrip = this.contStrip8;
            resources.ApplyResources(this.hWindowC8, "hWindowC8");
            this.hWindowC8.ImagePart = new System.Drawing.Rectangle(0, 0, 640, YM_PHOTO_LIVE_VIEW);
            this.hWindowC8.Name = "hWindowC8";
            this.hWindowC8.WindowSize = new System.Drawing.Size(107, 84);
            this.hWindowC8.HMouseMove += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseMove);
            this.hWindowC8.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseWheel);
            this.hWindowC8.MouseUp += new System.Windows.Forms.MouseEventHandler(this.hWindowC1_MouseUp);
            // 
            // hWindowC9
            // 
            this.hWindowC9.BackColor = System.Drawing.Color.Black;
            this.hWindowC9.BorderColor = System.Drawing.Color.Black;
            this.hWindowC9.ContextMenuStrip = this.contStrip9;
            resources.ApplyResources(this.hWindowC9, "hWindowC9");
            this.hWindowC9.ImagePart = new System.Drawing.Rectangle(0, 0, 640, YM_PHOTO_LIVE_VIEW);
            this.hWindowC9.Name = "hWindowC9";
            this.hWindowC9.WindowSize = new System.Drawing.Size(107, 84);
            this.hWindowC9.HMouseMove += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseMove);
            this.hWindowC9.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseWheel);
            this.hWindowC9.MouseUp += new System.Windows.Forms.MouseEventHandler(this.hWindowC1_MouseUp);
            // 
            // hWindowC3
            // 
            this.hWindowC3.BackColor = System.Drawing.Color.Black;
            this.hWindowC3.BorderColor = System.Drawing.Color.Black;
            this.hWindowC3.ContextMenuStrip = this.contStrip3;
            resources.ApplyResources(this.hWindowC3, "hWindowC3");
            this.hWindowC3.ImagePart = new System.Drawing.Rectangle(0, 0, 640, YM_PHOTO_LIVE_VIEW);
            this.hWindowC3.Name = "hWindowC3";
            this.hWindowC3.WindowSize = new System.Drawing.Size(107, 84);
            this.hWindowC3.HMouseMove += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseMove);
            this.hWindowC3.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseWheel);
            this.hWindowC3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.hWindowC1_MouseUp);
            // 
            // hWindowC2
            // 
            this.hWindowC2.BackColor = System.Drawing.Color.Black;
            this.hWindowC2.BorderColor = System.Drawing.Color.Black;
            this.hWindowC2.ContextMenuStrip = this.contStrip2;
            resources.ApplyResources(this.hWindowC2, "hWindowC2");
            this.hWindowC2.ImagePart = new System.Drawing.Rectangle(0, 0, 640, YM_PHOTO_LIVE_VIEW);
            this.hWindowC2.Name = "hWindowC2";
            this.hWindowC2.WindowSize = new System.Drawing.Size(107, 84);
            this.hWindowC2.HMouseMove += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseMove);
            this.hWindowC2.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseWheel);
            this.hWindowC2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.hWindowC1_MouseUp);
            // 
            // hWindowC1
            // 
            this.hWindowC1.BackColor = System.Drawing.Color.Black;
            this.hWindowC1.BorderColor = System.Drawing.Color.Black;
            this.hWindowC1.ContextMenuStrip = this.contStrip1;
            resources.ApplyResources(this.hWindowC1, "hWindowC1");
            this.hWindowC1.ImagePart = new System.Drawing.Rectangle(0, 0, 640, YM_PHOTO_LIVE_VIEW);
            this.hWindowC1.Name = "hWindowC1";
            this.hWindowC1.WindowSize = new System.Drawing.Size(107, 84);
            this.hWindowC1.HMouseMove += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseMove);
            this.hWindowC1.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.hWindowC1_HMouseWheel);
            this.hWindowC1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.hWindowC1_MouseUp);
            // 
            // labN7
            // 
            resources.ApplyResources(this.labN7, "labN7");
            this.labN7.BackColor = System.Drawing.SystemColors.Control;
            this.labN7.ForeColor = System.Drawing.Color.Blue;
            this.labN7.Name = "labN7";
            // 
            // labN3
            // 
            resources.ApplyResources(this.labN3, "labN3");
            this.labN3.BackColor = System.Drawing.SystemColors.Control;
            this.labN3.ForeColor = System.Drawing.Color.Blue;
            this.labN3.Name = "labN3";
            // 
            // labN5
            // 
            resources.ApplyResources(this.labN5, "labN5");
            this.labN5.BackColor = System.Drawing.SystemColors.Control;
            this.labN5.ForeColor = System.Drawing.Color.Blue;
            this.labN5.Name = "labN5";
            // 
            // labN4
            // 
            resources.ApplyResources(this.labN4, "labN4");
            this.labN4.BackColor = System.Drawing.SystemColors.Control;
            this.labN4.ForeColor = System.Drawing.Color.Blue;
            this.labN4.Name = "labN4";
            // 
            // labN6
            // 
            resources.ApplyResources(this.labN6, "labN6");
            this.labN6.BackColor = System.Drawing.SystemColors.Control;
            this.labN6.ForeColor = System.Drawing.Color.Blue;
            this.labN6.Name = "labN6";
            // 
            // labN2
            // 
            resources.ApplyResources(this.labN2, "labN2");
            this.labN2.BackColor = System.Drawing.SystemColors.Control;
            this.labN2.ForeColor = System.Drawing.Color.Blue;
            this.labN2.Name = "labN2";
            // 
            // labN8
            // 
            resources.ApplyResources(this.labN8, "labN8");
            this.labN8.BackColor = System.Drawing.SystemColors.Control;
            this.labN8.ForeColor = System.Drawing.Color.Blue;
            this.labN8.Name = "labN8";
            // 
            // labN1
            // 
            resources.ApplyResources(this.labN1, "labN1");
            this.labN1.BackColor = System.Drawing.SystemColors.Control;
            this.labN1.ForeColor = System.Drawing.Color.Blue;
            this.labN1.Name = "labN1";
            // 
            // labN9
            // 
            resources.ApplyResources(this.labN9, "labN9");
            this.labN9.BackColor = System.Drawing.SystemColors.Control;
            this.labN9.ForeColor = System.Drawing.Color.Blue;
            this.labN9.Name = "labN9";
            // 
            // dThickness
            // 
            this.dThickness.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.dThickness, "dThickness");
            this.dThickness.HideSelection = false;
            this.dThickness.Name = "dThickness";
            this.dThickness.TextChanged += new System.EventHandler(this.dThickness_TextChanged);
            this.dThickness.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nThickness_KeyPress);
            // 
            // CreateTemplate
            // 
            resources.ApplyResources(this.CreateTemplate, "CreateTemplate");
            this.CreateTemplate.Name = "CreateTemplate";
            this.CreateTemplate.UseVisualStyleBackColor = true;
            this.CreateTemplate.Click += new System.EventHandler(this.CreateTemplate_Click);
            // 
            // Calibrate
            // 
            resources.ApplyResources(this.Calibrate, "Calibrate");
            this.Calibrate.Name = "Calibrate";
            this.Calibrate.UseVisualStyleBackColor = true;
            this.Calibrate.Click += new System.EventHandler(this.Calibrate_Click);
            // 
            // LoadTemplate
            // 
            resources.ApplyResources(this.LoadTemplate, "LoadTemplate");
            this.LoadTemplate.Name = "LoadTemplate";
            this.LoadTemplate.UseVisualStyleBackColor = true;
            this.LoadTemplate.Click += new System.EventHandler(this.LoadTemplate_Click);
            // 
            // GetEdge
            // 
            resources.ApplyResources(this.GetEdge, "GetEdge");
            this.GetEdge.Name = "GetEdge";
            this.GetEdge.UseVisualStyleBackColor = true;
            this.GetEdge.Click += new System.EventHandler(this.GetEdge_Click);
            // 
            // Match
            // 
            resources.ApplyResources(this.Match, "Match");
            this.Match.Name = "Match";
            this.Match.UseVisualStyleBackColor = true;
            this.Match.Click += new System.EventHandler(this.Match_Click);
            // 
            // ComLight
            // 
            this.ComLight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ComLight, "ComLight");
            this.ComLight.FormattingEnabled = true;
            this.ComLight.Items.AddRange(new object[] {
            resources.GetString("ComLight.Items"),
            resources.GetString("ComLight.Items1"),
            resources.GetString("ComLight.Items2"),
            resources.GetString("ComLight.Items3"),
            resources.GetString("ComLight.Items4"),
            resources.GetString("ComLight.Items5"),
            resources.GetString("ComLight.Items6"),
            resources.GetString("ComLight.Items7"),
            resources.GetString("ComLight.Items8"),
            resources.GetString("ComLight.Items9"),
            resources.GetString("ComLight.Items10"),
            resources.GetString("ComLight.Items11"),
            resources.GetString("ComLight.Items12"),
            resources.GetString("ComLight.Items13"),
            resources.GetString("ComLight.Items14"),
            resources.GetString("ComLight.Items15"),
            resources.GetString("ComLight.Items16"),
            resources.GetString("ComLight.Items17"),
            resources.GetString("ComLight.Items18"),
            resources.GetString("ComLight.Items19"),
            resources.GetString("ComLight.Items20"),
            resources.GetString("ComLight.Items21"),
            resources.GetString("ComLight.Items22"),
            resources.GetString("ComLight.Items23"),
            resources.GetString("ComLight.Items24"),
            resources.GetString("ComLight.Items25"),
            resources.GetString("ComLight.Items26"),
            resources.GetString("ComLight.Items27")});
            this.ComLight.Name = "ComLight";
            this.ComLight.SelectedIndexChanged += new System.EventHandler(this.ComLight_SelectedIndexChanged);
            // 
            // SaveTemplate
            // 
            resources.ApplyResources(this.SaveTemplate, "SaveTemplate");
            this.SaveTemplate.Name = "SaveTemplate";
            this.SaveTemplate.UseVisualStyleBackColor = true;
            this.SaveTemplate.Click += new System.EventHandler(this.SaveTemplate_Click);
            // 
            // ConSnap
            // 
            resources.ApplyResources(this.ConSnap, "ConSnap");
            this.ConSnap.Name = "ConSnap";
            this.ConSnap.UseVisualStyleBackColor = true;
            this.ConSnap.Click += new System.EventHandler(this.ConSnap_Click);
            // 
            // ClearTemplate
            // 
            resources.ApplyResources(this.ClearTemplate, "ClearTemplate");
            this.ClearTemplate.Name = "ClearTemplate";
            this.ClearTemplate.UseVisualStyleBackColor = true;
            this.ClearTemplate.Click += new System.EventHandler(this.ClearTemplate_Click);
            // 
            // CamSnap
            // 
            resources.ApplyResources(this.CamSnap, "CamSnap");
            this.CamSnap.Name = "CamSnap";
            this.CamSnap.UseVisualStyleBackColor = true;
            this.CamSnap.Click += new System.EventHandler(this.CamSnap_Click);
            // 
            // EdgeSetting
            // 
            resources.ApplyResources(this.EdgeSetting, "EdgeSetting");
            this.EdgeSetting.Name = "EdgeSetting";
            this.EdgeSetting.UseVisualStyleBackColor = true;
            this.EdgeSetting.Click += new System.EventHandler(this.EdgeSetting_Click);
            // 
            // MatchSetting
            // 
            resources.ApplyResources(this.MatchSetting, "MatchSetting");
            this.MatchSetting.Name = "MatchSetting";
            this.MatchSetting.UseVisualStyleBackColor = true;
            this.MatchSetting.Click += new System.EventHandler(this.MatchSetting_Click);
            // 
            // contStrip10
            // 
            this.contStrip10.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.激活ToolStripMenuItem,
            this.取消激活ToolStripMenuItem,
            this.删除ToolStripMenuItem});
            this.contStrip10.Name = "contStrip10";
            resources.ApplyResources(this.contStrip10, "contStrip10");
            // 
            // 激活ToolStripMenuItem
            // 
            this.激活ToolStripMenuItem.Name = "激活ToolStripMenuItem";
            resources.ApplyResources(this.激活ToolStripMenuItem, "激活ToolStripMenuItem");
            this.激活ToolStripMenuItem.Click += new System.EventHandler(this.激活ToolStripMenuItem_Click);
            // 
            // 取消激活ToolStripMenuItem
            // 
            this.取消激活ToolStripMenuItem.Name = "取消激活ToolStripMenuItem";
            resources.ApplyResources(this.取消激活ToolStripMenuItem, "取消激活ToolStripMenuItem");
            this.取消激活ToolStripMenuItem.Click += new System.EventHandler(this.激活ToolStripMenuItem_Click);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            resources.ApplyResources(this.删除ToolStripMenuItem, "删除ToolStripMenuItem");
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.激活ToolStripMenuItem_Click);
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
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // btnVLib
            // 
            resources.ApplyResources(this.btnVLib, "btnVLib");
            this.btnVLib.Name = "btnVLib";
            this.btnVLib.UseVisualStyleBackColor = true;
            this.btnVLib.Click += new System.EventHandler(this.btnVLib_Click);
            // 
            // labLight
            // 
            resources.ApplyResources(this.labLight, "labLight");
            this.labLight.Name = "labLight";
            // 
            // labThick
            // 
            resources.ApplyResources(this.labThick, "labThick");
            this.labThick.Name = "labThick";
            // 
            // labmm
            // 
            resources.ApplyResources(this.labmm, "labmm");
            this.labmm.Name = "labmm";
            // 
            // hWindowControl1
            // 
            this.hWindowControl1.BackColor = System.Drawing.Color.Black;
            this.hWindowControl1.BorderColor = System.Drawing.Color.Black;
            this.hWindowControl1.ContextMenuStrip = this.Strip1;
            resources.ApplyResources(this.hWindowControl1, "hWindowControl1");
            this.hWindowControl1.ImagePart = new System.Drawing.Rectangle(0, 0, 640, YM_PHOTO_LIVE_VIEW);
            this.hWindowControl1.Name = "hWindowControl1";
            this.hWindowControl1.WindowSize = new System.Drawing.Size(332, 119);
            // 
            // Mosaic
            // 
            resources.ApplyResources(this.Mosaic, "Mosaic");
            this.Mosaic.Name = "Mosaic";
            this.Mosaic.UseVisualStyleBackColor = true;
            this.Mosaic.Click += new System.EventHandler(this.Mosaic_Click);
            // 
            // LFrageMatch
            // 
            resources.ApplyResources(this.LFrageMatch, "LFrageMatch");
            this.LFrageMatch.Name = "LFrageMatch";
            this.LFrageMatch.UseVisualStyleBackColor = true;
            this.LFrageMatch.Click += new System.EventHandler(this.LFrageMatch_Click);
            // 
            // BtnScannerCali
            // 
            resources.ApplyResources(this.BtnScannerCali, "BtnScannerCali");
            this.BtnScannerCali.Name = "BtnScannerCali";
            this.BtnScannerCali.UseVisualStyleBackColor = true;
            this.BtnScannerCali.Click += new System.EventHandler(this.BtnScannerCali_Click);
            // 
            // ModTemplate
            // 
            resources.ApplyResources(this.ModTemplate, "ModTemplate");
            this.ModTemplate.Name = "ModTemplate";
            this.ModTemplate.UseVisualStyleBackColor = true;
            this.ModTemplate.Click += new System.EventHandler(this.ModTemplate_Click);
            // 
            // numLight
            // 
            resources.ApplyResources(this.numLight, "numLight");
            this.numLight.Name = "numLight";
            this.numLight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numLight_KeyPress);
            this.numLight.Leave += new System.EventHandler(this.numLight_Leave);
            // 
            // FrmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numLight);
            this.Controls.Add(this.LFrageMatch);
            this.Controls.Add(this.BtnScannerCali);
            this.Controls.Add(this.ModTemplate);
            this.Controls.Add(this.Mosaic);
            this.Controls.Add(this.labmm);
            this.Controls.Add(this.labThick);
            this.Controls.Add(this.labLight);
            this.Controls.Add(this.btnVLib);
            this.Controls.Add(this.labN9);
            this.Controls.Add(this.dThickness);
            this.Controls.Add(this.labN1);
            this.Controls.Add(this.MatchSetting);
            this.Controls.Add(this.labN8);
            this.Controls.Add(this.labN2);
            this.Controls.Add(this.labN6);
            this.Controls.Add(this.ImagePicBox);
            this.Controls.Add(this.labN4);
            this.Controls.Add(this.EdgeSetting);
            this.Controls.Add(this.labN5);
            this.Controls.Add(this.labN3);
            this.Controls.Add(this.CamSnap);
            this.Controls.Add(this.labN7);
            this.Controls.Add(this.CreateTemplate);
            this.Controls.Add(this.hWindowC1);
            this.Controls.Add(this.ClearTemplate);
            this.Controls.Add(this.hWindowC2);
            this.Controls.Add(this.hWindowC3);
            this.Controls.Add(this.Calibrate);
            this.Controls.Add(this.hWindowC9);
            this.Controls.Add(this.ConSnap);
            this.Controls.Add(this.hWindowC8);
            this.Controls.Add(this.LoadTemplate);
            this.Controls.Add(this.hWindowC7);
            this.Controls.Add(this.SaveTemplate);
            this.Controls.Add(this.hWindowC4);
            this.Controls.Add(this.GetEdge);
            this.Controls.Add(this.hWindowC6);
            this.Controls.Add(this.ComLight);
            this.Controls.Add(this.hWindowC5);
            this.Controls.Add(this.Match);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.hWindowControl1);
            this.Name = "FrmMain";
            this.contStrip1.ResumeLayout(false);
            this.contStrip2.ResumeLayout(false);
            this.contStrip3.ResumeLayout(false);
            this.contStrip9.ResumeLayout(false);
            this.contStrip8.ResumeLayout(false);
            this.contStrip7.ResumeLayout(false);
            this.contStrip4.ResumeLayout(false);
            this.contStrip6.ResumeLayout(false);
            this.contStrip5.ResumeLayout(false);
            this.Strip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ImagePicBox)).EndInit();
            this.contStrip10.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }

}
