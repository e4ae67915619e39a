using System;
using System.Drawing;
using System.Windows.Forms;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// 补偿设置界面：在图像内设定补偿区域（X为列、Y为行，像素），区域按X四等分、按Y三等分为12个分区，
    /// 每个分区设定X、Y补偿值（mm）。匹配结果的轮廓按其中心所在分区平移，关闭时保存到配置文件。
    /// </summary>
    public class FrmMSeniorSettingNew : Form
    {
        private LanguageConfig MyLangConfig;
        private Configure MyConfig;         //配置文件（与主界面共用）
        private int ImageHeight, ImageWidth; //当前图像尺寸
        private Msg myMsg = new Msg();

        #region 控件定义声明区
        private CheckBox checkIsRegionOff;
        private Label labImageSize, labRegionX, labRegionY;
        private NumericUpDown numRegionX0, numRegionX1, numRegionY0, numRegionY1;
        private Label labRegionXTo, labRegionYTo;
        private GroupBox groupBoxOff;
        //各分区的标签：分区号、X、Y
        private Label labZone1, labZone2, labZone3, labZone4, labZone5, labZone6, labZone7, labZone8, labZone9, labZone10, labZone11, labZone12;
        private Label labZoneX1, labZoneX2, labZoneX3, labZoneX4, labZoneX5, labZoneX6, labZoneX7, labZoneX8, labZoneX9, labZoneX10, labZoneX11, labZoneX12;
        private Label labZoneY1, labZoneY2, labZoneY3, labZoneY4, labZoneY5, labZoneY6, labZoneY7, labZoneY8, labZoneY9, labZoneY10, labZoneY11, labZoneY12;
        //分区序号 = 列分区(0~3) * 3 + 行分区(0~2)，与ReslutRegionOff的C_OFFX/C_OFFY序号一致
        private NumericUpDown[] numOffX = new NumericUpDown[12];
        private NumericUpDown[] numOffY = new NumericUpDown[12];
        #endregion

        //构造函数
        public FrmMSeniorSettingNew(LanguageConfig LConfig, ref Configure InputConfig, int height, int width)
        {
            MyLangConfig = LConfig;
            MyConfig = InputConfig;
            // Image size must be set before InitializeComponent, which uses it for the Maximum of
            // the region spin boxes.
            ImageHeight = height;
            ImageWidth = width;
            InitializeComponent();
            // Runs after InitializeComponent because it writes to the controls created there.
            LoadLanguageText();
            SetBackColor(MyConfig.O_ColorR, MyConfig.O_ColorG, MyConfig.O_ColorB);
            myMsg.SetColor(MyConfig.O_ColorR, MyConfig.O_ColorG, MyConfig.O_ColorB);
        }

        /// <summary>
        /// 语言加载（语言文件中没有本界面的分区，除标题外使用中文）
        /// </summary>
        public void LoadLanguageText()
        {
            this.Text = MyLangConfig.FMain_MatchOffSet;
            checkIsRegionOff.Text = "启用分区补偿";
            labImageSize.Text = "图像尺寸：" + ImageWidth + " × " + ImageHeight + "（像素）";
            labRegionX.Text = "区域X（列）：";
            labRegionY.Text = "区域Y（行）：";
            groupBoxOff.Text = "各分区补偿值 X / Y（mm）";
        }

        //动态设置界面颜色
        public void SetBackColor(int ColorR, int ColorG, int ColorB)
        {
            // Color.FromArgb throws if any component lies outside 0..255.
            Color Col = Color.FromArgb(ColorR, ColorG, ColorB);
            this.BackColor = Col;
            groupBoxOff.BackColor = Col;
        }

        /// <summary>
        /// 配置显示到界面；区域未设定（起止都为0）时取整幅图像，超出图像的边界截到图像内。
        /// </summary>
        private void FrmMSeniorSettingNew_Load(object sender, EventArgs e)
        {
            checkIsRegionOff.Checked = MyConfig.C_IsRegionOff;
            bool NoRegion = MyConfig.C_RegionX[0] == 0 && MyConfig.C_RegionX[1] == 0 && MyConfig.C_RegionY[0] == 0 && MyConfig.C_RegionY[1] == 0;
            // End is set before start, so the start keeps its configured value; if the start is
            // not below the end, numRegionStart_ValueChanged moves the end to start + 1.
            numRegionX1.Value = NoRegion ? ImageWidth : Math.Max(1, Math.Min(MyConfig.C_RegionX[1], ImageWidth));
            // Clamped to the control ranges (start 0 to size-1, end 1 to size), since
            // NumericUpDown throws when Value falls outside Minimum..Maximum.
            numRegionX0.Value = Math.Max(0, Math.Min(MyConfig.C_RegionX[0], ImageWidth - 1));
            numRegionY1.Value = NoRegion ? ImageHeight : Math.Max(1, Math.Min(MyConfig.C_RegionY[1], ImageHeight));
            numRegionY0.Value = Math.Max(0, Math.Min(MyConfig.C_RegionY[0], ImageHeight - 1));
            for (int i = 0; i < 12; i++)
            {
                // Configured offsets outside -1000..1000 would throw here, as the spin boxes are
                // limited to that range.
                numOffX[i].Value = (decimal)MyConfig.C_OFFX[i];
                numOffY[i].Value = (decimal)MyConfig.C_OFFY[i];
            }
        }

        /// <summary>
        /// 关闭时写回配置并保存；无论以何种方式关闭都会保存。
        /// </summary>
        private void FrmMSeniorSettingNew_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyConfig.C_IsRegionOff = checkIsRegionOff.Checked;
            MyConfig.C_RegionX[0] = (int)numRegionX0.Value;
            MyConfig.C_RegionX[1] = (int)numRegionX1.Value;
            MyConfig.C_RegionY[0] = (int)numRegionY0.Value;
            MyConfig.C_RegionY[1] = (int)numRegionY1.Value;
            for (int i = 0; i < 12; i++)
            {
                MyConfig.C_OFFX[i] = (double)numOffX[i].Value;
                MyConfig.C_OFFY[i] = (double)numOffY[i].Value;
            }
            // The configuration is already updated in memory even when saving fails.
            if (!MyConfig.SaveIniFile())
            {
                myMsg.Show(MyLangConfig.FEdgeSet_SaveParamFailed, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
        }

        //起点小于终点：起点加大时推动终点，终点减小时推动起点
        private void numRegionStart_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown Start = (NumericUpDown)sender;
            NumericUpDown End = Start == numRegionX0 ? numRegionX1 : numRegionY1;
            // Start + 1 stays within the end's Maximum: with width 1000, start 999 gives end 1000.
            if (Start.Value >= End.Value)
                End.Value = Start.Value + 1;
        }

        private void numRegionEnd_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown End = (NumericUpDown)sender;
            NumericUpDown Start = End == numRegionX1 ? numRegionX0 : numRegionY0;
            // End - 1 is never below 0, because the end's Minimum is 1.
            if (End.Value <= Start.Value)
                Start.Value = End.Value - 1;
        }

        private void InitializeComponent()
        {
            this.checkIsRegionOff = new CheckBox();
            this.labImageSize = new Label();
            this.labRegionX = new Label();
            this.numRegionX0 = new NumericUpDown();
            this.labRegionXTo = new Label();
            this.numRegionX1 = new NumericUpDown();
            this.labRegionY = new Label();
            this.numRegionY0 = new NumericUpDown();
            this.labRegionYTo = new Label();
            this.numRegionY1 = new NumericUpDown();
            this.groupBoxOff = new GroupBox();
            this.labZone1 = new Label();
            this.labZoneX1 = new Label();
            this.numOffX[0] = new NumericUpDown();
            this.labZoneY1 = new Label();
            this.numOffY[0] = new NumericUpDown();
            this.labZone2 = new Label();
            this.labZoneX2 = new Label();
            this.numOffX[1] = new NumericUpDown();
            this.labZoneY2 = new Label();
            this.numOffY[1] = new NumericUpDown();
            this.labZone3 = new Label();
            this.labZoneX3 = new Label();
            this.numOffX[2] = new NumericUpDown();
            this.labZoneY3 = new Label();
            this.numOffY[2] = new NumericUpDown();
            this.labZone4 = new Label();
            this.labZoneX4 = new Label();
            this.numOffX[3] = new NumericUpDown();
            this.labZoneY4 = new Label();
            this.numOffY[3] = new NumericUpDown();
            this.labZone5 = new Label();
            this.labZoneX5 = new Label();
            this.numOffX[4] = new NumericUpDown();
            this.labZoneY5 = new Label();
            this.numOffY[4] = new NumericUpDown();
            this.labZone6 = new Label();
            this.labZoneX6 = new Label();
            this.numOffX[5] = new NumericUpDown();
            this.labZoneY6 = new Label();
            this.numOffY[5] = new NumericUpDown();
            this.labZone7 = new Label();
            this.labZoneX7 = new Label();
            this.numOffX[6] = new NumericUpDown();
            this.labZoneY7 = new Label();
            this.numOffY[6] = new NumericUpDown();
            this.labZone8 = new Label();
            this.labZoneX8 = new Label();
            this.numOffX[7] = new NumericUpDown();
            this.labZoneY8 = new Label();
            this.numOffY[7] = new NumericUpDown();
            this.labZone9 = new Label();
            this.labZoneX9 = new Label();
            this.numOffX[8] = new NumericUpDown();
            this.labZoneY9 = new Label();
            this.numOffY[8] = new NumericUpDown();
            this.labZone10 = new Label();
            this.labZoneX10 = new Label();
            this.numOffX[9] = new NumericUpDown();
            this.labZoneY10 = new Label();
            this.numOffY[9] = new NumericUpDown();
            this.labZone11 = new Label();
            this.labZoneX11 = new Label();
            this.numOffX[10] = new NumericUpDown();
            this.labZoneY11 = new Label();
            this.numOffY[10] = new NumericUpDown();
            this.labZone12 = new Label();
            this.labZoneX12 = new Label();
            this.numOffX[11] = new NumericUpDown();
            this.labZoneY12 = new Label();
            this.numOffY[11] = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numRegionX0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRegionX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRegionY0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRegionY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[0])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[0])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[1])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[1])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[2])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[2])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[3])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[3])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[4])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[4])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[5])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[5])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[6])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[6])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[7])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[7])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[8])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[8])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[9])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[9])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[10])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[10])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[11])).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[11])).BeginInit();
            this.groupBoxOff.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkIsRegionOff
            // 
            this.checkIsRegionOff.Location = new Point(16, 12);
            this.checkIsRegionOff.Size = new Size(160, 22);
            // 
            // labImageSize
            // 
            this.labImageSize.Location = new Point(200, 14);
            this.labImageSize.Size = new Size(300, 20);
            // 补偿区域：起点0~尺寸-1，终点1~尺寸
            // 
            // labRegionX
            // 
            this.labRegionX.Location = new Point(16, 46);
            this.labRegionX.Size = new Size(100, 20);
            // 
            // numRegionX0
            // 
            this.numRegionX0.Location = new Point(120, 44);
            this.numRegionX0.Maximum = Math.Max(1, this.ImageWidth - 1);
            this.numRegionX0.Size = new Size(70, 21);
            this.numRegionX0.ValueChanged += new EventHandler(this.numRegionStart_ValueChanged);
            // 
            // labRegionXTo
            // 
            this.labRegionXTo.Location = new Point(194, 46);
            this.labRegionXTo.Size = new Size(20, 20);
            this.labRegionXTo.Text = "~";
            // 
            // numRegionX1
            // 
            this.numRegionX1.Location = new Point(216, 44);
            this.numRegionX1.Maximum = Math.Max(1, this.ImageWidth);
            this.numRegionX1.Minimum = 1;
            this.numRegionX1.Size = new Size(70, 21);
            this.numRegionX1.ValueChanged += new EventHandler(this.numRegionEnd_ValueChanged);
            // 
            // labRegionY
            // 
            this.labRegionY.Location = new Point(16, 76);
            this.labRegionY.Size = new Size(100, 20);
            // 
            // numRegionY0
            // 
            this.numRegionY0.Location = new Point(120, 74);
            this.numRegionY0.Maximum = Math.Max(1, this.ImageHeight - 1);
            this.numRegionY0.Size = new Size(70, 21);
            this.numRegionY0.ValueChanged += new EventHandler(this.numRegionStart_ValueChanged);
            // 
            // labRegionYTo
            // 
            this.labRegionYTo.Location = new Point(194, 76);
            this.labRegionYTo.Size = new Size(20, 20);
            this.labRegionYTo.Text = "~";
            // 
            // numRegionY1
            // 
            this.numRegionY1.Location = new Point(216, 74);
            this.numRegionY1.Maximum = Math.Max(1, this.ImageHeight);
            this.numRegionY1.Minimum = 1;
            this.numRegionY1.Size = new Size(70, 21);
            this.numRegionY1.ValueChanged += new EventHandler(this.numRegionEnd_ValueChanged);
            // 12个分区按图像位置排列：列分区从左到右，行分区从上到下
            // 
            // groupBoxOff
            // 
            this.groupBoxOff.Controls.Add(this.labZone1);
            this.groupBoxOff.Controls.Add(this.labZoneX1);
            this.groupBoxOff.Controls.Add(this.numOffX[0]);
            this.groupBoxOff.Controls.Add(this.labZoneY1);
            this.groupBoxOff.Controls.Add(this.numOffY[0]);
            this.groupBoxOff.Controls.Add(this.labZone2);
            this.groupBoxOff.Controls.Add(this.labZoneX2);
            this.groupBoxOff.Controls.Add(this.numOffX[1]);
            this.groupBoxOff.Controls.Add(this.labZoneY2);
            this.groupBoxOff.Controls.Add(this.numOffY[1]);
            this.groupBoxOff.Controls.Add(this.labZone3);
            this.groupBoxOff.Controls.Add(this.labZoneX3);
            this.groupBoxOff.Controls.Add(this.numOffX[2]);
            this.groupBoxOff.Controls.Add(this.labZoneY3);
            this.groupBoxOff.Controls.Add(this.numOffY[2]);
            this.groupBoxOff.Controls.Add(this.labZone4);
            this.groupBoxOff.Controls.Add(this.labZoneX4);
            this.groupBoxOff.Controls.Add(this.numOffX[3]);
            this.groupBoxOff.Controls.Add(this.labZoneY4);
            this.groupBoxOff.Controls.Add(this.numOffY[3]);
            this.groupBoxOff.Controls.Add(this.labZone5);
            this.groupBoxOff.Controls.Add(this.labZoneX5);
            this.groupBoxOff.Controls.Add(this.numOffX[4]);
            this.groupBoxOff.Controls.Add(this.labZoneY5);
            this.groupBoxOff.Controls.Add(this.numOffY[4]);
            this.groupBoxOff.Controls.Add(this.labZone6);
            this.groupBoxOff.Controls.Add(this.labZoneX6);
            this.groupBoxOff.Controls.Add(this.numOffX[5]);
            this.groupBoxOff.Controls.Add(this.labZoneY6);
            this.groupBoxOff.Controls.Add(this.numOffY[5]);
            this.groupBoxOff.Controls.Add(this.labZone7);
            this.groupBoxOff.Controls.Add(this.labZoneX7);
            this.groupBoxOff.Controls.Add(this.numOffX[6]);
            this.groupBoxOff.Controls.Add(this.labZoneY7);
            this.groupBoxOff.Controls.Add(this.numOffY[6]);
            this.groupBoxOff.Controls.Add(this.labZone8);
            this.groupBoxOff.Controls.Add(this.labZoneX8);
            this.groupBoxOff.Controls.Add(this.numOffX[7]);
            this.groupBoxOff.Controls.Add(this.labZoneY8);
            this.groupBoxOff.Controls.Add(this.numOffY[7]);
            this.groupBoxOff.Controls.Add(this.labZone9);
            this.groupBoxOff.Controls.Add(this.labZoneX9);
            this.groupBoxOff.Controls.Add(this.numOffX[8]);
            this.groupBoxOff.Controls.Add(this.labZoneY9);
            this.groupBoxOff.Controls.Add(this.numOffY[8]);
            this.groupBoxOff.Controls.Add(this.labZone10);
            this.groupBoxOff.Controls.Add(this.labZoneX10);
            this.groupBoxOff.Controls.Add(this.numOffX[9]);
            this.groupBoxOff.Controls.Add(this.labZoneY10);
            this.groupBoxOff.Controls.Add(this.numOffY[9]);
            this.groupBoxOff.Controls.Add(this.labZone11);
            this.groupBoxOff.Controls.Add(this.labZoneX11);
            this.groupBoxOff.Controls.Add(this.numOffX[10]);
            this.groupBoxOff.Controls.Add(this.labZoneY11);
            this.groupBoxOff.Controls.Add(this.numOffY[10]);
            this.groupBoxOff.Controls.Add(this.labZone12);
            this.groupBoxOff.Controls.Add(this.labZoneX12);
            this.groupBoxOff.Controls.Add(this.numOffX[11]);
            this.groupBoxOff.Controls.Add(this.labZoneY12);
            this.groupBoxOff.Controls.Add(this.numOffY[11]);
            this.groupBoxOff.Location = new Point(12, 106);
            this.groupBoxOff.Size = new Size(640, 198);
            // 
            // labZone1
            // 
            this.labZone1.Location = new Point(8, 24);
            this.labZone1.Size = new Size(60, 20);
            this.labZone1.Text = "分区1";
            // 
            // labZoneX1
            // 
            this.labZoneX1.Location = new Point(68, 24);
            this.labZoneX1.Size = new Size(16, 20);
            this.labZoneX1.Text = "X";
            // 
            // numOffX[0]
            // 
            this.numOffX[0].DecimalPlaces = 3;
            this.numOffX[0].Increment = 0.01m;
            this.numOffX[0].Location = new Point(84, 22);
            this.numOffX[0].Maximum = 1000;
            this.numOffX[0].Minimum = -1000;
            this.numOffX[0].Size = new Size(70, 21);
            // 
            // labZoneY1
            // 
            this.labZoneY1.Location = new Point(68, 50);
            this.labZoneY1.Size = new Size(16, 20);
            this.labZoneY1.Text = "Y";
            // 
            // numOffY[0]
            // 
            this.numOffY[0].DecimalPlaces = 3;
            this.numOffY[0].Increment = 0.01m;
            this.numOffY[0].Location = new Point(84, 48);
            this.numOffY[0].Maximum = 1000;
            this.numOffY[0].Minimum = -1000;
            this.numOffY[0].Size = new Size(70, 21);
            // 
            // labZone2
            // 
            this.labZone2.Location = new Point(8, 82);
            this.labZone2.Size = new Size(60, 20);
            this.labZone2.Text = "分区2";
            // 
            // labZoneX2
            // 
            this.labZoneX2.Location = new Point(68, 82);
            this.labZoneX2.Size = new Size(16, 20);
            this.labZoneX2.Text = "X";
            // 
            // numOffX[1]
            // 
            this.numOffX[1].DecimalPlaces = 3;
            this.numOffX[1].Increment = 0.01m;
            this.numOffX[1].Location = new Point(84, 80);
            this.numOffX[1].Maximum = 1000;
            this.numOffX[1].Minimum = -1000;
            this.numOffX[1].Size = new Size(70, 21);
            // 
            // labZoneY2
            // 
            this.labZoneY2.Location = new Point(68, 108);
            this.labZoneY2.Size = new Size(16, 20);
            this.labZoneY2.Text = "Y";
            // 
            // numOffY[1]
            // 
            this.numOffY[1].DecimalPlaces = 3;
            this.numOffY[1].Increment = 0.01m;
            this.numOffY[1].Location = new Point(84, 106);
            this.numOffY[1].Maximum = 1000;
            this.numOffY[1].Minimum = -1000;
            this.numOffY[1].Size = new Size(70, 21);
            // 
            // labZone3
            // 
            this.labZone3.Location = new Point(8, 140);
            this.labZone3.Size = new Size(60, 20);
            this.labZone3.Text = "分区3";
            // 
            // labZoneX3
            // 
            this.labZoneX3.Location = new Point(68, 140);
            this.labZoneX3.Size = new Size(16, 20);
            this.labZoneX3.Text = "X";
            // 
            // numOffX[2]
            // 
            this.numOffX[2].DecimalPlaces = 3;
            this.numOffX[2].Increment = 0.01m;
            this.numOffX[2].Location = new Point(84, 138);
            this.numOffX[2].Maximum = 1000;
            this.numOffX[2].Minimum = -1000;
            this.numOffX[2].Size = new Size(70, 21);
            // 
            // labZoneY3
            // 
            this.labZoneY3.Location = new Point(68, 166);
            this.labZoneY3.Size = new Size(16, 20);
            this.labZoneY3.Text = "Y";
            // 
            // numOffY[2]
            // 
            this.numOffY[2].DecimalPlaces = 3;
            this.numOffY[2].Increment = 0.01m;
            this.numOffY[2].Location = new Point(84, 164);
            this.numOffY[2].Maximum = 1000;
            this.numOffY[2].Minimum = -1000;
            this.numOffY[2].Size = new Size(70, 21);
            // 
            // labZone4
            // 
            this.labZone4.Location = new Point(165, 24);
            this.labZone4.Size = new Size(60, 20);
            this.labZone4.Text = "分区4";
            // 
            // labZoneX4
            // 
            this.labZoneX4.Location = new Point(225, 24);
            this.labZoneX4.Size = new Size(16, 20);
            this.labZoneX4.Text = "X";
            // 
            // numOffX[3]
            // 
            this.numOffX[3].DecimalPlaces = 3;
            this.numOffX[3].Increment = 0.01m;
            this.numOffX[3].Location = new Point(241, 22);
            this.numOffX[3].Maximum = 1000;
            this.numOffX[3].Minimum = -1000;
            this.numOffX[3].Size = new Size(70, 21);
            // 
            // labZoneY4
            // 
            this.labZoneY4.Location = new Point(225, 50);
            this.labZoneY4.Size = new Size(16, 20);
            this.labZoneY4.Text = "Y";
            // 
            // numOffY[3]
            // 
            this.numOffY[3].DecimalPlaces = 3;
            this.numOffY[3].Increment = 0.01m;
            this.numOffY[3].Location = new Point(241, 48);
            this.numOffY[3].Maximum = 1000;
            this.numOffY[3].Minimum = -1000;
            this.numOffY[3].Size = new Size(70, 21);
            // 
            // labZone5
            // 
            this.labZone5.Location = new Point(165, 82);
            this.labZone5.Size = new Size(60, 20);
            this.labZone5.Text = "分区5";
            // 
            // labZoneX5
            // 
            this.labZoneX5.Location = new Point(225, 82);
            this.labZoneX5.Size = new Size(16, 20);
            this.labZoneX5.Text = "X";
            // 
            // numOffX[4]
            // 
            this.numOffX[4].DecimalPlaces = 3;
            this.numOffX[4].Increment = 0.01m;
            this.numOffX[4].Location = new Point(241, 80);
            this.numOffX[4].Maximum = 1000;
            this.numOffX[4].Minimum = -1000;
            this.numOffX[4].Size = new Size(70, 21);
            // 
            // labZoneY5
            // 
            this.labZoneY5.Location = new Point(225, 108);
            this.labZoneY5.Size = new Size(16, 20);
            this.labZoneY5.Text = "Y";
            // 
            // numOffY[4]
            // 
            this.numOffY[4].DecimalPlaces = 3;
            this.numOffY[4].Increment = 0.01m;
            this.numOffY[4].Location = new Point(241, 106);
            this.numOffY[4].Maximum = 1000;
            this.numOffY[4].Minimum = -1000;
            this.numOffY[4].Size = new Size(70, 21);
            // 
            // labZone6
            // 
            this.labZone6.Location = new Point(165, 140);
            this.labZone6.Size = new Size(60, 20);
            this.labZone6.Text = "分区6";
            // 
            // labZoneX6
            // 
            this.labZoneX6.Location = new Point(225, 140);
            this.labZoneX6.Size = new Size(16, 20);
            this.labZoneX6.Text = "X";
            // 
            // numOffX[5]
            // 
            this.numOffX[5].DecimalPlaces = 3;
            this.numOffX[5].Increment = 0.01m;
            this.numOffX[5].Location = new Point(241, 138);
            this.numOffX[5].Maximum = 1000;
            this.numOffX[5].Minimum = -1000;
            this.numOffX[5].Size = new Size(70, 21);
            // 
            // labZoneY6
            // 
            this.labZoneY6.Location = new Point(225, 166);
            this.labZoneY6.Size = new Size(16, 20);
            this.labZoneY6.Text = "Y";
            // 
            // numOffY[5]
            // 
            this.numOffY[5].DecimalPlaces = 3;
            this.numOffY[5].Increment = 0.01m;
            this.numOffY[5].Location = new Point(241, 164);
            this.numOffY[5].Maximum = 1000;
            this.numOffY[5].Minimum = -1000;
            this.numOffY[5].Size = new Size(70, 21);
            // 
            // labZone7
            // 
            this.labZone7.Location = new Point(322, 24);
            this.labZone7.Size = new Size(60, 20);
            this.labZone7.Text = "分区7";
            // 
            // labZoneX7
            // 
            this.labZoneX7.Location = new Point(382, 24);
            this.labZoneX7.Size = new Size(16, 20);
            this.labZoneX7.Text = "X";
            // 
            // numOffX[6]
            // 
            this.numOffX[6].DecimalPlaces = 3;
            this.numOffX[6].Increment = 0.01m;
            this.numOffX[6].Location = new Point(398, 22);
            this.numOffX[6].Maximum = 1000;
            this.numOffX[6].Minimum = -1000;
            this.numOffX[6].Size = new Size(70, 21);
            // 
            // labZoneY7
            // 
            this.labZoneY7.Location = new Point(382, 50);
            this.labZoneY7.Size = new Size(16, 20);
            this.labZoneY7.Text = "Y";
            // 
            // numOffY[6]
            // 
            this.numOffY[6].DecimalPlaces = 3;
            this.numOffY[6].Increment = 0.01m;
            this.numOffY[6].Location = new Point(398, 48);
            this.numOffY[6].Maximum = 1000;
            this.numOffY[6].Minimum = -1000;
            this.numOffY[6].Size = new Size(70, 21);
            // 
            // labZone8
            // 
            this.labZone8.Location = new Point(322, 82);
            this.labZone8.Size = new Size(60, 20);
            this.labZone8.Text = "分区8";
            // 
            // labZoneX8
            // 
            this.labZoneX8.Location = new Point(382, 82);
            this.labZoneX8.Size = new Size(16, 20);
            this.labZoneX8.Text = "X";
            // 
            // numOffX[7]
            // 
            this.numOffX[7].DecimalPlaces = 3;
            this.numOffX[7].Increment = 0.01m;
            this.numOffX[7].Location = new Point(398, 80);
            this.numOffX[7].Maximum = 1000;
            this.numOffX[7].Minimum = -1000;
            this.numOffX[7].Size = new Size(70, 21);
            // 
            // labZoneY8
            // 
            this.labZoneY8.Location = new Point(382, 108);
            this.labZoneY8.Size = new Size(16, 20);
            this.labZoneY8.Text = "Y";
            // 
            // numOffY[7]
            // 
            this.numOffY[7].DecimalPlaces = 3;
            this.numOffY[7].Increment = 0.01m;
            this.numOffY[7].Location = new Point(398, 106);
            this.numOffY[7].Maximum = 1000;
            this.numOffY[7].Minimum = -1000;
            this.numOffY[7].Size = new Size(70, 21);
            // 
            // labZone9
            // 
            this.labZone9.Location = new Point(322, 140);
            this.labZone9.Size = new Size(60, 20);
            this.labZone9.Text = "分区9";
            // 
            // labZoneX9
            // 
            this.labZoneX9.Location = new Point(382, 140);
            this.labZoneX9.Size = new Size(16, 20);
            this.labZoneX9.Text = "X";
            // 
            // numOffX[8]
            // 
            this.numOffX[8].DecimalPlaces = 3;
            this.numOffX[8].Increment = 0.01m;
            this.numOffX[8].Location = new Point(398, 138);
            this.numOffX[8].Maximum = 1000;
            this.numOffX[8].Minimum = -1000;
            this.numOffX[8].Size = new Size(70, 21);
            // 
            // labZoneY9
            // 
            this.labZoneY9.Location = new Point(382, 166);
            this.labZoneY9.Size = new Size(16, 20);
            this.labZoneY9.Text = "Y";
            // 
            // numOffY[8]
            // 
            this.numOffY[8].DecimalPlaces = 3;
            this.numOffY[8].Increment = 0.01m;
            this.numOffY[8].Location = new Point(398, 164);
            this.numOffY[8].Maximum = 1000;
            this.numOffY[8].Minimum = -1000;
            this.numOffY[8].Size = new Size(70, 21);
            // 
            // labZone10
            // 
            this.labZone10.Location = new Point(479, 24);
            this.labZone10.Size = new Size(60, 20);
            this.labZone10.Text = "分区10";
            // 
            // labZoneX10
            // 
            this.labZoneX10.Location = new Point(539, 24);
            this.labZoneX10.Size = new Size(16, 20);
            this.labZoneX10.Text = "X";
            // 
            // numOffX[9]
            // 
            this.numOffX[9].DecimalPlaces = 3;
            this.numOffX[9].Increment = 0.01m;
            this.numOffX[9].Location = new Point(555, 22);
            this.numOffX[9].Maximum = 1000;
            this.numOffX[9].Minimum = -1000;
            this.numOffX[9].Size = new Size(70, 21);
            // 
            // labZoneY10
            // 
            this.labZoneY10.Location = new Point(539, 50);
            this.labZoneY10.Size = new Size(16, 20);
            this.labZoneY10.Text = "Y";
            // 
            // numOffY[9]
            // 
            this.numOffY[9].DecimalPlaces = 3;
            this.numOffY[9].Increment = 0.01m;
            this.numOffY[9].Location = new Point(555, 48);
            this.numOffY[9].Maximum = 1000;
            this.numOffY[9].Minimum = -1000;
            this.numOffY[9].Size = new Size(70, 21);
            // 
            // labZone11
            // 
            this.labZone11.Location = new Point(479, 82);
            this.labZone11.Size = new Size(60, 20);
            this.labZone11.Text = "分区11";
            // 
            // labZoneX11
            // 
            this.labZoneX11.Location = new Point(539, 82);
            this.labZoneX11.Size = new Size(16, 20);
            this.labZoneX11.Text = "X";
            // 
            // numOffX[10]
            // 
            this.numOffX[10].DecimalPlaces = 3;
            this.numOffX[10].Increment = 0.01m;
            this.numOffX[10].Location = new Point(555, 80);
            this.numOffX[10].Maximum = 1000;
            this.numOffX[10].Minimum = -1000;
            this.numOffX[10].Size = new Size(70, 21);
            // 
            // labZoneY11
            // 
            this.labZoneY11.Location = new Point(539, 108);
            this.labZoneY11.Size = new Size(16, 20);
            this.labZoneY11.Text = "Y";
            // 
            // numOffY[10]
            // 
            this.numOffY[10].DecimalPlaces = 3;
            this.numOffY[10].Increment = 0.01m;
            this.numOffY[10].Location = new Point(555, 106);
            this.numOffY[10].Maximum = 1000;
            this.numOffY[10].Minimum = -1000;
            this.numOffY[10].Size = new Size(70, 21);
            // 
            // labZone12
            // 
            this.labZone12.Location = new Point(479, 140);
            this.labZone12.Size = new Size(60, 20);
            this.labZone12.Text = "分区12";
            // 
            // labZoneX12
            // 
            this.labZoneX12.Location = new Point(539, 140);
            this.labZoneX12.Size = new Size(16, 20);
            this.labZoneX12.Text = "X";
            // 
            // numOffX[11]
            // 
            this.numOffX[11].DecimalPlaces = 3;
            this.numOffX[11].Increment = 0.01m;
            this.numOffX[11].Location = new Point(555, 138);
            this.numOffX[11].Maximum = 1000;
            this.numOffX[11].Minimum = -1000;
            this.numOffX[11].Size = new Size(70, 21);
            // 
            // labZoneY12
            // 
            this.labZoneY12.Location = new Point(539, 166);
            this.labZoneY12.Size = new Size(16, 20);
            this.labZoneY12.Text = "Y";
            // 
            // numOffY[11]
            // 
            this.numOffY[11].DecimalPlaces = 3;
            this.numOffY[11].Increment = 0.01m;
            this.numOffY[11].Location = new Point(555, 164);
            this.numOffY[11].Maximum = 1000;
            this.numOffY[11].Minimum = -1000;
            this.numOffY[11].Size = new Size(70, 21);
            // 
            // FrmMSeniorSettingNew
            // 
            this.ClientSize = new Size(664, 316);
            this.Controls.Add(this.checkIsRegionOff);
            this.Controls.Add(this.labImageSize);
            this.Controls.Add(this.labRegionX);
            this.Controls.Add(this.numRegionX0);
            this.Controls.Add(this.labRegionXTo);
            this.Controls.Add(this.numRegionX1);
            this.Controls.Add(this.labRegionY);
            this.Controls.Add(this.numRegionY0);
            this.Controls.Add(this.labRegionYTo);
            this.Controls.Add(this.numRegionY1);
            this.Controls.Add(this.groupBoxOff);
            this.Font = new Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmMSeniorSettingNew";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosed += new FormClosedEventHandler(this.FrmMSeniorSettingNew_FormClosed);
            this.Load += new EventHandler(this.FrmMSeniorSettingNew_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numRegionX0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRegionX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRegionY0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRegionY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[0])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[0])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[1])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[1])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[2])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[2])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[3])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[3])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[4])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[4])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[5])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[5])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[6])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[6])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[7])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[7])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[8])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[8])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[9])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[9])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[10])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[10])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffX[11])).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffY[11])).EndInit();
            this.groupBoxOff.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
