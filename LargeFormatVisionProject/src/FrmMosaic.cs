using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using HalconDotNet;
using InteractiveROI;
using RenveBex;
using MosiacDataStruct = global::MosiacLine.MosaicClass.MosiacDataStruct;
using BM_Point = global::MosiacLine.MosiacLine.BM_Point;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// 图像拼接标定界面：两相机网格图像经MosiacLine进程标定，生成映射图MapSingle1/MapSingle2供MosaicProgress拼接
    /// </summary>
    public class FrmMosaic : Form
    {
        public FrmMosaic(ref Configure InputConfig, ref LanguageConfig LConfig, IntPtr MosaicProgressH, string Path)
        {
            InitializeComponent();
            MConfig = InputConfig;
            MyLangConfig = LConfig;
            MosaicProgressHandle = MosaicProgressH;
            strWorkDirPath = Path;
            LoadLanguageText();
            SetBackColor(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);
            myMsg.SetColor(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);

            //拼接参数与Configure同存于ShapeMatchPara.ini的MasaicCal段
            MosaicCfg = new MosaicConfig(strWorkDirPath + "Config\\ShapeMatchPara.ini");
            // After a failed read the form still opens, and LoadParam uses whatever MosaicCfg
            // holds.
            if (!MosaicCfg.ReadIniFile())
            {
                myMsg.Show(MyLangConfig.FMosaic_ReadDataFailed, MsgOK, "OK", "Cancel");
            }
            // Runs before OnLoad attaches the ValueChanged handlers. Loading values therefore
            // neither flags a parameter change nor sends exposure to MosaicProgress.
            LoadParam();
            // The calibration data is exchanged with MosiacLine through this named shared memory,
            // in both directions. A non-zero return means failure, but the form stays usable.
            if (MemLine.Init("YMLineMemory1", 5242880) != 0)
            {
                myMsg.Show(MyLangConfig.FMosaic_ShareMosaicMemErr, MsgOK, "OK", "Cancel");
            }
        }

        #region 消息定义
        private const int WM_USER = 0x0400;
        private const int YM_MosaicLINE = WM_USER + 203;        //与MosiacLine进程通信
        private const int YM_MosaicLINE_CALI = 1;               //开始标定拼接
        private const int YM_MAIN_HANDLE = 2;                   //注册本窗口句柄
        private const int YM_RESULT_CROSS1 = 3;                 //图像1网格点
        private const int YM_RESULT_GRID1 = 4;                  //图像1网格线
        private const int YM_RESULT_STATE = 5;                  //拼接标定结果
        private const int YM_RESULT_CROSS2 = 6;                 //图像2网格点
        private const int YM_RESULT_GRID2 = 7;                  //图像2网格线
        private const int YM_COMPLETEDEVENTS = WM_USER + 202;   //1226
        private const int YM_PHOTO_COMPLETED = 455;             //拍照结束
        private const int WM_MosaicStart_EVENTS = 504;          //拼接相机当前图像
        private const int WM_MosaicEnd_EVENTS = 507;            //拼接完成
        private const int WM_MosaicMap_EVENTS = 508;            //重读映射图
        private const int WM_TakePicture = 605;                 //拍照
        private const int WM_TakePic_Only = 608;                //两相机仅拍照
        private const int WM_SetExp = 610;                      //设置曝光

        const int MsgOK = 0;

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        static extern int FindWindow(string lpClassName, string lpWindowName);
        #endregion

        #region 变量定义
        private Configure MConfig;
        private LanguageConfig MyLangConfig;
        private MosaicConfig MosaicCfg;
        private IntPtr MosaicProgressHandle = IntPtr.Zero;
        private IntPtr MosiacLineHandle = IntPtr.Zero;
        private Process MosiacLineProcess;
        private string strWorkDirPath;
        private ShareMemory MemLine = new ShareMemory();
        private Msg myMsg = new Msg();

        private HObject ho_Image1 = new HObject();
        private HObject ho_Image2 = new HObject();
        private HObject ho_Lines1 = new HObject();
        private HObject ho_Lines2 = new HObject();
        private HWndCtrl viewController1, viewController2, viewController3;
        private ROIController roiController1, roiController2;
        private ROIRectangle1 RoiRegion1 = new ROIRectangle1();
        private ROIRectangle1 RoiRegion2 = new ROIRectangle1();

        /// <summary>
        /// Starts true so the first calibration always extracts points.
        /// </summary>
        private bool bModifyParam = true;        //参数或图像改变后重新提取网格点，否则用(可手动调整的)上次网格点
        private bool bOneKeyMosaic = false;      //一键拼接：拍照完成后接着拼接
        #endregion

        #region 界面嵌套多语言
        public void LoadLanguageText()
        {
            this.Text = MyLangConfig.FMosaic_Text;
            tabPage1.Text = MyLangConfig.FMosaic_Image1;
            tabPage2.Text = MyLangConfig.FMosaic_Image2;
            tabPage3.Text = MyLangConfig.FMosaic_MoasicImage;
            OpenImage1.Text = MyLangConfig.FMosaic_OpenImage1;
            OpenImage2.Text = MyLangConfig.FMosaic_OpenImage2;
            groupCamera.Text = MyLangConfig.FMosaic_CameraSet;
            lbLight.Text = MyLangConfig.FMain_Light;
            CamSnap.Text = MyLangConfig.FCal_CamSnap;
            groupGridCali.Text = MyLangConfig.FMosaic_GridCaliMosaic;
            cbGridRegion1.Text = MyLangConfig.FMosaic_GridRegion1;
            cbGridRegion2.Text = MyLangConfig.FMosaic_GridRegion2;
            groupGridParam.Text = MyLangConfig.FMosaic_GridParamSet;
            lbRowNum.Text = MyLangConfig.FMScannerCali_RowNum;
            lbColNum.Text = MyLangConfig.FMScannerCali_ColNum;
            lbGridLen.Text = MyLangConfig.FMosaic_GridLength;
            lbGridDis.Text = MyLangConfig.FMosaic_GridDistance;
            groupPointParam.Text = MyLangConfig.FMosaic_GridPointParamSet;
            lbPointImage1.Text = MyLangConfig.FMosaic_Image1;
            lbPointImage2.Text = MyLangConfig.FMosaic_Image2;
            groupMosaicParam.Text = MyLangConfig.FMosaic_MosaicParamSet;
            lbBorder.Text = MyLangConfig.FMosaic_BorderPercent;
            lbOverlap.Text = MyLangConfig.FMosaic_OverlapPercent;
            lbOffSetX.Text = MyLangConfig.FMosaic_XCompensate;
            lbOffSetY.Text = MyLangConfig.FMosaic_YCompensate;
            MosaicCali.Text = MyLangConfig.FMosaic_MosaicCali;
            OnekeyMosaic.Text = MyLangConfig.FMosaic_OnekeyMosaic;
        }

        /// <summary>
        /// 设置窗口颜色
        /// </summary>
        public void SetBackColor(int ColorR, int ColorG, int ColorB)
        {
            Color BackCol = Color.FromArgb(ColorR, ColorG, ColorB);
            this.BackColor = BackCol;
            foreach (TabPage page in tabImages.TabPages)
            {
                page.BackColor = BackCol;
            }
        }
        #endregion

        #region 参数读写
        private void LoadParam()
        {
            numRowNum.Value = MosaicCfg.GridRowNum;
            numColNum.Value = MosaicCfg.GridColNum;
            numGridLen.Value = (decimal)MosaicCfg.GridLen;
            numGridDis.Value = MosaicCfg.GridLRNums;
            numSmoothA1.Value = (decimal)MosaicCfg.SmoothA1;
            numLowA1.Value = (decimal)MosaicCfg.ContractLowA1;
            numHighA1.Value = (decimal)MosaicCfg.ContractHeighA1;
            numMin1A1.Value = MosaicCfg.LineMin1A1;
            numMin2A1.Value = MosaicCfg.LineMin2A1;
            numSmoothA2.Value = (decimal)MosaicCfg.SmoothA2;
            numLowA2.Value = (decimal)MosaicCfg.ContractLowA2;
            numHighA2.Value = (decimal)MosaicCfg.ContractHeighA2;
            numMin1A2.Value = MosaicCfg.LineMin1A2;
            numMin2A2.Value = MosaicCfg.LineMin2A2;
            numBorder.Value = MosaicCfg.BorderInPer;
            numOverlap.Value = MosaicCfg.OverlapInPer;
            numOffSetX.Value = (decimal)MosaicCfg.OffSetX;
            numOffSetY.Value = (decimal)MosaicCfg.OffSetY;
            // Only exposure is clamped, because setting NumericUpDown.Value outside
            // Minimum..Maximum throws. The configured exposure may lie outside 100..200000. The
            // other values are assigned as read.
            numLight.Value = Math.Max(numLight.Minimum, Math.Min(numLight.Maximum, MConfig.O_PicExposure));
            RoiRegion1.row1 = MosaicCfg.LeftROW1; RoiRegion1.col1 = MosaicCfg.LeftCOL1;
            RoiRegion1.row2 = MosaicCfg.LeftROW2; RoiRegion1.col2 = MosaicCfg.LeftCOL2;
            RoiRegion2.row1 = MosaicCfg.RightROW1; RoiRegion2.col1 = MosaicCfg.RightCOL1;
            RoiRegion2.row2 = MosaicCfg.RightROW2; RoiRegion2.col2 = MosaicCfg.RightCOL2;
            // The centre is recomputed from the loaded corners. For example, row1 100 and row2 300
            // give midR 200.
            foreach (ROIRectangle1 r in new[] { RoiRegion1, RoiRegion2 })
            {
                r.midR = (r.row1 + r.row2) / 2;
                r.midC = (r.col1 + r.col2) / 2;
                r.ROIColor = "yellow";
            }
        }

        private void SaveParam()
        {
            MosaicCfg.GridRowNum = (int)numRowNum.Value;
            MosaicCfg.GridColNum = (int)numColNum.Value;
            MosaicCfg.GridLen = (double)numGridLen.Value;
            MosaicCfg.GridLRNums = (int)numGridDis.Value;
            MosaicCfg.SmoothA1 = (double)numSmoothA1.Value;
            MosaicCfg.ContractLowA1 = (double)numLowA1.Value;
            MosaicCfg.ContractHeighA1 = (double)numHighA1.Value;
            MosaicCfg.LineMin1A1 = (int)numMin1A1.Value;
            MosaicCfg.LineMin2A1 = (int)numMin2A1.Value;
            MosaicCfg.SmoothA2 = (double)numSmoothA2.Value;
            MosaicCfg.ContractLowA2 = (double)numLowA2.Value;
            MosaicCfg.ContractHeighA2 = (double)numHighA2.Value;
            MosaicCfg.LineMin1A2 = (int)numMin1A2.Value;
            MosaicCfg.LineMin2A2 = (int)numMin2A2.Value;
            MosaicCfg.BorderInPer = (int)numBorder.Value;
            MosaicCfg.OverlapInPer = (int)numOverlap.Value;
            MosaicCfg.OffSetX = (double)numOffSetX.Value;
            MosaicCfg.OffSetY = (double)numOffSetY.Value;
            MosaicCfg.LeftROW1 = RoiRegion1.row1; MosaicCfg.LeftCOL1 = RoiRegion1.col1;
            MosaicCfg.LeftROW2 = RoiRegion1.row2; MosaicCfg.LeftCOL2 = RoiRegion1.col2;
            MosaicCfg.RightROW1 = RoiRegion2.row1; MosaicCfg.RightCOL1 = RoiRegion2.col1;
            MosaicCfg.RightROW2 = RoiRegion2.row2; MosaicCfg.RightCOL2 = RoiRegion2.col2;
            MosaicCfg.SaveIniFile();
        }

        /// <summary>
        /// 提取网格点的参数或图像改变后，下次标定重新提取网格点
        /// </summary>
        private void PointParam_Changed(object sender, EventArgs e)
        {
            bModifyParam = true;
        }
        #endregion

        #region 窗体加载与关闭
        private void FrmMosaic_Load(object sender, EventArgs e)
        {
            viewController1 = new HWndCtrl(viewPort1);
            viewController2 = new HWndCtrl(viewPort2);
            viewController3 = new HWndCtrl(viewPort3);
            roiController1 = new ROIController();
            roiController2 = new ROIController();
            viewController1.useROIController(roiController1);
            viewController2.useROIController(roiController2);
            viewController1.setViewState(HWndCtrl.MODE_VIEW_ZOOM);
            viewController2.setViewState(HWndCtrl.MODE_VIEW_ZOOM);
            viewController3.setViewState(HWndCtrl.MODE_VIEW_ZOOM);
        }

        /// <summary>
        /// Saves both configurations and closes MosiacLine only if this form started it. Exceptions
        /// are swallowed, for example when the process exits between the check and Kill.
        /// </summary>
        private void FrmMosaic_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveParam();
            MConfig.SaveIniFile();
            //关闭本界面启动的拼接标定进程
            try
            {
                if (MosiacLineProcess != null && !MosiacLineProcess.HasExited)
                {
                    MosiacLineProcess.Kill();
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 图像显示
        /// <summary>
        /// 显示图像及其上的网格线，按窗口比例显示整幅图像
        /// </summary>
        private void ShowImage(HWndCtrl viewController, HWindowControl viewPort, HObject image, HObject lines)
        {
            viewController.clearList();
            if (image.IsInitialized())
            {
                viewController.addIconicVar(image);
                HTuple hv_Width, hv_Height;
                HOperatorSet.GetImageSize(image, out hv_Width, out hv_Height);
                double w = hv_Width.D, h = hv_Height.D;
                // Max(1) avoids dividing by zero when the viewport has no size.
                double sw = Math.Max(1, viewPort.ClientSize.Width), sh = Math.Max(1, viewPort.ClientSize.Height);
                // The image part is widened in one direction to keep the window's aspect ratio,
                // centred through a negative offset. Example: a 4000×3000 image in an 800×400
                // window takes the else branch. That gives pw = 3000·800/400 = 6000 and a column
                // start of (4000−6000)/2 = −1000.
                if (w / h > sw / sh)
                {
                    double ph = w * sh / sw;
                    viewPort.ImagePart = new Rectangle(0, (int)((h - ph) / 2), (int)w, (int)ph);
                }
                else
                {
                    double pw = h * sw / sh;
                    viewPort.ImagePart = new Rectangle((int)((w - pw) / 2), 0, (int)pw, (int)h);
                }
            }
            // Null is allowed because the stitch tab passes no lines. Lines are added after the
            // image so they draw on top.
            if (lines != null && lines.IsInitialized())
            {
                viewController.addIconicVarColor(lines, "green");
            }
            viewController.repaint();
        }

        private void ShowImage1()
        {
            ShowImage(viewController1, viewPort1, ho_Image1, ho_Lines1);
        }

        private void ShowImage2()
        {
            ShowImage(viewController2, viewPort2, ho_Image2, ho_Lines2);
        }

        /// <summary>
        /// 换图后清除上次的网格点和网格线
        /// </summary>
        private void ClearGridResult(ROIController roiController, ref HObject lines)
        {
            // Walks backwards so RemoveAt does not skip entries. Only crosses are removed, and the
            // grid-region rectangle stays.
            for (int i = roiController.ROIList.Count - 1; i >= 0; i--)
            {
                if (roiController.ROIList[i] is ROICross)
                {
                    roiController.ROIList.RemoveAt(i);
                }
            }
            lines.Dispose();
            lines = new HObject();
            // Old points do not fit a new image, so the next calibration extracts them again.
            bModifyParam = true;
        }

        private void OpenImage1_Click(object sender, EventArgs e)
        {
            if (OpenImageFile(ref ho_Image1))
            {
                ClearGridResult(roiController1, ref ho_Lines1);
                tabImages.SelectedTab = tabPage1;
                ShowImage1();
            }
        }

        private void OpenImage2_Click(object sender, EventArgs e)
        {
            if (OpenImageFile(ref ho_Image2))
            {
                ClearGridResult(roiController2, ref ho_Lines2);
                tabImages.SelectedTab = tabPage2;
                ShowImage2();
            }
        }

        /// <summary>
        /// OpenFileDialog needs an STA thread. Join blocks the caller until the dialog closes, and
        /// the result is read afterwards.
        /// </summary>
        private bool OpenImageFile(ref HObject image)
        {
            //本窗体由线程池线程打开，对话框在单独的STA线程中打开
            string fileName = null;
            Thread openThr = new Thread(() =>
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = "Image|*.bmp;*.jpg;*.png;*.tif;*.tiff|All|*.*";
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        fileName = dlg.FileName;
                    }
                }
            }) { ApartmentState = ApartmentState.STA };
            openThr.Start();
            openThr.Join();
            if (fileName == null)
            {
                return false;
            }
            try
            {
                HObject temp;
                HOperatorSet.ReadImage(out temp, fileName);
                // The old image is disposed only after a successful read. A failed read keeps the
                // current image.
                image.Dispose();
                image = temp;
                return true;
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
                return false;
            }
        }

        /// <summary>
        /// 勾选后在图像上显示可调整的网格区域，标定时只在区域内提取网格
        /// </summary>
        private void cbGridRegion_CheckedChanged(object sender, EventArgs e)
        {
            bool region1 = sender == cbGridRegion1;
            ROIController roiController = region1 ? roiController1 : roiController2;
            ROIRectangle1 roi = region1 ? RoiRegion1 : RoiRegion2;
            CheckBox cb = (CheckBox)sender;
            // The Contains check keeps one ROI from being added twice.
            if (cb.Checked && !roiController.ROIList.Contains(roi))
            {
                roiController.ROIList.Add(roi);
            }
            else if (!cb.Checked)
            {
                roiController.ROIList.Remove(roi);
            }
            tabImages.SelectedTab = region1 ? tabPage1 : tabPage2;
            bModifyParam = true;
            (region1 ? viewController1 : viewController2).repaint();
        }
        #endregion

        #region 相机设置
        private bool MosaicProgressRunning()
        {
            // The stored handle is used only when a window titled MosaicProgress exists. The
            // handle itself is not compared to that window.
            return MosaicProgressHandle != IntPtr.Zero && FindWindow(null, "MosaicProgress") != 0;
        }

        private void numLight_ValueChanged(object sender, EventArgs e)
        {
            // The value is stored in the configuration even when MosaicProgress is not running.
            MConfig.O_PicExposure = (int)numLight.Value;
            if (MosaicProgressRunning())
            {
                SendMessage(MosaicProgressHandle, WM_SetExp, 0, (int)numLight.Value);
            }
        }

        /// <summary>
        /// 两相机各拍一张，MosaicProgress拍完回1226/455，图像为SnapImage1、SnapImage2
        /// </summary>
        private void CamSnap_Click(object sender, EventArgs e)
        {
            if (!MosaicProgressRunning())
            {
                myMsg.Show(MyLangConfig.FCal_TakePictureFailed, MsgOK, "OK", "Cancel");
                return;
            }
            // lParam carries this window's handle so MosaicProgress can reply with
            // YM_COMPLETEDEVENTS.
            SendMessage(MosaicProgressHandle, WM_TakePicture, WM_TakePic_Only, (int)this.Handle);
        }

        /// <summary>
        /// 一键拼接：两相机拍照，再由MosaicProgress用映射图拼接成MosaicImage
        /// </summary>
        private void OnekeyMosaic_Click(object sender, EventArgs e)
        {
            if (!MosaicProgressRunning())
            {
                myMsg.Show(MyLangConfig.FMosaic_NoMosaicImg, MsgOK, "OK", "Cancel");
                return;
            }
            // Set before sending so that the photo-completed handler goes on to stitching. It is
            // cleared on WM_MosaicEnd_EVENTS or on a capture failure.
            bOneKeyMosaic = true;
            SendMessage(MosaicProgressHandle, WM_TakePicture, WM_TakePic_Only, (int)this.Handle);
        }
        #endregion

        #region 拼接标定
        private void MosaicCali_Click(object sender, EventArgs e)
        {
            //图像未打开或勾选的网格区域不在图像内
            if (!ho_Image1.IsInitialized() || !ho_Image2.IsInitialized()
                || (cbGridRegion1.Checked && !RegionInImage(RoiRegion1, ho_Image1))
                || (cbGridRegion2.Checked && !RegionInImage(RoiRegion2, ho_Image2)))
            {
                myMsg.Show(MyLangConfig.FMosaic_NoMosaicImg, MsgOK, "OK", "Cancel");
                return;
            }
            // Must come before the struct is filled, because cds reads from MosaicCfg and not from
            // the controls.
            SaveParam();

            //启动拼接标定进程
            MosiacLineHandle = (IntPtr)FindWindow(null, "MosiacLine");
            if (MosiacLineHandle == IntPtr.Zero)
            {
                try
                {
                    MosiacLineProcess = new Process();
                    MosiacLineProcess.StartInfo.FileName = "MosiacLine.exe";
                    MosiacLineProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    MosiacLineProcess.StartInfo.WorkingDirectory = strWorkDirPath;
                    MosiacLineProcess.Start();
                    int cnt = 0;
                    do
                    {
                        cnt = cnt + 1;
                        System.Threading.Thread.Sleep(100);
                        MosiacLineHandle = (IntPtr)FindWindow(null, "MosiacLine");
                    } while (MosiacLineHandle == IntPtr.Zero && cnt <= 50);
                }
                catch
                {
                    MosiacLineHandle = IntPtr.Zero;
                }
                if (MosiacLineHandle == IntPtr.Zero)
                {
                    myMsg.Show(MyLangConfig.FMosaic_RunMosaicErr, MsgOK, "OK", "Cancel");
                    return;
                }
            }
            // Sent on every calibration, even to a process that was already running, so results
            // come back to this window and not to an earlier one.
            SendMessage(MosiacLineHandle, YM_MosaicLINE, YM_MAIN_HANDLE, (int)this.Handle);

            try
            {
                //网格区域外填白，只在区域内提取网格
                WriteLineImage(ho_Image1, cbGridRegion1.Checked ? RoiRegion1 : null, "Lineho_Image1");
                WriteLineImage(ho_Image2, cbGridRegion2.Checked ? RoiRegion2 : null, "Lineho_Image2");

                MosiacDataStruct cds = new MosiacDataStruct();
                cds.nGridLen = MosaicCfg.GridLen;
                // The distance is derived as a count times the grid length. For example, 5 grids ×
                // 2.5 = 12.5.
                cds.nGridsDis = MosaicCfg.GridLRNums * MosaicCfg.GridLen;
                cds.nGridRowNum = MosaicCfg.GridRowNum;
                cds.nGridColumnNum = MosaicCfg.GridColNum;
                cds.BorderInPer = MosaicCfg.BorderInPer;
                cds.OverlapInPer = MosaicCfg.OverlapInPer;
                cds.OffSetX = MosaicCfg.OffSetX;
                cds.OffSetY = MosaicCfg.OffSetY;
                cds.dGridSmoothA1 = MosaicCfg.SmoothA1;
                cds.dGridContractLowA1 = MosaicCfg.ContractLowA1;
                cds.dGridContractHeighA1 = MosaicCfg.ContractHeighA1;
                cds.dGridLineMin1A1 = MosaicCfg.LineMin1A1;
                cds.dGridLineMin2A1 = MosaicCfg.LineMin2A1;
                cds.dGridSmoothA2 = MosaicCfg.SmoothA2;
                cds.dGridContractLowA2 = MosaicCfg.ContractLowA2;
                cds.dGridContractHeighA2 = MosaicCfg.ContractHeighA2;
                cds.dGridLineMin1A2 = MosaicCfg.LineMin1A2;
                cds.dGridLineMin2A2 = MosaicCfg.LineMin2A2;
                // True tells MosiacLine to extract grid points again. False makes it use the point
                // arrays sent below, which may have been dragged by hand.
                cds.bModifyParam = bModifyParam;
                //未改参数时用界面上(可拖动修正)的网格点
                GetCrossPoints(roiController1, out cds.xArrayA, out cds.yArrayA);
                GetCrossPoints(roiController2, out cds.xArrayB, out cds.yArrayB);

                XmlSerializer tXml = new XmlSerializer(typeof(MosiacDataStruct));
                using (MemoryStream tms = new MemoryStream())
                {
                    tXml.Serialize(tms, cds);
                    byte[] cdsByte = tms.ToArray();
                    // The XML goes into shared memory from offset 0, and its byte length travels
                    // as lParam. The wait cursor is only reset by YM_RESULT_STATE or by the catch
                    // below. If no reply arrives, it stays set.
                    MemLine.Write(cdsByte, 0, cdsByte.Length);
                    this.Cursor = Cursors.WaitCursor;
                    SendMessage(MosiacLineHandle, YM_MosaicLINE, YM_MosaicLINE_CALI, cdsByte.Length);
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
            }
        }

        private static bool RegionInImage(ROIRectangle1 region, HObject image)
        {
            HTuple hv_Width, hv_Height;
            HOperatorSet.GetImageSize(image, out hv_Width, out hv_Height);
            // The region must lie strictly inside the image and have positive size: row2 < height,
            // col2 < width, row1 < row2 and col1 < col2.
            return region.row1 >= 0 && region.col1 >= 0 && region.row2 < hv_Height.D && region.col2 < hv_Width.D
                && region.row1 < region.row2 && region.col1 < region.col2;
        }

        private void WriteLineImage(HObject image, ROIRectangle1 region, string name)
        {
            if (region == null)
            {
                HOperatorSet.WriteImage(image, "tiff", 0, strWorkDirPath + name);
                return;
            }
            HObject ho_Rect, ho_Reduced;
            HOperatorSet.GenRectangle1(out ho_Rect, region.row1, region.col1, region.row2, region.col2);
            HOperatorSet.ReduceDomain(image, ho_Rect, out ho_Reduced);
            // Pixels outside the reduced domain are written with 255. Without a region, the full
            // image is written with fill 0.
            HOperatorSet.WriteImage(ho_Reduced, "tiff", 255, strWorkDirPath + name);
            ho_Rect.Dispose();
            ho_Reduced.Dispose();
        }

        private static void GetCrossPoints(ROIController roiController, out double[] x, out double[] y)
        {
            var xs = new System.Collections.Generic.List<double>();
            var ys = new System.Collections.Generic.List<double>();
            foreach (object roi in roiController.ROIList)
            {
                ROICross cross = roi as ROICross;
                if (cross != null)
                {
                    xs.Add(cross.midC);
                    ys.Add(cross.midR);
                }
            }
            x = xs.ToArray();
            y = ys.ToArray();
        }

        /// <summary>
        /// 共享内存中回传的数据；GetBuffer回传的长度含尾部的0，只取有效部分
        /// </summary>
        private byte[] ReadShareData(long length, bool trimZero)
        {
            // The length comes from the sender's lParam. XML point data is cut at the first zero
            // byte; for example, 1024 bytes holding 900 bytes of XML followed by zeros leave 900.
            // Grid data is a serialized HObject and is not trimmed.
            byte[] buf = new byte[length];
            MemLine.Read(ref buf, 0, (int)length);
            if (trimZero)
            {
                int len = Array.IndexOf(buf, (byte)0);
                if (len >= 0)
                {
                    Array.Resize(ref buf, len);
                }
            }
            return buf;
        }

        /// <summary>
        /// 网格点显示为可拖动的十字，下次未改参数标定时作为手动网格点
        /// </summary>
        private void ShowCrossPoints(ROIController roiController, HWndCtrl viewController, byte[] xml)
        {
            BM_Point[] points;
            using (MemoryStream ms = new MemoryStream(xml))
            {
                points = (BM_Point[])new XmlSerializer(typeof(BM_Point[])).Deserialize(ms);
            }
            // Returned points replace all previous crosses on that image.
            for (int i = roiController.ROIList.Count - 1; i >= 0; i--)
            {
                if (roiController.ROIList[i] is ROICross)
                {
                    roiController.ROIList.RemoveAt(i);
                }
            }
            foreach (BM_Point pt in points)
            {
                ROICross cross = new ROICross();
                cross.createROI(pt.x, pt.y);
                cross.ROIColor = "red";
                roiController.ROIList.Add(cross);
            }
            viewController.repaint();
        }

        private static void AddLines(ref HObject lines, byte[] data)
        {
            HObject newLines;
            using (MemoryStream ms = new MemoryStream(data))
            {
                newLines = HObject.Deserialize(ms);
            }
            // Grid lines may arrive in more than one message and are concatenated. They are only
            // reset at YM_RESULT_STATE when bModifyParam is true. Otherwise new lines are added to
            // the old ones.
            if (lines.IsInitialized())
            {
                HObject temp;
                HOperatorSet.ConcatObj(lines, newLines, out temp);
                lines.Dispose();
                newLines.Dispose();
                lines = temp;
            }
            else
            {
                lines = newLines;
            }
        }

        /// <summary>
        /// 在后台读入图像文件后显示，消息处理不被读图耽误
        /// </summary>
        private void ShowImageFileAsync(string file, bool mosaicResult)
        {
            // The file is read off the UI thread, and the display is marshalled back with
            // BeginInvoke. A failed read leaves image null and shows an error.
            Task.Run(() =>
            {
                HObject image = null;
                try
                {
                    HOperatorSet.ReadImage(out image, file);
                }
                catch
                {
                }
                this.BeginInvoke((Action)(() =>
                {
                    if (image == null)
                    {
                        myMsg.Show(MyLangConfig.FMosaic_NoMosaicImg, MsgOK, "OK", "Cancel");
                        return;
                    }
                    tabImages.SelectedTab = tabPage3;
                    ShowImage(viewController3, viewPort3, image, null);
                    if (mosaicResult)
                    {
                        myMsg.Show(MyLangConfig.FMosaic_MosaicSucceed, MsgOK, "OK", "Cancel");
                    }
                }));
            });
        }
        #endregion

        #region 消息处理
        /// <summary>
        /// Custom messages are handled here and are not passed on. Every other message goes to the
        /// base class.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            long wParam = (long)m.WParam;
            long lParam = (long)m.LParam;
            switch (m.Msg)
            {
                case YM_MosaicLINE:
                    try
                    {
                        switch (wParam)
                        {
                            case YM_RESULT_STATE:
                                this.Cursor = Cursors.Default;
                                // Only lParam 1 counts as success. In that case the new maps are
                                // announced to MosaicProgress and the calibrated stitch image is
                                // shown.
                                if (lParam == 1)
                                {
                                    //新映射图通知拼接进程重读
                                    if (MosaicProgressRunning())
                                    {
                                        SendMessage(MosaicProgressHandle, WM_MosaicMap_EVENTS, 1, 1);
                                    }
                                    //接着会回传网格点和网格线
                                    if (bModifyParam)
                                    {
                                        ho_Lines1.Dispose();
                                        ho_Lines1 = new HObject();
                                        ho_Lines2.Dispose();
                                        ho_Lines2 = new HObject();
                                    }
                                    ShowImageFileAsync(strWorkDirPath + "MosaicImage1.jpg", true);
                                }
                                else
                                {
                                    // Posted with BeginInvoke so this handler returns first. A
                                    // modal box here would keep the sender's synchronous
                                    // SendMessage waiting.
                                    this.BeginInvoke((Action)(() => myMsg.Show(MyLangConfig.FMosaic_MosaicFailed, MsgOK, "OK", "Cancel")));
                                }
                                break;
                            case YM_RESULT_CROSS1:
                                ShowCrossPoints(roiController1, viewController1, ReadShareData(lParam, true));
                                // From now on, calibration reuses these crosses until a parameter,
                                // image or grid-region change sets the flag again.
                                bModifyParam = false;
                                break;
                            case YM_RESULT_CROSS2:
                                ShowCrossPoints(roiController2, viewController2, ReadShareData(lParam, true));
                                bModifyParam = false;
                                break;
                            case YM_RESULT_GRID1:
                                AddLines(ref ho_Lines1, ReadShareData(lParam, false));
                                ShowImage1();
                                break;
                            case YM_RESULT_GRID2:
                                AddLines(ref ho_Lines2, ReadShareData(lParam, false));
                                ShowImage2();
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        myMsg.Show(ex.Message, MsgOK, "OK", "Cancel");
                    }
                    break;
                // Both snapshots are read before the old images are disposed. If either read
                // fails, the previous images stay, and any one-key run is cancelled.
                case YM_COMPLETEDEVENTS:
                    if (wParam == YM_PHOTO_COMPLETED)
                    {
                        //两相机拍照完成
                        try
                        {
                            HObject image1, image2;
                            HOperatorSet.ReadImage(out image1, strWorkDirPath + "SnapImage1.bmp");
                            HOperatorSet.ReadImage(out image2, strWorkDirPath + "SnapImage2.bmp");
                            ho_Image1.Dispose();
                            ho_Image2.Dispose();
                            ho_Image1 = image1;
                            ho_Image2 = image2;
                            ClearGridResult(roiController1, ref ho_Lines1);
                            ClearGridResult(roiController2, ref ho_Lines2);
                            ShowImage1();
                            ShowImage2();
                            if (bOneKeyMosaic)
                            {
                                // Asks MosaicProgress to stitch the images it just took. This
                                // window's handle lets it reply with WM_MosaicEnd_EVENTS.
                                SendMessage(MosaicProgressHandle, WM_MosaicStart_EVENTS, 1, (int)this.Handle);
                            }
                        }
                        catch
                        {
                            bOneKeyMosaic = false;
                            myMsg.Show(MyLangConfig.FCal_TakePictureFailed, MsgOK, "OK", "Cancel");
                        }
                    }
                    break;
                // Ends a one-key run. The stitched result is shown without a success message,
                // unlike the calibration result.
                case WM_MosaicEnd_EVENTS:
                    bOneKeyMosaic = false;
                    ShowImageFileAsync(strWorkDirPath + "MosaicImage.bmp", false);
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }
        #endregion

        #region 界面控件
        private TabControl tabImages;
        private TabPage tabPage1, tabPage2, tabPage3;
        private HWindowControl viewPort1, viewPort2, viewPort3;
        private ContextMenuStrip contextMenu1, contextMenu2;
        private ToolStripMenuItem OpenImage1, OpenImage2;
        private GroupBox groupCamera, groupGridCali, groupGridParam, groupPointParam, groupMosaicParam;
        private Label lbLight, lbRowNum, lbColNum, lbGridLen, lbGridDis, lbPointImage1, lbPointImage2;
        private Label lbBorder, lbOverlap, lbOffSetX, lbOffSetY;
        private Label lbSigma, lbLow, lbHigh, lbMin1, lbMin2;
        private NumericUpDown numLight, numRowNum, numColNum, numGridLen, numGridDis;
        private NumericUpDown numSmoothA1, numLowA1, numHighA1, numMin1A1, numMin2A1;
        private NumericUpDown numSmoothA2, numLowA2, numHighA2, numMin1A2, numMin2A2;
        private NumericUpDown numBorder, numOverlap, numOffSetX, numOffSetY;
        private CheckBox cbGridRegion1, cbGridRegion2;
        private Button CamSnap, MosaicCali, OnekeyMosaic;

        /// <summary>
        /// In new decimal(int[]), the fourth element holds the scale in bits 16–23 and the sign in
        /// bit 31. So 65536 gives one decimal place, 262144 gives four, and −2147483648 makes the
        /// value negative; for example, numGridDis ranges from −200 to 200.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabImages = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.viewPort1 = new HWindowControl();
            this.viewPort2 = new HWindowControl();
            this.viewPort3 = new HWindowControl();
            this.contextMenu1 = new ContextMenuStrip();
            this.contextMenu2 = new ContextMenuStrip();
            this.OpenImage1 = new ToolStripMenuItem();
            this.OpenImage2 = new ToolStripMenuItem();
            this.groupCamera = new GroupBox();
            this.lbLight = new Label();
            this.numLight = new NumericUpDown();
            this.CamSnap = new Button();
            this.groupGridCali = new GroupBox();
            this.cbGridRegion1 = new CheckBox();
            this.cbGridRegion2 = new CheckBox();
            this.groupGridParam = new GroupBox();
            this.lbRowNum = new Label();
            this.numRowNum = new NumericUpDown();
            this.lbColNum = new Label();
            this.numColNum = new NumericUpDown();
            this.lbGridLen = new Label();
            this.numGridLen = new NumericUpDown();
            this.lbGridDis = new Label();
            this.numGridDis = new NumericUpDown();
            this.groupPointParam = new GroupBox();
            this.lbPointImage1 = new Label();
            this.lbPointImage2 = new Label();
            this.lbSigma = new Label();
            this.lbLow = new Label();
            this.lbHigh = new Label();
            this.lbMin1 = new Label();
            this.lbMin2 = new Label();
            this.numSmoothA1 = new NumericUpDown();
            this.numLowA1 = new NumericUpDown();
            this.numHighA1 = new NumericUpDown();
            this.numMin1A1 = new NumericUpDown();
            this.numMin2A1 = new NumericUpDown();
            this.numSmoothA2 = new NumericUpDown();
            this.numLowA2 = new NumericUpDown();
            this.numHighA2 = new NumericUpDown();
            this.numMin1A2 = new NumericUpDown();
            this.numMin2A2 = new NumericUpDown();
            this.groupMosaicParam = new GroupBox();
            this.lbBorder = new Label();
            this.numBorder = new NumericUpDown();
            this.lbOverlap = new Label();
            this.numOverlap = new NumericUpDown();
            this.lbOffSetX = new Label();
            this.numOffSetX = new NumericUpDown();
            this.lbOffSetY = new Label();
            this.numOffSetY = new NumericUpDown();
            this.MosaicCali = new Button();
            this.OnekeyMosaic = new Button();
            this.tabImages.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.contextMenu1.SuspendLayout();
            this.contextMenu2.SuspendLayout();
            this.groupCamera.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLight)).BeginInit();
            this.groupGridCali.SuspendLayout();
            this.groupGridParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRowNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridLen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridDis)).BeginInit();
            this.groupPointParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSmoothA1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowA1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHighA1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMin1A1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMin2A1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSmoothA2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowA2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHighA2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMin1A2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMin2A2)).BeginInit();
            this.groupMosaicParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverlap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffSetX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffSetY)).BeginInit();
            this.SuspendLayout();
            //图像显示
            this.tabImages.Controls.Add(this.tabPage1);
            this.tabImages.Controls.Add(this.tabPage2);
            this.tabImages.Controls.Add(this.tabPage3);
            this.tabImages.Location = new Point(8, 8);
            this.tabImages.Size = new Size(880, 700);
            this.tabPage1.Controls.Add(this.viewPort1);
            this.viewPort1.ContextMenuStrip = this.contextMenu1;
            this.viewPort1.Dock = DockStyle.Fill;
            this.contextMenu1.Items.AddRange(new ToolStripItem[] { this.OpenImage1 });
            this.OpenImage1.Click += new EventHandler(this.OpenImage1_Click);
            this.tabPage2.Controls.Add(this.viewPort2);
            this.viewPort2.ContextMenuStrip = this.contextMenu2;
            this.viewPort2.Dock = DockStyle.Fill;
            this.contextMenu2.Items.AddRange(new ToolStripItem[] { this.OpenImage2 });
            this.OpenImage2.Click += new EventHandler(this.OpenImage2_Click);
            this.tabPage3.Controls.Add(this.viewPort3);
            this.viewPort3.Dock = DockStyle.Fill;

            //相机设置
            this.groupCamera.Controls.Add(this.lbLight);
            this.groupCamera.Controls.Add(this.numLight);
            this.groupCamera.Controls.Add(this.CamSnap);
            this.groupCamera.Location = new Point(896, 8);
            this.groupCamera.Size = new Size(346, 58);
            this.lbLight.AutoSize = true;
            this.lbLight.Location = new Point(10, 25);
            this.numLight.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numLight.Location = new Point(90, 22);
            this.numLight.Maximum = new decimal(new int[] { 200000, 0, 0, 0 });
            this.numLight.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numLight.Size = new Size(80, 20);
            this.CamSnap.Location = new Point(200, 19);
            this.CamSnap.Size = new Size(130, 28);
            this.CamSnap.Click += new EventHandler(this.CamSnap_Click);

            //网格标定拼接
            this.groupGridCali.Controls.Add(this.cbGridRegion1);
            this.groupGridCali.Controls.Add(this.cbGridRegion2);
            this.groupGridCali.Controls.Add(this.groupGridParam);
            this.groupGridCali.Controls.Add(this.groupPointParam);
            this.groupGridCali.Controls.Add(this.groupMosaicParam);
            this.groupGridCali.Location = new Point(896, 72);
            this.groupGridCali.Size = new Size(346, 548);
            this.cbGridRegion1.AutoSize = true;
            this.cbGridRegion1.Location = new Point(12, 20);
            this.cbGridRegion1.CheckedChanged += new EventHandler(this.cbGridRegion_CheckedChanged);
            this.cbGridRegion2.AutoSize = true;
            this.cbGridRegion2.Location = new Point(180, 20);
            this.cbGridRegion2.CheckedChanged += new EventHandler(this.cbGridRegion_CheckedChanged);
            this.groupGridParam.Controls.Add(this.lbRowNum);
            this.groupGridParam.Controls.Add(this.numRowNum);
            this.groupGridParam.Controls.Add(this.lbColNum);
            this.groupGridParam.Controls.Add(this.numColNum);
            this.groupGridParam.Controls.Add(this.lbGridLen);
            this.groupGridParam.Controls.Add(this.numGridLen);
            this.groupGridParam.Controls.Add(this.lbGridDis);
            this.groupGridParam.Controls.Add(this.numGridDis);
            this.groupGridParam.Location = new Point(8, 46);
            this.groupGridParam.Size = new Size(330, 112);
            this.lbRowNum.AutoSize = true;
            this.lbRowNum.Location = new Point(10, 23);
            this.numRowNum.Location = new Point(70, 20);
            this.numRowNum.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.numRowNum.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.numRowNum.Size = new Size(80, 20);
            this.lbColNum.AutoSize = true;
            this.lbColNum.Location = new Point(165, 23);
            this.numColNum.Location = new Point(235, 20);
            this.numColNum.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.numColNum.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.numColNum.Size = new Size(80, 20);
            this.lbGridLen.AutoSize = true;
            this.lbGridLen.Location = new Point(10, 53);
            this.numGridLen.DecimalPlaces = 4;
            this.numGridLen.Increment = new decimal(new int[] { 1, 0, 0, 196608 });
            this.numGridLen.Location = new Point(120, 50);
            this.numGridLen.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numGridLen.Minimum = new decimal(new int[] { 1, 0, 0, 262144 });
            this.numGridLen.Size = new Size(80, 20);
            this.lbGridDis.AutoSize = true;
            this.lbGridDis.Location = new Point(10, 83);
            this.numGridDis.Location = new Point(120, 80);
            this.numGridDis.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.numGridDis.Minimum = new decimal(new int[] { 200, 0, 0, -2147483648 });
            this.numGridDis.Size = new Size(80, 20);
            this.groupPointParam.Controls.Add(this.lbPointImage1);
            this.groupPointParam.Controls.Add(this.lbPointImage2);
            this.groupPointParam.Controls.Add(this.lbSigma);
            this.groupPointParam.Controls.Add(this.lbLow);
            this.groupPointParam.Controls.Add(this.lbHigh);
            this.groupPointParam.Controls.Add(this.lbMin1);
            this.groupPointParam.Controls.Add(this.lbMin2);
            this.groupPointParam.Controls.Add(this.numSmoothA1);
            this.groupPointParam.Controls.Add(this.numLowA1);
            this.groupPointParam.Controls.Add(this.numHighA1);
            this.groupPointParam.Controls.Add(this.numMin1A1);
            this.groupPointParam.Controls.Add(this.numMin2A1);
            this.groupPointParam.Controls.Add(this.numSmoothA2);
            this.groupPointParam.Controls.Add(this.numLowA2);
            this.groupPointParam.Controls.Add(this.numHighA2);
            this.groupPointParam.Controls.Add(this.numMin1A2);
            this.groupPointParam.Controls.Add(this.numMin2A2);
            this.groupPointParam.Location = new Point(8, 162);
            this.groupPointParam.Size = new Size(330, 196);
            this.lbPointImage1.AutoSize = true;
            this.lbPointImage1.Location = new Point(90, 19);
            this.lbPointImage2.AutoSize = true;
            this.lbPointImage2.Location = new Point(200, 19);
            this.lbSigma.AutoSize = true;
            this.lbSigma.Location = new Point(10, 43);
            this.lbSigma.Text = "Sigma";
            this.lbLow.AutoSize = true;
            this.lbLow.Location = new Point(10, 73);
            this.lbLow.Text = "Low";
            this.lbHigh.AutoSize = true;
            this.lbHigh.Location = new Point(10, 103);
            this.lbHigh.Text = "High";
            this.lbMin1.AutoSize = true;
            this.lbMin1.Location = new Point(10, 133);
            this.lbMin1.Text = "Min1";
            this.lbMin2.AutoSize = true;
            this.lbMin2.Location = new Point(10, 163);
            this.lbMin2.Text = "Min2";
            this.numSmoothA1.DecimalPlaces = 2;
            this.numSmoothA1.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numSmoothA1.Location = new Point(90, 40);
            this.numSmoothA1.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numSmoothA1.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numSmoothA1.Size = new Size(80, 20);
            this.numLowA1.DecimalPlaces = 2;
            this.numLowA1.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numLowA1.Location = new Point(90, 70);
            this.numLowA1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numLowA1.Size = new Size(80, 20);
            this.numHighA1.DecimalPlaces = 2;
            this.numHighA1.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHighA1.Location = new Point(90, 100);
            this.numHighA1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numHighA1.Size = new Size(80, 20);
            this.numMin1A1.Location = new Point(90, 130);
            this.numMin1A1.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numMin1A1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMin1A1.Size = new Size(80, 20);
            this.numMin2A1.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.numMin2A1.Location = new Point(90, 160);
            this.numMin2A1.Maximum = new decimal(new int[] { 15000, 0, 0, 0 });
            this.numMin2A1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMin2A1.Size = new Size(80, 20);
            this.numSmoothA2.DecimalPlaces = 2;
            this.numSmoothA2.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numSmoothA2.Location = new Point(200, 40);
            this.numSmoothA2.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numSmoothA2.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numSmoothA2.Size = new Size(80, 20);
            this.numLowA2.DecimalPlaces = 2;
            this.numLowA2.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numLowA2.Location = new Point(200, 70);
            this.numLowA2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numLowA2.Size = new Size(80, 20);
            this.numHighA2.DecimalPlaces = 2;
            this.numHighA2.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHighA2.Location = new Point(200, 100);
            this.numHighA2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numHighA2.Size = new Size(80, 20);
            this.numMin1A2.Location = new Point(200, 130);
            this.numMin1A2.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numMin1A2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMin1A2.Size = new Size(80, 20);
            this.numMin2A2.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.numMin2A2.Location = new Point(200, 160);
            this.numMin2A2.Maximum = new decimal(new int[] { 15000, 0, 0, 0 });
            this.numMin2A2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMin2A2.Size = new Size(80, 20);
            this.groupMosaicParam.Controls.Add(this.lbBorder);
            this.groupMosaicParam.Controls.Add(this.numBorder);
            this.groupMosaicParam.Controls.Add(this.lbOverlap);
            this.groupMosaicParam.Controls.Add(this.numOverlap);
            this.groupMosaicParam.Controls.Add(this.lbOffSetX);
            this.groupMosaicParam.Controls.Add(this.numOffSetX);
            this.groupMosaicParam.Controls.Add(this.lbOffSetY);
            this.groupMosaicParam.Controls.Add(this.numOffSetY);
            this.groupMosaicParam.Location = new Point(8, 362);
            this.groupMosaicParam.Size = new Size(330, 176);
            this.lbBorder.AutoSize = true;
            this.lbBorder.Location = new Point(10, 25);
            this.numBorder.Location = new Point(140, 22);
            this.numBorder.Maximum = new decimal(new int[] { 49, 0, 0, 0 });
            this.numBorder.Size = new Size(80, 20);
            this.lbOverlap.AutoSize = true;
            this.lbOverlap.Location = new Point(10, 61);
            this.numOverlap.Location = new Point(140, 58);
            this.numOverlap.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numOverlap.Size = new Size(80, 20);
            this.lbOffSetX.AutoSize = true;
            this.lbOffSetX.Location = new Point(10, 97);
            this.numOffSetX.DecimalPlaces = 4;
            this.numOffSetX.Increment = new decimal(new int[] { 1, 0, 0, 262144 });
            this.numOffSetX.Location = new Point(140, 94);
            this.numOffSetX.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numOffSetX.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
            this.numOffSetX.Size = new Size(80, 20);
            this.lbOffSetY.AutoSize = true;
            this.lbOffSetY.Location = new Point(10, 133);
            this.numOffSetY.DecimalPlaces = 4;
            this.numOffSetY.Increment = new decimal(new int[] { 1, 0, 0, 262144 });
            this.numOffSetY.Location = new Point(140, 130);
            this.numOffSetY.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numOffSetY.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
            this.numOffSetY.Size = new Size(80, 20);

            this.MosaicCali.Location = new Point(896, 630);
            this.MosaicCali.Size = new Size(168, 40);
            this.MosaicCali.Click += new EventHandler(this.MosaicCali_Click);
            this.OnekeyMosaic.Location = new Point(1074, 630);
            this.OnekeyMosaic.Size = new Size(168, 40);
            this.OnekeyMosaic.Click += new EventHandler(this.OnekeyMosaic_Click);

            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(1250, 716);
            this.Controls.Add(this.tabImages);
            this.Controls.Add(this.groupCamera);
            this.Controls.Add(this.groupGridCali);
            this.Controls.Add(this.MosaicCali);
            this.Controls.Add(this.OnekeyMosaic);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmMosaic";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.FrmMosaic_FormClosing);
            this.Load += new EventHandler(this.FrmMosaic_Load);
            this.tabImages.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.contextMenu1.ResumeLayout(false);
            this.contextMenu2.ResumeLayout(false);
            this.groupCamera.ResumeLayout(false);
            this.groupCamera.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLight)).EndInit();
            this.groupGridCali.ResumeLayout(false);
            this.groupGridCali.PerformLayout();
            this.groupGridParam.ResumeLayout(false);
            this.groupGridParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRowNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridLen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridDis)).EndInit();
            this.groupPointParam.ResumeLayout(false);
            this.groupPointParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSmoothA1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowA1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHighA1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMin1A1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMin2A1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSmoothA2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowA2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHighA2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMin1A2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMin2A2)).EndInit();
            this.groupMosaicParam.ResumeLayout(false);
            this.groupMosaicParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverlap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffSetX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffSetY)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 参数控件赋初值后再挂事件，读参数不算修改
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Only the point-extraction controls of both images are hooked. Changing the grid
            // size, border, overlap or offsets does not force new points.
            foreach (NumericUpDown num in new[] { numSmoothA1, numLowA1, numHighA1, numMin1A1, numMin2A1, numSmoothA2, numLowA2, numHighA2, numMin1A2, numMin2A2 })
            {
                num.ValueChanged += PointParam_Changed;
            }
            numLight.ValueChanged += numLight_ValueChanged;
            base.OnLoad(e);
        }
        #endregion
    }
}
