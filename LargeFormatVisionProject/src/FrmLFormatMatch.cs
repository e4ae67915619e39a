/*
 * Lets a user open or grab a large-format image, draw two rotated rectangles to build matching
 * templates, keep up to 30 templates, and have a separate matching process search the image for
 * them. All exchange with that process goes through three shared memory blocks plus window
 * messages sent to its window, and its replies come back as window messages that DefWndProc turns
 * into signalled wait events. A polling thread started in the Load handler runs each match
 * requested through IsMatchStart, while template loading, saving and creation run on short-lived
 * STA threads or the UI thread and wait up to ten seconds per reply. Templates live in three
 * parallel lists indexed by template position (parameters, created HALCON models, cropped preview
 * images), mirrored by the IsSelected and IsPreview flag arrays, by the ListView rows and by an
 * image list kept in the ImageDataFile2 file. The full set is written to ModelParam2.ymtpl when
 * the form closes and read back when it next loads.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using RenveBex;
using HalconDotNet;

namespace LargeFormatVisionProject
{
    public partial class FrmLFormatMatch : Form
    {
        /// <summary>
        /// Language and configuration objects are handed in by the constructor and read for
        /// captions, dialog texts and the default template parameters.
        /// </summary>
        private LanguageConfig MyLangConfig;
        private Configure MConfig;
        private CameraControl mCamComtrol;
        /// <summary>
        /// Two SendMessage overloads let the last argument be either a window handle (so the
        /// matching process can reply to this form) or a plain integer such as a byte count or 1.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        /// <summary>
        /// FindWindow locates the matching process by its window title; the int result is cast to
        /// IntPtr and replaces MemoryReceiveHandleL whenever the process may have been restarted.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        static extern int FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// strPath is the base folder for every file this form reads or writes; names are appended
        /// to it directly, so it must already end with a path separator.
        /// </summary>
        string strPath = "";
        string ModelPath = "";
        /// <summary>
        /// viewController1 draws images and contours into viewPort1, and roiController1 lets the
        /// user draw the two ROIRectangle2 regions used by CreateTemplate_Click.
        /// </summary>
        public InteractiveROI.HWndCtrl viewController1;  //HWndCtrl
        public InteractiveROI.ROIController roiController1;
        /// <summary>
        /// Zoomfactor holds image pixels per display pixel, as set by setViewPortPartKeepZoom when
        /// the image is larger than the panel.
        /// </summary>
        double Zoomfactor = 0;
        /// <summary>
        /// ho_Image is the current working image: it is displayed, saved, converted to gray for
        /// template creation, and replaced by file open, snapshot or live preview.
        /// </summary>
        HObject ho_Image = new HObject();
        /// <summary>
        /// MemoryReceiveL is only assigned when this form restarts the matching process after a
        /// match timeout; it is also passed by reference to the match settings dialog.
        /// </summary>
        private Process MemoryReceiveL = null;
        /// <summary>
        /// MemoryReceiveHandleL is the target window of every SendMessage to the matching process;
        /// it starts as the handle given to the constructor.
        /// </summary>
        private IntPtr MemoryReceiveHandleL = IntPtr.Zero;
        const int WM_SendDATA = 74;
        /// <summary>
        /// Private message numbers shared with the matching process; both programs must use the
        /// same values. WM_MatchResult, WM_SendLoadByte and WM_AddLoadByte are the replies handled
        /// in DefWndProc, the rest are requests sent from here.
        /// </summary>
        const int WM_Match_EVENTS = 0x1F8;
        const int WM_MatchResult = 0x1F9;
        const int WM_SendImage = 0x1FA;
        const int WM_SendLoadByte = 0x1FB;
        const int WM_AddLoadByte = 0x1FC;
        const int WM_ReadMatchParam_EVENTS = 0x1FD;
        /// <summary>
        /// MemImage carries template or scene image bytes in both directions, MemMatch carries the
        /// match request, and MemMatchRes carries the match result; the constructor replaces all
        /// three with the caller's instances.
        /// </summary>
        ImageProcess MyImagePro = new ImageProcess();
        ShareMemory MemImage = new ShareMemory();
        ShareMemory MemMatch = new ShareMemory();
        ShareMemory MemMatchRes = new ShareMemory();
        /// <summary>
        /// MatchResByteLen is written by DefWndProc from the reply's lParam and read by the match
        /// thread right after MatchOver is signalled, so it must be set before the event.
        /// </summary>
        private int MatchResByteLen = 0;//匹配结果流数组长度
        private Thread MatchThr;
        /// <summary>
        /// MatchOver is a manual-reset event: after WaitOne succeeds the match thread must Reset
        /// it, or the next match would pass its wait at once.
        /// </summary>
        private ManualResetEvent MatchOver = new ManualResetEvent(false);
        /// <summary>
        /// LoadModelOver is signalled by both image-transfer replies, so only one transfer request
        /// may be outstanding at a time; every waiter resets it after a successful wait.
        /// </summary>
        private MessageWaitEvent LoadModelOver = new MessageWaitEvent(false);
        private ManualResetEvent GenTempOver = new ManualResetEvent(false);
        public ManualResetEvent ModelMatchOver = new ManualResetEvent(false);
        /// <summary>
        /// IsPreview and IsSelected hold one flag per template slot; the size of 30 matches the
        /// template limit checked when templates are loaded or created, and index i refers to the
        /// same template as ModelParamArray[i].
        /// </summary>
        private bool[] IsPreview = new bool[30];
        private bool[] IsSelected = new bool[30];
        /// <summary>
        /// FrmMainHandleL is captured on the UI thread in the Load handler so worker threads can
        /// pass this window's handle to the matching process without touching Control.Handle
        /// themselves.
        /// </summary>
        private IntPtr FrmMainHandleL = IntPtr.Zero;
        /// <summary>
        /// MainIntPtr is only passed on to the calibration dialog.
        /// </summary>
        private IntPtr MainIntPtr = IntPtr.Zero;

        //标定数据
        private HTuple hv_CameraParam2 = null;
        /// <summary>
        /// Calibration data read from Cali2.param: camera parameters, the pose, and the world size
        /// of one pixel in X and Y; ho_Map2 is the rectification map built from them.
        /// </summary>
        private HTuple hv_NFinalPose2 = null;
        private HObject ho_Map2 = new HObject();
        private HTuple hv_scaleX2 = null;
        private HTuple hv_scaleY2 = null;
        private HTuple hv_Width2 = new HTuple();
        private HTuple hv_Height2 = new HTuple();
        /// <summary>
        /// bExistCaliData2 records whether Cali2.param was read; bExistMapData2 records whether
        /// ho_Map2 is valid and is cleared whenever calibration is reread so the map is rebuilt on
        /// the next snapshot.
        /// </summary>
        private bool bExistCaliData2 = false;
        private bool bExistMapData2 = false;
        Msg myMsg = new Msg();

        /// <summary>
        /// Button modes passed to myMsg.Show: 0 shows a single OK button, 1 shows OK and Cancel.
        /// </summary>
        private const int MsgOK = 0;
        private const int MsgOKCancel = 1;
        /// <summary>
        /// Results of the last match: one double[] of contour columns and one of rows per match
        /// found, the scores, serial numbers and the count shown in labResultDis.
        /// </summary>
        private ArrayList AllMatchCounsPX = new ArrayList();
        private ArrayList AllMatchCounsPY = new ArrayList();
        private ArrayList AllMatchScores = new ArrayList();
        private ArrayList AllMatchSerNums = new ArrayList();
        private int AllMatchCounts = 0;
        /// <summary>
        /// IsMatchStart is set by the UI thread and polled by MatchRunning every 500 ms; it stays
        /// true after a failed match, which makes the thread try again on its next pass.
        /// </summary>
        private bool IsMatchStart = false;
        /// <summary>
        /// IsAutoMatchStart is only cleared, together with IsMatchStart, after a completed match.
        /// </summary>
        private bool IsAutoMatchStart = false;
        /// <summary>
        /// SerbytData holds the XML bytes of the last match request; its length is sent as wParam
        /// with WM_Match_EVENTS.
        /// </summary>
        private byte[] SerbytData;
        /// <summary>
        /// InputModelCounts lists the zero-based template indices to use, filled by the same
        /// preview-then-checked-then-all rule in MatchRunning and in the interactive save.
        /// </summary>
        private ArrayList InputModelCounts = new ArrayList();
        private SerialModelParamIn MatchModelParam = new SerialModelParamIn();
        /// <summary>
        /// IsRunModeFlag is only read to log test mode in MatchRunning.
        /// </summary>
        private bool IsRunModeFlag = true;
        private Thread OpenFile;
        private Thread SaveFile;
        /// <summary>
        /// ModelParamArray holds one SerialModelParamIn per template and is the list whose count
        /// limits the others; it is the list written to the parameter file.
        /// </summary>
        private ArrayList ModelParamArray = new ArrayList();
        /// <summary>
        /// ModelImagesArray holds the cropped template image of each template, in the same order as
        /// ModelParamArray.
        /// </summary>
        private ArrayList ModelImagesArray = new ArrayList();
        /// <summary>
        /// ModelMatchArray holds one ShapeMatch[3] per template, appended by CreatMatchModels, so
        /// it stays aligned with ModelParamArray only while templates are created in list order.
        /// </summary>
        private ArrayList ModelMatchArray = new ArrayList();
        private Thread LoadTemp;
        private Thread SaveTemp;
        /// <summary>
        /// dispWidth and dispHeight are the fitted viewer size, ImageW and ImageH the size of the
        /// last loaded image; ImageW stays 0 until an image is opened or snapped, which disables
        /// wheel zoom.
        /// </summary>
        private int dispWidth, dispHeight, ImageW, ImageH;
        /// <summary>
        /// StartShow is the viewer's top-left position inside panel1 that centres the fitted image;
        /// a middle click restores it.
        /// </summary>
        private Point StartShow = new Point();
        /// <summary>
        /// RectRegion1 (drawn green) becomes the feature polygon FTPoints of a new template,
        /// RectRegion2 (drawn red) becomes its contour polygon CounterPoints.
        /// </summary>
        private InteractiveROI.ROIRectangle2 RectRegion1 = new InteractiveROI.ROIRectangle2();
        private InteractiveROI.ROIRectangle2 RectRegion2 = new InteractiveROI.ROIRectangle2();
        /// <summary>
        /// SerialGenModelPar is the template being built by CreateTemplate_Click; it is added to
        /// ModelParamArray before its models are created.
        /// </summary>
        private SerialModelParamIn SerialGenModelPar;



        /// <summary>
        /// Only stores the shared collaborators and applies texts and colours; the viewer, the
        /// image shared memory and the match thread are set up later in the Load handler.
        /// </summary>
        public FrmLFormatMatch(CameraControl CamControl,
                LanguageConfig LangConfig,
                ref Configure Config,
                ShareMemory InputMemMatch,
                ShareMemory InputMemImage,
                ShareMemory InputMemMatchRes,
                 ref IntPtr MemReceiveHandleL,
                 IntPtr SmartStudioIntPtr,
                 string Path)
        {
            InitializeComponent();
            MyLangConfig = LangConfig;
            mCamComtrol = CamControl;
            MConfig = Config;
            MemImage = InputMemImage;
            MemMatch = InputMemMatch;
            MemMatchRes = InputMemMatchRes;
            // The matching process handle is copied by value here; later changes made by this form
            // do not reach the caller's variable.
            MemoryReceiveHandleL = MemReceiveHandleL;
            MainIntPtr = SmartStudioIntPtr;
            strPath = Path;
            LoadLanguageText();
            SetBackColor(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);
            myMsg.SetColor(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);
        }
        /// <summary>
        /// Copies every caption from the language configuration; being public, it can be called
        /// again to switch languages while the form is open.
        /// </summary>
        public void LoadLanguageText()
        {
            this.Text = MyLangConfig.FLMatch_Text;
            CamSnap.Text = MyLangConfig.FCal_CamSnap;
            columnHeader1.Text = MyLangConfig.FMain_ModelID;
            columnHeader2.Text = MyLangConfig.FMain_ModelName;
            groupBox1.Text = MyLangConfig.FLMatch_DrawRegionSet;
            DrawRegion.Text = MyLangConfig.FLMatch_DrawRegion;
            DrawProcessRegion.Text = MyLangConfig.FLMatch_DrawProRegion;
            label1.Text = MyLangConfig.FMain_Light;
            ConSnap.Text = MyLangConfig.FMain_Preview;
            Calibrate.Text = MyLangConfig.FMain_Calibrate;
            CreateTemplate.Text = MyLangConfig.FMain_CreateTemplate;
            ClearTemplate.Text = MyLangConfig.FMain_ClearTemplate;
            LoadTemplate.Text = MyLangConfig.FMain_LoadTemplate;
            SaveTemplate.Text = MyLangConfig.FMain_SaveTemplate;
            MatchSetting.Text = MyLangConfig.FMain_MatchSet;
            Match.Text = MyLangConfig.FMain_Match;
        }
        /// <summary>
        /// Applies one background colour to the form, the template list and the group box; myMsg
        /// receives the same colour in the constructor.
        /// </summary>
        public void SetBackColor(int ColorR, int ColorG, int ColorB)
        {
            Color LabelColor = Color.FromArgb(ColorR, ColorG, ColorB);
            this.BackColor = LabelColor;
            listView1.BackColor = LabelColor;
            groupBox1.BackColor = LabelColor;
        }
        /// <summary>
        /// Load order matters: the viewer must exist before templates are loaded, the image shared
        /// memory before any image transfer, and the auto-saved templates before the match thread
        /// can use them.
        /// </summary>
        private void FrmLFormatMatch_Load(object sender, EventArgs e)
        {
            try
            {
                viewController1 = new InteractiveROI.HWndCtrl(viewPort1);// halcon
                roiController1 = new InteractiveROI.ROIController();
                viewController1.useROIController(roiController1);
                // The view state number is the same one a middle click restores in
                // viewPort1_HMouseUp.
                viewController1.setViewState(10);

                // A non-zero return from Init means the 40,000,000-byte image block could not be
                // set up; the handler then returns before templates are loaded and before the
                // match thread is started.
                if (MemImage.Init("YMImageShareMem", 40000000) != 0)
                {
                    myMsg.Show(MyLangConfig.FMain_ShareImageMemErr, MsgOK, "OK", "Cancel", "");
                    Logger.Instance.WriteLog("------ThreadMain----初始化享图片内存失败------", Logger.LogType.Information, null);
                    return;
                }

                FrmMainHandleL = this.Handle;//获取本窗口句柄
                // All 30 preview and check flags start cleared, so the first match after start
                // uses every template unless some are checked.
                for (int i = 0; i < IsPreview.Length; i++)
                {
                    IsPreview[i] = false;
                    IsSelected[i] = false;
                }

                // ModelPath receives the template parameter file written after every change;
                // ModelParam2.ymtpl is the full template set saved by FormClosed, read back here
                // without a dialog.
                ModelPath = strPath + "Template2\\ModelParam.ymtpl";
                LoadTempDia(strPath + "ModelParam2.ymtpl");

                //启动匹配线程
                MatchThr = new Thread(new ThreadStart(MatchRunning));
                // The thread is not marked as background, so it keeps running until FormClosed
                // aborts it.
                MatchThr.Start();

                //读取标定数据
                bExistCaliData2 = ReadCalibrationParam2();
                // The map flag is cleared after calibration is read so the first snapshot builds a
                // fresh rectification map.
                bExistMapData2 = false;
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
        }
        /// <summary>
        /// Overriding DefWndProc lets the three reply messages from the matching process be handled
        /// here while every other message still reaches the base handler.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            // Both parameters are widened to Int64 before use; only lParam is read, and only for
            // the result length.
            Int64 wParam = (Int64)m.WParam;//取数值
            Int64 lParam = (Int64)m.LParam; //取数值 关键代码
            switch (m.Msg)
            {
                // The reply's lParam is the byte length of the XML result the matching process
                // wrote into MemMatchRes; the length is stored before MatchOver is signalled so
                // the waiting thread reads the right size.
                case WM_MatchResult:
                    MatchResByteLen = (int)lParam;
                    MatchOver.Set();
                    break;
                // Both image-transfer replies only signal LoadModelOver; the waiter knows from its
                // own request whether it sent or asked for an image.
                case WM_SendLoadByte:
                    LoadModelOver.Set();
                    break;
                case WM_AddLoadByte:
                    LoadModelOver.Set();
                    break;
                default:
                    //执行父类的消息处理方法
                    base.DefWndProc(ref m);
                    break;
            }
        }

        //打开文件
        private void 打开图像ToolStripMenuItem_Click(object sender, EventArgs e)//
        {
            try
            {
                // Dispatches on the clicked menu item's name: clear the display, open an image, or
                // save the image; file dialogs run on separate STA threads because the common
                // dialogs require a single-threaded apartment.
                ToolStripMenuItem tempitem = (ToolStripMenuItem)sender;
                if (tempitem.Name == "清除显示ToolStripMenuItem")
                {
                    this.viewController1.clearList();
                    this.viewController1.repaint();
                }
                else if (tempitem.Name == "打开图像ToolStripMenuItem")
                {
                    // A second open request is ignored while the previous open thread is still
                    // alive; saving has no such check.
                    if (OpenFile != null)
                    {
                        if (OpenFile.IsAlive == true)
                        {
                            return;
                        }
                    }
                    OpenFile = new Thread(new ThreadStart(OpenFileDia));//实例化对象
                    OpenFile.ApartmentState = System.Threading.ApartmentState.STA;//设置单线程运行
                    OpenFile.Start();//线程开始运行
                }
                else if (tempitem.Name == "保存图像ToolStripMenuItem")
                {
                    SaveFile = new Thread(new ThreadStart(SaveFileDia));
                    SaveFile.ApartmentState = System.Threading.ApartmentState.STA;//设置单线程运行
                    SaveFile.Start();
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }

        }
        /// <summary>
        /// Loads an image file into ho_Image, shows it fitted to the panel, and writes a gray copy
        /// to strPath + MatchImage before telling the matching process to read the shared scene
        /// image.
        /// </summary>
        private void OpenFileDia()
        {
            HTuple Pointer, Type, Width, Height;
            OpenFileDialog MyImageFile = new OpenFileDialog();
            MyImageFile.Filter = "(*.bmp; *.png; *.jpg;*.jpeg; *.tif)|*.bmp; *.png; *.jpg;*.jpeg; *.tif";
            MyImageFile.RestoreDirectory = true;
            MyImageFile.FilterIndex = 1;
            // Cancelling the dialog skips everything up to the forced collection and the thread
            // abort at the end.
            if (MyImageFile.ShowDialog() == DialogResult.OK)
            {
                HImage image;
                try
                {
                    // A file HALCON cannot read is reported and the method returns early, leaving
                    // the previous image and display untouched.
                    image = new HImage(MyImageFile.FileName);
                }
                catch (Exception ex)
                {
                    myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                    MyImageFile.Dispose();
                    return;
                }
                ho_Image = image;
                // This copy goes to a VisionPic folder relative to the process working directory,
                // not under strPath.
                HOperatorSet.WriteImage(image, "bmp", 0, "VisionPic\\MatchHImage");
                HOperatorSet.GetImageSize(ho_Image, out Width, out Height);
                ImageW = (int)Width;//图像宽
                ImageH = (int)Height;
                // The viewer is resized before the image is added so the new image is drawn at the
                // fitted size.
                setViewPortPartKeepZoom((int)Width, (int)Height);
                viewController1.addIconicVar(ho_Image);
                this.viewController1.repaint();
                MyImageFile.Dispose();

                //保存一个灰度图
                HObject ho_GrayImage = new HObject();
                // The gray copy written under strPath is the scene the matching process works on;
                // CreateTemplate_Click makes the same conversion from ho_Image.
                HOperatorSet.Rgb1ToGray(ho_Image, out ho_GrayImage);
                HOperatorSet.WriteImage(ho_GrayImage, "bmp", 0, strPath + "MatchImage");
                ho_GrayImage.Dispose();

                // wParam and lParam of 1 carry no data here; the message only asks the matching
                // process to read the scene image.
                SendMessage(MemoryReceiveHandleL, WM_SendImage, 1, 1);//读共享图像
            }
            System.GC.Collect();
            // The open thread aborts itself as its last step; the IsAlive check in the menu
            // handler then allows the next open.
            OpenFile.Abort();//关闭线程
        }
        /// <summary>
        /// Writes the current ho_Image as a BMP to the chosen file; nothing happens on cancel.
        /// </summary>
        private void SaveFileDia()
        {
            string Path = "patras";
            SaveFileDialog MyConfigFile = new SaveFileDialog();
            MyConfigFile.Filter = "(*.bmp)|*.bmp";
            MyConfigFile.RestoreDirectory = true;
            MyConfigFile.FilterIndex = 1;
            if (MyConfigFile.ShowDialog() == DialogResult.OK)
            {
                Path = MyConfigFile.FileName;
                HOperatorSet.WriteImage(ho_Image, "bmp", 0, Path);
            }
        }
        //视野小于图像时设置缩放中心
        private void setViewPortPartKeepZoom(int picwidth, int picheight)
        {
            // Fits the viewer inside panel1 keeping the image aspect ratio, then centres it.
            // Example: panel 800x600 and image 4000x2000 give ratios 2.0 and 1.33, so the width is
            // fitted: dispWidth 800, Zoomfactor 5, dispHeight 400, and the viewer sits at (0,
            // 100).
            HWindowControl viewport = this.viewPort1;
            //定义图像宽、高比
            double zoomFactor1 = 1.0 * picwidth / picheight;
            //定义显示控件宽高比
            double zoomFactor2 = 1.0 * this.panel1.Width / this.panel1.Height;
            double viewWidth = panel1.Width;//显示窗口长
            double viewHeight = panel1.Height;//显示窗口宽
            // Only an image larger than the panel in both directions is refitted; otherwise
            // dispWidth and dispHeight keep the values of the previous call, zero on the first
            // one.
            if (picwidth > viewWidth && picheight > viewHeight)
            {
                // A wider image than panel fits the width and letterboxes vertically; a taller one
                // fits the height and pillarboxes horizontally.
                if (zoomFactor1 >= zoomFactor2)
                {
                    dispWidth = panel1.Width;
                    Zoomfactor = 1.0 * picwidth / dispWidth;
                    dispHeight = (int)(1.0 * picheight / Zoomfactor);
                }

                if (zoomFactor1 < zoomFactor2)
                {
                    dispHeight = panel1.Height;
                    Zoomfactor = 1.0 * picheight / dispHeight;
                    dispWidth = (int)(1.0 * picwidth / Zoomfactor);
                }
            }

            viewport.WindowSize = new System.Drawing.Size(dispWidth, dispHeight);
            //设置halcon显示控件图像位置
            if (dispWidth >= panel1.Width)
            {
                // When the width fills the panel the spare height is split above and below;
                // otherwise the spare width is split left and right.
                StartShow.X = 0;
                StartShow.Y = (panel1.Height - dispHeight) / 2;
            }
            else
            {
                StartShow.X = (panel1.Width - dispWidth) / 2;
                StartShow.Y = 0;
            }
            viewport.Location = StartShow;
        }
        //鼠标移动事件
        private void viewPort1_HMouseMove(object sender, HalconDotNet.HMouseEventArgs e)
        {
        }
        //鼠标点击事件
        private void viewPort1_HMouseDown(object sender, HalconDotNet.HMouseEventArgs e)
        {
        }
        /// <summary>
        /// A middle click undoes wheel zooming by restoring the fitted size and position and
        /// resetting the controller's window.
        /// </summary>
        private void viewPort1_HMouseUp(object sender, HalconDotNet.HMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                viewPort1.Location = StartShow;
                viewPort1.WindowSize = new System.Drawing.Size(dispWidth, dispHeight);
                viewController1.setViewState(10);
                viewController1.resetWindow();
                viewController1.repaint();
            }
        }
        /// <summary>
        /// Zooming acts on the control itself: the HALCON window is enlarged and shifted so its
        /// centre stays where it was, letting panel1 clip the view.
        /// </summary>
        private void viewPort1_HMouseWheel(object sender, HalconDotNet.HMouseEventArgs e)
        {
            // Until an image has been opened or snapped ImageW is 0 and the wheel does nothing.
            if (ImageW != 0)
            {
                if (e.Delta > 0)
                {
                    // Enlargement is computed from the fitted size, not the current one, so
                    // repeated wheel-ups keep the same 1.7 zoom. Example: 800x400 at (0, 100)
                    // becomes 1360x680 at (-280, -40).
                    viewPort1.WindowSize = new System.Drawing.Size((int)(dispWidth * 1.7), (int)(dispHeight * 1.7));
                    int StartShowX = (int)(StartShow.X - (dispWidth * 1.7 - dispWidth) / 2);
                    int StartShowY = (int)(StartShow.Y - (dispHeight * 1.7 - dispHeight) / 2);
                    viewPort1.Location = new System.Drawing.Point(StartShowX, StartShowY);
                }
                // The view state is set even for wheel-down, which does not change the size.
                viewController1.setViewState(11);
            }
        }

        /// <summary>
        /// Match worker loop: wakes every 500 ms, and when IsMatchStart is set sends a match
        /// request, waits up to 20 s for the reply, restarts the matching process on timeout, and
        /// on success draws every found contour over the image.
        /// </summary>
        private void MatchRunning()
        {
            Logger.Instance.WriteLog("--------------------ThreadMatchStartig--------------------", Logger.LogType.Information, null);
            // The loop never exits by itself; FormClosed aborts the thread.
            while (true)
            {
                if (IsMatchStart == true)
                {
                    Logger.Instance.WriteLog("----------ThreadMatch---匹配标志位触发，启动匹配------", Logger.LogType.Information, null);
                    if (IsMatchStart == true)
                    {
                        Logger.Instance.WriteLog("----------ThreadMatch---手动匹配开始------", Logger.LogType.Information, null);
                    }
                    if (IsRunModeFlag == false)
                    {
                        Logger.Instance.WriteLog("----------ThreadMatch---测试模式------", Logger.LogType.Information, null);
                    }

                    // Controls are only touched through Invoke because this code runs on the
                    // worker thread; the Match button stays disabled until a match completes.
                    this.Invoke(new Action(() =>
                    {
                        Match.Enabled = false;
                    }));
                    // MatchInterrupted marks a failed request; it keeps IsMatchStart set so the
                    // whole match is tried again on the next pass.
                    bool MatchInterrupted = false;
                    try
                    {
                        // Results of the previous match are cleared first so a failed match shows
                        // no stale contours or count.
                        AllMatchCounts = 0;
                        AllMatchCounsPX.Clear();
                        AllMatchCounsPY.Clear();
                        if (AllMatchScores != null)
                        {
                            AllMatchScores.Clear();
                        }
                        if (AllMatchSerNums != null)
                        {
                            AllMatchSerNums.Clear();
                        }
                        InputModelCounts.Clear();
                        // Template choice: previewed templates win, otherwise checked ones,
                        // otherwise all. Example: no preview and only rows 1 and 3 checked gives
                        // indices [1, 3]; nothing checked with five templates gives [0..4].
                        bool IsPreviewFlag = false, IsSelectFlag = false;
                        for (int i = 0; i < IsPreview.Length; i++)
                        {
                            if (IsPreview[i] == true)
                            {
                                IsPreviewFlag = true;
                            }
                            if (IsSelected[i] == true)
                            {
                                IsSelectFlag = true;
                            }
                        }
                        if (IsPreviewFlag)
                        {
                            for (int i = 0; i < IsPreview.Length; i++)
                            {
                                if (IsPreview[i] == true)
                                {
                                    InputModelCounts.Add(i);
                                }
                            }
                        }
                        else//没有设置预览找勾选的去匹配
                        {
                            if (!IsSelectFlag)
                            {
                                for (int i = 0; i < ModelParamArray.Count; i++)
                                {
                                    InputModelCounts.Add(i);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < IsSelected.Length; i++)
                                {
                                    if (IsSelected[i] == true)
                                    {
                                        InputModelCounts.Add(i);
                                    }
                                }
                            }
                        }
                        //输出匹配的模板号
                        SerialMatchCounts MatchCounts = new SerialMatchCounts();
                        // The index list is sent as XML in MemMatch; the matching process reads
                        // the length from the message's wParam.
                        MatchCounts.ModelMatchCounts = InputModelCounts;
                        XmlSerializer ser1 = new XmlSerializer(typeof(SerialMatchCounts));    /*序列化*/
                        using (MemoryStream ms = new MemoryStream())
                        {
                            try
                            {
                                ser1.Serialize(ms, MatchCounts);
                                SerbytData = ms.ToArray();

                                // The request bytes must be in shared memory before
                                // WM_Match_EVENTS is sent, since the matching process reads them
                                // when it handles the message.
                                MemMatch.Write(SerbytData, 0, SerbytData.Length);
                                Logger.Instance.WriteLog("----------ThreadMatch---保存模板匹配的模板到共享内存中------", Logger.LogType.Information, null);
                                ms.Dispose();
                                ms.Close();
                            }
                            catch (Exception ex)
                            {
                                myMsg.Show(MyLangConfig.FMain_SeriealErr, MsgOK, "OK", "Cancel", "");
                                MatchInterrupted = true;
                            }
                        }
                        if (!MatchInterrupted)
                        {
                            // This window's handle goes as lParam so the matching process knows
                            // where to send WM_MatchResult.
                            SendMessage(MemoryReceiveHandleL, WM_Match_EVENTS, SerbytData.Length, FrmMainHandleL);//初始化共享数结果内存
                            // On timeout the matching process is assumed hung: it is killed,
                            // restarted if needed, and given the scene image and parameters again
                            // before the error is shown.
                            if (!MatchOver.WaitOne(20000))
                            {
                                // The process to kill is found by its process name first, falling
                                // back to the Process object started here earlier.
                                Process[] PS = Process.GetProcessesByName("YMMemoryReceiveL");
                                Process p = PS.Length > 0 ? PS[0] : MemoryReceiveL;
                                if (p != null && !p.HasExited)
                                {
                                    p.Kill();
                                }
                                // A short pause lets the killed process exit before HasExited is
                                // checked.
                                Thread.Sleep(200);
                                // A new process is started only when this form has no live Process
                                // object of its own, with strPath as working directory and a
                                // hidden window.
                                if (MemoryReceiveL == null || MemoryReceiveL.HasExited) //判断Process对象是否为Null;HasExited的方法来判断这个程序是否已经被关闭。
                                {
                                    MemoryReceiveL = new Process();
                                    MemoryReceiveL.StartInfo.FileName = "YMMemoryReceiveL.exe";
                                    MemoryReceiveL.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                    MemoryReceiveL.StartInfo.WorkingDirectory = strPath;
                                    MemoryReceiveL.Start();
                                    Logger.Instance.WriteLog("------ThreadMain----启动外部进程YMMemoryReceive.exe------", Logger.LogType.Information, null);
                                    {
                                        // The new window is polled for at 100 ms steps for up to
                                        // 51 tries, about five seconds, before reporting that the
                                        // program could not be started.
                                        int i = 0;
                                        do
                                        {
                                            i++;
                                            MemoryReceiveHandleL = (IntPtr)FindWindow(null, "FrmShapeMatchL");    //FrmShapeMatchL为应用程序窗体名称
                                            if (MemoryReceiveHandleL != IntPtr.Zero) break;
                                            Thread.Sleep(100);
                                        } while (i <= 50);
                                        if (MemoryReceiveHandleL == IntPtr.Zero)
                                        {
                                            myMsg.Show(MyLangConfig.FMain_MemoryReceiveFailed, MsgOK, "OK", "Cancel", "");
                                            Logger.Instance.WriteLog("------ThreadMatch----无法打开YMMemoryReceive.exe程序，请检查路径是否正确------", Logger.LogType.Information, null);
                                        }
                                    }
                                }
                                // The restarted process has lost its state, so it is told to
                                // reload the scene image and the template parameters.
                                SendMessage(MemoryReceiveHandleL, WM_SendImage, 1, 1);//送块图像到匹配进程
                                SendMessage(MemoryReceiveHandleL, WM_ReadMatchParam_EVENTS, 1, 1);//初始化匹配数据
                                myMsg.Show(MyLangConfig.FMain_ReturnMatchResErr, MsgOK, "OK", "Cancel", "");
                                Logger.Instance.WriteLog("----------ThreadMatch---匹配超时，匹配结果返回失败------", Logger.LogType.Information, null);
                                // Marking the match as interrupted leaves IsMatchStart true, so
                                // the next pass repeats the request to the restarted process.
                                MatchInterrupted = true;
                            }
                            else
                            {
                                // The event is reset before the result is read so the next request
                                // waits for a new reply.
                                MatchOver.Reset();
                                byte[] MatchByte = new byte[MatchResByteLen];
                                // Exactly the length reported in the reply is read from the result
                                // shared memory.
                                MemMatchRes.Read(ref MatchByte, 0, MatchResByteLen);
                                SerialMatchResultALL matchRes = new SerialMatchResultALL();
                                // If the XML cannot be parsed, an error is shown and the empty
                                // result object created above is used instead.
                                XmlSerializer ser = new XmlSerializer(typeof(SerialMatchResultALL));    /*反序列化*/
                                using (MemoryStream ms = new MemoryStream(MatchByte))
                                {
                                    try
                                    {
                                        matchRes = (SerialMatchResultALL)ser.Deserialize(ms);
                                        Logger.Instance.WriteLog("----------ThreadMatch---匹配成功，匹配结果反序列化------", Logger.LogType.Information, null);
                                    }
                                    catch (Exception ex)
                                    {
                                        myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                                    }

                                }
                                // The match result objects replace the cleared lists; the counts
                                // also feed the label updated below.
                                AllMatchSerNums = matchRes.AllMatchSerNums;
                                AllMatchScores = matchRes.AllMatchScores;
                                AllMatchCounts = matchRes.AllMatchNums;

                                ArrayList AllCounsPX = new ArrayList();
                                ArrayList AllCounsPY = new ArrayList();
                                AllCounsPX.Clear();
                                AllCounsPY.Clear();
                                // All matched contours arrive as one flat point list plus a
                                // per-match length list; Index1 is the running offset. Example:
                                // lengths [5, 4] give match 0 the points 0..4 and match 1 the
                                // points 5..8.
                                int Index1 = 0;
                                for (int i = 0; i < matchRes.AllMatchNums; i++)
                                {
                                    int EachCounsPointNum = (int)matchRes.EachCountLenth[i];
                                    if (i == 0)
                                    {
                                        Index1 = 0;
                                    }
                                    else
                                    {
                                        Index1 = Index1 + (int)matchRes.EachCountLenth[i - 1];
                                    }
                                    double[] MatchCountsX = new double[EachCounsPointNum];
                                    double[] MatchCountsY = new double[EachCounsPointNum];
                                    for (int k = 0; k < EachCounsPointNum; k++)
                                    {
                                        // X values are columns and Y values are rows, kept as
                                        // separate per-match arrays.
                                        MatchCountsX[k] = matchRes.AllMatchCounsPX[k + Index1];
                                        MatchCountsY[k] = matchRes.AllMatchCounsPY[k + Index1];
                                    }
                                    AllMatchCounsPX.Add(MatchCountsX);
                                    AllMatchCounsPY.Add(MatchCountsY);
                                }
                                //显示点定位
                                HObject ResXLD = new HObject(), Contour = new HObject();
                                HOperatorSet.GenEmptyObj(out ResXLD);
                                for (int i = 0; i < AllMatchCounsPX.Count; i++)
                                {
                                    Contour.Dispose();
                                    // GenContourPolygonXld takes rows before columns, so the Y
                                    // array is passed first.
                                    HOperatorSet.GenContourPolygonXld(out Contour, (double[])AllMatchCounsPY[i], (double[])AllMatchCounsPX[i]);
                                    HXLD XLD = new HXLD(Contour);
                                    Contour.Dispose();
                                    // All contours are collected in one object so a single
                                    // addIconicVar draws them over the image.
                                    HOperatorSet.ConcatObj(ResXLD, XLD, out ResXLD);
                                }
                                HXLD XLD2 = new HXLD(ResXLD);
                                viewController1.addIconicVar(XLD2);
                                ResXLD.Dispose();
                                viewController1.repaint();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception is only logged; MatchInterrupted stays false, so the flags
                        // are still cleared and the button re-enabled.
                        Logger.Instance.WriteException(ex, "----------ThreadMatch---匹配出错------");
                    }
                    // Only a completed or abandoned-by-exception match ends the request; a timeout
                    // or serialization failure keeps it pending.
                    if (!MatchInterrupted)
                    {
                        IsMatchStart = false;
                        IsAutoMatchStart = false;
                        this.Invoke(new Action(() =>
                        {
                            Match.Enabled = true;
                        }));
                        Logger.Instance.WriteLog("----------ThreadMatch---匹配标志位置false，匹配结束------", Logger.LogType.Information, null);
                        System.GC.Collect();
                        System.GC.WaitForPendingFinalizers();
                    }
                }
                // The result count label is refreshed on every pass, whether or not a match ran.
                this.Invoke(new Action(() =>
                {
                    labResultDis.Text = MyLangConfig.FMatchSet_MatchNum + AllMatchCounts;
                }));
                Thread.Sleep(500);
            }
        }
        //单个模板匹配
        private void Match_Click(object sender, EventArgs e)
        {
            // Clears old results and redraws only the image, then sets the flag the worker picks
            // up within 500 ms.
            viewController1.clearList();
            viewController1.resetAll();
            viewController1.addIconicVar(ho_Image);
            viewController1.repaint();
            // With no templates the request is refused, so the worker never sends an empty list.
            if (ModelParamArray.Count == 0)
            {
                myMsg.Show(MyLangConfig.FMain__NoTem, MsgOK, "OK", "Cancel", "");
                Logger.Instance.WriteLog("------ThreadMain----没有模板无法进行匹配------", Logger.LogType.Information, null);
                return;
            }
            labResultDis.Text = "";
            IsMatchStart = true;
            Logger.Instance.WriteLog("------ThreadMain----匹配标志位置true------", Logger.LogType.Information, null);

        }
        //匹配设置
        private void MatchSetting_Click(object sender, EventArgs e)
        {
            // Opens the match settings dialog for the first previewed template, passing its
            // parameters, created models and stored template image; the edited parameters are
            // written back to the same slot.
            try
            {
                SerialModelParamIn MatchFtParam = new SerialModelParamIn();
                HImage GenTempHImage = null;
                ShapeMatchTool.ShapeMatch[] PatternData = new ShapeMatchTool.ShapeMatch[3];
                ArrayList SelectedModels = new ArrayList();
                bool flag = true;
                int SelectedCount = 0;
                // Only the first previewed slot is used; SelectedCount keeps its index for writing
                // back after the dialog.
                for (int i = 0; i < IsPreview.Length; i++)//寻找预览的模板
                {
                    if (IsPreview[i] == true)
                    {
                        SelectedCount = i;
                        MatchFtParam = (SerialModelParamIn)ModelParamArray[i];
                        SelectedModels.Add(i);
                        // wParam is the one-based template number; the matching process answers by
                        // writing that template's image into MemImage.
                        SendMessage(MemoryReceiveHandleL, WM_SendLoadByte, i + 1, FrmMainHandleL);
                        // On timeout the method returns without opening the dialog.
                        if (!LoadModelOver.WaitOne(10000))
                        {
                            myMsg.Show(MyLangConfig.FMain_ReturnMatchResErr, MsgOK, "OK", "Cancel", "");
                            return;
                        }
                        else
                        {
                            LoadModelOver.Reset();
                        }
                        // The stored image is read as one byte per pixel, width times height
                        // bytes, matching how the images are copied out in CreateTemplate_Click.
                        byte[] ImageByte = new byte[MatchFtParam.ImageWidth * MatchFtParam.ImageHeight];
                        MemImage.Read(ref ImageByte, 0, ImageByte.Length);
                        HObject Image;
                        MyImagePro.ByteToHImage(ImageByte, MatchFtParam.ImageWidth, MatchFtParam.ImageHeight, out Image);
                        GenTempHImage = new HImage(Image);
                        Image.Dispose();
                        PatternData = (ShapeMatchTool.ShapeMatch[])ModelMatchArray[i];
                        // flag false marks that a previewed template was found; without one the
                        // dialog gets null parameters, image and models.
                        flag = false;
                        break;
                    }
                }
                if (flag == true)
                {
                    MatchFtParam = null;
                    GenTempHImage = null;
                    PatternData = null;
                }
                // The dialog gets the template list, the shared memory blocks and the matching
                // process handle and Process object by reference, so it can change any of them.
                FrmMatchSettingL MatchPar = new FrmMatchSettingL(ref MConfig, ref MatchFtParam, ref PatternData, GenTempHImage, ho_Image, SelectedModels, ref ModelParamArray, MemMatch, MemImage, MemMatchRes, ref MemoryReceiveHandleL, ref MemoryReceiveL, MyLangConfig, this.strPath);
                MatchPar.ShowDialog();
                MatchPar.Dispose();

                // A null parameter object after the dialog means there is nothing to write back.
                if (MatchFtParam == null)
                {
                    return;
                }
                // The handle is looked up again because the dialog was given the process and
                // handle and may have started a new one.
                MemoryReceiveHandleL = (IntPtr)FindWindow(null, "FrmShapeMatchL");    //FrmShapeMatchL为应用程序窗体名称
                // The edited parameters and models replace the previewed slot in place, keeping
                // the parallel lists aligned.
                ModelParamArray[SelectedCount] = MatchFtParam;
                ModelMatchArray[SelectedCount] = PatternData;
                GenTempHImage.Dispose();
                // The parameter file is rewritten before the matching process is told to reread
                // it.
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
                SendMessage(MemoryReceiveHandleL, WM_ReadMatchParam_EVENTS, 1, 1);


                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
            catch (Exception ee)
            {
                myMsg.Show(ee.Message, MsgOK, "OK", "Cancel", "");
            }

        }
        //载入模板
        private void LoadTemplate_Click(object sender, EventArgs e)
        {
            // Runs the interactive template load on an STA thread for its file dialog; a second
            // click is ignored while a load is still running.
            try
            {
                if (LoadTemp != null)
                {
                    if (LoadTemp.IsAlive == true)
                    {
                        return;
                    }
                }
                LoadTemp = new Thread(new ThreadStart(LoadTempDia));//实例化对象
                LoadTemp.ApartmentState = System.Threading.ApartmentState.STA;//设置单线程运行
                LoadTemp.Start();//线程开始运行
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }

        }
        //保存模板
        private void SaveTemplate_Click(object sender, EventArgs e)
        {
            // Same single-instance rule for the interactive save thread.
            if (SaveTemp != null)
            {
                if (SaveTemp.IsAlive == true)
                {
                    return;
                }
            }
            SaveTemp = new Thread(new ThreadStart(SaveTempDia));//实例化对象
            SaveTemp.ApartmentState = System.Threading.ApartmentState.STA;//设置单线程运行
            SaveTemp.Start();//线程开始运行
        }
        /// 载入文件
        public void LoadTempDia()
        {
            // Interactive load: reads a template set chosen by the user and appends it after the
            // existing templates. Phase one hands each stored image to the matching process, phase
            // two reads them back, crops a preview, creates the HALCON models and adds the list
            // rows.
            OpenFileDialog MyTempFile = new OpenFileDialog();
            ArrayList ModelParamOutArray = null;
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            MyTempFile.Filter = "(*.ymtpl)|*.ymtpl";
            MyTempFile.RestoreDirectory = true;
            MyTempFile.FilterIndex = 1;
            if (MyTempFile.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The file is a BinaryFormatter ArrayList of SerialModelParamOut;
                    // TemplateBinder is used to map the stored types while reading.
                    using (FileStream fs1 = new FileStream(MyTempFile.FileName, FileMode.OpenOrCreate, FileAccess.Read))
                    {
                        BinaryFormatter MyFormatter1 = new BinaryFormatter { Binder = new TemplateBinder() };
                        ModelParamOutArray = (ArrayList)MyFormatter1.Deserialize(fs1);
                        fs1.Flush();
                        fs1.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                    return;
                }
            }
            else
            {
                return;
            }
            // The combined count may not exceed 30, the size of the flag arrays; nothing is added
            // if it would.
            if ((ModelParamOutArray.Count + ModelParamArray.Count) > 30)
            {
                myMsg.Show(MyLangConfig.FMain_GT30Model, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
                return;
            }
            //打开模板之前，如果原先的模板个数为0，则删除已经添加的图片数组
            if (ModelParamArray.Count == 0)
            {
                // When no templates exist yet, all shape models held by HALCON are cleared and
                // ImageDataFile2 is reset to an empty list before new entries are added.
                HOperatorSet.ClearAllShapeModels();
                ArrayList ImageDataArray = new ArrayList();
                using (FileStream fs2 = new FileStream(strPath + "ImageDataFile2", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    BinaryFormatter MyFormatter2 = new BinaryFormatter();
                    MyFormatter2.Serialize(fs2, ImageDataArray);
                    fs2.Flush();
                    fs2.Dispose();
                    ImageDataArray.Clear();
                }
            }
            SerialModelParamOut ModelParamOut = new SerialModelParamOut();
            // ModelParamArrayBasic is the number of templates read from the file; phase two uses
            // it to find where the new ones start.
            int ModelParamArrayBasic = ModelParamOutArray.Count;
            for (int i = 0; i < ModelParamOutArray.Count; i++)//有几个模板
            {
                SerialModelParamIn ModelParamInTemp = new SerialModelParamIn();
                ModelParamOut = (SerialModelParamOut)ModelParamOutArray[i];

                ModelParamInTemp.MatchType = ModelParamOut.MatchType;
                ModelParamInTemp.MatchMode = ModelParamOut.MatchMode;
                ModelParamInTemp.MatchAllNums = ModelParamOut.MatchAllNums;

                ModelParamInTemp.ImageProcessMode = ModelParamOut.ImageProcessMode;
                ModelParamInTemp.Smooth = ModelParamOut.Smooth;
                ModelParamInTemp.Contrast = ModelParamOut.Contrast;
                ModelParamInTemp.OverlapWidth = ModelParamOut.OverlapWidth;
                ModelParamInTemp.OverlapHeight = ModelParamOut.OverlapHeight;
                ModelParamInTemp.OverlapAmbiguity = ModelParamOut.OverlapAmbiguity;
                ModelParamInTemp.IsChekSecondPos = ModelParamOut.IsChekSecondPos;
                ModelParamInTemp.SecondPosMinGray = ModelParamOut.SecondPosMinGray;
                ModelParamInTemp.SecondPosMaxGray = ModelParamOut.SecondPosMaxGray;
                ModelParamInTemp.ModelNums = ModelParamOut.ModelNums;
                ModelParamInTemp.LowCon = ModelParamOut.LowCon;
                ModelParamInTemp.HighCon = ModelParamOut.HighCon;
                ModelParamInTemp.MinL = ModelParamOut.MinL;
                ModelParamInTemp.MatchScore = ModelParamOut.MatchScore;
                ModelParamInTemp.MatchAngle = ModelParamOut.MatchAngle;
                ModelParamInTemp.Greediness = ModelParamOut.Greediness;

                ModelParamInTemp.ImageProcessMode2 = ModelParamOut.ImageProcessMode2;
                ModelParamInTemp.Smooth2 = ModelParamOut.Smooth2;
                ModelParamInTemp.Contrast2 = ModelParamOut.Contrast2;
                ModelParamInTemp.OverlapWidth2 = ModelParamOut.OverlapWidth2;
                ModelParamInTemp.OverlapHeight2 = ModelParamOut.OverlapHeight2;
                ModelParamInTemp.OverlapAmbiguity2 = ModelParamOut.OverlapAmbiguity2;
                ModelParamInTemp.LowCon2 = ModelParamOut.LowCon2;
                ModelParamInTemp.HighCon2 = ModelParamOut.HighCon2;
                ModelParamInTemp.MinL2 = ModelParamOut.MinL2;
                ModelParamInTemp.MatchScore2 = ModelParamOut.MatchScore2;
                ModelParamInTemp.MatchAngle2 = ModelParamOut.MatchAngle2;
                ModelParamInTemp.Greediness2 = ModelParamOut.Greediness2;

                ModelParamInTemp.ModelName = ModelParamOut.ModelName;
                ModelParamInTemp.ImageWidth = ModelParamOut.ImageWidth;
                ModelParamInTemp.ImageHeight = ModelParamOut.ImageHeight;

                // Each stored template image goes into MemImage and WM_AddLoadByte tells the
                // matching process how many bytes to take; the wait must end before the next image
                // overwrites the block.
                MemImage.Write(ModelParamOut.ImageBytes, 0, ModelParamOut.ImageBytes.Length);
                int DataLen = ModelParamOut.ImageBytes.Length;
                SendMessage(MemoryReceiveHandleL, WM_AddLoadByte, DataLen, this.Handle);
                if (!LoadModelOver.WaitOne(10000))
                {
                    myMsg.Show(MyLangConfig.FMain_ImageAddFileErr, MsgOK, "OK", "Cancel", "");
                    return;
                }
                else
                {
                    LoadModelOver.Reset();
                }

                // Contour and feature points are stored flat with FTPLength giving the points per
                // feature polygon; CreatMatchModels splits them again.
                ModelParamInTemp.CounterPointsX = ModelParamOut.CounterPointsX;
                ModelParamInTemp.CounterPointsY = ModelParamOut.CounterPointsY;
                ModelParamInTemp.CounterPointsP = ModelParamOut.CounterPointsP;
                ModelParamInTemp.MaxCarveNums = ModelParamOut.MaxCarveNums;//最大曲率属性

                ModelParamInTemp.FTCount = ModelParamOut.FTCount;//根据FTCount
                ModelParamInTemp.FTPLength = ModelParamOut.FTPLength;//根据FTCount 确定FTPLength
                ModelParamInTemp.FTPointsX = ModelParamOut.FTPointsX;//根据FTPLength 确定FTPointsX
                ModelParamInTemp.FTPointsY = ModelParamOut.FTPointsY;//根据FTPLength 确定FTPointsY

                ModelParamInTemp.tplExcLen = ModelParamOut.tplExcLen;//表达式字节数组长度
                ModelParamInTemp.InOuttplExcbyte = ModelParamOut.InOuttplExcbyte;//表达式字节数组
                ModelParamInTemp.TattrLen = ModelParamOut.TattrLen;//根据FTCount 确定FTPointsX
                ModelParamInTemp.InOut_Tattrbyte = ModelParamOut.InOut_Tattrbyte;//根据FTPointsX
                ModelParamInTemp.GroupLen = ModelParamOut.GroupLen;//根据FTCount 确定FTPointsX
                ModelParamInTemp.InOut_Groupbyte = ModelParamOut.InOut_Groupbyte;


                ModelParamInTemp.ho_ContoursAffinTrans =ModelParamOut.ho_ContoursAffinTrans;
                ModelParamInTemp.ho_ModelRegions = ModelParamOut.ho_ModelRegions;
                ModelParamInTemp.ShapeModelX = ModelParamOut.ShapeModelX;
                ModelParamInTemp.ShapeModelY = ModelParamOut.ShapeModelY;
                ModelParamInTemp.ShapeModelAngle = ModelParamOut.ShapeModelAngle;
               
                ModelParamInTemp.Thickness = ModelParamOut.Thickness;

                ModelParamInTemp.CamLight = ModelParamOut.CamLight;
                ModelParamInTemp.CamExposure = ModelParamOut.CamExposure;

                // Templates are appended after the existing ones, so their indices continue from
                // the old count.
                ModelParamArray.Add(ModelParamInTemp);
            }
            ModelParamOutArray.Clear();//刷新内存
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            // Phase two covers only the newly appended slots. Example: 3 existing and 2 loaded
            // give i = 3 and 4, requested as template numbers 4 and 5.
            for (int i = ModelParamArray.Count - ModelParamArrayBasic; i < ModelParamArray.Count; i++)//有几个模板
            {
                SerialModelParamIn ModelParamIn = (SerialModelParamIn)ModelParamArray[i];
                // Asking for the image back by its one-based number makes the matching process
                // write it into MemImage.
                SendMessage(MemoryReceiveHandleL, WM_SendLoadByte, i + 1, this.Handle);
                if (!LoadModelOver.WaitOne(10000))
                {
                    myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, MsgOK, "OK", "Cancel", "");
                    return;
                }
                else
                {
                    LoadModelOver.Reset();
                }
                // The template image is rebuilt from width times height bytes.
                byte[] ImageByte = new byte[ModelParamIn.ImageWidth * ModelParamIn.ImageHeight];
                MemImage.Read(ref ImageByte, 0, ImageByte.Length);

                HObject ImageTemp;
                MyImagePro.ByteToHImage(ImageByte, ModelParamIn.ImageWidth, ModelParamIn.ImageHeight, out ImageTemp);
                // Contour and feature points are merged and their X and Y values sorted
                // separately, giving an axis-aligned box around both polygons.
                ArrayList FTPointsXbayte = new ArrayList();
                ArrayList FTPointsYbayte = new ArrayList();
                for (int k = 0; k < ModelParamIn.CounterPointsX.Length; k++)
                {
                    FTPointsXbayte.Add(ModelParamIn.CounterPointsX[k]);
                    FTPointsYbayte.Add(ModelParamIn.CounterPointsY[k]);
                }
                for (int k = 0; k < ModelParamIn.FTPointsX.Length; k++)
                {
                    FTPointsXbayte.Add(ModelParamIn.FTPointsX[k]);
                    FTPointsYbayte.Add(ModelParamIn.FTPointsY[k]);
                }
                FTPointsXbayte.Sort();
                FTPointsYbayte.Sort();
                // The box is widened by 20 pixels each side. Example: X values 100, 250 and 300
                // give SmallX 80 and BigX 320.
                double SmallX = (double)FTPointsXbayte[0] - 20;
                double SmallY = (double)FTPointsYbayte[0] - 20;
                double BigX = (double)FTPointsXbayte[FTPointsXbayte.Count - 1] + 20;
                double BigY = (double)FTPointsYbayte[FTPointsXbayte.Count - 1] + 20;
                HObject Rectangle = new HObject(), ImageReduce = new HObject(), ImageReduceCrop = new HObject();
                // The domain rectangle adds another 50 pixels, so in the example it spans columns
                // 30 to 370, while the crop below covers 80 to 320.
                Rectangle.Dispose(); HOperatorSet.GenRectangle1(out Rectangle, SmallY - 50, SmallX - 50, BigY + 50, BigX + 50);
                ImageReduce.Dispose(); HOperatorSet.ReduceDomain(ImageTemp, Rectangle, out ImageReduce);
                // Only the crop is saved and reloaded as the preview image; the reduced image is
                // what the models are built from.
                ImageReduceCrop.Dispose(); HOperatorSet.CropRectangle1(ImageReduce, out ImageReduceCrop, SmallY, SmallX, BigY, BigX);
                // The crop goes through the Image1 file under strPath, which every template load
                // and creation overwrites.
                HOperatorSet.WriteImage(ImageReduceCrop, "jpeg", 0, strPath + "Image1");
                ImageTemp.Dispose();
                ImageReduceCrop.Dispose();
                Rectangle.Dispose();
                FTPointsXbayte.Clear();
                FTPointsYbayte.Clear();
                HObject ImageHobject = new HObject();
                HOperatorSet.ReadImage(out ImageHobject, strPath + "Image1");
                ModelImagesArray.Add(new HImage(ImageHobject));
                ImageHobject.Dispose();

                // CreatMatchModels appends to ModelMatchArray, so it must be called in slot order
                // for index i to find its models below.
                if (CreatMatchModels(ref ModelParamIn, ImageReduce, (i + 1)) == true)
                {
                    // The list row shows the one-based number and the template name.
                    ListViewItem lvi = new ListViewItem(new String[] { (i + 1).ToString(), ModelParamIn.ModelName });
                    listView1.Items.Add(lvi);
                    int ModelCount = i;
                    ShapeMatchTool.ShapeMatch[] PatternData = (ShapeMatchTool.ShapeMatch[])ModelMatchArray[ModelCount];
                    // Each created model is saved as Template2\Model followed by the zero-based
                    // template index and the model number, for example Model10 for template index
                    // 1, model 0; the write method depends on the match type.
                    for (int ModelNum = 0; ModelNum < ModelParamIn.ModelNums; ModelNum++)
                    {
                        if (ModelParamIn.MatchType == 1)
                        {
                            if (PatternData[ModelNum].WriteShapeModel(strPath + "Template2\\Model" + ModelCount.ToString() + ModelNum.ToString()) == false)
                            {
                                myMsg.Show(MyLangConfig.FMain_SaveTemErr, MsgOK, "OK", "Cancel", "");
                            }
                        }
                        else if (ModelParamIn.MatchType == 2)
                        {
                            if (PatternData[ModelNum].WriteNccModel(strPath + "Template2\\Model" + ModelCount.ToString() + ModelNum.ToString()) == false)
                            {
                                myMsg.Show(MyLangConfig.FMain_SaveTemErr, MsgOK, "OK", "Cancel", "");
                            }
                        }
                    }
                    ImageReduce.Dispose();
                    

                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                else
                {
                    // A failed model creation stops the load; templates handled before it stay in
                    // the lists.
                    myMsg.Show(MyLangConfig.FMain_CreateModelFailed, MsgOK, "OK", "Cancel", "");
                    return;
                }
            }
            //刷新listview的选择和预览
            for (int i = 0; i < ModelParamArray.Count; i++)
            {
                // Checkboxes are set from IsSelected for all rows, since newly added rows start
                // unchecked.
                if (IsSelected[i] == true)
                {
                    listView1.Items[i].Checked = true;
                }
                else
                {
                    listView1.Items[i].Checked = false;
                }
            }
            // The parameter file is written before the matching process is asked to reread it.
            MyImagePro.WriteModelParam(ModelPath, ModelParamArray);//写入文件参数
            SendMessage(MemoryReceiveHandleL, WM_ReadMatchParam_EVENTS, 1, 1);//初始化匹配数据
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            // The load thread aborts itself when done so the next load can start.
            if (LoadTemp != null) LoadTemp.Abort();
        }
        /// 保存模板
        public void SaveTempDia()
        {
            // Interactive save: collects the templates chosen by the preview-then-checked-then-all
            // rule, fetches each stored image from the matching process, and writes them to a
            // user-chosen .ymtpl file.
            try
            {
                // With no templates a message is shown and the thread ends without a dialog.
                if (ModelParamArray.Count == 0)
                {
                    myMsg.Show(MyLangConfig.FMain_NoTemParam, MsgOK, "OK", "Cancel", "");
                    if (SaveTemp != null) SaveTemp.Abort();
                    return;
                }
                // Same choice rule as MatchRunning, so the save covers exactly what a match would
                // use.
                InputModelCounts.Clear();
                bool IsPreviewFlag = false;
                bool IsSelectedFlag = false;
                for (int i = 0; i < IsPreview.Length; i++)
                {
                    if (IsPreview[i] == true)
                    {
                        IsPreviewFlag = true;
                    }
                    if (IsSelected[i] == true)
                    {
                        IsSelectedFlag = true;
                    }
                }
                if (IsPreviewFlag)
                {
                    for (int i = 0; i < IsPreview.Length; i++)
                    {
                        if (IsPreview[i] == true)
                        {
                            InputModelCounts.Add(i);
                        }
                    }
                }
                else
                {
                    if (!IsSelectedFlag)//没有设置预览找勾选的去匹配
                    {
                        for (int i = 0; i < ModelParamArray.Count; i++)
                        {
                            InputModelCounts.Add(i);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < IsSelected.Length; i++)
                        {
                            if (IsSelected[i] == true)
                            {
                                InputModelCounts.Add(i);
                            }
                        }
                    }
                }
                // Every template is converted and its image fetched, but only those in
                // InputModelCounts are added to the saved list.
                ArrayList ModelParamOutArray = new ArrayList();
                for (int i = 0; i < ModelParamArray.Count; i++)//有几个模板
                {
                    SerialModelParamOut ModelParamOut = new SerialModelParamOut();
                    SerialModelParamIn ModelParamIn1 = (SerialModelParamIn)ModelParamArray[i];
                    ModelParamOut.MatchType = ModelParamIn1.MatchType;
                    ModelParamOut.MatchMode = ModelParamIn1.MatchMode;
                    ModelParamOut.MatchAllNums = ModelParamIn1.MatchAllNums;

                    ModelParamOut.ImageProcessMode = ModelParamIn1.ImageProcessMode;
                    ModelParamOut.Smooth = ModelParamIn1.Smooth;
                    ModelParamOut.Contrast = ModelParamIn1.Contrast;
                    ModelParamOut.OverlapWidth = ModelParamIn1.OverlapWidth;
                    ModelParamOut.OverlapHeight = ModelParamIn1.OverlapHeight;
                    ModelParamOut.OverlapAmbiguity = ModelParamIn1.OverlapAmbiguity;
                    ModelParamOut.IsChekSecondPos = ModelParamIn1.IsChekSecondPos;
                    ModelParamOut.SecondPosMinGray = ModelParamIn1.SecondPosMinGray;
                    ModelParamOut.SecondPosMaxGray = ModelParamIn1.SecondPosMaxGray;
                    ModelParamOut.ModelNums = ModelParamIn1.ModelNums;
                    ModelParamOut.LowCon = ModelParamIn1.LowCon;
                    ModelParamOut.HighCon = ModelParamIn1.HighCon;
                    ModelParamOut.MinL = ModelParamIn1.MinL;
                    ModelParamOut.MatchScore = ModelParamIn1.MatchScore;
                    ModelParamOut.MatchAngle = ModelParamIn1.MatchAngle;
                    ModelParamOut.Greediness = ModelParamIn1.Greediness;

                    ModelParamOut.ImageProcessMode2 = ModelParamIn1.ImageProcessMode2;
                    ModelParamOut.Smooth2 = ModelParamIn1.Smooth2;
                    ModelParamOut.Contrast2 = ModelParamIn1.Contrast2;
                    ModelParamOut.OverlapWidth2 = ModelParamIn1.OverlapWidth2;
                    ModelParamOut.OverlapHeight2 = ModelParamIn1.OverlapHeight2;
                    ModelParamOut.OverlapAmbiguity2 = ModelParamIn1.OverlapAmbiguity2;
                    ModelParamOut.LowCon2 = ModelParamIn1.LowCon2;
                    ModelParamOut.HighCon2 = ModelParamIn1.HighCon2;
                    ModelParamOut.MinL2 = ModelParamIn1.MinL2;
                    ModelParamOut.MatchScore2 = ModelParamIn1.MatchScore2;
                    ModelParamOut.MatchAngle2 = ModelParamIn1.MatchAngle2;
                    ModelParamOut.Greediness2 = ModelParamIn1.Greediness2;

                    ModelParamOut.ModelName = ModelParamIn1.ModelName;
                    ModelParamOut.ImageWidth = ModelParamIn1.ImageWidth;
                    ModelParamOut.ImageHeight = ModelParamIn1.ImageHeight;
                    
                    // Image bytes are not held here, so each one is requested by one-based number
                    // and read from MemImage after the reply.
                    SendMessage(MemoryReceiveHandleL, WM_SendLoadByte, i + 1, FrmMainHandleL);
                    if (!LoadModelOver.WaitOne(10000))
                    {
                        myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, MsgOK, "OK", "Cancel", "");
                        if (SaveTemp != null) SaveTemp.Abort();
                        return;
                    }
                    else
                    {
                        LoadModelOver.Reset();
                    }
                    // The image is stored as width times height bytes in the saved object.
                    byte[] ImageByte = new byte[ModelParamOut.ImageWidth * ModelParamOut.ImageHeight];
                    MemImage.Read(ref ImageByte, 0, ImageByte.Length);
                    ModelParamOut.ImageBytes = ImageByte;
               

                    ModelParamOut.CounterPointsX = ModelParamIn1.CounterPointsX;
                    ModelParamOut.CounterPointsY = ModelParamIn1.CounterPointsY;
                    ModelParamOut.CounterPointsP = ModelParamIn1.CounterPointsP;
                    ModelParamOut.MaxCarveNums = ModelParamIn1.MaxCarveNums;//最大曲率属性

                    ModelParamOut.FTCount = ModelParamIn1.FTCount;//根据FTCount
                    ModelParamOut.FTPLength = ModelParamIn1.FTPLength;//根据FTCount 确定FTPLength
                    ModelParamOut.FTPointsX = ModelParamIn1.FTPointsX;//根据FTPLength 确定FTPointsX
                    ModelParamOut.FTPointsY = ModelParamIn1.FTPointsY;//根据FTPLength 确定FTPointsY

                    ModelParamOut.tplExcLen = ModelParamIn1.tplExcLen;//表达式字节数组长度
                    ModelParamOut.InOuttplExcbyte = ModelParamIn1.InOuttplExcbyte;//表达式字节数组
                    ModelParamOut.TattrLen = ModelParamIn1.TattrLen;//根据FTCount 确定FTPointsX
                    ModelParamOut.InOut_Tattrbyte = ModelParamIn1.InOut_Tattrbyte;//根据FTPointsX
                    ModelParamOut.GroupLen = ModelParamIn1.GroupLen;//根据FTCount 确定FTPointsX
                    ModelParamOut.InOut_Groupbyte = ModelParamIn1.InOut_Groupbyte;


                    ModelParamOut.ho_ContoursAffinTrans =ModelParamIn1.ho_ContoursAffinTrans;
                    ModelParamOut.ho_ModelRegions = ModelParamIn1.ho_ModelRegions;
                    ModelParamOut.ShapeModelX = ModelParamIn1.ShapeModelX;
                    ModelParamOut.ShapeModelY = ModelParamIn1.ShapeModelY;
                    ModelParamOut.ShapeModelAngle = ModelParamIn1.ShapeModelAngle;
                    ModelParamOut.Thickness = ModelParamIn1.Thickness;

                    ModelParamOut.CamLight = ModelParamIn1.CamLight;
                    ModelParamOut.CamExposure = ModelParamIn1.CamExposure;
                    
                    // Only chosen templates are added; the others are built and dropped.
                    if (InputModelCounts.Contains(i))
                    {
                        ModelParamOutArray.Add(ModelParamOut);
                    }
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }

                // The file dialog comes after all images have been fetched, so cancelling it
                // discards that work.
                SaveFileDialog MyTempFile = new SaveFileDialog();
                MyTempFile.Filter = "(*.ymtpl)|*.ymtpl";
                if (MyTempFile.ShowDialog() == DialogResult.OK)
                {
                    // The whole list is written with BinaryFormatter, the same layout the load
                    // methods read.
                    using (FileStream fs1 = new FileStream(MyTempFile.FileName, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        BinaryFormatter MyFormatter1 = new BinaryFormatter();
                        MyFormatter1.Serialize(fs1, ModelParamOutArray);
                        fs1.Flush();
                        fs1.Dispose();
                    }
                    ModelParamOutArray.Clear();//刷新内存
                    System.GC.Collect();
                    myMsg.Show(MyLangConfig.FMain_SaveTemRig, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
            // The save thread aborts itself as its last step.
            if (SaveTemp != null) SaveTemp.Abort();
        }
        //载入模板
        public void LoadTempDia(string TemPath)
        {
            // Silent load used at form load: reads the given file without a dialog and otherwise
            // follows the same two phases as the interactive load.
            OpenFileDialog MyTempFile = new OpenFileDialog();
            ArrayList ModelParamOutArray = null;
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            // A missing file means no auto-saved templates, and the form starts empty.
            if (!File.Exists(TemPath))
            {
                return;
            }
            // This read has no local try block; a read error reaches the Load handler's catch,
            // which shows it and skips the rest of Load, including starting the match thread.
            using (FileStream fs1 = new FileStream(TemPath, FileMode.OpenOrCreate, FileAccess.Read))
            {
                BinaryFormatter MyFormatter1 = new BinaryFormatter { Binder = new TemplateBinder() };
                ModelParamOutArray = (ArrayList)MyFormatter1.Deserialize(fs1);
                fs1.Flush();
                fs1.Dispose();
            }

            // The 30-template limit is checked before anything is added.
            if ((ModelParamOutArray.Count + ModelParamArray.Count) > 30)
            {
                myMsg.Show(MyLangConfig.FMain_GT30Model, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
                return;
            }
            // With no templates yet, HALCON shape models and the image list file are reset before
            // the new set is added.
            if (ModelParamArray.Count == 0)//打开模板之前，如果原先的模板个数为0，则删除已经添加的图片数组
            {
                //清空halcon内存
                HOperatorSet.ClearAllShapeModels();

                ArrayList ImageDataArray = new ArrayList();
                using (FileStream fs2 = new FileStream(strPath + "ImageDataFile2", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    BinaryFormatter MyFormatter2 = new BinaryFormatter();
                    MyFormatter2.Serialize(fs2, ImageDataArray);
                    fs2.Flush();
                    fs2.Dispose();
                    ImageDataArray.Clear();
                }
            }
            SerialModelParamOut ModelParamOut = new SerialModelParamOut();
            // ModelParamArrayBasic again marks how many templates came from the file.
            int ModelParamArrayBasic = ModelParamOutArray.Count;
            for (int i = 0; i < ModelParamOutArray.Count; i++)//有几个模板
            {
                SerialModelParamIn ModelParamInTemp = new SerialModelParamIn();
                ModelParamOut = (SerialModelParamOut)ModelParamOutArray[i];

                ModelParamInTemp.MatchType = ModelParamOut.MatchType;
                ModelParamInTemp.MatchMode = ModelParamOut.MatchMode;
                ModelParamInTemp.MatchAllNums = ModelParamOut.MatchAllNums;

                ModelParamInTemp.ImageProcessMode = ModelParamOut.ImageProcessMode;
                ModelParamInTemp.Smooth = ModelParamOut.Smooth;
                ModelParamInTemp.Contrast = ModelParamOut.Contrast;
                ModelParamInTemp.OverlapWidth = ModelParamOut.OverlapWidth;
                ModelParamInTemp.OverlapHeight = ModelParamOut.OverlapHeight;
                ModelParamInTemp.OverlapAmbiguity = ModelParamOut.OverlapAmbiguity;
                ModelParamInTemp.IsChekSecondPos = ModelParamOut.IsChekSecondPos;
                ModelParamInTemp.SecondPosMinGray = ModelParamOut.SecondPosMinGray;
                ModelParamInTemp.SecondPosMaxGray = ModelParamOut.SecondPosMaxGray;
                ModelParamInTemp.ModelNums = ModelParamOut.ModelNums;
                ModelParamInTemp.LowCon = ModelParamOut.LowCon;
                ModelParamInTemp.HighCon = ModelParamOut.HighCon;
                ModelParamInTemp.MinL = ModelParamOut.MinL;
                ModelParamInTemp.MatchScore = ModelParamOut.MatchScore;
                ModelParamInTemp.MatchAngle = ModelParamOut.MatchAngle;
                ModelParamInTemp.Greediness = ModelParamOut.Greediness;

                ModelParamInTemp.ImageProcessMode2 = ModelParamOut.ImageProcessMode2;
                ModelParamInTemp.Smooth2 = ModelParamOut.Smooth2;
                ModelParamInTemp.Contrast2 = ModelParamOut.Contrast2;
                ModelParamInTemp.OverlapWidth2 = ModelParamOut.OverlapWidth2;
                ModelParamInTemp.OverlapHeight2 = ModelParamOut.OverlapHeight2;
                ModelParamInTemp.OverlapAmbiguity2 = ModelParamOut.OverlapAmbiguity2;
                ModelParamInTemp.LowCon2 = ModelParamOut.LowCon2;
                ModelParamInTemp.HighCon2 = ModelParamOut.HighCon2;
                ModelParamInTemp.MinL2 = ModelParamOut.MinL2;
                ModelParamInTemp.MatchScore2 = ModelParamOut.MatchScore2;
                ModelParamInTemp.MatchAngle2 = ModelParamOut.MatchAngle2;
                ModelParamInTemp.Greediness2 = ModelParamOut.Greediness2;

                ModelParamInTemp.ModelName = ModelParamOut.ModelName;
                ModelParamInTemp.ImageWidth = ModelParamOut.ImageWidth;
                ModelParamInTemp.ImageHeight = ModelParamOut.ImageHeight;
                // Each image is handed to the matching process, which must confirm within ten
                // seconds before the next one is written.
                MemImage.Write(ModelParamOut.ImageBytes, 0, ModelParamOut.ImageBytes.Length);
                int DataLen = ModelParamOut.ImageBytes.Length;
                SendMessage(MemoryReceiveHandleL, WM_AddLoadByte, DataLen, this.Handle);
                if (!LoadModelOver.WaitOne(10000))
                {
                    myMsg.Show(MyLangConfig.FMain_ImageAddFileErr, MsgOK, "OK", "Cancel", "");
                    return;
                }
                else
                {
                    LoadModelOver.Reset();
                }

                ModelParamInTemp.CounterPointsX = ModelParamOut.CounterPointsX;
                ModelParamInTemp.CounterPointsY = ModelParamOut.CounterPointsY;
                ModelParamInTemp.CounterPointsP = ModelParamOut.CounterPointsP;
                ModelParamInTemp.MaxCarveNums = ModelParamOut.MaxCarveNums;//最大曲率属性

                ModelParamInTemp.FTCount = ModelParamOut.FTCount;//根据FTCount
                ModelParamInTemp.FTPLength = ModelParamOut.FTPLength;//根据FTCount 确定FTPLength
                ModelParamInTemp.FTPointsX = ModelParamOut.FTPointsX;//根据FTPLength 确定FTPointsX
                ModelParamInTemp.FTPointsY = ModelParamOut.FTPointsY;//根据FTPLength 确定FTPointsY

                ModelParamInTemp.tplExcLen = ModelParamOut.tplExcLen;//表达式字节数组长度
                ModelParamInTemp.InOuttplExcbyte = ModelParamOut.InOuttplExcbyte;//表达式字节数组
                ModelParamInTemp.TattrLen = ModelParamOut.TattrLen;//根据FTCount 确定FTPointsX
                ModelParamInTemp.InOut_Tattrbyte = ModelParamOut.InOut_Tattrbyte;//根据FTPointsX
                ModelParamInTemp.GroupLen = ModelParamOut.GroupLen;//根据FTCount 确定FTPointsX
                ModelParamInTemp.InOut_Groupbyte = ModelParamOut.InOut_Groupbyte;


                ModelParamInTemp.ho_ContoursAffinTrans =ModelParamOut.ho_ContoursAffinTrans;
                ModelParamInTemp.ho_ModelRegions = ModelParamOut.ho_ModelRegions;
                ModelParamInTemp.ShapeModelX = ModelParamOut.ShapeModelX;
                ModelParamInTemp.ShapeModelY = ModelParamOut.ShapeModelY;
                ModelParamInTemp.ShapeModelAngle = ModelParamOut.ShapeModelAngle;

                ModelParamInTemp.Thickness = ModelParamOut.Thickness;

                ModelParamInTemp.CamLight = ModelParamOut.CamLight;
                ModelParamInTemp.CamExposure = ModelParamOut.CamExposure;

                ModelParamArray.Add(ModelParamInTemp);
                // The light control takes the exposure of each loaded template, so the last one
                // read wins.
                numLight.Value = Convert.ToDecimal(ModelParamInTemp.CamExposure);
            }
            ModelParamOutArray.Clear();//刷新内存
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            // Phase two reads back only the new templates and rebuilds their preview crops and
            // HALCON models.
            for (int i = ModelParamArray.Count - ModelParamArrayBasic; i < ModelParamArray.Count; i++)//有几个模板
            {
                SerialModelParamIn ModelParamIn = (SerialModelParamIn)ModelParamArray[i];
                SendMessage(MemoryReceiveHandleL, WM_SendLoadByte, i + 1, this.Handle);
                if (!LoadModelOver.WaitOne(10000))
                {
                    myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, MsgOK, "OK", "Cancel", "");
                    return;
                }
                else
                {
                    LoadModelOver.Reset();
                }
                // Image bytes come back as width times height bytes from MemImage.
                byte[] ImageByte = new byte[ModelParamIn.ImageWidth * ModelParamIn.ImageHeight];
                MemImage.Read(ref ImageByte, 0, ImageByte.Length);

                HObject ImageTemp;
                MyImagePro.ByteToHImage(ImageByte, ModelParamIn.ImageWidth, ModelParamIn.ImageHeight, out ImageTemp);
                ArrayList FTPointsXbayte = new ArrayList();
                ArrayList FTPointsYbayte = new ArrayList();
                for (int k = 0; k < ModelParamIn.CounterPointsX.Length; k++)
                {
                    FTPointsXbayte.Add(ModelParamIn.CounterPointsX[k]);
                    FTPointsYbayte.Add(ModelParamIn.CounterPointsY[k]);
                }
                for (int k = 0; k < ModelParamIn.FTPointsX.Length; k++)
                {
                    FTPointsXbayte.Add(ModelParamIn.FTPointsX[k]);
                    FTPointsYbayte.Add(ModelParamIn.FTPointsY[k]);
                }
                FTPointsXbayte.Sort();
                FTPointsYbayte.Sort();
                double SmallX = (double)FTPointsXbayte[0] - 20;
                double SmallY = (double)FTPointsYbayte[0] - 20;
                // The sorted extremes of the merged contour and feature points give the crop box,
                // widened by 20 pixels.
                double BigX = (double)FTPointsXbayte[FTPointsXbayte.Count - 1] + 20;
                double BigY = (double)FTPointsYbayte[FTPointsXbayte.Count - 1] + 20;
                HObject Rectangle = new HObject(), ImageReduce = new HObject(), ImageReduceCrop = new HObject();
                // The domain rectangle is 50 pixels larger than the crop box on each side.
                Rectangle.Dispose(); HOperatorSet.GenRectangle1(out Rectangle, SmallY - 50, SmallX - 50, BigY + 50, BigX + 50);
                ImageReduce.Dispose(); HOperatorSet.ReduceDomain(ImageTemp, Rectangle, out ImageReduce);
                ImageReduceCrop.Dispose(); HOperatorSet.CropRectangle1(ImageReduce, out ImageReduceCrop, SmallY, SmallX, BigY, BigX);
                HOperatorSet.WriteImage(ImageReduceCrop, "jpeg", 0, strPath + "Image1");
                ImageTemp.Dispose();
                ImageReduceCrop.Dispose();
                Rectangle.Dispose();
                FTPointsXbayte.Clear();
                FTPointsYbayte.Clear();
                HObject ImageHobject = new HObject();
                HOperatorSet.ReadImage(out ImageHobject, strPath + "Image1");
                ModelImagesArray.Add(new HImage(ImageHobject));
                ImageHobject.Dispose();

                // The slot index passed to list and file names is i, and models are appended in
                // slot order.
                if (CreatMatchModels(ref ModelParamIn, ImageReduce, (i + 1)) == true)
                {
                    ListViewItem lvi = new ListViewItem(new String[] { (i + 1).ToString(), ModelParamIn.ModelName });
                    listView1.Items.Add(lvi);
                    int ModelCount = i;
                    ShapeMatchTool.ShapeMatch[] PatternData = (ShapeMatchTool.ShapeMatch[])ModelMatchArray[ModelCount];
                    for (int ModelNum = 0; ModelNum < ModelParamIn.ModelNums; ModelNum++)
                    {
                        if (ModelParamIn.MatchType == 1)
                        {
                            if (PatternData[ModelNum].WriteShapeModel(strPath + "Template2\\Model" + ModelCount.ToString() + ModelNum.ToString()) == false)
                            {
                                myMsg.Show(MyLangConfig.FMain_SaveTemErr, MsgOK, "OK", "Cancel", "");
                            }
                        }
                        else if (ModelParamIn.MatchType == 2)
                        {
                            if (PatternData[ModelNum].WriteNccModel(strPath + "Template2\\Model" + ModelCount.ToString() + ModelNum.ToString()) == false)
                            {
                                myMsg.Show(MyLangConfig.FMain_SaveTemErr, MsgOK, "OK", "Cancel", "");
                            }
                        }
                    }
                    ImageReduce.Dispose();

                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                else
                {
                    myMsg.Show(MyLangConfig.FMain_CreateModelFailed, MsgOK, "OK", "Cancel", "");
                    return;
                }
            }
            //刷新listview的选择和预览
            for (int i = 0; i < ModelParamArray.Count; i++)
            {
                if (IsSelected[i] == true)
                {
                    listView1.Items[i].Checked = true;
                }
                else
                {
                    listView1.Items[i].Checked = false;
                }
            }

            // The parameter file is rewritten and the matching process told to reload it, the same
            // finish as the interactive load.
            MyImagePro.WriteModelParam(ModelPath, ModelParamArray);//写入文件参数
            SendMessage(MemoryReceiveHandleL, WM_ReadMatchParam_EVENTS, 1, 1);//初始化匹配数据
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }
        //保存模板
        public void SaveTempDia(string TemPath)
        {
            // Silent save used when the form closes: writes every template, with its image fetched
            // from the matching process, to the given path.
            try
            {
                // With no templates the method returns and the file at TemPath is not written.
                if (ModelParamArray.Count == 0)
                {
                    return;
                }

                // All templates are included here, regardless of preview or check state.
                ArrayList ModelParamOutArray = new ArrayList();
                for (int i = 0; i < ModelParamArray.Count; i++)//有几个模板
                {
                    SerialModelParamOut ModelParamOut = new SerialModelParamOut();
                    SerialModelParamIn ModelParamIn1 = (SerialModelParamIn)ModelParamArray[i];
                    ModelParamOut.MatchType = ModelParamIn1.MatchType;
                    ModelParamOut.MatchMode = ModelParamIn1.MatchMode;
                    ModelParamOut.MatchAllNums = ModelParamIn1.MatchAllNums;

                    ModelParamOut.ImageProcessMode = ModelParamIn1.ImageProcessMode;
                    ModelParamOut.Smooth = ModelParamIn1.Smooth;
                    ModelParamOut.Contrast = ModelParamIn1.Contrast;
                    ModelParamOut.OverlapWidth = ModelParamIn1.OverlapWidth;
                    ModelParamOut.OverlapHeight = ModelParamIn1.OverlapHeight;
                    ModelParamOut.OverlapAmbiguity = ModelParamIn1.OverlapAmbiguity;
                    ModelParamOut.IsChekSecondPos = ModelParamIn1.IsChekSecondPos;
                    ModelParamOut.SecondPosMinGray = ModelParamIn1.SecondPosMinGray;
                    ModelParamOut.SecondPosMaxGray = ModelParamIn1.SecondPosMaxGray;
                    ModelParamOut.ModelNums = ModelParamIn1.ModelNums;
                    ModelParamOut.LowCon = ModelParamIn1.LowCon;
                    ModelParamOut.HighCon = ModelParamIn1.HighCon;
                    ModelParamOut.MinL = ModelParamIn1.MinL;
                    ModelParamOut.MatchScore = ModelParamIn1.MatchScore;
                    ModelParamOut.MatchAngle = ModelParamIn1.MatchAngle;
                    ModelParamOut.Greediness = ModelParamIn1.Greediness;


                    ModelParamOut.ImageProcessMode2 = ModelParamIn1.ImageProcessMode2;
                    ModelParamOut.Smooth2 = ModelParamIn1.Smooth2;
                    ModelParamOut.Contrast2 = ModelParamIn1.Contrast2;
                    ModelParamOut.OverlapWidth2 = ModelParamIn1.OverlapWidth2;
                    ModelParamOut.OverlapHeight2 = ModelParamIn1.OverlapHeight2;
                    ModelParamOut.OverlapAmbiguity2 = ModelParamIn1.OverlapAmbiguity2;
                    ModelParamOut.LowCon2 = ModelParamIn1.LowCon2;
                    ModelParamOut.HighCon2 = ModelParamIn1.HighCon2;
                    ModelParamOut.MinL2 = ModelParamIn1.MinL2;
                    ModelParamOut.MatchScore2 = ModelParamIn1.MatchScore2;
                    ModelParamOut.MatchAngle2 = ModelParamIn1.MatchAngle2;
                    ModelParamOut.Greediness2 = ModelParamIn1.Greediness2;



                    ModelParamOut.ModelName = ModelParamIn1.ModelName;
                    ModelParamOut.ImageWidth = ModelParamIn1.ImageWidth;
                    ModelParamOut.ImageHeight = ModelParamIn1.ImageHeight;
                    // A timeout here ends the save and the file is not written.
                    SendMessage(MemoryReceiveHandleL, WM_SendLoadByte, i + 1, FrmMainHandleL);
                    if (!LoadModelOver.WaitOne(10000))
                    {
                        myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, MsgOK, "OK", "Cancel", "");
                        return;
                    }
                    else
                    {
                        LoadModelOver.Reset();
                    }
                    byte[] ImageByte = new byte[ModelParamOut.ImageWidth * ModelParamOut.ImageHeight];
                    MemImage.Read(ref ImageByte, 0, ImageByte.Length);
                    ModelParamOut.ImageBytes = ImageByte;


                    ModelParamOut.CounterPointsX = ModelParamIn1.CounterPointsX;
                    ModelParamOut.CounterPointsY = ModelParamIn1.CounterPointsY;
                    ModelParamOut.CounterPointsP = ModelParamIn1.CounterPointsP;
                    ModelParamOut.MaxCarveNums = ModelParamIn1.MaxCarveNums;//最大曲率属性

                    ModelParamOut.FTCount = ModelParamIn1.FTCount;//根据FTCount
                    ModelParamOut.FTPLength = ModelParamIn1.FTPLength;//根据FTCount 确定FTPLength
                    ModelParamOut.FTPointsX = ModelParamIn1.FTPointsX;//根据FTPLength 确定FTPointsX
                    ModelParamOut.FTPointsY = ModelParamIn1.FTPointsY;//根据FTPLength 确定FTPointsY

                    ModelParamOut.tplExcLen = ModelParamIn1.tplExcLen;//表达式字节数组长度
                    ModelParamOut.InOuttplExcbyte = ModelParamIn1.InOuttplExcbyte;//表达式字节数组
                    ModelParamOut.TattrLen = ModelParamIn1.TattrLen;//根据FTCount 确定FTPointsX
                    ModelParamOut.InOut_Tattrbyte = ModelParamIn1.InOut_Tattrbyte;//根据FTPointsX
                    ModelParamOut.GroupLen = ModelParamIn1.GroupLen;//根据FTCount 确定FTPointsX
                    ModelParamOut.InOut_Groupbyte = ModelParamIn1.InOut_Groupbyte;

                    ModelParamOut.ho_ContoursAffinTrans =ModelParamIn1.ho_ContoursAffinTrans;
                    ModelParamOut.ho_ModelRegions = ModelParamIn1.ho_ModelRegions;
                    ModelParamOut.ShapeModelX = ModelParamIn1.ShapeModelX;
                    ModelParamOut.ShapeModelY = ModelParamIn1.ShapeModelY;
                    ModelParamOut.ShapeModelAngle = ModelParamIn1.ShapeModelAngle;
                    ModelParamOut.Thickness = ModelParamIn1.Thickness;

                    ModelParamOut.CamLight = ModelParamIn1.CamLight;
                    ModelParamOut.CamExposure = ModelParamIn1.CamExposure;
                    
                    // 关闭时保存全部模板，下次打开时载入；勾选和预览只是本次的显示状态
                    ModelParamOutArray.Add(ModelParamOut);


                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                // The list is written with BinaryFormatter so the silent load can read it at the
                // next start.
                using (FileStream fs1 = new FileStream(TemPath, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    BinaryFormatter MyFormatter1 = new BinaryFormatter();
                    MyFormatter1.Serialize(fs1, ModelParamOutArray);
                    fs1.Flush();
                    fs1.Dispose();
                }
                ModelParamOutArray.Clear();//刷新内存
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
            // Errors are shown by message, so a failed save on close still lets the form close.
            System.GC.Collect();
        }
        // 把区域分成九个模板图像 创建每个图像对应的模板
        public bool CreatMatchModels(ref SerialModelParamIn InputModelParam, HObject InImage, int ModelCount)
        {
            // Builds up to three HALCON models for one template from its feature polygons and
            // appends them to ModelMatchArray. The image is preprocessed, the flat feature points
            // are split into polygons, the polygons are grouped into model regions by MatchMode,
            // and each region gets a shape or NCC model centred on its area centre.
            try
            {
                // Three ShapeMatch slots are always made; MatchMode decides how many are used,
                // stored in ModelNums.
                ShapeMatchTool.ShapeMatch[] PatternData = new ShapeMatchTool.ShapeMatch[3];
                for (int ModelNum = 0; ModelNum < PatternData.Length; ModelNum++)
                {
                    PatternData[ModelNum] = new ShapeMatchTool.ShapeMatch();
                }
                HTuple Tmp1 = new HTuple();
                HObject Image;
                // Preprocessing uses the first-stage settings; Image is the copy each model is
                // built from.
                MyImagePro.ImagePreProcess(InputModelParam.ImageProcessMode,
                 InputModelParam.Smooth,
                InputModelParam.Contrast,
                InputModelParam.OverlapWidth,
                InputModelParam.OverlapHeight,
                InputModelParam.OverlapAmbiguity, InImage,
                out Image);
                // FTCount is the number of feature polygons packed into FTPointsX and FTPointsY.
                int Counts = InputModelParam.FTCount;
                Logger.Instance.WriteLog("------CreatMatchModels---创建模板时图像预处理成功------", Logger.LogType.Information, null);
                HObject ModelRegion1;
                HOperatorSet.GenEmptyObj(out ModelRegion1);
                ModelRegion1.Dispose();
                ArrayList PointsX = new ArrayList();
                ArrayList PointsY = new ArrayList();
                PointsX.Clear();
                PointsY.Clear();
                // Index1 is the offset of polygon i in the flat arrays, the sum of the earlier
                // lengths. Example: FTPLength [5, 4] puts polygon 1 at points 5..8.
                int Index1 = 0;
                for (int i = 0; i < Counts; i++)
                {

                    int IndexLenth = InputModelParam.FTPLength[i];
                    if (i == 0)
                    {
                        Index1 = 0;
                    }
                    else
                    {
                        Index1 = Index1 + InputModelParam.FTPLength[i - 1];
                    }
                    double[] DataX = new double[IndexLenth];
                    double[] DataY = new double[IndexLenth];
                    for (int k = 0; k < IndexLenth; k++)
                    {
                        DataX[k] = InputModelParam.FTPointsX[k + Index1];
                        DataY[k] = InputModelParam.FTPointsY[k + Index1];
                    }
                    PointsX.Add(DataX);
                    PointsY.Add(DataY);

                }
                Logger.Instance.WriteLog("------CreatMatchModels---创建模板區域點------", Logger.LogType.Information, null);
                // Each polygon becomes its own region; one that cannot be built aborts creation
                // and returns false.
                HObject[] SingleModelRegion = new HObject[Counts];
                for (int i = 0; i < Counts; i++)
                {
                    HOperatorSet.GenEmptyObj(out SingleModelRegion[i]);
                    SingleModelRegion[i].Dispose();
                    if (MyImagePro.CreatModelRegion((double[])PointsX[i], (double[])PointsY[i], out SingleModelRegion[i]) == false)
                    {
                        myMsg.Show(MyLangConfig.FMain_GenTemRegionErr, MsgOK, "OK", "Cancel", "");
                        return false;
                    }
                }
                Logger.Instance.WriteLog("------CreatMatchModels---创建模板的原始虚线区域获取成功------", Logger.LogType.Information, null);
                // ModelRegion and the template's region and contour arrays start as empty objects
                // so unions and unused slots have a valid value; the template arrays need at least
                // three slots.
                HObject[] ModelRegion = new HObject[3];
                for (int i = 0; i < ModelRegion.Length; i++)
                {
                    HOperatorSet.GenEmptyObj(out ModelRegion[i]);
                    HOperatorSet.GenEmptyObj(out InputModelParam.ho_ModelRegions[i]);
                    HOperatorSet.GenEmptyObj(out InputModelParam.ho_ContoursAffinTrans[i]);
                }
                // MatchMode 1 unites every polygon into one model region, so ModelNums becomes 1.
                if (InputModelParam.MatchMode == 1)
                {
                    for (int i = 0; i < Counts; i++)
                    {
                        HOperatorSet.Union2(SingleModelRegion[i], ModelRegion[0], out ModelRegion[0]);
                        SingleModelRegion[i].Dispose();
                    }
                    HOperatorSet.GenEmptyObj(out PatternData[0].m_ModelRegion);
                    PatternData[0].m_ModelRegion.Dispose();
                    PatternData[0].m_ModelRegion = ModelRegion[0];
                    InputModelParam.ModelNums = 1;
                }
                else if (InputModelParam.MatchMode == 2)
                {
                    // MatchMode 2 keeps the first polygon as its own model and unites the rest
                    // into a second, so ModelNums becomes 2.
                    ModelRegion[0] = SingleModelRegion[0];
                    for (int i = 1; i < Counts; i++)
                    {
                        HOperatorSet.Union2(SingleModelRegion[i], ModelRegion[1], out ModelRegion[1]);
                        SingleModelRegion[i].Dispose();
                    }
                    HOperatorSet.GenEmptyObj(out PatternData[0].m_ModelRegion);
                    PatternData[0].m_ModelRegion.Dispose();
                    PatternData[0].m_ModelRegion = ModelRegion[0];
                    HOperatorSet.GenEmptyObj(out PatternData[1].m_ModelRegion);
                    PatternData[1].m_ModelRegion.Dispose();
                    PatternData[1].m_ModelRegion = ModelRegion[1];
                    InputModelParam.ModelNums = 2;
                }
                else if (InputModelParam.MatchMode == 3)
                {
                    // MatchMode 3 unites every polygon but the last into one model and keeps the
                    // last as a second.
                    for (int i = 0; i < Counts - 1; i++)
                    {
                        HOperatorSet.Union2(SingleModelRegion[i], ModelRegion[0], out ModelRegion[0]);
                        SingleModelRegion[i].Dispose();
                    }
                    ModelRegion[1] = SingleModelRegion[Counts - 1];
                    HOperatorSet.GenEmptyObj(out PatternData[0].m_ModelRegion);
                    PatternData[0].m_ModelRegion.Dispose();
                    PatternData[0].m_ModelRegion = ModelRegion[0];
                    HOperatorSet.GenEmptyObj(out PatternData[1].m_ModelRegion);
                    PatternData[1].m_ModelRegion.Dispose();
                    PatternData[1].m_ModelRegion = ModelRegion[1];
                    InputModelParam.ModelNums = 2;
                }
                else if (InputModelParam.MatchMode == 4)
                {
                    // MatchMode 4 keeps the first and last polygons as separate models and unites
                    // the ones between them into the middle model, giving three.
                    ModelRegion[0] = SingleModelRegion[0];
                    for (int i = 1; i < Counts - 1; i++)
                    {
                        HOperatorSet.Union2(SingleModelRegion[i], ModelRegion[1], out ModelRegion[1]);
                        SingleModelRegion[i].Dispose();
                    }
                    ModelRegion[2] = SingleModelRegion[Counts - 1];
                    HOperatorSet.GenEmptyObj(out PatternData[0].m_ModelRegion);
                    PatternData[0].m_ModelRegion.Dispose();
                    PatternData[0].m_ModelRegion = ModelRegion[0];
                    HOperatorSet.GenEmptyObj(out PatternData[1].m_ModelRegion);
                    PatternData[1].m_ModelRegion.Dispose();
                    PatternData[1].m_ModelRegion = ModelRegion[1];
                    HOperatorSet.GenEmptyObj(out PatternData[2].m_ModelRegion);
                    PatternData[2].m_ModelRegion.Dispose();
                    PatternData[2].m_ModelRegion = ModelRegion[2];
                    InputModelParam.ModelNums = 3;
                }
                // Centres, models and stored values are produced only for the ModelNums regions in
                // use.
                double[] CenterY = new double[PatternData.Length];
                double[] CenterX = new double[PatternData.Length];
                HTuple RowStart = null,
                    ColStart = null,
                    RowEnd = null,
                    ColEnd = null;
                for (int i = 0; i < InputModelParam.ModelNums; i++)
                {
                    // AreaCenter returns the area, row and column; despite the variable names,
                    // ColStart holds the row and RowEnd the column, so CenterY is a row and
                    // CenterX a column.
                    HOperatorSet.AreaCenter(PatternData[i].m_ModelRegion, out RowStart, out ColStart, out RowEnd);
                    CenterY[i] = ColStart.D;
                    CenterX[i] = RowEnd.D;
                    PatternData[i].m_Image.Dispose();
                    // Each model gets its own copy of the preprocessed image, released again once
                    // the model exists.
                    HOperatorSet.CopyImage(Image, out PatternData[i].m_Image);
                    Logger.Instance.WriteLog("------CreatMatchModels---CopyImage------", Logger.LogType.Information, null);
                    // MatchType 1 builds a shape model from the contrast and minimum length
                    // settings; 2 builds an NCC model with MatchAngle; any other value builds an
                    // NCC model with MatchAngle2.
                    if (InputModelParam.MatchType == 1)
                    {
                        if (PatternData[i].CreateShapeModel(InputModelParam.LowCon, InputModelParam.HighCon, InputModelParam.MinL) == true)
                        {
                            ModelRegion1.Dispose();
                            // Shape model contours are relative to the model origin; translating
                            // them by the region's row and column places them where the region
                            // lies for later display.
                            HOperatorSet.GetShapeModelContours(out ModelRegion1, PatternData[i].hv_ModelId, 1);
                            HOperatorSet.HomMat2dIdentity(out Tmp1);
                            HOperatorSet.HomMat2dTranslate(Tmp1, CenterY[i], CenterX[i], out Tmp1);
                            HOperatorSet.GenEmptyObj(out InputModelParam.ho_ContoursAffinTrans[i]);
                            InputModelParam.ho_ContoursAffinTrans[i].Dispose();
                            HOperatorSet.AffineTransContourXld(ModelRegion1, out InputModelParam.ho_ContoursAffinTrans[i], Tmp1);
                            ModelRegion1.Dispose();
                        }
                        else
                        {
                            myMsg.Show(MyLangConfig.FMain_GenTemErr, MsgOK, "OK", "Cancel", "");
                            return false;
                        }
                    }
                    else if (InputModelParam.MatchType == 2)
                    {
                        // NCC models produce no contours, so ho_ContoursAffinTrans stays empty for
                        // those slots.
                        if (PatternData[i].CreateNCCModel(InputModelParam.MatchAngle) == false)
                        {
                            myMsg.Show(MyLangConfig.FMain_GenTemErr, MsgOK, "OK", "Cancel", "");
                            return false;
                        }
                    }
                    else
                    {
                        //两次匹配
                        if (PatternData[i].CreateNCCModel(InputModelParam.MatchAngle2) == false)
                        {
                            myMsg.Show(MyLangConfig.FMain_GenTemErr, MsgOK, "OK", "Cancel", "");
                            return false;
                        }
                    }
                    // Each model's reference pose is the region centre with angle 0, stored both
                    // in the ShapeMatch and in the template parameters that are saved with it.
                    PatternData[i].m_Image.Dispose();
                    PatternData[i].m_ModelX = CenterX[i];
                    PatternData[i].m_ModelY = CenterY[i];
                    PatternData[i].m_ModelAngle = 0;
                    InputModelParam.ShapeModelX[i] = CenterX[i];
                    InputModelParam.ShapeModelY[i] = CenterY[i];
                    InputModelParam.ShapeModelAngle[i] = 0;
                    InputModelParam.ho_ModelRegions[i] = PatternData[i].m_ModelRegion;
                }
                Image.Dispose();
                // Appending here is what links the models to the template; callers read them back
                // at ModelMatchArray.Count - 1 or at the slot they just filled.
                ModelMatchArray.Add(PatternData);
                Logger.Instance.WriteLog("------CreatMatchModels---生成模板的PatternData------", Logger.LogType.Information, null);

                System.GC.Collect();
                return true;
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                return false;
            }

        }
        //生成模板
        private void CreateTemplate_Click(object sender, EventArgs e)
        {
            // Builds a new template from the current image and the two drawn rectangles: it
            // computes both polygons, asks for a name, stores the gray image in ImageDataFile2,
            // takes the match settings from the configuration, crops a preview and creates the
            // models.
            try
            {
                // Both rectangles must have been drawn; a centre row of 0 is treated as not drawn.
                if (!ho_Image.IsInitialized() || RectRegion1.midR == 0 || RectRegion2.midR == 0)
                {
                    myMsg.Show(MyLangConfig.FLMatch_NoImage, MsgOK, "OK", "Cancel", "");
                    return;
                }

                HTuple Row = null,
                        Column = null,
                        Phi = null,
                        Length1 = null,
                        Length2 = null,
                        TupleX = new HTuple(),
                        TupleY = new HTuple(),
                        Cos = null,
                        Sin = null,
                        TupTmp1 = null,
                        TupTmp2 = null;
                // The green rectangle's centre, angle and half lengths define the feature polygon;
                // the angle is negated before the corners are computed.
                Column = RectRegion1.midC;
                Row = RectRegion1.midR;
                Phi = -RectRegion1.phi;
                Length1 = RectRegion1.length1;
                Length2 = RectRegion1.length2;
                TupleX = new HTuple();
                TupleY = new HTuple();
                // The four corners are the centre plus or minus the half lengths turned by the
                // angle. Example: centre row 100 column 200, half lengths 50 and 20, angle 0 give
                // corners (x 150, y 80), (250, 80), (250, 120), (150, 120).
                HOperatorSet.TupleCos(Phi, out Cos);
                HOperatorSet.TupleSin(Phi, out Sin);
                TupTmp1 = Column - Length1 * Cos - Length2 * Sin;
                TupTmp2 = Row - (-Length1 * Sin + Length2 * Cos);
                TupleY = TupleY.TupleConcat(TupTmp2);
                TupleX = TupleX.TupleConcat(TupTmp1);
                TupTmp1 = Column + Length1 * Cos - Length2 * Sin;
                TupTmp2 = Row - (Length1 * Sin + Length2 * Cos);
                TupleY = TupleY.TupleConcat(TupTmp2);
                TupleX = TupleX.TupleConcat(TupTmp1);
                TupTmp1 = Column + Length1 * Cos + Length2 * Sin;
                TupTmp2 = Row - (Length1 * Sin - Length2 * Cos);
                TupleY = TupleY.TupleConcat(TupTmp2);
                TupleX = TupleX.TupleConcat(TupTmp1);
                TupTmp1 = Column - Length1 * Cos + Length2 * Sin;
                TupTmp2 = Row - (-Length1 * Sin - Length2 * Cos);
                TupleY = TupleY.TupleConcat(TupTmp2);
                TupleX = TupleX.TupleConcat(TupTmp1);
                SerialGenModelPar = new SerialModelParamIn();
                // Arrays hold five points because the first corner is repeated at the end to close
                // the polygon; FTPLength[0] = 5 below matches this.
                SerialGenModelPar.FTPointsX = new double[TupleX.Length + 1];
                SerialGenModelPar.FTPointsY = new double[TupleX.Length + 1];
                for (int i = 0; i < SerialGenModelPar.FTPointsX.Length; i++)
                {
                    if (i == SerialGenModelPar.FTPointsY.Length - 1)
                    {
                        SerialGenModelPar.FTPointsX[i] = (double)TupleX[0];
                        SerialGenModelPar.FTPointsY[i] = (double)TupleY[0];
                    }
                    else
                    {
                        SerialGenModelPar.FTPointsX[i] = (double)TupleX[i];
                        SerialGenModelPar.FTPointsY[i] = (double)TupleY[i];
                    }
                }
                string FtName;
                //生成轮廓
                Column = RectRegion2.midC;
                // The red rectangle is turned into the contour polygon with the same corner
                // formula.
                Row = RectRegion2.midR;
                Phi = -RectRegion2.phi;
                Length1 = RectRegion2.length1;
                Length2 = RectRegion2.length2;
                TupleX = new HTuple();
                TupleY = new HTuple();
                HOperatorSet.TupleCos(Phi, out Cos);
                HOperatorSet.TupleSin(Phi, out Sin);
                TupTmp1 = Column - Length1 * Cos - Length2 * Sin;
                TupTmp2 = Row - (-Length1 * Sin + Length2 * Cos);
                TupleY = TupleY.TupleConcat(TupTmp2);
                TupleX = TupleX.TupleConcat(TupTmp1);
                TupTmp1 = Column + Length1 * Cos - Length2 * Sin;
                TupTmp2 = Row - (Length1 * Sin + Length2 * Cos);
                TupleY = TupleY.TupleConcat(TupTmp2);
                TupleX = TupleX.TupleConcat(TupTmp1);
                TupTmp1 = Column + Length1 * Cos + Length2 * Sin;
                TupTmp2 = Row - (Length1 * Sin - Length2 * Cos);
                TupleY = TupleY.TupleConcat(TupTmp2);
                TupleX = TupleX.TupleConcat(TupTmp1);
                TupTmp1 = Column - Length1 * Cos + Length2 * Sin;
                TupTmp2 = Row - (-Length1 * Sin - Length2 * Cos);
                TupleY = TupleY.TupleConcat(TupTmp2);
                TupleX = TupleX.TupleConcat(TupTmp1);
                SerialGenModelPar.CounterPointsX = new double[TupleX.Length + 1];
                SerialGenModelPar.CounterPointsY = new double[TupleX.Length + 1];
                // Every contour point gets a P value of 1.
                SerialGenModelPar.CounterPointsP = new int[TupleX.Length + 1];
                for (int i = 0; i < SerialGenModelPar.CounterPointsX.Length; i++)
                {
                    if (i == SerialGenModelPar.CounterPointsX.Length - 1)
                    {
                        SerialGenModelPar.CounterPointsX[i] = (double)TupleX[0];
                        SerialGenModelPar.CounterPointsY[i] = (double)TupleY[0];
                        SerialGenModelPar.CounterPointsP[i] = 1;
                    }
                    else
                    {
                        SerialGenModelPar.CounterPointsX[i] = (double)TupleX[i];
                        SerialGenModelPar.CounterPointsY[i] = (double)TupleY[i];
                        SerialGenModelPar.CounterPointsP[i] = 1;
                    }
                }

                // A new template always has exactly one feature polygon of five points and empty
                // expression, attribute and group byte arrays.
                SerialGenModelPar.MaxCarveNums = 5;//最大曲率属性

                SerialGenModelPar.FTCount = 1;//根据FTCount
                SerialGenModelPar.FTPLength = new int[1];//根据FTCount 确定FTPLength
                SerialGenModelPar.InOuttplExcbyte = new byte[0];
                SerialGenModelPar.tplExcLen = 0;
                SerialGenModelPar.InOut_Tattrbyte = new byte[0];
                SerialGenModelPar.TattrLen = 0;
                SerialGenModelPar.InOut_Groupbyte = new byte[0];
                SerialGenModelPar.GroupLen = 0;
                for (int i = 0; i < 1; i++)
                {
                    SerialGenModelPar.FTPLength[i] = 5;
                }

                //判断数量，如果大于30则不弹出保存框
                if ((ModelParamArray.Count) > 30)
                {
                    // More than 30 existing templates refuse creation before the name dialog.
                    myMsg.Show(MyLangConfig.FMain_NineTems, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
                    return;
                }

                // The name is read from the dialog's text box; a Cancel result ends creation
                // without changes.
                FrmModelName ModelName = new FrmModelName(MyLangConfig,MConfig);
                ModelName.ShowDialog();
                ModelName.Dispose();
                FtName = ModelName.textBox1.Text;
                if (ModelName.DialogResult == DialogResult.Cancel)
                {
                    return;
                }

                // Since FTCount is set to 1 above, these checks let creation continue only when
                // the configured match mode is 1 or a value other than 2, 3 and 4.
                if (SerialGenModelPar.FTCount > 10)
                {
                    myMsg.Show(MyLangConfig.FMain_TenTemRegions, MsgOK, "OK", "Cancel", "");
                    return;
                }
                if (MConfig.M_MatchMode == 2 || MConfig.M_MatchMode == 3)
                {
                    if (SerialGenModelPar.FTCount < 2)
                    {
                        myMsg.Show(MyLangConfig.FMain_RLTwoFeature, MsgOK, "OK", "Cancel", "");
                        return;
                    }
                }
                else if (MConfig.M_MatchMode == 4)
                {
                    if (SerialGenModelPar.FTCount < 3)
                    {
                        myMsg.Show(MyLangConfig.FMain_RLAThreeFeature, MsgOK, "OK", "Cancel", "");
                        return;
                    }
                }
                HTuple pointer, type, width, height;
                HObject Image = new HObject();
                Image.Dispose();
                // The image is converted to gray and its bytes copied out as width times height
                // bytes, one byte per pixel, the same layout read back from MemImage elsewhere.
                HOperatorSet.Rgb1ToGray(ho_Image, out Image);
                HOperatorSet.GetImagePointer1(Image, out pointer, out type, out width, out height);
                byte[] ImageByt = new byte[(int)width.D * (int)height.D];
                Marshal.Copy(pointer.IP, ImageByt, 0, (int)width.D * (int)height.D);
                Image.Dispose();
                // The first template resets ImageDataFile2 to an empty list so its entries line up
                // with template indices from zero.
                if (ModelParamArray.Count == 0)//打开模板之前，如果原先的模板个数为0，则删除已经添加的图片数组
                {
                    ArrayList ImageDataArray = new ArrayList();
                    using (FileStream fs2 = new FileStream(strPath + "ImageDataFile2", FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        BinaryFormatter MyFormatter2 = new BinaryFormatter();
                        MyFormatter2.Serialize(fs2, ImageDataArray);
                        fs2.Flush();
                        fs2.Dispose();
                        ImageDataArray.Clear();
                    }
                }
                // The gray bytes are appended to ImageDataFile2; if that fails nothing has been
                // added to the lists yet.
                if (!AddStreamImage(ImageByt))
                {
                    myMsg.Show(MyLangConfig.FMain_AddStreamImgFailed, MsgOK, "OK", "Cancel", "");
                    return;
                }
                ImageByt = null;

                //生成模板参数

                SerialGenModelPar.MatchType = MConfig.M_MatchType;
                // All match and preprocessing settings are copied from the current configuration
                // into the new template.
                SerialGenModelPar.MatchMode = MConfig.M_MatchMode;
                SerialGenModelPar.MatchAllNums = MConfig.M_MatchAllNums;

                SerialGenModelPar.ImageProcessMode = MConfig.M_ImageProcessMode;
                SerialGenModelPar.Smooth = MConfig.M_Smooth;
                SerialGenModelPar.Contrast = MConfig.M_Contrast;
                SerialGenModelPar.OverlapWidth = MConfig.M_OverlapWidth;
                SerialGenModelPar.OverlapHeight = MConfig.M_OverlapHeight;
                SerialGenModelPar.OverlapAmbiguity = MConfig.M_OverlapAmbiguity;
                SerialGenModelPar.IsChekSecondPos = MConfig.M_IsChekSecondPos;
                SerialGenModelPar.SecondPosMinGray = MConfig.M_SecondPosMinGray;
                SerialGenModelPar.SecondPosMaxGray = MConfig.M_SecondPosMaxGray;
                SerialGenModelPar.LowCon = MConfig.M_LowCon;
                SerialGenModelPar.HighCon = MConfig.M_HighCon;
                SerialGenModelPar.MinL = MConfig.M_MinL;
                SerialGenModelPar.MatchScore = MConfig.M_MatchScore;
                SerialGenModelPar.MatchAngle = MConfig.M_MatchAngle;
                SerialGenModelPar.Greediness = MConfig.M_Greediness;

                SerialGenModelPar.ImageProcessMode2 = MConfig.M_ImageProcessMode2;
                SerialGenModelPar.Smooth2 = MConfig.M_Smooth2;
                SerialGenModelPar.Contrast2 = MConfig.M_Contrast2;
                SerialGenModelPar.OverlapWidth2 = MConfig.M_OverlapWidth2;
                SerialGenModelPar.OverlapHeight2 = MConfig.M_OverlapHeight2;
                SerialGenModelPar.OverlapAmbiguity2 = MConfig.M_OverlapAmbiguity2;
                SerialGenModelPar.LowCon2 = MConfig.M_LowCon2;
                SerialGenModelPar.HighCon2 = MConfig.M_HighCon2;
                SerialGenModelPar.MinL2 = MConfig.M_MinL2;
                SerialGenModelPar.MatchScore2 = MConfig.M_MatchScore2;
                SerialGenModelPar.MatchAngle2 = MConfig.M_MatchAngle2;
                SerialGenModelPar.Greediness2 = MConfig.M_Greediness2;

                SerialGenModelPar.ModelName = FtName;
                SerialGenModelPar.ImageWidth = (int)width.D;
                SerialGenModelPar.ImageHeight = (int)height.D;
                SerialGenModelPar.Thickness = 0;
                // The light setting shown now is stored as the template's exposure and restored
                // when the template is activated.
                SerialGenModelPar.CamExposure = (int)numLight.Value;
                // The template is added before its models are created; the failure paths below
                // remove it again.
                ModelParamArray.Add(SerialGenModelPar);
                // Contour and feature points are merged and sorted per axis to get the crop box,
                // as in the load methods.
                ArrayList FTPointsXbayte = new ArrayList();
                ArrayList FTPointsYbayte = new ArrayList();
                for (int i = 0; i < SerialGenModelPar.CounterPointsX.Length; i++)
                {
                    FTPointsXbayte.Add(SerialGenModelPar.CounterPointsX[i]);
                    FTPointsYbayte.Add(SerialGenModelPar.CounterPointsY[i]);
                }
                for (int i = 0; i < SerialGenModelPar.FTPointsX.Length; i++)
                {
                    FTPointsXbayte.Add(SerialGenModelPar.FTPointsX[i]);
                    FTPointsYbayte.Add(SerialGenModelPar.FTPointsY[i]);
                }
                FTPointsXbayte.Sort();
                FTPointsYbayte.Sort();
                double SmallX = (double)FTPointsXbayte[0] - 20;
                double SmallY = (double)FTPointsYbayte[0] - 20;
                double BigX = (double)FTPointsXbayte[FTPointsXbayte.Count - 1] + 20;
                double BigY = (double)FTPointsYbayte[FTPointsXbayte.Count - 1] + 20;
                HObject Rectangle = new HObject(), ImageReduce = new HObject(), ImageReduceCrop = new HObject(),GrayImage=new HObject();
                HOperatorSet.Rgb1ToGray(ho_Image, out GrayImage);
                // Turning off region clipping lets the enlarged rectangle extend past the image
                // border without being cut.
                HOperatorSet.SetSystem("clip_region", "false");
                 HOperatorSet.GenRectangle1(out Rectangle, SmallY - 50, SmallX - 50, BigY + 50, BigX + 50);
                 // The reduced gray image, not the crop, is what CreatMatchModels receives.
                 HOperatorSet.ReduceDomain(GrayImage, Rectangle, out ImageReduce);
                HOperatorSet.CropRectangle1(ImageReduce, out ImageReduceCrop, SmallY, SmallX, BigY, BigX);
                // The crop is saved as Image1 and read back to become this template's preview
                // image.
                HOperatorSet.WriteImage(ImageReduceCrop, "jpeg", 0, strPath + "Image1");
                GrayImage.Dispose();
                ImageReduceCrop.Dispose();
                Rectangle.Dispose();
                FTPointsXbayte.Clear();
                FTPointsYbayte.Clear();
                HObject ImageHobject = new HObject();
                HOperatorSet.ReadImage(out ImageHobject, strPath + "Image1");
                ModelImagesArray.Add(new HImage(ImageHobject));
                ImageHobject.Dispose();
                // The new count is passed as the template number; the models are appended to
                // ModelMatchArray.
                if (CreatMatchModels(ref SerialGenModelPar, ImageReduce, ModelParamArray.Count) == true)
                {
                    ListViewItem lvi = new ListViewItem(new String[] { ModelParamArray.Count.ToString(), SerialGenModelPar.ModelName });
                    listView1.Items.Add(lvi);
                    // The new template's index is count minus one, used for the model file names
                    // and to fetch its models.
                    int ModelCount = ModelParamArray.Count - 1;
                    ShapeMatchTool.ShapeMatch[] PatternData = (ShapeMatchTool.ShapeMatch[])ModelMatchArray[ModelCount];
                    for (int ModelNum = 0; ModelNum < SerialGenModelPar.ModelNums; ModelNum++)
                    {
                        if (SerialGenModelPar.MatchType == 1)
                        {
                            if (PatternData[ModelNum].WriteShapeModel(strPath + "Template2\\Model" + ModelCount.ToString() + ModelNum.ToString()) == false)
                            {
                                myMsg.Show(MyLangConfig.FMain_SaveTemErr, MsgOK, "OK", "Cancel", "");
                            }
                        }
                        else if (SerialGenModelPar.MatchType == 2)
                        {
                            if (PatternData[ModelNum].WriteNccModel(strPath + "Template2\\Model" + ModelCount.ToString() + ModelNum.ToString()) == false)
                            {
                                myMsg.Show(MyLangConfig.FMain_SaveTemErr, MsgOK, "OK", "Cancel", "");
                            }
                        }
                    }
                    //刷新listview的选择和预览
                    for (int i = 0; i < ModelParamArray.Count; i++)
                    {
                        // Rows are rechecked from IsSelected so the new row shows the same state
                        // as the others.
                        if (IsSelected[i] == true)
                        {
                            listView1.Items[i].Checked = true;
                        }
                        else
                        {
                            listView1.Items[i].Checked = false;
                        }
                    }
                    listView1.BringToFront();
                }
                else
                {
                    //删除最后添加的对象
                    ModelParamArray.RemoveAt(ModelParamArray.Count - 1);
                    // On failed model creation the template and its preview are removed;
                    // ModelMatchArray got nothing because models are appended only on success.
                    ModelImagesArray.RemoveAt(ModelImagesArray.Count - 1);
                }
                ImageReduce.Dispose();
                // The parameter file is written and the matching process told to reload it,
                // whether creation succeeded or not.
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);//写入文件参数
                SendMessage(MemoryReceiveHandleL, WM_ReadMatchParam_EVENTS, 1, 1);//初始化匹配数据
            }
            catch (Exception ee)
            {
                // An exception after the parameters were added but before the preview was added
                // leaves the two counts different, and the extra parameter entry is removed.
                if (ModelParamArray.Count != ModelImagesArray.Count)
                {
                    ModelParamArray.RemoveAt(ModelParamArray.Count - 1);
                }
                myMsg.Show(ee.Message, MsgOK, "OK", "Cancel", "");
            }
        }
        private void FrmLFormatMatch_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The match thread is aborted first so it cannot touch the form while templates are
            // saved.
            if (MatchThr != null) MatchThr.Abort();
            // Saving all templates to ModelParam2.ymtpl is what the Load handler reads on the next
            // start.
            SaveTempDia(strPath + "ModelParam2.ymtpl");
        }
        private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                // IsSelected mirrors each checkbox by row index, which equals the template index.
                int k = e.Item.Index;
                if (listView1.Items[k].Checked == true)
                {
                    IsSelected[k] = true;
                }
                else
                {
                    IsSelected[k] = false;
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }

        }
        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // A double click toggles the row's checkbox, makes that row the only previewed one
                // shown in green, loads its exposure into the light control and opens the match
                // settings for it.
                ListViewHitTestInfo listViewHitTestInfo = listView1.HitTest(e.Location);
                if (listViewHitTestInfo != null && listViewHitTestInfo.Item != null)
                {
                    listViewHitTestInfo.Item.Checked = !listViewHitTestInfo.Item.Checked;
                }
                // If no row is selected, this indexing throws and the empty catch ends the
                // handler.
                int i = listView1.SelectedItems[0].Index;
                // Only one template is previewed at a time, so any earlier preview is cleared and
                // its row turned white.
                for (int j = 0; j < IsPreview.Length; j++)
                {
                    if (IsPreview[j] == true)
                    {
                        IsPreview[j] = false;
                        listView1.Items[j].BackColor = Color.White;
                    }
                }
                listView1.Items[i].BackColor = Color.Green;//设置显示背景色
                IsPreview[i] = true;
                listView1.SelectedItems.Clear();
                SerialModelParamIn MatchFtParam = ((SerialModelParamIn)ModelParamArray[i]);
                numLight.Value = MatchFtParam.CamExposure;
                // The settings dialog is opened for the row that has just become the preview.
                MatchSetting_Click(null,null);
            }
            catch (Exception ex)
            {

            }

        }
        private void 激活ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The context menu acts on the first selected row and dispatches on the item name:
            // activate, deactivate or delete.
            int i = listView1.SelectedItems[0].Index;
            ToolStripMenuItem tempit = (ToolStripMenuItem)sender;
            if (tempit.Name == "激活ToolStripMenuItem")
            {
                // Activating works like a double click without opening the settings dialog.
                for (int j = 0; j < IsPreview.Length; j++)
                {
                    if (IsPreview[j] == true)
                    {
                        IsPreview[j] = false;
                        listView1.Items[j].BackColor = Color.White;
                    }
                }
                listView1.Items[i].BackColor = Color.Green;//设置显示背景色
                IsPreview[i] = true;
                listView1.SelectedItems.Clear();
                SerialModelParamIn MatchFtParam = ((SerialModelParamIn)ModelParamArray[i]);
                numLight.Value = MatchFtParam.CamExposure;
            }
            else if (tempit.Name == "取消激活ToolStripMenuItem")
            {
                // Deactivating only clears the preview flag and colour of that row.
                if (IsPreview[i] == true)
                {
                    IsPreview[i] = false;
                    listView1.Items[i].BackColor = Color.White;
                }
            }
            else if (tempit.Name == "删除ToolStripMenuItem")
            {
                // After a deletion the parameter file is rewritten and the matching process told
                // to reload, so both sides see the shorter list.
                ClearModelParams(i);
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);//写入文件参数
                SendMessage(MemoryReceiveHandleL, WM_ReadMatchParam_EVENTS, 1, 1);//初始化匹配数据
                GC.Collect();
            }
        }

        //删除所选模板
        private void ClearModelParams(int DeletedCount)
        {
            // Deletes one template: frees its HALCON models, removes it from the three lists, the
            // image file and the ListView, then shifts the check flags and renumbers the rows.
            try
            {
                ShapeMatchTool.ShapeMatch[] PatternData = (ShapeMatchTool.ShapeMatch[])ModelMatchArray[DeletedCount];
                SerialModelParamIn ModelParams = (SerialModelParamIn)ModelParamArray[DeletedCount];
                // Models are freed with the call matching their type; other match types release
                // nothing here.
                for (int i = 0; i < ModelParams.ModelNums; i++)
                {
                    if (ModelParams.MatchType == 1)
                    {
                        //清空模板
                        HOperatorSet.ClearShapeModel(PatternData[i].hv_ModelId);
                    }
                    else if (ModelParams.MatchType == 2)
                    {
                        HOperatorSet.ClearNccModel(PatternData[i].hv_ModelId);
                    }
                    PatternData[i].hv_ModelId = null;
                }

                // Check flags after the deleted slot move down one; this uses the count before
                // removal, so it must run before RemoveAt. Example: deleting index 1 of 4 gives
                // flags [0], old [2], old [3], false.
                for (int i = DeletedCount; i < ModelParamArray.Count - 1; i++)
                {
                    IsSelected[i] = IsSelected[i + 1];
                }
                IsSelected[ModelParamArray.Count - 1] = false;
                // Preview flags are not shifted; only the deleted slot's flag is cleared.
                IsPreview[DeletedCount] = false;
                // The same index is removed from all three lists, keeping them aligned.
                ModelParamArray.RemoveAt(DeletedCount);
                ModelMatchArray.RemoveAt(DeletedCount);
                ModelImagesArray.RemoveAt(DeletedCount);
                // The template's stored image is removed from ImageDataFile2 at the same index.
                DelectedStreamImage(DeletedCount);
                listView1.Items.RemoveAt(DeletedCount);
                // Rows from the deleted position on are renumbered so the first column again
                // matches index plus one.
                for (int i = DeletedCount; i < ModelParamArray.Count; i++)
                {
                    listView1.Items[i].Text = (i + 1).ToString();
                }
                // Checkboxes are reapplied from the shifted flags.
                for (int i = 0; i < ModelParamArray.Count - 1; i++)
                {
                    if (IsSelected[i] == true)
                    {
                        listView1.Items[i].Checked = true;
                    }
                    else
                    {
                        listView1.Items[i].Checked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
        }

        private bool AddStreamImage(byte[] ImageBytes)
        {
            try
            {
                // Appends one image's bytes to the list stored in ImageDataFile2 by reading the
                // whole list, adding, and writing it back; returns false on any exception.
                ArrayList ST_Array = new ArrayList();
                // FileMode.Open throws if the file does not exist yet, which makes this method
                // return false; an empty file is treated as an empty list.
                using (FileStream fs1 = new FileStream(strPath + "ImageDataFile2", FileMode.Open, FileAccess.Read))
                {
                    BinaryFormatter bf1 = new BinaryFormatter();
                    if (fs1.Length > 0)
                    {
                        ST_Array = (ArrayList)bf1.Deserialize(fs1);
                    }
                    fs1.Flush();
                    fs1.Dispose();
                }
                ST_Array.Add(ImageBytes);
                //打开文件保存更改后的数组
                using (FileStream fs2 = new FileStream(strPath + "ImageDataFile2", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    // The whole list is serialized back; it only grows, so writing over the
                    // existing file from its start covers the old contents.
                    BinaryFormatter bf2 = new BinaryFormatter();
                    bf2.Serialize(fs2, ST_Array);
                    fs2.Flush();
                    fs2.Dispose();
                    ST_Array.Clear(); //关键数组对象并释放内存store_Array-->data
                }

                GC.Collect();
                GC.WaitForPendingFinalizers();
                return true;
            }
            catch (Exception ex)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                return false;
            }
        }
        /// <summary>
        /// Removes the image at the given index from ImageDataFile2 and rewrites the file; returns
        /// false on any exception, including an index out of range.
        /// </summary>
        private bool DelectedStreamImage(int MoldelNum)
        {
            try
            {
                BinaryFormatter bf1 = new BinaryFormatter();
                FileStream fs1 = new FileStream(strPath + "ImageDataFile2", FileMode.OpenOrCreate, FileAccess.ReadWrite);
                ArrayList ST_Array = (ArrayList)bf1.Deserialize(fs1);
                fs1.Flush();
                fs1.Dispose();
                ST_Array.RemoveAt(MoldelNum);

                // FileMode.Create truncates the file, which matters here because the rewritten
                // list is shorter.
                using (FileStream fs2 = new FileStream(strPath + "ImageDataFile2", FileMode.Create, FileAccess.Write))
                {
                    BinaryFormatter bf2 = new BinaryFormatter();
                    bf2.Serialize(fs2, ST_Array);
                    fs2.Flush();
                    fs2.Dispose();
                }
                ST_Array.Clear();//关键数组对象并释放内存
                GC.Collect();
                GC.WaitForPendingFinalizers();
                return true;
            }
            catch (Exception ex)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                return false;
            }
        }

        private void DrawRegion_Click(object sender, EventArgs e)
        {
            Button tempitem = (Button)sender;
            // Chooses which rectangle the ROI controller draws next; the button name decides, and
            // the instances stay the same so CreateTemplate_Click reads what was drawn.
            if (tempitem.Name == "DrawRegion")
            {
                // Green marks the feature rectangle, red the contour rectangle.
                RectRegion1.ROIColor = "green";
                roiController1.setROIShape(RectRegion1);
            }
            else if (tempitem.Name == "DrawProcessRegion")
            {
                RectRegion2.ROIColor = "red";
                roiController1.setROIShape(RectRegion2);
            }
        }
        //清空模板
        private void ClearTemplate_Click(object sender, EventArgs e)
        {
            // The result is preset to Cancel so closing the message without a choice keeps the
            // templates.
            myMsg.MsgDialogResult = DialogResult.Cancel;
            myMsg.Show(MyLangConfig.FMain_IsClearAllTem, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
            if (myMsg.MsgDialogResult == DialogResult.Cancel)
            {
                return;
            }
            else
            {
                ClearAllTemplate();
            }
        }
        public void ClearAllTemplate()
        {
            // Empties the three template lists, frees every shape and NCC model held by HALCON and
            // unchecks all flags; the preview flags, the list file, the parameter file and the
            // matching process are not touched here.
            ModelParamArray.Clear();
            ModelMatchArray.Clear();
            ModelImagesArray.Clear();
            HOperatorSet.ClearAllShapeModels();
            HOperatorSet.ClearAllNccModels();
            for (int i = 0; i < IsSelected.Length; i++)
            {
                IsSelected[i] = false;
            }
            listView1.Items.Clear();
            // The empty list is sent behind other controls; CreateTemplate_Click brings it to the
            // front again.
            listView1.SendToBack();
            System.GC.Collect();
        }
        private void Calibrate_Click(object sender, EventArgs e)
        {
            try
            {
                // Any error from the calibration dialog is shown as a message.
                NewCalFrm();//新版标定 窗口
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
        }
        private void NewCalFrm()
        {
            // Opens the calibration dialog for camera 2; afterwards the configuration file and
            // Cali2.param are reread.
            FrmCalibration CalFrm = new FrmCalibration(ref MConfig, ref MyLangConfig, strPath, MainIntPtr, mCamComtrol, 2);
            CalFrm.ShowDialog();
            if (MConfig.ReadIniFile() == false)
            {
                myMsg.Show(MyLangConfig.FMain_ReadEgdeParamErr, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
            CalFrm.Dispose();
            //读取图像标定数据
            bExistCaliData2 = ReadCalibrationParam2();
            // The map flag is cleared so the next snapshot rebuilds the rectification map from the
            // new calibration.
            bExistMapData2 = false;
        }
        //拍照并标定图片
        private void CamSnap_Click(object sender, EventArgs e)
        {
            // A return of 0 means the camera delivered a picture in ho_Image2; any other value
            // leaves the form unchanged.
            if (mCamComtrol.TakePicture2() == 0)
            {
                //触发拍照

                HTuple Width = null, Height = null;
                ho_Image.Dispose(); ho_Image = mCamComtrol.ho_Image2;
                // The snapshot is rectified, mirrored and rescaled in place before it is saved.
                CalibrationImage2();
                //保存一个灰度图
                HObject ho_GrayImage = new HObject();
                // The gray copy under strPath is the scene file for the matching process.
                HOperatorSet.Rgb1ToGray(ho_Image, out ho_GrayImage);
                HOperatorSet.WriteImage(ho_GrayImage, "bmp", 0, strPath + "MatchImage");
                ho_GrayImage.Dispose();
                // The short pause before the message gives the file write time to settle before
                // the matching process reads it.
                Thread.Sleep(100);
                SendMessage(MemoryReceiveHandleL, WM_SendImage, 1, 1);//读共享图像
                ho_Image.Dispose();
                // ho_Image is reloaded from the saved gray file so the displayed image is the one
                // the matching process works on.
                HOperatorSet.ReadImage(out ho_Image, strPath + "MatchImage");
                HOperatorSet.GetImageSize(ho_Image, out Width, out Height);
              
                ImageW = (int)Width;//图像宽
                ImageH = (int)Height;
                // The viewer is refitted to the snapshot size and the old graphics cleared before
                // it is shown.
                setViewPortPartKeepZoom((int)Width, (int)Height);
                viewController1.clearList();
                HImage image = new HImage(ho_Image);
                viewController1.addIconicVar(image);
                this.viewController1.repaint();
            }
        }
        public bool ReadCalibrationParam2()
        {
            try
            {
                string CalParamPath = strPath;
                CalParamPath += "Cali2.param";
                if (File.Exists(CalParamPath))
                {
                    // The file is read with the system default encoding.
                    StreamReader sr = new StreamReader(CalParamPath, Encoding.Default);//读取
                    String line;
                    int Num = 0;
                    // All tuples are replaced before reading so values from an earlier calibration
                    // are not appended to.
                    hv_CameraParam2 = null;
                    hv_CameraParam2 = new HTuple();
                    hv_NFinalPose2 = null;
                    hv_NFinalPose2 = new HTuple();
                    hv_scaleX2 = null;
                    hv_scaleY2 = null;
                    hv_scaleX2 = new HTuple();
                    hv_scaleY2 = new HTuple();
                    while ((line = sr.ReadLine()) != null)
                    {
                        HTuple parameter = null;
                        if (Num < 14)
                        {
                            HOperatorSet.TupleNumber((HTuple)line, out parameter);
                            hv_CameraParam2.Append(parameter);
                        }
                        else if (Num == 21)
                        {
                            HOperatorSet.TupleNumber((HTuple)line, out parameter);
                            hv_scaleX2 = parameter;
                        }
                        else if (Num == 22)
                        {
                            HOperatorSet.TupleNumber((HTuple)line, out parameter);
                            hv_scaleY2 = parameter;
                        }
                        else
                        {
                            HOperatorSet.TupleNumber((HTuple)line, out parameter);
                            hv_NFinalPose2.Append(parameter);
                        }
                        Num++;
                    }
                    sr.Close();
                    sr.Dispose();
                    // True means the file was found and fully parsed; the Load handler and
                    // NewCalFrm store it in bExistCaliData2.
                    return true;
                }
                else
                {
                    // A missing file is reported and returns false; a parse error is caught below
                    // with a different message.
                    myMsg.Show(MyLangConfig.FMain_CalDataErr, MsgOK, "OK", "Cancel", "");
                    return false;
                }
            }
            catch
            {
                myMsg.Show(MyLangConfig.FMain_ReadCalDataErr, MsgOK, "OK", "Cancel", "");
                return false;
            }
        }
        public bool CalibrationImage2()
        {
            try
            {
                // The map is built once per calibration and reused for every snapshot until
                // bExistMapData2 is cleared.
                if (!bExistMapData2)
                {
                    HTuple hv_NFinalPose, hv_Row, hv_Column;
                    HTuple hv_Distance;
                    ho_Map2.Dispose();
                    // The map is sized from the current image, so it fits only images of this
                    // size.
                    HOperatorSet.GetImageSize(ho_Image, out hv_Width2, out hv_Height2);
                    // Shifting the pose by zero leaves it unchanged.
                    HOperatorSet.SetOriginPose(hv_NFinalPose2, 0, 0, 0, out hv_NFinalPose);
                    // Three pixels are projected to the world plane in metres: the image centre,
                    // the pixel one column to its right and the pixel one row below.
                    HOperatorSet.ImagePointsToWorldPlane(hv_CameraParam2, hv_NFinalPose, ((hv_Height2 / 2).TupleConcat(hv_Height2 / 2)).TupleConcat(hv_Height2 / 2 + 1), ((hv_Width2 / 2).TupleConcat(hv_Width2 / 2 + 1)).TupleConcat(hv_Width2 / 2), "m", out hv_Row, out hv_Column);
                    // The two distances are centre to right neighbour and centre to lower
                    // neighbour, the world width and height of one pixel.
                    HOperatorSet.DistancePp(((hv_Row.TupleSelect(0)).TupleConcat(hv_Row.TupleSelect(0))), ((hv_Column.TupleSelect(0)).TupleConcat(hv_Column.TupleSelect(0))), ((hv_Row.TupleSelect(1)).TupleConcat(hv_Row.TupleSelect(2))), ((hv_Column.TupleSelect(1)).TupleConcat(hv_Column.TupleSelect(2))),
                        out hv_Distance);
                    HOperatorSet.DistancePp(((hv_Row.TupleSelect(0)).TupleConcat(hv_Row.TupleSelect(0))), ((hv_Column.TupleSelect(0)).TupleConcat(hv_Column.TupleSelect(0))), ((hv_Row.TupleSelect(1)).TupleConcat(hv_Row.TupleSelect(2))), ((hv_Column.TupleSelect(1)).TupleConcat(hv_Column.TupleSelect(2))),
                        out hv_Distance);
                    // Multiplying by 1000 turns metres into millimetres per pixel for X and Y.
                    hv_scaleX2 = (hv_Distance.TupleSelect(0)) * 1000;
                    hv_scaleY2 = (hv_Distance.TupleSelect(1)) * 1000;
                    // The rectified image keeps the input width, gets 500 divided by the X scale
                    // rows and uses the X scale in metres per pixel. Example: X scale 0.1 mm gives
                    // 5000 rows at 0.0001 m per pixel.
                    HOperatorSet.GenImageToWorldPlaneMap(out ho_Map2, hv_CameraParam2, hv_NFinalPose, hv_Width2, hv_Height2, hv_Width2, 500 / hv_scaleX2, hv_scaleX2 / 1000, "bilinear");
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    bExistMapData2 = true;
                    Logger.Instance.WriteLog("重新获取标定Map成功！", Logger.LogType.Information, null);
                }
                // Every snapshot is rectified through the map, then mirrored left to right.
                HOperatorSet.MapImage(ho_Image, ho_Map2, out ho_Image);
                HOperatorSet.MirrorImage(ho_Image, out ho_Image, "column");
                // The height is scaled by the X to Y scale ratio so pixels become square. Example:
                // X 0.10 mm and Y 0.12 mm give a height factor of about 0.83.
                HOperatorSet.ZoomImageFactor(ho_Image, out ho_Image, 1, hv_scaleX2 / hv_scaleY2, "bilinear");
                return true;
            }
            catch (Exception ex)
            {
                // On failure the map is dropped and the flag cleared so the next snapshot tries to
                // rebuild it.
                ho_Map2.Dispose();
                bExistMapData2 = false;
                myMsg.Show(MyLangConfig.FMain_CalDataErr, MsgOK, "OK", "Cancel", "");
                return false;
            }
        }
        private void numLight_ValueChanged(object sender, EventArgs e)
        {
            // The light value is sent to the camera controller each time the number changes,
            // including when a template's exposure is loaded into the control.
            UInt64 ExtValue = (UInt64)this.numLight.Value;
            //设置软件界面对应值
            mCamComtrol.SetComLight2(ExtValue);
        }
        private void ConSnap_Click(object sender, EventArgs e)
        {
            try
            {
                // The button caption decides whether preview is starting or stopping, so it must
                // match the language text exactly.
                if (ConSnap.Text == MyLangConfig.FMain_Preview)
                {
                        // Starting continuous capture and the timer together makes timerSnap_Tick
                        // copy each new frame into ho_Image.
                        mCamComtrol.MVSCamera2.ContinueSnap();
                        timerSnap.Start();
                        ConSnap.Text = MyLangConfig.FMain_ClosePre;
                }
                else
                {
                    // The timer stops before capture does so no tick reads a frame after capture
                    // ends.
                    timerSnap.Stop();
                    mCamComtrol.MVSCamera2.StopContinueSnap();
                    ConSnap.Text = MyLangConfig.FMain_Preview;
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }

        }
        private void timerSnap_Tick(object sender, EventArgs e)
        {
            // The timer is disabled during the tick so a slow copy or redraw cannot start another
            // tick on top of it.
            timerSnap.Enabled = false;
            try
            {
                // Until the camera has produced a first frame, the tick only re-enables the timer.
                if (!mCamComtrol.MVSCamera2.hPylonImage.IsInitialized())
                {
                    timerSnap.Enabled = true;
                    return;
                }
                if (mCamComtrol.MVSCamera2.hPylonImage.IsInitialized())
                {

                    ho_Image.Dispose();
                    // Each frame replaces ho_Image, so a template or snapshot taken during preview
                    // uses the last frame shown.
                    HOperatorSet.CopyImage(mCamComtrol.MVSCamera2.hPylonImage, out ho_Image);
                    HImage image = new HImage(ho_Image);
                    viewController1.addIconicVar(image);
                    this.viewController1.repaint();
                }

            }
            catch (Exception ex)
            {
            }
            // Errors are ignored and the timer is always re-enabled, so preview continues after a
            // failed frame.
            timerSnap.Enabled = true;
        }
    }
}
