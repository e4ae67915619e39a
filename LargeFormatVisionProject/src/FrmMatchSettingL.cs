/*
 * Edits the settings of one template-matching model and tries them on a match image. HALCON does
 * the image work, and a separate helper process does the matching. Controls are filled from the
 * model's stored parameters, or from Configure when no model is given. Each preprocessing, contour
 * or mode change raises IsReCreateTemp; a polling worker then runs SaveParameter and rebuilds the
 * models through CreateTemp and CreateTemp2. Match raises IsMatchStart for a second worker, which
 * sends a shared-memory request, waits on MatchOver until DefWndProc sees the reply, and draws the
 * deserialized result. Files under strPath carry images, models and parameters to the helper.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Diagnostics;
using HalconDotNet;
using RenveBex;
using ShapeMatchTool;
using InteractiveROI;

namespace LargeFormatVisionProject
{
    public partial class FrmMatchSettingL : System.Windows.Forms.Form
    {
        /// <summary>
        /// Pixel formats that IsPixelFormatIndexed treats as indexed. DisplayString copies bitmaps
        /// in any of these formats onto a 24-bit RGB bitmap before drawing, because GDI+ cannot
        /// create a Graphics object on an indexed image.
        /// </summary>
        private static PixelFormat[] indexedPixelFroats = { PixelFormat.Undefined, PixelFormat.Undefined, PixelFormat.Format16bppArgb1555, PixelFormat.Format1bppIndexed, PixelFormat.Format4bppIndexed, PixelFormat.Format8bppIndexed};
        /// <summary>
        /// Base folder for every file the form reads or writes. Paths are built by plain
        /// concatenation, such as strPath + "VisionPic\\MatchHImage", so the value has to end with
        /// a directory separator.
        /// </summary>
        string strPath = "";
        /// <summary>
        /// Unprocessed model image handed in by the caller. Every preprocessing run starts again
        /// from this image, and ClearResult and the region preview show it as it is.
        /// </summary>
        HObject OldModelHImage = new HObject();
        /// <summary>
        /// Output of the last ImagePreProcess call on OldModelHImage. CreateTemp and CreateTemp2
        /// copy it into each matcher before building a model, and the display shows it after a
        /// process-mode change.
        /// </summary>
        HObject NewModelHImage = new HObject();
        /// <summary>
        /// Image the matches are searched in. It may be uninitialized, in which case Match_Click
        /// refuses to start. OpenFileDia replaces it with a file the user picks.
        /// </summary>
        HObject MatchHImage = new HObject();
        /// <summary>
        /// Parameters of the model being edited. When it is null, the form only edits the defaults
        /// in Config, and model drawing, template rebuilds and matching are all skipped.
        /// </summary>
        SerialModelParamIn MyModelParam;
        /// <summary>
        /// Matcher objects shared with the caller. The constructor replaces this array with the
        /// caller's, so rebuilt regions and model ids are seen outside the form. Indices 0 to 2
        /// hold the models chosen by the match mode.
        /// </summary>
        ShapeMatchTool.ShapeMatch[] MyShapeMatchsAll = new ShapeMatchTool.ShapeMatch[10];
        /// <summary>
        /// Message box used for every user-facing error here; the constructor gives it the form's
        /// colours.
        /// </summary>
        Msg myMsg = new Msg();
        /// <summary>
        /// Holds ImagePreProcess and CreatModelRegion, the preprocessing and feature-region calls
        /// shared by the load, rebuild and process-mode handlers.
        /// </summary>
        RenveBex.ImageProcess MyImagePro = new RenveBex.ImageProcess();
        /// <summary>
        /// Set by DefWndProc when the helper reports a finished match, and waited on by
        /// MatchRunning. It is manual-reset, so MatchRunning resets it after each wait so that the
        /// next wait blocks again.
        /// </summary>
        ManualResetEvent MatchOver = new ManualResetEvent(false);
        /// <summary>
        /// Shared memory block that carries the serialized match request to the helper.
        /// </summary>
        RenveBex.ShareMemory MemMatch = new ShareMemory();
        RenveBex.ShareMemory MemImage = new ShareMemory();
        /// <summary>
        /// Shared memory block holding the helper's serialized result. MatchRunning reads exactly
        /// MatchResByteLen bytes from it.
        /// </summary>
        RenveBex.ShareMemory MemMatchRes = new ShareMemory();
        /// <summary>
        /// Window handle of the helper's FrmShapeMatchL window; every custom message goes to it.
        /// MatchRunning replaces it when it restarts the helper.
        /// </summary>
        IntPtr MemRecHandle = IntPtr.Zero;
        /// <summary>
        /// This form's window handle. It is captured on the UI thread in FrmMatchSetting_Load so
        /// that MatchRunning can send it to the helper as the reply address.
        /// </summary>
        IntPtr FrmMatchSettingHandle = IntPtr.Zero;
        Configure Config;
        /// <summary>
        /// List from the caller whose first element is the index of the model being edited.
        /// MatchRunning also sends the whole list to the helper as ModelMatchCounts.
        /// </summary>
        ArrayList InputModelCount = new ArrayList();
        /// <summary>
        /// Parameters of every model. Slot ModelWhich is replaced by MyModelParam, and the whole
        /// list is written to Template2\\ModelParam.ymtpl with BinaryFormatter.
        /// </summary>
        ArrayList ALLModelParam = new ArrayList();
        /// <summary>
        /// Source of every caption and message text shown by the form.
        /// </summary>
        LanguageConfig MyLangConfig;
        /// <summary>
        /// Display controller bound to viewPort1 in FrmMatchSetting_Load. Every image and contour
        /// is shown by adding it to this controller's list and calling repaint.
        /// </summary>
        public HWndCtrl viewController1 = null;  // 负责显示及交互控制
        public ROIController roiController1 = null; // 显示和交互操作图形
        /// <summary>
        /// Passed as it stands to FrmMatchRegSetting by ChekMatchRegion_MouseDown.
        /// </summary>
        double ScareX = 0, ScareY = 0;
        /// <summary>
        /// SendMessage blocks until the target window has handled the message. Each notice to the
        /// helper therefore also waits for the helper's UI thread.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);
        /// <summary>
        /// Looks up a top-level window by title. MatchRunning uses it to check for and find the
        /// helper's FrmShapeMatchL window, treating 0 as not found.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// Only swallowed by DefWndProc, so it never reaches default processing.
        /// </summary>
        protected const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// The custom message numbers have to agree with the helper's. WM_Match_EVENTS carries the
        /// request length and the reply window. WM_MatchResult comes back with the result length.
        /// WM_SendImage follows writing the MatchImage file. WM_ReadMatchParam_EVENTS follows
        /// writing the model files.
        /// </summary>
        const int WM_Match_EVENTS = 504;       //接收匹配参数自定义消息
        const int WM_MatchResult = 505;       //返回匹配结果自定义消息
        const int WM_SendImage = 506;         //发送灰度图像自定义消息
        const int WM_ReadMatchParam_EVENTS = 509;     //读取匹配参数
        /// <summary>
        /// Byte length of the latest result. DefWndProc writes it on the UI thread before setting
        /// MatchOver, and MatchRunning reads it after the wait returns.
        /// </summary>
        int MatchResByteLen = 0;
        /// <summary>
        /// Helper process object from the caller. On a match timeout, MatchRunning kills it when no
        /// running process with the helper's name is found.
        /// </summary>
        Process MemoryReceive;
        /// <summary>
        /// Index of the model being edited, taken from InputModelCount[0]. It selects the slot in
        /// ALLModelParam and is part of each model file name.
        /// </summary>
        int ModelWhich = 0;
        /// <summary>
        /// Image pixels per display pixel after setViewPortPartKeepZoom fits the image into panel1.
        /// DisplayString divides by it to turn image sizes into screen sizes for the label font.
        /// </summary>
        double Zoomfactor = 1;
        /// <summary>
        /// Button-layout code passed to myMsg.Show with each message.
        /// </summary>
        const int MsgOK = 0;
        const int MsgOKCancel = 1;
        /// <summary>
        /// Set by Match_Click and cleared by MatchRunning when a run ends. Match_Click and
        /// FrmMatchSetting_FormClosing both refuse to act while it is true.
        /// </summary>
        bool IsMatchStart = false;
        /// <summary>
        /// Polling worker that runs matches. It is started in FrmMatchSetting_Load only when a
        /// model is given, and aborted on closing.
        /// </summary>
        Thread MatchThr;
        /// <summary>
        /// Background polling worker that rebuilds templates whenever IsReCreateTemp is set.
        /// </summary>
        Thread CreateTempThr;
        /// <summary>
        /// Thread running the open-file dialog. It is kept so that a second open request is ignored
        /// while one is still alive.
        /// </summary>
        Thread OpenFile;
        Thread SaveFile;
        /// <summary>
        /// Size of viewPort1 when the image is fitted to panel1. The wheel zoom and the
        /// middle-click reset are both computed from these values, not from the current window
        /// size.
        /// </summary>
        int dispWidth = 0;
        int dispHeight = 0;
        /// <summary>
        /// Size of the displayed image. A width of 0 tells the wheel handler that nothing has been
        /// sized yet.
        /// </summary>
        int ImageW = 0, ImageH = 0;
        /// <summary>
        /// Top-left of viewPort1 inside panel1 in the fitted view, chosen so the image is centred
        /// along the axis that has spare room.
        /// </summary>
        Point StartShow = new Point();
        /// <summary>
        /// Raised by every handler that changes a preprocessing, contour, match-type or mode
        /// setting. CreateTempRunning clears it before rebuilding, so a change made during a
        /// rebuild queues one more pass.
        /// </summary>
        bool IsReCreateTemp = false;
        //是否重新创建第二模板
        bool IsReCreateTemp2 = false;
        /// <summary>
        /// Last serialized match request. Its length goes to the helper in wParam.
        /// </summary>
        byte[] SerbyteData;
        /// <summary>
        /// Crosses and outlines of the last match result. It is rebuilt in MatchRunning and
        /// disposed at the end of DisplayString, by ClearResult_Click and on closing.
        /// </summary>
        HObject MatchPoints;
        /// <summary>
        /// Annotated match image shown after a run, read back from VisionPic\\NewMatchHImage.
        /// </summary>
        HImage H_ShowImage;

        /// <summary>
        /// 初始化轮廓模板匹配参数构造函数
        /// </summary>
        public FrmMatchSettingL(ref Configure InputConfig, ref SerialModelParamIn ModelParam, ref ShapeMatchTool.ShapeMatch[] ShapeMatchsAll, HImage ModelImage, HObject MatchImage, ArrayList InputModelC, ref ArrayList ALLModelP, RenveBex.ShareMemory InputMemMatch, RenveBex.ShareMemory InputMemImage, RenveBex.ShareMemory InputMemMatchRes, ref IntPtr MemReceiveHandle, ref Process MemoryRec, LanguageConfig LConfig, string Path)
        {
            InitializeComponent();
            // ChekSecondPos is hidden and cleared here. It only becomes checked when ReadParameter
            // finds the stored flag set to 1, and SaveParameter writes back whatever state it has.
            this.ChekSecondPos.Checked = false;
            this.ChekSecondPos.Visible = false;
            MyLangConfig = LConfig;
            Config = InputConfig;
            MyModelParam = ModelParam;
            OldModelHImage = ModelImage;
            MatchHImage = MatchImage;
            MyShapeMatchsAll = ShapeMatchsAll;
            InputModelCount = InputModelC;
            ALLModelParam = ALLModelP;
            strPath = Path;
            // The shared memory blocks and the helper handle are the caller's, so this form and
            // the caller talk to the same helper.
            MemMatch = InputMemMatch;
            MemImage = InputMemImage;
            MemMatchRes = InputMemMatchRes;
            // The ref parameters only supply their current values. Reassigning MemRecHandle or
            // MemoryReceive later does not change the caller's variables.
            MemRecHandle = MemReceiveHandle;
            MemoryReceive = MemoryRec;
            // Captions are replaced with the language strings before the form is shown.
            ReLoadFrmMatchSet();
            // The form background and the message box colours both come from Config.
            SetBackColor(Config.O_ColorR, Config.O_ColorG, Config.O_ColorB);
            myMsg.SetColor(Config.O_ColorR, Config.O_ColorG, Config.O_ColorB);
            if (MyModelParam != null)
            {
                // The first element of InputModelCount is the index of the model being edited. For
                // example, 0 is the first model, shown as 1 in txtModelID at load.
                ModelWhich = (int)InputModelCount[0];
            }


            // A JPEG copy of the match image is written up front. DisplayString paints the match
            // scores onto VisionPic/MatchHImage.jpg, not onto the HALCON image.
            if (MatchHImage.IsInitialized())
            {
                try
                {
                    HTuple chan = null;
                    HOperatorSet.CountChannels(MatchHImage, out chan);
                    if ((int)chan == 3)
                    {
                        // Colour images are written as they are; HALCON appends the .jpg extension
                        // to the name.
                        HOperatorSet.WriteImage(MatchHImage, "jpeg", 0, strPath + "VisionPic\\MatchHImage");
                    }
                    else if ((int)chan == 1)
                    {
                        // A one-channel image is expanded to three identical channels. Its single
                        // data pointer is passed three times to GenImage3, so the saved JPEG is an
                        // RGB copy of the grey image.
                        HObject imageM = new HObject();
                        HTuple pointerR, type, width, height;
                        HOperatorSet.GetImagePointer1(MatchHImage, out pointerR, out type, out width, out height);
                        imageM.Dispose();
                        HOperatorSet.GenImage3(out imageM, "byte", width, height, pointerR, pointerR, pointerR);
                        HOperatorSet.WriteImage(imageM, "jpeg", 0, strPath + "VisionPic\\MatchHImage");
                        imageM.Dispose();
                        GC.Collect();
                    }
                }
                catch (Exception ex)
                {
                    // A failed write is only logged, and the form still opens.
                    Logger.Instance.WriteException(ex, "写入匹配原图失败！");
                }
            }
           
        }
     
        /// <summary>
        /// Intercepts the helper's messages before default processing. WM_MatchResult carries the
        /// result byte length in lParam; it is stored before MatchOver is set, so MatchRunning sees
        /// the length once its wait returns. WM_COPYDATA and WM_SendImage are consumed without
        /// action, and every other message goes to the base handler.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {

                case WM_MatchResult:
                    MatchResByteLen = (int)m.LParam;
                    MatchOver.Set();
                    break;

                case WM_COPYDATA:
                    break;
                case WM_SendImage:
                    break;

                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }
        // 重载FrmMatchSetting语言
        private void ReLoadFrmMatchSet()
        {
            // Applies the caption from MyLangConfig to the form and to each control that shows
            // fixed text. The three context menu items reuse strings of the main form.
            this.Text = MyLangConfig.FMatchSet_FrmMatchSetting;
            this.ClearResult.Text = MyLangConfig.FMatchSet_ClearResult;
            this.groupGrainPro.Text = MyLangConfig.FMatchSet_DilationPro;
            this.groupImageProMode.Text = MyLangConfig.FMatchSet_ImageProMode;
            this.groupMatchMode.Text = MyLangConfig.FMatchSet_MatchMode;
            this.groupMatchParam.Text = MyLangConfig.FMatchSet_GroMatchParam;
            this.groupModelParam.Text = MyLangConfig.FMatchSet_GroModelParam;
            this.groupSmoothPro.Text = MyLangConfig.FMatchSet_SmoothPro;
            this.labAmbiguity.Text = MyLangConfig.FMatchSet_labAmbiguity;
            this.labAngle.Text = MyLangConfig.FMatchSet_labAngle;
            this.labContrast.Text = MyLangConfig.FMatchSet_labContrast;
            this.labGreediness.Text = MyLangConfig.FMatchSet_labGreediness;
            this.labWidth.Text = MyLangConfig.FMatchSet_labWidth;
            this.labHeight.Text = MyLangConfig.FMatchSet_labHeight;
            this.labHighCon.Text = MyLangConfig.FMatchSet_labHighCon;
            this.labLowCon.Text = MyLangConfig.FMatchSet_labLowCon;
            this.labMinL.Text = MyLangConfig.FMatchSet_labMinL;
            this.labModName.Text = MyLangConfig.FMatchSet_labModName;
            this.labScore.Text = MyLangConfig.FMatchSet_labScore;
            this.labSmooth.Text = MyLangConfig.FMatchSet_labSmooth;
            this.Match.Text = MyLangConfig.FMatchSet_Match;
            this.radioButton1.Text = MyLangConfig.FMatchSet_GeneralMatch;
            this.radioButton2.Text = MyLangConfig.FMatchSet_LRMatch;
            this.radioButton3.Text = MyLangConfig.FMatchSet_AngleMatch;
            this.radioButton4.Text = MyLangConfig.FMatchSet_LRAndAngleMatch;
            this.radioDilation.Text = MyLangConfig.FMatchSet_DilationPro;
            this.radioSmooth.Text = MyLangConfig.FMatchSet_SmoothPro;
            this.保存图像ToolStripMenuItem.Text = MyLangConfig.FMain_SaveImage;
            this.打开图像ToolStripMenuItem.Text = MyLangConfig.FMain_OpenImage;
            this.清除ToolStripMenuItem.Text = MyLangConfig.FMain_ClearDis;
            this.labModelID.Text = MyLangConfig.FMatchSet_labModID;
            this.groupMatchType.Text = MyLangConfig.FMatchSet_MatchType;
            this.radioShapeM.Text = MyLangConfig.FMatchSet_ShapeMatch;
            this.radioNCCM.Text = MyLangConfig.FMatchSet_NCCMatch;
            this.ChekTogether.Text = MyLangConfig.FMatchSet_BothProcess;
            this.labMatchNums.Text = MyLangConfig.FMatchSet_labMatchNums;
            this.Refresh.Text = MyLangConfig.FMatchSet_Refresh;
            this.checkSecSetting.Text = MyLangConfig.FMatchSet_SecMSetting;
            this.ChekMatchRegion.Text = MyLangConfig.FMatchSet_MatchRegion;
            this.labMIntervalNum.Text = MyLangConfig.FMatchSet_IntervalNum;
        }
        /// <summary>
        /// SetBackColor
        /// </summary>
        /// <param name="ColorR"></param>
        /// <param name="ColorG"></param>
        /// <param name="ColorB"></param>
        public void SetBackColor(int ColorR, int ColorG, int ColorB)
        {
            // Components are 0 to 255. Color.FromArgb throws for anything outside that range, such
            // as 256 or -1.
            Color PanelBackColor = Color.FromArgb(ColorR, ColorG, ColorB);
            this.BackColor = PanelBackColor;
        }
        private void FrmMatchSetting_Load(object sender, EventArgs e)
        {

            // Sets up the display controllers and fills the controls. It then draws the model
            // image with its regions and outline, passes a grey copy of the match image to the
            // helper, and starts the two worker threads. Everything after ReadParameter needs a
            // model; without one the form only edits defaults and no worker runs.
            HObject ho_RectXLD;
            HOperatorSet.GenEmptyObj(out ho_RectXLD);
            // Lets the worker threads set control properties such as Match.Enabled and
            // labResultDis.Text directly, without cross-thread checks. MatchRunning and
            // ClearMessage still marshal some updates with Invoke.
            Control.CheckForIllegalCrossThreadCalls = false;
            try
            {
                // The controller draws into viewPort1, and the ROI controller is attached before
                // any image is added.
                viewController1 = new HWndCtrl(viewPort1);
                roiController1 = new ROIController();
                viewController1.useROIController(roiController1);
                // 设置显示模式
                viewController1.setViewState(10);

                // Labels are emptied through Invoke, which runs inline here because Load is on the
                // UI thread.
                ClearMessage();
                // Filling the controls fires their change handlers. Any value that really changes
                // raises IsReCreateTemp, so the template worker started below may rebuild once
                // soon after it starts.
                ReadParameter();
                if (MyModelParam != null)
                {
                    // Shows the model number counted from 1.
                    txtModelID.Text = (ModelWhich + 1).ToString();
                    // Preprocesses the stored model image with the stored first-set settings, the
                    // same input CreateTemp builds from.
                    MyImagePro.ImagePreProcess(MyModelParam.ImageProcessMode, MyModelParam.Smooth, MyModelParam.Contrast, MyModelParam.OverlapWidth, MyModelParam.OverlapHeight, MyModelParam.OverlapAmbiguity, OldModelHImage, out NewModelHImage);
                    HTuple ImageWidth = null, ImageHeight = null;
                    HOperatorSet.GetImageSize(NewModelHImage, out ImageWidth, out ImageHeight);
                    // HTuple converts implicitly to int. Storing the width also enables the wheel
                    // zoom.
                    this.ImageW = ImageWidth;
                    this.ImageH = ImageHeight;
                    setViewPortPartKeepZoom(ImageWidth, ImageHeight);
                    //显示原始图像
                    HImage tempHimg = new HImage(NewModelHImage);
                    // The image is wrapped as an HImage for the controller's display list.
                    viewController1.addIconicVar(tempHimg);

                    //显示模板感兴趣区域
                    for (int i = 0; i < MyModelParam.ModelNums; i++)
                    {
                        // Outlines each stored model region. The loop runs over ModelNums regions
                        // as last saved, not over the features.
                        ho_RectXLD.Dispose();
                        HOperatorSet.GenContourRegionXld(MyShapeMatchsAll[i].m_ModelRegion, out ho_RectXLD, "border");
                        HXLD currentRegion = new HXLD(ho_RectXLD);
                        ho_RectXLD.Dispose();
                        // For shape matching, the stored model contours are drawn red; CreateTemp
                        // has already moved them to the region centre.
                        if (MyModelParam.MatchType == 1)
                        {
                            HXLD currentRegion2 = new HXLD(MyModelParam.ho_ContoursAffinTrans[i]);
                            viewController1.addIconicVarColor(currentRegion2, "red");
                        }
                        // Colour scheme: a combined region is magenta, and in left-right modes the
                        // first region is light cyan. In angle modes the region whose index equals
                        // FTCount-1 is blue, and all others are magenta.
                        if (MyModelParam.MatchMode == 1)//整体匹配
                        {
                            viewController1.addIconicVarColor(currentRegion, "magenta");
                            
                        }
                        else if (MyModelParam.MatchMode == 2)   //左右匹配
                        {
                            if (i == 0)
                            {
                                viewController1.addIconicVarColor(currentRegion, "#BFFFFF");
                            }
                            else
                            {
                                viewController1.addIconicVarColor(currentRegion, "magenta");
                            }
                        }
                        else if (MyModelParam.MatchMode == 3)//角度匹配
                        {
                            if (i == MyModelParam.FTCount - 1)
                            {
                                viewController1.addIconicVarColor(currentRegion, "blue");
                                
                            }
                            else
                            {
                                viewController1.addIconicVarColor(currentRegion, "magenta");
                            }
                        }
                        else if (MyModelParam.MatchMode == 4) //左右和角度匹配
                        {
                            if (i == 0)
                            {
                                viewController1.addIconicVarColor(currentRegion, "#BFFFFF");
                            }
                            else if (i == MyModelParam.FTCount - 1)
                            {
                                viewController1.addIconicVarColor(currentRegion, "blue");
                            }
                            else
                            {
                                viewController1.addIconicVarColor(currentRegion, "magenta");
                            }
                            
                        }
                    }

                    HObject ho_RectXLD3;
                    HOperatorSet.GenEmptyObj(out ho_RectXLD3);
                    HTuple hv_RectY = new HTuple(), hv_RectX = new HTuple();
                    // Builds the green outline polygon from the first MaxCarveNums stored outline
                    // points. The HTuples grow as indices are assigned, and GenContourPolygonXld
                    // takes rows first, then columns.
                    for (int Z = 0; Z < MyModelParam.MaxCarveNums; Z++)
                    {
                        hv_RectX[Z] = MyModelParam.CounterPointsX[Z];
                        hv_RectY[Z] = MyModelParam.CounterPointsY[Z];
                    }
                    ho_RectXLD3.Dispose();
                    HOperatorSet.GenContourPolygonXld(out ho_RectXLD3, hv_RectY, hv_RectX);
                    HXLD contour = new HXLD(ho_RectXLD3);
                    ho_RectXLD3.Dispose();
                    viewController1.addIconicVarColor(contour, "green");
                    // One repaint draws the image, the regions and the outline together.
                    viewController1.repaint();

                    // The helper gets the match image as a one-channel BMP named MatchImage under
                    // strPath. The notice is sent only after the file is written, and SendMessage
                    // waits until the helper has handled it.
                    if (MatchHImage.IsInitialized())
                    {
                        HObject matchNI = new HObject();
                        HOperatorSet.Rgb1ToGray(MatchHImage, out matchNI);
                        HOperatorSet.WriteImage(matchNI,"bmp",0, strPath + "MatchImage");
                        matchNI.Dispose();
                        SendMessage(MemRecHandle, WM_SendImage, 1, 1);
                    }
                    // The handle is read here on the UI thread. MatchRunning sends this stored
                    // copy to the helper as the address for WM_MatchResult.
                    FrmMatchSettingHandle = this.Handle;
                    // MatchThr is a foreground thread and is aborted in
                    // FrmMatchSetting_FormClosing; the template thread is a background thread.
                    MatchThr = new Thread(new ThreadStart(MatchRunning));
                    MatchThr.Start();

                    CreateTempThr = new Thread(new ThreadStart(CreateTempRunning));
                    CreateTempThr.IsBackground = true;
                    CreateTempThr.Start();
                }
            }
            catch (Exception ex)
            {
                // Any failure during setup is only reported. If it happens before the threads are
                // created, neither worker runs.
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
            }
        }

        private void viewPort1_HMouseWheel(object sender, HMouseEventArgs e)
        {
            // Does nothing until an image size is known. A positive delta resizes viewPort1 to 1.7
            // times the fitted size and shifts it to stay centred on the fitted window. With
            // dispWidth 800, the window becomes 1360 wide and moves 280 pixels left. Size and
            // position always derive from the fitted values, so repeated wheel steps do not grow
            // it further.
            if (ImageW != 0)
            {
                if (e.Delta > 0)
                {
                    viewPort1.WindowSize = new Size((int)(dispWidth * 1.7), (int)(dispHeight * 1.7));
                    int x = (int)(StartShow.X - (dispWidth * 1.7 - dispWidth) / 2);
                    int y = (int)(StartShow.Y - (dispHeight * 1.7 - dispHeight) / 2);
                    viewPort1.Location = new Point(x, y);
                }
                // The controller is switched to view state 11 on every wheel event, whether the
                // delta is positive or negative.
                viewController1.setViewState(11);
            }
        }

        /// <summary>
        /// Every mouse move over the view puts the controller into view state 12.
        /// </summary>
        private void viewPort1_HMouseMove(object sender, HMouseEventArgs e)
        {
            // 显示模式下左键拖动
            viewController1.setViewState(12);
        }
        private void viewPort1_MouseUp(object sender, MouseEventArgs e)
        {
            //显示模式鼠标中键操作
            if (e.Button == MouseButtons.Middle)
            {
                // A middle click undoes the wheel zoom. The window returns to its fitted size and
                // position, the controller to view state 10, and the image part is reset and
                // redrawn.
                viewPort1.Location = StartShow;
                viewPort1.WindowSize = new Size(this.dispWidth, this.dispHeight);
                viewController1.setViewState(10);
                viewController1.resetWindow();
                viewController1.repaint();
            }

        }
        private void 移动ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Handles all three context menu items and tells them apart by control name. The names
            // compared here must match the names set in InitializeComponent.
            try
            {
                ToolStripMenuItem menu = (ToolStripMenuItem)sender;
                if (menu.Name == "清除ToolStripMenuItem")
                {
                    // Clearing removes every drawn object, the image included, until something is
                    // added again.
                    viewController1.clearList();
                    viewController1.repaint();
                }
                else if (menu.Name == "打开图像ToolStripMenuItem")
                {
                    // Only one open dialog may run at a time; a request while that thread is alive
                    // is ignored.
                    if ((OpenFile != null) && (OpenFile.IsAlive) == true)
                    {
                        return;
                    }
                    OpenFile = new Thread(new ThreadStart(OpenFileDia));
                    // Common file dialogs need a single-threaded apartment, so the apartment state
                    // is set before Start.
                    OpenFile.ApartmentState = ApartmentState.STA;
                    OpenFile.Start();
                }
                else if (menu.Name == "保存图像ToolStripMenuItem")
                {
                    // Save requests are not guarded, so each click starts another dialog thread.
                    SaveFile = new Thread(new ThreadStart(SaveFileDia));
                    SaveFile.ApartmentState = ApartmentState.STA;
                    SaveFile.Start();
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
            }
        }

        /// <summary>
        /// Runs on the STA thread started by the menu handler. After the user picks a file, it
        /// replaces MatchHImage and writes the same JPEG copy the constructor writes. It then
        /// refits the view, adds the image to the display and hands a grey BMP copy to the helper.
        /// </summary>
        private void OpenFileDia()
        {
            HTuple  ImageWidth, ImageHeight;
            OpenFileDialog fd2 = new OpenFileDialog();
            fd2.Filter = @"(*.bmp; *.png; *.jpg;*.jpeg; *.tif)|*.bmp; *.png; *.jpg;*.jpeg; *.tif";
            fd2.RestoreDirectory = true;
            fd2.FilterIndex = 1;
            if (fd2.ShowDialog() == DialogResult.OK)
            {
                HImage file;
                try
                {
                    // An unreadable file is reported, and the current match image is kept.
                    file = new HImage(fd2.FileName);
                }
                catch (Exception ex)
                {
                    myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
                    fd2.Dispose();
                    return;
                }
                // From here on, the new image is the one Match_Click, MatchRunning and SaveFileDia
                // use.
                MatchHImage = file;
                try
                {
                    HTuple chan = null;
                    // Same JPEG copy rule as in the constructor: three channels are written
                    // directly, and one channel is expanded to three identical ones.
                    HOperatorSet.CountChannels(MatchHImage, out chan);
                    if ((int)chan == 3)
                    {
                        HOperatorSet.WriteImage(MatchHImage, "jpeg", 0, strPath + "VisionPic\\MatchHImage");
                    }
                    else if ((int)chan == 1)
                    {
                        HObject imageM = new HObject();
                        HTuple pointerR, type, width, height;
                        HOperatorSet.GetImagePointer1(MatchHImage, out pointerR, out type, out width, out height);
                        imageM.Dispose();
                        HOperatorSet.GenImage3(out imageM, "byte", width, height, pointerR, pointerR, pointerR);
                        HOperatorSet.WriteImage(imageM, "jpeg", 0, strPath + "VisionPic\\MatchHImage");
                        imageM.Dispose();
                        GC.Collect();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteException(ex, "写入匹配原图失败！");
                }

                // The view is refitted to the new image's size, so Zoomfactor and StartShow now
                // follow this image.
                HOperatorSet.GetImageSize(MatchHImage, out ImageWidth, out ImageHeight);
                this.ImageW = ImageWidth;
                this.ImageH = ImageHeight;
                setViewPortPartKeepZoom(ImageWidth, ImageHeight);
                // The image is added without clearing, so it is drawn on top of what is already
                // shown.
                viewController1.addIconicVar(MatchHImage);
                viewController1.repaint();
                fd2.Dispose();
                // Grey BMP for the helper, sent the same way as at load.
                HObject matchNI = new HObject();
                HOperatorSet.Rgb1ToGray(MatchHImage, out matchNI);
                HOperatorSet.WriteImage(matchNI, "bmp", 0, strPath + "MatchImage");
                matchNI.Dispose();
                SendMessage(MemRecHandle, WM_SendImage, 1, 1);
            }
            GC.Collect();
            // The dialog thread ends by aborting itself, after both OK and cancel.
            OpenFile.Abort();
        }
        /// <summary>
        /// Writes the match image if one is loaded, otherwise the original model image, as a BMP at
        /// the chosen path. When neither is usable, nothing is written: a null model image shows a
        /// message, and an uninitialized one is skipped silently.
        /// </summary>
        private void SaveFileDia()
        {
            string filename = "patras";
            SaveFileDialog fd2 = new SaveFileDialog();
            fd2.Filter = @"(*.bmp)|*.bmp";
            fd2.RestoreDirectory = true;
            fd2.FilterIndex = 1;
            if (fd2.ShowDialog() == DialogResult.OK)
            {
                filename = fd2.FileName;
                if (MatchHImage.IsInitialized())
                {
                    HOperatorSet.WriteImage(MatchHImage, "bmp", 0, filename);
                }
                else if (OldModelHImage == null)
                {
                    myMsg.Show(MyLangConfig.FMatchSet_EmptyImage, MsgOK, "OK", "Cancel");
                    return;
                }
                else if (OldModelHImage.IsInitialized())
                {
                    HOperatorSet.WriteImage(OldModelHImage, "bmp", 0, filename);
                }
            }
        }
        //窗口随图像等比例缩放
        private void setViewPortPartKeepZoom(int picwidth, int picheight)
        {
            // Compares the image aspect ratio with panel1's. A relatively wider image fills the
            // panel width, a taller one fills the height, and the other side is scaled by
            // Zoomfactor. For example, 4000x3000 in an 800x500 panel gives ratios 1.33 and 1.6, so
            // dispHeight is 500, Zoomfactor 6 and dispWidth 666.
            double PicScare = (1.0 * picwidth) / (1.0 * picheight);
            double PanWScare = (1.0 * panel1.Width) / (1.0 * panel1.Height);
            if (PicScare >= PanWScare)
            {
                // Width-limited case: the window takes the full panel width, and Zoomfactor is
                // image width over panel width.
                dispWidth = panel1.Width;
                Zoomfactor = (1.0 * picwidth) / (1.0 * dispWidth);
                dispHeight = (int)((1.0 * picheight) / Zoomfactor);
            }
            if (PicScare < PanWScare)
            {
                dispHeight = panel1.Height;
                Zoomfactor = (1.0 * picheight) / (1.0 * dispHeight);
                dispWidth = (int)((1.0 * picwidth) / Zoomfactor);
            }
            viewPort1.WindowSize = new Size(dispWidth, dispHeight);
            // The fitted window is centred along the axis with spare room. In the 666-wide
            // example, StartShow is (67, 0).
            if (dispWidth >= panel1.Width)
            {
                StartShow.X = 0;
                StartShow.Y = (panel1.Height - dispHeight) / 2;
            }
            else
            {
                StartShow.X = (panel1.Width - dispWidth) / 2;
                StartShow.Y = 0;
            }
            viewPort1.Location = StartShow;
        }

        /// <summary>
        /// 重新生成模板
        /// </summary>
        private bool CreateTemp()
        {
            // Rebuilds every model of the current match mode from the stored feature points and
            // parameters. It redraws the result, saves each model file and the whole parameter
            // list, and notifies the helper. It returns false when a region or model cannot be
            // created, after a message or with labResultDis set to the CreateModelFailed text.
            HObject ho_RectXLD, ho_Image;
            HOperatorSet.GenEmptyObj(out ho_Image);
            HOperatorSet.GenEmptyObj(out ho_RectXLD);
            try
            {
                // Runs on the template worker thread. The label write relies on cross-thread
                // checks being off, while ClearMessage marshals to the UI thread.
                labResultDis.Text = "";
                ClearMessage();
                viewController1.clearList();
                // The model image is preprocessed again with the current first-set values, which
                // SaveParameter has just stored.
                MyImagePro.ImagePreProcess(MyModelParam.ImageProcessMode, MyModelParam.Smooth, MyModelParam.Contrast, MyModelParam.OverlapWidth, MyModelParam.OverlapHeight, MyModelParam.OverlapAmbiguity, OldModelHImage, out NewModelHImage);
                viewController1.addIconicVar(NewModelHImage);
                viewController1.repaint();
                // FTCount is the number of features. The region split below requires at least 1
                // for mode 1, 2 for modes 2 and 3, and 3 for mode 4.
                int MaxFtC = MyModelParam.FTCount;
                ho_Image.Dispose();
                ArrayList alAr = new ArrayList();
                ArrayList alBr = new ArrayList();
                alAr.Clear();
                alBr.Clear();
                // FTPointsX and FTPointsY hold the points of all features back to back, and
                // FTPLength gives each feature's count. Flag is the start of feature i, so lengths
                // 4, 5 and 3 give starts 0, 4 and 9.
                int Flag = 0;
                //获取配置中的每个特征点信息
                for (int i = 0; i < MaxFtC; i++)
                {
                    int FTLength = MyModelParam.FTPLength[i];
                    //获取位置索引
                    if (i == 0)
                    {
                        Flag = 0;
                    }
                    else
                    {
                        Flag = Flag + MyModelParam.FTPLength[i - 1];
                    }
                    // Copies feature i's slice into its own arrays for CreatModelRegion.
                    double[] tempPointsX = new double[FTLength];
                    double[] tempPointsY = new double[FTLength];
                    for (int j = 0; j < FTLength; j++)
                    {
                        tempPointsX[j] = MyModelParam.FTPointsX[j + Flag];
                        tempPointsY[j] = MyModelParam.FTPointsY[j + Flag];
                    }
                    alAr.Add(tempPointsX);
                    alBr.Add(tempPointsY);
                }
                //根据获取的特征点信息生成模板检测区域XLD
                HObject[] ho_AllXLD = new HObject[MaxFtC];
                // Each feature's points become one region. A failure stops the whole rebuild
                // before any matcher or model is touched.
                for (int i = 0; i < MaxFtC; i++)
                {
                    HOperatorSet.GenEmptyObj(out ho_AllXLD[i]);
                    ho_AllXLD[i].Dispose();
                    if (!MyImagePro.CreatModelRegion((double[])alAr[i], (double[])alBr[i], out ho_AllXLD[i]))
                    {
                        myMsg.Show(MyLangConfig.FMain_GenTemRegionErr, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return false;
                    }
                }

                // Up to three working regions, one per model; ModelNums ends up as the number
                // actually used. The stored ho_ModelRegions entries are emptied first and refilled
                // per model below.
                HObject[] TempRectXLD = new HObject[3];
                for (int i = 0; i < TempRectXLD.Length; i++)
                {
                    HOperatorSet.GenEmptyObj(out TempRectXLD[i]);
                    HOperatorSet.GenEmptyObj(out MyModelParam.ho_ModelRegions[i]);
                }

                #region 匹配模式
                // Mode 1 unites every feature into a single region and model. Union2 with the
                // initially empty TempRectXLD[0] simply adds each feature.
                if (MyModelParam.MatchMode == 1)
                {
                    //整体匹配时模板匹配域=左区域+右区域+角度匹配区域
                    for (int i = 0; i < MaxFtC; i++)
                    {
                        HOperatorSet.Union2(ho_AllXLD[i], TempRectXLD[0], out TempRectXLD[0]);
                        ho_AllXLD[i].Dispose();
                    }
                    //生成有效模板
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    // The matcher now refers to the working region object itself, and
                    // ho_ModelRegions[0] is pointed at the same object further down.
                    MyShapeMatchsAll[0].m_ModelRegion = TempRectXLD[0];
                    // ModelNums decides how many regions are drawn and how many models are built
                    // below, and it is saved with the parameters.
                    MyModelParam.ModelNums = 1;
                }
                else if (MyModelParam.MatchMode == 2)
                {
                    //左右匹配时模板匹配域=左区域+右区域
                    TempRectXLD[0] = ho_AllXLD[0];
                    // Mode 2 keeps the first feature alone as model 0 and unites all later
                    // features into model 1. With exactly two features, model 1 is just the second
                    // feature.
                    for (int i = 1; i < MaxFtC; i++)
                    {
                        HOperatorSet.Union2(ho_AllXLD[i], TempRectXLD[1], out TempRectXLD[1]);
                        ho_AllXLD[i].Dispose();
                    }
                    //生成有效模板
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[0].m_ModelRegion = TempRectXLD[0];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[1].m_ModelRegion);
                    MyShapeMatchsAll[1].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[1].m_ModelRegion = TempRectXLD[1];
                    // Two models: the left feature, and the union of the rest.
                    MyModelParam.ModelNums = 2;
                }
                else if (MyModelParam.MatchMode == 3)
                {
                    //角度匹配时模板匹配与角度匹配区域独立
                    for (int i = 0; i < MaxFtC - 1; i++)
                    {
                        // Mode 3 unites all features but the last into model 0.
                        HOperatorSet.Union2(ho_AllXLD[i], TempRectXLD[0], out TempRectXLD[0]);
                        ho_AllXLD[i].Dispose();
                    }
                    // The last feature alone becomes model 1. With FTCount 2, each model is a
                    // single feature.
                    TempRectXLD[1] = ho_AllXLD[MaxFtC - 1];
                    //生成有效模板
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[0].m_ModelRegion = TempRectXLD[0];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[1].m_ModelRegion);
                    MyShapeMatchsAll[1].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[1].m_ModelRegion = TempRectXLD[1];
                    MyModelParam.ModelNums = 2;
                }
                else if (MyModelParam.MatchMode == 4)
                {
                    //左右和角度匹配时模板匹配域=左区域+右区域，角度匹配区域独立
                    TempRectXLD[0] = ho_AllXLD[0];
                    // Mode 4 splits the features into three models: the first feature, the union
                    // of the middle ones, and the last feature. With FTCount 3, model 1 is just
                    // feature 1; radioButton4 refuses fewer than three features.
                    for (int i = 1; i < MaxFtC - 1; i++)
                    {
                        HOperatorSet.Union2(ho_AllXLD[i], TempRectXLD[1], out TempRectXLD[1]);
                        ho_AllXLD[i].Dispose();
                    }
                    TempRectXLD[2] = ho_AllXLD[MaxFtC - 1];
                    //生成有效模板
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[0].m_ModelRegion = TempRectXLD[0];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[1].m_ModelRegion);
                    MyShapeMatchsAll[1].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[1].m_ModelRegion = TempRectXLD[1];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[2].m_ModelRegion);
                    MyShapeMatchsAll[2].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[2].m_ModelRegion = TempRectXLD[2];
                    // Three models in this mode, so indices 0 to 2 of MyShapeMatchsAll and the
                    // stored arrays are used.
                    MyModelParam.ModelNums = 3;
                }
                #endregion
                
                //显示模板匹配区域  
                for (int zz = 0; zz < MyModelParam.ModelNums; zz++)
                {
                    // Same colour scheme as at load, but here the blue angle region is the last
                    // model index, ModelNums-1.
                    ho_RectXLD.Dispose();
                    HOperatorSet.GenContourRegionXld(MyShapeMatchsAll[zz].m_ModelRegion, out ho_RectXLD, "border");
                    HXLD currentRegion = new HXLD(ho_RectXLD);
                    ho_RectXLD.Dispose();
                    if (MyModelParam.MatchMode == 1)//整体匹配
                    {
                        viewController1.addIconicVarColor(currentRegion, "magenta");
                        
                    }
                    else if (MyModelParam.MatchMode == 2)   //左右匹配
                    {
                        if (zz == 0)
                        {
                            viewController1.addIconicVarColor(currentRegion, "#BFFFFF");                       
                        }
                        else
                        {
                            viewController1.addIconicVarColor(currentRegion, "magenta");                            
                        }
                    }
                    else if (MyModelParam.MatchMode == 3)//角度匹配
                    {
                        if (zz == MyModelParam.ModelNums - 1)
                        {
                            viewController1.addIconicVarColor(currentRegion, "blue");
                        }
                        else
                        {
                            viewController1.addIconicVarColor(currentRegion, "magenta");
                        }
                    }
                    else if (MyModelParam.MatchMode == 4) //左右和角度匹配
                    {
                        if (zz == 0)
                        {
                            viewController1.addIconicVarColor(currentRegion, "#BFFFFF");
                        }
                        else if (zz == MyModelParam.ModelNums - 1)
                        {
                            viewController1.addIconicVarColor(currentRegion, "blue");
                        }
                        else
                        {
                            viewController1.addIconicVarColor(currentRegion, "magenta");
                        }

                    }
                }

                //显示轮廓线
                HObject ho_RectXLD3;
                HOperatorSet.GenEmptyObj(out ho_RectXLD3);
                HTuple hv_RectY = new HTuple(), hv_RectX = new HTuple();
                // Green outline from the first MaxCarveNums stored outline points, as at load.
                for (int Z = 0; Z < MyModelParam.MaxCarveNums; Z++)
                {
                    hv_RectX[Z] = MyModelParam.CounterPointsX[Z];
                    hv_RectY[Z] = MyModelParam.CounterPointsY[Z];
                }
                ho_RectXLD3.Dispose();
                HOperatorSet.GenContourPolygonXld(out ho_RectXLD3, hv_RectY, hv_RectX);
                HXLD contour = new HXLD(ho_RectXLD3);
                ho_RectXLD3.Dispose();
                viewController1.addIconicVarColor(contour, "green");

                //形状匹配模板生成计算
                HTuple TranHomMat2D = new HTuple();                
                HTuple Area = null, Row = null, Column = null;
                double[] temModelY = new double[MaxFtC];
                double[] temModelX = new double[MaxFtC];                              
                // For each model, the region centre becomes its reference point, and the matcher
                // gets its own copy of the preprocessed image. The shape or NCC model is then
                // built and saved, and the centre is recorded with angle 0 in both the matcher and
                // the parameters.
                for (int i = 0; i < MyModelParam.ModelNums; i++)
                {
                    //计算模板位置 
                    HOperatorSet.AreaCenter(MyShapeMatchsAll[i].m_ModelRegion, out Area, out Row, out Column);
                    // Row and Column are the region's centre of gravity. A rectangle 100 columns
                    // wide and 40 rows high starting at (200, 300) gives (219.5, 349.5).
                    temModelY[i] = Row.D;
                    temModelX[i] = Column.D;
                    MyShapeMatchsAll[i].m_Image.Dispose();
                    //为每个模板分配内存
                    HOperatorSet.CopyImage(NewModelHImage, out MyShapeMatchsAll[i].m_Image);

                    // In modes 2 and 4, shape model 0 is not rebuilt here: CreateTemp2 builds it
                    // from the second contour set. Only its stored contour is redrawn.
                    if (MyModelParam.MatchType == 1)
                    {
                        //形状匹配时创建参考旋转角度的ROI轮廓
                        if (i == 0 && (MyModelParam.MatchMode == 2 || MyModelParam.MatchMode == 4))
                        {
                            HXLD currentRegion2 = new HXLD(MyModelParam.ho_ContoursAffinTrans[i]);
                            viewController1.addIconicVarColor(currentRegion2, "red");
                        }
                        else
                        {
                            try
                            {
                                // The old model is released first. The empty catch lets a matcher
                                // without a model pass through.
                                HOperatorSet.ClearShapeModel(MyShapeMatchsAll[i].hv_ModelId);
                            }
                            catch
                            {

                            }
                            MyShapeMatchsAll[i].hv_ModelId = null;
                            // Uses the first parameter set's low and high contrast and minimum
                            // length.
                            if (MyShapeMatchsAll[i].CreateShapeModel(MyModelParam.LowCon, MyModelParam.HighCon, MyModelParam.MinL))
                            {
                                ho_RectXLD.Dispose();
                                // Model contours come back relative to the model origin. They are
                                // translated by the region centre so they are drawn where the
                                // model was taken.
                                HOperatorSet.GetShapeModelContours(out ho_RectXLD, MyShapeMatchsAll[i].hv_ModelId, 1);
                                HOperatorSet.HomMat2dIdentity(out TranHomMat2D);
                                HOperatorSet.HomMat2dTranslate(TranHomMat2D, temModelY[i], temModelX[i], out TranHomMat2D);
                                MyModelParam.ho_ContoursAffinTrans[i].Dispose();
                                // The transformed contours are stored in the parameters, which is
                                // what FrmMatchSetting_Load draws in red next time.
                                HOperatorSet.AffineTransContourXld(ho_RectXLD, out MyModelParam.ho_ContoursAffinTrans[i], TranHomMat2D);
                                HXLD currentRegion2 = new HXLD(MyModelParam.ho_ContoursAffinTrans[i]);
                                viewController1.addIconicVarColor(currentRegion2, "red");
                                //保存模板
                                if (!MyShapeMatchsAll[i].WriteShapeModel(strPath + "Template2\\Model" + ModelWhich.ToString() + i.ToString()))
                                {
                                    myMsg.Show(MyLangConfig.FMatchSet_SaveModelFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                }
                            }
                            else
                            {
                                // This exact text also stops the form from closing;
                                // FrmMatchSetting_FormClosing compares against it.
                                labResultDis.Text = MyLangConfig.FMatchSet_CreateModelFailed;
                                return false;
                            }
                        }
                    }
                    else if (MyModelParam.MatchType == 2)
                    {
                        try
                        {
                            HOperatorSet.ClearNccModel(MyShapeMatchsAll[i].hv_ModelId);
                        }
                        catch
                        {

                        }
                        MyShapeMatchsAll[i].hv_ModelId = null;
                        // NCC models take only MatchAngle; the contour settings do not apply to
                        // them.
                        if (MyShapeMatchsAll[i].CreateNCCModel(MyModelParam.MatchAngle))
                        {
                            //保存模板
                            if (!MyShapeMatchsAll[i].WriteNccModel(strPath + "Template2\\Model" + ModelWhich.ToString() + i.ToString()))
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
                    // Releases the contour object reused by the next iteration.
                    ho_RectXLD.Dispose();
                    #region 设置形状匹配块的相对位置        
                    MyShapeMatchsAll[i].m_ModelX = temModelX[i];
                    MyShapeMatchsAll[i].m_ModelY = temModelY[i];
                    // Positions are stored with angle 0 as the template's reference pose.
                    MyShapeMatchsAll[i].m_ModelAngle = 0;
                    MyModelParam.ShapeModelX[i] = temModelX[i];
                    MyModelParam.ShapeModelY[i] = temModelY[i];
                    MyModelParam.ShapeModelAngle[i] = 0;
                    // The parameter object keeps a reference to the same region object the matcher
                    // uses.
                    MyModelParam.ho_ModelRegions[i] = MyShapeMatchsAll[i].m_ModelRegion;                    
                    // The image copy is released once the model has been created from it.
                    MyShapeMatchsAll[i].m_Image.Dispose();                                       
                    #endregion
                }
                viewController1.repaint();                
                // The edited parameters replace this model's slot, and the whole list is
                // serialized. The file is opened with OpenOrCreate and written from its start.
                ALLModelParam[ModelWhich] = MyModelParam;
                using (FileStream SaveFileStream = new FileStream(strPath + "Template2\\ModelParam.ymtpl", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    BinaryFormatter binaFormat = new BinaryFormatter();
                    binaFormat.Serialize(SaveFileStream, ALLModelParam);
                    SaveFileStream.Flush();
                    SaveFileStream.Dispose();
                }
                // Sent only after the model files and the parameter file are written.
                SendMessage(MemRecHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                GC.Collect();
                return true;
            }
            catch (Exception ex)
            {
                // Any HALCON or file error is shown and reported as failure. labResultDis keeps
                // its text, so closing is not blocked by this path.
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
                return false;
            }
        }

        private bool CreateTemp2()
        {
            // Builds only model 0, the left region of modes 2 and 4, from the second contour set
            // LowCon2, HighCon2 and MinL2. It uses the same region split as CreateTemp and redraws
            // just that region and its contour. It saves the model and parameter list and notifies
            // the helper. In other modes no region is reassigned, and model 0 is rebuilt from its
            // existing region.
            HObject ho_RectXLD, ho_Image;
            HOperatorSet.GenEmptyObj(out ho_Image);
            HOperatorSet.GenEmptyObj(out ho_RectXLD);
            try
            {
                labResultDis.Text = "";
                ClearMessage();
                viewController1.clearList();
                MyImagePro.ImagePreProcess(MyModelParam.ImageProcessMode, MyModelParam.Smooth, MyModelParam.Contrast, MyModelParam.OverlapWidth, MyModelParam.OverlapHeight, MyModelParam.OverlapAmbiguity, OldModelHImage, out NewModelHImage);
                viewController1.addIconicVar(NewModelHImage);
                viewController1.repaint();
                int MaxFtC = MyModelParam.FTCount;
                ho_Image.Dispose();
                ArrayList alAr = new ArrayList();
                ArrayList alBr = new ArrayList();
                alAr.Clear();
                alBr.Clear();
                int Flag = 0;
                //获取配置中的每个特征点信息
                for (int i = 0; i < MaxFtC; i++)
                {
                    int FTLength = MyModelParam.FTPLength[i];
                    //获取位置索引
                    if (i == 0)
                    {
                        Flag = 0;
                    }
                    else
                    {
                        Flag = Flag + MyModelParam.FTPLength[i - 1];
                    }
                    double[] tempPointsX = new double[FTLength];
                    double[] tempPointsY = new double[FTLength];
                    for (int j = 0; j < FTLength; j++)
                    {
                        tempPointsX[j] = MyModelParam.FTPointsX[j + Flag];
                        tempPointsY[j] = MyModelParam.FTPointsY[j + Flag];
                    }
                    alAr.Add(tempPointsX);
                    alBr.Add(tempPointsY);
                }
                //根据获取的特征点信息生成模板检测区域XLD
                HObject[] ho_AllXLD = new HObject[MaxFtC];
                // A failure in any feature region stops this build before model 0 is touched.
                for (int i = 0; i < MaxFtC; i++)
                {
                    HOperatorSet.GenEmptyObj(out ho_AllXLD[i]);
                    ho_AllXLD[i].Dispose();
                    if (!MyImagePro.CreatModelRegion((double[])alAr[i], (double[])alBr[i], out ho_AllXLD[i]))
                    {
                        myMsg.Show(MyLangConfig.FMain_GenTemRegionErr, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return false;
                    }
                }

                // Only the working regions are reset here; ho_ModelRegions keeps its entries until
                // model 0's is replaced below.
                HObject[] TempRectXLD = new HObject[3];
                for (int i = 0; i < TempRectXLD.Length; i++)
                {
                    HOperatorSet.GenEmptyObj(out TempRectXLD[i]);
                }

                #region 匹配模式
                // Mode 2: the first feature is model 0, and the rest are united into model 1.
                if (MyModelParam.MatchMode == 2)
                {
                    //左右匹配时模板匹配域=左区域+右区域
                    TempRectXLD[0] = ho_AllXLD[0];
                    for (int i = 1; i < MaxFtC; i++)
                    {
                        HOperatorSet.Union2(ho_AllXLD[i], TempRectXLD[1], out TempRectXLD[1]);
                        ho_AllXLD[i].Dispose();
                    }
                    //生成有效模板
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[0].m_ModelRegion = TempRectXLD[0];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[1].m_ModelRegion);
                    MyShapeMatchsAll[1].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[1].m_ModelRegion = TempRectXLD[1];
                    MyModelParam.ModelNums = 2;
                }
               
                else if (MyModelParam.MatchMode == 4)
                {
                    //左右和角度匹配时模板匹配域=左区域+右区域，角度匹配区域独立
                    TempRectXLD[0] = ho_AllXLD[0];
                    // Mode 4: first feature, union of the middle ones, and the last feature as
                    // models 0, 1 and 2.
                    for (int i = 1; i < MaxFtC - 1; i++)
                    {
                        HOperatorSet.Union2(ho_AllXLD[i], TempRectXLD[1], out TempRectXLD[1]);
                        ho_AllXLD[i].Dispose();
                    }
                    TempRectXLD[2] = ho_AllXLD[MaxFtC - 1];
                    //生成有效模板
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[0].m_ModelRegion);
                    MyShapeMatchsAll[0].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[0].m_ModelRegion = TempRectXLD[0];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[1].m_ModelRegion);
                    MyShapeMatchsAll[1].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[1].m_ModelRegion = TempRectXLD[1];
                    HOperatorSet.GenEmptyObj(out MyShapeMatchsAll[2].m_ModelRegion);
                    MyShapeMatchsAll[2].m_ModelRegion.Dispose();
                    MyShapeMatchsAll[2].m_ModelRegion = TempRectXLD[2];
                    MyModelParam.ModelNums = 3;
                }
                #endregion

                //显示模板匹配区域  
                for (int zz = 0; zz < MyModelParam.ModelNums; zz++)
                {
                    // Only model 0 is outlined, in the left-right colour.
                    ho_RectXLD.Dispose();
                    HOperatorSet.GenContourRegionXld(MyShapeMatchsAll[zz].m_ModelRegion, out ho_RectXLD, "border");
                    HXLD currentRegion = new HXLD(ho_RectXLD);
                    ho_RectXLD.Dispose();                    
                    if (MyModelParam.MatchMode == 2)   //左右匹配
                    {
                        if (zz == 0)
                        {
                            viewController1.addIconicVarColor(currentRegion, "#BFFFFF");
                        }
                    }
                    else if (MyModelParam.MatchMode == 4) //左右和角度匹配
                    {
                        if (zz == 0)
                        {
                            viewController1.addIconicVarColor(currentRegion, "#BFFFFF");
                        }
                    }
                }
                //形状匹配模板生成计算
                HTuple TranHomMat2D = new HTuple();
                HTuple Area = null, Row = null, Column = null;
                double[] temModelY = new double[MaxFtC];
                double[] temModelX = new double[MaxFtC];
                // The loop covers index 0 only, the left model.
                for (int i = 0; i < 1; i++)
                {
                    //计算模板位置 
                    HOperatorSet.AreaCenter(MyShapeMatchsAll[i].m_ModelRegion, out Area, out Row, out Column);
                    temModelY[i] = Row.D;
                    temModelX[i] = Column.D;
                    MyShapeMatchsAll[i].m_Image.Dispose();
                    //为每个模板分配内存
                    HOperatorSet.CopyImage(NewModelHImage, out MyShapeMatchsAll[i].m_Image);                    
                    if (MyModelParam.MatchType == 1)
                    {                        
                        try
                        {
                            // The empty catch lets a matcher without a model pass through.
                            HOperatorSet.ClearShapeModel(MyShapeMatchsAll[i].hv_ModelId);
                        }
                        catch
                        {

                        }
                        MyShapeMatchsAll[i].hv_ModelId = null;
                        // Second parameter set for the contour extraction of the left model.
                        if (MyShapeMatchsAll[i].CreateShapeModel(MyModelParam.LowCon2, MyModelParam.HighCon2, MyModelParam.MinL2))
                        {
                            ho_RectXLD.Dispose();
                            HOperatorSet.GetShapeModelContours(out ho_RectXLD, MyShapeMatchsAll[i].hv_ModelId, 1);
                            HOperatorSet.HomMat2dIdentity(out TranHomMat2D);
                            HOperatorSet.HomMat2dTranslate(TranHomMat2D, temModelY[i], temModelX[i], out TranHomMat2D);
                            // A fresh object replaces the stored contour before the translated one
                            // is written into it.
                            MyModelParam.ho_ContoursAffinTrans[i] = new HObject();
                            MyModelParam.ho_ContoursAffinTrans[i].Dispose();
                            HOperatorSet.AffineTransContourXld(ho_RectXLD, out MyModelParam.ho_ContoursAffinTrans[i], TranHomMat2D);
                            HXLD currentRegion2 = new HXLD(MyModelParam.ho_ContoursAffinTrans[i]);
                            viewController1.addIconicVarColor(currentRegion2, "red");
                            //保存模板
                            if (!MyShapeMatchsAll[i].WriteShapeModel(strPath + "Template2\\Model" + ModelWhich.ToString() + i.ToString()))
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
                        {

                        }
                        MyShapeMatchsAll[i].hv_ModelId = null;
                        if (MyShapeMatchsAll[i].CreateNCCModel(MyModelParam.MatchAngle))
                        {
                            //保存模板
                            if (!MyShapeMatchsAll[i].WriteNccModel(strPath + "Template2\\Model" + ModelWhich.ToString() + i.ToString()))
                            {
                                myMsg.Show(MyLangConfig.FMatchSet_SaveModelFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            }
                        }
                        else
                        {
                            // Unlike CreateTemp, an NCC failure here shows a message and leaves
                            // labResultDis unchanged.
                            myMsg.Show(MyLangConfig.FMatchSet_CreateModelFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            return false;
                        }
                    }
                    ho_RectXLD.Dispose();
                    #region 设置形状匹配块的相对位置        
                    MyShapeMatchsAll[i].m_ModelX = temModelX[i];
                    MyShapeMatchsAll[i].m_ModelY = temModelY[i];
                    MyShapeMatchsAll[i].m_ModelAngle = 0;
                    MyModelParam.ShapeModelX[i] = temModelX[i];
                    MyModelParam.ShapeModelY[i] = temModelY[i];
                    MyModelParam.ShapeModelAngle[i] = 0;
                    // The stored left region now refers to the region model 0 was built from.
                    MyModelParam.ho_ModelRegions[i] = MyShapeMatchsAll[i].m_ModelRegion;
                    MyShapeMatchsAll[i].m_Image.Dispose();
                    #endregion
                }
                viewController1.repaint();
                // The list is serialized and the helper notified just as in CreateTemp.
                ALLModelParam[ModelWhich] = MyModelParam;
                using (FileStream SaveFileStream = new FileStream(strPath + "Template2\\ModelParam.ymtpl", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    BinaryFormatter binaFormat = new BinaryFormatter();
                    binaFormat.Serialize(SaveFileStream, ALLModelParam);
                    SaveFileStream.Flush();
                    SaveFileStream.Dispose();
                }
                SendMessage(MemRecHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                GC.Collect();
                return true;
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
                return false;
            }
        }

        private bool GetModelXYT(HObject H_Image, double OldX, double OldY, double OldT, double Len1, double Len2, out double NewX, out double NewY, out double NewT)
        {
            // Finds a reference position and angle from dark blobs inside a rotated rectangle. It
            // reduces the image to the rectangle around (OldX, OldY), keeps grey values 0 to 100
            // and splits them into connected blobs. It keeps blobs of area 200 to 1300 with width
            // 10 to 50 and height 10 to 60, ordered by area. At least four are needed; otherwise
            // indexing throws, and the catch returns false with all outputs 0.
            HObject ho_RectXLD, ho_ImageReduced;
            HOperatorSet.GenEmptyObj(out ho_RectXLD);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HObject ho_Region = new HObject();
            HOperatorSet.GenEmptyObj(out ho_Region);
            HObject ho_ConnectedRegions = new HObject();
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HObject ho_SelectedRegions = new HObject();
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            try
            {
                HTuple hv_Area = null, hv_Row = null, hv_Column = null, hv_RowSort = null, hv_PointOrder = null, hv_RowSort2 = null, hv_ColumnSort = null, hv_RectY = null;
                HTuple hv_MidY = null, hv_Angle1 = null, hv_Angle2 = null, hv_ThroughAngle = null, hv_ModelRow = null, hv_ModelRegionRow = null, hv_ModelRegionColumn = null;
                ho_RectXLD.Dispose();
                // Turning off clip_region is a global HALCON setting that stays in force after
                // this method. It lets the rectangle extend past the image border without being
                // cut.
                HOperatorSet.SetSystem("clip_region", "false");
                // GenRectangle2 takes the centre as row then column, the angle in radians, and two
                // half lengths. Len1 and Len2 are therefore half the side lengths.
                HOperatorSet.GenRectangle2(out ho_RectXLD, OldY, OldX, OldT, Len1,Len2);
                ho_ImageReduced.Dispose();
                HOperatorSet.ReduceDomain(H_Image, ho_RectXLD, out ho_ImageReduced);
                // Writes the reduced image as a15.bmp in the process's working directory on every
                // call.
                HOperatorSet.WriteImage(ho_ImageReduced, "bmp", 0, "a15");            
                ho_Region.Dispose();
                HOperatorSet.Threshold(ho_ImageReduced, out ho_Region, 0, 100);
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_Region, out ho_ConnectedRegions);
                ho_SelectedRegions.Dispose();
                // First filter by area, then by bounding-box width and height in one combined
                // SelectShape call.
                HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions, "area", "and", 200, 1300);
                HOperatorSet.SelectShape(ho_SelectedRegions, out ho_SelectedRegions, (new HTuple("width")).TupleConcat(
                    "height"), "and", (new HTuple(10)).TupleConcat(10), (new HTuple(50)).TupleConcat(
                    60));
                HOperatorSet.AreaCenter(ho_SelectedRegions, out hv_Area, out hv_Row, out hv_Column);
                // TupleSortIndex gives the blob indices in order of increasing area; areas 900,
                // 300 and 500 give 1, 2, 0. The loop below reorders rows and columns the same way.
                HOperatorSet.TupleSortIndex(hv_Area, out hv_RowSort);
                hv_RowSort2 = new HTuple();
                hv_ColumnSort = new HTuple();
                HTuple end_val300 = (new HTuple(hv_Area.TupleLength())) - 1;
                HTuple step_val300 = 1;
                for (hv_PointOrder = 0; hv_PointOrder.Continue(end_val300, step_val300); hv_PointOrder = hv_PointOrder.TupleAdd(step_val300))
                {
                    if (hv_RowSort2 == null)
                        hv_RowSort2 = new HTuple();
                    hv_RowSort2[hv_PointOrder] = ((hv_Row.TupleSelect(hv_RowSort)).TupleSelect(
                        hv_PointOrder));
                    if (hv_ColumnSort == null)
                        hv_ColumnSort = new HTuple();
                    hv_ColumnSort[hv_PointOrder] = ((hv_Column.TupleSelect(hv_RowSort)).TupleSelect(
                        hv_PointOrder));
                }
                // hv_MidY and hv_RectY are the column and row of the midpoint of the two smallest
                // blobs. hv_ModelRow is the column of the midpoint of the next two.
                hv_MidY = (hv_ColumnSort[0] + hv_ColumnSort[1]) / 2;
                hv_RectY = (hv_RowSort2[0] + hv_RowSort2[1]) / 2;
                hv_ModelRow = (hv_ColumnSort[2] + hv_ColumnSort[3]) / 2;
                // The angle is that of the line from the midpoint of blobs 2 and 3 to the midpoint
                // of blobs 0 and 1, against the horizontal axis. For midpoints (100, 200) and
                // (100, 300), it is 0.
                HOperatorSet.AngleLx((((hv_RowSort2.TupleSelect(2)) + (hv_RowSort2.TupleSelect(
                    3))) / 2), hv_ModelRow, hv_RectY, hv_MidY, out hv_Angle1);
                HOperatorSet.AngleLx(hv_RowSort2.TupleSelect(2), hv_ColumnSort.TupleSelect(2), hv_RowSort2.TupleSelect(
                    3), hv_ColumnSort.TupleSelect(3), out hv_Angle2);
                hv_ThroughAngle = hv_Angle1;
                // The reported position is the mean centre of all selected blobs, not only of the
                // four used for the angle.
                HOperatorSet.TupleMean(hv_RowSort2, out hv_ModelRegionRow);
                HOperatorSet.TupleMean(hv_ColumnSort, out hv_ModelRegionColumn);
                ho_RectXLD.Dispose();
                ho_ImageReduced.Dispose();
                ho_Region.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                NewX = hv_ModelRegionColumn;
                NewY = hv_ModelRegionRow;
                NewT = hv_ThroughAngle;
                GC.Collect();
                return true;
            }
            catch (Exception ex)
            {
                ho_RectXLD.Dispose();
                ho_ImageReduced.Dispose();
                ho_Region.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
                // On failure every output is 0, so callers must check the return value before
                // using them.
                NewX = 0;
                NewY = 0;
                NewT = 0;
                return false;
            }
        }

        /// <summary>
        /// Polls IsReCreateTemp every 500 ms for the whole life of the form. Match stays disabled
        /// while a rebuild is in progress. Exceptions are swallowed so that the loop keeps running.
        /// </summary>
        private void CreateTempRunning()
        {         
            while (true)
            {
                if (IsReCreateTemp == true)
                {
                    // The flag is cleared before the work starts, so a change made during the
                    // rebuild triggers one more pass.
                    IsReCreateTemp = false;
                    this.Match.Enabled = false;                   
                    try
                    {
                        // SaveParameter runs first, so the rebuild uses the values now in the
                        // controls.
                        SaveParameter();
                        // A left-model build queued by the mode radios runs before the full
                        // rebuild.
                        if (IsReCreateTemp2)
                        {
                            IsReCreateTemp2 = false;
                            CreateTemp2();
                        }
                        // CreateTemp clears the display, so its drawing replaces whatever
                        // CreateTemp2 drew.
                        CreateTemp();
                        // When the second set is being edited in a left-right mode, model 0 is
                        // built again from that set after the full rebuild.
                        if (this.radioButton2.Checked == true || this.radioButton4.Checked == true)
                        {
                            if (this.checkSecSetting.Checked == true)
                            {
                                CreateTemp2();
                            }
                        }
                    }
                    catch
                    {

                    }
                    // Set directly from this thread, which cross-thread checks being off allows.
                    this.Match.Enabled = true;
                }
                Thread.Sleep(500);
            }
        }


        /// <summary>
        /// 匹配线程
        /// </summary>
        private void MatchRunning()
        {
            // Polls IsMatchStart every 300 ms. One run shows the match image, sends the request to
            // the helper and waits up to 20 s for the reply. It then draws the result, or recovers
            // from a timeout by restarting the helper. Each run ends by clearing IsMatchStart and
            // enabling Match, also after an error.
            while (true)
            {
                if (IsMatchStart)
                {
                    // These UI updates are marshalled with Invoke, so they complete on the UI
                    // thread before the run continues.
                    this.Invoke((EventHandler)(delegate
                    {
                        this.Match.Enabled = false;
                    }));
                    this.Invoke((EventHandler)(delegate
                    {
                        this.labResultDis.Text = "";
                    }));
                    try
                    {
                        ClearMessage();
                        viewController1.clearList();
                        // The plain match image is shown while the helper works.
                        viewController1.addIconicVar(MatchHImage);
                        viewController1.repaint();
                        ArrayList MatchCirclesX = new ArrayList();
                        ArrayList MatchCirclesY = new ArrayList();
                        ArrayList Scores = new ArrayList();
                        int SingleMatchNums = 0;
                        RenveBex.SerialMatchCounts MatchCounts = new RenveBex.SerialMatchCounts();
                        // The request body is just InputModelCount, serialized as XML.
                        MatchCounts.ModelMatchCounts = InputModelCount;
                        System.Xml.Serialization.XmlSerializer formatter;
                        formatter = new System.Xml.Serialization.XmlSerializer(typeof(RenveBex.SerialMatchCounts));
                        using (MemoryStream flow = new MemoryStream())
                        {
                            try
                            {
                                formatter.Serialize(flow, MatchCounts);
                                // ToArray copies only the bytes written, so the length sent to the
                                // helper below is flow.Length.
                                SerbyteData = flow.ToArray();//注意GetBuffer和ToArray方法的区别。
                                // Written to shared memory before the message is sent, so the data
                                // is in place when the helper receives the notice.
                                MemMatch.Write(SerbyteData, 0, SerbyteData.Length);
                                flow.Dispose();
                                flow.Close();
                            }
                            catch (Exception)
                            {
                                myMsg.Show(MyLangConfig.FMatchSet_SerialFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            }
                        }
                        // wParam is the request length, and lParam is this form's handle, to which
                        // the helper replies with WM_MatchResult. SendMessage waits until the
                        // helper has handled the request.
                        SendMessage(MemRecHandle, WM_Match_EVENTS, SerbyteData.Length, FrmMatchSettingHandle);

                        // 20 000 ms timeout. DefWndProc sets MatchOver on the reply; no reply in
                        // time starts the recovery below.
                        if (MatchOver.WaitOne(20000) == false)
                        {
                            // The helper process is killed only while its window still exists.
                            if (FindWindow(null, "FrmShapeMatchL") != 0)
                            {
                                Process[] ps = Process.GetProcessesByName("YMMemoryReceiveL");
                                // GetProcessesByName returns an empty array when no process
                                // matches; the helper given by the caller is killed then.
                                Process ps1 = ps.Length > 0 ? ps[0] : MemoryReceive;
                                if (ps1 != null && !ps1.HasExited)
                                {
                                    ps1.Kill();
                                }
                            }
                            // Short pause, then a fresh helper is started hidden with strPath as
                            // its working directory.
                            Thread.Sleep(200);
                            Process MemRecProcess = new Process();
                            MemRecProcess.StartInfo.FileName = "YMMemoryReceiveL.exe";
                            MemRecProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            MemRecProcess.StartInfo.WorkingDirectory = strPath;
                            MemRecProcess.Start();
                            // Waits for the new helper's window with up to 51 lookups and 100 ms
                            // pauses, about 5 s in all. MemRecTimes ends above 50 only when the
                            // window never appeared.
                            int MemRecTimes = 0;
                            do
                            {
                                MemRecTimes++;
                                MemRecHandle = (IntPtr)FindWindow(null, "FrmShapeMatchL");
                                if (MemRecHandle != IntPtr.Zero)
                                {
                                    break;
                                }
                                else
                                {
                                    Thread.Sleep(100);
                                }
                            }
                            while (MemRecTimes <= 50);
                            if (MemRecTimes > 50)
                            {
                                myMsg.Show(MyLangConfig.FMatchSet_MemoryReceiveFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            }
                            // The new helper is handed the match image and the parameters again,
                            // then the user is told the match returned nothing.
                            SendMessage(MemRecHandle, WM_SendImage, 1, 1);
                            SendMessage(MemRecHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                            myMsg.Show(MyLangConfig.FMatchSet_MatchReturnFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            // Reset after a timeout too, so the next run's wait starts unset.
                            MatchOver.Reset();
                        }
                        else
                        {
                            // Reset before reading, so the next run's wait blocks until a new
                            // reply.
                            MatchOver.Reset();
                            Byte[] MatchResArr = new byte[MatchResByteLen];
                            // Reads exactly the length the helper sent with its reply.
                            MemMatchRes.Read(ref MatchResArr, 0, MatchResByteLen);
                            RenveBex.SerialMatchResultALL MatchResALL = new RenveBex.SerialMatchResultALL();
                            formatter = new System.Xml.Serialization.XmlSerializer(typeof(RenveBex.SerialMatchResultALL));
                            bool IsDeserialized = true;
                            using (MemoryStream flow = new MemoryStream(MatchResArr))
                            {
                                try
                                {
                                    MatchResALL = (RenveBex.SerialMatchResultALL)formatter.Deserialize(flow);
                                }
                                catch (Exception)
                                {
                                    myMsg.Show(MyLangConfig.FMatchSet_MatchDeserialFailed, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                    // A bad reply is reported and counts as zero matches.
                                    IsDeserialized = false;
                                }
                            }
                            if (IsDeserialized)
                            {
                                //制作轮廓
                                int Flag = 0;
                                // Result contours are flattened like the feature points:
                                // EachCountLenth holds each match's point count, and Flag its
                                // start. Counts 8, 8 and 8 give starts 0, 8 and 16.
                                for (int i = 0; i < MatchResALL.AllMatchNums; i++)
                                {

                                    int FTLength = (int)MatchResALL.EachCountLenth[i];
                                    //获取位置索引
                                    if (i == 0)
                                    {
                                        Flag = 0;
                                    }
                                    else
                                    {
                                        Flag = Flag + (int)MatchResALL.EachCountLenth[i - 1];
                                    }
                                    double[] tempPointsX = new double[FTLength];
                                    double[] tempPointsY = new double[FTLength];
                                    for (int j = 0; j < FTLength; j++)
                                    {
                                        tempPointsX[j] = MatchResALL.AllMatchCounsPX[j + Flag];
                                        tempPointsY[j] = MatchResALL.AllMatchCounsPY[j + Flag];
                                    }
                                    MatchCirclesX.Add(tempPointsX);
                                    MatchCirclesY.Add(tempPointsY);
                                }

                                // Scores is the deserialized list itself, and it is cleared after
                                // display.
                                Scores = MatchResALL.AllMatchScores;
                                SingleMatchNums = MatchResALL.AllMatchNums;
                                // With no matches, nothing is drawn beyond the plain match image,
                                // and the label shows 0.
                                if (SingleMatchNums > 0)
                                {
                                    #region 显示结果
                                    HObject ho_RectXLD, ho_RectXLD2;
                                    HOperatorSet.GenEmptyObj(out ho_RectXLD);
                                    HOperatorSet.GenEmptyObj(out ho_RectXLD2);
                                    HTuple MatchX, MatchY, MatchArea;
                                    float[] ModelPointX = new float[SingleMatchNums];
                                    float[] ModelPointY = new float[SingleMatchNums];
                                    double[] XLD_Width = new double[SingleMatchNums];
                                    double[] XLD_Height = new double[SingleMatchNums];
                                    // The previous run's annotated image and graphics are released
                                    // before new ones are built.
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

                                    for (int i = 0; i < SingleMatchNums; i++)
                                    {
                                        double[] TempRowLine = (double[])MatchCirclesX[i];
                                        double[] TempColLine = (double[])MatchCirclesY[i];
                                        HTuple hv_RectY = new HTuple(), hv_RectX = new HTuple();
                                        // Only the first MaxCarveNums points of each contour are
                                        // used, so every match has to carry at least that many.
                                        for (int Z = 0; Z < MyModelParam.MaxCarveNums; Z++)
                                        {
                                            // PX values become the polygon columns and PY values
                                            // the rows, since GenContourPolygonXld takes rows
                                            // first.
                                            hv_RectX[Z] = TempRowLine[Z];
                                            hv_RectY[Z] = TempColLine[Z];
                                        }
                                        ho_RectXLD.Dispose();
                                        HOperatorSet.GenContourPolygonXld(out ho_RectXLD, hv_RectY, hv_RectX);
                                        //计算宽高
                                        XLD_Width[i] = TempColLine.Max() - TempColLine.Min();
                                        XLD_Height[i] = TempRowLine.Max() - TempRowLine.Min();
                                        //计算结果点
                                        HOperatorSet.AreaCenterPointsXld(ho_RectXLD, out MatchArea, out MatchX, out MatchY);
                                        ho_RectXLD2.Dispose();
                                        // A 20-pixel cross at angle 0 marks each centre. Crosses
                                        // and outlines collect in MatchPoints in the order cross,
                                        // outline, per match.
                                        HOperatorSet.GenCrossContourXld(out ho_RectXLD2, MatchX, MatchY, 20, 0);
                                        HXLD Point = new HXLD(ho_RectXLD2);
                                        ho_RectXLD2.Dispose();
                                        HOperatorSet.ConcatObj(MatchPoints, Point, out MatchPoints);
                                        HXLD Line = new HXLD(ho_RectXLD);
                                        ho_RectXLD.Dispose();
                                        HOperatorSet.ConcatObj(MatchPoints, Line, out MatchPoints);
                                        // Swapped back: ModelPointX is the image column and
                                        // ModelPointY the row, which is what the bitmap drawing in
                                        // DisplayString expects.
                                        ModelPointX[i] = MatchY.ToFArr()[0];
                                        ModelPointY[i] = MatchX.ToFArr()[0];
                                    }
                                    try
                                    {
                                        // DisplayString reports its own errors; anything escaping
                                        // it is only logged.
                                        DisplayString(ModelPointX, ModelPointY, XLD_Width, XLD_Height, Scores);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Instance.WriteException(ex, "显示匹配结果失败！");
                                    }
                                    viewController1.repaint();
                                    //恢复该变量的空值
                                    MatchCirclesX.Clear();
                                    MatchCirclesY.Clear();
                                    Scores.Clear();
                                    #endregion
                                }
                            }
                        }
                        this.Invoke((EventHandler)(delegate
                        {
                            // Shows the number of matches. SingleMatchNums stays 0 after a timeout
                            // or a failed deserialization.
                            this.labResultDis.Text = MyLangConfig.FMatchSet_MatchNum + SingleMatchNums;
                        }));
                        GC.Collect();
                    }
                    catch (Exception ex)
                    {
                        myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
                        Logger.Instance.WriteException(ex, "123");
                    }

                    // Reached after an exception as well, so a failed run does not leave matching
                    // locked.
                    IsMatchStart = false;
                    viewController1.setViewState(10);
                    viewController1.resetWindow();
                    viewController1.repaint();
                    this.Invoke((EventHandler)(delegate
                    {
                        this.Match.Enabled = true;
                    }));

                }
                // Poll interval; a click is picked up within about this time.
                Thread.Sleep(300);
            }
        }
        //显示匹配结果，以标注的方式显示结果参数
        /// <summary>
        /// 显示匹配结果，以匹配分数显示为主
        /// </summary>
        /// <param name="ModelPointX"></param>
        /// <param name="ModelPointY"></param>
        /// <param name="XLD_Width"></param>
        /// <param name="XLD_Height"></param>
        /// <param name="SingleMatchScores"></param>
        public void DisplayString(float[] ModelPointX, float[] ModelPointY, double[] XLD_Width, double[] XLD_Height, ArrayList SingleMatchScores)
        {
            // Paints "NO<n>:<score>" for each score onto the JPEG copy of the match image and
            // saves it as NewMatchHImage.jpg. It reads that file back with HALCON and shows it
            // with the graphics in MatchPoints. Scores and points are paired by index, so there
            // must be at least as many points as scores, and at least one match for the font size.
            try
            {
                float FontSizeVal;//文本字体大小
                Color ShowStrColor = Color.Blue;//文本颜色
                // The font size is a third of the first match's mean side in display pixels. Width
                // 300, height 180 and Zoomfactor 4 give 60, so the font is 20 points.
                FontSizeVal = (float)((XLD_Width[0] + XLD_Height[0]) / (2 * Zoomfactor));
                FontSizeVal = FontSizeVal / 3;
                // The file written by the constructor or OpenFileDia; the path assumes HALCON
                // added the .jpg extension.
                Bitmap bmp = new Bitmap(strPath + "VisionPic/MatchHImage.jpg");
                Int32 w = bmp.Width;
                Int32 h = bmp.Height;
                // GDI+ cannot create a Graphics object on an indexed bitmap. Such images are first
                // drawn onto a 24-bit RGB bitmap of the same size.
                if (IsPixelFormatIndexed(bmp.PixelFormat))
                {
                    using (Bitmap bitmap = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                    {
                        using (Graphics gg = Graphics.FromImage(bitmap))
                        {
                            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                            Rectangle rect2 = new Rectangle(0, 0, bmp.Width, bmp.Height);
                            GC.Collect();
                            gg.DrawImage(bmp, rect, rect2, GraphicsUnit.Pixel);
                            Font drawFontNum = new Font("Microsoft Sans Serif", FontSizeVal);
                            SolidBrush drawBrushNum1 = new SolidBrush(ShowStrColor);
                            for (int i = 0; i < SingleMatchScores.Count; i++)
                            {
                                string drawStringNum = "NO" + (i + 1).ToString() + ":" + SingleMatchScores[i];
                                SizeF stringSizeNum = gg.MeasureString(drawStringNum, drawFontNum);
                                // Each label is centred horizontally on its point, with its top
                                // edge at the point's row.
                                gg.DrawString(drawStringNum, drawFontNum, drawBrushNum1, new PointF(ModelPointX[i] - stringSizeNum.Width / 2, ModelPointY[i]));
                                Thread.Sleep(50);
                            }
                            // Written under a different name from the source JPEG, which the
                            // loaded Bitmap keeps open.
                            bitmap.Save(strPath + "VisionPic/NewMatchHImage.jpg");
                            bitmap.Dispose();
                            gg.Dispose();

                        }
                    }
                }
                else if (!IsPixelFormatIndexed(bmp.PixelFormat))
                {
                    Graphics gg = Graphics.FromImage(bmp);
                    Font drawFontNum = new Font("Microsoft Sans Serif", FontSizeVal);
                    SolidBrush drawBrushNum1 = new SolidBrush(ShowStrColor);
                    for (int i = 0; i < SingleMatchScores.Count; i++)
                    {
                        string drawStringNum = "NO" + (i + 1).ToString() + ":" + SingleMatchScores[i];
                        SizeF stringSizeNum = gg.MeasureString(drawStringNum, drawFontNum);
                        gg.DrawString(drawStringNum, drawFontNum, drawBrushNum1, new PointF(ModelPointX[i] - stringSizeNum.Width / 2, ModelPointY[i]));
                        Thread.Sleep(50);
                    }
                    // Saved under the new name as well, since bmp still holds the source file open
                    // here.
                    bmp.Save(strPath + "VisionPic/NewMatchHImage.jpg");
                    bmp.Dispose();
                    gg.Dispose();
                }
               
                
                HObject Image;
                HOperatorSet.GenEmptyObj(out Image);
                Image.Dispose();
                // ReadImage is given the name without an extension, and HALCON finds the .jpg just
                // saved.
                HOperatorSet.ReadImage(out Image, strPath + "VisionPic\\NewMatchHImage");
                //显示形状匹配结果
                viewController1.clearList();
                H_ShowImage = new HImage(Image);
                HXLD Points = new HXLD(MatchPoints);
                viewController1.addIconicVar(H_ShowImage);
                viewController1.addIconicVar(Points);           
                Image.Dispose();
                MatchPoints.Dispose();
                GC.Collect();
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
            }
        }
        private bool IsPixelFormatIndexed(PixelFormat ImgPixelFormat)
        {
            // Linear search of indexedPixelFroats.
            foreach (PixelFormat pf in indexedPixelFroats)
                if (pf.Equals(ImgPixelFormat)) return true;
            return false;
        }
        private void Match_Click(object sender, EventArgs e)
        {
            // Matching needs a loaded match image and a model, and a click during a run only shows
            // a wait message. The current control values are saved first, then MatchRunning picks
            // up the flag within about 300 ms.
            if (MatchHImage.IsInitialized() == false)
            {
                this.labResultDis.Text = MyLangConfig.FMatchSet_NoMatchPic;
                return;
            }
            if (MyModelParam == null)
            {
                return;
            }
            else
            {
                if (IsMatchStart)
                {
                    myMsg.Show(MyLangConfig.FMatchSet_WaitMatching, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    return;
                }
            }
            SaveParameter();
            IsMatchStart = true;
        }

        /// <summary>
        /// 清除显示标记
        /// </summary>
        private void ClearMessage()
        {
            // Empties the twenty result labels lab1 to lab20, with one Invoke each. Invoke runs
            // the delegate directly on the UI thread, and blocks a worker until the UI thread has
            // run it.
            this.Invoke((EventHandler)(delegate
            {
                this.lab1.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab2.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab3.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab4.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab5.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab6.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab7.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab8.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab9.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab10.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab11.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab12.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab13.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab14.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab15.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab16.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab17.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab18.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab19.Text = "";
            }));
            this.Invoke((EventHandler)(delegate
            {
                this.lab20.Text = "";
            }));
        }

        private void DisplayMessage(int i, double X, double Y, string Mes)
        {
            // Places result label i+1 (lab1 to lab20 for i from 0 to 19) near a point in viewport
            // coordinates and sets its text; any other i changes nothing. The label's top-left is
            // 25 pixels left of and 10 below the point, shifted by viewPort1's position in panel1.
            // Point (100, 50) with the viewport at (67, 0) gives (142, 60).
            int PointX = 0, PointY = 0;
            Point TemPoint = viewPort1.Location;
            PointX = TemPoint.X + (int)X - 25;
            PointY = TemPoint.Y + (int)(Y) + 10;
            switch (i)
            {
                case 0:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab1.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab1.Text = Mes;
                        }));
                        break;
                    }
                case 1:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab2.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab2.Text = Mes;
                        }));
                        break;
                    }
                case 2:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab3.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab3.Text = Mes;
                        }));
                        break;
                    }
                case 3:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab4.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab4.Text = Mes;
                        }));
                        break;
                    }
                case 4:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab5.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab5.Text = Mes;
                        }));
                        break;
                    }
                case 5:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab6.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab6.Text = Mes;
                        }));
                        break;
                    }
                case 6:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab7.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab7.Text = Mes;
                        }));
                        break;
                    }
                case 7:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab8.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab8.Text = Mes;
                        }));
                        break;
                    }
                case 8:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab9.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab9.Text = Mes;
                        }));
                        break;
                    }
                case 9:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab10.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab10.Text = Mes;
                        }));
                        break;
                    }
                case 10:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab11.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab11.Text = Mes;
                        }));
                        break;
                    }
                case 11:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab12.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab12.Text = Mes;
                        }));
                        break;
                    }
                case 12:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab13.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab13.Text = Mes;
                        }));
                        break;
                    }
                case 13:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab14.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab14.Text = Mes;
                        }));
                        break;
                    }
                case 14:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab15.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab15.Text = Mes;
                        }));
                        break;
                    }
                case 15:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab16.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab16.Text = Mes;
                        }));
                        break;
                    }
                case 16:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab17.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab17.Text = Mes;
                        }));
                        break;
                    }
                case 17:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab18.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab18.Text = Mes;
                        }));
                        break;
                    }
                case 18:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab19.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab19.Text = Mes;
                        }));
                        break;
                    }
                case 19:
                    {
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab20.Location = new Point(PointX, PointY);
                        }));
                        this.Invoke((EventHandler)(delegate
                        {
                            this.lab20.Text = Mes;
                        }));
                        break;
                    }
            }
        }
        private void ClearResult_Click(object sender, EventArgs e)
        {
            // With a model loaded, clears the labels and graphics, shows the original model image,
            // and releases the last annotated image and result graphics.
            if (MyModelParam != null)
            {
                ClearMessage();
                //清除屏幕绘制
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

        private void tBarSmooth_Scroll(object sender, EventArgs e)
        {
            // Shared by the preprocessing and contour sliders; the sender's name picks the numeric
            // box to update. Setting the box raises its ValueChanged handler, which writes the
            // same value back to the slider, so the pair stays in step without looping.
            try
            {
                TrackBar MyIner = (TrackBar)sender;
                if (MyIner.Name == "tBarSmooth")
                {
                    numSmooth.Value = this.tBarSmooth.Value;
                }
                else if (MyIner.Name == "tBarContrast")
                {
                    numContrast.Value = this.tBarContrast.Value;
                }
                else if (MyIner.Name == "tBarWidth")
                {
                    numWidth.Value = this.tBarWidth.Value;
                }
                else if (MyIner.Name == "tBarHeight")
                {
                    numHeight.Value = this.tBarHeight.Value;
                }
                else if (MyIner.Name == "tBarAmbiguity")
                {
                    numAmbiguity.Value = this.tBarAmbiguity.Value;
                }
                else if (MyIner.Name == "tBarLowCon")
                {
                    numLowCon.Value = this.tBarLowCon.Value;
                    // Keeps the low contrast below the high one: moving the low slider to 60 while
                    // high is 60 raises high to 61. tBarLowCon stops at 199 and tBarHighCon starts
                    // at 2, so a slider move always lands inside the other box's range.
                    if (numLowCon.Value >= numHighCon.Value)
                    {
                        numHighCon.Value = numLowCon.Value + 1;
                    }
                }
                else if (MyIner.Name == "tBarHighCon")
                {
                    numHighCon.Value = this.tBarHighCon.Value;
                    // Mirror rule: setting high to 35 while low is 35 lowers low to 34.
                    if (numLowCon.Value >= numHighCon.Value)
                    {
                        numLowCon.Value = numHighCon.Value - 1;
                    }
                }
                else if (MyIner.Name == "tBarMinL")
                {
                    numMinL.Value = this.tBarMinL.Value;
                }
                //搜索参数设置             
                IsReCreateTemp = true;
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
            }
        }

        private void tBarScore_Scroll(object sender, EventArgs e)
        {
            // Match-time settings only, so no template rebuild is requested. The values reach the
            // parameters through SaveParameter when Match is clicked. The greediness slider runs
            // from 0 to 10 in tenths, so 7 becomes 0.7.
            try
            {
                TrackBar MyIner = (TrackBar)sender;
                if (MyIner.Name == "tBarScore")
                {
                    numScore.Value = this.tBarScore.Value;
                }
                else if (MyIner.Name == "tBarAngle")
                {
                    numAngle.Value = this.tBarAngle.Value;
                }
                else if (MyIner.Name == "tBarGreediness")
                {
                    numGreediness.Value = (decimal)(tBarGreediness.Value * 0.1);
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
            }

        }

        private void numSmooth_ValueChanged(object sender, EventArgs e)
        {
            // Numeric-box side of the slider pairing. The cast truncates, and a value outside the
            // slider's range throws and is shown by the catch. Every change, including those
            // caused by ReadParameter, raises IsReCreateTemp.
            try
            {
                NumericUpDown MyIner = (NumericUpDown)sender;
                if (MyIner.Name == "numSmooth")
                {
                    tBarSmooth.Value = (int)numSmooth.Value;
                }
                else if (MyIner.Name == "numContrast")
                {
                    tBarContrast.Value = (int)numContrast.Value;
                }
                else if (MyIner.Name == "numWidth")
                {
                    tBarWidth.Value = (int)numWidth.Value;
                }
                else if (MyIner.Name == "numHeight")
                {
                    tBarHeight.Value = (int)numHeight.Value;
                }
                else if (MyIner.Name == "numAmbiguity")
                {
                    tBarAmbiguity.Value = (int)numAmbiguity.Value;
                }
                else if (MyIner.Name == "numLowCon")
                {
                    tBarLowCon.Value = (int)numLowCon.Value;
                    // Same low-below-high rule as on the slider path, applied when the low box is
                    // typed into.
                    if (numLowCon.Value >= numHighCon.Value)
                    {
                        numHighCon.Value = numLowCon.Value + 1;
                    }
                }
                else if (MyIner.Name == "numHighCon")
                {
                    tBarHighCon.Value = (int)numHighCon.Value;
                    if (numLowCon.Value >= numHighCon.Value)
                    {
                        numLowCon.Value = numHighCon.Value - 1;
                    }
                }
                else if (MyIner.Name == "numMinL")
                {
                    tBarMinL.Value = (int)numMinL.Value;
                }
                //搜索参数设置
                IsReCreateTemp = true;
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
            }
        }

        private void numScore_ValueChanged(object sender, EventArgs e)
        {
            // Greediness 0.7 becomes slider position 7.
            try
            {
                NumericUpDown MyIner = (NumericUpDown)sender;
                if (MyIner.Name == "numScore")
                {
                    tBarScore.Value = (int)numScore.Value;
                }
                else if (MyIner.Name == "numAngle")
                {
                    tBarAngle.Value = (int)numAngle.Value;
                }
                else if (MyIner.Name == "numGreediness")
                {
                    tBarGreediness.Value = (int)(numGreediness.Value * 10);
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
            }

        }

        /// <summary>
        /// 读取匹配检测参数
        /// </summary>
        /// <returns></returns>
        private bool ReadParameter()
        {
            // Fills the controls with the first parameter set, from Config when no model is given
            // and from the model otherwise. Values go into the numeric boxes and radios first,
            // whose handlers may queue a rebuild. The sliders are then set from the boxes, which
            // also covers boxes whose value did not change and so raised no event.
            try
            {
                if (MyModelParam == null)
                {
                    // Without a model, txtModelName is not filled.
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
                        // Mode 3 means both treatments: the radios are cleared, and ChekTogether's
                        // handler disables them.
                        radioSmooth.Checked = false;
                        radioDilation.Checked = false;
                        ChekTogether.Checked = true;
                    }
                    if (Config.M_IsChekSecondPos == 1)
                    {
                        this.ChekSecondPos.Checked = true;
                    }
                    else
                    {
                        this.ChekSecondPos.Checked = false;
                    }
                    if (Config.M_IsMatchRegion)
                    {
                        this.ChekMatchRegion.Checked = true;
                    }
                    else
                    {
                        this.ChekMatchRegion.Checked = false;
                    }
                }
                else
                {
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
                    numGreediness.Value = (decimal)MyModelParam.Greediness;
                    txtModelName.Text = MyModelParam.ModelName;
                    // Match type is applied before match mode. Choosing NCC forces radioButton1
                    // through its handler, and the stored mode is applied afterwards.
                    if (MyModelParam.MatchType == 1)
                    {
                        radioShapeM.Checked = true;
                    }
                    else if (MyModelParam.MatchType == 2)
                    {
                        radioNCCM.Checked = true;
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
                        this.ChekSecondPos.Checked = true;
                    }
                    else
                    {
                        this.ChekSecondPos.Checked = false;
                    }
                    if (MyModelParam.M_IsMatchRegion)
                    {
                        this.ChekMatchRegion.Checked = true;
                    }
                    else
                    {
                        this.ChekMatchRegion.Checked = false;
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
                }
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
                // Greediness from 0.0 to 1.0 maps to slider positions 0 to 10.
                tBarGreediness.Value = (int)(numGreediness.Value * 10);

                return true;
            }
            catch (Exception ex)
            {
                // A value outside a control's range throws; the remaining controls keep their
                // previous values.
                MessageBox.Show(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 读取第二组匹配检测参数
        /// </summary>
        /// <returns></returns>
        private bool ReadParameter2()
        {
            // Loads the second parameter set into the same controls. Match type, mode, match count
            // and name are left as they are.
            try
            {
                if (MyModelParam == null)
                {
                    numSmooth.Value = Config.M_Smooth2;
                    numContrast.Value = Config.M_Contrast2;
                    numWidth.Value = Config.M_OverlapWidth2;
                    numHeight.Value = Config.M_OverlapHeight2;
                    numAmbiguity.Value = Config.M_OverlapAmbiguity2;
                    numLowCon.Value = Config.M_LowCon2;
                    numHighCon.Value = Config.M_HighCon2;
                    numMinL.Value = Config.M_MinL2;
                    numScore.Value = Config.M_MatchScore2;
                    numAngle.Value = Config.M_MatchAngle2;
                    numGreediness.Value = (decimal)Config.M_Greediness2;
                    if (Config.M_ImageProcessMode2 == 1)
                    {
                        radioSmooth.Checked = true;
                    }
                    else if (Config.M_ImageProcessMode2 == 2)
                    {
                        radioDilation.Checked = true;
                    }
                    else if (Config.M_ImageProcessMode2 == 3)
                    {
                        radioSmooth.Checked = false;
                        radioDilation.Checked = false;
                        ChekTogether.Checked = true;
                    }
                }
                else
                {
                    numSmooth.Value = MyModelParam.Smooth2;
                    numContrast.Value = MyModelParam.Contrast2;
                    numWidth.Value = MyModelParam.OverlapWidth2;
                    numHeight.Value = MyModelParam.OverlapHeight2;
                    numAmbiguity.Value = MyModelParam.OverlapAmbiguity2;
                    numLowCon.Value = MyModelParam.LowCon2;
                    numHighCon.Value = MyModelParam.HighCon2;
                    numMinL.Value = MyModelParam.MinL2;
                    numScore.Value = MyModelParam.MatchScore2;
                    numAngle.Value = MyModelParam.MatchAngle2;
                    numGreediness.Value = (decimal)MyModelParam.Greediness2;
                    if (MyModelParam.ImageProcessMode2 == 1)
                    {
                        radioSmooth.Checked = true;
                    }
                    else if (MyModelParam.ImageProcessMode2 == 2)
                    {
                        radioDilation.Checked = true;
                    }
                    else if (MyModelParam.ImageProcessMode2 == 3)
                    {
                        radioSmooth.Checked = false;
                        radioDilation.Checked = false;
                        ChekTogether.Checked = true;
                    }
                }
                // Sliders follow the boxes, as in ReadParameter.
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
        /// 保存匹配参数
        /// </summary>
        /// <returns></returns>
        private bool SaveParameter()
        {
            // Writes the controls back. checkSecSetting decides whether the preprocessing and
            // contour values go into the first or the second set, in Config and in the model.
            // Config is always written to its ini file; with a model, ALLModelParam is also
            // serialized and the helper notified. Returns false after showing the error on any
            // failure.
            try
            {
                if (MyModelParam == null)
                {
                    if (radioShapeM.Checked == true)
                    {
                        Config.M_MatchType = 1;
                    }
                    else if (radioNCCM.Checked == true)
                    {
                        Config.M_MatchType = 2;
                    }
                    if (radioButton1.Checked == true)
                    {
                        Config.M_MatchMode = 1;
                    }
                    else if (radioButton2.Checked == true)
                    {
                        Config.M_MatchMode = 2;
                    }
                    else if (radioButton3.Checked == true)
                    {
                        Config.M_MatchMode = 3;
                    }
                    else if (radioButton4.Checked == true)
                    {
                        Config.M_MatchMode = 4;
                    }
                    // Without a model, only Config's process mode is set here; its numeric values
                    // are written after this block for both cases.
                    if (checkSecSetting.Checked == false)
                    {
                        if (radioSmooth.Checked == true)
                        {
                            Config.M_ImageProcessMode = 1;
                        }
                        else if (radioDilation.Checked == true)
                        {
                            Config.M_ImageProcessMode = 2;
                        }
                        else if (ChekTogether.Checked == true)
                        {
                            Config.M_ImageProcessMode = 3;
                        }
                    }
                    else
                    {
                        if (radioSmooth.Checked == true)
                        {
                            Config.M_ImageProcessMode2 = 1;
                        }
                        else if (radioDilation.Checked == true)
                        {
                            Config.M_ImageProcessMode2 = 2;
                        }
                        else if (ChekTogether.Checked == true)
                        {
                            Config.M_ImageProcessMode2 = 3;
                        }
                    }
                    if (this.ChekSecondPos.Checked)
                    {
                        Config.M_IsChekSecondPos = 1;
                    }
                    else
                    {
                        Config.M_IsChekSecondPos = 0;
                    }
                    if (this.ChekMatchRegion.Checked)
                    {
                        Config.M_IsMatchRegion = true;
                    }
                    else
                    {
                        Config.M_IsMatchRegion = false;
                    }
                }
                else
                {
                    // With a model, every choice is written to both Config and the model, so they
                    // agree after a save.
                    if (radioShapeM.Checked == true)
                    {
                        Config.M_MatchType = 1;
                        MyModelParam.MatchType = 1;
                    }
                    else if (radioNCCM.Checked == true)
                    {
                        Config.M_MatchType = 2;
                        MyModelParam.MatchType = 2;
                    }
                    if (radioButton1.Checked == true)
                    {
                        Config.M_MatchMode = 1;
                        MyModelParam.MatchMode = 1;
                    }
                    else if (radioButton2.Checked == true)
                    {
                        Config.M_MatchMode = 2;
                        MyModelParam.MatchMode = 2;
                    }
                    else if (radioButton3.Checked == true)
                    {
                        Config.M_MatchMode = 3;
                        MyModelParam.MatchMode = 3;
                    }
                    else if (radioButton4.Checked == true)
                    {
                        Config.M_MatchMode = 4;
                        MyModelParam.MatchMode = 4;
                    }
                    if (this.ChekSecondPos.Checked)
                    {
                        Config.M_IsChekSecondPos = 1;
                        MyModelParam.IsChekSecondPos = 1;
                    }
                    else
                    {
                        Config.M_IsChekSecondPos = 0;
                        MyModelParam.IsChekSecondPos = 0;
                    }
                    if (this.ChekMatchRegion.Checked)
                    {
                        Config.M_IsMatchRegion = true;
                        MyModelParam.M_IsMatchRegion = true;
                    }
                    else
                    {
                        Config.M_IsMatchRegion = false;
                        MyModelParam.M_IsMatchRegion = false;
                    }
                    // A non-numeric txtMatchNums throws here. The catch then returns false, with
                    // the fields above already changed and neither file written.
                    MyModelParam.MatchAllNums = Convert.ToInt32(txtMatchNums.Text);
                    MyModelParam.ModelName = txtModelName.Text;
                    if (checkSecSetting.Checked == false)
                    {
                        if (radioSmooth.Checked == true)
                        {
                            Config.M_ImageProcessMode = 1;
                            MyModelParam.ImageProcessMode = 1;
                        }
                        else if (radioDilation.Checked == true)
                        {
                            Config.M_ImageProcessMode = 2;
                            MyModelParam.ImageProcessMode = 2;
                        }
                        else if (ChekTogether.Checked == true)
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
                        if (radioSmooth.Checked == true)
                        {
                            Config.M_ImageProcessMode2 = 1;
                            MyModelParam.ImageProcessMode2 = 1;
                        }
                        else if (radioDilation.Checked == true)
                        {
                            Config.M_ImageProcessMode2 = 2;
                            MyModelParam.ImageProcessMode2 = 2;
                        }
                        else if (ChekTogether.Checked == true)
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

                // Config mirrors whichever set is being edited, with or without a model.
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
                // Persists Config before the model file, so defaults survive even if the
                // serialization below fails.
                Config.SaveIniFile();
                if (MyModelParam != null)
                {
                    // Same serialization and helper notice as after a rebuild.
                    ALLModelParam[ModelWhich] = MyModelParam;
                    using (FileStream SaveFileStream = new FileStream(strPath + "Template2\\ModelParam.ymtpl", FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        BinaryFormatter binaFormat = new BinaryFormatter();
                        binaFormat.Serialize(SaveFileStream, ALLModelParam);
                        SaveFileStream.Flush();
                        SaveFileStream.Dispose();
                    }
                    SendMessage(MemRecHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                }
                return true;
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
                return false;
            }
        }

        private void FrmMatchSetting_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Closing is refused while a match runs, and after a failed model build recognised by
            // labResultDis holding the CreateModelFailed text. A later rebuild clears that text
            // when it starts.
            if (IsMatchStart)
            {
                myMsg.Show(MyLangConfig.FMatchSet_WaitMatching, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                e.Cancel = true;
                return;
            }
            if (labResultDis.Text == MyLangConfig.FMatchSet_CreateModelFailed)
            {
                myMsg.Show(MyLangConfig.FMatchSet_ModelFailedNoExit, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                e.Cancel = true;
                return;
            }
            // Otherwise the settings are saved, both workers are aborted and the last result
            // images released.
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

        private void radioSmooth_CheckedChanged(object sender, EventArgs e)
        {
            // Selecting smoothing enables its settings and disables the dilation group. With a
            // model and the first set active, it re-runs the preprocessing in mode 1 from the
            // stored values.
            if (radioSmooth.Checked)
            {
                this.groupSmoothPro.Enabled = true;
                this.groupGrainPro.Enabled = false;
                
                if (MyModelParam != null)
                {
                    if (this.checkSecSetting.Checked == false)
                    {
                        MyModelParam.ImageProcessMode = 1;
                        MyImagePro.ImagePreProcess(MyModelParam.ImageProcessMode, MyModelParam.Smooth, MyModelParam.Contrast, MyModelParam.OverlapWidth, MyModelParam.OverlapHeight, MyModelParam.OverlapAmbiguity, OldModelHImage, out NewModelHImage);
                    }
                    // With the second set active, the last preprocessed image is shown again. A
                    // rebuild is queued in both cases.
                    viewController1.clearList();
                    HImage H_Image = new HImage(NewModelHImage);
                    viewController1.addIconicVar(H_Image);
                    viewController1.repaint();
                    IsReCreateTemp = true;
                }
            }
        }

        private void radioDilation_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of radioSmooth for dilation, process mode 2.
            if (radioDilation.Checked)
            {
                this.groupSmoothPro.Enabled = false;
                this.groupGrainPro.Enabled = true;
               
                if (MyModelParam != null)
                {
                    if (this.checkSecSetting.Checked == false)
                    {
                        MyModelParam.ImageProcessMode = 2;
                        MyImagePro.ImagePreProcess(MyModelParam.ImageProcessMode, MyModelParam.Smooth, MyModelParam.Contrast, MyModelParam.OverlapWidth, MyModelParam.OverlapHeight, MyModelParam.OverlapAmbiguity, OldModelHImage, out NewModelHImage);
                    }
                    
                    viewController1.clearList();
                    HImage H_Image = new HImage(NewModelHImage);
                    viewController1.addIconicVar(H_Image);
                    viewController1.repaint();
                    IsReCreateTemp = true;
                }
            }
        }

        private void ChekTogether_CheckedChanged(object sender, EventArgs e)
        {
            // Both treatments: the radios are cleared and locked, and both groups are enabled.
            if (ChekTogether.Checked)
            {
                this.radioSmooth.Checked = false;
                this.radioDilation.Checked = false;
                this.radioSmooth.Enabled = false;
                this.radioDilation.Enabled = false;
                this.groupSmoothPro.Enabled = true;
                this.groupGrainPro.Enabled = true;
            }
            else
            {
                // Unchecking falls back to smoothing, which fires radioSmooth's handler.
                this.radioSmooth.Checked = true;
                this.radioDilation.Checked = false;
                this.radioSmooth.Enabled = true;
                this.radioDilation.Enabled = true;
                this.groupSmoothPro.Enabled = true;
                this.groupGrainPro.Enabled = false;
            }
            IsReCreateTemp = true;
        }

        private void radioShapeM_CheckedChanged(object sender, EventArgs e)
        {
            // Shape matching uses the contour settings and allows all four modes.
            if (radioShapeM.Checked)
            {
                this.groupModelParam.Enabled = true;
                this.radioButton1.Enabled = true;
                this.radioButton2.Enabled = true;
                this.radioButton3.Enabled = true;
                this.radioButton4.Enabled = true;
                IsReCreateTemp = true;
            }
        }

        private void radioNCCM_CheckedChanged(object sender, EventArgs e)
        {
            // NCC disables the contour settings and modes 2 to 4 and forces mode 1. Mode 1's
            // handler turns off the second set.
            if (radioNCCM.Checked)
            {
                this.groupModelParam.Enabled = false;
                this.radioButton1.Enabled = true;
                this.radioButton2.Enabled = false;
                this.radioButton3.Enabled = false;
                this.radioButton4.Enabled = false;
                this.radioButton1.Checked = true;
                IsReCreateTemp = true;
            }
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Mode 1 has no second set. Unchecking checkSecSetting here reloads the first set
            // through its handler if it was on. Without a model, nothing is queued.
            if (this.radioButton1.Checked)
            {
                this.checkSecSetting.Enabled = false;
                this.checkSecSetting.Checked = false;
                if (MyModelParam == null)
                {
                    return;
                }
                IsReCreateTemp = true;
            }
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // The second-set checkbox is offered in this mode but starts unchecked.
            if (this.radioButton2.Checked)
            {
                this.checkSecSetting.Enabled = true;
                this.checkSecSetting.Checked = false;
                if (MyModelParam == null)
                {
                    return;
                }
                // Left-right mode needs the left feature plus at least one more, so FTCount must
                // be at least 2. Otherwise the form falls back to mode 1 and logs it.
                if (MyModelParam.FTCount < 2)
                {
                    this.radioButton1.Checked = true;
                    this.radioButton2.Checked = false;
                    myMsg.Show(MyLangConfig.FMain_RLTwoFeature, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    Logger.Instance.WriteLog("模板特征数少于2个", Logger.LogType.Information);
                    return;
                }
                // SaveParameter stores MatchMode 2 in the model before the worker rebuilds,
                // because CreateTemp2 picks its regions from that field.
                SaveParameter();
                // The left model with the second set and a full rebuild are both queued for the
                // worker, which builds the left model first.
                IsReCreateTemp2 = true;
                IsReCreateTemp = true;
            }
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            // Angle mode splits off the last feature, so it also needs an FTCount of at least 2.
            // The second set is not offered in this mode.
            if (this.radioButton3.Checked)
            {
                this.checkSecSetting.Enabled = false;
                this.checkSecSetting.Checked = false;
                if (MyModelParam == null)
                {
                    return;
                }
                if (MyModelParam.FTCount < 2)
                {
                    this.radioButton1.Checked = true;
                    this.radioButton3.Checked = false;
                    myMsg.Show(MyLangConfig.FMain_RLTwoFeature, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    Logger.Instance.WriteLog("模板特征数少于2个", Logger.LogType.Information);
                    return;
                }
                IsReCreateTemp = true;
            }
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            // These two lines run both when radioButton4 is checked and when it is unchecked.
            this.checkSecSetting.Enabled = true;
            this.checkSecSetting.Checked = false;
            if (this.radioButton4.Checked)
            {
                if (MyModelParam == null)
                {
                    return;
                }
                // Mode 4 needs a first, at least one middle and a last feature, so FTCount must be
                // at least 3.
                if (MyModelParam.FTCount < 3)
                {
                    this.radioButton1.Checked = true;
                    this.radioButton4.Checked = false;
                    myMsg.Show(MyLangConfig.FMain_RLAThreeFeature, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    Logger.Instance.WriteLog("模板特征数少于3个", Logger.LogType.Information);
                    return;
                }
                // Stores MatchMode 4 before the queued left-model build and full rebuild.
                SaveParameter();
                IsReCreateTemp2 = true;
                IsReCreateTemp = true;
            }
        }

        private void Refresh_Click(object sender, EventArgs e)
        {
            // Queues a rebuild with the current values.
            IsReCreateTemp = true;
        }
        private void checkSecSetting_CheckedChanged(object sender, EventArgs e)
        {
            // Switches the shared controls between the two parameter sets. Reading the values in
            // fires the change handlers, which queue a rebuild.
            if (this.checkSecSetting.Checked == true)
            {
                ReadParameter2();
            }
            else
            {
                ReadParameter();
            }
        }
        private void ChekMatchRegion_CheckedChanged(object sender, EventArgs e)
        {
            // The region setting affects the saved parameters, so a rebuild is queued.
            IsReCreateTemp = true;
        }
        private void ChekMatchRegion_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click on the checkbox shows the original model image. When the box is
            // checked, it also opens the match-region dialog and previews the resulting grid. The
            // dialog receives Config and the model by reference, and the flag tells it whether a
            // model exists.
            if (e.Button == MouseButtons.Right)
            {
                viewController1.clearList();
                viewController1.addIconicVar(OldModelHImage);
                if (this.ChekMatchRegion.Checked)
                {
                    if (MyModelParam != null)
                    {
                        FrmMatchRegSetting FrmReg = new FrmMatchRegSetting(ref Config, ref MyModelParam, ref MyLangConfig, ScareX, true);
                        FrmReg.ShowDialog();
                        FrmReg.Dispose();
                    }
                    else
                    {
                        FrmMatchRegSetting FrmReg = new FrmMatchRegSetting(ref Config, ref MyModelParam, ref MyLangConfig, ScareX, false);
                        FrmReg.ShowDialog();
                        FrmReg.Dispose();
                    }

                    HObject ho_EmptyObject4 = new HObject(), ho_RectXLD = new HObject();
                    HOperatorSet.GenEmptyObj(out ho_EmptyObject4);
                    // The grid has M_nRowNum rows and M_nColumnNum columns of M_nRegWidth by
                    // M_nRegHeight cells, spaced by the intervals from the offset. Cell (i, j) has
                    // its left edge at OffsetX + RegWidth*j + IntervalX*j and its right edge one
                    // RegWidth further. Offset 10, width 100 and interval 20 give columns 130 to
                    // 230 for j = 1.
                    for (int i = 0; i < Config.M_nRowNum; i++)
                    {
                        double[] TempRowLine = new double[Config.M_nColumnNum];
                        double[] TempColLine = new double[Config.M_nColumnNum];
                        double[] TempRowLine2 = new double[Config.M_nColumnNum];
                        double[] TempColLine2 = new double[Config.M_nColumnNum];
                        double[] TempRowLine3 = new double[Config.M_nColumnNum];
                        double[] TempColLine3 = new double[Config.M_nColumnNum];
                        double[] TempRowLine4 = new double[Config.M_nColumnNum];
                        double[] TempColLine4 = new double[Config.M_nColumnNum];
                        for (int j = 0; j < Config.M_nColumnNum; j++)
                        {
                            TempRowLine[j] = Config.M_nOffsetY + Config.M_nRegHeight * i + Config.M_nIntervalY * i;
                            TempColLine[j] = Config.M_nOffsetX + Config.M_nRegWidth * j + Config.M_nIntervalX * j;
                            TempRowLine2[j] = Config.M_nOffsetY + Config.M_nRegHeight * i + Config.M_nIntervalY * i;
                            TempColLine2[j] = Config.M_nOffsetX + Config.M_nRegWidth * (j + 1) + Config.M_nIntervalX * j;
                            TempRowLine3[j] = Config.M_nOffsetY + Config.M_nRegHeight * (i + 1) + Config.M_nIntervalY * i;
                            TempColLine3[j] = Config.M_nOffsetX + Config.M_nRegWidth * (j + 1) + Config.M_nIntervalX * j;
                            TempRowLine4[j] = Config.M_nOffsetY + Config.M_nRegHeight * (i + 1) + Config.M_nIntervalY * i;
                            TempColLine4[j] = Config.M_nOffsetX + Config.M_nRegWidth * j + Config.M_nIntervalX * j;
                            // Five points, the last repeating the first, close each cell outline.
                            // GenContourPolygonXld takes rows first, then columns.
                            double[] tewRowLine = new double[5];
                            double[] tewColLine = new double[5];
                            tewRowLine[0] = TempRowLine[j];
                            tewColLine[0] = TempColLine[j];
                            tewRowLine[1] = TempRowLine2[j];
                            tewColLine[1] = TempColLine2[j];
                            tewRowLine[2] = TempRowLine3[j];
                            tewColLine[2] = TempColLine3[j];
                            tewRowLine[3] = TempRowLine4[j];
                            tewColLine[3] = TempColLine4[j];
                            tewRowLine[4] = TempRowLine[j];
                            tewColLine[4] = TempColLine[j];

                            ho_RectXLD.Dispose();
                            HOperatorSet.GenContourPolygonXld(out ho_RectXLD, tewRowLine, tewColLine);
                            HOperatorSet.ConcatObj(ho_EmptyObject4, ho_RectXLD, out ho_EmptyObject4);
                        }
                    }
                    // All cells are shown as one blue object, built from Config values read after
                    // the dialog has closed.
                    HXLD currentRegion = new HXLD(ho_EmptyObject4);
                    ho_EmptyObject4.Dispose();
                    ho_RectXLD.Dispose();
                    viewController1.addIconicVarColor(currentRegion, "blue");
                    viewController1.repaint();
                }
                    
            }
           
        }
    }
}
