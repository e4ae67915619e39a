/*
 * Shows a camera or file image in a HALCON window, rectifies it with calibration data from the
 * work directory, and lets the user place a cross-shaped ROI that becomes a shape model used to
 * locate a cross mark. A shot starts at CamSnap_Click. When the main window posts the completion
 * message, DefWndProc fetches the image for the configured camera type, runs CalibrationImage,
 * round-trips the result through a BMP file and displays it. ho_Image is the shared current image:
 * capture, calibration and the open dialog replace it, while GetResult_Click and the save dialog
 * read it. ReadCalibrationParam runs in Load before any image is calibrated, and the world-plane
 * map is built on first use and cached in ho_Map. Requests and results go to the main window as
 * Win32 messages carrying either plain integer codes or a pointer to an unmanaged BM_Point.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.Drawing.Imaging;
using RenveBex;

using HalconDotNet;
using System.IO;
using InteractiveROI;

using MvCamCtrl.NET;

using System.Threading;

namespace LargeFormatVisionProject
{
    public partial class FrmCutLine : Form
    {


        //输出图片数据,包含图片基本数据结构
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BM_Image
        {
            /// <summary>
            /// DefWndProc reads this buffer as interleaved 8-bit BGR pixels, each row exactly
            /// width*3 bytes.
            /// </summary>
            public IntPtr pBuffer; //图像buffer
            public int width;      //图像宽度
            public int height;     //图像高度
            public int bps;        //图像格式
            public BM_ImageExt ext;//图像其他相关信。
        }
        /// <summary>
        /// Nested inside BM_Image, so its field order and sizes are part of the layout the sender's
        /// memory must match.
        /// </summary>
        public struct BM_ImageExt
        {
            public bool bCali;       //是否经过校正 
            public double xRes;      //X向分辨率 微米/像素
            public double yRes;      //Y向分辨率 微米/像素
            public BM_Point pt0;     //原点物理坐标
            public BM_Point pt1;     //原点物理坐标的对应像素坐标        
        }
        /// <summary>
        /// Two doubles packed back to back, 16 bytes. SendResult_Click copies one into unmanaged
        /// memory and passes it as the message LParam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BM_Point
        {
            public double x;
            public double y;
        }


        #region 声明
        HObject DispImage1 = new HObject();

        /// <summary>
        /// Image-to-world-plane map built by CalibrationImage and reused for every later image
        /// while bExistMapData is true.
        /// </summary>
        HObject ho_Map = new HObject();
        /// <summary>
        /// Current image shared by capture, calibration, display, template matching and file
        /// open/save.
        /// </summary>
        HObject ho_Image = new HObject();

        /// <summary>
        /// Size of the last measured image; both DefWndProc and CalibrationImage overwrite it.
        /// </summary>
        HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
        

        /// <summary>
        /// Used only for camera type 2, to turn the mosaic bitmap into an HObject.
        /// </summary>
        private RenveBex.ImageProcess MyImagePro = new RenveBex.ImageProcess();


        /// <summary>
        /// Message box wrapper. Its MsgDialogResult property is how CutLineS_Click learns which
        /// button was pressed.
        /// </summary>
        private Msg myMsg = new Msg();

        /// <summary>
        /// YM_GENERAL_EVENTS is the message this form sends to the main window; YM_COMPLETEDEVENTS
        /// is the one it handles in DefWndProc.
        /// </summary>
        const int WM_USER = 0x400;//消息发送枚举
        const int YM_GENERAL_EVENTS = (WM_USER + 0xC9);
        const int YM_COMPLETEDEVENTS = (WM_USER + 0xCA);
        /// <summary>
        /// Sent as the WParam of YM_GENERAL_EVENTS by CamSnap_Click; 544 + 0x15 gives 565.
        /// </summary>
        const int YM_STARTPHOTO_STATUS = (544 + 0x15);
        /// <summary>
        /// Compared with the WParam of an incoming YM_COMPLETEDEVENTS. When they are equal, LParam
        /// may carry a BM_Image pointer.
        /// </summary>
        const int YM_PHOTO_COMPLETED = 0x1C7;//拍照完成事件
        const int YM_CutLine_START = (544 + 0x24);//TemplatePlace 切十字
        /// <summary>
        /// Sent with an LParam pointing to a BM_Point that holds the two text box values.
        /// </summary>
        const int YM_CutLine_Result = (544 + 0x25);//TemplatePlace 切十字 返回XY坐标

        /// <summary>
        /// Created in FrmCutLine_Load and bound to viewPort1 and roiController1. Every display
        /// update goes through its clearList, addIconicVar and repaint calls.
        /// </summary>
        public InteractiveROI.HWndCtrl viewController1;//显示窗体控制对象

        /// <summary>
        /// Two overloads of the same user32 export. The int LParam form sends plain codes; the
        /// IntPtr form passes a pointer to unmanaged data.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, IntPtr lParam);

        /// <summary>
        /// Source pixels per displayed pixel, set in setViewPortPartKeepZoom.
        /// </summary>
        private double Zoomfactor;//比例系数 
        /// <summary>
        /// Mode values passed to myMsg.Show. MsgOKCancel is used where the user's choice is read
        /// afterwards.
        /// </summary>
        private const int MsgOK = 0x0;//判断参数为等于多少
        private const int MsgOKCancel = 0x1;
        private LanguageConfig MyLangConfig;
        /// <summary>
        /// Window handle that every outgoing SendMessage targets.
        /// </summary>
        private IntPtr MainIntPtr;       //主窗体句柄

        private CameraControl mCamControl;

        /// <summary>
        /// Supplies the colors, O_Thickness, C_areaWidth, C_areaHeight and C_Coordinate used below.
        /// </summary>
        private Configure MConfig;//配置文件

        /// <summary>
        /// Concatenated directly with file names (Cali.param, MosaicImage.bmp, CaliSacannerImage),
        /// so it has to end with a path separator.
        /// </summary>
        private string strWorkDirPath;
        private bool bExistCaliData;
        /// <summary>
        /// False until CalibrationImage builds ho_Map. It is reset to false when calibration
        /// throws, so the next image rebuilds the map.
        /// </summary>
        private bool bExistMapData;

        //矫正参数
        private HTuple hv_CameraParam = new HTuple();
        /// <summary>
        /// Filled by ReadCalibrationParam from every file line other than 0-13, 21 and 22.
        /// </summary>
        private HTuple hv_NFinalPose = new HTuple();
        /// <summary>
        /// Read from the file and used for the origin-pose offset, then replaced by the measured
        /// per-pixel size once the map is built.
        /// </summary>
        private HTuple hv_scaleX = new HTuple();
        private HTuple hv_scaleY = new HTuple();

        /// <summary>
        /// STA worker threads that host the open and save file dialogs.
        /// </summary>
        private Thread OpenFile;
        private Thread SaveFile;
        /// <summary>
        /// Also the base size that the mouse wheel enlarges by 1.5.
        /// </summary>
        private int dispWidth, dispHeight;//viewPort1窗体显示图像宽高（非图像本身宽高）  
        private int ImageW, ImageH;//Viewport 窗口中图像宽和高（非控件尺寸）

        /// <summary>
        /// Viewport position inside panel1 after fitting. It is the anchor when the wheel enlarges
        /// the view.
        /// </summary>
        private Point StartShow;

        /// <summary>
        /// The same instance is handed to the ROI controller and later read for midR/midC in
        /// GetResult_Click.
        /// </summary>
        InteractiveROI.ROICross RoiCross = new InteractiveROI.ROICross();
        #endregion
        /// <summary>
        /// Stores the shared objects first, because LoadLanguageText and SetBackColor read
        /// MyLangConfig and MConfig.
        /// </summary>
        public FrmCutLine(LanguageConfig LangC, IntPtr tempMainIntPtr, CameraControl MainCamControl, Configure Config, string Path)//带参数的构造函数
        {
            InitializeComponent();
            MyLangConfig = LangC;
            MainIntPtr = tempMainIntPtr;
            mCamControl = MainCamControl;
            MConfig = Config;
            strWorkDirPath = Path;
            LoadLanguageText();
            SetBackColor(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);
            myMsg.SetColor(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);
        }

        /// <summary>
        /// The window title and the CutLineS button share one text entry.
        /// </summary>
        public void LoadLanguageText()//加载语言文件
        {
            this.Text = MyLangConfig.FCutLine_Text;
            CamSnap.Text = MyLangConfig.FCal_CamSnap;
            CreateTemplate.Text = MyLangConfig.FMScannerCali_CreateTemp;
            GetResult.Text = MyLangConfig.FCutLine_GetResult;
            SendResult.Text = MyLangConfig.FCutLine_SendResult;
            groupBox1.Text = MyLangConfig.FCutLine_Result;
            CutLineS.Text = MyLangConfig.FCutLine_Text;
            清除ToolStripMenuItem.Text = MyLangConfig.FCal_ClearShow;
            打开图像ToolStripMenuItem.Text = MyLangConfig.FCal_OpenImage;
            保存图像ToolStripMenuItem.Text = MyLangConfig.FCal_SaveImage;
        }
        /// <summary>
        /// Each component must be 0-255; Color.FromArgb throws ArgumentException outside that
        /// range. Only the form and groupBox1 are recolored.
        /// </summary>
        public void SetBackColor(int ColorR, int ColorG, int ColorB)//设置控件颜色
        {
            System.Drawing.Color thisColor = Color.FromArgb(ColorR, ColorG, ColorB);

            this.BackColor = thisColor;
            groupBox1.BackColor = thisColor;

        }
        /// <summary>
        /// A missing or unreadable Cali.param only shows a message, and the form still opens.
        /// MODE_VIEW_NONE keeps clicks from panning or zooming until a mouse handler changes the
        /// mode.
        /// </summary>
        private void FrmCutLine_Load(object sender, EventArgs e)
        {
              
            bExistCaliData = ReadCalibrationParam();
            viewController1 = new HWndCtrl(this.viewPort1);
            roiController1 = new ROIController();
            viewController1.useROIController(roiController1);
            viewController1.setViewState(HWndCtrl.MODE_VIEW_NONE);
        }
        /// <summary>
        /// Handles only YM_COMPLETEDEVENTS; every other message goes to the base. A
        /// YM_COMPLETEDEVENTS whose WParam isn't YM_PHOTO_COMPLETED is dropped without reaching the
        /// base.
        /// </summary>
        protected override void DefWndProc(ref Message m)//消息传递发送
        {
            // 64-bit casts let the pointer-sized parameters be compared with the integer
            // constants.
            Int64 iWParam = (Int64)m.WParam;
            Int64 iLParam = (Int64)m.LParam;

            switch (m.Msg)
            {
                case (YM_COMPLETEDEVENTS):
                    {

                        if (YM_PHOTO_COMPLETED == iWParam)
                        {
                            // Camera type 0: LParam points to a BM_Image in the sender's memory,
                            // read during this synchronous dispatch.
                            if (mCamControl.nCameraType == 0)
                            {
                                BM_Image sBmImage = (BM_Image)Marshal.PtrToStructure(m.LParam, typeof(BM_Image));
                                int width = sBmImage.width;
                                int height = sBmImage.height;
                                Bitmap bmp = new Bitmap(width, height, width * 3, System.Drawing.Imaging.PixelFormat.Format24bppRgb, sBmImage.pBuffer);

                                ho_Image.Dispose();
                                HOperatorSet.GenImageInterleaved(out ho_Image, sBmImage.pBuffer, "bgr", width, height, 0, "byte", 0, 0, 0, 0, -1, 0);//libgdiplus读24位Scan0缓冲时按32位解析，故直接从缓冲生成图像
                            }
                            else if (mCamControl.nCameraType == 1 || mCamControl.nCameraType == 3)
                            {
                                // Types 1 and 3: the camera control's image object is assigned by
                                // reference, so both fields refer to the same HObject.
                                ho_Image.Dispose();
                                ho_Image = mCamControl.ho_Image;
                            }
                            else if (mCamControl.nCameraType == 2)
                            {
                                // Type 2 loads MosaicImage.bmp from the work directory and
                                // converts it to an HObject.
                                Bitmap bmp = new Bitmap(strWorkDirPath + "MosaicImage.bmp");
                                ho_Image.Dispose();
                                MyImagePro.Bitmap2HObjectBpp24S(bmp, out ho_Image);
                                bmp.Dispose();
                            }

                            // Rectifies ho_Image in place, and on first use also builds ho_Map.
                            CalibrationImage();

                            // WriteImage adds the .bmp extension itself, which is why the
                            // read-back uses CaliSacannerImage.bmp. The reloaded file is what gets
                            // displayed.
                            HOperatorSet.WriteImage(ho_Image, "bmp", 0, this.strWorkDirPath + "CaliSacannerImage");
                            System.Threading.Thread.Sleep(100);
                            HOperatorSet.ReadImage(out ho_Image, this.strWorkDirPath + "CaliSacannerImage.bmp");
                            HImage dho_Image = new HImage(ho_Image);

                            // ImageW and ImageH take the rectified size; a nonzero ImageW also
                            // enables mouse-wheel zoom.
                            HOperatorSet.GetImageSize(this.ho_Image, out hv_Width, out hv_Height);
                            ImageW = hv_Width;
                            ImageH = hv_Height;
                            setViewPortPartKeepZoom(hv_Width, hv_Height);

                            viewController1.clearList();
                            viewController1.addIconicVar(dho_Image);
                            viewController1.repaint();

                            GC.Collect();
                        }
                        break;
                    }
                default:
                    {
                        base.DefWndProc(ref m);
                        break;
                    }
            }
        }
        public bool ReadCalibrationParam()
        {
            try
            {
                string path = strWorkDirPath;//+ "\\"
                path = path + "Cali.param";

                if (File.Exists(path))
                {
                    System.IO.StreamReader sr = new System.IO.StreamReader(path, Encoding.Default);
                    string line;
                    int i = 0;

                    // Tuples are reset so a second read doesn't append to earlier values. With
                    // fewer than 22 lines, hv_scaleX stays null.
                    hv_CameraParam = null;
                    hv_CameraParam = new HTuple();
                    hv_NFinalPose = null;
                    hv_NFinalPose = new HTuple();
                    hv_scaleX = null;
                    hv_scaleX = null;
                    hv_scaleY = new HTuple();

                    hv_scaleY = new HTuple();

                    while ((line = sr.ReadLine()) != null)
                    {
                        HTuple hv_temp = null;
                        if (i < 14)
                        {
                            HOperatorSet.TupleNumber(line, out hv_temp);
                            hv_CameraParam.Append(hv_temp);
                        }
                        else if (i == 21)
                        {
                            HOperatorSet.TupleNumber(line, out hv_temp);
                            hv_scaleX = hv_temp;
                        }
                        else if (i == 22)
                        {
                            HOperatorSet.TupleNumber(line, out hv_temp);
                            hv_scaleY = hv_temp;
                        }
                        else
                        {
                            HOperatorSet.TupleNumber(line, out hv_temp);
                            hv_NFinalPose.Append(hv_temp);
                        }
                        i++;
                    }
                    sr.Close();
                    sr.Dispose();
                    return true;
                }
                else
                {
                    myMsg.Show(MyLangConfig.FMain_CalDataErr, MsgOK, "OK", "Cancel");
                    return false;
                }
            }
            catch
            {
                myMsg.Show(MyLangConfig.FMain_ReadCalDataErr, MsgOK, "OK", "Cancel");
                return false;
            }
        }
        /// <summary>
        /// Works in two phases. With no cached map, it first builds one from the calibration. Every
        /// call then maps ho_Image through the map and stretches rows so both axes share the X
        /// scale. Returns false after showing and logging an error.
        /// </summary>
        public bool CalibrationImage()//标定图形
        {
            try
            {
                if (this.bExistMapData == false)
                {
                    //获取标定Map


                    HTuple hv_WorldPoseArea = null;
                    HTuple quality = null;
                    HTuple hv_ColumnImage = null;
                    HTuple hv_RowImage = null;

                    double thickness = Convert.ToDouble(MConfig.O_Thickness);

                    HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);


                    // Shifts the calibrated pose along z by -O_Thickness / hv_scaleX / 1000. This
                    // uses the scaleX read from the file, because that value is only reassigned
                    // further down.
                    HOperatorSet.SetOriginPose(this.hv_NFinalPose, 0, 0,
                        (-thickness) / (this.hv_scaleX) / 1000.0, out hv_WorldPoseArea);
                    // Converts three image points to world coordinates in metres: the centre (H/2,
                    // W/2), one column right and one row down. Integer division applies, so
                    // 1000x800 gives (400,500), (400,501) and (401,500). quality receives the
                    // first world coordinate and hv_ColumnImage the second.
                    HOperatorSet.ImagePointsToWorldPlane(this.hv_CameraParam, hv_WorldPoseArea,
                        (((hv_Height / 2).TupleConcat(hv_Height / 2)).TupleConcat(hv_Height / 2 + 1)),
                        (((hv_Width / 2).TupleConcat(hv_Width / 2 + 1))).TupleConcat(hv_Width / 2),
                        "m", out quality, out hv_ColumnImage);
                    // Distances from the centre to the column neighbour (element 0) and to the row
                    // neighbour (element 1) give the world size of one pixel in each direction.
                    HOperatorSet.DistancePp(quality.TupleSelect(0).TupleConcat(quality.TupleSelect(0)),
                        hv_ColumnImage.TupleSelect(0).TupleConcat(hv_ColumnImage.TupleSelect(0)),
                        quality.TupleSelect(1).TupleConcat(quality.TupleSelect(2)),
                        hv_ColumnImage.TupleSelect(1).TupleConcat(hv_ColumnImage.TupleSelect(2)),
                        out hv_RowImage);

                    HOperatorSet.DistancePp(quality.TupleSelect(0).TupleConcat(quality.TupleSelect(0)),
                        hv_ColumnImage.TupleSelect(0).TupleConcat(hv_ColumnImage.TupleSelect(0)),
                        quality.TupleSelect(1).TupleConcat(quality.TupleSelect(2)),
                        hv_ColumnImage.TupleSelect(1).TupleConcat(hv_ColumnImage.TupleSelect(2)),
                        out hv_RowImage);
                    // Metres times 1000. For example, 0.00005 m becomes 0.05, so a C_areaWidth of
                    // 500 gives a map 10000 pixels wide.
                    this.hv_scaleX = hv_RowImage.TupleSelect(0) * 1000;
                    this.hv_scaleY = hv_RowImage.TupleSelect(1) * 1000; //与X相同计算方式但是gk图大小不同以XScale为例确保XY特征一致

                    ho_Map.Dispose();
                    // Output pixel size is hv_scaleX/1000 metres in both directions, so the map's
                    // pixels are square at the X scale.
                    HOperatorSet.GenImageToWorldPlaneMap(out ho_Map, this.hv_CameraParam,
                        hv_WorldPoseArea, hv_Width, hv_Height, MConfig.C_areaWidth / (this.hv_scaleX), ((new HTuple(MConfig.C_areaHeight)) / (this.hv_scaleY)),
                        hv_scaleX / 1000, new HTuple("bilinear"));
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    //0 左下 1右下 2 右上 3左上
                    HObject ho_tmp = new HObject();
                    {
                        // Value 1 leaves the map as is, 0 mirrors rows, 2 mirrors columns and 3
                        // mirrors both. Any other value also leaves it unchanged.
                        if (MConfig.C_Coordinate == 0)
                        {
                            ho_tmp.Dispose();
                            // The map is copied so the original can be disposed before MirrorImage
                            // writes its result back into ho_Map.
                            HOperatorSet.CopyObj(this.ho_Map, out ho_tmp, 1, 1);
                            this.ho_Map.Dispose();
                            HOperatorSet.MirrorImage(ho_tmp, out this.ho_Map, "row");
                        }
                        else if (MConfig.C_Coordinate == 1)
                        {
                        }
                        else if (MConfig.C_Coordinate == 2)
                        {
                            ho_tmp.Dispose();
                            HOperatorSet.CopyObj(this.ho_Map, out ho_tmp, 1, 1);
                            this.ho_Map.Dispose();
                            HOperatorSet.MirrorImage(ho_tmp, out this.ho_Map, "column");
                        }
                        else if (MConfig.C_Coordinate == 3)
                        {
                            // Case 3 mirrors into ho_tmp first, so the second mirror already has a
                            // separate source and needs no copy.
                            ho_tmp.Dispose();
                            HOperatorSet.MirrorImage(this.ho_Map, out ho_tmp, "row");
                            this.ho_Map.Dispose();
                            HOperatorSet.MirrorImage(ho_tmp, out this.ho_Map, "column");
                        }
                    }
                    ho_tmp.Dispose();

                    this.bExistMapData = true;
                    Logger.Instance.WriteLog("重新获取标定Map成功！");

                }
                // From here the steps run on every call, whether the map was just built or was
                // cached.
                HObject ho_MappedImage = new HObject();
                ho_MappedImage.Dispose();
                HOperatorSet.MapImage(ho_Image, ho_Map, out ho_MappedImage);

                this.ho_Image.Dispose();
                // Height factor is scaleX/scaleY; for example 0.05/0.04 = 1.25 stretches rows by
                // 25% and leaves the width untouched.
                HOperatorSet.ZoomImageFactor(ho_MappedImage, out this.ho_Image, 1, this.hv_scaleX / this.hv_scaleY, "bilinear");

                ho_MappedImage.Dispose();
                Logger.Instance.WriteLog("标定图片成功！");
                return true;
            }
            catch (Exception ex)
            {
                // Dropping the map and clearing the flag makes the next call rebuild from the
                // calibration data.
                ho_Map.Dispose();
                this.bExistMapData = false;
                myMsg.Show(MyLangConfig.FMain_CalDataErr, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton,
                    MyLangConfig.FMsg_FrmErr);
                Logger.Instance.WriteException(ex, MyLangConfig.FMain_CalDataErr);
                return false;
            }
        }
        /// <summary>
        /// One Click handler serves all three context-menu items, and the sender's Name picks the
        /// action. Renaming an item in the designer therefore breaks its branch.
        /// </summary>
        private void 清除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem temp = (ToolStripMenuItem)sender;
                if (temp.Name == "清除ToolStripMenuItem")
                {
                    viewController1.clearList();
                    viewController1.repaint();
                }
           else if (temp.Name == "打开图像ToolStripMenuItem")
                {
                    // File dialogs need an STA thread; running them on a new one leaves the UI
                    // thread free while the dialog is open.
                    OpenFile = new Thread(OpenFileDia);
                    OpenFile.ApartmentState = ApartmentState.STA;
                    OpenFile.Start();
                }
                else if (temp.Name == "保存图像ToolStripMenuItem")
                {
                    SaveFile = new Thread(SaveFileDia);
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
        /// Only the dialog runs on the worker thread. Invoke marshals the image swap and display to
        /// the UI thread.
        /// </summary>
        private void OpenFileDia()
        {
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog
                {
                    Filter = @"(*.bmp; *.png; *.jpg;*.jpeg; *.tif)|*.bmp; *.png; *.jpg;*.jpeg; *.tif",
                    RestoreDirectory = true,
                    FilterIndex = 1
                };
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {                          
                    string fileName = openFileDialog1.FileName;
                    this.Invoke((MethodInvoker)delegate
                    {
                        viewController1.clearList();
                        this.ho_Image.Dispose();
                        // The HImage constructor reads the file. A read failure throws inside
                        // Invoke, which rethrows it here, so the open-failed message is shown.
                        HImage temp = new HImage(fileName);
                        this.ho_Image = temp;
                        HTuple wide, high;
                        HOperatorSet.GetImageSize(this.ho_Image, out wide, out high);
                        ImageW = wide;
                        ImageH = high;
                        setViewPortPartKeepZoom(wide, high);
                        viewController1.addIconicVar(this.ho_Image);
                        viewController1.repaint();
                    });
                }
            }
            catch (Exception)
            {
                myMsg.Show(MyLangConfig.FCal_OpenPictureFailed, MsgOK, MyLangConfig.FMsg_OKButton,
                    MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
        }

        /// <summary>
        /// Writes the current ho_Image as BMP directly from the worker thread, without Invoke.
        /// </summary>
        private void SaveFileDia()
        {
            try
            {
                string filepath = "patras";

                SaveFileDialog saveFileDialog1 = new SaveFileDialog
                {
                    Filter = @"(*.bmp)|*.bmp",
                    RestoreDirectory = true,
                    FilterIndex = 1
                };
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    filepath = saveFileDialog1.FileName;
                    HOperatorSet.WriteImage(this.ho_Image, "bmp", 0, filepath);

                }
            }
            catch (Exception)
            { myMsg.Show(MyLangConfig.FCal_SavePictureFailed, MsgOK, MyLangConfig.FMsg_OKButton,
                MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
        }
        /// <summary>
        /// Fits viewPort1 inside panel1 while keeping the aspect ratio: the limiting side fills the
        /// panel and the other side shrinks. With the 856x601 panel, a 1712x600 image has ratio
        /// 2.85 ≥ 1.42, so dispWidth is 856, Zoomfactor 2 and dispHeight 300.
        /// </summary>
        private void setViewPortPartKeepZoom(int picwidth, int picheight)
        {
            HWindowControl viewPort = viewPort1;//获取新图像显示窗体

            double imageScale1 = ((double)picwidth) / ((double)picheight);//图像原始宽高比
            double imageScale2 = ((double)this.panel1.Width) / ((double)this.panel1.Height);//控件宽高比
            int panelWidth = this.panel1.Width;//控件宽
            int panelHeight = this.panel1.Height;//控件高
            if (imageScale1 >= imageScale2)//图像宽高比大于等于控件宽高比
            {
                dispWidth = panel1.Width;
                Zoomfactor = 1.0 * picwidth / dispWidth;//得出当前缩放系数
                dispHeight = (int)(1.0 * picheight / Zoomfactor);
            }
            if (imageScale1 < imageScale2)//图像宽高比小于控件宽高比
            {
                dispHeight = panel1.Height;
                Zoomfactor = 1.0 * picheight / dispHeight;
                dispWidth = (int)(1.0 * picwidth / Zoomfactor);

            }
            viewPort.WindowSize = new Size(dispWidth, dispHeight);//长宽，影响缩放比
            Point viewPortLocation = panel1.Location;

            // Positions are within panel1. Continuing the example, the width fills, so StartShow =
            // (8-8, (601-300)/2) = (0, 150). A 600x1200 image instead gets 300x601 and StartShow =
            // ((856-300)/2-8, 8) = (270, 8).
            if (dispWidth >= panel1.Width)
            {
                StartShow.X = viewPortLocation.X - 8;
                StartShow.Y = (panel1.Height - dispHeight) / 2;
            }
            else
            {
                StartShow.X = (panel1.Width - dispWidth) / 2 - 8;
                StartShow.Y = viewPortLocation.Y;
            }
            viewPort.Location = StartShow;
        }

        /// <summary>
        /// A left press switches the controller to move mode, which lasts until another handler
        /// changes the mode.
        /// </summary>
        private void viewPort1_HMouseDown(object sender, HMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                viewController1.setViewState(HWndCtrl.MODE_VIEW_MOVE);
            }
        }

        /// <summary>
        /// A middle release returns to MODE_VIEW_NONE and resets the window, undoing pans and
        /// zooms.
        /// </summary>
        private void viewPort1_HMouseUp(object sender, HMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                viewController1.setViewState(HWndCtrl.MODE_VIEW_NONE);
                viewController1.resetWindow();//复位
                viewController1.repaint();//重新显示
            }
        }

        /// <summary>
        /// Ignored until an image has set ImageW. Scrolling up sets the control to 1.5 times the
        /// fitted size, centred on StartShow: 856x300 becomes 1284x450 at (-214, 75). Because it
        /// scales dispWidth/dispHeight rather than the current size, further scrolls don't enlarge
        /// it more. Either direction switches to zoom mode.
        /// </summary>
        private void viewPort1_HMouseWheel(object sender, HMouseEventArgs e)
        {
            if (ImageW != 0)
            {
                if (e.Delta > 0)
                {
                    viewPort1.WindowSize = new Size((int)(dispWidth * 1.5), (int)(dispHeight * 1.5));
                    int tempLocation_X = (int)(StartShow.X - (dispWidth * 1.5 - dispWidth) / 2);
                    int tempLocation_Y = (int)(StartShow.Y - (dispHeight * 1.5 - dispHeight) / 2);
                    viewPort1.Location = new Point(tempLocation_X, tempLocation_Y);
                }
                viewController1.setViewState(HWndCtrl.MODE_VIEW_ZOOM);
                
            }
        }
        #region  "切十字和绘图"
        /// <summary>
        /// MsgDialogResult is preset to Cancel so that closing the box any other way counts as a
        /// refusal. It is reset after OK so a stale result can't trigger the next click.
        /// </summary>
        private void CutLineS_Click(object sender, EventArgs e)
        {
            myMsg.MsgDialogResult = DialogResult.Cancel;
            myMsg.Show(MyLangConfig.FCutLine_WhetherCut, MsgOKCancel, MyLangConfig.FMsg_OKButton,
                MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
            if (myMsg.MsgDialogResult == DialogResult.OK)
            {
                myMsg.MsgDialogResult = DialogResult.Cancel;

                // The main window receives only the start code, with no coordinates.
                SendMessage((int)MainIntPtr, YM_GENERAL_EVENTS, YM_CutLine_START, 0);
            }
        }

        /// <summary>
        /// Hands RoiCross to the ROI controller so the user can draw the cross over the mark that
        /// becomes the template.
        /// </summary>
        private void CreateTemplate_Click(object sender, EventArgs e)
        {
            roiController1.setROIShape(RoiCross);
        }


        /// <summary>
        /// Tells the main window a shot is starting, then triggers the grab. The image is taken in
        /// when YM_COMPLETEDEVENTS arrives with YM_PHOTO_COMPLETED.
        /// </summary>
        private void CamSnap_Click(object sender, EventArgs e)
        {
            //拍照
            SendMessage((int)MainIntPtr, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, 0);
            mCamControl.GrapPicture();
        }
        /// <summary>
        /// Builds a shape model from a 101x101 box (±50 pixels, inclusive) around the cross ROI's
        /// centre. It then searches the whole grey image for the single best instance at any
        /// rotation from -0.39 to 6.29 rad, with a minimum score of 0.5.
        /// </summary>
        private void GetResult_Click(object sender, EventArgs e)
        {
            // Clearing ROIList removes the drawn cross from the display, but RoiCross keeps its
            // midR/midC for the template box.
            roiController1.ROIList.Clear();
            viewController1.clearList();
            viewController1.addIconicVar(this.ho_Image);

            HObject ho_GreyImage, ho_DetectRegion, ho_ReducedImage;
            HTuple hv_ModelID = null;
            HTuple hv_Row1 = null, hv_Column1 = null, hv_Angle = null, hv_Score = null;

            HOperatorSet.GenEmptyObj(out ho_GreyImage);
            HOperatorSet.GenEmptyObj(out ho_DetectRegion);
            HOperatorSet.GenEmptyObj(out ho_ReducedImage);
            try
            {
                HOperatorSet.Rgb1ToGray(ho_Image, out ho_GreyImage);
                ho_DetectRegion.Dispose();
                HOperatorSet.GenRectangle1(out ho_DetectRegion,
                    RoiCross.midR - 50, RoiCross.midC - 50,
                    RoiCross.midR + 50, RoiCross.midC + 50);
                        
                ho_ReducedImage.Dispose();
                HOperatorSet.ReduceDomain(ho_GreyImage, ho_DetectRegion, out ho_ReducedImage);
              
                HOperatorSet.CreateShapeModel(ho_ReducedImage, "auto", -0.39, 6.29, "auto",
                    "auto", "use_polarity", "auto", "auto", out hv_ModelID);
                HOperatorSet.FindShapeModel(ho_GreyImage, hv_ModelID, -0.39, 6.29,
                    0.5, 1, 0.5, "least_squares", 0, 0.9, out hv_Row1, out hv_Column1, out hv_Angle,
                    out hv_Score);

                HObject ho_Cross = new HObject();
                ho_Cross.Dispose(); 
                HOperatorSet.GenCrossContourXld(out ho_Cross, hv_Row1, hv_Column1, 100, hv_Angle);
                HXLD dho_Cross = new HXLD(ho_Cross);
                ho_Cross.Dispose();

                // .D reads the first element. When nothing reaches score 0.5 the tuples are empty,
                // the access throws, and the match-failed message is shown. The values are the
                // pixel column and row in the rectified image.
                texXCor.Text = hv_Column1.D.ToString();
                texYCor.Text = hv_Row1.D.ToString();
               
                viewController1.addIconicVar(dho_Cross);           
                viewController1.repaint();

            }
            catch (Exception)
            { myMsg.Show(MyLangConfig.FMatchSet_MatchlFailed, MsgOK, "OK", "Cancel"); }
               
      

            // The temporary objects are disposed whether matching succeeded or not, since the
            // catch doesn't return.
            ho_GreyImage.Dispose();
            ho_DetectRegion.Dispose();
            ho_ReducedImage.Dispose();
      

        }

        #endregion

        //切十字结果发送
        private void SendResult_Click(object sender, EventArgs e)
        {
            BM_Point SData = new BM_Point();
            SData.x = Convert.ToDouble(this.texXCor.Text);
            SData.y = Convert.ToDouble(this.texYCor.Text);

            // Allocates a 16-byte unmanaged block for the two packed doubles. SendMessage returns
            // only after the target window has handled the message, so freeing the block right
            // after ends the pointer's use.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BM_Point)));
            Marshal.StructureToPtr(SData, data, false);
            SendMessage((int)MainIntPtr, YM_GENERAL_EVENTS, YM_CutLine_Result, data);
            Marshal.FreeHGlobal(data);
        }

     
    }
}
