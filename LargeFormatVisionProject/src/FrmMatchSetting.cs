/*
 * Hosts the dialog where an operator tunes template-building and matching parameters for one
 * stored model. It rebuilds HALCON shape or NCC templates from the model's feature points and runs
 * a trial match through a separate receiver process. Two polling worker threads do the heavy work.
 * The template worker rebuilds whenever a control handler sets IsReCreateTemp. The match worker
 * runs when Match_Click sets IsMatchStart: it writes a request into shared memory, sends a window
 * message to the receiver, and waits on MatchOver, which DefWndProc sets when the reply message
 * arrives. Parameters are saved to Config's INI file and, for a passed-in model, to a
 * binary-serialized ModelParam.ymtpl file.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using HalconDotNet;
using InteractiveROI;
using ShapeMatchTool;
using RenveBex;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// The UI thread and the two worker threads coordinate only through the IsReCreateTemp,
    /// IsReCreateTemp2 and IsMatchStart flags, which are polled every 500 ms and 300 ms, and
    /// through the MatchOver event. Controls touched from a worker go either through Invoke or
    /// through the relaxed cross-thread check set in the Load handler.
    /// </summary>
    public class FrmMatchSetting : System.Windows.Forms.Form
    {
        #region 窗体对象

        //图片路径
        private string strPath = "";
        //默认特征位置旧图片参数
        HObject OldModelHImage = new HObject();
        //默认特征位置新图片参数（根据处理设置更新）
        HObject NewModelHImage = new HObject();
        //匹配图像对象
        HObject MatchHImage = new HObject();
        /// <summary>
        /// Parameter record of the model being edited. When the caller passes null, the form edits
        /// only the Config defaults, Load builds no display, and neither worker thread is started.
        /// </summary>
        SerialModelParamIn MyModelParam;
        /// <summary>
        /// The constructor replaces this ten-slot array with the caller's array, so template
        /// regions and model ids built here end up in the caller's ShapeMatch objects. Template
        /// modes use slots 0 to 2 at most.
        /// </summary>
        ShapeMatch[] MyShapeMatchsAll = new ShapeMatch[10];
        /// <summary>
        /// Config holds the default parameters written by SaveIniFile. SaveParameter copies every
        /// control value into it, and also into MyModelParam when a model was passed.
        /// </summary>
        Configure Config;
        /// <summary>
        /// Source of every caption, button text and message string shown by this form and the
        /// dialogs it opens.
        /// </summary>
        LanguageConfig MyLangConfig;
        #endregion

        #region 线程对象

        /// <summary>
        /// 匹配完成事件
        /// </summary>
        ManualResetEvent MatchOver = new ManualResetEvent(false);

        //匹配线程
        Thread MatchThr;

        //模板线程
        Thread CreateTempThr;

        //打开文件
        Thread OpenFile;

        //保存文件
        Thread SaveFile;

        #endregion

        #region 图像对象

        //窗体宽度
        int dispWidth;
        //窗体高度
        int dispHeight;
        //图像宽度
        int ImageW;
        //图象高度
        int ImageH;
        //窗体初始位置
        Point StartShow = new Point();
        /// <summary>
        /// Element 0 is read as the index of the edited model within ALLModelParam. The whole list
        /// is also serialized into every match request that MatchRunning sends to the receiver.
        /// </summary>
        System.Collections.ArrayList InputModelCount = new System.Collections.ArrayList();
        /// <summary>
        /// List of the parameter records of all models. Slot ModelWhich is overwritten with
        /// MyModelParam before the whole list is binary-serialized to Template\ModelParam.ymtpl.
        /// </summary>
        System.Collections.ArrayList ALLModelParam = new System.Collections.ArrayList();
        //是否重新创建模板
        bool IsReCreateTemp = false;
        //是否重新创建第二模板
        bool IsReCreateTemp2 = false;

        #endregion

        #region 通信变量

        /// <summary>
        /// Window message numbers shared with the receiver process. WM_Match_EVENTS, WM_SendImage
        /// and WM_ReadMatchParam_EVENTS are sent to it, and WM_MatchResult is the reply handled in
        /// DefWndProc.
        /// </summary>
        private const int WM_COPYDATA = 74;
        /// <summary>
        /// 匹配开始事件
        /// </summary>
        private const int WM_Match_EVENTS = 504;
        //匹配结果
        const int WM_MatchResult = 505;
        //重新设置图片
        const int WM_SendImage = 506;
        //匹配参数修改
        const int WM_ReadMatchParam_EVENTS = 509;

        // 发送消息
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, Int32 Msg, int wParam, int lParam);
        /// <summary>
        /// This overload passes a window handle as lParam. MatchRunning uses it to hand the
        /// receiver this form's handle, which is the window WM_MatchResult must come back to.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, Int32 Msg, int wParam, IntPtr lParam);
        /// <summary>
        /// Looks the receiver up by window title. It returns zero when no such window exists, and
        /// MatchRunning tests for that both before killing the receiver and after restarting it.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        //匹配结果存储变量
        //匹配结果长度
        int MatchResByteLen;

        //内存对象
        ShareMemory MemMatch = new ShareMemory();
        ShareMemory MemImage = new ShareMemory();
        /// <summary>
        /// MemMatchRes receives the XML-serialized match results. MatchRunning reads exactly
        /// MatchResByteLen bytes from it once the reply message has arrived, and MemMatch carries
        /// the outgoing request.
        /// </summary>
        ShareMemory MemMatchRes = new ShareMemory();
        /// <summary>
        /// Window handle of the receiver process and the target of every SendMessage in this form.
        /// MatchRunning reassigns it after it restarts the receiver.
        /// </summary>
        IntPtr MemRecHandle = IntPtr.Zero;
        /// <summary>
        /// Captured in the Load handler on the UI thread, so the match worker can send this form's
        /// handle without reading Handle from another thread.
        /// </summary>
        IntPtr FrmMatchSettingHandle = IntPtr.Zero;

        //匹配结果进程
        System.Diagnostics.Process MemoryReceive = null;

        #endregion

        #region 软件变量
        /// <summary>
        /// Index of the edited model. It selects the slot in ALLModelParam and forms part of each
        /// template file name: model 3, template 1 is saved as Template\Model31.
        /// </summary>
        int ModelWhich;
        /// <summary>
        /// Image pixels per displayed pixel, set by setViewPortPartKeepZoom. DisplayString divides
        /// by it so the label font scales with the displayed image.
        /// </summary>
        double Zoomfactor;
        /// <summary>
        /// Supplies the image preprocessing used before every template build and the per-feature
        /// region creation used by CreateTemp and CreateTemp2.
        /// </summary>
        ImageProcess MyImagePro = new ImageProcess();
        /// <summary>
        /// Message box helper. It is recoloured in the constructor to match the form background.
        /// </summary>
        Msg myMsg = new Msg();

        //是开始匹配
        bool IsMatchStart = false;
        /// <summary>
        /// Bytes of the last match request. Its length travels as wParam of WM_Match_EVENTS, and it
        /// stays empty when serialization fails.
        /// </summary>
        Byte[] SerbyteData;

        //显示匹配坐标
        HObject MatchPoints;
        //显示匹配图像
        HImage H_ShowImage;

        #endregion

        #region 窗体变量
        /// <summary>
        /// Designer container. Dispose releases it together with the components it owns.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// 消息框类型
        /// </summary>
        const int MsgOK = 0;
        const int MsgOKCancel = 1;
        /// <summary>
        /// HALCON display control placed inside panel1. The zoom and fit code resizes and moves
        /// this control itself, rather than changing the displayed image part.
        /// </summary>
        private HalconDotNet.HWindowControl viewPort1;
        /// <summary>
        /// Draw list for viewPort1. The pattern used throughout is clearList, then addIconicVar or
        /// addIconicVarColor for each object, then repaint.
        /// </summary>
        public InteractiveROI.HWndCtrl viewController1;
        public InteractiveROI.ROIController roiController1;        
        /// <summary>
        /// The three context menu items share one Click handler, which tells them apart by
        /// comparing the sender's Name.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem 清除ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 打开图像ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存图像ToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupMatchMode;
        /// <summary>
        /// radioButton1 to radioButton4 stand for MatchMode 1 to 4 in that order, both when
        /// ReadParameter selects them and when SaveParameter stores them.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox groupModelParam;
        private System.Windows.Forms.Button Match;
        private System.Windows.Forms.Button ClearResult;
        /// <summary>
        /// The contrast pair numLowCon and numHighCon is mirrored by tBarLowCon and tBarHighCon.
        /// The scroll and value handlers keep the low value below the high value.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown numHighCon;
        internal System.Windows.Forms.NumericUpDown numLowCon;
        private System.Windows.Forms.TrackBar tBarHighCon;
        private System.Windows.Forms.TrackBar tBarLowCon;
        private System.Windows.Forms.TrackBar tBarMinL;
        internal System.Windows.Forms.NumericUpDown numMinL;
        private System.Windows.Forms.GroupBox groupImageProMode;
        /// <summary>
        /// radioSmooth and radioDilation select ImageProcessMode 1 and 2. Checking ChekTogether
        /// clears both of them, which SaveParameter records as mode 3.
        /// </summary>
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
        /// <summary>
        /// Shows either the match count or the template-creation failure text. FormClosing compares
        /// it with that failure text to decide whether the form may close.
        /// </summary>
        private System.Windows.Forms.Label labResultDis;
        /// <summary>
        /// lab1 to lab20 are overlay labels on panel1. ClearMessage empties them all, and
        /// DisplayMessage moves one of them and sets its text.
        /// </summary>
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
        /// <summary>
        /// Shows ModelWhich plus one, so the first model reads 1.
        /// </summary>
        private System.Windows.Forms.TextBox txtModelID;
        private System.Windows.Forms.Label labModelID;
        private System.Windows.Forms.Button Refresh;
        private System.Windows.Forms.Label labMatchNums;
        /// <summary>
        /// Free text parsed with Convert.ToInt32 in SaveParameter. A non-numeric entry makes
        /// SaveParameter fail.
        /// </summary>
        private System.Windows.Forms.TextBox txtMatchNums;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox ChekSecondPos;
        /// <summary>
        /// When checked, the parameter controls show and edit the second parameter set (LowCon2,
        /// HighCon2, MinL2 and so on) instead of the primary one.
        /// </summary>
        private System.Windows.Forms.CheckBox checkSecSetting;
        /// <summary>
        /// Checking it shows the match-region grid and triggers a rebuild. A right-click opens the
        /// region settings dialog.
        /// </summary>
        private System.Windows.Forms.CheckBox ChekMatchRegion;
        /// <summary>
        /// Saved to M_IntervalMatchNums in Config and in the model record.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown numMIntervalNum;
        private System.Windows.Forms.Label labMIntervalNum;
        /// <summary>
        /// Shows scaled cursor coordinates while Ctrl is held over the image.
        /// </summary>
        private System.Windows.Forms.Label labelGray;
        /// <summary>
        /// A right-click while checked opens the route match settings dialog. The checked state
        /// itself is stored as M_IsRouteMatch.
        /// </summary>
        private System.Windows.Forms.CheckBox ChekRouteSetting;
        #endregion

        #region 加载窗体
        public FrmMatchSetting(ref Configure InputConfig, ref SerialModelParamIn ModelParam, ref ShapeMatch[] ShapeMatchsAll,
                               HImage ModelImage, HObject MatchImage, ArrayList InputModelC, 
                               ref ArrayList ALLModelP,
                               ShareMemory InputMemMatch, ShareMemory InputMemImage, ShareMemory InputMemMatchRes, ref IntPtr MemReceiveHandle,
                               ref System.Diagnostics.Process MemoryRec, LanguageConfig LConfig, string Path, double scaX, double scaY)
        {
            // Controls must exist before the localized texts, colours and, later, parameter values
            // are applied to them.
            InitializeComponent();

            // Keeps the caller's configuration objects and shared-memory blocks in fields, so
            // every handler in the form works on the same ones.
            MyLangConfig = LConfig;
            Config = InputConfig;

            MyModelParam = ModelParam;
            OldModelHImage = ModelImage;
            MatchHImage = MatchImage;
            MyShapeMatchsAll = ShapeMatchsAll;
            InputModelCount = InputModelC;
            ALLModelParam = ALLModelP;
            strPath = Path;

            MemMatch = InputMemMatch;
            MemImage = InputMemImage;
            MemMatchRes = InputMemMatchRes;
            MemRecHandle = MemReceiveHandle;
            MemoryReceive = MemoryRec;

            // Applies the localized captions before the form is first shown.
            ReLoadFrmMatchSet();
            // The configured colour is applied to both the form background and the message boxes,
            // so the dialogs look alike.
            SetBackColor(Config.O_ColorR, Config.O_ColorG, Config.O_ColorB);
            myMsg.SetColor(Config.O_ColorR, Config.O_ColorG, Config.O_ColorB);
            // These scale factors convert between pixels and the scaled units used by the
            // coordinate readout, the region-offset table and the region dialogs.
            ScareX = scaX;
            ScareY = scaY;

            if (MyModelParam != null)
            {
                // The model index is read only when a model record was passed. Without one,
                // ModelWhich keeps its default of 0 and is never used for a file name.
                ModelWhich = (int)InputModelCount[0];
            }

            // The match image is saved as VisionPic\MatchHImage in JPEG form because DisplayString
            // later loads that file to draw the score labels onto it.
            if (MatchHImage.IsInitialized() == true)
            {
                try
                {
                    HTuple channels = null;
                    HOperatorSet.CountChannels(MatchHImage, out channels);

                    // A three-channel image is written as it is.
                    if ((int)channels == 3)
                    {
                        HOperatorSet.WriteImage(MatchHImage, "jpeg", 0, strPath + "VisionPic\\MatchHImage");
                    }
                    else if ((int)channels == 1)
                    {
                        // A single-channel image is expanded into three identical channels before
                        // writing. GetImagePointer1 returns the address of the gray plane, and
                        // GenImage3 builds a byte image that uses that plane for red, green and
                        // blue.
                        HObject img = new HObject();
                        HTuple grayval, type, width, height;
                        HOperatorSet.GetImagePointer1(MatchHImage, out grayval, out type, out width, out height);
                        img.Dispose();
                        HOperatorSet.GenImage3(out img, "byte", width, height, grayval, grayval, grayval);
                        HOperatorSet.WriteImage(img, "jpeg", 0, strPath + "VisionPic\\MatchHImage");
                        img.Dispose();
                        GC.Collect();
                    }
                }
                catch (Exception ex)
                {
                    // A write failure is only logged, and construction continues.
                    Logger.Instance.WriteException(ex,"写入匹配原图失败！");
                }
            }                      
        }
        #endregion

        #region 重定义消息接收函数
        /// <summary>
        /// Overriding DefWndProc instead of WndProc means these cases run only for messages that
        /// normal form processing did not already handle.
        /// </summary>
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                // The receiver puts the byte length of its XML result in LParam. Setting MatchOver
                // wakes MatchRunning, which is blocked in WaitOne.
                case WM_MatchResult:
                    MatchResByteLen = (int)m.LParam;
                    MatchOver.Set();
                    break;
                // WM_COPYDATA and WM_SendImage are swallowed here without being passed to the base
                // handler.
                case WM_COPYDATA:
                    break;
                case WM_SendImage:
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }
        #endregion

        #region 加载匹配设置窗体
        private void ReLoadFrmMatchSet()
        {
            // Sets every visible caption from MyLangConfig. groupGrainPro and radioDilation use
            // the same string, as do groupSmoothPro and radioSmooth.
            this.Text = MyLangConfig.FMatchSet_FrmMatchSetting;
            ClearResult.Text = MyLangConfig.FMatchSet_ClearResult;
            groupGrainPro.Text = MyLangConfig.FMatchSet_DilationPro;
            groupImageProMode.Text = MyLangConfig.FMatchSet_ImageProMode;
            groupMatchMode.Text = MyLangConfig.FMatchSet_MatchMode;
            groupMatchParam.Text = MyLangConfig.FMatchSet_GroMatchParam;
            groupModelParam.Text = MyLangConfig.FMatchSet_GroModelParam;
            groupSmoothPro.Text = MyLangConfig.FMatchSet_SmoothPro;

            labAmbiguity.Text = MyLangConfig.FMatchSet_labAmbiguity;
            labAngle.Text = MyLangConfig.FMatchSet_labAngle;
            labContrast.Text = MyLangConfig.FMatchSet_labContrast;
            labGreediness.Text = MyLangConfig.FMatchSet_labGreediness;
            labWidth.Text = MyLangConfig.FMatchSet_labWidth;
            labHeight.Text = MyLangConfig.FMatchSet_labHeight;
            labHighCon.Text = MyLangConfig.FMatchSet_labHighCon;
            labLowCon.Text = MyLangConfig.FMatchSet_labLowCon;
            labMinL.Text = MyLangConfig.FMatchSet_labMinL;
            labModName.Text = MyLangConfig.FMatchSet_labModName;
            labScore.Text = MyLangConfig.FMatchSet_labScore;
            labSmooth.Text = MyLangConfig.FMatchSet_labSmooth;

            Match.Text = MyLangConfig.FMatchSet_Match;

            radioButton1.Text = MyLangConfig.FMatchSet_GeneralMatch;
            radioButton2.Text = MyLangConfig.FMatchSet_LRMatch;
            radioButton3.Text = MyLangConfig.FMatchSet_AngleMatch;
            radioButton4.Text = MyLangConfig.FMatchSet_LRAndAngleMatch;

            radioDilation.Text = MyLangConfig.FMatchSet_DilationPro;
            radioSmooth.Text = MyLangConfig.FMatchSet_SmoothPro;

            保存图像ToolStripMenuItem.Text = MyLangConfig.FMain_SaveImage;
            打开图像ToolStripMenuItem.Text= MyLangConfig.FMain_OpenImage;
            清除ToolStripMenuItem.Text = MyLangConfig.FMain_ClearDis;

            labModelID.Text = MyLangConfig.FMatchSet_labModID;
            groupMatchType.Text = MyLangConfig.FMatchSet_MatchType;

            radioShapeM.Text = MyLangConfig.FMatchSet_ShapeMatch;
            radioNCCM.Text = MyLangConfig.FMatchSet_NCCMatch;
            ChekTogether.Text = MyLangConfig.FMatchSet_BothProcess;
            labMatchNums.Text = MyLangConfig.FMatchSet_labMatchNums;
            Refresh.Text = MyLangConfig.FMatchSet_Refresh;
            checkSecSetting.Text = MyLangConfig.FMatchSet_SecMSetting;
            ChekMatchRegion.Text = MyLangConfig.FMatchSet_MatchRegion;
            labMIntervalNum.Text = MyLangConfig.FMatchSet_IntervalNum;
            ChekSecondPos.Text = MyLangConfig.FMatchSet_SecLocation;
            ChekRouteSetting.Text = MyLangConfig.FMatchSet_RouteMatchSet;
        }
        #endregion

        #region 设置背景色
        public void SetBackColor(int ColorR, int ColorG, int ColorB)
        {
            // Color.FromArgb throws ArgumentException for any component outside 0 to 255, so
            // Config must hold valid byte values.
            Color UseColor = Color.FromArgb(ColorR, ColorG, ColorB);
            this.BackColor = UseColor;
        }
        #endregion

        #region 窗体加载事件
        private void FrmMatchSetting_Load(object sender, EventArgs e)
        {
            // Scratch object reused for every contour built in this handler. Each use disposes it
            // before the next operator fills it.
            HObject tempObject;
            HOperatorSet.GenEmptyObj(out tempObject);
            // Turning off the cross-thread check lets the template worker, which runs CreateTemp,
            // set control properties such as labResultDis.Text and Match.Enabled directly.
            Control.CheckForIllegalCrossThreadCalls = false;
            try
            {  
                // O_UseType 0 shows and enables the match-type group and the second-position box.
                if(Config.O_UseType == 0)
                {     
                    groupMatchType.Enabled = true;
                    ChekSecondPos.Enabled = true;
                    groupMatchType.Visible = true;
                    ChekSecondPos.Visible = true;
                }
                else if (Config.O_UseType == 1)
                {             
                    // O_UseType 1 hides both and forces shape matching. Any other value leaves the
                    // designer state unchanged.
                    groupMatchType.Enabled = false;
                    ChekSecondPos.Enabled = false;
                    groupMatchType.Visible = false;
                    ChekSecondPos.Visible = false;
                    radioShapeM.Checked = true;
                }
                // The ROI controller is attached to the window controller, and later calls draw
                // through viewController1 only.
                viewController1 = new InteractiveROI.HWndCtrl(this.viewPort1);
                roiController1 = new InteractiveROI.ROIController();
                viewController1.useROIController(roiController1);

                // With view state NONE the mouse neither zooms nor pans until the wheel or move
                // handlers switch the mode.
                viewController1.setViewState(InteractiveROI.HWndCtrl.MODE_VIEW_NONE); //设置窗体模式为NONE

                ClearMessage();
                // ReadParameter assigns control values. Any assignment that changes a value raises
                // a ValueChanged handler that sets IsReCreateTemp, so the template worker can
                // rebuild on its first pass.
                ReadParameter();

                if (MyModelParam != null)
                {
                    txtModelID.Text = (ModelWhich+1).ToString();
                    // The preview uses the stored preprocessing parameters, so the operator sees
                    // the same image the templates were built from.
                    MyImagePro.ImagePreProcess(MyModelParam.ImageProcessMode, MyModelParam.Smooth, MyModelParam.Contrast, MyModelParam.OverlapWidth, MyModelParam.OverlapHeight,
                                                MyModelParam.OverlapAmbiguity, OldModelHImage, out NewModelHImage);

                    HTuple width, height;
                    HOperatorSet.GetImageSize(NewModelHImage, out width, out height);

                    ImageW = (int)width;
                    ImageH = (int)height;
                    // Resizes viewPort1 to the image's aspect ratio before anything is drawn,
                    // which also sets Zoomfactor for DisplayString.
                    setViewPortPartKeepZoom((int)width, (int)height);
                    HImage tempImage = new HImage(NewModelHImage);
                    viewController1.addIconicVar(tempImage);

                    // Draws the border of each existing template region. Mode 1 paints every
                    // template magenta. Modes 2 and 4 paint template 0 in "#BFFFFF". Modes 3 and 4
                    // paint the template at index FTCount minus 1 blue, and all others are
                    // magenta.
                    for (int i = 0; i < MyModelParam.ModelNums; i++)
                    {
                        tempObject.Dispose();
                        HOperatorSet.GenContourRegionXld(MyShapeMatchsAll[i].m_ModelRegion, out tempObject, "border");
                        HXLD tempTem = new HXLD(tempObject);
                        tempObject.Dispose();

                        // For shape matching, the stored model contours, already moved onto the
                        // image by CreateTemp, are overlaid in red.
                        if (MyModelParam.MatchType == 1)
                        {
                            HXLD tempContour = new HXLD(MyModelParam.ho_ContoursAffinTrans[i]);
                            viewController1.addIconicVarColor(tempContour, "red");
                        }
                        
                        if (MyModelParam.MatchMode == 1)
                        {
                            viewController1.addIconicVarColor(tempTem, "magenta");
                        }
                        else if (MyModelParam.MatchMode == 2)
                        {
                            if (i == 0)
                            {
                                viewController1.addIconicVarColor(tempTem, "#BFFFFF");
                            }
                            else
                                viewController1.addIconicVarColor(tempTem, "magenta");
                        }
                        else if (MyModelParam.MatchMode == 3)
                        {
                            if (i == MyModelParam.FTCount - 1)
                            {
                                viewController1.addIconicVarColor(tempTem, "blue");
                            }
                            else
                                viewController1.addIconicVarColor(tempTem, "magenta");
                        }
                        else if (MyModelParam.MatchMode == 4)
                        {
                            if (i == 0)
                            {
                                viewController1.addIconicVarColor(tempTem, "#BFFFFF");
                            }
                            else if (i == MyModelParam.FTCount - 1)
                            {
                                viewController1.addIconicVarColor(tempTem, "blue");
                            }
                            else
                                viewController1.addIconicVarColor(tempTem, "magenta");
                        }
                    }

                    HOperatorSet.GenEmptyObj(out tempObject);
                    HTuple hv_Row = new HTuple();
                    HTuple hv_Col = new HTuple();

                    // Outline polygon from the first MaxCarveNums counter points, drawn in green.
                    // The HTuple grows as each index is assigned.
                    for (int i = 0; i < MyModelParam.MaxCarveNums; i++)
                    {
                        hv_Col[i] = MyModelParam.CounterPointsX[i];
                        hv_Row[i] = MyModelParam.CounterPointsY[i];
                    }

                    tempObject.Dispose();
                    // GenContourPolygonXld takes rows first, so the Y values go in hv_Row and the
                    // X values in hv_Col.
                    HOperatorSet.GenContourPolygonXld(out tempObject, hv_Row, hv_Col);

                    HXLD tempTemRoot = new HXLD(tempObject);
                    tempObject.Dispose();
                    viewController1.addIconicVarColor(tempTemRoot, "green");
                    viewController1.repaint();

                    // When a match image is present, its gray version is written as MatchImage in
                    // strPath. WM_SendImage is then sent to the receiver window, so both processes
                    // work on the same picture.
                    if (MatchHImage.IsInitialized() == true)
                    {
                        HObject tempImag = new HObject();
                        HOperatorSet.Rgb1ToGray(MatchHImage, out tempImag);
                        HOperatorSet.WriteImage(tempImag, "bmp", 0, strPath + "MatchImage");
                        tempImag.Dispose();
                        SendMessage(MemRecHandle, WM_SendImage, 1, 1);
                    }                        

                    // The handle is read here on the UI thread, before the match worker that uses
                    // it starts.
                    FrmMatchSettingHandle = this.Handle;
                    // The match worker is started as a foreground thread and the template worker
                    // as a background thread. FormClosing aborts both, and neither loop ends on
                    // its own.
                    MatchThr = new Thread(new ThreadStart(MatchRunning));
                    MatchThr.Start();
                    CreateTempThr = new Thread(new ThreadStart(CreateTempRunning));
                    CreateTempThr.IsBackground = true;
                    CreateTempThr.Start();
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the display is reported in a message box. The worker
                // threads are not started if the error comes before that point.
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
        }
        #endregion

        #region 移动窗格相关事件

        #region 放大
        private void viewPort1_HMouseWheel(object sender, HMouseEventArgs e)
        {
            // Zoom is ignored until an image size is known, because dispWidth and dispHeight are
            // still zero before that.
            if (ImageW != 0)
            {
                if (e.Delta > 0)
                {
                    // A forward wheel turn enlarges the control to 1.7 times its fitted size.
                    // Because the size is always computed from dispWidth and dispHeight, further
                    // turns do not compound.
                    viewPort1.WindowSize = new Size((int)(dispWidth * 1.7), (int)(dispHeight * 1.7));

                    // Shifts the control by half the growth, so it stays centred on its fitted
                    // position. At 800 by 500 the control becomes 1360 by 850 and moves 280 left
                    // and 175 up from StartShow.
                    int ShowX = (int)(StartShow.X - (1.7 * dispWidth - dispWidth) / 2);
                    int ShowY = (int)(StartShow.Y - (1.7 * dispHeight - dispHeight) / 2);

                    viewPort1.Location = new Point(ShowX, ShowY);
                }
                // Any wheel turn, in either direction, puts the controller in zoom mode.
                viewController1.setViewState(HWndCtrl.MODE_VIEW_ZOOM);
            }
        }
        #endregion
              
        #region 图片坐标计算实现
        /// <summary>
        /// Scale factors from the constructor, in scaled units per pixel. ReslutRegionOff divides
        /// by them to turn configured offsets into pixels.
        /// </summary>
        private double ScareX;
        private double ScareY;

        private void viewPort1_HMouseMove(object sender, HMouseEventArgs e)
        {           
            // Every mouse move switches the controller to move mode.
            viewController1.setViewState(HWndCtrl.MODE_VIEW_MOVE);
            // ModifierKeys must equal Control exactly, so Ctrl together with Shift or Alt does not
            // show coordinates.
            if (System.Windows.Forms.Control.ModifierKeys.Equals(Keys.Control))
            {
                if (OldModelHImage == null)
                {
                    return;
                }
                if (OldModelHImage.IsInitialized() == true)
                {
                    try
                    {
                        // Shows the event's X and Y multiplied by ScareX and rounded to two
                        // decimals. Errors while formatting are ignored.
                        labelGray.Text = " X,Y:" + Math.Round((e.X + 0) * ScareX, 2) + "，" + Math.Round((e.Y + 0) * ScareX, 2);
                    }
                    catch
                    {
                    }
                }
            }
        }
        #endregion

        #region 清除窗口护具
        private void viewPort1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A middle-button release undoes zoom and pan. It restores the fitted size and
            // location, returns to view state NONE, and resets and repaints the window.
            if (e.Button == MouseButtons.Middle)
            {
                viewPort1.Location = StartShow;
                viewPort1.WindowSize = new Size(dispWidth, dispHeight);

                viewController1.setViewState(InteractiveROI.HWndCtrl.MODE_VIEW_NONE); //设置窗体模式为NONE
                viewController1.resetWindow();
                viewController1.repaint();
            }
        }
        #endregion

        #region 图片菜单
        private void 移动ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // One handler serves all three menu items, and the sender's Name decides the
                // action.
                ToolStripMenuItem tempS = (ToolStripMenuItem)sender;

                if (tempS.Name == 清除ToolStripMenuItem.Name)
                {
                    // Clearing empties the draw list only. The image fields keep their contents.
                    viewController1.clearList();
                    viewController1.repaint();
                }
                else if (tempS.Name == 打开图像ToolStripMenuItem.Name)
                {
                    // A second open request is ignored while the previous dialog thread is still
                    // alive.
                    if (OpenFile != null)
                    {
                        if (OpenFile.IsAlive)
                        {
                            return;
                        }
                    }
                    //开启新线程（不然会卡屏）
                    OpenFile = new Thread(OpenFileDia); //线程开始加载文件夹的路径参数
                    OpenFile.SetApartmentState(ApartmentState.STA);
                    OpenFile.Start();
                }
                else if (tempS.Name == 保存图像ToolStripMenuItem.Name)
                {
                    // Saving starts a new STA thread for its dialog each time it is chosen.
                    SaveFile = new Thread(SaveFileDia);
                    SaveFile.SetApartmentState(ApartmentState.STA);
                    SaveFile.Start();
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
        }

        /// <summary>
        /// 加载图像
        /// </summary>
        private void OpenFileDia()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // Offers BMP, PNG, JPEG and TIFF files through one filter entry.
            dlg.Filter = "(*.bmp; *.png; *.jpg;*.jpeg; *.tif)|*.bmp; *.png; *.jpg;*.jpeg; *.tif";

            dlg.RestoreDirectory = true;
            dlg.FilterIndex = 1;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // A file HALCON cannot read shows the error and ends the thread without
                    // changing the current match image.
                    MatchHImage = new HImage(dlg.FileName);
                }
                catch (Exception ex)
                {
                    myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                    dlg.Dispose();
                    return;
                }

                // Writes the same VisionPic JPEG as the constructor, so DisplayString always
                // labels the image that is currently loaded.
                try
                {
                    HTuple channels = null;
                    HOperatorSet.CountChannels(MatchHImage, out channels);

                    if ((int)channels == 3)
                    {
                        HOperatorSet.WriteImage(MatchHImage, "jpeg", 0, strPath + "VisionPic\\MatchHImage");
                    }
                    else if ((int)channels == 1)
                    {
                        HObject img = new HObject();
                        HTuple grayval, type, width, height;
                        HOperatorSet.GetImagePointer1(MatchHImage, out grayval, out type, out width, out height);
                        img.Dispose();
                        HOperatorSet.GenImage3(out img, "byte", width, height, grayval, grayval, grayval);
                        HOperatorSet.WriteImage(img, "jpeg", 0, strPath + "VisionPic\\MatchHImage");
                        img.Dispose();
                        GC.Collect();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteException(ex, "写入匹配原图失败！");
                }

                HTuple Width;
                HTuple Height;
                // The new image size replaces ImageW and ImageH, and the viewport is refitted
                // before the image is shown.
                HOperatorSet.GetImageSize(MatchHImage, out Width, out Height);

                ImageW = (int)Width;
                ImageH = (int)Height;

                setViewPortPartKeepZoom((int)Width, (int)Height);
                // The new image is added on top of whatever is already in the draw list. Earlier
                // overlays stay until the next clearList.
                viewController1.addIconicVar(MatchHImage);
                viewController1.repaint();
                dlg.Dispose();

                // The gray copy for the receiver is rewritten, and WM_SendImage makes the receiver
                // pick it up.
                HObject testHobject1 = new HObject();
                HOperatorSet.Rgb1ToGray(MatchHImage, out testHobject1);
                HOperatorSet.WriteImage(testHobject1, "bmp", 0, strPath + "MatchImage");
                testHobject1.Dispose();
                SendMessage(MemRecHandle, WM_SendImage, 1, 1);
            }
            GC.Collect();
            OpenFile.Abort();
        }

        /// <summary>
        /// 保存图像
        /// </summary>
        private void SaveFileDia()
        {
            // Placeholder path. It is overwritten by the dialog's file name before any write
            // happens.
            string strImgPath = "patras";
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "(*.bmp)|*.bmp";

            dlg.RestoreDirectory = true;
            dlg.FilterIndex = 1;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                strImgPath = dlg.FileName;
                // The loaded match image is saved first. When there is none, the original model
                // image is saved instead. A null model image shows the empty-image message, and an
                // uninitialized one writes nothing.
                if (MatchHImage.IsInitialized() == true)
                {
                    HOperatorSet.WriteImage(MatchHImage, "bmp", 0, strImgPath);
                }
                else
                {
                    if (OldModelHImage == null)
                    {
                        myMsg.Show(MyLangConfig.FMatchSet_EmptyImage, MsgOK, "OK", "Cancel", "");
                        return;
                    }
                    if (OldModelHImage.IsInitialized() == true)
                    {
                        HOperatorSet.WriteImage(OldModelHImage, "bmp", 0, strImgPath);
                    }
                }
            }
        }
        #endregion

        #region 设置图片窗体
        private void setViewPortPartKeepZoom(int picwidth, int picheight)
        {
            // Fits the image into panel1 while keeping its aspect ratio, then centres it along the
            // axis that has room to spare.
            HWindowControl tempHWindowControl = this.viewPort1;

            //图片的比例等于图片的宽除以图片的高
            double PicRate = 1.0 * picwidth / picheight;
            //Control比例等于控件的宽度除以高度
            double ControlRate = 1.0 * this.panel1.Width / this.panel1.Height;

            int ControlWidth = panel1.Width;
            int ControlHeight = panel1.Height;

            // A wider image fills the panel width. For a 4000 by 1000 image in an 800 by 500
            // panel, Zoomfactor is 5 and the displayed height is 200.
            if (PicRate >= ControlRate)
            {
                dispWidth = panel1.Width;

                Zoomfactor = 1.0 * picwidth / dispWidth;
                dispHeight = (int)(1.0 * picheight / Zoomfactor);
            }

            // A taller image fills the panel height. For a 4000 by 3000 image in an 800 by 500
            // panel, the ratios are 1.333 and 1.6, so Zoomfactor is 6 and the displayed width is
            // 666.
            if (PicRate < ControlRate)
            {
                dispHeight = panel1.Height;
                Zoomfactor = 1.0 * picheight / dispHeight;
                dispWidth = (int)(1.0 * picwidth / Zoomfactor);
            }

            viewPort1.WindowSize = new System.Drawing.Size(dispWidth, dispHeight);

            // A narrower display is centred horizontally: in the 666-wide case X becomes 67 and Y
            // 0. Otherwise X is 0 and the image is centred vertically.
            if (dispWidth < panel1.Width)
            {
                StartShow.X = (panel1.Width - dispWidth) / 2;
                StartShow.Y = 0;
            }
            else
            {
                StartShow.X = 0;
                StartShow.Y = (panel1.Height - dispHeight) / 2;
            }

            // StartShow is kept so the wheel and middle-button handlers can zoom around it and
            // return to it.
            viewPort1.Location = StartShow;
        }
        #endregion

        #endregion

        #region 模板处理

        /// <summary>
        /// 创建模板轮廓
        /// </summary>
        /// <returns></returns>
        private bool CreateTemp()
        {
            //模板对象
            HObject tempObject;
            // Rebuilds every template from the current MyModelParam on the template worker. It
            // preprocesses the model image and splits the flat feature point list into one region
            // per feature. It groups those regions into one to three template regions according to
            // MatchMode, creates and saves a shape or NCC model for each, then saves ALLModelParam
            // and tells the receiver to reload. It returns false when a feature region or a model
            // cannot be built, or when any exception occurs.
            HOperatorSet.GenEmptyObj(out tempObject);

            try
            {
                // Clearing the result label matters because FormClosing blocks closing only while
                // this label holds the creation-failure text, so a successful rebuild releases
                // that block.
                labResultDis.Text = "";
                ClearMessage();

                viewController1.clearList();
                // The preprocessed image is always derived from the untouched OldModelHImage, so
                // repeated rebuilds never stack one filter on top of an earlier result.
                MyImagePro.ImagePreProcess(MyModelParam.ImageProcessMode, MyModelParam.Smooth, MyModelParam.Contrast, MyModelParam.OverlapWidth, MyModelParam.OverlapHeight,
                                                MyModelParam.OverlapAmbiguity, OldModelHImage, out NewModelHImage);
                viewController1.addIconicVar(NewModelHImage);
                viewController1.repaint();
                //创建匹配区域  
                if (ChekMatchRegion.Checked)
                {
                    // Builds the match-region grid of M_nRowNum rows by M_nColumnNum columns of
                    // rectangles. With OffsetX 10, OffsetY 20, RegWidth 100, RegHeight 50,
                    // IntervalX 5 and IntervalY 8, cell i=1, j=2 spans rows 78 to 128 and columns
                    // 220 to 320.
                    HObject multiRegion = new HObject();
                    HObject singleRegion = new HObject();
                    HOperatorSet.GenEmptyObj(out multiRegion);
                    
                    for (int i = 0; i < MyModelParam.M_nRowNum; i++)
                    {
                        double[] pX1s = new double[MyModelParam.M_nColumnNum];
                        double[] pY1s = new double[MyModelParam.M_nColumnNum];
                        double[] pX2s = new double[MyModelParam.M_nColumnNum];
                        double[] pY2s = new double[MyModelParam.M_nColumnNum];
                        double[] pX3s = new double[MyModelParam.M_nColumnNum];
                        double[] pY3s = new double[MyModelParam.M_nColumnNum];
                        double[] pX4s = new double[MyModelParam.M_nColumnNum];
                        double[] pY4s = new double[MyModelParam.M_nColumnNum];
                        for (int j = 0; j < MyModelParam.M_nColumnNum; j++)
                        {
                            // The pX arrays hold row values and the pY arrays column values. Each
                            // cell's top-left corner is at row OffsetY + i(RegHeight + IntervalY)
                            // and column OffsetX + j(RegWidth + IntervalX).
                            pX1s[j] = MyModelParam.M_nOffsetY + MyModelParam.M_nRegHeight * i + MyModelParam.M_nIntervalY * i;
                            pY1s[j] = MyModelParam.M_nOffsetX + MyModelParam.M_nRegWidth * j + MyModelParam.M_nIntervalX * j;

                            pX2s[j] = MyModelParam.M_nOffsetY + MyModelParam.M_nRegHeight * i + MyModelParam.M_nIntervalY * i;
                            pY2s[j] = MyModelParam.M_nOffsetX + MyModelParam.M_nRegWidth * (j + 1) + MyModelParam.M_nIntervalX * j;

                            pX3s[j] = MyModelParam.M_nOffsetY + MyModelParam.M_nRegHeight * (i + 1) + MyModelParam.M_nIntervalY * i;
                            pY3s[j] = MyModelParam.M_nOffsetX + MyModelParam.M_nRegWidth * (j + 1) + MyModelParam.M_nIntervalX * j;

                            pX4s[j] = MyModelParam.M_nOffsetY + MyModelParam.M_nRegHeight * (i + 1) + MyModelParam.M_nIntervalY * i;
                            pY4s[j] = MyModelParam.M_nOffsetX + MyModelParam.M_nRegWidth * j + MyModelParam.M_nIntervalX * j;

                            // Five points, with the first corner repeated at the end, so the
                            // polygon closes into a rectangle.
                            double[] Pxs = new double[5];
                            double[] Pys = new double[5];
                            Pxs[0] = pX1s[j];
                            Pys[0] = pY1s[j];
                            Pxs[1] = pX2s[j];
                            Pys[1] = pY2s[j];
                            Pxs[2] = pX3s[j];
                            Pys[2] = pY3s[j];
                            Pxs[3] = pX4s[j];
                            Pys[3] = pY4s[j];
                            Pxs[4] = pX1s[j];
                            Pys[4] = pY1s[j];

                            singleRegion.Dispose();
                            HOperatorSet.GenContourPolygonXld(out singleRegion, Pxs, Pys);
                            // All cells are gathered into one object, so a single blue HXLD draws
                            // the whole grid.
                            HOperatorSet.ConcatObj(multiRegion, singleRegion, out multiRegion);
                        }
                    }
                    HXLD temTem = new HXLD(multiRegion);
                    multiRegion.Dispose();
                    singleRegion.Dispose();
                    viewController1.addIconicVarColor(temTem, "blue");
                }

                //特征数量
                int modelM = MyModelParam.FTCount;

                // Every feature's points sit back to back in FTPointsX and FTPointsY, and
                // FTPLength gives how many belong to each feature.
                tempObject.Dispose();

                // Each entry of these lists will be a double[] holding one feature's points.
                ArrayList FTPointsX = new ArrayList();
                ArrayList FTPointsY = new ArrayList();

                FTPointsX.Clear();
                FTPointsY.Clear();

                //标识点在MyModelParam.FTPointsX的起始位置
                int lastIndex = 0;
                // Each feature's start offset is the sum of the earlier lengths. With lengths 4, 6
                // and 5, the features start at 0, 4 and 10.
                for (int n = 0; n < modelM; n++)
                {
                    //带区域n的所有点数量
                    int ModelLength = MyModelParam.FTPLength[n];
                    if (n == 0)
                    {
                        lastIndex = 0;
                    }
                    else
                        lastIndex += (int)MyModelParam.FTPLength[n-1];

                    double[] arrX = new double[ModelLength];
                    double[] arrY = new double[ModelLength];

                    // Copies one feature's run of points out of the flat arrays.
                    for (int j = 0; j < ModelLength; j++)
                    {
                        arrX[j] = MyModelParam.FTPointsX[lastIndex + j];
                        arrY[j] = MyModelParam.FTPointsY[lastIndex + j];
                    }

                    FTPointsX.Add(arrX);
                    FTPointsY.Add(arrY);
                }

                // The cast applies to the sum before the integer halving. With X values from 10.2
                // to 101.7, (int)111.9 gives 111, and halving gives 55.
                int CrossX = (int)(MyModelParam.FTPointsX.Max() + MyModelParam.FTPointsX.Min()) / 2;
                int CrossY = (int)(MyModelParam.FTPointsY.Max() + MyModelParam.FTPointsY.Min()) / 2;
                int CrossX1 = (int)(MyModelParam.CounterPointsX.Max() + MyModelParam.CounterPointsX.Min()) / 2;
                int CrossY1 = (int)(MyModelParam.CounterPointsY.Max() + MyModelParam.CounterPointsY.Min()) / 2;

                tempObject.Dispose();
                // GenCrossContourXld takes the row first, so CrossY comes before CrossX. The
                // magenta cross marks the middle of the feature points, and the green cross below
                // marks the middle of the outline points.
                HOperatorSet.GenCrossContourXld(out tempObject, CrossY, CrossX, 50, 0);

                HXLD tmpXLD = new HXLD(tempObject);
                tempObject.Dispose();
                viewController1.addIconicVarColor(tmpXLD, "magenta");

                tempObject.Dispose();
                HOperatorSet.GenCrossContourXld(out tempObject, CrossY1, CrossX1, 50, 0);
                HXLD tmpXLD1 = new HXLD(tempObject);
                tempObject.Dispose();
                viewController1.addIconicVarColor(tmpXLD1, "green");

                //模板单区域
                HObject[] modelRegions = new HObject[modelM];
                // One region per feature. If any feature cannot become a region, the whole rebuild
                // stops with a message and returns false.
                for (int n = 0; n < modelM; n++)
                {
                    // An empty object is created and released before CreatModelRegion fills the
                    // same array slot through its out parameter.
                    HOperatorSet.GenEmptyObj(out modelRegions[n]);
                    modelRegions[n].Dispose();
                    if (!MyImagePro.CreatModelRegion((double[])FTPointsX[n], (double[])FTPointsY[n], out modelRegions[n]))
                    {
                        myMsg.Show(MyLangConfig.FMain_GenTemRegionErr, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return false;
                    }
                }

                // The three accumulators start as empty regions, so Union2 can merge into them.
                // The record's three region slots are reset to empty at the same time.
                HObject[] amountModel = new HObject[3];
                for (int n = 0; n < amountModel.Length; n++)
                {
                    HOperatorSet.GenEmptyObj(out amountModel[n]);
                    HOperatorSet.GenEmptyObj(out MyModelParam.ho_ModelRegions[n]);
                }

                //当匹配模式为单次单区域时
                if (MyModelParam.MatchMode == 1)
                {
                    //根据不同模板数量多区域合并
                    for (int n = 0; n < modelM; n++)
                    {
                        // Mode 1 merges every feature into template 0, giving a single template.
                        HOperatorSet.Union2(modelRegions[n], amountModel[0], out amountModel[0]);
                        modelRegions[n].Dispose();
                    }

                    //多区域合并形状匹配
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    // The empty object just generated is released, and the slot then takes the
                    // merged region itself.
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[0].m_ModelRegion = amountModel[0];
                    MyModelParam.ModelNums = 1;

                }  //当匹配模式为双次双区域时
                else if (MyModelParam.MatchMode == 2)
                {
                    //第一次模板设置为第一个特征区域
                    amountModel[0] = modelRegions[0];

                    //根据模板数量多区域合并
                    for (int n = 1; n < modelM; n++)
                    {
                        HOperatorSet.Union2(modelRegions[n], amountModel[1], out amountModel[1]);
                        modelRegions[n].Dispose();
                    }
                    //多区域合并形状匹配
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[0].m_ModelRegion = amountModel[0];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[1].m_ModelRegion);
                    MyShapeMatchsAll[1].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[1].m_ModelRegion = amountModel[1];
                    MyModelParam.ModelNums = 2;

                }  //当匹配模式为单次双区域时
                else if (MyModelParam.MatchMode == 3)
                {
                    //多模板非最后一个区域
                    for (int n = 0; n < modelM - 1; n++)
                    {
                        // Mode 3 merges every feature except the last into template 0, and the
                        // last feature alone becomes template 1. With FTCount 2, that is feature 0
                        // and feature 1.
                        HOperatorSet.Union2(modelRegions[n], amountModel[0], out amountModel[0]);
                        modelRegions[n].Dispose();
                    }
                    //模板最后一个区域
                    amountModel[1] = modelRegions[modelM - 1];

                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[0].m_ModelRegion = amountModel[0];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[1].m_ModelRegion);
                    MyShapeMatchsAll[1].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[1].m_ModelRegion = amountModel[1];
                    MyModelParam.ModelNums = 2;

                }  //当匹配模式为双次三区域时
                else if (MyModelParam.MatchMode == 4)
                {
                    //第一次模板设置为第一个特征区域
                    amountModel[0] = modelRegions[0];
                    //第二次模板
                    for (int n = 1; n < modelM - 1; n++)
                    {
                        // Mode 4 uses three templates: the first feature, the union of the middle
                        // features, and the last feature. With FTCount 3, the middle template is
                        // feature 1 alone.
                        HOperatorSet.Union2(modelRegions[n], amountModel[1], out amountModel[1]);
                        modelRegions[n].Dispose();
                    }
                    //第三次模板设置为最后一个特征区域
                    amountModel[2] = modelRegions[modelM - 1];

                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[0].m_ModelRegion = amountModel[0];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[1].m_ModelRegion);
                    MyShapeMatchsAll[1].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[1].m_ModelRegion = amountModel[1];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[2].m_ModelRegion);
                    MyShapeMatchsAll[2].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[2].m_ModelRegion = amountModel[2];
                    MyModelParam.ModelNums = 3;
                }

                //显示模板的区域
                for (int i = 0; i < MyModelParam.ModelNums; i++)
                {
                    // Draws the template borders with the same colour scheme as the Load handler,
                    // except that ModelNums minus 1 marks the last template here.
                    tempObject.Dispose();
                    HOperatorSet.GenContourRegionXld(MyShapeMatchsAll[i].m_ModelRegion, out tempObject, "border");
                    HXLD tempTem1 = new HXLD(tempObject);
                    tempObject.Dispose();
                    if (MyModelParam.MatchMode == 1)
                    {
                        viewController1.addIconicVarColor(tempTem1, "magenta");
                    }
                    else if (MyModelParam.MatchMode == 2)
                    {
                        if (i == 0)
                        {
                            viewController1.addIconicVarColor(tempTem1, "#BFFFFF");
                        }
                        else
                        {
                            viewController1.addIconicVarColor(tempTem1, "magenta");
                        }
                    }
                    else if (MyModelParam.MatchMode == 3)
                    {
                        if (i == MyModelParam.ModelNums - 1)
                        {
                            viewController1.addIconicVarColor(tempTem1, "blue");
                        }
                        else
                        {
                            viewController1.addIconicVarColor(tempTem1, "magenta");
                        }
                    }
                    else if (MyModelParam.MatchMode == 4)
                    {
                        if (i == 0)
                        {
                            viewController1.addIconicVarColor(tempTem1, "#BFFFFF");
                        }
                        else if (i == MyModelParam.ModelNums - 1)
                        {
                            viewController1.addIconicVarColor(tempTem1, "blue");
                        }
                        else
                        {
                            viewController1.addIconicVarColor(tempTem1, "magenta");
                        }
                    }
                }

                tempObject.Dispose();
                HOperatorSet.GenEmptyObj(out tempObject);

                HTuple hv_Row4 = new HTuple();
                HTuple hv_Col4 = new HTuple();

                for (int i = 0; i < MyModelParam.MaxCarveNums; i++)
                {
                    hv_Col4[i] = MyModelParam.CounterPointsX[i];
                    hv_Row4[i] = MyModelParam.CounterPointsY[i];
                }

                tempObject.Dispose();
                // The outline is drawn again because clearList at the start of the rebuild removed
                // it.
                HOperatorSet.GenContourPolygonXld(out tempObject, hv_Row4, hv_Col4);
                HXLD tempTemRoot = new HXLD(tempObject);
                tempObject.Dispose();
                viewController1.addIconicVarColor(tempTemRoot, "green");

                HTuple area;
                HTuple areaRow;
                HTuple areaColumn;
                HTuple homMat2DRotate = new HTuple();

                // Reference positions, one entry per template, filled from each template region's
                // centre.
                double[] tempRow = new double[modelM];
                double[] tempColumn = new double[modelM];

                for (int i = 0; i < MyModelParam.ModelNums; i++)
                {
                    // AreaCenter returns the region's centre as a row and a column, and that point
                    // becomes the template's reference point.
                    HOperatorSet.AreaCenter(MyShapeMatchsAll[i].m_ModelRegion, out area, out areaRow, out areaColumn);
                    tempRow[i] = areaRow.D;
                    tempColumn[i] = areaColumn.D;

                    MyShapeMatchsAll[i].m_Image.Dispose();
                    // Each ShapeMatch builds its model from its own copy of the preprocessed
                    // image. The copy is released again at the end of this iteration.
                    HOperatorSet.CopyImage(NewModelHImage, out MyShapeMatchsAll[i].m_Image);

                    if (MyModelParam.MatchType == 1)
                    {
                        // In modes 2 and 4, template 0 belongs to the second parameter set that
                        // CreateTemp2 builds. This loop leaves that model in place and only
                        // redraws its stored contour.
                        if (i == 0 && (MyModelParam.MatchMode == 2 || MyModelParam.MatchMode == 4))
                        {
                            HXLD tempContour = new HXLD(MyModelParam.ho_ContoursAffinTrans[i]);
                            viewController1.addIconicVarColor(tempContour, "red");
                        }
                        else
                        {
                            try
                            {
                                // Any earlier model under this id is released first. Errors from
                                // that step, such as when no model exists yet, are ignored.
                                HOperatorSet.ClearShapeModel(MyShapeMatchsAll[i].hv_ModelId);
                            }
                            catch
                            { }

                            MyShapeMatchsAll[i].hv_ModelId = null;
                            // The shape model is built with the primary contrast pair and minimum
                            // component size. On failure the label gets the creation-failure text
                            // that FormClosing checks for.
                            if (MyShapeMatchsAll[i].CreateShapeModel(MyModelParam.LowCon, MyModelParam.HighCon, MyModelParam.MinL))
                            {
                                tempObject.Dispose();
                                // Model contours come back relative to the model origin. An
                                // identity matrix translated by the region centre (row, column)
                                // moves them over the image.
                                HOperatorSet.GetShapeModelContours(out tempObject, MyShapeMatchsAll[i].hv_ModelId, 1);
                                HOperatorSet.HomMat2dIdentity(out homMat2DRotate);
                                HOperatorSet.HomMat2dTranslate(homMat2DRotate, tempRow[i], tempColumn[i], out homMat2DRotate);
                                MyModelParam.ho_ContoursAffinTrans[i].Dispose();
                                // The moved contour is stored in the model record, so the Load
                                // handler can redraw it later without rebuilding the model.
                                HOperatorSet.AffineTransContourXld(tempObject, out MyModelParam.ho_ContoursAffinTrans[i], homMat2DRotate);
                                HXLD tempContour = new HXLD(MyModelParam.ho_ContoursAffinTrans[i]);

                                viewController1.addIconicVarColor(tempContour, "red");

                                //保存图像轮廓模板
                                if (!MyShapeMatchsAll[i].WriteShapeModel(strPath + "Template\\Model" + ModelWhich.ToString() + i.ToString()))
                                {
                                    // A failed save only warns. The model built in memory stays in
                                    // place and the loop goes on to the next template.
                                    myMsg.Show(MyLangConfig.FMatchSet_SaveModelFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                }
                            }
                            else
                            {
                                labResultDis.Text = MyLangConfig.FMatchSet_CreateModelFailed;
                                return false;
                            }
                        }
                    }
                    else if (MyModelParam.MatchType == 2)
                    {
                        try
                        {
                            // The NCC path releases and recreates the model in the same way, using
                            // the MatchAngle range. No template is skipped in this branch, in any
                            // mode.
                            HOperatorSet.ClearNccModel(MyShapeMatchsAll[i].hv_ModelId);
                        }
                        catch
                        { }

                        MyShapeMatchsAll[i].hv_ModelId = null;
                        if (MyShapeMatchsAll[i].CreateNCCModel(MyModelParam.MatchAngle))
                        {
                            //保存图像轮廓模板
                            if (!MyShapeMatchsAll[i].WriteNccModel(strPath + "Template\\Model" + ModelWhich.ToString() + i.ToString()))
                            {
                                myMsg.Show(MyLangConfig.FMatchSet_SaveModelFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            }
                        }
                        else
                        {
                            labResultDis.Text = MyLangConfig.FMatchSet_CreateModelFailed;
                            return false;
                        }
                    }
                    tempObject.Dispose();
                    // The region centre, stored as column for X and row for Y, with angle 0, is
                    // copied into both the ShapeMatch and the record, so the serialized record
                    // carries the reference pose.
                    MyShapeMatchsAll[i].m_ModelX = tempColumn[i];
                    MyShapeMatchsAll[i].m_ModelY = tempRow[i];
                    MyShapeMatchsAll[i].m_ModelAngle = 0.0;
                    MyModelParam.ShapeModelX[i] = tempColumn[i];
                    MyModelParam.ShapeModelY[i] = tempRow[i];
                    MyModelParam.ShapeModelAngle[i] = 0.0;
                    // The record's region slot is pointed at the same region object as the
                    // ShapeMatch's.
                    MyModelParam.ho_ModelRegions[i] = MyShapeMatchsAll[i].m_ModelRegion;
                    MyShapeMatchsAll[i].m_Image.Dispose();
                }
                viewController1.repaint();
                //在ALLModelParam里对该图像进行更新
                ALLModelParam[ModelWhich] = MyModelParam;

                // The whole model list is written with BinaryFormatter to the same file, in the
                // same format, that SaveParameter uses.
                using (FileStream ChekStream = new FileStream(strPath + "Template\\ModelParam.ymtpl", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    BinaryFormatter Formatter = new BinaryFormatter();
                    Formatter.Serialize(ChekStream, ALLModelParam);
                    ChekStream.Flush();
                    ChekStream.Dispose();
                }
                //更新特征参数
                SendMessage(MemRecHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                // The record and template files are updated before this point, so the receiver
                // reloads current values when it handles WM_ReadMatchParam_EVENTS.
                GC.Collect();

                return true;
            }
            catch (Exception ex)
            {
                // Any HALCON or file error is shown in a message box, and the rebuild reports
                // failure.
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                return false;
            }
        }

        /// <summary>
        /// 创建模板轮廓2
        /// </summary>
        private bool CreateTemp2()
        {
            //模板对象
            HObject tempObject;
            // Builds only slot 0 from the second parameter set, for MatchMode 2 or 4. Its shape
            // model uses LowCon2, HighCon2 and MinL2 and is saved to the same Model file name with
            // index 0 that CreateTemp would use. CreateTempRunning calls it before CreateTemp,
            // which skips slot 0 in these modes, so this model is the one kept.
            HOperatorSet.GenEmptyObj(out tempObject);

            try
            {
                labResultDis.Text = "";
                ClearMessage();

                viewController1.clearList();
                // Preprocessing here uses the primary Smooth, Contrast and overlap values of the
                // record.
                MyImagePro.ImagePreProcess(MyModelParam.ImageProcessMode, MyModelParam.Smooth, MyModelParam.Contrast, MyModelParam.OverlapWidth, MyModelParam.OverlapHeight,
                                                MyModelParam.OverlapAmbiguity, OldModelHImage, out NewModelHImage);
                viewController1.addIconicVar(NewModelHImage);
                viewController1.repaint();

                //特征数量
                int modelM = MyModelParam.FTCount;

                tempObject.Dispose();

                ArrayList FTPointsX = new ArrayList();
                ArrayList FTPointsY = new ArrayList();
                FTPointsX.Clear();
                FTPointsY.Clear();

                //标识点在MyModelParam.FTPointsX的起始位置
                int lastIndex = 0;
                // The flat point lists are split per feature exactly as in CreateTemp.
                for (int n = 0; n < modelM; n++)
                {
                    //带区域n的所有点数量
                    int ModelLength = MyModelParam.FTPLength[n];
                    if (n == 0)
                    {
                        lastIndex = 0;
                    }
                    else
                        lastIndex += (int)MyModelParam.FTPLength[n-1];

                    double[] arrX = new double[ModelLength];
                    double[] arrY = new double[ModelLength];

                    for (int j = 0; j < ModelLength; j++)
                    {
                        arrX[j] = MyModelParam.FTPointsX[lastIndex + j];
                        arrY[j] = MyModelParam.FTPointsY[lastIndex + j];
                    }

                    FTPointsX.Add(arrX);
                    FTPointsY.Add(arrY);
                }

                //模板单区域
                HObject[] modelRegions = new HObject[modelM];
                // One region per feature. Any failure stops the build with the region error
                // message.
                for (int n = 0; n < modelM; n++)
                {
                    HOperatorSet.GenEmptyObj(out modelRegions[n]);
                    modelRegions[n].Dispose();
                    if (!MyImagePro.CreatModelRegion((double[])FTPointsX[n], (double[])FTPointsY[n], out modelRegions[n]))
                    {
                        myMsg.Show(MyLangConfig.FMain_GenTemRegionErr, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return false;
                    }
                }

                HObject[] amountModel = new HObject[3];
                for (int n = 0; n < amountModel.Length; n++)
                {
                    // Empty accumulators for Union2, as in CreateTemp.
                    HOperatorSet.GenEmptyObj(out amountModel[n]);
                }

                //当匹配模式为双次双区域时
                if (MyModelParam.MatchMode == 2)
                {
                    //第一次模板设置为第一个特征区域
                    amountModel[0] = modelRegions[0];

                    //根据模板数量多区域合并
                    for (int n = 1; n < modelM; n++)
                    {
                        // Mode 2 groups the features as CreateTemp does. Any mode other than 2 or
                        // 4 leaves the ShapeMatch regions and ModelNums unchanged.
                        HOperatorSet.Union2(modelRegions[n], amountModel[1], out amountModel[1]);
                        modelRegions[n].Dispose();
                    }
                    //多区域合并形状匹配
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[0].m_ModelRegion = amountModel[0];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[1].m_ModelRegion);
                    MyShapeMatchsAll[1].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[1].m_ModelRegion = amountModel[1];
                    MyModelParam.ModelNums = 2;

                }  //当匹配模式为双次三区域时
                else if (MyModelParam.MatchMode == 4)
                {
                    //第一次模板设置为第一个特征区域
                    amountModel[0] = modelRegions[0];
                    //第二次模板
                    for (int n = 1; n < modelM - 1; n++)
                    {
                        // Mode 4 grouping matches CreateTemp: the first feature, the middle union,
                        // and the last feature.
                        HOperatorSet.Union2(modelRegions[n], amountModel[1], out amountModel[1]);
                        modelRegions[n].Dispose();
                    }
                    //第三次模板设置为最后一个特征区域
                    amountModel[2] = modelRegions[modelM - 1];

                    //多区域合并形状匹配
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[0].m_ModelRegion = amountModel[0];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[1].m_ModelRegion);
                    MyShapeMatchsAll[1].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[1].m_ModelRegion = amountModel[1];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[2].m_ModelRegion);
                    MyShapeMatchsAll[2].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[2].m_ModelRegion = amountModel[2];
                    MyModelParam.ModelNums = 3;
                }

                //显示模板的区域
                for (int i = 0; i < MyModelParam.ModelNums; i++)
                {
                    // Of the template borders, only template 0's is drawn, in the same colour
                    // CreateTemp gives it.
                    tempObject.Dispose();
                    HOperatorSet.GenContourRegionXld(MyShapeMatchsAll[i].m_ModelRegion, out tempObject, "border");
                    HXLD tempTem1 = new HXLD(tempObject);
                    tempObject.Dispose();

                    if (MyModelParam.MatchMode == 2)
                    {
                        if (i == 0)
                        {
                            viewController1.addIconicVarColor(tempTem1, "#BFFFFF");
                        }
                    }
                    else if (MyModelParam.MatchMode == 4)
                    {
                        if (i == 0)
                        {
                            viewController1.addIconicVarColor(tempTem1, "#BFFFFF");
                        }
                    }
                }

                tempObject.Dispose();
                HOperatorSet.GenEmptyObj(out tempObject);

                HTuple hv_Row4 = new HTuple();
                HTuple hv_Col4 = new HTuple();

                for (int i = 0; i < MyModelParam.MaxCarveNums; i++)
                {
                    hv_Col4[i] = MyModelParam.CounterPointsX[i];
                    hv_Row4[i] = MyModelParam.CounterPointsY[i];
                }

                tempObject.Dispose();
                HOperatorSet.GenContourPolygonXld(out tempObject, hv_Row4, hv_Col4);
                HXLD tempTemRoot = new HXLD(tempObject);
                tempObject.Dispose();
                viewController1.addIconicVarColor(tempTemRoot, "green");

                HTuple area;
                HTuple areaRow;
                HTuple areaColumn;
                HTuple homMat2DRotate = new HTuple();

                double[] tempRow = new double[modelM];
                double[] tempColumn = new double[modelM];

                // The loop runs for slot 0 only, the one template this method owns.
                for (int i = 0; i < 1; i++)
                {
                    HOperatorSet.AreaCenter(MyShapeMatchsAll[i].m_ModelRegion, out area, out areaRow, out areaColumn);
                    tempRow[i] = areaRow.D;
                    tempColumn[i] = areaColumn.D;

                    MyShapeMatchsAll[i].m_Image.Dispose();
                    HOperatorSet.CopyImage(NewModelHImage, out MyShapeMatchsAll[i].m_Image);

                    if (MyModelParam.MatchType == 1)
                    {
                        try
                        {
                            HOperatorSet.ClearShapeModel(MyShapeMatchsAll[i].hv_ModelId);
                        }
                        catch
                        { }

                        MyShapeMatchsAll[i].hv_ModelId = null;

                        // The shape model uses the second-set thresholds, and its contour is moved
                        // onto the region centre as in CreateTemp.
                        if (MyShapeMatchsAll[i].CreateShapeModel(MyModelParam.LowCon2, MyModelParam.HighCon2, MyModelParam.MinL2))
                        {
                            tempObject.Dispose();
                            HOperatorSet.GetShapeModelContours(out tempObject, MyShapeMatchsAll[i].hv_ModelId, 1);
                            HOperatorSet.HomMat2dIdentity(out homMat2DRotate);
                            HOperatorSet.HomMat2dTranslate(homMat2DRotate, tempRow[i], tempColumn[i], out homMat2DRotate);
                            // A fresh object is assigned and released before AffineTransContourXld
                            // fills the slot through its out parameter.
                            MyModelParam.ho_ContoursAffinTrans[i] = new HObject();
                            MyModelParam.ho_ContoursAffinTrans[i].Dispose();
                            HOperatorSet.AffineTransContourXld(tempObject, out MyModelParam.ho_ContoursAffinTrans[i], homMat2DRotate);
                            HXLD tempContour = new HXLD(MyModelParam.ho_ContoursAffinTrans[i]);

                            viewController1.addIconicVarColor(tempContour, "red");
                            //保存图像轮廓模板
                            if (!MyShapeMatchsAll[i].WriteShapeModel(strPath + "Template\\Model" + ModelWhich.ToString() + i.ToString()))
                            {
                                myMsg.Show(MyLangConfig.FMatchSet_SaveModelFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            }
                        }
                        else
                        {
                            labResultDis.Text = MyLangConfig.FMatchSet_CreateModelFailed;
                            return false;
                        }
                    }
                    else if (MyModelParam.MatchType == 2)
                    {
                        try
                        {
                            HOperatorSet.ClearNccModel(MyShapeMatchsAll[i].hv_ModelId);
                        }
                        catch
                        { }

                        MyShapeMatchsAll[i].hv_ModelId = null;

                        if (MyShapeMatchsAll[i].CreateNCCModel(MyModelParam.MatchAngle))
                        {
                            //保存图像轮廓模板
                            if (!MyShapeMatchsAll[i].WriteNccModel(strPath + "Template\\Model" + ModelWhich.ToString() + i.ToString()))
                            {
                                myMsg.Show(MyLangConfig.FMatchSet_SaveModelFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            }
                        }
                        else
                        {
                            // A failed NCC build here shows a message box instead of setting
                            // labResultDis, so FormClosing does not block on it.
                            myMsg.Show(MyLangConfig.FMatchSet_CreateModelFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            return false;
                        }
                    }
                    tempObject.Dispose();
                    MyShapeMatchsAll[i].m_ModelX = tempColumn[i];
                    MyShapeMatchsAll[i].m_ModelY = tempRow[i];
                    MyShapeMatchsAll[i].m_ModelAngle = 0.0;
                    MyModelParam.ShapeModelX[i] = tempColumn[i];
                    MyModelParam.ShapeModelY[i] = tempRow[i];
                    MyModelParam.ShapeModelAngle[i] = 0.0;
                    MyModelParam.ho_ModelRegions[i] = MyShapeMatchsAll[i].m_ModelRegion;
                    MyShapeMatchsAll[i].m_Image.Dispose();
                }
                viewController1.repaint();
                //在ALLModelParam里对该图像进行更新
                ALLModelParam[ModelWhich] = MyModelParam;
                // Saves the updated list to ModelParam.ymtpl, then notifies the receiver, as in
                // CreateTemp.
                using (FileStream ChekStream = new FileStream(strPath + "Template\\ModelParam.ymtpl", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    BinaryFormatter Formatter = new BinaryFormatter();
                    Formatter.Serialize(ChekStream, ALLModelParam);
                    ChekStream.Flush();
                    ChekStream.Dispose();
                }
                //更新特征参数
                SendMessage(MemRecHandle, WM_ReadMatchParam_EVENTS, 1, 1);

                GC.Collect();

                return true;
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                return false;
            }
        }
                      
        /// <summary>
        /// 获取模板的位置
        /// </summary>
        /// <param name="H_Image"></param>
        /// <param name="OldX"></param>
        /// <param name="OldY"></param>
        /// <param name="OldT"></param>
        /// <param name="Len1"></param>
        /// <param name="Len2"></param>
        /// <param name="NewX"></param>
        /// <param name="NewY"></param>
        /// <param name="NewT"></param>
        /// <returns></returns>
        private bool GetModelXYT(HObject H_Image, double OldX, double OldY, double OldT, double Len1, double Len2, out double NewX,
                                 out double NewY, out double NewT)
        {
            // Finds the pose of a small group of dark blobs inside a rotated rectangle. The
            // rectangle is centred at (OldX, OldY) with angle OldT and half-lengths Len1 and Len2.
            // Every HALCON object is released on both the success path and the error path.
            HObject TempRoi;
            HOperatorSet.GenEmptyObj(out TempRoi);

            HObject TempHOCImage;
            HOperatorSet.GenEmptyObj(out TempHOCImage);

            HObject RegionBinary;
            HOperatorSet.GenEmptyObj(out RegionBinary);

            HObject SelectNG;
            HOperatorSet.GenEmptyObj(out SelectNG);

            HObject SelectOK;
            HOperatorSet.GenEmptyObj(out SelectOK);

            try
            {
                HTuple Area = null, Row = null, Column = null, hv_Indices = null, hv_Index = null;
                HTuple hv_SortedRows = null, hv_SortedCols = null, hv_Phi = null, hv_Phi2 = null, hv_Angle = null,
                    hv_MeanRow = null, hv_MeanCol = null, hv_FirstCol = null, hv_FirstRow = null, hv_SecondCol = null;
                TempRoi.Dispose();

                // With clip_region set to false, a rectangle that reaches past the image border
                // keeps its full shape. The setting is not restored afterwards here.
                HOperatorSet.SetSystem("clip_region", "false");
                // GenRectangle2 takes the row first, so OldY is passed before OldX.
                HOperatorSet.GenRectangle2(out TempRoi, OldY, OldX, OldT, Len1, Len2);
                TempHOCImage.Dispose();
                HOperatorSet.ReduceDomain(H_Image, TempRoi, out TempHOCImage);
                // Writes the cropped image to a file named a15 in the working directory.
                HOperatorSet.WriteImage(TempHOCImage, "bmp", 0, "a15");

                RegionBinary.Dispose();
                // Keeps pixels with gray values from 0 to 100, then splits them into connected
                // blobs.
                HOperatorSet.Threshold(TempHOCImage, out RegionBinary, 0, 100);
                SelectNG.Dispose();
                HOperatorSet.Connection(RegionBinary, out SelectNG);

                SelectOK.Dispose();
                // Keeps blobs with an area of 200 to 1300 pixels, then those with a width of 10 to
                // 50 and a height of 10 to 60.
                HOperatorSet.SelectShape(SelectNG, out SelectOK, "area", "and", 200, 1300);
                //选择矩形
                HOperatorSet.SelectShape(SelectOK, out SelectOK, new HTuple("width").TupleConcat("height"), "and",
                    new HTuple(10).TupleConcat(10), new HTuple(50).TupleConcat(60));
                //获取连通区域中心
                HOperatorSet.AreaCenter(SelectOK, out Area, out Row, out Column);
                //按面积排序
                HOperatorSet.TupleSortIndex(Area, out hv_Indices);

                // TupleSortIndex orders the blobs by ascending area. Rows and columns are rebuilt
                // in that order, with the smallest blob first.
                hv_SortedRows = new HTuple();
                hv_SortedCols = new HTuple();
                HTuple ExpTmpLocalVar_End = new HTuple(Area.TupleLength()) - 1;
                HTuple ExpTmpLocalVar_Step = new HTuple(1);

                // HDevelop-style loop that runs hv_Index from 0 to the blob count minus 1.
                for (hv_Index = 0; hv_Index.Continue(ExpTmpLocalVar_End, ExpTmpLocalVar_Step); hv_Index = hv_Index.TupleAdd(ExpTmpLocalVar_Step))
                {
                    if (hv_SortedRows == null)
                        hv_SortedRows = new HTuple();
                    hv_SortedRows[hv_Index] = Row.TupleSelect(hv_Indices.TupleSelect(hv_Index));
                    if (hv_SortedCols == null)
                        hv_SortedCols = new HTuple();
                    hv_SortedCols[hv_Index] = Column.TupleSelect(hv_Indices.TupleSelect(hv_Index));
                }

                // The two smallest blobs are averaged into a first point, and the third and fourth
                // into a second. At least four blobs are therefore needed. AngleLx gives the angle
                // of the line from the second point to the first, measured against the horizontal
                // axis.
                hv_FirstCol = (hv_SortedCols[0] + hv_SortedCols[1]) / 2;
                hv_FirstRow = (hv_SortedRows[0] + hv_SortedRows[1]) / 2;
                hv_SecondCol = (hv_SortedCols[2] + hv_SortedCols[3]) / 2;
                HOperatorSet.AngleLx((hv_SortedRows[2] + hv_SortedRows[3]) / 2, hv_SecondCol, hv_FirstRow, hv_FirstCol, out hv_Phi);
                HOperatorSet.AngleLx(hv_SortedRows.TupleSelect(2), hv_SortedCols.TupleSelect(2), hv_SortedRows.TupleSelect(3), hv_SortedCols.TupleSelect(3), out hv_Phi2);
                hv_Angle = hv_Phi;
                // The returned position is the mean of all blob centres, not the centre of the two
                // pairs.
                HOperatorSet.TupleMean(hv_SortedRows, out hv_MeanRow);
                HOperatorSet.TupleMean(hv_SortedCols, out hv_MeanCol);
 
                TempRoi.Dispose();
                TempHOCImage.Dispose();
                RegionBinary.Dispose();
                SelectNG.Dispose();
                SelectOK.Dispose();

                NewX = hv_MeanCol.D;
                NewY = hv_MeanRow.D;
                NewT = hv_Angle.D;

                GC.Collect();
                return true;
            }
            catch (Exception ex)
            {
                // On any error the objects are released, the message is shown, and all three
                // outputs are zero with a false result.
                TempRoi.Dispose();
                TempHOCImage.Dispose();
                RegionBinary.Dispose();
                SelectNG.Dispose();
                SelectOK.Dispose();
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                NewX = 0;
                NewY = 0;
                NewT = 0;
                return false;
            }
        }

        /// <summary>
        /// 线程处理
        /// </summary>
        private void CreateTempRunning()
        {
            // Template worker loop. It checks the rebuild flag every 500 ms for as long as the
            // thread lives.
            while (true)
            {
                if (IsReCreateTemp)
                {
                    // The flag is cleared before the build. A control change made during a long
                    // build sets it again and causes one more pass.
                    IsReCreateTemp = false;
                    // The Match button stays disabled during the rebuild, so a match cannot start
                    // against half-built templates.
                    Match.Enabled = false;
                    try
                    {
                        // SaveParameter runs first so MyModelParam holds the current control
                        // values before any template is built from it.
                        SaveParameter();
                        // The second template is built before CreateTemp, which leaves slot 0
                        // alone for shape matching in modes 2 and 4.
                        if (IsReCreateTemp2)
                        {
                            IsReCreateTemp2 = false;
                            CreateTemp2();
                        }
                        CreateTemp();

                        // When mode 2 or 4 is selected and the second-settings box is checked,
                        // slot 0 is rebuilt once more with the second parameter set after
                        // CreateTemp.
                        if (radioButton2.Checked || radioButton4.Checked)
                        {
                            if (checkSecSetting.Checked)
                            {
                                CreateTemp2();
                            }
                        }
                    }
                    catch
                    { }
                    // Re-enabled even after a failed build. Failures show up through the result
                    // label or a message box.
                    Match.Enabled = true;
                }
                Thread.Sleep(500);
            }
        }
        #endregion

        #region 匹配步骤
        /// <summary>
        /// Match worker loop. It checks IsMatchStart every 300 ms. Each run sends one request to
        /// the receiver, waits for its reply, then draws the returned contours and scores.
        /// </summary>
        private void MatchRunning()
        {
            while (true)
            {
                if (IsMatchStart)
                {
                    // Invoke blocks until the UI thread has applied the change, so the button is
                    // disabled before any work starts.
                    this.Invoke(new Action(() => { Match.Enabled = false; }));
                    this.Invoke(new Action(()=> {labResultDis.Text = ""; }));
                    try
                    {
                        ClearMessage();                      
                        viewController1.clearList();
                        // The match image is shown alone before results arrive, and the earlier
                        // overlays are removed.
                        viewController1.addIconicVar(MatchHImage);
                        viewController1.repaint();

                        //匹配轮廓
                        ArrayList TempMatchScore1 = new ArrayList();
                        ArrayList TempMatchX1 = new ArrayList();
                        ArrayList TempMatchY1 = new ArrayList();
                        int SingleMatchNums = 0;

                        // The request is the model count list, serialized as XML.
                        SerialMatchCounts TempMatchObject = new SerialMatchCounts();
                        TempMatchObject.ModelMatchCounts = InputModelCount;
                        XmlSerializer xs = new XmlSerializer(typeof(SerialMatchCounts));

                        //匹配事件
                        SerbyteData = new Byte[0];
                        using (MemoryStream ms = new MemoryStream())
                        {
                            try
                            {
                                //将对象序列化输出到内存流中
                                xs.Serialize(ms, TempMatchObject);
                                SerbyteData = ms.ToArray();

                                // The request bytes go to offset 0 of the shared block. If
                                // serialization fails, SerbyteData stays empty and a zero length
                                // is sent.
                                MemMatch.Write(SerbyteData, 0, SerbyteData.Length);
                                ms.Dispose();
                                ms.Close();
                            }
                            catch (Exception)
                            {
                                myMsg.Show(MyLangConfig.FMatchSet_SerialFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            }
                        }

                        // wParam carries the request length and lParam this form's handle, so the
                        // receiver knows how much to read and where to reply.
                        SendMessage(MemRecHandle, WM_Match_EVENTS, SerbyteData.Length, FrmMatchSettingHandle);
                        //检查内存对象接收方是否已经准备好
                        if (!MatchOver.WaitOne(25000))
                        {
                            //杀死接收方进程
                            if ((IntPtr)FindWindow(null, "FrmShapeMatch") != IntPtr.Zero)
                            {
                                // After 25 s without a reply, the receiver is considered stuck. If
                                // its window still exists, its process is found by name, or the
                                // stored Process is used instead, and it is killed if still
                                // running.
                                System.Diagnostics.Process[] myprocess = System.Diagnostics.Process.GetProcessesByName("YMMemoryReceive");
                                System.Diagnostics.Process Mymyprocess = myprocess.Length > 0 ? myprocess[0] : MemoryReceive;
                                if (Mymyprocess != null && !Mymyprocess.HasExited)
                                {
                                    Mymyprocess.Kill();
                                }
                            }
                            Thread.Sleep(200);
                            // The receiver executable is started again from strPath with a hidden
                            // window.
                            System.Diagnostics.Process MemoryProcess = new System.Diagnostics.Process();
                            MemoryProcess.StartInfo.FileName = "YMMemoryReceive.exe";
                            MemoryProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                            MemoryProcess.StartInfo.WorkingDirectory = strPath;
                            MemoryProcess.Start();
                            // Polls for the receiver's window up to 51 times, 100 ms apart, which
                            // allows about five seconds.
                            int k = 0;
                            do
                            {
                                k++;
                                MemRecHandle = (IntPtr)FindWindow(null, "FrmShapeMatch");
                                if (MemRecHandle != IntPtr.Zero)
                                {
                                    break;
                                }
                                Thread.Sleep(100);
                            }
                            while (k <= 50);

                            // If no window appears, the operator is told. The two messages below
                            // are then sent to a zero handle.
                            if (MemRecHandle == IntPtr.Zero)
                            {
                                myMsg.Show(MyLangConfig.FMatchSet_MemoryReceiveFailed, MsgOK, MyLangConfig.FMsg_OKButton,
                                  MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            }
                            // The new receiver is sent the image and parameter-reload messages,
                            // matching what the Load handler and the template builds send.
                            SendMessage(MemRecHandle, WM_SendImage, 1, 1);
                            SendMessage(MemRecHandle, WM_ReadMatchParam_EVENTS, 1, 1);

                            myMsg.Show(MyLangConfig.FMatchSet_MatchReturnFailed, MsgOK, MyLangConfig.FMsg_OKButton,
                                      MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            // The event is reset on both paths, so the next request waits for a
                            // fresh reply rather than passing through at once.
                            MatchOver.Reset();
                        }
                        else
                        {
                            //读出匹配结果
                            MatchOver.Reset();
                            // Exactly the number of bytes announced in the reply's LParam is read
                            // from the result block.
                            Byte[] tempByte = new Byte[MatchResByteLen];
                            MemMatchRes.Read(ref tempByte, 0, MatchResByteLen);

                            SerialMatchResultALL newSerialMatchResult = new SerialMatchResultALL();
                            XmlSerializer xsNew = new XmlSerializer(typeof(SerialMatchResultALL));
                            bool IsDeserialOK = true;
                            using (MemoryStream ms = new MemoryStream(tempByte))
                            {
                                try
                                {
                                    // A failed deserialization shows a message and skips drawing.
                                    // The count label below then shows 0.
                                    newSerialMatchResult = (SerialMatchResultALL)xsNew.Deserialize(ms);
                                }
                                catch (Exception)
                                {
                                    myMsg.Show(MyLangConfig.FMatchSet_MatchDeserialFailed, MsgOK, MyLangConfig.FMsg_OKButton,
                                        MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                    IsDeserialOK = false;
                                }
                            }

                            if (IsDeserialOK)
                            {
                                ArrayList MatchCountsX = new ArrayList();
                                ArrayList MatchCountsY = new ArrayList();

                                MatchCountsX.Clear();
                                MatchCountsY.Clear();

                                // Contour points for all matches arrive back to back, and
                                // EachCountLenth gives each match's count. With counts 12, 12 and
                                // 12, the matches start at 0, 12 and 24.
                                int lastIndex = 0;
                                for (int n = 0; n < newSerialMatchResult.AllMatchNums; n++)
                                {
                                    int CountLenth = (int)newSerialMatchResult.EachCountLenth[n];
                                    if(n == 0)
                                    {
                                        lastIndex = 0;
                                    }
                                    else
                                        lastIndex += (int)newSerialMatchResult.EachCountLenth[n-1];

                                    double[] tempX = new double[CountLenth];
                                    double[] tempY = new double[CountLenth];

                                    for (int j = 0; j < CountLenth; j++)
                                    {
                                        tempX[j] = newSerialMatchResult.AllMatchCounsPX[lastIndex + j];
                                        tempY[j] = newSerialMatchResult.AllMatchCounsPY[lastIndex + j];
                                    }
                                    //匹配结果区域偏移
                                    ReslutRegionOff(ref tempX, ref tempY);

                                    // Each match's contour has already been shifted by
                                    // ReslutRegionOff before it is stored here.
                                    MatchCountsX.Add(tempX);
                                    MatchCountsY.Add(tempY);
                                }

                                // The scores are handed to DisplayString as they are, one per
                                // match in the same order as the contours.
                                TempMatchScore1 = newSerialMatchResult.AllMatchScores;
                                SingleMatchNums = newSerialMatchResult.AllMatchNums;
                            
                                //匹配结果
                                if(SingleMatchNums>0)
                                {
                                    HObject MatchObject;
                                    HOperatorSet.GenEmptyObj(out MatchObject);
                                    HObject MatchPoint;
                                    HOperatorSet.GenEmptyObj(out MatchPoint);
                                    HTuple MatchArea;
                                    HTuple MatchRow;
                                    HTuple MatchCol;

                                    //写入匹配结果
                                    float[] MatchPointsX = new float[SingleMatchNums];
                                    float[] MatchPointsY = new float[SingleMatchNums];
                                    double[] MatchPointsWidth = new double[SingleMatchNums];
                                    double[] MatchPointsHeight = new double[SingleMatchNums];

                                    // Result objects from the previous match are released before
                                    // new ones are built.
                                    if (H_ShowImage != null)
                                    {
                                        H_ShowImage.Dispose();
                                    }

                                    if (MatchPoints != null)
                                    {
                                        MatchPoints.Dispose();
                                    }
                                    MatchPoints = new HObject();
                                    HOperatorSet.GenEmptyObj(out MatchPoints);

                                    //生成匹配轮廓和中心点
                                    for (int i = 0; i < SingleMatchNums; i++)
                                    {
                                        double[] counterX = (double[])MatchCountsX[i];
                                        double[] counterY = (double[])MatchCountsY[i];

                                        HTuple hv_Row = new HTuple();
                                        HTuple hv_Col = new HTuple();
                                   
                                        // Only the first MaxCarveNums points of each contour form
                                        // the drawn polygon, so every contour must hold at least
                                        // that many.
                                        for (int j = 0; j < MyModelParam.MaxCarveNums; j++)
                                        {
                                            hv_Col[j] = counterX[j];
                                            hv_Row[j] = counterY[j];
                                        }

                                        MatchObject.Dispose();
                                        HOperatorSet.GenContourPolygonXld(out MatchObject, hv_Row, hv_Col);

                                        // The spread of each contour's Y and X values is passed to
                                        // DisplayString, which sizes its font from the first
                                        // match.
                                        MatchPointsWidth[i] = counterY.Max() - counterY.Min();
                                        MatchPointsHeight[i] = counterX.Max() - counterX.Min();

                                        // The polygon's centre is marked with a size-20 cross. The
                                        // cross and the contour are both appended to MatchPoints.
                                        HOperatorSet.AreaCenterPointsXld(MatchObject, out MatchArea, out MatchRow, out MatchCol);
                                        MatchPoint.Dispose();
                                        HOperatorSet.GenCrossContourXld(out MatchPoint, MatchRow, MatchCol, 20, 0);

                                        HXLD tempMatchPoint = new HXLD(MatchPoint);
                                        MatchPoint.Dispose();
                                        HOperatorSet.ConcatObj(MatchPoints, tempMatchPoint, out MatchPoints);

                                        HXLD Temxld = new HXLD(MatchObject);
                                        MatchObject.Dispose();
                                        HOperatorSet.ConcatObj(MatchPoints, Temxld, out MatchPoints);                    

                                        // Centres are stored as floats because GDI+ places the
                                        // text labels at these points.
                                        MatchPointsX[i] = MatchCol.ToFArr()[0];
                                        MatchPointsY[i] = MatchRow.ToFArr()[0];                                   
                                    }

                                    try
                                    {
                                        // Drawing the labels can fail, for example when the JPEG
                                        // is missing. That failure is only logged, and the count
                                        // is still shown.
                                        DisplayString(MatchPointsX, MatchPointsY, MatchPointsWidth, MatchPointsHeight, TempMatchScore1);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Instance.WriteException(ex, "显示匹配结果失败！");
                                    }
                                
                                    viewController1.repaint();

                                    // Per-run lists are cleared once the results have been
                                    // displayed.
                                    TempMatchX1.Clear();
                                    TempMatchY1.Clear();
                                    TempMatchScore1.Clear();
                                    MatchCountsX.Clear();
                                    MatchCountsY.Clear();
                                }
                            }
                        }
                        // The count label is updated even when there are no matches or the
                        // receiver timed out, in which case it shows 0.
                        this.Invoke(new Action(()=> {labResultDis.Text = MyLangConfig.FMatchSet_MatchNum + SingleMatchNums; }));
                        GC.Collect();

                    }
                    catch (Exception ex)
                    {
                        // Any other error is shown to the operator and also logged.
                        myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                        Logger.Instance.WriteException(ex, "123");
                    }
                    // The flag is cleared after every attempt, successful or not, so Match_Click
                    // and FormClosing accept requests again.
                    IsMatchStart = false;

                    // Resets zoom and pan, so the result is shown at the fitted view.
                    viewController1.setViewState(InteractiveROI.HWndCtrl.MODE_VIEW_NONE);
                    viewController1.resetWindow();
                    viewController1.repaint();
                    this.Invoke(new Action(()=> {Match.Enabled = true; }));
                }
                Thread.Sleep(300);
            }
        }

        /// <summary>
        /// 对匹配结果坐标进行偏移
        /// </summary>
        /// <param name="SingleCountX"></param>
        /// <param name="SingleCountY"></param>
        private void ReslutRegionOff(ref double[] SingleCountX, ref double[] SingleCountY)
        {
            // Shifts one contour by a per-cell offset from Config. The C_RegionX and C_RegionY
            // ranges are cut into 4 column bands and 3 row bands, which gives 12 cells numbered
            // column band times 3 plus row band. All comparisons are strict, so a centre exactly
            // on a band edge, or outside the ranges, gets no shift.
            if (Config.C_IsRegionOff)
            {
                HObject tempObject;
                HOperatorSet.GenEmptyObj(out tempObject);
                tempObject.Dispose();
                // The contour is built with Y as rows and X as columns, so its centre can be
                // located.
                HOperatorSet.GenContourPolygonXld(out tempObject, SingleCountY, SingleCountX);

                HTuple AreaRow;
                HTuple ho_RegionAffineTrans;
                HTuple area;
                // AreaCenterPointsXld returns the centre row in AreaRow and the centre column in
                // ho_RegionAffineTrans.
                HOperatorSet.AreaCenterPointsXld(tempObject, out area, out AreaRow, out ho_RegionAffineTrans);
                tempObject.Dispose();
                //横向坐标线条
                double hvMin = Config.C_RegionX[0];
                double h1 = Config.C_RegionX[0] + (Config.C_RegionX[1] - Config.C_RegionX[0]) * 0.25;
                double h2 = Config.C_RegionX[0] + (Config.C_RegionX[1] - Config.C_RegionX[0]) * 0.5;
                double h3 = Config.C_RegionX[0] + (Config.C_RegionX[1] - Config.C_RegionX[0]) * 0.75;
                double hvMax = Config.C_RegionX[1];
                //纵向坐标线
                double vMin = Config.C_RegionY[0];
                double v1 = Config.C_RegionY[0] + (Config.C_RegionY[1] - Config.C_RegionY[0]) * 0.3333333333333333;
                double v2 = Config.C_RegionY[0] + (Config.C_RegionY[1] - Config.C_RegionY[0]) * 0.6666666666666666;
                double vMax = Config.C_RegionY[1];
                //检查中心点位置
                if ((ho_RegionAffineTrans.D > hvMin && ho_RegionAffineTrans.D < h1) && (AreaRow.D > vMin && AreaRow.D < v1))
                {
                    // Cell 0 is the first column band and the first row band. Offsets are stored
                    // in scaled units, so they are divided by ScareX and ScareY to get pixels:
                    // C_OFFX 0.5 with ScareX 0.05 moves every point 10 pixels.
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[0] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[0] / ScareY;
                    }

                    // Only the first cell that matches applies, and the method returns right
                    // after.
                    return;
                }
                if ((ho_RegionAffineTrans.D > hvMin && ho_RegionAffineTrans.D < h1) && (AreaRow.D > v1 && AreaRow.D < v2))
                {
                    // Cells 1 and 2 are the middle and last row bands of the first column band.
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[1] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[1] / ScareY;
                    }
                    return;
                }
                if ((ho_RegionAffineTrans.D > hvMin && ho_RegionAffineTrans.D < h1) && (AreaRow.D > v2 && AreaRow.D < vMax))
                {
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[2] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[2] / ScareY;
                    }
                    return;
                }
                if ((ho_RegionAffineTrans.D > h1 && ho_RegionAffineTrans.D < h2) && (AreaRow.D > vMin && AreaRow.D < v1))
                {
                    // The second column band uses cells 3, 4 and 5.
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[3] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[3] / ScareY;
                    }
                    return;
                }
                if ((ho_RegionAffineTrans.D > h1 && ho_RegionAffineTrans.D < h2) && (AreaRow.D > v1 && AreaRow.D < v2))
                {
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[4] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[4] / ScareY;
                    }
                    return;
                }
                if ((ho_RegionAffineTrans.D > h1 && ho_RegionAffineTrans.D < h2) && (AreaRow.D > v2 && AreaRow.D < vMax))
                {
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[5] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[5] / ScareY;
                    }
                    return;
                }
                if ((ho_RegionAffineTrans.D > h2 && ho_RegionAffineTrans.D < h3) && (AreaRow.D > vMin && AreaRow.D < v1))
                {
                    // The third column band uses cells 6 to 8. A centre at column 250 and row 150
                    // in the 400 by 300 example falls in cell 7.
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[6] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[6] / ScareY;
                    }
                    return;
                }
                if ((ho_RegionAffineTrans.D > h2 && ho_RegionAffineTrans.D < h3) && (AreaRow.D > v1 && AreaRow.D < v2))
                {
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[7] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[7] / ScareY;
                    }
                    return;
                }
                if ((ho_RegionAffineTrans.D > h2 && ho_RegionAffineTrans.D < h3) && (AreaRow.D > v2 && AreaRow.D < vMax))
                {
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[8] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[8] / ScareY;
                    }
                    return;
                }
                if ((ho_RegionAffineTrans.D > h3 && ho_RegionAffineTrans.D < hvMax) && (AreaRow.D > vMin && AreaRow.D < v1))
                {
                    // The last column band uses cells 9 to 11.
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[9] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[9] / ScareY;
                    }
                    return;
                }
                if ((ho_RegionAffineTrans.D > h3 && ho_RegionAffineTrans.D < hvMax) && (AreaRow.D > v1 && AreaRow.D < v2))
                {
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[10] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[10] / ScareY;
                    }
                    return;
                }
                if ((ho_RegionAffineTrans.D > h3 && ho_RegionAffineTrans.D < hvMax) && (AreaRow.D > v2 && AreaRow.D < vMax))
                {
                    // Cell 11 is the last test, so it needs no early return.
                    for (int n = 0; n < SingleCountX.Length; n++)
                    {
                        SingleCountX[n] += Config.C_OFFX[11] / ScareX;
                        SingleCountY[n] += Config.C_OFFY[11] / ScareY;
                    }

                }
            }
        }

        /// <summary>
        /// 显示匹配结果
        /// </summary>
        /// <param name="ModelPointX"></param>
        /// <param name="ModelPointY"></param>
        /// <param name="XLD_Width"></param>
        /// <param name="XLD_Height"></param>
        /// <param name="SingleMatchScores"></param>
        public void DisplayString(float[] ModelPointX, float[] ModelPointY,double [] XLD_Width,Double[] XLD_Height, ArrayList SingleMatchScores)
        {
            // Draws a "NO" number and score above each match on the saved match JPEG using GDI+,
            // saves the result as NewMatchHImage, reloads it into HALCON, and shows it with the
            // MatchPoints crosses and contours.
            try
            {
                float fntHeight;
                Color color = Color.Blue;

                // Font size comes from the first match's spans. With spans of 300 and 240 and a
                // Zoomfactor of 5, the average 270 becomes 54 displayed pixels, and a third of
                // that gives a size of 18.
                fntHeight = (float)((XLD_Width[0] + XLD_Height[0]) / (2 * Zoomfactor));
                fntHeight = fntHeight / 3;

                //读取匹配原灰度图像
                Bitmap graph = new Bitmap(strPath + "VisionPic/MatchHImage.jpg");

                // Reads the dimensions of the saved match JPEG that the constructor or OpenFileDia
                // wrote.
                int bmpWidth = graph.Width;
                int bmpHeight = graph.Height;
                HObject temp;
                HXLD temp1;

                // Graphics.FromImage throws for indexed pixel formats, so an image in one of the
                // listed formats is first copied onto a 24-bit RGB bitmap of the same size.
                if (IsPixelFormatIndexed(graph.PixelFormat))
                {
                    Bitmap bmp = new Bitmap(bmpWidth, bmpHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        Rectangle srcArea = new Rectangle(0, 0, graph.Width, graph.Height);
                        Rectangle dstArea = new Rectangle(0, 0, graph.Width, graph.Height);
                        GC.Collect();
                        g.DrawImage(graph, srcArea, dstArea, GraphicsUnit.Pixel);

                        // The font and brush are shared by every label in this pass.
                        Font fnt = new Font("Microsoft Sans Serif", fntHeight);
                        SolidBrush fntBrush = new SolidBrush(color);

                        // One label per score, reading "NO", the index plus one, a colon and the
                        // score's text. It is centred horizontally on the match centre, with its
                        // top edge at the centre row.
                        for (int i = 0; i < SingleMatchScores.Count; i++)
                        {
                            string intTemp = (i + 1).ToString();
                            string strTemp = "NO" + intTemp + ":" + SingleMatchScores[i];

                            SizeF strSize = g.MeasureString(strTemp, fnt);

                            Rectangle rt = new Rectangle((int)(ModelPointX[i] - strSize.Width / 2), (int)ModelPointY[i],
                                (int)strSize.Width, (int)strSize.Height);
                            g.DrawString(strTemp, fnt, fntBrush, new PointF(ModelPointX[i] - strSize.Width / 2, ModelPointY[i]));
                        }

                        // The labelled copy is saved under a new name, so the plain match JPEG
                        // stays available for the next run.
                        bmp.Save(strPath + "VisionPic/NewMatchHImage.jpg");

                        bmp.Dispose();
                        g.Dispose();
                    }
                }
                else
                {
                    // A non-indexed image is drawn on directly and saved under the new name.
                    Graphics g = Graphics.FromImage(graph);
                    Font fnt = new Font("Microsoft Sans Serif", fntHeight);
                    SolidBrush fntBrush = new SolidBrush(color);

                    for (int i = 0; i < SingleMatchScores.Count; i++)
                    {
                        string intTemp = (i + 1).ToString();
                        string strTemp = "NO" + intTemp + ":" + SingleMatchScores[i];

                        SizeF strSize = g.MeasureString(strTemp, fnt);

                        Rectangle rt = new Rectangle((int)(ModelPointX[i] - strSize.Width / 2), (int)ModelPointY[i],
                            (int)strSize.Width, (int)strSize.Height);
                        g.DrawString(strTemp, fnt, fntBrush, new PointF(ModelPointX[i] - strSize.Width / 2, ModelPointY[i]));
                    }

                    graph.Save(strPath + "VisionPic/NewMatchHImage.jpg");

                    graph.Dispose();
                    g.Dispose();
                }

                HOperatorSet.GenEmptyObj(out temp);
                temp.Dispose();
                // Reads the labelled JPEG back into HALCON so it can replace the view contents.
                HOperatorSet.ReadImage(out temp, strPath + "VisionPic\\NewMatchHImage");

                // The view is cleared and then shows only the labelled image and the crosses and
                // contours collected in MatchPoints.
                viewController1.clearList();
                
                H_ShowImage = new HImage(temp);

                temp1 = new HXLD(MatchPoints);

                viewController1.addIconicVar(H_ShowImage);
                viewController1.addIconicVar(temp1);

                temp.Dispose();
                MatchPoints.Dispose();   
                GC.Collect();
            }
            catch (Exception ex)
            {
                // Any failure in this method is shown in a message box instead of being passed on.
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
        }
#endregion

        #region 判断图片格式
        //检查图像格式是否为索引
        private bool IsPixelFormatIndexed(System.Drawing.Imaging.PixelFormat ImgPixelFormat)
        {
            // Returns true when the format appears anywhere in indexedPixelFroats. Only
            // DisplayString uses it, to choose the copy-first drawing path.
            foreach (System.Drawing.Imaging.PixelFormat PixFormat in indexedPixelFroats)
            {
                if (PixFormat.Equals(ImgPixelFormat))
                {
                    return true;
                }
            }
            return false;
        }

        //索引像素格式
        static System.Drawing.Imaging.PixelFormat[] indexedPixelFroats = {
         System.Drawing.Imaging.PixelFormat.Undefined,System.Drawing.Imaging.PixelFormat.Undefined,
         System.Drawing.Imaging.PixelFormat.Format16bppArgb1555,System.Drawing.Imaging.PixelFormat.Format1bppIndexed,
         System.Drawing.Imaging.PixelFormat.Format4bppIndexed,System.Drawing.Imaging.PixelFormat.Format8bppIndexed
         };
        #endregion

        #region 窗体按钮相关事件

        /// <summary>
        /// 匹配按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Match_Click(object sender, EventArgs e)
        {
            // A match needs a loaded match image and a model record. With no record, the click
            // does nothing.
            if (MatchHImage.IsInitialized() == false)
            {                
                labResultDis.Text = MyLangConfig.FMatchSet_NoMatchPic;
                return;
            }
            else if (MyModelParam == null)
            {
                return;
            }
            // A click while a match is still running shows the wait message and does not queue a
            // second request.
            if(IsMatchStart == true)
            {
                myMsg.Show(MyLangConfig.FMatchSet_WaitMatching, MsgOK, MyLangConfig.FMsg_OKButton,
                        MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                return;
            }
            // Parameters are saved first, so the worker and the receiver use the values currently
            // in the controls. The worker picks up the flag within 300 ms.
            SaveParameter();
            IsMatchStart = true;
            
        }

        /// <summary>
        /// 清除显示信息
        /// </summary>
        private void ClearMessage()
        {
            // Each label is cleared through Invoke, so CreateTemp and MatchRunning can call this
            // from their worker threads.
            this.Invoke(new Action(()=>{lab1.Text = ""; }));
            this.Invoke(new Action(()=> {lab2.Text = ""; }));
            this.Invoke(new Action(()=> {lab3.Text = ""; }));
            this.Invoke(new Action(()=> {lab4.Text = ""; }));
            this.Invoke(new Action(()=> {lab5.Text = ""; }));
            this.Invoke(new Action(()=> {lab6.Text = ""; }));
            this.Invoke(new Action(()=> {lab7.Text = ""; }));
            this.Invoke(new Action(()=> {lab8.Text = ""; }));
            this.Invoke(new Action(()=> {lab9.Text = ""; }));
            this.Invoke(new Action(()=> {lab10.Text = ""; }));
            this.Invoke(new Action(()=> {lab11.Text = ""; }));
            this.Invoke(new Action(()=> {lab12.Text = ""; }));
            this.Invoke(new Action(()=> {lab13.Text = ""; }));
            this.Invoke(new Action(()=> {lab14.Text = ""; }));
            this.Invoke(new Action(()=> {lab15.Text = ""; }));
            this.Invoke(new Action(()=> {lab16.Text = ""; }));
            this.Invoke(new Action(()=> {lab17.Text = ""; }));
            this.Invoke(new Action(()=> {lab18.Text = ""; }));
            this.Invoke(new Action(()=> {lab19.Text = ""; }));
            this.Invoke(new Action(()=> {lab20.Text = ""; }));
        }

        /// <summary>
        /// 在新建图像上标出信息
        /// </summary>
        /// <param name="i"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Mes"></param>
        private void DisplayMessage(int i, double X, double Y, string Mes)
        {
            // Positions label i (0 to 19) relative to viewPort1's location, 25 pixels left of the
            // point and 10 below it. With the viewport at (67, 0) and a point at (300, 200), the
            // label lands at (342, 210). Any other index changes nothing.
            int PointX = 0;
            int PointY = 0;
            Point tempPoint = viewPort1.Location;
            PointX = tempPoint.X + (int)(X) - 25;
            PointY = tempPoint.Y + (int)(Y) + 10;
            switch (i)
            {
                case 0:
                    this.Invoke(new Action(()=> { lab1.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(()=> 
                    { lab1.Text = Mes; }));
                    break;
                case 1:
                    this.Invoke(new Action(() => { lab2.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab2.Text = Mes; }));
                    break;
                case 2:
                    this.Invoke(new Action(() => { lab3.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab3.Text = Mes; }));
                    break;
                case 3:
                    this.Invoke(new Action(() => { lab4.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab4.Text = Mes; }));
                    break;
                case 4:
                    this.Invoke(new Action(() => { lab5.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab5.Text = Mes; }));
                    break;
                case 5:
                    this.Invoke(new Action(() => { lab6.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab6.Text = Mes; }));
                    break;
                case 6:
                    this.Invoke(new Action(() => { lab7.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab7.Text = Mes; }));
                    break;
                case 7:
                    this.Invoke(new Action(() => { lab8.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab8.Text = Mes; }));
                    break;
                case 8:
                    this.Invoke(new Action(() => { lab9.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab9.Text = Mes; }));
                    break;
                case 9:
                    this.Invoke(new Action(() => { lab10.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab10.Text = Mes; }));
                    break;
                case 10:
                    this.Invoke(new Action(() => { lab11.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab11.Text = Mes; }));
                    break;
                case 11:
                    this.Invoke(new Action(() => { lab12.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab12.Text = Mes; }));
                    break;
                case 12:
                    this.Invoke(new Action(() => { lab13.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab13.Text = Mes; }));
                    break;
                case 13:
                    this.Invoke(new Action(() => { lab14.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab14.Text = Mes; }));
                    break;
                case 14:
                    this.Invoke(new Action(() => { lab15.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab15.Text = Mes; }));
                    break;
                case 15:
                    this.Invoke(new Action(() => { lab16.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab16.Text = Mes; }));
                    break;
                case 16:
                    this.Invoke(new Action(() => { lab17.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab17.Text = Mes; }));
                    break;
                case 17:
                    this.Invoke(new Action(() => { lab18.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab18.Text = Mes; }));
                    break;
                case 18:
                    this.Invoke(new Action(() => { lab19.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab19.Text = Mes; }));
                    break;
                case 19:
                    this.Invoke(new Action(() => { lab20.Location = new System.Drawing.Point(PointX, PointY); }));
                    this.Invoke(new Action(() =>
                    { lab20.Text = Mes; }));
                    break;
            }
        }

        /// <summary>
        /// 清除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearResult_Click(object sender, EventArgs e)
        {
            // Restores the untouched model image and releases the last match result objects.
            // Without a model record it does nothing.
            if (MyModelParam != null)
            {
                ClearMessage();
                viewController1.clearList();
                viewController1.addIconicVar(OldModelHImage);
                viewController1.repaint();

                if (H_ShowImage != null)
                {
                    H_ShowImage.Dispose();
                }
                if (MatchPoints != null)
                {
                    MatchPoints.Dispose();
                }
            }        
        }

        /// <summary>
        /// 滚动条滚动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tBarSmooth_Scroll(object sender, EventArgs e)
        {
            try
            {
                // Shared handler for all eight preprocessing and contrast trackbars, which tells
                // them apart by Name. It copies the trackbar value into the matching numeric box.
                TrackBar tempT = (TrackBar)sender;

                if (tempT.Name == tBarSmooth.Name)
                {
                    numSmooth.Value = (decimal)tBarSmooth.Value;
                }
                else if (tempT.Name == tBarContrast.Name)
                {
                    numContrast.Value = (decimal)tBarContrast.Value;
                }
                else if (tempT.Name == tBarWidth.Name)
                {
                    numWidth.Value = (decimal)tBarWidth.Value;
                }
                else if (tempT.Name == tBarHeight.Name)
                {
                    numHeight.Value = (decimal)tBarHeight.Value;
                }
                else if (tempT.Name == tBarAmbiguity.Name)
                {
                    numAmbiguity.Value = (decimal)tBarAmbiguity.Value;
                }
                else if (tempT.Name == tBarLowCon.Name)
                {
                    // The low contrast must stay below the high one. Dragging low to 60 while high
                    // is 60 raises high to 61.
                    numLowCon.Value = (decimal)tBarLowCon.Value;
                    if (numLowCon.Value >= numHighCon.Value)
                    {
                        numHighCon.Value = (decimal)(numLowCon.Value + 1);
                    }
                }
                else if (tempT.Name == tBarHighCon.Name)
                {
                    // Dragging high down to 35 while low is 35 lowers low to 34.
                    numHighCon.Value = (decimal)tBarHighCon.Value;
                    if (numLowCon.Value >= numHighCon.Value)
                    {
                        numLowCon.Value = (decimal)(numHighCon.Value - (decimal)1);
                    }
                }
                else if (tempT.Name == tBarMinL.Name)
                {
                    numMinL.Value = (decimal)tBarMinL.Value;
                }

                // Any of these changes asks the template worker to rebuild. Setting the numeric
                // box also raises its ValueChanged handler, which sets the same flag.
                IsReCreateTemp = true;
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
        }

        /// <summary>
        /// 滚动条滚动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tBarScore_Scroll(object sender, EventArgs e)
        {
            try
            {
                // Shared handler for the score, angle and greediness trackbars. Greediness runs 0
                // to 10 on the bar and 0.0 to 1.0 in the box, so a bar value of 7 becomes 0.7.
                // These handlers do not request a rebuild.
                TrackBar tempT = (TrackBar)sender;

                if (tempT.Name == tBarScore.Name)
                {
                    numScore.Value = (decimal)tBarScore.Value;
                }
                else if (tempT.Name == tBarAngle.Name)
                {
                    numAngle.Value = (decimal)tBarAngle.Value;
                }
                else if (tempT.Name == tBarGreediness.Name)
                {
                    numGreediness.Value = (decimal)(tBarGreediness.Value * 0.1);
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
        }

        /// <summary>
        /// 数值变化改变滚动条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numSmooth_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Mirrors each numeric box back into its trackbar. A value outside the trackbar's
                // range throws, and the catch shows that as a message.
                NumericUpDown tempN = (NumericUpDown)sender;
                if (tempN.Name == numSmooth.Name)
                {
                    tBarSmooth.Value = (int)numSmooth.Value;
                }
                else if (tempN.Name == numContrast.Name)
                {
                    tBarContrast.Value = (int)numContrast.Value;
                }
                else if (tempN.Name == numWidth.Name)
                {
                    tBarWidth.Value = (int)numWidth.Value;
                }
                else if (tempN.Name == numHeight.Name)
                {
                    tBarHeight.Value = (int)numHeight.Value;
                }
                else if (tempN.Name == numAmbiguity.Name)
                {
                    tBarAmbiguity.Value = (int)numAmbiguity.Value;
                }
                else if (tempN.Name == numLowCon.Name)
                {
                    // Applies the same low-below-high rule as the scroll handler. Changing the
                    // other box raises this handler again for that box.
                    tBarLowCon.Value = (int)numLowCon.Value;
                    if (numLowCon.Value >= numHighCon.Value)
                    {
                        numHighCon.Value = (decimal)(numLowCon.Value + 1);
                    }
                }
                else if (tempN.Name == numHighCon.Name)
                {
                    tBarHighCon.Value = (int)numHighCon.Value;
                    if (numLowCon.Value >= numHighCon.Value)
                    {
                        numLowCon.Value = (decimal)(numHighCon.Value - (decimal)1);
                    }
                }
                else if (tempN.Name == numMinL.Name)
                {
                    tBarMinL.Value = (int)numMinL.Value;
                }

                // A change made by typing also asks the template worker to rebuild.
                IsReCreateTemp = true;  
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
        }

        /// <summary>
        /// 数值变化滚动条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numScore_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Mirrors score, angle and greediness into their trackbars, with greediness
                // multiplied by 10. No rebuild is requested.
                NumericUpDown tempN = (NumericUpDown)sender;
                if (tempN.Name == numScore.Name)
                {
                    tBarScore.Value = (int)numScore.Value;
                }
                else if (tempN.Name == numAngle.Name)
                {
                    tBarAngle.Value = (int)numAngle.Value;
                }
                else if (tempN.Name == numGreediness.Name)
                {
                    tBarGreediness.Value = (int)(numGreediness.Value * 10);
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
        }

        /// <summary>
        /// 读取控件参数
        /// </summary>
        /// <returns></returns>
        private bool ReadParameter()
        {
            // Loads the primary parameter set into the controls, from Config when no model was
            // passed and from MyModelParam otherwise. It then syncs every trackbar with its
            // numeric box.
            try
            {
                if (MyModelParam == null)
                {
                    // Without a record, every value comes from the Config defaults.
                    txtMatchNums.Text = Config.M_MatchAllNums.ToString();

                    numSmooth.Value = Config.M_Smooth;
                    numContrast.Value = Config.M_Contrast;
                    numWidth.Value = Config.M_OverlapWidth;
                    numHeight.Value = Config.M_OverlapHeight;
                    numAmbiguity.Value = Config.M_OverlapAmbiguity;

                    numLowCon.Value = Config.M_LowCon;
                    numHighCon.Value = Config.M_HighCon;
                    numMinL.Value = Config.M_MinL;

                    numScore.Value = Config.M_MatchScore;
                    numAngle.Value = Config.M_MatchAngle;
                    numGreediness.Value = (decimal)Config.M_Greediness;
                    numMIntervalNum.Value = Config.M_IntervalMatchNums;
                    
                    if (Config.M_MatchType == 1)
                    {
                        radioShapeM.Checked = true;
                    }
                    else if (Config.M_MatchType == 2)
                    {
                        radioNCCM.Checked = true;
                    }

                    if (Config.M_MatchMode == 1)
                    {
                        radioButton1.Checked = true;
                    }
                    else if (Config.M_MatchMode == 2)
                    {
                        radioButton2.Checked = true;
                    }
                    else if (Config.M_MatchMode == 3)
                    {
                        radioButton3.Checked = true;
                    }
                    else if (Config.M_MatchMode == 4)
                    {
                        radioButton4.Checked = true;
                    }

                    if (Config.M_ImageProcessMode == 1)
                    {
                        radioSmooth.Checked = true;
                    }
                    else if (Config.M_ImageProcessMode == 2)
                    {
                        radioDilation.Checked = true;
                    }
                    else if (Config.M_ImageProcessMode == 3)
                    {
                        // Mode 3 stands for both kinds of preprocessing: the two radios are
                        // cleared and ChekTogether is checked.
                        radioSmooth.Checked = false;
                        radioDilation.Checked = false;
                        ChekTogether.Checked = true;
                    }

                    if (Config.M_IsChekSecondPos == 1)
                    {
                        ChekSecondPos.Checked = true;
                    }
                    else
                    {
                        ChekSecondPos.Checked = false;
                    }

                    ChekMatchRegion.Checked = Config.M_IsMatchRegion;

                    ChekRouteSetting.Checked = Config.M_IsRouteMatch;
                }
                else
                {
                    // With a record, every value, the model name and the checkboxes come from the
                    // model.
                    txtMatchNums.Text = MyModelParam.MatchAllNums.ToString();

                    numSmooth.Value = MyModelParam.Smooth;
                    numContrast.Value = MyModelParam.Contrast;
                    numWidth.Value = MyModelParam.OverlapWidth;
                    numHeight.Value = MyModelParam.OverlapHeight;
                    numAmbiguity.Value = MyModelParam.OverlapAmbiguity;

                    numLowCon.Value = MyModelParam.LowCon;
                    numHighCon.Value = MyModelParam.HighCon;
                    numMinL.Value = MyModelParam.MinL;

                    numScore.Value = MyModelParam.MatchScore;
                    numAngle.Value = MyModelParam.MatchAngle;
                    numGreediness.Value = (decimal)(MyModelParam.Greediness);

                    numMIntervalNum.Value = MyModelParam.M_IntervalMatchNums;

                    txtModelName.Text = MyModelParam.ModelName;
                    if (MyModelParam.MatchType == 1)
                    {
                        radioShapeM.Checked = true;
                    }
                    else if (MyModelParam.MatchType == 2)
                    {
                        radioNCCM.Checked = true;
                    }
                                        
                    if (MyModelParam.MatchMode == 1)
                    {
                        radioButton1.Checked = true;
                    }
                    else if (MyModelParam.MatchMode == 2)
                    {
                        radioButton2.Checked = true;
                    }
                    else if (MyModelParam.MatchMode == 3)
                    {
                        radioButton3.Checked = true;
                    }
                    else if (MyModelParam.MatchMode == 4)
                    {
                        radioButton4.Checked = true;
                    }

                    if (MyModelParam.ImageProcessMode == 1)
                    {
                        radioSmooth.Checked = true;
                    }
                    else if (MyModelParam.ImageProcessMode == 2)
                    {
                        radioDilation.Checked = true;
                    }
                    else if (MyModelParam.ImageProcessMode == 3)
                    {
                        radioSmooth.Checked = false;
                        radioDilation.Checked = false;
                        ChekTogether.Checked = true;
                    }

                    if (MyModelParam.IsChekSecondPos == 1)
                    {
                        ChekSecondPos.Checked = true;
                    }
                    else
                    {
                        ChekSecondPos.Checked = false;
                    }

                    ChekMatchRegion.Checked = MyModelParam.M_IsMatchRegion;

                    ChekRouteSetting.Checked = MyModelParam.M_IsRouteMatch;
                }

                // Trackbars are set only after all numeric values, since greediness is stored as a
                // fraction and shown on the bar as tenths.
                tBarSmooth.Value = (int)numSmooth.Value;
                tBarContrast.Value = (int)numContrast.Value;
                tBarWidth.Value = (int)numWidth.Value;
                tBarHeight.Value = (int)numHeight.Value;
                tBarAmbiguity.Value = (int)numAmbiguity.Value;

                tBarLowCon.Value = (int)numLowCon.Value;
                tBarHighCon.Value = (int)numHighCon.Value;
                tBarMinL.Value = (int)numMinL.Value;

                tBarScore.Value = (int)numScore.Value;
                tBarAngle.Value = (int)numAngle.Value;
                tBarGreediness.Value = (int)(numGreediness.Value * 10);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 读取控件参数
        /// </summary>
        /// <returns></returns>
        private bool ReadParameter2()
        {
            // Loads the second parameter set (contrast pair, minimum size, score, angle and
            // greediness) into the same controls. Preprocessing values and the preprocessing mode
            // still come from the primary fields.
            try
            {
                if (MyModelParam == null)
                {
                    numSmooth.Value = Config.M_Smooth;
                    numContrast.Value = Config.M_Contrast;
                    numWidth.Value = Config.M_OverlapWidth;
                    numHeight.Value = Config.M_OverlapHeight;
                    numAmbiguity.Value = Config.M_OverlapAmbiguity;

                    numLowCon.Value = Config.M_LowCon2;
                    numHighCon.Value = Config.M_HighCon2;
                    numMinL.Value = Config.M_MinL2;

                    numScore.Value = Config.M_MatchScore2;
                    numAngle.Value = Config.M_MatchAngle2;
                    numGreediness.Value = (decimal)Config.M_Greediness2;
                    
                    if (Config.M_ImageProcessMode == 1)
                    {
                        radioSmooth.Checked = true;
                    }
                    else if (Config.M_ImageProcessMode == 2)
                    {
                        radioDilation.Checked = true;
                    }
                    else if(Config.M_ImageProcessMode == 3)
                    {
                        radioSmooth.Checked = false;
                        radioDilation.Checked = false;
                        ChekTogether.Checked = true;
                    }
                }
                else
                {
                    numSmooth.Value = MyModelParam.Smooth;
                    numContrast.Value = MyModelParam.Contrast;
                    numWidth.Value = MyModelParam.OverlapWidth;
                    numHeight.Value = MyModelParam.OverlapHeight;
                    numAmbiguity.Value = MyModelParam.OverlapAmbiguity;

                    numLowCon.Value = MyModelParam.LowCon2;
                    numHighCon.Value = MyModelParam.HighCon2;
                    numMinL.Value = MyModelParam.MinL2;

                    numScore.Value = MyModelParam.MatchScore2;
                    numAngle.Value = MyModelParam.MatchAngle2;
                    numGreediness.Value = (decimal)MyModelParam.Greediness2;

                    if (MyModelParam.ImageProcessMode == 1)
                    {
                        radioSmooth.Checked = true;
                    }
                    else if (MyModelParam.ImageProcessMode == 2)
                    {
                        radioDilation.Checked = true;
                    }
                    else if (MyModelParam.ImageProcessMode == 3)
                    {
                        radioSmooth.Checked = false;
                        radioDilation.Checked = false;
                        ChekTogether.Checked = true;
                    }
                }

                // Trackbars are synced exactly as in ReadParameter.
                tBarSmooth.Value = (int)numSmooth.Value;
                tBarContrast.Value = (int)numContrast.Value;
                tBarWidth.Value = (int)numWidth.Value;
                tBarHeight.Value = (int)numHeight.Value;
                tBarAmbiguity.Value = (int)numAmbiguity.Value;

                tBarLowCon.Value = (int)numLowCon.Value;
                tBarHighCon.Value = (int)numHighCon.Value;
                tBarMinL.Value = (int)numMinL.Value;

                tBarScore.Value = (int)numScore.Value;
                tBarAngle.Value = (int)numAngle.Value;
                tBarGreediness.Value = (int)(numGreediness.Value * 10);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 保存参数
        /// </summary>
        /// <returns></returns>
        private bool SaveParameter()
        {
            // Copies the control values into Config and, when a model was passed, into
            // MyModelParam. checkSecSetting decides whether they go to the primary fields or to
            // the fields ending in 2. It then writes the INI file and, with a model, the model
            // list file, and notifies the receiver.
            try
            {
                //如果没有传入参数的时候保存匹配参数
                if (MyModelParam == null)
                {
                    if (radioShapeM.Checked)
                    {
                        Config.M_MatchType = 1;
                    }
                    else if (radioNCCM.Checked)
                    {
                        Config.M_MatchType = 2;
                    }

                    if (radioButton1.Checked)
                    {
                        Config.M_MatchMode = 1;
                    }
                    else if (radioButton2.Checked)
                    {
                        Config.M_MatchMode = 2;
                    }
                    else if (radioButton3.Checked)
                    {
                        Config.M_MatchMode = 3;
                    }
                    else if (radioButton4.Checked)
                    {
                        Config.M_MatchMode = 4;
                    }

                    // The preprocessing mode goes to M_ImageProcessMode or M_ImageProcessMode2,
                    // depending on which parameter set is being edited.
                    if (checkSecSetting.Checked == false)
                    {
                        if (radioSmooth.Checked)
                        {
                            Config.M_ImageProcessMode = 1;
                        }
                        else if (radioDilation.Checked)
                        {
                            Config.M_ImageProcessMode = 2;
                        }
                        else if (ChekTogether.Checked)
                        {
                            Config.M_ImageProcessMode = 3;
                        }
                    }
                    else
                    {
                        if (radioSmooth.Checked)
                        {
                            Config.M_ImageProcessMode2 = 1;
                        }
                        else if (radioDilation.Checked)
                        {
                            Config.M_ImageProcessMode2 = 2;
                        }
                        else if (ChekTogether.Checked)
                        {
                            Config.M_ImageProcessMode2 = 3;
                        }
                    }


                    if (ChekSecondPos.Checked)
                    {
                        Config.M_IsChekSecondPos = 1;
                    }
                    else
                    {
                        Config.M_IsChekSecondPos = 0;
                    }

                    if (ChekMatchRegion.Checked)
                    {
                        Config.M_IsMatchRegion = ChekMatchRegion.Checked;
                    }
                    else
                    {
                        Config.M_IsMatchRegion = ChekMatchRegion.Checked;
                    }

                    if (ChekRouteSetting.Checked)
                    {
                        Config.M_IsRouteMatch = ChekRouteSetting.Checked;
                    }
                    else
                    {
                        Config.M_IsRouteMatch = ChekRouteSetting.Checked;
                    }

                }
                else
                {//如果传入参数的时候，保存匹配模板
                    // The same choices are written to both Config and the model record, so the
                    // next form opened without a model starts from them.
                    if (radioShapeM.Checked)
                    {
                        Config.M_MatchType = 1;
                        MyModelParam.MatchType = 1;
                    }
                    else if (radioNCCM.Checked)
                    {
                        Config.M_MatchType = 2;
                        MyModelParam.MatchType = 2;
                    }

                    if (radioButton1.Checked)
                    {
                        Config.M_MatchMode = 1;
                        MyModelParam.MatchMode = 1;
                    }
                    else if (radioButton2.Checked)
                    {
                        Config.M_MatchMode = 2;
                        MyModelParam.MatchMode = 2;
                    }
                    else if (radioButton3.Checked)
                    {
                        Config.M_MatchMode = 3;
                        MyModelParam.MatchMode = 3;
                    }
                    else if (radioButton4.Checked)
                    {
                        Config.M_MatchMode = 4;
                        MyModelParam.MatchMode = 4;
                    }

                    if (ChekSecondPos.Checked)
                    {
                        Config.M_IsChekSecondPos = 1;
                        MyModelParam.IsChekSecondPos = 1;
                    }
                    else
                    {
                        Config.M_IsChekSecondPos = 0;
                        MyModelParam.IsChekSecondPos = 0;
                    }

                    if (ChekMatchRegion.Checked)
                    {
                        Config.M_IsMatchRegion = ChekMatchRegion.Checked;
                        MyModelParam.M_IsMatchRegion = ChekMatchRegion.Checked;
                    }
                    else
                    {
                        Config.M_IsMatchRegion = ChekMatchRegion.Checked;
                        MyModelParam.M_IsMatchRegion = ChekMatchRegion.Checked;
                    }

                    if (ChekRouteSetting.Checked)
                    {
                        Config.M_IsRouteMatch = ChekRouteSetting.Checked;
                        MyModelParam.M_IsRouteMatch = ChekRouteSetting.Checked;
                    }
                    else
                    {
                        Config.M_IsRouteMatch = ChekRouteSetting.Checked;
                        MyModelParam.M_IsRouteMatch = ChekRouteSetting.Checked;
                    }

                    // Convert.ToInt32 throws on non-numeric text. The catch then returns false
                    // after some fields have already been assigned.
                    MyModelParam.MatchAllNums = Convert.ToInt32(txtMatchNums.Text);
                    MyModelParam.ModelName = txtModelName.Text;

                    MyModelParam.M_IntervalMatchNums = (int)numMIntervalNum.Value;

                    // Unchecked, the values go to the record's primary fields. Checked, they go to
                    // the fields ending in 2.
                    if (checkSecSetting.Checked == false)
                    {
                        if (radioSmooth.Checked)
                        {
                            Config.M_ImageProcessMode = 1;
                            MyModelParam.ImageProcessMode = 1;
                        }
                        else if (radioDilation.Checked)
                        {
                            Config.M_ImageProcessMode = 2;
                            MyModelParam.ImageProcessMode = 2;
                        }
                        else if (ChekTogether.Checked)
                        {
                            Config.M_ImageProcessMode = 3;
                            MyModelParam.ImageProcessMode = 3;
                        }

                        MyModelParam.Smooth = (int)numSmooth.Value;
                        MyModelParam.Contrast = (int)numContrast.Value;
                        MyModelParam.OverlapWidth = (int)numWidth.Value;
                        MyModelParam.OverlapHeight = (int)numHeight.Value;
                        MyModelParam.OverlapAmbiguity = (int)numAmbiguity.Value;

                        MyModelParam.LowCon = (int)numLowCon.Value;
                        MyModelParam.HighCon = (int)numHighCon.Value;
                        MyModelParam.MinL = (int)numMinL.Value;

                        MyModelParam.MatchScore = (int)numScore.Value;
                        MyModelParam.MatchAngle = (int)numAngle.Value;
                        MyModelParam.Greediness = (double)numGreediness.Value;
                    }
                    else
                    {
                        if (radioSmooth.Checked)
                        {
                            Config.M_ImageProcessMode2 = 1;
                            MyModelParam.ImageProcessMode2 = 1;
                        }
                        else if (radioDilation.Checked)
                        {
                            Config.M_ImageProcessMode2 = 2;
                            MyModelParam.ImageProcessMode2 = 2;
                        }
                        else if (ChekTogether.Checked)
                        {
                            Config.M_ImageProcessMode2 = 3;
                            MyModelParam.ImageProcessMode2 = 3;
                        }

                        MyModelParam.Smooth2 = (int)numSmooth.Value;
                        MyModelParam.Contrast2 = (int)numContrast.Value;
                        MyModelParam.OverlapWidth2 = (int)numWidth.Value;
                        MyModelParam.OverlapHeight2 = (int)numHeight.Value;
                        MyModelParam.OverlapAmbiguity2 = (int)numAmbiguity.Value;

                        MyModelParam.LowCon2 = (int)numLowCon.Value;
                        MyModelParam.HighCon2 = (int)numHighCon.Value;
                        MyModelParam.MinL2 = (int)numMinL.Value;

                        MyModelParam.MatchScore2 = (int)numScore.Value;
                        MyModelParam.MatchAngle2 = (int)numAngle.Value;
                        MyModelParam.Greediness2 = (double)numGreediness.Value;
                    }                                                         
                }

                // Config gets the same split between primary and second-set fields as the record.
                if (checkSecSetting.Checked == false)
                {
                    Config.M_Smooth = (int)numSmooth.Value;
                    Config.M_Contrast = (int)numContrast.Value;
                    Config.M_OverlapWidth = (int)numWidth.Value;
                    Config.M_OverlapHeight = (int)numHeight.Value;
                    Config.M_OverlapAmbiguity = (int)numAmbiguity.Value;

                    Config.M_LowCon = (int)numLowCon.Value;
                    Config.M_HighCon = (int)numHighCon.Value;
                    Config.M_MinL = (int)numMinL.Value;

                    Config.M_MatchScore = (int)numScore.Value;
                    Config.M_MatchAngle = (int)numAngle.Value;
                    Config.M_Greediness = (double)numGreediness.Value;
                }
                else
                {
                    Config.M_Smooth2 = (int)numSmooth.Value;
                    Config.M_Contrast2 = (int)numContrast.Value;
                    Config.M_OverlapWidth2 = (int)numWidth.Value;
                    Config.M_OverlapHeight2 = (int)numHeight.Value;
                    Config.M_OverlapAmbiguity2 = (int)numAmbiguity.Value;

                    Config.M_LowCon2 = (int)numLowCon.Value;
                    Config.M_HighCon2 = (int)numHighCon.Value;
                    Config.M_MinL2 = (int)numMinL.Value;

                    Config.M_MatchScore2 = (int)numScore.Value;
                    Config.M_MatchAngle2 = (int)numAngle.Value;
                    Config.M_Greediness2 = (double)numGreediness.Value;
                }

                Config.M_MatchAllNums = Convert.ToInt32(txtMatchNums.Text);

                Config.M_IntervalMatchNums = (int)numMIntervalNum.Value;

                // The INI file is written on every save, with or without a model record.
                Config.SaveIniFile();

                // With a record, slot ModelWhich is replaced and the whole list is saved, after
                // which the receiver is told to reload its parameters.
                if (MyModelParam != null)
                {
                    ALLModelParam[ModelWhich] = MyModelParam;
                    using (FileStream ChekStream = new FileStream(strPath + "Template\\ModelParam.ymtpl", FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        BinaryFormatter Formatter = new BinaryFormatter();
                        Formatter.Serialize(ChekStream, ALLModelParam);
                        ChekStream.Flush();
                        ChekStream.Dispose();
                    }
                    //更新特征参数
                    SendMessage(MemRecHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                }


                return true;
            }
            catch (Exception ex)
            {
                // Errors are shown, and callers get false.
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                return false;
            }
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMatchSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while a match is running, so the match worker is never aborted
            // mid-request.
            if(IsMatchStart)
            {
                myMsg.Show(MyLangConfig.FMatchSet_WaitMatching, MsgOK, MyLangConfig.FMsg_OKButton,
                        MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                e.Cancel = true;
                return;
            }
            // Closing is also refused while the label shows the template-creation failure text, so
            // a failed template must be rebuilt before the form can close.
            if (labResultDis.Text == MyLangConfig.FMatchSet_CreateModelFailed) 
            {
                myMsg.Show(MyLangConfig.FMatchSet_ModelFailedNoExit, MsgOK, MyLangConfig.FMsg_OKButton,
                    MyLangConfig.FMsg_CancelButton,MyLangConfig.FMsg_FrmErr);
                e.Cancel = true;
            }
            else
            {
                // Otherwise the parameters are saved, both worker loops are aborted, and the last
                // result objects are released.
                SaveParameter();

                if (MatchThr != null)
                {
                    MatchThr.Abort();
                }

                if (CreateTempThr != null)
                {
                    CreateTempThr.Abort();
                }

                if (H_ShowImage != null)
                {
                    H_ShowImage.Dispose();
                }

                if (MatchPoints != null)
                {
                    MatchPoints.Dispose();
                }
            }

        }
        #endregion

        #region 模板事件

        /// <summary>
        /// 常规模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioSmooth_CheckedChanged(object sender, EventArgs e)
        {
            // Selecting smoothing enables its parameter group and disables the dilation group.
            if (radioSmooth.Checked == true)
            {
                groupSmoothPro.Enabled = true;
                groupGrainPro.Enabled = false;

                if (MyModelParam != null)
                {
                    // With a record and the primary set being edited, mode 1 is stored and the
                    // preview is recomputed at once. With the second set, the current preview is
                    // redrawn unchanged.
                    if(checkSecSetting.Checked == false)
                    {
                        MyModelParam.ImageProcessMode = 1;
                        MyImagePro.ImagePreProcess(MyModelParam.ImageProcessMode, MyModelParam.Smooth, MyModelParam.Contrast, MyModelParam.OverlapWidth, MyModelParam.OverlapHeight,
                                            MyModelParam.OverlapAmbiguity, OldModelHImage, out NewModelHImage);
                    }                
                    viewController1.clearList();
                    HImage tempImage = new HImage(NewModelHImage);
                    viewController1.addIconicVar(tempImage);
                    viewController1.repaint();

                    // Requests a template rebuild for the new preprocessing.
                    IsReCreateTemp = true;  
                }
            }
        }

        /// <summary>
        /// 多粒子模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioDilation_CheckedChanged(object sender, EventArgs e)
        {
            // Dilation mirrors the smoothing handler: mode 2, the dilation group enabled and the
            // smoothing group disabled.
            if (radioDilation.Checked)
            {
                groupSmoothPro.Enabled = false;
                groupGrainPro.Enabled = true;
                if (MyModelParam != null)
                {
                    if(checkSecSetting.Checked == false)
                    {
                        MyModelParam.ImageProcessMode = 2;
                        MyImagePro.ImagePreProcess(MyModelParam.ImageProcessMode, MyModelParam.Smooth, MyModelParam.Contrast, MyModelParam.OverlapWidth, MyModelParam.OverlapHeight,
                                            MyModelParam.OverlapAmbiguity, OldModelHImage, out NewModelHImage);
                    }
                    
                    viewController1.clearList();
                    HImage tempImage = new HImage(NewModelHImage);
                    viewController1.addIconicVar(tempImage);
                    viewController1.repaint();

                    IsReCreateTemp = true;
                }   
            }
        }

        /// <summary>
        /// 勾选是否同时设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChekTogether_CheckedChanged(object sender, EventArgs e)
        {
            // Checking both clears and disables the two radios and enables both parameter groups.
            // Clearing the radios raises their handlers, which do nothing while unchecked.
            if (ChekTogether.Checked == true)
            {
                radioSmooth.Checked = false;
                radioDilation.Checked = false;
                //enabled 失去焦点
                radioSmooth.Enabled = false;
                radioDilation.Enabled = false;
                groupSmoothPro.Enabled = true;
                groupGrainPro.Enabled = true;
                
            }
            else
            {
                // Unchecking falls back to smoothing. Setting radioSmooth raises its handler,
                // which updates the preview and groups.
                radioSmooth.Checked = true;
                radioDilation.Checked = false;
                radioSmooth.Enabled = true;
                radioDilation.Enabled = true;
                groupSmoothPro.Enabled = true;
                groupGrainPro.Enabled = false;
            }

            // Either way, the template worker is asked to rebuild.
            IsReCreateTemp = true;
        }

        /// <summary>
        /// 形状匹配类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioShapeM_CheckedChanged(object sender, EventArgs e)
        {
            // Shape matching enables the contrast and minimum-size group and allows all four
            // modes.
            if (radioShapeM.Checked == true)
            {
                groupModelParam.Enabled = true;
                radioButton1.Enabled = true;
                radioButton2.Enabled = true;
                radioButton3.Enabled = true;
                radioButton4.Enabled = true;

                IsReCreateTemp = true;
            }
        }

        private void radioNCCM_CheckedChanged(object sender, EventArgs e)
        {
            // NCC disables the contrast and minimum-size group, allows only mode 1, and selects
            // it.
            if (radioNCCM.Checked == true)
            {
                groupModelParam.Enabled = false;
                radioButton1.Enabled = true;
                radioButton2.Enabled = false;
                radioButton3.Enabled = false;
                radioButton4.Enabled = false;
                radioButton1.Checked = true;

                IsReCreateTemp = true;
            }
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {

            // Mode 1 has no second parameter set. Unchecking checkSecSetting raises its handler,
            // which reloads the primary values into the controls.
            if (radioButton1.Checked == true)
            {
                checkSecSetting.Enabled = false;
                checkSecSetting.Checked = false;

                if (MyModelParam == null)
                {
                    return;
                }

                // A rebuild is requested only when a model record exists.
                IsReCreateTemp = true;
            }
        }
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // Mode 2 allows editing the second parameter set, which starts unchecked each time.
            if (radioButton2.Checked == true)
            {
                checkSecSetting.Enabled = true;
                checkSecSetting.Checked = false;

                if (MyModelParam == null)
                {
                    return;
                }

                // Mode 2 needs at least two features. With fewer, the selection goes back to mode
                // 1 with a message and a log entry.
                if (MyModelParam.FTCount < 2)
                {
                    radioButton1.Checked = true;
                    radioButton2.Checked = false;
                    myMsg.Show(MyLangConfig.FMain_RLTwoFeature, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    Logger.Instance.WriteLog("模板特征数少于2个", Logger.LogType.Information);
                    return;
                }

                if (MyModelParam == null)
                {
                    if (radioButton1.Checked)
                    {
                        Config.M_MatchMode = 1;
                    }
                    else if (radioButton2.Checked)
                    {
                        Config.M_MatchMode = 2;
                    }
                    else if (radioButton3.Checked)
                    {
                        Config.M_MatchMode = 3;
                    }
                    else if (radioButton4.Checked)
                    {
                        Config.M_MatchMode = 4;
                    }
                }
                else
                {
                    // The chosen mode is written to both Config and the record at once, so
                    // CreateTemp2 and CreateTemp see it before SaveParameter runs.
                    if (radioButton1.Checked)
                    {
                        Config.M_MatchMode = 1;
                        MyModelParam.MatchMode = 1;
                    }
                    else if (radioButton2.Checked)
                    {
                        Config.M_MatchMode = 2;
                        MyModelParam.MatchMode = 2;
                    }
                    else if (radioButton3.Checked)
                    {
                        Config.M_MatchMode = 3;
                        MyModelParam.MatchMode = 3;
                    }
                    else if (radioButton4.Checked)
                    {
                        Config.M_MatchMode = 4;
                        MyModelParam.MatchMode = 4;
                    }
                }
                
                // The second template and a full rebuild are both flagged for the worker, which
                // builds the second template first.
                IsReCreateTemp2 = true;
                IsReCreateTemp = true;
            }
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            // Mode 3 uses no second parameter set, so the checkbox is disabled and cleared.
            if (radioButton3.Checked == true)
            {
                checkSecSetting.Enabled = false;
                checkSecSetting.Checked = false;

                if (MyModelParam == null)
                {
                    return;
                }

                // Mode 3 also needs at least two features, or the selection reverts to mode 1.
                if (MyModelParam.FTCount < 2)
                {
                    radioButton1.Checked = true;
                    radioButton3.Checked = false;
                    myMsg.Show(MyLangConfig.FMain_RLTwoFeature, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    Logger.Instance.WriteLog("模板特征数少于2个", Logger.LogType.Information);
                    return;
                }

                IsReCreateTemp = true;
            }
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on every change of radioButton4, whether it is being checked or unchecked,
            // and enables and clears the second-settings box.
            checkSecSetting.Enabled = true;
            checkSecSetting.Checked = false;
            if (radioButton4.Checked == true)
            {
                
                if (MyModelParam == null)
                {
                    return;
                }

                // Mode 4 needs at least three features: a first, at least one middle and a last.
                if (MyModelParam.FTCount < 3)
                {
                    radioButton1.Checked = true;
                    radioButton4.Checked = false;
                    myMsg.Show(MyLangConfig.FMain_RLAThreeFeature, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    Logger.Instance.WriteLog("模板特征数少于3个", Logger.LogType.Information);
                    return;
                }

                if (MyModelParam == null)
                {
                    if (radioButton1.Checked)
                    {
                        Config.M_MatchMode = 1;
                    }
                    else if (radioButton2.Checked)
                    {
                        Config.M_MatchMode = 2;
                    }
                    else if (radioButton3.Checked)
                    {
                        Config.M_MatchMode = 3;
                    }
                    else if (radioButton4.Checked)
                    {
                        Config.M_MatchMode = 4;
                    }
                }
                else
                {
                    // Stores the mode, then flags both the second template and a full rebuild, as
                    // mode 2 does.
                    if (radioButton1.Checked)
                    {
                        Config.M_MatchMode = 1;
                        MyModelParam.MatchMode = 1;
                    }
                    else if (radioButton2.Checked)
                    {
                        Config.M_MatchMode = 2;
                        MyModelParam.MatchMode = 2;
                    }
                    else if (radioButton3.Checked)
                    {
                        Config.M_MatchMode = 3;
                        MyModelParam.MatchMode = 3;
                    }
                    else if (radioButton4.Checked)
                    {
                        Config.M_MatchMode = 4;
                        MyModelParam.MatchMode = 4;
                    }
                }

                IsReCreateTemp2 = true;
                IsReCreateTemp = true;
            }
        }

        #endregion
                
        #region 其他按钮
        private void Refresh_Click(object sender, EventArgs e)
        {
            // Asks the template worker to rebuild with the current settings.
            IsReCreateTemp = true;
        }
        #endregion
        
        #region 第二个匹配参数
        private void checkSecSetting_CheckedChanged(object sender, EventArgs e)
        {
            // Switches the controls between the two parameter sets. Loading the values raises
            // ValueChanged handlers, which set the rebuild flag. The preprocessing mode group is
            // locked while the second set is shown.
            if (checkSecSetting.Checked)
            {
                ReadParameter2();
                groupImageProMode.Enabled = false;
            }
            else
            {
                ReadParameter();
                groupImageProMode.Enabled = true;
            }
        }
        #endregion

        #region 匹配查询区域
        private void ChekMatchRegion_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the grid triggers a rebuild, so CreateTemp redraws the grid or leaves it
            // out.
            IsReCreateTemp = true;
        }
        private void ChekMatchRegion_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click opens the region dialog modally, passing whether a model record
            // exists. It then shows the original image with the resulting grid.
            if (e.Button == MouseButtons.Right)
            {
                viewController1.clearList();
                viewController1.addIconicVar(OldModelHImage);
                if (ChekMatchRegion.Checked)
                {
                    if (MyModelParam != null)
                    {
                        FrmMatchRegSetting MatchRegionSet = new FrmMatchRegSetting(ref Config, ref MyModelParam, ref MyLangConfig, ScareX, true);
                        MatchRegionSet.ShowDialog();
                        MatchRegionSet.Dispose();
                    }
                    else
                    {
                        FrmMatchRegSetting MatchRegionSet = new FrmMatchRegSetting(ref Config, ref MyModelParam, ref MyLangConfig, ScareX, false);
                        MatchRegionSet.ShowDialog();
                        MatchRegionSet.Dispose();
                    }

                    HObject multiRegion = new HObject();
                    HObject singleRegion = new HObject();
                    HOperatorSet.GenEmptyObj(out multiRegion);
                    // The preview grid here is built from Config's values, using the same cell
                    // formula as CreateTemp.
                    for (int i = 0; i < Config.M_nRowNum; i++)
                    {
                        double[] pX1s = new double[Config.M_nColumnNum];
                        double[] pY1s = new double[Config.M_nColumnNum];
                        double[] pX2s = new double[Config.M_nColumnNum];
                        double[] pY2s = new double[Config.M_nColumnNum];
                        double[] pX3s = new double[Config.M_nColumnNum];
                        double[] pY3s = new double[Config.M_nColumnNum];
                        double[] pX4s = new double[Config.M_nColumnNum];
                        double[] pY4s = new double[Config.M_nColumnNum];
                        for (int j = 0; j < Config.M_nColumnNum; j++)
                        {
                            pX1s[j] = Config.M_nOffsetY + Config.M_nRegHeight * i + Config.M_nIntervalY * i;
                            pY1s[j] = Config.M_nOffsetX + Config.M_nRegWidth * j + Config.M_nIntervalX * j;

                            pX2s[j] = Config.M_nOffsetY + Config.M_nRegHeight * i + Config.M_nIntervalY * i;
                            pY2s[j] = Config.M_nOffsetX + Config.M_nRegWidth * (j + 1) + Config.M_nIntervalX * j;

                            pX3s[j] = Config.M_nOffsetY + Config.M_nRegHeight * (i + 1) + Config.M_nIntervalY * i;
                            pY3s[j] = Config.M_nOffsetX + Config.M_nRegWidth * (j + 1) + Config.M_nIntervalX * j;

                            pX4s[j] = Config.M_nOffsetY + Config.M_nRegHeight * (i + 1) + Config.M_nIntervalY * i;
                            pY4s[j] = Config.M_nOffsetX + Config.M_nRegWidth * j + Config.M_nIntervalX * j;

                            double[] Pxs = new double[5];
                            double[] Pys = new double[5];
                            Pxs[0] = pX1s[j];
                            Pys[0] = pY1s[j];
                            Pxs[1] = pX2s[j];
                            Pys[1] = pY2s[j];
                            Pxs[2] = pX3s[j];
                            Pys[2] = pY3s[j];
                            Pxs[3] = pX4s[j];
                            Pys[3] = pY4s[j];
                            Pxs[4] = pX1s[j];
                            Pys[4] = pY1s[j];

                            singleRegion.Dispose();
                            HOperatorSet.GenContourPolygonXld(out singleRegion, Pxs, Pys);
                            HOperatorSet.ConcatObj(multiRegion, singleRegion, out multiRegion);
                        }
                    }
                    HXLD temTem = new HXLD(multiRegion);
                    multiRegion.Dispose();
                    singleRegion.Dispose();
                    viewController1.addIconicVarColor(temTem, "blue");
                    viewController1.repaint();
                }
            }
        }
        #endregion


        #region 第二支匹配窗口
        private void ChekSecondPos_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click on the checked second-position box opens that dialog modally, with a
            // flag saying whether a model record was passed.
            if (ChekSecondPos.Checked == true)
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (MyModelParam != null)
                    {
                        FrmSecondPosMatch FormSecondPosMatch = new FrmSecondPosMatch(MyLangConfig, Config, MyModelParam, true);
                        FormSecondPosMatch.ShowDialog();
                        FormSecondPosMatch.Dispose();
                    }
                    else
                    {
                        FrmSecondPosMatch FormSecondPosMatch = new FrmSecondPosMatch(MyLangConfig, Config, MyModelParam, false);
                        FormSecondPosMatch.ShowDialog();
                        FormSecondPosMatch.Dispose();
                    }

                }
            }
        }
        #endregion

        #region 路径匹配会话窗

        private void ChekRouteSetting_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click on the checked route box opens the route dialog modally, passing
            // ScareX and the same model-present flag.
            if (ChekRouteSetting.Checked == true)
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (MyModelParam != null)
                    {
                        FrmRouteMatchSetting FormRouteMatchSetting = new FrmRouteMatchSetting(MyLangConfig, Config, MyModelParam, ScareX, true);
                        FormRouteMatchSetting.ShowDialog();
                        FormRouteMatchSetting.Dispose();
                    }
                    else
                    {
                        FrmRouteMatchSetting FormRouteMatchSetting = new FrmRouteMatchSetting(MyLangConfig, Config,
                            MyModelParam, ScareX, false);
                        FormRouteMatchSetting.ShowDialog();
                        FormRouteMatchSetting.Dispose();
                    }

                }
            }
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components when disposing explicitly, then lets the base form
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMatchSetting));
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
            this.labelGray = new System.Windows.Forms.Label();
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
            this.ChekRouteSetting = new System.Windows.Forms.CheckBox();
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
            this.viewPort1.WindowSize = new System.Drawing.Size(858, 638);
            this.viewPort1.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseWheel);
            this.viewPort1.HMouseMove += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseMove);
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
            this.tBarMinL.LargeChange = 1;
            resources.ApplyResources(this.tBarMinL, "tBarMinL");
            this.tBarMinL.Maximum = 80;
            this.tBarMinL.Minimum = 1;
            this.tBarMinL.Name = "tBarMinL";
            this.tBarMinL.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarMinL.Value = 6;
            this.tBarMinL.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // tBarHighCon
            // 
            this.tBarHighCon.LargeChange = 1;
            resources.ApplyResources(this.tBarHighCon, "tBarHighCon");
            this.tBarHighCon.Maximum = 200;
            this.tBarHighCon.Minimum = 2;
            this.tBarHighCon.Name = "tBarHighCon";
            this.tBarHighCon.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarHighCon.Value = 60;
            this.tBarHighCon.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // tBarLowCon
            // 
            this.tBarLowCon.LargeChange = 1;
            resources.ApplyResources(this.tBarLowCon, "tBarLowCon");
            this.tBarLowCon.Maximum = 199;
            this.tBarLowCon.Minimum = 1;
            this.tBarLowCon.Name = "tBarLowCon";
            this.tBarLowCon.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarLowCon.Value = 35;
            this.tBarLowCon.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // numMinL
            // 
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
            resources.ApplyResources(this.numMinL, "numMinL");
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
            resources.ApplyResources(this.numHighCon, "numHighCon");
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
            resources.ApplyResources(this.numLowCon, "numLowCon");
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
            this.ChekSecondPos.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChekSecondPos_MouseDown);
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
            this.tBarAmbiguity.LargeChange = 1;
            resources.ApplyResources(this.tBarAmbiguity, "tBarAmbiguity");
            this.tBarAmbiguity.Maximum = 100;
            this.tBarAmbiguity.Name = "tBarAmbiguity";
            this.tBarAmbiguity.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarAmbiguity.Value = 1;
            this.tBarAmbiguity.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // tBarHeight
            // 
            this.tBarHeight.LargeChange = 1;
            resources.ApplyResources(this.tBarHeight, "tBarHeight");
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
            this.tBarWidth.LargeChange = 1;
            resources.ApplyResources(this.tBarWidth, "tBarWidth");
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
            this.tBarContrast.LargeChange = 1;
            resources.ApplyResources(this.tBarContrast, "tBarContrast");
            this.tBarContrast.Name = "tBarContrast";
            this.tBarContrast.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarContrast.Value = 1;
            this.tBarContrast.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // tBarSmooth
            // 
            this.tBarSmooth.LargeChange = 1;
            resources.ApplyResources(this.tBarSmooth, "tBarSmooth");
            this.tBarSmooth.Minimum = 1;
            this.tBarSmooth.Name = "tBarSmooth";
            this.tBarSmooth.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarSmooth.Value = 1;
            this.tBarSmooth.Scroll += new System.EventHandler(this.tBarSmooth_Scroll);
            // 
            // numContrast
            // 
            this.numContrast.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            resources.ApplyResources(this.numContrast, "numContrast");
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
            resources.ApplyResources(this.numSmooth, "numSmooth");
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
            this.panel1.Controls.Add(this.labelGray);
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
            // labelGray
            // 
            this.labelGray.BackColor = System.Drawing.Color.White;
            this.labelGray.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.labelGray, "labelGray");
            this.labelGray.Name = "labelGray";
            // 
            // lab20
            // 
            this.lab20.BackColor = System.Drawing.SystemColors.Control;
            this.lab20.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab20, "lab20");
            this.lab20.Name = "lab20";
            // 
            // lab16
            // 
            this.lab16.BackColor = System.Drawing.SystemColors.Control;
            this.lab16.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab16, "lab16");
            this.lab16.Name = "lab16";
            // 
            // lab12
            // 
            this.lab12.BackColor = System.Drawing.SystemColors.Control;
            this.lab12.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab12, "lab12");
            this.lab12.Name = "lab12";
            // 
            // lab8
            // 
            this.lab8.BackColor = System.Drawing.SystemColors.Control;
            this.lab8.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab8, "lab8");
            this.lab8.Name = "lab8";
            // 
            // lab4
            // 
            this.lab4.BackColor = System.Drawing.SystemColors.Control;
            this.lab4.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab4, "lab4");
            this.lab4.Name = "lab4";
            // 
            // lab19
            // 
            this.lab19.BackColor = System.Drawing.SystemColors.Control;
            this.lab19.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab19, "lab19");
            this.lab19.Name = "lab19";
            // 
            // lab15
            // 
            this.lab15.BackColor = System.Drawing.SystemColors.Control;
            this.lab15.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab15, "lab15");
            this.lab15.Name = "lab15";
            // 
            // lab11
            // 
            this.lab11.BackColor = System.Drawing.SystemColors.Control;
            this.lab11.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab11, "lab11");
            this.lab11.Name = "lab11";
            // 
            // lab7
            // 
            this.lab7.BackColor = System.Drawing.SystemColors.Control;
            this.lab7.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab7, "lab7");
            this.lab7.Name = "lab7";
            // 
            // lab3
            // 
            this.lab3.BackColor = System.Drawing.SystemColors.Control;
            this.lab3.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab3, "lab3");
            this.lab3.Name = "lab3";
            // 
            // lab18
            // 
            this.lab18.BackColor = System.Drawing.SystemColors.Control;
            this.lab18.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab18, "lab18");
            this.lab18.Name = "lab18";
            // 
            // lab14
            // 
            this.lab14.BackColor = System.Drawing.SystemColors.Control;
            this.lab14.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab14, "lab14");
            this.lab14.Name = "lab14";
            // 
            // lab10
            // 
            this.lab10.BackColor = System.Drawing.SystemColors.Control;
            this.lab10.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab10, "lab10");
            this.lab10.Name = "lab10";
            // 
            // lab6
            // 
            this.lab6.BackColor = System.Drawing.SystemColors.Control;
            this.lab6.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab6, "lab6");
            this.lab6.Name = "lab6";
            // 
            // lab2
            // 
            this.lab2.BackColor = System.Drawing.SystemColors.Control;
            this.lab2.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab2, "lab2");
            this.lab2.Name = "lab2";
            // 
            // lab17
            // 
            this.lab17.BackColor = System.Drawing.SystemColors.Control;
            this.lab17.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab17, "lab17");
            this.lab17.Name = "lab17";
            // 
            // lab13
            // 
            this.lab13.BackColor = System.Drawing.SystemColors.Control;
            this.lab13.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab13, "lab13");
            this.lab13.Name = "lab13";
            // 
            // lab9
            // 
            this.lab9.BackColor = System.Drawing.SystemColors.Control;
            this.lab9.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab9, "lab9");
            this.lab9.Name = "lab9";
            // 
            // lab5
            // 
            this.lab5.BackColor = System.Drawing.SystemColors.Control;
            this.lab5.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab5, "lab5");
            this.lab5.Name = "lab5";
            // 
            // lab1
            // 
            this.lab1.BackColor = System.Drawing.SystemColors.Control;
            this.lab1.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.lab1, "lab1");
            this.lab1.Name = "lab1";
            // 
            // labResultDis
            // 
            this.labResultDis.ForeColor = System.Drawing.Color.Lime;
            resources.ApplyResources(this.labResultDis, "labResultDis");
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
            this.tBarAngle.LargeChange = 1;
            resources.ApplyResources(this.tBarAngle, "tBarAngle");
            this.tBarAngle.Maximum = 360;
            this.tBarAngle.Name = "tBarAngle";
            this.tBarAngle.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarAngle.Scroll += new System.EventHandler(this.tBarScore_Scroll);
            // 
            // numScore
            // 
            this.numScore.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.numScore, "numScore");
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
            this.tBarScore.LargeChange = 1;
            resources.ApplyResources(this.tBarScore, "tBarScore");
            this.tBarScore.Maximum = 100;
            this.tBarScore.Minimum = 1;
            this.tBarScore.Name = "tBarScore";
            this.tBarScore.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tBarScore.Value = 1;
            this.tBarScore.Scroll += new System.EventHandler(this.tBarScore_Scroll);
            // 
            // numAngle
            // 
            this.numAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            resources.ApplyResources(this.numAngle, "numAngle");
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
            this.tBarGreediness.LargeChange = 1;
            resources.ApplyResources(this.tBarGreediness, "tBarGreediness");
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
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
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
            this.numMIntervalNum.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            resources.ApplyResources(this.numMIntervalNum, "numMIntervalNum");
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
            // ChekRouteSetting
            // 
            resources.ApplyResources(this.ChekRouteSetting, "ChekRouteSetting");
            this.ChekRouteSetting.Name = "ChekRouteSetting";
            this.ChekRouteSetting.UseVisualStyleBackColor = true;
            this.ChekRouteSetting.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChekRouteSetting_MouseDown);
            // 
            // FrmMatchSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ChekRouteSetting);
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
            this.Name = "FrmMatchSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmMatchSetting_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMatchSetting_FormClosing);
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

        #endregion


        #endregion

    }
}
