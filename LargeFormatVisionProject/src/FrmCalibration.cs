using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using HalconDotNet;
using InteractiveROI;
using RenveBex;
using static LargeFormatVisionProject.FrmScannerCali;
using COPYDATASTRUCT = global::Line.Line.COPYDATASTRUCT;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// 相机标定界面：拍照或打开网格图像，设置网格与提线参数，由YMLine.exe提取网格线并标定，
    /// YMLine写出Cali.param（相机2为Cali2.param）
    /// </summary>
    public class FrmCalibration : Form
    {
        /// <summary>
        /// Only CamNum 2 takes the second-camera paths (TakePicture2, Cali2.param). Any other value
        /// acts as the main camera, but distortion correction is loaded only for exactly 1.
        /// </summary>
        public FrmCalibration(ref Configure InputConfig, ref LanguageConfig LConfig, string Path, IntPtr MainHandle, CameraControl CamControl, int CamNum)
        {
            InitializeComponent();
            MConfig = InputConfig;
            MyLangConfig = LConfig;
            strWorkDirPath = Path;
            MainIntPtr = MainHandle;
            mCamControl = CamControl;
            nCamNum = CamNum;
            LoadLanguageText();
            this.BackColor = Color.FromArgb(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);
            myMsg.SetColor(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);
        }

        #region 消息定义
        private const int WM_USER = 0x0400;
        private const int YM_GENERAL_EVENTS = WM_USER + 201;
        private const int YM_COMPLETEDEVENTS = WM_USER + 202;
        /// <summary>
        /// 0xCB is 203 and 0xCC is 204, so these are 1227 and 1228, and YMLine must use the same
        /// numbers. 1225 and 1226 above match the values CameraControl sends.
        /// </summary>
        private const int YM_LINE = WM_USER + 0xCB;            //YMLine标定消息
        private const int YM_MAIN_HANDLE = WM_USER + 0xCC;     //向YMLine登记本窗口句柄
        private const int YM_PHOTO_COMPLETED = 455;
        private const int YM_STARTPHOTO_STATUS = 565;
        private const int YM_SCANNER_CALI_START = 600;         //通知宿主切割网格，同振镜标定

        /// <summary>
        /// These are wParam values of YM_LINE. For grid and cross results lParam is the byte count
        /// in shared memory; for the state result it is the outcome code.
        /// </summary>
        private const int YM_LINE_CALI = 1;       //标定请求
        private const int YM_RESULT_CROSS = 3;    //交点结果
        private const int YM_RESULT_GRID = 4;     //网格线结果
        private const int YM_RESULT_STATE = 5;    //标定结果 1成功 -1失败

        /// <summary>
        /// 104,857,600 bytes is 100 × 1024 × 1024. XmlSerializer writes byte[] as base64, so a 6000
        /// × 4000 gray image of 24,000,000 bytes becomes about 32,000,000 bytes of XML, within this
        /// size.
        /// </summary>
        private const int ShareMemorySize = 104857600;
        private const int MsgOK = 0;
        private const int MsgOKCancel = 1;

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("User32.dll")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);
        #endregion

        #region 变量定义
        private Configure MConfig;
        private LanguageConfig MyLangConfig;
        private string strWorkDirPath;
        private IntPtr MainIntPtr;
        private CameraControl mCamControl;
        private int nCamNum;                       //1 主相机  2 第二相机
        private ShareMemory MemDB = new ShareMemory();
        private bool bMemInit = false;
        /// <summary>
        /// Set only when this form starts YMLine itself; a YMLine found already running is never
        /// killed on close.
        /// </summary>
        private Process LineProcess;
        private IntPtr LineHandle = IntPtr.Zero;
        private Msg myMsg = new Msg();
        private RenveBex.ImageProcess MyImagePro = new RenveBex.ImageProcess();
        /// <summary>
        /// Starts uninitialized; CalibrateCam refuses to run until a snap, a forwarded photo or an
        /// opened file has filled it.
        /// </summary>
        private HObject ho_Image = new HObject();
        private HObject ho_Map_Distortion = new HObject();
        private bool bExistDistortion = false;
        private HWndCtrl viewController1;
        private ROIController roiController1;
        /// <summary>
        /// One instance is reused for every placement, and CalibrateCam tests ROIList for this
        /// exact instance.
        /// </summary>
        private ROIRectangle1 RoiRect = new ROIRectangle1();
        private Thread OpenFile, SaveFile;
        private int dispWidth, dispHeight;
        #endregion

        #region 控件
        private Panel panel1;
        private HWindowControl viewPort1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 清除ToolStripMenuItem, 打开图像ToolStripMenuItem, 保存图像ToolStripMenuItem;
        private Button CamSnap, OpenImage, SaveImage, CutGrid, CalibrateCam, OutCalibration, LoadCalibration;
        private GroupBox groupBox1, groupBox2;
        private Label label1, label2, label3, label4, label6, label7, label11, label12, label13, label14, label15, label16;
        private Label labLineType, labProcessArea, labelCalStep;
        private NumericUpDown numOffsetX, numOffsetY, numGridWidth, numGridHeight, numRowNum, numColumnNum;
        private NumericUpDown numSmooth, numContractLow, numContractHeigh, numLineMin1, numLineMin2, numLineMax;
        private NumericUpDown numAreaWidth, numAreaHeight;
        private ComboBox cbLineType;
        private CheckBox cbRoiRegion;

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.viewPort1 = new HWindowControl();
            this.contextMenuStrip1 = new ContextMenuStrip();
            this.清除ToolStripMenuItem = new ToolStripMenuItem();
            this.打开图像ToolStripMenuItem = new ToolStripMenuItem();
            this.保存图像ToolStripMenuItem = new ToolStripMenuItem();
            this.CamSnap = new Button();
            this.OpenImage = new Button();
            this.SaveImage = new Button();
            this.groupBox2 = new GroupBox();
            this.label7 = new Label();
            this.numOffsetX = new NumericUpDown();
            this.label4 = new Label();
            this.numOffsetY = new NumericUpDown();
            this.label11 = new Label();
            this.numGridWidth = new NumericUpDown();
            this.label12 = new Label();
            this.numGridHeight = new NumericUpDown();
            this.label15 = new Label();
            this.numRowNum = new NumericUpDown();
            this.label16 = new Label();
            this.numColumnNum = new NumericUpDown();
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.numSmooth = new NumericUpDown();
            this.label2 = new Label();
            this.numContractLow = new NumericUpDown();
            this.label3 = new Label();
            this.numContractHeigh = new NumericUpDown();
            this.label6 = new Label();
            this.numLineMin1 = new NumericUpDown();
            this.label13 = new Label();
            this.numLineMin2 = new NumericUpDown();
            this.label14 = new Label();
            this.numLineMax = new NumericUpDown();
            this.labLineType = new Label();
            this.cbLineType = new ComboBox();
            this.cbRoiRegion = new CheckBox();
            this.labProcessArea = new Label();
            this.numAreaWidth = new NumericUpDown();
            this.numAreaHeight = new NumericUpDown();
            this.CutGrid = new Button();
            this.CalibrateCam = new Button();
            this.OutCalibration = new Button();
            this.LoadCalibration = new Button();
            this.labelCalStep = new Label();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRowNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColumnNum)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSmooth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numContractLow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numContractHeigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineMin1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineMin2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAreaWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAreaHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = SystemColors.Desktop;
            this.panel1.Controls.Add(this.viewPort1);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Size = new Size(989, 751);
            // 
            // viewPort1
            // 
            this.viewPort1.BackColor = Color.LightSkyBlue;
            this.viewPort1.BorderColor = Color.LightSkyBlue;
            this.viewPort1.ContextMenuStrip = this.contextMenuStrip1;
            this.viewPort1.Location = new Point(0, 0);
            this.viewPort1.Size = new Size(977, 733);
            this.viewPort1.HMouseDown += new HMouseEventHandler(this.viewPort1_HMouseDown);
            this.viewPort1.HMouseUp += new HMouseEventHandler(this.viewPort1_HMouseUp);
            this.viewPort1.HMouseWheel += new HMouseEventHandler(this.viewPort1_HMouseWheel);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.清除ToolStripMenuItem,
            this.打开图像ToolStripMenuItem,
            this.保存图像ToolStripMenuItem});
            // 
            // 清除ToolStripMenuItem
            // 
            this.清除ToolStripMenuItem.Name = "清除ToolStripMenuItem";
            this.清除ToolStripMenuItem.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // 打开图像ToolStripMenuItem
            // 
            this.打开图像ToolStripMenuItem.Name = "打开图像ToolStripMenuItem";
            this.打开图像ToolStripMenuItem.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // 保存图像ToolStripMenuItem
            // 
            this.保存图像ToolStripMenuItem.Name = "保存图像ToolStripMenuItem";
            this.保存图像ToolStripMenuItem.Click += new EventHandler(this.ToolStripMenuItem_Click);
            // 
            // CamSnap
            // 
            this.CamSnap.Location = new Point(1000, 8);
            this.CamSnap.Name = "CamSnap";
            this.CamSnap.Size = new Size(120, 30);
            this.CamSnap.UseVisualStyleBackColor = true;
            this.CamSnap.Click += new EventHandler(this.CamSnap_Click);
            // 
            // OpenImage
            // 
            this.OpenImage.Location = new Point(1000, 44);
            this.OpenImage.Name = "OpenImage";
            this.OpenImage.Size = new Size(120, 30);
            this.OpenImage.UseVisualStyleBackColor = true;
            this.OpenImage.Click += new EventHandler(this.OpenImage_Click);
            // 
            // SaveImage
            // 
            this.SaveImage.Location = new Point(1128, 44);
            this.SaveImage.Name = "SaveImage";
            this.SaveImage.Size = new Size(120, 30);
            this.SaveImage.UseVisualStyleBackColor = true;
            this.SaveImage.Click += new EventHandler(this.SaveImage_Click);
            // 
            // groupBox2 网格数据
            // 
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.numOffsetX);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.numOffsetY);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.numGridWidth);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.numGridHeight);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.numRowNum);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.numColumnNum);
            this.groupBox2.Location = new Point(996, 80);
            this.groupBox2.Size = new Size(256, 190);
            // 
            // label7
            // 
            this.label7.Location = new Point(8, 25);
            this.label7.Size = new Size(120, 20);
            // 
            // numOffsetX
            // 
            this.numOffsetX.Location = new Point(132, 22);
            this.numOffsetX.Maximum = 100000;
            this.numOffsetX.Minimum = -100000;
            this.numOffsetX.Size = new Size(112, 24);
            // 
            // label4
            // 
            this.label4.Location = new Point(8, 53);
            this.label4.Size = new Size(120, 20);
            // 
            // numOffsetY
            // 
            this.numOffsetY.Location = new Point(132, 50);
            this.numOffsetY.Maximum = 100000;
            this.numOffsetY.Minimum = -100000;
            this.numOffsetY.Size = new Size(112, 24);
            // 
            // label11
            // 
            this.label11.Location = new Point(8, 81);
            this.label11.Size = new Size(120, 20);
            // 
            // numGridWidth
            // 
            this.numGridWidth.Location = new Point(132, 78);
            this.numGridWidth.Maximum = 100000;
            this.numGridWidth.Minimum = 1;
            this.numGridWidth.Size = new Size(112, 24);
            // 
            // label12
            // 
            this.label12.Location = new Point(8, 109);
            this.label12.Size = new Size(120, 20);
            // 
            // numGridHeight
            // 
            this.numGridHeight.Location = new Point(132, 106);
            this.numGridHeight.Maximum = 100000;
            this.numGridHeight.Minimum = 1;
            this.numGridHeight.Size = new Size(112, 24);
            // 
            // label15
            // 
            this.label15.Location = new Point(8, 137);
            this.label15.Size = new Size(120, 20);
            // 
            // numRowNum
            // 
            this.numRowNum.Location = new Point(132, 134);
            this.numRowNum.Maximum = 1000;
            this.numRowNum.Size = new Size(112, 24);
            // 
            // label16
            // 
            this.label16.Location = new Point(8, 165);
            this.label16.Size = new Size(120, 20);
            // 
            // numColumnNum
            // 
            this.numColumnNum.Location = new Point(132, 162);
            this.numColumnNum.Maximum = 1000;
            this.numColumnNum.Size = new Size(112, 24);
            // 
            // groupBox1 网格线提取参数
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.numSmooth);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numContractLow);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.numContractHeigh);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.numLineMin1);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.numLineMin2);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.numLineMax);
            this.groupBox1.Controls.Add(this.labLineType);
            this.groupBox1.Controls.Add(this.cbLineType);
            this.groupBox1.Location = new Point(996, 276);
            this.groupBox1.Size = new Size(256, 218);
            // 
            // label1
            // 
            this.label1.Location = new Point(8, 25);
            this.label1.Size = new Size(120, 20);
            // 
            // numSmooth
            // 
            this.numSmooth.DecimalPlaces = 2;
            this.numSmooth.Location = new Point(132, 22);
            this.numSmooth.Maximum = 100;
            this.numSmooth.Size = new Size(112, 24);
            // 
            // label2
            // 
            this.label2.Location = new Point(8, 53);
            this.label2.Size = new Size(120, 20);
            // 
            // numContractLow
            // 
            this.numContractLow.DecimalPlaces = 2;
            this.numContractLow.Location = new Point(132, 50);
            this.numContractLow.Maximum = 255;
            this.numContractLow.Size = new Size(112, 24);
            // 
            // label3
            // 
            this.label3.Location = new Point(8, 81);
            this.label3.Size = new Size(120, 20);
            // 
            // numContractHeigh
            // 
            this.numContractHeigh.DecimalPlaces = 2;
            this.numContractHeigh.Location = new Point(132, 78);
            this.numContractHeigh.Maximum = 255;
            this.numContractHeigh.Size = new Size(112, 24);
            // 
            // label6
            // 
            this.label6.Location = new Point(8, 109);
            this.label6.Size = new Size(120, 20);
            // 
            // numLineMin1
            // 
            this.numLineMin1.DecimalPlaces = 1;
            this.numLineMin1.Location = new Point(132, 106);
            this.numLineMin1.Maximum = 100000;
            this.numLineMin1.Size = new Size(112, 24);
            // 
            // label13
            // 
            this.label13.Location = new Point(8, 137);
            this.label13.Size = new Size(120, 20);
            // 
            // numLineMin2
            // 
            this.numLineMin2.DecimalPlaces = 1;
            this.numLineMin2.Location = new Point(132, 134);
            this.numLineMin2.Maximum = 100000;
            this.numLineMin2.Size = new Size(112, 24);
            // 
            // label14
            // 
            this.label14.Location = new Point(8, 165);
            this.label14.Size = new Size(120, 20);
            // 
            // numLineMax
            // 
            this.numLineMax.DecimalPlaces = 1;
            this.numLineMax.Location = new Point(132, 162);
            this.numLineMax.Maximum = 100000;
            this.numLineMax.Size = new Size(112, 24);
            // 
            // labLineType
            // 
            this.labLineType.Location = new Point(8, 193);
            this.labLineType.Size = new Size(120, 20);
            // 
            // cbLineType
            // 
            this.cbLineType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLineType.Items.AddRange(new object[] {
            "暗线",
            "亮线"});
            this.cbLineType.Location = new Point(132, 190);
            this.cbLineType.Name = "cbLineType";
            this.cbLineType.Size = new Size(112, 24);
            // 
            // cbRoiRegion
            // 
            this.cbRoiRegion.Location = new Point(1000, 500);
            this.cbRoiRegion.Name = "cbRoiRegion";
            this.cbRoiRegion.Size = new Size(250, 24);
            this.cbRoiRegion.CheckedChanged += new EventHandler(this.cbRoiRegion_CheckedChanged);
            // 
            // labProcessArea
            // 
            this.labProcessArea.Location = new Point(1000, 530);
            this.labProcessArea.Size = new Size(250, 20);
            // 
            // numAreaWidth
            // 
            this.numAreaWidth.DecimalPlaces = 1;
            this.numAreaWidth.Location = new Point(1000, 552);
            this.numAreaWidth.Maximum = 100000;
            this.numAreaWidth.Size = new Size(120, 24);
            // 
            // numAreaHeight
            // 
            this.numAreaHeight.DecimalPlaces = 1;
            this.numAreaHeight.Location = new Point(1128, 552);
            this.numAreaHeight.Maximum = 100000;
            this.numAreaHeight.Size = new Size(120, 24);
            // 
            // CutGrid
            // 
            this.CutGrid.Location = new Point(1000, 590);
            this.CutGrid.Name = "CutGrid";
            this.CutGrid.Size = new Size(120, 30);
            this.CutGrid.UseVisualStyleBackColor = true;
            this.CutGrid.Click += new EventHandler(this.CutGrid_Click);
            // 
            // CalibrateCam
            // 
            this.CalibrateCam.Location = new Point(1128, 590);
            this.CalibrateCam.Name = "CalibrateCam";
            this.CalibrateCam.Size = new Size(120, 30);
            this.CalibrateCam.UseVisualStyleBackColor = true;
            this.CalibrateCam.Click += new EventHandler(this.CalibrateCam_Click);
            // 
            // OutCalibration
            // 
            this.OutCalibration.Location = new Point(1000, 630);
            this.OutCalibration.Name = "OutCalibration";
            this.OutCalibration.Size = new Size(120, 30);
            this.OutCalibration.UseVisualStyleBackColor = true;
            this.OutCalibration.Click += new EventHandler(this.OutCalibration_Click);
            // 
            // LoadCalibration
            // 
            this.LoadCalibration.Location = new Point(1128, 630);
            this.LoadCalibration.Name = "LoadCalibration";
            this.LoadCalibration.Size = new Size(120, 30);
            this.LoadCalibration.UseVisualStyleBackColor = true;
            this.LoadCalibration.Click += new EventHandler(this.LoadCalibration_Click);
            // 
            // labelCalStep
            // 
            this.labelCalStep.Location = new Point(1000, 672);
            this.labelCalStep.Size = new Size(250, 70);
            // 
            // FrmCalibration
            // 
            this.ClientSize = new Size(1257, 759);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.CamSnap);
            this.Controls.Add(this.OpenImage);
            this.Controls.Add(this.SaveImage);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cbRoiRegion);
            this.Controls.Add(this.labProcessArea);
            this.Controls.Add(this.numAreaWidth);
            this.Controls.Add(this.numAreaHeight);
            this.Controls.Add(this.CutGrid);
            this.Controls.Add(this.CalibrateCam);
            this.Controls.Add(this.OutCalibration);
            this.Controls.Add(this.LoadCalibration);
            this.Controls.Add(this.labelCalStep);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmCalibration";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.FrmCalibration_FormClosed);
            this.Load += new EventHandler(this.FrmCalibration_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRowNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColumnNum)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numSmooth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numContractLow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numContractHeigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineMin1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineMin2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAreaWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAreaHeight)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region 界面嵌套多语言
        public void LoadLanguageText()
        {
            this.Text = MyLangConfig.FCal_FrmCalibration;
            CamSnap.Text = MyLangConfig.FCal_CamSnap;
            OpenImage.Text = MyLangConfig.FCal_OpenImage;
            SaveImage.Text = MyLangConfig.FCal_SaveImage;
            清除ToolStripMenuItem.Text = MyLangConfig.FCal_ClearShow;
            打开图像ToolStripMenuItem.Text = MyLangConfig.FCal_OpenImage;
            保存图像ToolStripMenuItem.Text = MyLangConfig.FCal_SaveImage;
            groupBox2.Text = MyLangConfig.FCal_groupBox2;     //网格数据
            label7.Text = MyLangConfig.FCal_label7;           //X起点
            label4.Text = MyLangConfig.FCal_label4;           //Y起点
            label11.Text = MyLangConfig.FCal_label11;         //网格宽
            label12.Text = MyLangConfig.FCal_label12;         //网格高
            label15.Text = MyLangConfig.FCal_label15;         //网格行数
            label16.Text = MyLangConfig.FCal_label16;         //网格列数
            groupBox1.Text = MyLangConfig.FCal_groupBox1;     //网格线提取参数
            label1.Text = MyLangConfig.FCal_label1;           //平滑系数
            label2.Text = MyLangConfig.FCal_label2;           //低阈值
            label3.Text = MyLangConfig.FCal_label3;           //高阈值
            label6.Text = MyLangConfig.FCal_label6;           //最短直线1
            label13.Text = MyLangConfig.FCal_label13;         //最短直线2
            label14.Text = MyLangConfig.FCal_label14;         //最长直线
            labLineType.Text = MyLangConfig.FCal_LineType;    //线类型
            cbRoiRegion.Text = MyLangConfig.FCal_DrawROI;     //绘制ROI区域
            labProcessArea.Text = MyLangConfig.FCal_ProcessArea;  //机器加工幅面
            CutGrid.Text = MyLangConfig.FCal_CutGrid;
            CalibrateCam.Text = MyLangConfig.FCal_CalibrateCam;
            OutCalibration.Text = MyLangConfig.FCal_OutCalibration;
            LoadCalibration.Text = MyLangConfig.FCal_LoadCalibration;
            labelCalStep.Text = MyLangConfig.FCal_labelCalStep;
        }
        #endregion

        #region 窗口加载、关闭
        private void FrmCalibration_Load(object sender, EventArgs e)
        {
            viewController1 = new HWndCtrl(viewPort1);
            roiController1 = new ROIController();
            viewController1.useROIController(roiController1);
            viewController1.setViewState(HWndCtrl.MODE_VIEW_NONE);

            // A nonzero result leaves bMemInit false, and CalibrateCam then stops before starting
            // YMLine.
            if (MemDB.Init("IxnoLorMemory", ShareMemorySize) != 0)
            {
                myMsg.Show(MyLangConfig.FCal_InitFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
            else
            {
                bMemInit = true;
            }
            // A failed read still falls through to ReadParam, which clamps whatever values MConfig
            // holds.
            if (!MConfig.ReadIniFile())
            {
                myMsg.Show(MyLangConfig.FCal_ReadParamFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
            ReadParam();
            //主相机启用畸变校正时，标定用的图像同主界面一样先做畸变校正
            if (nCamNum == 1 && MConfig.C_EnabledCailb)
            {
                bExistDistortion = ReadDistortionCalParam();
            }
        }

        private void FrmCalibration_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveParam();
            //关闭本界面启动的YMLine
            try
            {
                if (LineProcess != null && !LineProcess.HasExited)
                {
                    LineProcess.Kill();
                }
            }
            catch
            {
            }
            ho_Image.Dispose();
            ho_Map_Distortion.Dispose();
            viewController1.clearList();
            roiController1.reset();
            GC.Collect();
        }
        #endregion

        #region 参数读写
        private void ReadParam()
        {
            // Values are clamped to each control's range. For example, a grid width of 0 becomes 1
            // and an X offset of 250000 becomes 100000.
            numOffsetX.Value = Limit(numOffsetX, MConfig.C_GridOffsetX);
            numOffsetY.Value = Limit(numOffsetY, MConfig.C_GridOffsetY);
            numGridWidth.Value = Limit(numGridWidth, MConfig.C_GridWidth);
            numGridHeight.Value = Limit(numGridHeight, MConfig.C_GridHeight);
            numRowNum.Value = Limit(numRowNum, MConfig.C_GridRowNum);
            numColumnNum.Value = Limit(numColumnNum, MConfig.C_GridColumnNum);
            numSmooth.Value = Limit(numSmooth, MConfig.C_GridSmooth);
            numContractLow.Value = Limit(numContractLow, MConfig.C_GridContractLow);
            numContractHeigh.Value = Limit(numContractHeigh, MConfig.C_GridContractHeigh);
            numLineMin1.Value = Limit(numLineMin1, MConfig.C_GridLineMin1);
            numLineMin2.Value = Limit(numLineMin2, MConfig.C_GridLineMin2);
            numLineMax.Value = Limit(numLineMax, MConfig.C_GridLineMax);
            numAreaWidth.Value = Limit(numAreaWidth, MConfig.C_areaWidth);
            numAreaHeight.Value = Limit(numAreaHeight, MConfig.C_areaHeight);
            // Index 0 is 暗线 and 1 is 亮线; an out-of-range stored value falls back to 0 after the
            // warning.
            if (MConfig.C_nLineType < 0 || MConfig.C_nLineType >= cbLineType.Items.Count)
            {
                myMsg.Show(MyLangConfig.FCal_WrongHistoryParam, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmWarn);
                cbLineType.SelectedIndex = 0;
            }
            else
            {
                cbLineType.SelectedIndex = MConfig.C_nLineType;
            }
        }

        private static decimal Limit(NumericUpDown num, double value)
        {
            // The (decimal) cast throws OverflowException for NaN, infinity or magnitudes beyond
            // decimal's range, so such a stored value aborts loading instead of being clamped.
            return Math.Min(num.Maximum, Math.Max(num.Minimum, (decimal)value));
        }

        private void SaveParam()
        {
            MConfig.C_GridOffsetX = (int)numOffsetX.Value;
            MConfig.C_GridOffsetY = (int)numOffsetY.Value;
            MConfig.C_GridWidth = (int)numGridWidth.Value;
            MConfig.C_GridHeight = (int)numGridHeight.Value;
            MConfig.C_GridRowNum = (int)numRowNum.Value;
            MConfig.C_GridColumnNum = (int)numColumnNum.Value;
            MConfig.C_GridSmooth = (double)numSmooth.Value;
            MConfig.C_GridContractLow = (double)numContractLow.Value;
            MConfig.C_GridContractHeigh = (double)numContractHeigh.Value;
            MConfig.C_GridLineMin1 = (double)numLineMin1.Value;
            MConfig.C_GridLineMin2 = (double)numLineMin2.Value;
            MConfig.C_GridLineMax = (double)numLineMax.Value;
            // ReadParam always selects an item, so this is 0 or 1 and never -1.
            MConfig.C_nLineType = cbLineType.SelectedIndex;
            MConfig.C_areaWidth = (double)numAreaWidth.Value;
            MConfig.C_areaHeight = (double)numAreaHeight.Value;
            MConfig.SaveIniFile();
        }

        /// <summary>
        /// 标定文件：相机1为Cali.param，相机2为Cali2.param
        /// </summary>
        private string CaliFile()
        {
            // The file name is appended directly, so strWorkDirPath must end with a directory
            // separator. YMLine.exe and MosaicImage.bmp are built the same way.
            return strWorkDirPath + (nCamNum == 2 ? "Cali2.param" : "Cali.param");
        }

        /// <summary>
        /// 读取畸变标定数据，生成与主界面相同的畸变校正Map
        /// </summary>
        private bool ReadDistortionCalParam()
        {
            try
            {
                HTuple hv_CamParam, hv_CamPose, hv_cenW, hv_cenH, hv_X, hv_Y, hv_Dist;
                // These relative names resolve against the process's current directory, not
                // strWorkDirPath.
                HOperatorSet.ReadCamPar("parameters.dat", out hv_CamParam);
                HOperatorSet.ReadPose("pose.dat", out hv_CamPose);
                // Elements 10 and 11 serve as image width and height for both the centre point and
                // the map size, so the parameter file must have that layout.
                HTuple hv_sizeX = hv_CamParam[10], hv_sizeY = hv_CamParam[11];
                // Element 5 of a HALCON pose is the rotation about the z axis; it is zeroed before
                // the origin is moved.
                hv_CamPose[5] = 0;
                HOperatorSet.ImagePointsToWorldPlane(hv_CamParam, hv_CamPose, 0, 0, "m", out hv_cenW, out hv_cenH);
                // With the origin at the world point under pixel (0,0), the map starts at the
                // image's top-left corner.
                HOperatorSet.SetOriginPose(hv_CamPose, hv_cenW, hv_cenH, 0, out hv_CamPose);
                // These are two points one column apart at the image centre. Their distance in
                // metres becomes the output pixel size; for example, 0.0002 m gives 0.2 mm per
                // rectified pixel.
                HOperatorSet.ImagePointsToWorldPlane(hv_CamParam, hv_CamPose, (hv_sizeY / 2).TupleConcat(hv_sizeY / 2),
                    (hv_sizeX / 2).TupleConcat(hv_sizeX / 2 + 1), "m", out hv_X, out hv_Y);
                HOperatorSet.DistancePp(hv_X[0], hv_Y[0], hv_X[1], hv_Y[1], out hv_Dist);
                ho_Map_Distortion.Dispose();
                // The output size equals the input size, so the corrected image keeps the original
                // dimensions.
                HOperatorSet.GenImageToWorldPlaneMap(out ho_Map_Distortion, hv_CamParam, hv_CamPose, hv_sizeX, hv_sizeY, hv_sizeX, hv_sizeY, hv_Dist, "bilinear");
                return true;
            }
            catch
            {
                myMsg.Show("读取畸变标定数据失败", MsgOK, "OK", "Cancel");
                return false;
            }
        }
        #endregion

        #region 拍照、打开、保存图像
        private void CamSnap_Click(object sender, EventArgs e)
        {
            try
            {
                if (nCamNum == 2)
                {
                    //第二相机同步取图
                    if (mCamControl.TakePicture2() != 0)
                    {
                        throw new Exception();
                    }
                    ho_Image.Dispose();
                    // The copy is needed because ho_Image2 shares its object with the camera
                    // buffer, which the next TakePicture2 disposes.
                    HOperatorSet.CopyImage(mCamControl.ho_Image2, out ho_Image);
                    ShowImage();
                }
                else
                {
                    //主相机的图像由主界面通过YM_PHOTO_COMPLETED转发过来；本界面可能运行在主界面之外的线程上，
                    //取图放在后台线程，界面线程空闲才能接收转发的消息
                    SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, 0);
                    // IsBackground lets the application exit even if the grab never returns; the
                    // image itself arrives later as YM_PHOTO_COMPLETED.
                    new Thread(() => mCamControl.GrapPicture()) { IsBackground = true }.Start();
                }
            }
            catch
            {
                myMsg.Show(MyLangConfig.FCal_TakePictureFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
        }

        /// <summary>
        /// 主相机拍照完成：取图，按主界面的顺序先旋转再畸变校正，不做标定映射
        /// </summary>
        private void ReceivePicture(IntPtr lParam)
        {
            try
            {
                int nType = mCamControl.nCameraType;
                if (nType == 0 || nType == 5)
                {
                    //单反相机：lParam为BM_Image，按行紧密排列的BGR数据
                    BM_Image BMImage = (BM_Image)Marshal.PtrToStructure(lParam, typeof(BM_Image));
                    ho_Image.Dispose();
                    HOperatorSet.GenImageInterleaved(out ho_Image, BMImage.pBuffer, "bgr", BMImage.width, BMImage.height, 0, "byte", 0, 0, 0, 0, -1, 0);
                }
                else if (nType == 1 || nType == 3)
                {
                    ho_Image.Dispose();
                    HOperatorSet.CopyImage(mCamControl.ho_Image, out ho_Image);
                }
                else
                {
                    // Modes 2, 4 and any other value read the stitched result from
                    // MosaicImage.bmp; disposing the Bitmap releases its lock on the file.
                    using (Bitmap temp = new Bitmap(strWorkDirPath + "MosaicImage.bmp"))
                    {
                        ho_Image.Dispose();
                        MyImagePro.Bitmap2HObjectBpp24S(temp, out ho_Image);
                    }
                }
                // RotateImage takes the angle in degrees.
                if (MConfig.O_Cam1RotAngle != 0)
                {
                    HOperatorSet.RotateImage(ho_Image, out ho_Image, MConfig.O_Cam1RotAngle, "constant");
                }
                if (MConfig.C_EnabledCailb && bExistDistortion)
                {
                    HOperatorSet.MapImage(ho_Image, ho_Map_Distortion, out ho_Image);
                }
                ShowImage();
            }
            catch
            {
                myMsg.Show(MyLangConfig.FCal_TakePictureFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
        }

        private void ShowImage()
        {
            HTuple hv_Width, hv_Height;
            HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
            setViewPortPartKeepZoom(hv_Width, hv_Height);
            viewController1.clearList();
            viewController1.addIconicVar(new HImage(ho_Image));
            viewController1.repaint();
        }

        private void OpenImage_Click(object sender, EventArgs e)
        {
            // File dialogs need an STA thread, hence the separate thread with ApartmentState.STA.
            OpenFile = new Thread(OpenFileDia);
            OpenFile.SetApartmentState(ApartmentState.STA);
            OpenFile.Start();
        }

        private void SaveImage_Click(object sender, EventArgs e)
        {
            SaveFile = new Thread(SaveFileDia);
            SaveFile.SetApartmentState(ApartmentState.STA);
            SaveFile.Start();
        }

        private void OpenFileDia()
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "(*.bmp; *.png; *.jpg;*.jpeg; *.tif)|*.bmp; *.png; *.jpg;*.jpeg; *.tif";
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    HObject ho_NewImage;
                    HOperatorSet.ReadImage(out ho_NewImage, dlg.FileName);
                    //显示在界面线程上进行
                    this.Invoke((MethodInvoker)delegate
                    {
                        ho_Image.Dispose();
                        // The newly read object is taken over, not copied, and the old one is
                        // disposed first; both happen on the UI thread.
                        ho_Image = ho_NewImage;
                        ShowImage();
                    });
                }
            }
            catch
            {
                myMsg.Show(MyLangConfig.FCal_OpenPictureFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
        }

        private void SaveFileDia()
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "(*.bmp)|*.bmp";
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Before any image exists ho_Image is empty, so WriteImage throws and the
                    // save-failed message appears.
                    HOperatorSet.WriteImage(ho_Image, "bmp", 0, dlg.FileName);
                }
            }
            catch
            {
                myMsg.Show(MyLangConfig.FCal_SavePictureFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
        }

        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem toolStrip = (ToolStripMenuItem)sender;
            // Dispatch is by the Name strings set in InitializeComponent, so renaming an item
            // silently disables it.
            if (toolStrip.Name == "清除ToolStripMenuItem")
            {
                // Only the display and the ROI are cleared; ho_Image is kept and can still be
                // calibrated.
                viewController1.clearList();
                roiController1.reset();
                cbRoiRegion.Checked = false;
                viewController1.repaint();
            }
            else if (toolStrip.Name == "打开图像ToolStripMenuItem")
            {
                OpenImage_Click(sender, e);
            }
            else if (toolStrip.Name == "保存图像ToolStripMenuItem")
            {
                SaveImage_Click(sender, e);
            }
        }
        #endregion

        #region 标定
        private void cbRoiRegion_CheckedChanged(object sender, EventArgs e)
        {
            if (cbRoiRegion.Checked)
            {
                //在图像上点击放置ROI，再拖动角点调整
                RoiRect.ROIColor = "green";
                roiController1.setROIShape(RoiRect);
            }
            else
            {
                // reset removes RoiRect from ROIList, so the Contains test in CalibrateCam fails
                // and no ROI is sent.
                roiController1.reset();
                viewController1.repaint();
            }
        }

        private void CutGrid_Click(object sender, EventArgs e)
        {
            //宿主切网格时通过GetGridParam读取网格参数，先保存
            SaveParam();
            // Presetting Cancel makes a dialog closed without a choice count as Cancel.
            myMsg.MsgDialogResult = DialogResult.Cancel;
            myMsg.Show(MyLangConfig.FCal_IsCutGrid, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
            if (myMsg.MsgDialogResult == DialogResult.OK)
            {
                SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_SCANNER_CALI_START, 0);
            }
        }

        private void CalibrateCam_Click(object sender, EventArgs e)
        {
            if (!ho_Image.IsInitialized())
            {
                myMsg.Show(MyLangConfig.FCal_PleaseTakePicture, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmWarn);
                return;
            }
            if (File.Exists(CaliFile()))
            {
                myMsg.MsgDialogResult = DialogResult.Cancel;
                myMsg.Show(MyLangConfig.FCal_ExistCalibrationParam, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
                if (myMsg.MsgDialogResult != DialogResult.OK)
                {
                    return;
                }
            }
            // cds below is filled from MConfig rather than from the controls, so the current
            // control values must be saved first.
            SaveParam();
            // Because of short-circuit evaluation, StartLine is not attempted when shared memory
            // failed.
            if (!bMemInit || !StartLine())
            {
                myMsg.Show(MyLangConfig.FCal_LineEXEFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                return;
            }
            try
            {
                //标定用灰度图像
                HObject ho_GrayImage;
                HTuple hv_Pointer, hv_Type, hv_Width, hv_Height;
                HOperatorSet.Rgb1ToGray(ho_Image, out ho_GrayImage);
                // Width × Height bytes are copied, one byte per pixel; a 5472 × 3648 image gives
                // 19,961,856 bytes.
                HOperatorSet.GetImagePointer1(ho_GrayImage, out hv_Pointer, out hv_Type, out hv_Width, out hv_Height);
                COPYDATASTRUCT cds = new COPYDATASTRUCT();
                cds.nWidth = hv_Width;
                cds.nHeight = hv_Height;
                cds.byteImage = new byte[cds.nWidth * cds.nHeight];
                Marshal.Copy(hv_Pointer.IP, cds.byteImage, 0, cds.byteImage.Length);
                // The gray image is disposed only after Marshal.Copy, because hv_Pointer points
                // into its memory.
                ho_GrayImage.Dispose();

                cds.nGridOffsetX = MConfig.C_GridOffsetX;
                cds.nGridOffsetY = MConfig.C_GridOffsetY;
                cds.nGridWidth = MConfig.C_GridWidth;
                cds.nGridHeigh = MConfig.C_GridHeight;
                cds.nGridRowNum = MConfig.C_GridRowNum;
                cds.nGridColumnNum = MConfig.C_GridColumnNum;
                cds.dGridSmooth = MConfig.C_GridSmooth;
                cds.dGridContractLow = MConfig.C_GridContractLow;
                cds.dGridContractHeigh = MConfig.C_GridContractHeigh;
                cds.dGridLineMin1 = MConfig.C_GridLineMin1;
                cds.dGridLineMin2 = MConfig.C_GridLineMin2;
                cds.dGridLineMax = MConfig.C_GridLineMax;
                cds.nLineType = MConfig.C_nLineType;
                cds.MachineType = MConfig.O_MachineType;
                cds.coordinate = MConfig.C_Coordinate;
                cds.bModifyParam = true;        //由YMLine提取网格线和交点
                // Without a placed ROI, nRoi and the corner fields keep their defaults. The
                // corners are in the coordinates of ho_Image as displayed.
                if (cbRoiRegion.Checked && roiController1.ROIList.Contains(RoiRect))
                {
                    cds.nRoi = 1;
                    cds.dRow1 = RoiRect.row1;
                    cds.dCol1 = RoiRect.col1;
                    cds.dRow2 = RoiRect.row2;
                    cds.dCol2 = RoiRect.col2;
                }

                byte[] data;
                using (MemoryStream ms = new MemoryStream())
                {
                    new XmlSerializer(typeof(COPYDATASTRUCT)).Serialize(ms, cds);
                    data = ms.ToArray();
                }
                //先登记本窗口句柄和相机号，再把请求写入共享内存并通知YMLine
                SendMessage(LineHandle, YM_MAIN_HANDLE, nCamNum, (int)this.Handle);
                // The serialized request starts at offset 0, and its length goes out as lParam so
                // YMLine knows how many bytes to read.
                MemDB.Write(data, 0, data.Length);
                SendMessage(LineHandle, YM_LINE, YM_LINE_CALI, data.Length);
                // Redisplaying only the image clears earlier lines and crosses, so the results of
                // this run overlay a clean view.
                viewController1.clearList();
                viewController1.addIconicVar(new HImage(ho_Image));
                viewController1.repaint();
            }
            catch
            {
                myMsg.Show(MyLangConfig.FCal_CalFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
        }

        /// <summary>
        /// 查找YMLine窗口，没有则启动YMLine.exe并等待其窗口（约5秒）
        /// </summary>
        private bool StartLine()
        {
            // Matching is by window title alone, so any open window titled "Line" is used and no
            // process is started.
            LineHandle = (IntPtr)FindWindow(null, "Line");
            if (LineHandle != IntPtr.Zero)
            {
                return true;
            }
            try
            {
                LineProcess = new Process();
                LineProcess.StartInfo.FileName = strWorkDirPath + "YMLine.exe";
                LineProcess.StartInfo.WorkingDirectory = strWorkDirPath;
                LineProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                LineProcess.Start();
            }
            catch
            {
                return false;
            }
            // cnt runs from 0 to 50, which is 51 waits of 100 ms, about 5.1 s, during which the UI
            // thread is blocked.
            for (int cnt = 0; cnt <= 50 && LineHandle == IntPtr.Zero; cnt++)
            {
                Thread.Sleep(100);
                LineHandle = (IntPtr)FindWindow(null, "Line");
            }
            return LineHandle != IntPtr.Zero;
        }

        /// <summary>
        /// 读取YMLine放在共享内存中的结果。YMLine按MemoryStream.GetBuffer()的长度发送，尾部可能有多余的0
        /// </summary>
        private byte[] ReadResult(long length)
        {
            // The length is clamped to 0..104,857,600; for example, -5 reads nothing and
            // 200,000,000 reads the whole region.
            byte[] data = new byte[Math.Min(Math.Max(length, 0), ShareMemorySize)];
            MemDB.Read(ref data, 0, data.Length);
            return data;
        }

        private void ReceiveLineResult(long wParam, long lParam)
        {
            try
            {
                if (wParam == YM_RESULT_GRID)
                {
                    //网格线：HObject序列化数据
                    HObject ho_Lines;
                    using (MemoryStream ms = new MemoryStream(ReadResult(lParam)))
                    {
                        ho_Lines = HObject.Deserialize(ms);
                    }
                    viewController1.addIconicVarColor(new HXLD(ho_Lines), "green");
                    viewController1.repaint();
                }
                else if (wParam == YM_RESULT_CROSS)
                {
                    //交点：XML的BM_Point数组，只读到第一个0之前的XML部分
                    byte[] data = ReadResult(lParam);
                    // If the first byte is 0 the stream is empty, deserialization throws, and the
                    // error is only logged.
                    int len = Array.IndexOf(data, (byte)0);
                    BM_Point[] points;
                    using (MemoryStream ms = new MemoryStream(data, 0, len < 0 ? data.Length : len))
                    {
                        points = (BM_Point[])new XmlSerializer(typeof(BM_Point[])).Deserialize(ms);
                    }
                    HTuple hv_Rows = new HTuple(), hv_Cols = new HTuple();
                    foreach (BM_Point p in points)
                    {
                        // HALCON takes row then column, so y feeds rows and x feeds columns.
                        hv_Rows.Append(p.y);
                        hv_Cols.Append(p.x);
                    }
                    HObject ho_Cross;
                    // Crosses are 60 pixels wide, and 0.785398 rad is π/4 (45°), which draws them
                    // as an X.
                    HOperatorSet.GenCrossContourXld(out ho_Cross, hv_Rows, hv_Cols, 60, 0.785398);
                    viewController1.addIconicVarColor(new HXLD(ho_Cross), "red");
                    viewController1.repaint();
                }
                else if (wParam == YM_RESULT_STATE)
                {
                    // Only 1 counts as success; any other value, not just -1, shows the failure
                    // message.
                    string text = (int)lParam == 1 ? MyLangConfig.FCal_CalSucceed : MyLangConfig.FCal_CalFailed;
                    myMsg.Show(text, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged; the user sees no message.
                Logger.Instance.WriteException(ex, "读取YMLine结果失败");
            }
        }
        #endregion

        #region 导出、载入标定文件
        private void OutCalibration_Click(object sender, EventArgs e)
        {
            Thread t = new Thread(() =>
            {
                try
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.Filter = "(*.param)|*.param";
                    dlg.FileName = Path.GetFileName(CaliFile());
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // Exporting before a calibration file exists throws and shows the
                        // save-failed message.
                        File.Copy(CaliFile(), dlg.FileName, true);
                        myMsg.Show(MyLangConfig.FCal_SaveCalFileSucceed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
                    }
                }
                catch
                {
                    myMsg.Show(MyLangConfig.FCal_SaveCalFileFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        private void LoadCalibration_Click(object sender, EventArgs e)
        {
            Thread t = new Thread(() =>
            {
                try
                {
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.Filter = "(*.param)|*.param";
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The current calibration file is overwritten without the confirmation
                        // CalibrateCam asks for.
                        File.Copy(dlg.FileName, CaliFile(), true);
                        myMsg.Show(MyLangConfig.FCal_LoadCalFileSucceed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
                    }
                }
                catch
                {
                    myMsg.Show(MyLangConfig.FCal_LoadCalFileFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }
        #endregion

        #region 消息循环
        /// <summary>
        /// Custom messages are handled here without calling base, so m.Result stays 0 for their
        /// senders; everything else goes to base.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            long wParam = (long)m.WParam;
            long lParam = (long)m.LParam;
            switch (m.Msg)
            {
                case YM_COMPLETEDEVENTS:
                    // Only YM_PHOTO_COMPLETED is handled; live-view frames from CameraControl are
                    // dropped.
                    if (wParam == YM_PHOTO_COMPLETED)
                    {
                        ReceivePicture(m.LParam);
                    }
                    break;
                case YM_LINE:
                    ReceiveLineResult(wParam, lParam);
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }
        #endregion

        #region 图像显示
        private void setViewPortPartKeepZoom(int picwidth, int picheight)
        {
            //保持图像长宽比，在panel1中居中显示
            if (1.0 * picwidth / picheight >= (double)panel1.Width / panel1.Height)
            {
                dispWidth = panel1.Width;
                dispHeight = (int)(1.0 * picheight * dispWidth / picwidth);
            }
            else
            {
                dispHeight = panel1.Height;
                dispWidth = (int)(1.0 * picwidth * dispHeight / picheight);
            }
            viewPort1.WindowSize = new Size(dispWidth, dispHeight);
            viewPort1.Location = new Point((panel1.Width - dispWidth) / 2, (panel1.Height - dispHeight) / 2);
        }

        private void viewPort1_HMouseDown(object sender, HMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                viewController1.setViewState(HWndCtrl.MODE_VIEW_MOVE);
            }
        }

        private void viewPort1_HMouseUp(object sender, HMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                viewController1.setViewState(HWndCtrl.MODE_VIEW_NONE);
                viewController1.resetWindow();
                viewController1.repaint();
            }
        }

        private void viewPort1_HMouseWheel(object sender, HMouseEventArgs e)
        {
            // Zoom mode stays active until a middle-button release sets MODE_VIEW_NONE.
            viewController1.setViewState(HWndCtrl.MODE_VIEW_ZOOM);
        }
        #endregion
    }
}
