namespace LargeFormatVisionProject
{
    partial class FrmMatchSettingL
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMatchSettingL));
            this.viewPort1 = new HalconDotNet.HWindowControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.清除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开图像ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存图像ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupMatchMode = new System.Windows.Forms.GroupBox();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.groupModelParam = new System.Windows.Forms.GroupBox();
            this.labMinL = new System.Windows.Forms.Label();
            this.labHighCon = new System.Windows.Forms.Label();
            this.labLowCon = new System.Windows.Forms.Label();
            this.tBarMinL = new System.Windows.Forms.TrackBar();
            this.tBarHighCon = new System.Windows.Forms.TrackBar();
            this.tBarLowCon = new System.Windows.Forms.TrackBar();
            this.numMinL = new System.Windows.Forms.NumericUpDown();
            this.numHighCon = new System.Windows.Forms.NumericUpDown();
            this.numLowCon = new System.Windows.Forms.NumericUpDown();
            this.Match = new System.Windows.Forms.Button();
            this.ClearResult = new System.Windows.Forms.Button();
            this.groupImageProMode = new System.Windows.Forms.GroupBox();
            this.ChekMatchRegion = new System.Windows.Forms.CheckBox();
            this.ChekSecondPos = new System.Windows.Forms.CheckBox();
            this.ChekTogether = new System.Windows.Forms.CheckBox();
            this.radioDilation = new System.Windows.Forms.RadioButton();
            this.radioSmooth = new System.Windows.Forms.RadioButton();
            this.groupGrainPro = new System.Windows.Forms.GroupBox();
            this.labAmbiguity = new System.Windows.Forms.Label();
            this.labHeight = new System.Windows.Forms.Label();
            this.labWidth = new System.Windows.Forms.Label();
            this.tBarAmbiguity = new System.Windows.Forms.TrackBar();
            this.tBarHeight = new System.Windows.Forms.TrackBar();
            this.numAmbiguity = new System.Windows.Forms.NumericUpDown();
            this.tBarWidth = new System.Windows.Forms.TrackBar();
            this.numHeight = new System.Windows.Forms.NumericUpDown();
            this.numWidth = new System.Windows.Forms.NumericUpDown();
            this.groupSmoothPro = new System.Windows.Forms.GroupBox();
            this.labContrast = new System.Windows.Forms.Label();
            this.labSmooth = new System.Windows.Forms.Label();
            this.tBarContrast = new System.Windows.Forms.TrackBar();
            this.tBarSmooth = new System.Windows.Forms.TrackBar();
            this.numContrast = new System.Windows.Forms.NumericUpDown();
            this.numSmooth = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lab20 = new System.Windows.Forms.Label();
            this.lab16 = new System.Windows.Forms.Label();
            this.lab12 = new System.Windows.Forms.Label();
            this.lab8 = new System.Windows.Forms.Label();
            this.lab4 = new System.Windows.Forms.Label();
            this.lab19 = new System.Windows.Forms.Label();
            this.lab15 = new System.Windows.Forms.Label();
            this.lab11 = new System.Windows.Forms.Label();
            this.lab7 = new System.Windows.Forms.Label();
            this.lab3 = new System.Windows.Forms.Label();
            this.lab18 = new System.Windows.Forms.Label();
            this.lab14 = new System.Windows.Forms.Label();
            this.lab10 = new System.Windows.Forms.Label();
            this.lab6 = new System.Windows.Forms.Label();
            this.lab2 = new System.Windows.Forms.Label();
            this.lab17 = new System.Windows.Forms.Label();
            this.lab13 = new System.Windows.Forms.Label();
            this.lab9 = new System.Windows.Forms.Label();
            this.lab5 = new System.Windows.Forms.Label();
            this.lab1 = new System.Windows.Forms.Label();
            this.labResultDis = new System.Windows.Forms.Label();
            this.txtModelName = new System.Windows.Forms.TextBox();
            this.labModName = new System.Windows.Forms.Label();
            this.groupMatchParam = new System.Windows.Forms.GroupBox();
            this.labScore = new System.Windows.Forms.Label();
            this.labAngle = new System.Windows.Forms.Label();
            this.labGreediness = new System.Windows.Forms.Label();
            this.numGreediness = new System.Windows.Forms.NumericUpDown();
            this.tBarAngle = new System.Windows.Forms.TrackBar();
            this.numScore = new System.Windows.Forms.NumericUpDown();
            this.tBarScore = new System.Windows.Forms.TrackBar();
            this.numAngle = new System.Windows.Forms.NumericUpDown();
            this.tBarGreediness = new System.Windows.Forms.TrackBar();
            this.groupMatchType = new System.Windows.Forms.GroupBox();
            this.radioNCCM = new System.Windows.Forms.RadioButton();
            this.radioShapeM = new System.Windows.Forms.RadioButton();
            this.txtModelID = new System.Windows.Forms.TextBox();
            this.labModelID = new System.Windows.Forms.Label();
            this.Refresh = new System.Windows.Forms.Button();
            this.labMatchNums = new System.Windows.Forms.Label();
            this.txtMatchNums = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkSecSetting = new System.Windows.Forms.CheckBox();
            this.numMIntervalNum = new System.Windows.Forms.NumericUpDown();
            this.labMIntervalNum = new System.Windows.Forms.Label();
            this.contextMenuStrip1.SuspendLayout();
            this.groupMatchMode.SuspendLayout();
            this.groupModelParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tBarMinL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarHighCon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarLowCon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHighCon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowCon)).BeginInit();
            this.groupImageProMode.SuspendLayout();
            this.groupGrainPro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tBarAmbiguity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAmbiguity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            this.groupSmoothPro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tBarContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarSmooth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSmooth)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupMatchParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numGreediness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarGreediness)).BeginInit();
            this.groupMatchType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMIntervalNum)).BeginInit();
            this.SuspendLayout();
            // 
            // viewPort1
            // 
            this.viewPort1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.viewPort1, "viewPort1");
            this.viewPort1.ImagePart = new System.Drawing.Rectangle(0, 0, 640, 480);
            this.viewPort1.Name = "viewPort1";
            this.viewPort1.WindowSize = new System.Drawing.Size(858, 619);
            this.viewPort1.HMouseMove += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseMove);
            this.viewPort1.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseWheel);
            this.viewPort1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.viewPort1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.清除ToolStripMenuItem,
            this.打开图像ToolStripMenuItem,
            this.保存图像ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // 清除ToolStripMenuItem
            // 
            this.清除ToolStripMenuItem.Name = "清除ToolStripMenuItem";
            resources.ApplyResources(this.清除ToolStripMenuItem, "清除ToolStripMenuItem");
            this.清除ToolStripMenuItem.Click += new System.EventHandler(this.移动ToolStripMenuItem_Click);
            // 
            // 打开图像ToolStripMenuItem
            // 
            this.打开图像ToolStripMenuItem.Name = "打开图像ToolStripMenuItem";
            resources.ApplyResources(this.打开图像ToolStripMenuItem, "打开图像ToolStripMenuItem");
            this.打开图像ToolStripMenuItem.Click += new System.EventHandler(this.移动ToolStripMenuItem_Click);
            // 
            // 保存图像ToolStripMenuItem
            // 
            this.保存图像ToolStripMenuItem.Name = "保存图像ToolStripMenuItem";
            resources.ApplyResources(this.保存图像ToolStripMenuItem, "保存图像ToolStripMenuItem");
            this.保存图像ToolStripMenuItem.Click += new System.EventHandler(this.移动ToolStripMenuItem_Click);
            // 
            // groupMatchMode
            // 
            this.groupMatchMode.Controls.Add(this.radioButton4);
            this.groupMatchMode.Controls.Add(this.radioButton3);
            this.groupMatchMode.Controls.Add(this.radioButton2);
            this.groupMatchMode.Controls.Add(this.radioButton1);
            resources.ApplyResources(this.groupMatchMode, "groupMatchMode");
            this.groupMatchMode.Name = "groupMatchMode";
            this.groupMatchMode.TabStop = false;
            // 
            // radioButton4
            // 
            resources.ApplyResources(this.radioButton4, "radioButton4");
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.TabStop = true;
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton3
            // 
            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.TabStop = true;
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabStop = true;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // groupModelParam
            // 
            this.groupModelParam.Controls.Add(this.labMinL);
            this.groupModelParam.Controls.Add(this.labHighCon);
            this.groupModelParam.Controls.Add(this.labLowCon);
            this.groupModelParam.Controls.Add(this.tBarMinL);
            this.groupModelParam.Controls.Add(this.tBarHighCon);
            this.groupModelParam.Controls.Add(this.tBarLowCon);
            this.groupModelParam.Controls.Add(this.numMinL);
            this.groupModelParam.Controls.Add(this.numHighCon);
            this.groupModelParam.Controls.Add(this.numLowCon);
            resources.ApplyResources(this.groupModelParam, "groupModelParam");
            this.groupModelParam.Name = "groupModelParam";
            this.groupModelParam.TabStop = false;
            // 
            // labMinL
            // 
            resources.ApplyResources(this.labMinL, "labMinL");
            this.labMinL.Name = "labMinL";
            // 
            // labHighCon
            // 
            resources.ApplyResources(this.labHighCon, "labHighCon");
            this.labHighCon.Name = "labHighCon";
            // 
            // labLowCon
            // 
            resources.ApplyResources(this.labLowCon, "labLowCon");
            this.labLowCon.Name = "labLowCon";
            // 
            // tBarMinL
            // 
            resources.ApplyResources(this.tBarMinL, "tBarMinL");
            this.tBarMinL.LargeChange = 1;
            this.tBarMinL.Maximum = 80;
            this.tBarMinL.Minimum = 1;
            this.tBarMinL.Name = "tBarMinL";
            this.tBarMinL.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarMinL.Value = 6;
            this.tBarMinL.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // tBarHighCon
            // 
            resources.ApplyResources(this.tBarHighCon, "tBarHighCon");
            this.tBarHighCon.LargeChange = 1;
            this.tBarHighCon.Maximum = 200;
            this.tBarHighCon.Minimum = 2;
            this.tBarHighCon.Name = "tBarHighCon";
            this.tBarHighCon.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarHighCon.Value = 60;
            this.tBarHighCon.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // tBarLowCon
            // 
            resources.ApplyResources(this.tBarLowCon, "tBarLowCon");
            this.tBarLowCon.LargeChange = 1;
            this.tBarLowCon.Maximum = 199;
            this.tBarLowCon.Minimum = 1;
            this.tBarLowCon.Name = "tBarLowCon";
            this.tBarLowCon.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarLowCon.Value = 35;
            this.tBarLowCon.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // numMinL
            // 
            resources.ApplyResources(this.numMinL, "numMinL");
            this.numMinL.Maximum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.numMinL.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMinL.Name = "numMinL";
            this.numMinL.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numMinL.ValueChanged += new System.EventHandler(this.numSmooth_ValueChanged);
            // 
            // numHighCon
            // 
            resources.ApplyResources(this.numHighCon, "numHighCon");
            this.numHighCon.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numHighCon.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHighCon.Name = "numHighCon";
            this.numHighCon.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numHighCon.ValueChanged += new System.EventHandler(this.numSmooth_ValueChanged);
            // 
            // numLowCon
            // 
            resources.ApplyResources(this.numLowCon, "numLowCon");
            this.numLowCon.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numLowCon.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLowCon.Name = "numLowCon";
            this.numLowCon.Value = new decimal(new int[] {
            35,
            0,
            0,
            0});
            this.numLowCon.ValueChanged += new System.EventHandler(this.numSmooth_ValueChanged);
            // 
            // Match
            // 
            resources.ApplyResources(this.Match, "Match");
            this.Match.Name = "Match";
            this.Match.UseVisualStyleBackColor = true;
            this.Match.Click += new System.EventHandler(this.Match_Click);
            // 
            // ClearResult
            // 
            resources.ApplyResources(this.ClearResult, "ClearResult");
            this.ClearResult.Name = "ClearResult";
            this.ClearResult.UseVisualStyleBackColor = true;
            this.ClearResult.Click += new System.EventHandler(this.ClearResult_Click);
            // 
            // groupImageProMode
            // 
            this.groupImageProMode.Controls.Add(this.ChekMatchRegion);
            this.groupImageProMode.Controls.Add(this.ChekSecondPos);
            this.groupImageProMode.Controls.Add(this.ChekTogether);
            this.groupImageProMode.Controls.Add(this.radioDilation);
            this.groupImageProMode.Controls.Add(this.radioSmooth);
            this.groupImageProMode.Controls.Add(this.groupGrainPro);
            this.groupImageProMode.Controls.Add(this.groupSmoothPro);
            resources.ApplyResources(this.groupImageProMode, "groupImageProMode");
            this.groupImageProMode.Name = "groupImageProMode";
            this.groupImageProMode.TabStop = false;
            // 
            // ChekMatchRegion
            // 
            resources.ApplyResources(this.ChekMatchRegion, "ChekMatchRegion");
            this.ChekMatchRegion.Name = "ChekMatchRegion";
            this.ChekMatchRegion.UseVisualStyleBackColor = true;
            this.ChekMatchRegion.CheckedChanged += new System.EventHandler(this.ChekMatchRegion_CheckedChanged);
            this.ChekMatchRegion.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChekMatchRegion_MouseDown);
            // 
            // ChekSecondPos
            // 
            resources.ApplyResources(this.ChekSecondPos, "ChekSecondPos");
            this.ChekSecondPos.Name = "ChekSecondPos";
            this.ChekSecondPos.UseVisualStyleBackColor = true;
            // 
            // ChekTogether
            // 
            resources.ApplyResources(this.ChekTogether, "ChekTogether");
            this.ChekTogether.Name = "ChekTogether";
            this.ChekTogether.UseVisualStyleBackColor = true;
            this.ChekTogether.CheckedChanged += new System.EventHandler(this.ChekTogether_CheckedChanged);
            // 
            // radioDilation
            // 
            resources.ApplyResources(this.radioDilation, "radioDilation");
            this.radioDilation.Name = "radioDilation";
            this.radioDilation.TabStop = true;
            this.radioDilation.UseVisualStyleBackColor = true;
            this.radioDilation.CheckedChanged += new System.EventHandler(this.radioDilation_CheckedChanged);
            // 
            // radioSmooth
            // 
            resources.ApplyResources(this.radioSmooth, "radioSmooth");
            this.radioSmooth.Name = "radioSmooth";
            this.radioSmooth.TabStop = true;
            this.radioSmooth.UseVisualStyleBackColor = true;
            this.radioSmooth.CheckedChanged += new System.EventHandler(this.radioSmooth_CheckedChanged);
            // 
            // groupGrainPro
            // 
            this.groupGrainPro.Controls.Add(this.labAmbiguity);
            this.groupGrainPro.Controls.Add(this.labHeight);
            this.groupGrainPro.Controls.Add(this.labWidth);
            this.groupGrainPro.Controls.Add(this.tBarAmbiguity);
            this.groupGrainPro.Controls.Add(this.tBarHeight);
            this.groupGrainPro.Controls.Add(this.numAmbiguity);
            this.groupGrainPro.Controls.Add(this.tBarWidth);
            this.groupGrainPro.Controls.Add(this.numHeight);
            this.groupGrainPro.Controls.Add(this.numWidth);
            resources.ApplyResources(this.groupGrainPro, "groupGrainPro");
            this.groupGrainPro.Name = "groupGrainPro";
            this.groupGrainPro.TabStop = false;
            // 
            // labAmbiguity
            // 
            resources.ApplyResources(this.labAmbiguity, "labAmbiguity");
            this.labAmbiguity.Name = "labAmbiguity";
            // 
            // labHeight
            // 
            resources.ApplyResources(this.labHeight, "labHeight");
            this.labHeight.Name = "labHeight";
            // 
            // labWidth
            // 
            resources.ApplyResources(this.labWidth, "labWidth");
            this.labWidth.Name = "labWidth";
            // 
            // tBarAmbiguity
            // 
            resources.ApplyResources(this.tBarAmbiguity, "tBarAmbiguity");
            this.tBarAmbiguity.LargeChange = 1;
            this.tBarAmbiguity.Maximum = 100;
            this.tBarAmbiguity.Name = "tBarAmbiguity";
            this.tBarAmbiguity.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarAmbiguity.Value = 1;
            this.tBarAmbiguity.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // tBarHeight
            // 
            resources.ApplyResources(this.tBarHeight, "tBarHeight");
            this.tBarHeight.LargeChange = 1;
            this.tBarHeight.Maximum = 100;
            this.tBarHeight.Minimum = 1;
            this.tBarHeight.Name = "tBarHeight";
            this.tBarHeight.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarHeight.Value = 1;
            this.tBarHeight.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // numAmbiguity
            // 
            resources.ApplyResources(this.numAmbiguity, "numAmbiguity");
            this.numAmbiguity.Name = "numAmbiguity";
            this.numAmbiguity.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAmbiguity.ValueChanged += new System.EventHandler(this.numSmooth_ValueChanged);
            // 
            // tBarWidth
            // 
            resources.ApplyResources(this.tBarWidth, "tBarWidth");
            this.tBarWidth.LargeChange = 1;
            this.tBarWidth.Maximum = 100;
            this.tBarWidth.Minimum = 1;
            this.tBarWidth.Name = "tBarWidth";
            this.tBarWidth.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarWidth.Value = 1;
            this.tBarWidth.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // numHeight
            // 
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHeight.Name = "numHeight";
            this.numHeight.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numHeight.ValueChanged += new System.EventHandler(this.numSmooth_ValueChanged);
            // 
            // numWidth
            // 
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numWidth.Name = "numWidth";
            this.numWidth.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numWidth.ValueChanged += new System.EventHandler(this.numSmooth_ValueChanged);
            // 
            // groupSmoothPro
            // 
            this.groupSmoothPro.Controls.Add(this.labContrast);
            this.groupSmoothPro.Controls.Add(this.labSmooth);
            this.groupSmoothPro.Controls.Add(this.tBarContrast);
            this.groupSmoothPro.Controls.Add(this.tBarSmooth);
            this.groupSmoothPro.Controls.Add(this.numContrast);
            this.groupSmoothPro.Controls.Add(this.numSmooth);
            resources.ApplyResources(this.groupSmoothPro, "groupSmoothPro");
            this.groupSmoothPro.Name = "groupSmoothPro";
            this.groupSmoothPro.TabStop = false;
            // 
            // labContrast
            // 
            resources.ApplyResources(this.labContrast, "labContrast");
            this.labContrast.Name = "labContrast";
            // 
            // labSmooth
            // 
            resources.ApplyResources(this.labSmooth, "labSmooth");
            this.labSmooth.Name = "labSmooth";
            // 
            // tBarContrast
            // 
            resources.ApplyResources(this.tBarContrast, "tBarContrast");
            this.tBarContrast.LargeChange = 1;
            this.tBarContrast.Name = "tBarContrast";
            this.tBarContrast.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarContrast.Value = 1;
            this.tBarContrast.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // tBarSmooth
            // 
            resources.ApplyResources(this.tBarSmooth, "tBarSmooth");
            this.tBarSmooth.LargeChange = 1;
            this.tBarSmooth.Minimum = 1;
            this.tBarSmooth.Name = "tBarSmooth";
            this.tBarSmooth.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarSmooth.Value = 1;
            this.tBarSmooth.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // numContrast
            // 
            resources.ApplyResources(this.numContrast, "numContrast");
            this.numContrast.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numContrast.Name = "numContrast";
            this.numContrast.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numContrast.ValueChanged += new System.EventHandler(this.numSmooth_ValueChanged);
            // 
            // numSmooth
            // 
            this.numSmooth.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.numSmooth, "numSmooth");
            this.numSmooth.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numSmooth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSmooth.Name = "numSmooth";
            this.numSmooth.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numSmooth.ValueChanged += new System.EventHandler(this.numSmooth_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panel1.Controls.Add(this.lab20);
            this.panel1.Controls.Add(this.lab16);
            this.panel1.Controls.Add(this.lab12);
            this.panel1.Controls.Add(this.lab8);
            this.panel1.Controls.Add(this.lab4);
            this.panel1.Controls.Add(this.lab19);
            this.panel1.Controls.Add(this.lab15);
            this.panel1.Controls.Add(this.lab11);
            this.panel1.Controls.Add(this.lab7);
            this.panel1.Controls.Add(this.lab3);
            this.panel1.Controls.Add(this.lab18);
            this.panel1.Controls.Add(this.lab14);
            this.panel1.Controls.Add(this.lab10);
            this.panel1.Controls.Add(this.lab6);
            this.panel1.Controls.Add(this.lab2);
            this.panel1.Controls.Add(this.lab17);
            this.panel1.Controls.Add(this.lab13);
            this.panel1.Controls.Add(this.lab9);
            this.panel1.Controls.Add(this.lab5);
            this.panel1.Controls.Add(this.lab1);
            this.panel1.Controls.Add(this.labResultDis);
            this.panel1.Controls.Add(this.viewPort1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lab20
            // 
            resources.ApplyResources(this.lab20, "lab20");
            this.lab20.BackColor = System.Drawing.SystemColors.Control;
            this.lab20.ForeColor = System.Drawing.Color.Blue;
            this.lab20.Name = "lab20";
            // 
            // lab16
            // 
            resources.ApplyResources(this.lab16, "lab16");
            this.lab16.BackColor = System.Drawing.SystemColors.Control;
            this.lab16.ForeColor = System.Drawing.Color.Blue;
            this.lab16.Name = "lab16";
            // 
            // lab12
            // 
            resources.ApplyResources(this.lab12, "lab12");
            this.lab12.BackColor = System.Drawing.SystemColors.Control;
            this.lab12.ForeColor = System.Drawing.Color.Blue;
            this.lab12.Name = "lab12";
            // 
            // lab8
            // 
            resources.ApplyResources(this.lab8, "lab8");
            this.lab8.BackColor = System.Drawing.SystemColors.Control;
            this.lab8.ForeColor = System.Drawing.Color.Blue;
            this.lab8.Name = "lab8";
            // 
            // lab4
            // 
            resources.ApplyResources(this.lab4, "lab4");
            this.lab4.BackColor = System.Drawing.SystemColors.Control;
            this.lab4.ForeColor = System.Drawing.Color.Blue;
            this.lab4.Name = "lab4";
            // 
            // lab19
            // 
            resources.ApplyResources(this.lab19, "lab19");
            this.lab19.BackColor = System.Drawing.SystemColors.Control;
            this.lab19.ForeColor = System.Drawing.Color.Blue;
            this.lab19.Name = "lab19";
            // 
            // lab15
            // 
            resources.ApplyResources(this.lab15, "lab15");
            this.lab15.BackColor = System.Drawing.SystemColors.Control;
            this.lab15.ForeColor = System.Drawing.Color.Blue;
            this.lab15.Name = "lab15";
            // 
            // lab11
            // 
            resources.ApplyResources(this.lab11, "lab11");
            this.lab11.BackColor = System.Drawing.SystemColors.Control;
            this.lab11.ForeColor = System.Drawing.Color.Blue;
            this.lab11.Name = "lab11";
            // 
            // lab7
            // 
            resources.ApplyResources(this.lab7, "lab7");
            this.lab7.BackColor = System.Drawing.SystemColors.Control;
            this.lab7.ForeColor = System.Drawing.Color.Blue;
            this.lab7.Name = "lab7";
            // 
            // lab3
            // 
            resources.ApplyResources(this.lab3, "lab3");
            this.lab3.BackColor = System.Drawing.SystemColors.Control;
            this.lab3.ForeColor = System.Drawing.Color.Blue;
            this.lab3.Name = "lab3";
            // 
            // lab18
            // 
            resources.ApplyResources(this.lab18, "lab18");
            this.lab18.BackColor = System.Drawing.SystemColors.Control;
            this.lab18.ForeColor = System.Drawing.Color.Blue;
            this.lab18.Name = "lab18";
            // 
            // lab14
            // 
            resources.ApplyResources(this.lab14, "lab14");
            this.lab14.BackColor = System.Drawing.SystemColors.Control;
            this.lab14.ForeColor = System.Drawing.Color.Blue;
            this.lab14.Name = "lab14";
            // 
            // lab10
            // 
            resources.ApplyResources(this.lab10, "lab10");
            this.lab10.BackColor = System.Drawing.SystemColors.Control;
            this.lab10.ForeColor = System.Drawing.Color.Blue;
            this.lab10.Name = "lab10";
            // 
            // lab6
            // 
            resources.ApplyResources(this.lab6, "lab6");
            this.lab6.BackColor = System.Drawing.SystemColors.Control;
            this.lab6.ForeColor = System.Drawing.Color.Blue;
            this.lab6.Name = "lab6";
            // 
            // lab2
            // 
            resources.ApplyResources(this.lab2, "lab2");
            this.lab2.BackColor = System.Drawing.SystemColors.Control;
            this.lab2.ForeColor = System.Drawing.Color.Blue;
            this.lab2.Name = "lab2";
            // 
            // lab17
            // 
            resources.ApplyResources(this.lab17, "lab17");
            this.lab17.BackColor = System.Drawing.SystemColors.Control;
            this.lab17.ForeColor = System.Drawing.Color.Blue;
            this.lab17.Name = "lab17";
            // 
            // lab13
            // 
            resources.ApplyResources(this.lab13, "lab13");
            this.lab13.BackColor = System.Drawing.SystemColors.Control;
            this.lab13.ForeColor = System.Drawing.Color.Blue;
            this.lab13.Name = "lab13";
            // 
            // lab9
            // 
            resources.ApplyResources(this.lab9, "lab9");
            this.lab9.BackColor = System.Drawing.SystemColors.Control;
            this.lab9.ForeColor = System.Drawing.Color.Blue;
            this.lab9.Name = "lab9";
            // 
            // lab5
            // 
            resources.ApplyResources(this.lab5, "lab5");
            this.lab5.BackColor = System.Drawing.SystemColors.Control;
            this.lab5.ForeColor = System.Drawing.Color.Blue;
            this.lab5.Name = "lab5";
            // 
            // lab1
            // 
            resources.ApplyResources(this.lab1, "lab1");
            this.lab1.BackColor = System.Drawing.SystemColors.Control;
            this.lab1.ForeColor = System.Drawing.Color.Blue;
            this.lab1.Name = "lab1";
            // 
            // labResultDis
            // 
            resources.ApplyResources(this.labResultDis, "labResultDis");
            this.labResultDis.ForeColor = System.Drawing.Color.Lime;
            this.labResultDis.Name = "labResultDis";
            // 
            // txtModelName
            // 
            resources.ApplyResources(this.txtModelName, "txtModelName");
            this.txtModelName.Name = "txtModelName";
            // 
            // labModName
            // 
            this.labModName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labModName, "labModName");
            this.labModName.Name = "labModName";
            // 
            // groupMatchParam
            // 
            this.groupMatchParam.Controls.Add(this.labScore);
            this.groupMatchParam.Controls.Add(this.labAngle);
            this.groupMatchParam.Controls.Add(this.labGreediness);
            this.groupMatchParam.Controls.Add(this.numGreediness);
            this.groupMatchParam.Controls.Add(this.tBarAngle);
            this.groupMatchParam.Controls.Add(this.numScore);
            this.groupMatchParam.Controls.Add(this.tBarScore);
            this.groupMatchParam.Controls.Add(this.numAngle);
            this.groupMatchParam.Controls.Add(this.tBarGreediness);
            resources.ApplyResources(this.groupMatchParam, "groupMatchParam");
            this.groupMatchParam.Name = "groupMatchParam";
            this.groupMatchParam.TabStop = false;
            // 
            // labScore
            // 
            resources.ApplyResources(this.labScore, "labScore");
            this.labScore.Name = "labScore";
            // 
            // labAngle
            // 
            resources.ApplyResources(this.labAngle, "labAngle");
            this.labAngle.Name = "labAngle";
            // 
            // labGreediness
            // 
            resources.ApplyResources(this.labGreediness, "labGreediness");
            this.labGreediness.Name = "labGreediness";
            // 
            // numGreediness
            // 
            this.numGreediness.DecimalPlaces = 1;
            resources.ApplyResources(this.numGreediness, "numGreediness");
            this.numGreediness.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numGreediness.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numGreediness.Name = "numGreediness";
            this.numGreediness.ValueChanged += new System.EventHandler(this.numScore_ValueChanged);
            // 
            // tBarAngle
            // 
            resources.ApplyResources(this.tBarAngle, "tBarAngle");
            this.tBarAngle.LargeChange = 1;
            this.tBarAngle.Maximum = 360;
            this.tBarAngle.Name = "tBarAngle";
            this.tBarAngle.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarAngle.Scroll += new System.EventHandler(this.tBarScore_Scroll);
            // 
            // numScore
            // 
            resources.ApplyResources(this.numScore, "numScore");
            this.numScore.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numScore.Name = "numScore";
            this.numScore.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numScore.ValueChanged += new System.EventHandler(this.numScore_ValueChanged);
            // 
            // tBarScore
            // 
            resources.ApplyResources(this.tBarScore, "tBarScore");
            this.tBarScore.LargeChange = 1;
            this.tBarScore.Maximum = 100;
            this.tBarScore.Minimum = 1;
            this.tBarScore.Name = "tBarScore";
            this.tBarScore.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarScore.Value = 1;
            this.tBarScore.Scroll += new System.EventHandler(this.tBarScore_Scroll);
            // 
            // numAngle
            // 
            resources.ApplyResources(this.numAngle, "numAngle");
            this.numAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numAngle.Name = "numAngle";
            this.numAngle.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.numAngle.ValueChanged += new System.EventHandler(this.numScore_ValueChanged);
            // 
            // tBarGreediness
            // 
            resources.ApplyResources(this.tBarGreediness, "tBarGreediness");
            this.tBarGreediness.LargeChange = 1;
            this.tBarGreediness.Name = "tBarGreediness";
            this.tBarGreediness.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarGreediness.Scroll += new System.EventHandler(this.tBarScore_Scroll);
            // 
            // groupMatchType
            // 
            this.groupMatchType.Controls.Add(this.radioNCCM);
            this.groupMatchType.Controls.Add(this.radioShapeM);
            resources.ApplyResources(this.groupMatchType, "groupMatchType");
            this.groupMatchType.Name = "groupMatchType";
            this.groupMatchType.TabStop = false;
            // 
            // radioNCCM
            // 
            resources.ApplyResources(this.radioNCCM, "radioNCCM");
            this.radioNCCM.Name = "radioNCCM";
            this.radioNCCM.TabStop = true;
            this.radioNCCM.UseVisualStyleBackColor = true;
            this.radioNCCM.CheckedChanged += new System.EventHandler(this.radioNCCM_CheckedChanged);
            // 
            // radioShapeM
            // 
            resources.ApplyResources(this.radioShapeM, "radioShapeM");
            this.radioShapeM.Name = "radioShapeM";
            this.radioShapeM.UseVisualStyleBackColor = true;
            this.radioShapeM.CheckedChanged += new System.EventHandler(this.radioShapeM_CheckedChanged);
            // 
            // txtModelID
            // 
            resources.ApplyResources(this.txtModelID, "txtModelID");
            this.txtModelID.Name = "txtModelID";
            // 
            // labModelID
            // 
            this.labModelID.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labModelID, "labModelID");
            this.labModelID.Name = "labModelID";
            // 
            // Refresh
            // 
            resources.ApplyResources(this.Refresh, "Refresh");
            this.Refresh.Name = "Refresh";
            this.Refresh.UseVisualStyleBackColor = true;
            this.Refresh.Click += new System.EventHandler(this.Refresh_Click);
            // 
            // labMatchNums
            // 
            this.labMatchNums.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labMatchNums, "labMatchNums");
            this.labMatchNums.Name = "labMatchNums";
            // 
            // txtMatchNums
            // 
            this.txtMatchNums.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtMatchNums, "txtMatchNums");
            this.txtMatchNums.Name = "txtMatchNums";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // checkSecSetting
            // 
            resources.ApplyResources(this.checkSecSetting, "checkSecSetting");
            this.checkSecSetting.Name = "checkSecSetting";
            this.checkSecSetting.UseVisualStyleBackColor = true;
            this.checkSecSetting.CheckedChanged += new System.EventHandler(this.checkSecSetting_CheckedChanged);
            // 
            // numMIntervalNum
            // 
            resources.ApplyResources(this.numMIntervalNum, "numMIntervalNum");
            this.numMIntervalNum.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numMIntervalNum.Name = "numMIntervalNum";
            this.numMIntervalNum.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // labMIntervalNum
            // 
            resources.ApplyResources(this.labMIntervalNum, "labMIntervalNum");
            this.labMIntervalNum.Name = "labMIntervalNum";
            // 
            // FrmMatchSettingL
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numMIntervalNum);
            this.Controls.Add(this.labMIntervalNum);
            this.Controls.Add(this.checkSecSetting);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtModelName);
            this.Controls.Add(this.txtMatchNums);
            this.Controls.Add(this.txtModelID);
            this.Controls.Add(this.labMatchNums);
            this.Controls.Add(this.groupMatchParam);
            this.Controls.Add(this.labModelID);
            this.Controls.Add(this.labModName);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Refresh);
            this.Controls.Add(this.ClearResult);
            this.Controls.Add(this.Match);
            this.Controls.Add(this.groupImageProMode);
            this.Controls.Add(this.groupModelParam);
            this.Controls.Add(this.groupMatchType);
            this.Controls.Add(this.groupMatchMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMatchSettingL";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMatchSetting_FormClosing);
            this.Load += new System.EventHandler(this.FrmMatchSetting_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupMatchMode.ResumeLayout(false);
            this.groupMatchMode.PerformLayout();
            this.groupModelParam.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tBarMinL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarHighCon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarLowCon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHighCon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowCon)).EndInit();
            this.groupImageProMode.ResumeLayout(false);
            this.groupImageProMode.PerformLayout();
            this.groupGrainPro.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tBarAmbiguity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAmbiguity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            this.groupSmoothPro.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tBarContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarSmooth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSmooth)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupMatchParam.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numGreediness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarGreediness)).EndInit();
            this.groupMatchType.ResumeLayout(false);
            this.groupMatchType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMIntervalNum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private HalconDotNet.HWindowControl viewPort1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 清除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打开图像ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存图像ToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupMatchMode;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox groupModelParam;
        private System.Windows.Forms.Button Match;
        private System.Windows.Forms.Button ClearResult;
        internal System.Windows.Forms.NumericUpDown numHighCon;
        internal System.Windows.Forms.NumericUpDown numLowCon;
        private System.Windows.Forms.TrackBar tBarHighCon;
        private System.Windows.Forms.TrackBar tBarLowCon;
        private System.Windows.Forms.TrackBar tBarMinL;
        internal System.Windows.Forms.NumericUpDown numMinL;
        private System.Windows.Forms.GroupBox groupImageProMode;
        private System.Windows.Forms.RadioButton radioDilation;
        private System.Windows.Forms.RadioButton radioSmooth;
        private System.Windows.Forms.GroupBox groupGrainPro;
        private System.Windows.Forms.TrackBar tBarAmbiguity;
        private System.Windows.Forms.TrackBar tBarHeight;
        internal System.Windows.Forms.NumericUpDown numAmbiguity;
        private System.Windows.Forms.TrackBar tBarWidth;
        internal System.Windows.Forms.NumericUpDown numHeight;
        internal System.Windows.Forms.NumericUpDown numWidth;
        private System.Windows.Forms.GroupBox groupSmoothPro;
        private System.Windows.Forms.TrackBar tBarContrast;
        private System.Windows.Forms.TrackBar tBarSmooth;
        internal System.Windows.Forms.NumericUpDown numContrast;
        internal System.Windows.Forms.NumericUpDown numSmooth;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labResultDis;
        private System.Windows.Forms.Label lab2;
        private System.Windows.Forms.Label lab1;
        private System.Windows.Forms.Label lab20;
        private System.Windows.Forms.Label lab16;
        private System.Windows.Forms.Label lab12;
        private System.Windows.Forms.Label lab8;
        private System.Windows.Forms.Label lab4;
        private System.Windows.Forms.Label lab19;
        private System.Windows.Forms.Label lab15;
        private System.Windows.Forms.Label lab11;
        private System.Windows.Forms.Label lab7;
        private System.Windows.Forms.Label lab3;
        private System.Windows.Forms.Label lab18;
        private System.Windows.Forms.Label lab14;
        private System.Windows.Forms.Label lab10;
        private System.Windows.Forms.Label lab6;
        private System.Windows.Forms.Label lab17;
        private System.Windows.Forms.Label lab13;
        private System.Windows.Forms.Label lab9;
        private System.Windows.Forms.Label lab5;
        private System.Windows.Forms.TextBox txtModelName;
        private System.Windows.Forms.Label labSmooth;
        private System.Windows.Forms.Label labContrast;
        private System.Windows.Forms.Label labWidth;
        private System.Windows.Forms.Label labHeight;
        private System.Windows.Forms.Label labAmbiguity;
        private System.Windows.Forms.Label labMinL;
        private System.Windows.Forms.Label labHighCon;
        private System.Windows.Forms.Label labLowCon;
        private System.Windows.Forms.Label labModName;
        private System.Windows.Forms.GroupBox groupMatchParam;
        private System.Windows.Forms.Label labGreediness;
        private System.Windows.Forms.Label labScore;
        internal System.Windows.Forms.NumericUpDown numGreediness;
        private System.Windows.Forms.Label labAngle;
        private System.Windows.Forms.TrackBar tBarAngle;
        internal System.Windows.Forms.NumericUpDown numScore;
        private System.Windows.Forms.TrackBar tBarScore;
        internal System.Windows.Forms.NumericUpDown numAngle;
        private System.Windows.Forms.TrackBar tBarGreediness;
        private System.Windows.Forms.CheckBox ChekTogether;
        private System.Windows.Forms.GroupBox groupMatchType;
        private System.Windows.Forms.RadioButton radioNCCM;
        private System.Windows.Forms.RadioButton radioShapeM;
        private System.Windows.Forms.TextBox txtModelID;
        private System.Windows.Forms.Label labModelID;
        private System.Windows.Forms.Button Refresh;
        private System.Windows.Forms.Label labMatchNums;
        private System.Windows.Forms.TextBox txtMatchNums;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox ChekSecondPos;
        private System.Windows.Forms.CheckBox checkSecSetting;
        private System.Windows.Forms.CheckBox ChekMatchRegion;
        internal System.Windows.Forms.NumericUpDown numMIntervalNum;
        private System.Windows.Forms.Label labMIntervalNum;
    }
}
