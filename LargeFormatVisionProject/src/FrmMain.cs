/*
 * This is the main Windows Forms window of a vision program. It builds HALCON display and ROI
 * controllers for nine image windows plus a separate reference window, and it holds the
 * calibration, map and template data for up to two cameras. It also tracks worker threads,
 * shared-memory blocks and helper-process handles used to exchange matching data through window
 * messages. The constructor prepares working folders and loads language and matching settings.
 * ReLoadMain pushes localized text onto the controls. FrmMainClosed saves user settings, stops
 * worker threads and helper processes, then closes the form through the Win32 calls declared at
 * the end.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Diagnostics;

using RenveBex;
using HalconDotNet;
using InteractiveROI;
using MvCamCtrl.NET;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// 主处理界面
    /// </summary>
    public partial class FrmMain : Form
    {
        #region 变量定义

        /// <summary>
        /// The paths below are built by appending relative parts straight onto this value, for
        /// example strPath + "Template\\ModelParam.ymtpl". They only form valid paths when this
        /// value ends with a directory separator.
        /// </summary>
        private string strPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

        /// <summary>
        /// Controller for the separate reference-point extraction window, kept apart from the
        /// nine-element arrays below.
        /// </summary>
        private InteractiveROI.HWndCtrl viewController0;                //超幅面参考点提取窗口坐标加载控制器
        /// <summary>
        /// One slot per image window. A new reference array holds nulls, so each element must be
        /// assigned before use.
        /// </summary>
        public InteractiveROI.HWndCtrl[] viewController = new InteractiveROI.HWndCtrl[9];
        /// <summary>
        /// ROI controller that pairs with viewController0 for the reference template region.
        /// </summary>
        private InteractiveROI.ROIController roiController0;//超幅面参考模板提取ROI控制器			
        /// <summary>
        /// Parallel to viewController: index i of both arrays serves the same window, and every
        /// slot starts as null.
        /// </summary>
        public InteractiveROI.ROIController[] roiController = new InteractiveROI.ROIController[9];

        /// <summary>
        /// These HTuple fields have no initializer, so they stay null until calibration data is
        /// loaded into them.
        /// </summary>
        HTuple hv_CameraParam, hv_NFinalPose, hv_scaleX, hv_scaleY;//日本摄像机参数
        HTuple hv_CamParam_Distortion, hv_CamPose_Distortion;//智造摄像机参数

        /// <summary>
        /// Second-camera counterparts of the fields on the first line above. They are kept
        /// separately, so the two cameras can hold different calibrations at once.
        /// </summary>
        HTuple hv_CameraParam2, hv_NFinalPose2, hv_scaleX2, hv_scaleY2;//内置摄像机2参数

        /// <summary>
        /// Images start as empty HObject instances rather than null, so code can dispose or
        /// overwrite them without a null check.
        /// </summary>
        private HObject ho_Image = new HObject();
        private HObject ho_Image2 = new HObject();
        /// <summary>
        /// Width and height start as empty tuples and hold no size until an image has been read.
        /// </summary>
        private HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
        private HTuple hv_Width2 = new HTuple(), hv_Height2 = new HTuple();

        /// <summary>
        /// Rectangle ROI whose area marks the part of the image to crop.
        /// </summary>
        private InteractiveROI.ROIRectangle2 CountourRect = new InteractiveROI.ROIRectangle2();//截取图片范围

        //父句柄
        IntPtr MosaicProgressHandle = IntPtr.Zero;

        //图像变量定义
        private HObject ho_Map = new HObject();//加载地图文件
        /// <summary>
        /// Distortion-correction map kept separate from ho_Map, so plain and distortion-corrected
        /// mapping can both be loaded.
        /// </summary>
        private HObject ho_Map_Distortion = new HObject();//加载校正地图文件
        private HObject ho_Map2 = new HObject();//加载地图文件（摄像机2）
        ImageProcess MyImagePro = new ImageProcess();

        private bool AutoGetContourFlag = false;//自动轮廓标志

        /// <summary>
        /// Flags polled by the worker threads to decide whether contour extraction, a single snap
        /// or continuous snapping is requested.
        /// </summary>
        private bool GetContourFlag = false;//获取轮廓标志,
        private bool TakePhotoFlag = false;//拍照标志
        private bool ContinueSnapFlag = false;//继续拍照标志

        /// <summary>
        /// Camera wrapper. FrmMainClosed calls ReleaseCamera on it when InitCamNum is 0, so it must
        /// be non-null in that case.
        /// </summary>
        private CameraControl mCamComtrol;
        private Process MosaicProgress;

        private Configure MConfig;
        private LanguageConfig MyLangConfig;
        private IntPtr MainIntPtr;
        /// <summary>
        /// Byte length of the match result block, used when reading MemMatchRes.
        /// </summary>
        private int MatchResByteLen;

        //事件标志
        private System.Threading.ManualResetEvent MatchOver = new System.Threading.ManualResetEvent(false);
        private MessageWaitEvent LoadModelOver = new MessageWaitEvent(false);
        private System.Threading.ManualResetEvent TakePhotoOver = new System.Threading.ManualResetEvent(false);

        //本地进程间通讯
        IntPtr VisionLibHandle = IntPtr.Zero;
        IntPtr FrmMainHandle = IntPtr.Zero;
        IntPtr MemoryReceiveHandle = IntPtr.Zero;
        IntPtr MemoryReceiveHandleL = IntPtr.Zero;
        /// <summary>
        /// Separate shared-memory blocks keep match requests, image data and match results from
        /// overwriting each other.
        /// </summary>
        ShareMemory MemMatch = new ShareMemory();//共享内存定义
        ShareMemory MemImage = new ShareMemory();//共享内存定义
        ShareMemory MemMatchRes = new ShareMemory();
        string ModelPath = "";
        string ModelPath2 = "";//日本版本模板保存目录
        /// <summary>
        /// Stored into MConfig.O_PicLight when the form closes. It stays "0" unless it is changed
        /// before then.
        /// </summary>
        string ExposureData = "0";
        /// <summary>
        /// Message IDs sent with SendMessage. The receiving window has to interpret each number the
        /// same way for the exchange to work.
        /// </summary>
        const int WM_Match_EVENTS = 504;
        const int WM_MatchResult = 505;
        const int WM_SendImage = 506;
        const int WM_SendLoadByte = 507;
        const int WM_AddLoadByte = 508;
        const int WM_ReadMatchParam_EVENTS = 509;
        const int LIB_SaveData = 510;//视觉模板保存
        const int LIB_LoadData = 511;//视觉模板加载
        /// <summary>
        /// Helper-process objects are null until started. FrmMainClosed falls back to them when no
        /// process with the matching name is found.
        /// </summary>
        Process MemoryReceive = null;
        Process MemoryReceiveL = null;
        string myLibApplyPath = "";//视觉模板保存目录

        private byte[] SerbytData;

        /// <summary>
        /// FrmMainClosed aborts each of these worker threads that is non-null, so a thread must be
        /// stored here to be stopped on close.
        /// </summary>
        private Thread MatchThr;
        private Thread MatchThr2;
        private Thread ContourThr;
        private Thread TakePhotoThr;

        /// <summary>
        /// Each flag tells whether calibration or map data exists for camera 1 or camera 2 (the
        /// fields ending in 2).
        /// </summary>
        private bool bExistCaliData;
        private bool bExistCaliData2;
        private bool bExistMapData;
        private bool bExistMapData2;
        private int InitCamNum;
        private double AxisX;
        private double AxisY;

        /// <summary>
        /// Values naming the two message-box button layouts, OK only and OK/Cancel.
        /// </summary>
        private const int MsgOK = 0;
        private const int MsgOKCancel = 1;

        private FrmCalibration MyFrmCalibration;
        private Thread CamConSnap;
        private FrmImageShow MyImageShow;
        private SerialModelParamIn SerialGenModelPar;
        /// <summary>
        /// The match state below is duplicated with a 2 suffix, so matching for the second camera
        /// can run without sharing counters or result lists.
        /// </summary>
        private int CurModeIndex;
        private int AllMatchCounts;
        private double CurUpLR;
        private double CurDownLR;
        private double CurUpDown;
        private double CurAutoValue;
        private bool IsMatchStart;
        private bool IsAutoMatchStart;

        private Thread LoadTemp;
        private Thread SaveTemp;
        private Thread LoadLibTemp;
        private Thread SaveLibTemp;
        private Thread OpenFile;
        private Thread SaveFile;

        private FrmWidthMeasure MyWidthMeasure;

        private int Count1;
        private int Count2;
        private int Count3;
        private int Count4;
        private int Count5;
        private int Count6;
        private int Count7;
        private int Count8;
        private int Count9;

        private double PrintTime1;
        private double PrintTime2;
        private double PrintTimeAll;
        private int RetsubCount;

        private int nFirstRowWinC;
        private int nSecondRowWinC;
        private int nThirdRowWinC;

        private FrmMosaic MyMosaic;
        private bool IsModTemp;
        private FrmScannerCali MyFrmScannerCali;

        /// <summary>
        /// Template bitmap together with its pixel size and raw bytes.
        /// </summary>
        private Bitmap tempBmp;
        private int dTempWidth;
        private int dTempHeight;
        private byte[] templateByte;

        private int AllMatchCounts2;
        private bool IsMatchStart2;
        private int AllPointLen2;

        public string SaveDomainPath = "";//截图图片存储路径

        /// <summary>
        /// Point-index data exposed publicly for other forms to read.
        /// </summary>
        public ArrayList IdxPointsNum;
        public IdxPoints ips;

        private bool IsreInitCamera = true;
        /// <summary>
        /// Starts unsignaled. A waiter on template generation or model matching blocks until the
        /// worker calls Set.
        /// </summary>
        private ManualResetEvent GenTempOver = new ManualResetEvent(false);
        public ManualResetEvent ModelMatchOver = new ManualResetEvent(false);

        /// <summary>
        /// Parallel lists of model parameters, model images and match results. Each index is
        /// expected to refer to the same model.
        /// </summary>
        private ArrayList ModelParamArray = new ArrayList();
        private ArrayList ModelImagesArray = new ArrayList();
        private ArrayList ModelMatchArray = new ArrayList();
        /// <summary>
        /// X, Y, score and serial-number lists grow one entry per match, so the same index across
        /// them describes one found instance.
        /// </summary>
        private ArrayList AllMatchCounsPX = new ArrayList();
        private ArrayList AllMatchCounsPY = new ArrayList();
        private ArrayList AllMatchScores = new ArrayList();
        /// <summary>
        /// Starts at 1 rather than 0.
        /// </summary>
        private int CurWideN = 1;
        private ArrayList AllMatchSerNums = new ArrayList();
        private ArrayList InputModelCounts = new ArrayList();
        private ArrayList InputModelC_MatchNum = new ArrayList();
        private SerialModelParamIn MatchModelParam = new SerialModelParamIn();

        private ArrayList ModelParamArray2 = new ArrayList();
        private ArrayList ModelImagesArray2 = new ArrayList();
        private ArrayList ModelMatchArray2 = new ArrayList();

        /// <summary>
        /// Thirty entries each, all false at start. Any index used with these must be below 30.
        /// </summary>
        private bool[] IsPreview = new bool[30];
        private bool[] IsSelected = new bool[30];

        /// <summary>
        /// Unmanaged buffers that start as IntPtr.Zero until allocated.
        /// </summary>
        private IntPtr OutputtplExc = IntPtr.Zero;
        private IntPtr Outputgroupdata = IntPtr.Zero;
        private IntPtr OutputLineAttr = IntPtr.Zero;

        private ArrayList AllMatchCounsPX2 = new ArrayList();
        private ArrayList AllMatchCounsPY2 = new ArrayList();
        private ArrayList AllMatchScores2 = new ArrayList();
        private ArrayList AllMatchSerNums2 = new ArrayList();
        private ArrayList InputModelCounts2 = new ArrayList();
        private SerialModelParamIn MatchModelParam2 = new SerialModelParamIn();

        #region  Windows事件消息定义
        /// <summary>
        /// Window-message IDs exchanged with other windows. Each sender and receiver has to use the
        /// same values for a message to be understood.
        /// </summary>
        const int PHOTO_STATE = 500;

        
        const int YM_GENERAL_EVENTS = 1225;
        const int YM_COMPLETEDEVENTS = 1226;
        const int YM_PHOTO_COMPLETED = 455;
        const int YM_CALIBRATIONDLG_CLOSED = 456;
        const int YM_MATCH_COMPLETED = 457;
        const int YM_CONTOURS_COMPLETED = 458;
        const int YM_MAXCONTOURS_COMPLETED = 460;
        const int YM_LOADTEMPLATE_COMPLETED = 461;
        const int YM_CALIBRATION_COMPLETED = 462;
        const int YM_GETTEMPLATE_COMPLETED = 463;
        const int YM_DLG_CLOSED = 464;
        const int YM_AUTOMATCH_COMPLETED = 465; //自动匹配完成
        const int YM_AUTOCONTOURS_COMPLETED = 466; //自动提取轮廓完成
        const int YM_CLEARTEMPLATE_COMPLETED = 478;//清除模板
        const int YM_PHOTO_LIVE_VIEW = 480;//启动连续拍照
        const int YM_MATCH_COMPLETEDL = 481;//左侧摄像机匹配自动匹配模板
        const int YM_MATCH_STATUS = 559;
        const int YM_GENERATETPL_STATUS = 560;
        const int YM_DRAW_CYCLES = 561;
        const int YM_TEST_POINT = 562;
        const int YM_SET_MATCHPARAM = 563;
        const int YM_GETCONTOURS_STATUS = 564;
        const int YM_STARTPHOTO_STATUS = 565;
        const int YM_START = 568;
        const int YM_MODIFY_TPL = 571;

        #endregion

        #endregion

        #region 控件定义
        /// <summary>
        /// Designer container that owns the components created in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public ContextMenuStrip contStrip1;
        public ToolStripMenuItem 激活ToolStripMenuItem1;
        public ToolStripMenuItem 选择ToolStripMenuItem1;
        public ToolStripMenuItem 取消选择ToolStripMenuItem1;
        public ToolStripMenuItem 删除ToolStripMenuItem1;
        public ContextMenuStrip contStrip2;
        public ToolStripMenuItem 激活ToolStripMenuItem2;
        public ToolStripMenuItem 选择ToolStripMenuItem2;
        public ToolStripMenuItem 取消选择ToolStripMenuItem2;
        public ToolStripMenuItem 删除ToolStripMenuItem2;
        public ContextMenuStrip contStrip3;
        public ToolStripMenuItem 激活ToolStripMenuItem3;
        public ToolStripMenuItem 选择ToolStripMenuItem3;
        public ToolStripMenuItem 取消选择ToolStripMenuItem3;
        public ToolStripMenuItem 删除ToolStripMenuItem3;
        public ContextMenuStrip contStrip4;
        public ToolStripMenuItem 激活ToolStripMenuItem4;
        public ToolStripMenuItem 选择ToolStripMenuItem4;
        public ToolStripMenuItem 取消选择ToolStripMenuItem4;
        public ToolStripMenuItem 删除ToolStripMenuItem4;
        public ContextMenuStrip contStrip5;
        public ToolStripMenuItem 激活ToolStripMenuItem5;
        public ToolStripMenuItem 选择ToolStripMenuItem5;
        public ToolStripMenuItem 取消选择ToolStripMenuItem5;
        public ToolStripMenuItem 删除ToolStripMenuItem5;
        public ContextMenuStrip contStrip6;
        public ToolStripMenuItem 激活ToolStripMenuItem6;
        public ToolStripMenuItem 选择ToolStripMenuItem6;
        public ToolStripMenuItem 取消选择ToolStripMenuItem6;
        public ToolStripMenuItem 删除ToolStripMenuItem6;
        public ContextMenuStrip contStrip7;
        public ToolStripMenuItem 激活ToolStripMenuItem7;
        public ToolStripMenuItem 选择ToolStripMenuItem7;
        public ToolStripMenuItem 取消选择ToolStripMenuItem7;
        public ToolStripMenuItem 删除ToolStripMenuItem7;
        public ContextMenuStrip contStrip8;
        public ToolStripMenuItem 激活ToolStripMenuItem8;
        public ToolStripMenuItem 选择ToolStripMenuItem8;
        public ToolStripMenuItem 取消选择ToolStripMenuItem8;
        public ToolStripMenuItem 删除ToolStripMenuItem8;
        public ContextMenuStrip contStrip9;
        public ToolStripMenuItem 激活ToolStripMenuItem9;
        public ToolStripMenuItem 选择ToolStripMenuItem9;
        public ToolStripMenuItem 取消选择ToolStripMenuItem9;
        public ToolStripMenuItem 删除ToolStripMenuItem9;
        public ContextMenuStrip Strip1;
        public ToolStripMenuItem 打开图像toolStripMenuItem1;
        public ToolStripMenuItem 保存图像toolStripMenuItem1;
        private ToolStripMenuItem 返回预览toolStripMenuItem1;
        private ToolStripMenuItem 返回预览toolStripMenuItem2;
        private ToolStripMenuItem 返回预览toolStripMenuItem5;
        private ToolStripMenuItem 返回预览toolStripMenuItem6;
        private ToolStripMenuItem 返回预览toolStripMenuItem4;
        private ToolStripMenuItem 返回预览toolStripMenuItem7;
        private ToolStripMenuItem 返回预览toolStripMenuItem8;
        private ToolStripMenuItem 返回预览toolStripMenuItem9;
        private ToolStripMenuItem 返回预览toolStripMenuItem3;
        public PictureBox ImagePicBox;
        public HWindowControl hWindowC5;
        public HWindowControl hWindowC6;
        public HWindowControl hWindowC4;
        public HWindowControl hWindowC7;
        public HWindowControl hWindowC8;
        public HWindowControl hWindowC9;
        public HWindowControl hWindowC3;
        public HWindowControl hWindowC2;
        public HWindowControl hWindowC1;
        private Label labN7;
        private Label labN3;
        private Label labN5;
        private Label labN4;
        private Label labN6;
        private Label labN2;
        private Label labN8;
        private Label labN1;
        private Label labN9;
        private TextBox dThickness;
        public Button CreateTemplate;
        public Button Calibrate;
        public Button LoadTemplate;
        public Button GetEdge;
        public Button Match;
        public ComboBox ComLight;
        public Button SaveTemplate;
        public Button ConSnap;
        public Button ClearTemplate;
        public Button CamSnap;
        public Button EdgeSetting;
        public Button MatchSetting;
        private ContextMenuStrip contStrip10;
        private ToolStripMenuItem 激活ToolStripMenuItem;
        private ToolStripMenuItem 取消激活ToolStripMenuItem;
        private ToolStripMenuItem 删除ToolStripMenuItem;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ToolStripMenuItem 下一个ToolStripMenuItem1;
        private ToolStripMenuItem 上一个ToolStripMenuItem2;
        private ToolStripMenuItem 下一个ToolStripMenuItem2;
        private ToolStripMenuItem 上一个ToolStripMenuItem3;
        private ToolStripMenuItem 下一个ToolStripMenuItem3;
        private ToolStripMenuItem 上一个ToolStripMenuItem9;
        private ToolStripMenuItem 上一个ToolStripMenuItem8;
        private ToolStripMenuItem 下一个ToolStripMenuItem8;
        private ToolStripMenuItem 上一个ToolStripMenuItem7;
        private ToolStripMenuItem 下一个ToolStripMenuItem7;
        private ToolStripMenuItem 上一个ToolStripMenuItem4;
        private ToolStripMenuItem 下一个ToolStripMenuItem4;
        private ToolStripMenuItem 上一个ToolStripMenuItem6;
        private ToolStripMenuItem 下一个ToolStripMenuItem6;
        private ToolStripMenuItem 上一个ToolStripMenuItem5;
        private ToolStripMenuItem 下一个ToolStripMenuItem5;
        public Button btnVLib;
        private Label labLight;
        private Label labThick;
        private Label labmm;
        public HWindowControl hWindowControl1;
        public Button Mosaic;
        private Button LFrageMatch;
        public Button BtnScannerCali;
        public Button ModTemplate;
        private ToolStripMenuItem 补偿设置ToolStripMenuItem;
        private ToolStripMenuItem 超幅面设置ToolStripMenuItem;
        private ToolStripMenuItem 视觉配置ToolStripMenuItem;
        private TextBox numLight;
        private ToolStripMenuItem 宽度测量ToolStripMenuItem;
        #endregion

        /// <summary>
        /// Steps run in a set order. Controls are created first, then working folders, then the
        /// template path, language strings and matching settings. The error message box depends on
        /// MyLangConfig, which is assigned just before the settings are read.
        /// </summary>
        public FrmMain()
        {
            // Must come first, because every control field is null until this call builds the
            // form.
            InitializeComponent();

            // These folder names are relative, so they resolve against the process's current
            // directory and not against strPath.
            if (!Directory.Exists("VisionLogs"))//日志文件
            {
                Directory.CreateDirectory("VisionLogs");
            }

            if (!Directory.Exists("VisionPic"))//图片文件
            {
                Directory.CreateDirectory("VisionPic");
            }

            if (!Directory.Exists("Template"))//模板文件
            {
                Directory.CreateDirectory("Template");
            }

            if (!Directory.Exists("Config"))//配置文件
            {
                Directory.CreateDirectory("Config");
            }

            // With strPath "D:\\Vision\\" this gives "D:\\Vision\\Template\\ModelParam.ymtpl".
            ModelPath = strPath + "Template\\ModelParam.ymtpl";

            MyLangConfig = new LanguageConfig(strPath + "YMVLanguage\\Chinese.ini");

            // The settings object is created whether or not the file can be read. Its values are
            // only filled when ReadIniFile succeeds.
            MConfig = new Configure(strPath + "Config\\ShapeMatchPara.ini");

            // ReadIniFile reports success as a bool. On failure the form still opens: a message
            // box appears and the failure is logged.
            if ( MConfig.ReadIniFile())
            {
                Logger.Instance.WriteLog("------ThreadMain----读取本地数据文件成功------", Logger.LogType.Information);
            }
            else
            {
                // myMsg is already set here, because field initializers run before the constructor
                // body in C#. The OK/Cancel choice is not checked, so both buttons let loading
                // continue.
                myMsg.Show(MyLangConfig.FMain_ReadTemParamErr, Msg.MsgWindowType.OKCancel,
                       MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton,
                       MyLangConfig.FMsg_FrmErr);
                Logger.Instance.WriteLog("------ThreadMain----读取本地数据文件失败------", Logger.LogType.Information);
            }
               
            
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
                      
        }

        /// <summary>
        /// Shared message-box helper used for user prompts.
        /// </summary>
        private Msg myMsg = new Msg();

        /// <summary>
        /// Starts true.
        /// </summary>
        private bool IsTakePhotoSucceed = true;//拍照界面关闭标志，用于过后更改


        /// <summary>
        /// Copies each localized string from MyLangConfig onto its control. MyLangConfig must be
        /// set and InitializeComponent must have run before this is called. Calling it again after
        /// loading another language file re-applies the new text.
        /// </summary>
        private void ReLoadMain()
        {
            this.Text = MyLangConfig.FMain_FrmMain;

            Calibrate.Text = MyLangConfig.FMain_Calibrate;
            CamSnap.Text = MyLangConfig.FMain_Snap;
            ClearTemplate.Text = MyLangConfig.FMain_ClearTemplate;
            ConSnap.Text = MyLangConfig.FMain_ClosePre;
            CreateTemplate.Text = MyLangConfig.FMain_CreateTemplate;
            MatchSetting.Text = MyLangConfig.FMain_MatchSet;
            EdgeSetting.Text = MyLangConfig.FMain_EdgeSet;
            GetEdge.Text = MyLangConfig.FMain_GetEdge;
            labLight.Text = MyLangConfig.FMain_Light;
            labThick.Text = MyLangConfig.FMain_labThickness;
            LoadTemplate.Text = MyLangConfig.FMain_LoadTemplate;
            Match.Text = MyLangConfig.FMain_Match;            
            SaveTemplate.Text = MyLangConfig.FMain_SaveTemplate;
            columnHeader1.Text = MyLangConfig.FMain_ModelID;
            columnHeader2.Text = MyLangConfig.FMain_ModelName;
            btnVLib.Text = MyLangConfig.FMain_VisionLib;

            Mosaic.Text = MyLangConfig.FMain_Mosaic;
            ModTemplate.Text = MyLangConfig.FMain_EditTPL;
            BtnScannerCali.Text = MyLangConfig.FMain_ScannerCali;

            LFrageMatch.Text = MyLangConfig.FMain_LMatch;

            保存图像toolStripMenuItem1.Text = MyLangConfig.FMain_SaveImage;
            打开图像toolStripMenuItem1.Text = MyLangConfig.FMain_OpenImage;

            // The nine windows' context menus each get the same labels. The fields exist for
            // "previous" on windows 2 to 9 and "next" on windows 1 to 8, and only those are set.
            返回预览toolStripMenuItem1.Text = MyLangConfig.FMain_ReturnPre;
            返回预览toolStripMenuItem2.Text = MyLangConfig.FMain_ReturnPre;
            返回预览toolStripMenuItem3.Text = MyLangConfig.FMain_ReturnPre;
            返回预览toolStripMenuItem4.Text = MyLangConfig.FMain_ReturnPre;
            返回预览toolStripMenuItem5.Text = MyLangConfig.FMain_ReturnPre;
            返回预览toolStripMenuItem6.Text = MyLangConfig.FMain_ReturnPre;
            返回预览toolStripMenuItem7.Text = MyLangConfig.FMain_ReturnPre;
            返回预览toolStripMenuItem8.Text = MyLangConfig.FMain_ReturnPre;
            返回预览toolStripMenuItem9.Text = MyLangConfig.FMain_ReturnPre;

            激活ToolStripMenuItem1.Text = MyLangConfig.FMain_Activate;
            激活ToolStripMenuItem2.Text = MyLangConfig.FMain_Activate;
            激活ToolStripMenuItem3.Text = MyLangConfig.FMain_Activate;
            激活ToolStripMenuItem4.Text = MyLangConfig.FMain_Activate;
            激活ToolStripMenuItem5.Text = MyLangConfig.FMain_Activate;
            激活ToolStripMenuItem6.Text = MyLangConfig.FMain_Activate;
            激活ToolStripMenuItem7.Text = MyLangConfig.FMain_Activate;
            激活ToolStripMenuItem8.Text = MyLangConfig.FMain_Activate;
            激活ToolStripMenuItem9.Text = MyLangConfig.FMain_Activate;

            取消选择ToolStripMenuItem1.Text = MyLangConfig.FMain_CancleSelect;
            取消选择ToolStripMenuItem2.Text = MyLangConfig.FMain_CancleSelect;
            取消选择ToolStripMenuItem3.Text = MyLangConfig.FMain_CancleSelect;
            取消选择ToolStripMenuItem4.Text = MyLangConfig.FMain_CancleSelect;
            取消选择ToolStripMenuItem5.Text = MyLangConfig.FMain_CancleSelect;
            取消选择ToolStripMenuItem6.Text = MyLangConfig.FMain_CancleSelect;
            取消选择ToolStripMenuItem7.Text = MyLangConfig.FMain_CancleSelect;
            取消选择ToolStripMenuItem8.Text = MyLangConfig.FMain_CancleSelect;
            取消选择ToolStripMenuItem9.Text = MyLangConfig.FMain_CancleSelect;

            删除ToolStripMenuItem1.Text = MyLangConfig.FMain_Delete;
            删除ToolStripMenuItem2.Text = MyLangConfig.FMain_Delete;
            删除ToolStripMenuItem3.Text = MyLangConfig.FMain_Delete;
            删除ToolStripMenuItem4.Text = MyLangConfig.FMain_Delete;
            删除ToolStripMenuItem5.Text = MyLangConfig.FMain_Delete;
            删除ToolStripMenuItem6.Text = MyLangConfig.FMain_Delete;
            删除ToolStripMenuItem7.Text = MyLangConfig.FMain_Delete;
            删除ToolStripMenuItem8.Text = MyLangConfig.FMain_Delete;
            删除ToolStripMenuItem9.Text = MyLangConfig.FMain_Delete;

            选择ToolStripMenuItem1.Text = MyLangConfig.FMain_Select;
            选择ToolStripMenuItem2.Text = MyLangConfig.FMain_Select;
            选择ToolStripMenuItem3.Text = MyLangConfig.FMain_Select;
            选择ToolStripMenuItem4.Text = MyLangConfig.FMain_Select;
            选择ToolStripMenuItem5.Text = MyLangConfig.FMain_Select;
            选择ToolStripMenuItem6.Text = MyLangConfig.FMain_Select;
            选择ToolStripMenuItem7.Text = MyLangConfig.FMain_Select;
            选择ToolStripMenuItem8.Text = MyLangConfig.FMain_Select;
            选择ToolStripMenuItem9.Text = MyLangConfig.FMain_Select;

            下一个ToolStripMenuItem1.Text = MyLangConfig.FMain_Next;
            下一个ToolStripMenuItem2.Text = MyLangConfig.FMain_Next;
            下一个ToolStripMenuItem3.Text = MyLangConfig.FMain_Next;
            下一个ToolStripMenuItem4.Text = MyLangConfig.FMain_Next;
            下一个ToolStripMenuItem5.Text = MyLangConfig.FMain_Next;
            下一个ToolStripMenuItem6.Text = MyLangConfig.FMain_Next;
            下一个ToolStripMenuItem7.Text = MyLangConfig.FMain_Next;
            下一个ToolStripMenuItem8.Text = MyLangConfig.FMain_Next;

            上一个ToolStripMenuItem2.Text = MyLangConfig.FMain_Last;
            上一个ToolStripMenuItem3.Text = MyLangConfig.FMain_Last;
            上一个ToolStripMenuItem4.Text = MyLangConfig.FMain_Last;
            上一个ToolStripMenuItem5.Text = MyLangConfig.FMain_Last;
            上一个ToolStripMenuItem6.Text = MyLangConfig.FMain_Last;
            上一个ToolStripMenuItem7.Text = MyLangConfig.FMain_Last;
            上一个ToolStripMenuItem8.Text = MyLangConfig.FMain_Last;
            上一个ToolStripMenuItem9.Text = MyLangConfig.FMain_Last;

            // Labels for the model-list context menu and the settings entries, which are not
            // per-window.
            激活ToolStripMenuItem.Text = MyLangConfig.FMain_Activate;
            取消激活ToolStripMenuItem.Text = MyLangConfig.FMain_Deactivation;
            删除ToolStripMenuItem.Text = MyLangConfig.FMain_Delete;
            补偿设置ToolStripMenuItem.Text = MyLangConfig.FMain_MatchOffSet;
            超幅面设置ToolStripMenuItem.Text = MyLangConfig.FMain_MulWideSet;
            视觉配置ToolStripMenuItem.Text = MyLangConfig.FMain_VisionSet;
        }
        #region 加载模板匹配界面关闭（配合加载模板匹配功能）
        /// <summary>
        /// Shutdown runs in order: release the camera, save settings, abort the worker threads,
        /// kill helper processes that still show a window, then close the form. Settings are saved
        /// before any thread is aborted, so the values entered are written even if a later step
        /// throws.
        /// </summary>
        public void FrmMainClosed()
        {

            // The camera is released only when InitCamNum is 0. Any other value leaves it
            // unreleased.
            if (InitCamNum == 0)
            {
                mCamComtrol.ReleaseCamera();//释放摄像机
            }
                
            // Copies the stored light string into the settings, not the text of the numLight box.
            MConfig.O_PicLight = ExposureData;
            // An empty box is turned into "0" because Convert.ToInt32 throws FormatException on an
            // empty string. Any text that is not a whole number leaves the previously loaded
            // O_PicExposure in place.
            if (numLight.Text == "")
            {
                numLight.Text = "0";
            }

            int nExposure;
            if (int.TryParse(numLight.Text, out nExposure))
            {
                MConfig.O_PicExposure = nExposure;
            }

            // A thickness box that is blank or not a number leaves the previously loaded
            // O_Thickness in place, so it is saved unchanged.
            double dThick;
            if (double.TryParse(dThickness.Text, out dThick))
            {
                MConfig.O_Thickness = dThick;
            }

            // Runs after all three assignments above, so the saved file reflects whichever of them
            // took effect.
            MConfig.SaveIniFile();

            if (MatchThr != null)
            {
                MatchThr.Abort();//匹配线程
            }

            if (MatchThr2 != null)
            {
                MatchThr2.Abort();
            }

            if (TakePhotoThr != null)
            {
                TakePhotoThr.Abort();
            }

            if (ContourThr != null)
            {
                ContourThr.Abort();
            }

            // FindWindow with a null class matches any window with this exact title. A helper
            // process is looked up only when its window exists.
            if ((IntPtr)FindWindow(null, "FrmShapeMatch") != IntPtr.Zero)
            {
                // Only the first process returned under that name is killed. Other instances with
                // the same name keep running. When no process goes by that name, the one this form
                // started is killed.
                Process[] ByName = Process.GetProcessesByName("YMMemoryReceive");
                Process Hwinj = ByName.Length > 0 ? ByName[0] : MemoryReceive;
                // HasExited is checked first, so Kill is only called on a process that is still
                // running.
                if (Hwinj != null && Hwinj.HasExited == false)
                {
                    Hwinj.Kill();//关闭进程
                }
            }

            // Uses the same rule as above for the second helper, with MemoryReceiveL as the
            // fallback process.
            if ((IntPtr)FindWindow(null, "FrmShapeMatchL") != IntPtr.Zero)
            {
                Process[] ByName = Process.GetProcessesByName("YMMemoryReceiveL");
                Process Hwinj = ByName.Length > 0 ? ByName[0] : MemoryReceiveL;
                if (Hwinj != null && Hwinj.HasExited == false)
                {
                    Hwinj.Kill();//关闭进程
                }
            }
            // Uses the same rule again for the mosaic progress helper, with MosaicProgress as the
            // fallback.
            if ((IntPtr)FindWindow(null, "MosaicProgress") != IntPtr.Zero)
            {
                Process[] ByName = Process.GetProcessesByName("MosaicProgress");
                Process Hwinj = ByName.Length > 0 ? ByName[0] : MosaicProgress;
                if (Hwinj != null && Hwinj.HasExited == false)
                {
                    Hwinj.Kill();//关闭进程
                }
            }

            // Closes the form only after cleanup, so the threads and helper processes are already
            // stopped when the form goes away.
            Close();//关闭窗体
        }

        #endregion


        #region PInvoke
        /// <summary>
        /// Win32 call that sets the minimum and maximum working-set sizes of a process.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool SetProcessWorkingSetSize(IntPtr process, Int32 minSize, Int32 maxSize);

        /// <summary>
        /// The three SendMessage declarations share one EntryPoint. This lets numeric and pointer
        /// arguments be passed without casting. All of them block until the target window has
        /// handled the message.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, Int32 wParam, Int32 lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, Int32 wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Makes hWnd2 the parent of hWnd1, so another window can be shown inside a control of this
        /// form.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetParent")]
        public static extern void SetParent(IntPtr hWnd1, IntPtr hWnd2);

        /// <summary>
        /// Moves and resizes a window in its parent's client coordinates. In Win32 the last
        /// argument decides whether the window is repainted.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MoveWindow")]
        public static extern void MoveWindow(IntPtr hWnd, Int32 a1, Int32 a2, Int32 L, Int32 W, Boolean IsVisible);  

        /// <summary>
        /// Returns 0 when no window matches. Callers cast the result to IntPtr and compare it with
        /// IntPtr.Zero.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Win32 DestroyWindow only succeeds for windows created by the calling thread.
        /// </summary>
        [DllImport("User32.dll")]
        static extern bool DestroyWindow(IntPtr hWnd);


        #endregion
    }
}
