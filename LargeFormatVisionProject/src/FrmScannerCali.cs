/*
 * Calibrates a large-format scanner from a grid image. An image arriving by camera message or from
 * a file is rectified onto a metric plane, the grid crosses are found with a shape model, and each
 * cross's signed distance from the fitted centre row and centre column is written to
 * ScannerCaliDataX.txt and ScannerCaliDataY.txt. The constructor reads Cali.param, and DefWndProc
 * runs CalibrationImage on each photo; CalibrationImage caches ho_Map behind bExistMapData and
 * sets hv_scaleX and hv_scaleY. BtnCorrection_Click fills the ROI list with crosses, right-click
 * and Delete edit that list, and Calculate_Click turns it into the files using those scales.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HalconDotNet;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using InteractiveROI;
using System.Threading;


namespace LargeFormatVisionProject
{
    public partial class FrmScannerCali : Form
    {
        /// <summary>
        /// Builds only the controls; MConfig, MyLangConfig, mCamControl and the window handles stay
        /// unset, although Load and the handlers read them.
        /// </summary>
        public FrmScannerCali()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Order matters here: MyLangConfig must be stored before LoadLanguageText, MConfig before
        /// the colour calls, and strWorkDirPath before ReadCalibrationParam, which builds its file
        /// path from it. The ref parameters are only read and never reassigned.
        /// </summary>
        public FrmScannerCali(ref Configure AllConfig, ref LanguageConfig MainMyLangConfig, IntPtr MosaicProgres, String Path, IntPtr tempMainIntPtr, CameraControl MainCamControl)
        {
            InitializeComponent();
            MConfig = AllConfig;
            strWorkDirPath = Path;          
            MainIntPtr = tempMainIntPtr;
            MyLangConfig = MainMyLangConfig;
            mCamControl = MainCamControl;
            LoadLanguageText();
            SetBackColor(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);
            myMsg.SetColor(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);
            MosaicProgressHandle = MosaicProgres;
            // Runs last because it needs strWorkDirPath; when Cali.param is missing it shows a
            // message box while the form is still being constructed and leaves hv_CameraParam
            // unset.
            bExistCaliData = ReadCalibrationParam();
        }
  
        #region 消息定义

        private const int WM_USER = 0x0400;
        /// <summary>
        /// Custom message ids are offset from WM_USER (0x0400 = 1024), so YM_GENERAL_EVENTS is 1225
        /// and YM_COMPLETEDEVENTS is 1226.
        /// </summary>
        private const int YM_GENERAL_EVENTS = WM_USER + 201;
        private const int YM_COMPLETEDEVENTS = WM_USER + 202;
        /// <summary>
        /// The codes used in this class travel as wParam: YM_PHOTO_COMPLETED is compared with the
        /// wParam of YM_COMPLETEDEVENTS, and YM_STARTPHOTO_STATUS and YM_SCANNER_CALI_START go to
        /// the main window inside YM_GENERAL_EVENTS.
        /// </summary>
        private const int YM_PHOTO_COMPLETED = 455;
        private const int YM_CALIBRATION_COMPLETED = 462;
        private const int YM_CALIBRATIONDLG_CLOSED = 456;
        private const int YM_MATCH_COMPLETED = 457;
        private const int YM_CONTOURS_COMPLETED = 458;
        private const int YM_MAXCONTOURS_COMPLETED = 460;
        private const int YM_LOADTEMPLATE_COMPLETED = 461;
        private const int YM_GETTEMPLATE_COMPLETED = 463;
        private const int YM_DLG_CLOSED = 464;
        private const int YM_AUTOMATCH_COMPLETED = 465;
        private const int YM_AUTOCONTOURS_COMPLETED = 466;
        private const int YM_CLEARTEMPLATE_COMPLETED = 478;
        private const int YM_STARTPHOTO_STATUS = 565;

        /// <summary>
        /// Sent to the main window by CurtGrid_Click after the user confirms.
        /// </summary>
        private const int YM_SCANNER_CALI_START = 600;
        #endregion

        #region 变量定义
        /// <summary>
        /// Display layout computed by setViewPortPartKeepZoom: StartShow is the view control's
        /// top-left corner, dispWidth and dispHeight its fitted size, and Zoomfactor the number of
        /// image pixels per screen pixel; the wheel handler enlarges from these values.
        /// </summary>
        private Point StartShow;
        private int dispWidth, dispHeight;
        /// <summary>
        /// Size of the image last shown; both stay 0 until an image is displayed, and the wheel
        /// handler uses that to ignore zooming with no image.
        /// </summary>
        private int ImageW, ImageH;
        private double Zoomfactor;
        private Configure MConfig;
        private LanguageConfig MyLangConfig;
        /// <summary>
        /// Used only to convert the mosaic bitmap for camera type 2.
        /// </summary>
        private RenveBex.ImageProcess MyImagePro = new RenveBex.ImageProcess();

        private CameraControl mCamControl;

        /// <summary>
        /// Rectification map built by CalibrationImage for one input image size and reused while
        /// bExistMapData is true; mirroring is applied to the map itself.
        /// </summary>
        private HObject ho_Map = new HObject();
        /// <summary>
        /// Current working image: camera messages and the open dialog replace it, CalibrationImage
        /// transforms it in place, and the grid search, the save dialog and the close handler use
        /// it.
        /// </summary>
        private HObject ho_Image = new HObject();
        /// <summary>
        /// Camera parameters and pose parsed from Cali.param by ReadCalibrationParam and passed to
        /// ImagePointsToWorldPlane and GenImageToWorldPlaneMap in CalibrationImage.
        /// </summary>
        private HTuple hv_CameraParam;
        private HTuple hv_NFinalPose;
        /// <summary>
        /// Image size, refreshed each time an image is measured; CalibrationImage builds the map
        /// for this size.
        /// </summary>
        private HTuple hv_Width = new HTuple();
        private HTuple hv_Height = new HTuple();
        /// <summary>
        /// Millimetres per pixel step along x and y. They are first read from Cali.param and
        /// replaced each time CalibrationImage builds a map; Calculate_Click multiplies pixel
        /// distances by them.
        /// </summary>
        private HTuple hv_scaleX;
        private HTuple hv_scaleY;
        private IntPtr MainIntPtr;
        private string strWorkDirPath;
        /// <summary>
        /// Threads that host the file dialogs; a new one is created for every open or save request.
        /// </summary>
        private Thread OpenFile;
        private Thread SaveFile;
        /// <summary>
        /// Window that receives WM_TakePicture when a photo is requested.
        /// </summary>
        IntPtr MosaicProgressHandle = IntPtr.Zero;

        /// <summary>
        /// Button modes passed to myMsg.Show: a single OK button, or OK plus Cancel.
        /// </summary>
        const int MsgOK = 0;
        const int MsgOKCancel = 1;
        Msg myMsg = new Msg();
        /// <summary>
        /// Sent to MosaicProgressHandle as message WM_TakePicture with WM_TakePic_Mosaic as wParam.
        /// </summary>
        const int WM_TakePicture = 605;
        const int WM_TakePic_Mosaic = 609;

        private ROIRectangle1 CountourRect = new ROIRectangle1();
        /// <summary>
        /// Template marker placed through CreateTemplate_Click; its midR and midC centre the square
        /// template cut out in BtnCorrection_Click.
        /// </summary>
        private ROICross RoiCross = new ROICross();
        /// <summary>
        /// Created and bound together in Load, so every handler that touches them assumes Load has
        /// run.
        /// </summary>
        public HWndCtrl viewController1;
        public ROIController roiController1;
        private bool bExistCaliData = false;
        /// <summary>
        /// Cache flag for ho_Map. It becomes true after a successful build and is cleared by mirror
        /// changes, by key presses in the area boxes and by any CalibrationImage failure, so the
        /// next photo rebuilds the map.
        /// </summary>
        private bool bExistMapData = false;

        /// <summary>
        /// Undistortion map and its parameters, built by ReadDistortionCalParam from parameters.dat
        /// and pose.dat; DefWndProc applies the map to each photo while C_EnabledCailb is set.
        /// </summary>
        private HObject ho_Map_Distortion = new HObject();
        private HTuple hv_CamParam_Distortion;
        private HTuple hv_CamPose_Distortion;

        /// <summary>
        /// Search region shown while cbRoiRegion is checked; its row1, col1, row2 and col2 limit
        /// the grid search in BtnCorrection_Click.
        /// </summary>
        private ROIRectangle1 RoiRect = new ROIRectangle1();
        #endregion

        /// <summary>
        /// Pack = 1 removes padding, so field order and sizes must match the native sender byte for
        /// byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BM_Point
        {
            public double x;
            public double y;
        }

        /// <summary>
        /// bCali is marshalled by default as a 4-byte Win32 BOOL, so it takes four bytes of the
        /// packed layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BM_ImageExt
        {
            public bool bCali;
            public double xRes;
            public double yRes;
            public BM_Point pt0;
            public BM_Point pt1;
        }

        /// <summary>
        /// Read from lParam in DefWndProc for camera type 0; pBuffer is handed to
        /// GenImageInterleaved as width×height pixels of interleaved BGR bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BM_Image
        {
            public IntPtr pBuffer;
            public int width;
            public int height;
            public int bps;
            public BM_ImageExt ext;
        }

        [DllImport("CameraControl.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int takePicture();

        /// <summary>
        /// The two overloads differ only in how the handle is passed. SendMessage is synchronous
        /// and returns after the receiving window has processed the message.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        
        /// <summary>
        /// Binds the view and ROI controllers to viewPort1, fills both combo boxes, optionally
        /// builds the distortion map, and then restores the saved settings.
        /// </summary>
        private void FrmScannerCali_Load(object sender, EventArgs e)
        {
            viewController1 = new HWndCtrl(viewPort1);                  //根据需求初始化相应的窗口控制器
            roiController1 = new ROIController();        //实例ROIController类进行交互绘图处理
            
            viewController1.useROIController(roiController1);
            
            // Starts in the no-view-action state so mouse actions edit crosses; holding the middle
            // button switches to moving for the duration of the drag.
            viewController1.setViewState(HWndCtrl.MODE_VIEW_NONE);
            // Item order is relied on elsewhere: the switches in BtnCorrection_Click and
            // Calculate_Click map indexes 0 to 4 onto 3, 5, 9, 17 and 33, and SaveParam stores the
            // index, not the text.
            GridCombox.Items.Add("3×3");
            GridCombox.Items.Add("5×5");
            GridCombox.Items.Add("9×9");
            GridCombox.Items.Add("17×17");
            GridCombox.Items.Add("33×33");            
            GridCombox.SelectedIndex = 0;

            // CalibrationImage rotates by SelectedIndex × 90 degrees, so index 3 gives 270 and
            // index 0 skips the rotation.
            AngleCombox.Items.Add("0");
            AngleCombox.Items.Add("90");
            AngleCombox.Items.Add("180");
            AngleCombox.Items.Add("270");
            AngleCombox.SelectedIndex = 0;

            // The map is built only when distortion correction is enabled, which is the same flag
            // DefWndProc checks before applying it.
            if (MConfig.C_EnabledCailb)
            {
                ReadDistortionCalParam();
            }
            // Runs after the items exist because it sets SelectedIndex; a stored index outside 0
            // to 4 for the grid or 0 to 3 for the angle throws ArgumentOutOfRangeException.
            ReadParam();
        }



        /// <summary>
        /// 设置窗口颜色
        /// </summary>
        public void SetBackColor(int ColorR, int ColorG, int ColorB)
        {
            // FromArgb throws ArgumentException when any component lies outside 0 to 255.
            System.Drawing.Color BackCol = System.Drawing.Color.FromArgb(ColorR, ColorG, ColorB);
            this.BackColor = BackCol;
        }


        /// <summary>
        /// Builds ho_Map_Distortion, which undistorts a photo onto a plane at roughly its own pixel
        /// size. The two files are opened by relative name, so they are looked up in the process's
        /// current directory, not in strWorkDirPath. Any HALCON error shows a message and returns
        /// false.
        /// </summary>
        public bool ReadDistortionCalParam()
        {
            try
            {
                HOperatorSet.ReadCamPar("parameters.dat", out hv_CamParam_Distortion);
                HOperatorSet.ReadPose("pose.dat", out hv_CamPose_Distortion);

                // Tuple elements 10 and 11 become the map's input and output width and height, so
                // the output image keeps the input size.
                HTuple hv_sizeX = hv_CamParam_Distortion[10];         //图像最大列坐标           
                HTuple hv_sizeY = hv_CamParam_Distortion[11];         //图像最大行坐标
                HTuple hv_cenW = null;
                HTuple hv_cenH = null;
                HTuple hv_Max_Width = null;
                // Element 5 of a HALCON pose is the rotation about the z axis. Zeroing it keeps
                // the world axes parallel to the image axes, so the map does not turn the picture.
                hv_CamPose_Distortion[5] = 0;
                // Image point (0,0) is projected onto the plane and the pose origin is moved
                // there, so the map's first output pixel corresponds to the image's top-left
                // corner.
                HOperatorSet.ImagePointsToWorldPlane(hv_CamParam_Distortion, hv_CamPose_Distortion, 0, 0,
                      "m", out hv_cenW, out hv_cenH);
                HOperatorSet.SetOriginPose(hv_CamPose_Distortion, hv_cenW, hv_cenH, 0, out hv_CamPose_Distortion);


                HTuple objmatrixX = null;
                HTuple objmatrixY = null;
                HTuple distMatrix = null;

                // Projects the centre pixel and its right and lower neighbours, using integer
                // halves. With a size of 2448 by 2048 these are row/column (1024,1224),
                // (1024,1225) and (1025,1224).
                HOperatorSet.ImagePointsToWorldPlane(hv_CamParam_Distortion, hv_CamPose_Distortion,
                      (hv_sizeY / 2).TupleConcat(hv_sizeY / 2).TupleConcat(hv_sizeY / 2 + 1), (hv_sizeX / 2).TupleConcat(hv_sizeX / 2 + 1).TupleConcat(hv_sizeX / 2), "m",
                      out objmatrixX, out objmatrixY);

                // Yields two distances: centre to right neighbour and centre to lower neighbour,
                // which is the metric length of one pixel step in each direction.
                HOperatorSet.DistancePp(objmatrixX.TupleSelect(0).TupleConcat(objmatrixX.TupleSelect(0)),//(起点横坐标与最后一个那点横坐标）连接成元组；
                    objmatrixY.TupleSelect(0).TupleConcat(objmatrixY.TupleSelect(0)),
                    objmatrixX.TupleSelect(1).TupleConcat(objmatrixX.TupleSelect(2)),
                    objmatrixY.TupleSelect(1).TupleConcat(objmatrixY.TupleSelect(2)),
                    out distMatrix);

                HOperatorSet.DistancePp(objmatrixX.TupleSelect(0).TupleConcat(objmatrixX.TupleSelect(0)),//(起点横坐标与最后一个那点横坐标）连接成元组；
                    objmatrixY.TupleSelect(0).TupleConcat(objmatrixY.TupleSelect(0)),
                    objmatrixX.TupleSelect(1).TupleConcat(objmatrixX.TupleSelect(2)),
                    objmatrixY.TupleSelect(1).TupleConcat(objmatrixY.TupleSelect(2)),
                    out distMatrix);


                // Only the horizontal step is kept. Multiplying by 1000 and dividing again leaves
                // it in metres, the unit of the pose, and it is used as the output pixel size.
                hv_Max_Width = distMatrix.TupleSelect(0) * 1000;

                hv_Max_Width = hv_Max_Width / 1000;

                ho_Map_Distortion.Dispose();
                // The output has the input's size, and each output pixel covers hv_Max_Width
                // metres; bilinear interpolation is used when the map is applied.
                HOperatorSet.GenImageToWorldPlaneMap(out ho_Map_Distortion, hv_CamParam_Distortion, hv_CamPose_Distortion, hv_sizeX, hv_sizeY, hv_sizeX, hv_sizeY, hv_Max_Width, "bilinear");

                return true;
            }
            catch
            {
                myMsg.Show("读取畸变标定数据失败", MsgOK, "OK", "Cancel");
                return false;
            }
        }


        #region 拍照、校正

        /// <summary>
        /// Two independent steps, each with its own catch: a camera failure is reported, but the
        /// ROI list is still cleared and the mosaic window is still asked for a photo. The image
        /// itself is processed when a YM_COMPLETEDEVENTS message with YM_PHOTO_COMPLETED reaches
        /// DefWndProc.
        /// </summary>
        private void CamSnap_Click(object sender, EventArgs e)
        {
            try
            {
                // Synchronous, so the main window has handled the start-of-photo status before the
                // grab begins.
                SendMessage((int)MainIntPtr, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, 0);
                
                mCamControl.GrapPicture();


            }
            catch
            {
               myMsg.Show(MyLangConfig.FCal_TakePictureFailed, MsgOK, "OK", "Cancel");
            }
            try
            {  
                // Crosses from the previous image are dropped before the new photo is requested.
                roiController1.ROIList.Clear();             
                SendMessage(MosaicProgressHandle, WM_TakePicture, WM_TakePic_Mosaic, 0);
                          
            }
            catch
            {
                myMsg.Show(MyLangConfig.FCal_TakePictureFailed, MsgOK, "OK", "Cancel");
            }                                 
        }

        #endregion

        #region 界面嵌套多语言
        /// <summary>
        /// Called from the constructor after InitializeComponent, because it writes into the
        /// designer's controls.
        /// </summary>
        public void LoadLanguageText()
        {
            this.Text = MyLangConfig.FMain_ScannerCali;
            this.CamSnap.Text = MyLangConfig.FCal_CamSnap;                  //拍图
            this.OpenImage.Text = MyLangConfig.FCal_OpenImage;              //打开图像
            this.SaveImage.Text = MyLangConfig.FCal_SaveImage;              //保存图像
            this.label1.Text = MyLangConfig.FMScannerCali_GridNum;          //网格数量
            this.label2.Text = MyLangConfig.FMScannerCali_RangeSize;        //正面幅面
            this.label5.Text = MyLangConfig.FMScannerCali_RotationAngle;    //旋转角度
            this.cbMirrorX.Text = MyLangConfig.FMScannerCali_Mirr_X;        //X方向镜像
            this.cbMirrorY.Text = MyLangConfig.FMScannerCali_Mirr_Y;        //Y方向镜像
            this.CreateTemplate.Text = MyLangConfig.FMScannerCali_CreateTemp;   //创建模板                  
            this.BtnCorrection.Text = MyLangConfig.FMScannerCali_GetCaliData;    //获取校正数据
            this.Calculate.Text = MyLangConfig.FMScannerCali_GeneratingCaliData;//生成校正文件
            this.label6.Text = MyLangConfig.FMatchSet_labScore;                 //匹配分数:
            this.cbRoiRegion.Text = MyLangConfig.FCal_DrawROI;      //绘制ROI区域
            this.labmodelLen.Text = MyLangConfig.FMScannerCali_ModelLen; //模板大小
            this.cbPartCali.Text = MyLangConfig.FMScannerCali_PartCali;  //部分标定
            this.lbStartRow.Text = MyLangConfig.FMScannerCali_StartRow;     // 起始行数
            this.lbStartCol.Text = MyLangConfig.FMScannerCali_StartCol;     //起始列数
            this.lbRowNum.Text = MyLangConfig.FMScannerCali_RowNum;        // 行数
            this.lbColNum.Text = MyLangConfig.FMScannerCali_ColNum; //列数
        }
        #endregion

        #region 生成校正文件
        /// <summary>
        /// Finds the grid crosses on the current image. A square template is cut out around
        /// RoiCross, a rotation-invariant shape model is built from it, and every match is added to
        /// the ROI list as an editable cross for Calculate_Click. The list is cleared first, so
        /// crosses from an earlier search or from right-clicks are lost. The three HALCON objects
        /// are disposed after both the success and the failure path.
        /// </summary>
        private void BtnCorrection_Click(object sender, EventArgs e)
        {
            roiController1.ROIList.Clear();
            HObject  ho_CaliImage, ho_RegionCali, ho_ImageOut;
            HTuple hv_Mcuts = null;
            HTuple hv_AreaCali = null;
            HTuple hv_RowCali = null;
            HTuple hv_LengthCali = null;
            HOperatorSet.GenEmptyObj(out ho_CaliImage);
            HOperatorSet.GenEmptyObj(out ho_RegionCali);
            HOperatorSet.GenEmptyObj(out ho_ImageOut);
            try
            {
                HTuple hv_GridNum = null;
                int nGridSelIndex = GridCombox.SelectedIndex;
                // An index outside 0 to 4 leaves hv_GridNum null.
                switch (nGridSelIndex)
                {
                    case 0:
                        hv_GridNum = 3;
                        break;
                    case 1:
                        hv_GridNum = 5;
                        break;
                    case 2:
                        hv_GridNum = 9;
                        break;
                    case 3:
                        hv_GridNum = 17;
                        break;
                    case 4:
                        hv_GridNum = 33;
                        break;

                }
                                
                // Matching runs on a single-channel image; Rgb1ToGray converts a colour image to
                // grey.
                HOperatorSet.Rgb1ToGray(ho_Image, out ho_CaliImage);
                // ReduceDomain intersects the rectangle with the image's domain, so both the
                // template cut below and the search are confined to the ROI.
                if(cbRoiRegion.Checked)//区域RIO
                {
                    HObject ho_RegionRoi;
                    HOperatorSet.GenEmptyObj(out ho_RegionRoi);
                    ho_RegionRoi.Dispose();
                    HOperatorSet.GenRectangle1(out ho_RegionRoi, RoiRect.row1, RoiRect.col1, RoiRect.row2, RoiRect.col2);
                    HOperatorSet.ReduceDomain(ho_CaliImage, ho_RegionRoi, out ho_CaliImage);
                    ho_RegionRoi.Dispose();
                }    
                ho_RegionCali.Dispose();
                // Half the template side. With ModelLen 101 the offset is 50, and the rectangle
                // spans midR−50 to midR+50, 101 pixels centred on RoiCross; a value of 100 also
                // gives offset 50 and the same 101-pixel square.
                int hv_offset = (int)ModelLen.Value / 2;

                HOperatorSet.GenRectangle1(out ho_RegionCali, RoiCross.midR - hv_offset, RoiCross.midC - hv_offset, RoiCross.midR + hv_offset, RoiCross.midC + hv_offset);
                ho_ImageOut.Dispose();
                HOperatorSet.ReduceDomain(ho_CaliImage, ho_RegionCali, out ho_ImageOut);
                HTuple hv_CalibrationGridModel = null;
                // Angle start −0.39 rad with an extent of 6.29 rad covers more than a full turn,
                // so crosses match in any orientation. With use_polarity a match must have the
                // template's light/dark polarity; the 'auto' values let HALCON choose pyramid
                // levels, angle step, optimisation and contrast.
                HOperatorSet.CreateShapeModel(ho_ImageOut, "auto", -0.39, 6.29, "auto", "auto", "use_polarity",
                  "auto", "auto", out hv_CalibrationGridModel);
                // NumMatchScore is a percentage, so 70 becomes a minimum score of 0.7.
                double dsore_value = (double)NumMatchScore.Value * 0.01;
                HTuple roisum;
                // Number of matches requested: RowNum×ColNum for a partial grid (4×6 gives 24),
                // otherwise the full grid (9×9 gives 81). Fewer are returned when fewer reach the
                // score.
                if (cbPartCali.Checked)
                {
                    roisum = Convert.ToInt32(RowNum.Text) * Convert.ToInt32(columNum.Text);
                }
                else
                {
                    roisum = hv_GridNum * hv_GridNum;
                }
                // Uses max overlap 0.5, least-squares subpixel refinement, pyramid levels 0 (those
                // of the model) and greediness 0.9. The outputs arrive in the order row, column,
                // angle, score, so hv_Mcuts holds rows and hv_AreaCali holds columns.
                HOperatorSet.FindShapeModel(ho_CaliImage, hv_CalibrationGridModel, -0.39, 6.29, dsore_value, roisum,
                    0.5, "least_squares", 0, 0.9, out hv_Mcuts, out hv_AreaCali, out hv_RowCali, out hv_LengthCali);

                for (int j = 0; j < hv_Mcuts.TupleLength(); j++)
                {
                    //显示编辑ROI
                    ROICross mRoi = new ROICross();
                    // createROI takes the column first and the row second, matching createROI(e.X,
                    // e.Y) in the right-click handler.
                    mRoi.createROI(hv_AreaCali[j], hv_Mcuts[j]);
                    roiController1.ROIList.Add( mRoi );
                }
                viewController1.repaint();
                myMsg.Show(MyLangConfig.FMScannerCali_GenCaliDataSucceed, MsgOK, "OK", "Cancel");

            }
            catch
            {
                myMsg.Show(MyLangConfig.FMScannerCali_GenCaliDataFailed, MsgOK, "OK", "Cancel");
            }

            ho_CaliImage.Dispose();
            ho_RegionCali.Dispose();
            ho_ImageOut.Dispose();

        }
        #endregion

        #region 读取标定文件

        /// <summary>
        /// 读取标定文件参数
        /// </summary>
        public bool ReadCalibrationParam()
        {

            try
            {

                // The file name is appended directly, so strWorkDirPath must end with a path
                // separator or the two names run together.
                String strCalibrationFile = strWorkDirPath;
                strCalibrationFile += @"Cali.param";                               //获取标定参数文件存放的位置

                if (File.Exists(strCalibrationFile))
                {
                    int MyCou = 0;
                    StreamReader Param_sr = new StreamReader(strCalibrationFile, Encoding.Default);
                    String TempLine;
                    // cameraParam 参数
                    hv_CameraParam = null;
                    // Both tuples restart empty because the loop below appends to them; reading
                    // the file a second time would otherwise double the values.
                    hv_CameraParam = new HTuple();
                    // finalpose 参数
                    hv_NFinalPose = null;
                    hv_NFinalPose = new HTuple();
                    // 缩放比例
                    hv_scaleX = null;
                    hv_scaleX = null;
                    hv_scaleY = new HTuple();
                    hv_scaleY = new HTuple();

                    while ((TempLine = Param_sr.ReadLine()) != null)
                    {
                        HTuple Temp = null;
                        if (MyCou < 14) // 分别为 标定结果参数
                        {
                            HOperatorSet.TupleNumber(TempLine, out Temp);
                            hv_CameraParam.Append(Temp);
                        }
                        else if (MyCou == 21) // 缩放比例
                        {
                            HOperatorSet.TupleNumber(TempLine, out Temp);
                            hv_scaleX = Temp;
                        }
                        else if (MyCou == 22) // 缩放比例
                        {
                            HOperatorSet.TupleNumber(TempLine, out Temp);
                            hv_scaleY = Temp;
                        }
                        else
                        {
                            HOperatorSet.TupleNumber(TempLine, out Temp);
                            hv_NFinalPose.Append(Temp); // FinalPose 建坐标系姿态
                        }
                        MyCou++;
                    }
                    Param_sr.Close();
                    Param_sr.Dispose();
                    return true;
                }
                else
                {
                    // A missing file gets a different message from a failed read, which the catch
                    // below reports.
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
        #endregion

        #region 标定图像
        /// <summary>
        /// 标定图像
        /// </summary>       
        public bool CalibrationImage()
        {
            try
            {
                // The map is built only when none is cached, so a change of area, mirroring or
                // image size needs bExistMapData cleared first. The cached map stays tied to the
                // image size it was built for.
                if (!bExistMapData)
                {
                    HTuple ho_RowsOfPoints = new HTuple();
                    HTuple ho_ColsOfPoints = new HTuple();
                    HTuple hv_Area = new HTuple();

                    // An empty or non-numeric box throws FormatException, which reaches the catch
                    // and discards the map.
                    HTuple mAreaWidth = Convert.ToInt32(ScannerArea1.Text);
                    HTuple mAreaHeight = Convert.ToInt32(ScannerArea2.Text);

                    ho_Map.Dispose();
                    HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);

                    // Projects the centre pixel and its right and lower neighbours with the
                    // calibration pose, as ReadDistortionCalParam does with the distortion pose.
                    HOperatorSet.ImagePointsToWorldPlane(hv_CameraParam, hv_NFinalPose,
                        (hv_Height / 2).TupleConcat(hv_Height / 2).TupleConcat(hv_Height / 2 + 1), (hv_Width / 2).TupleConcat(hv_Width / 2 + 1).TupleConcat(hv_Width / 2), "m",
                        out ho_RowsOfPoints, out ho_ColsOfPoints);

                    HOperatorSet.DistancePp(ho_RowsOfPoints.TupleSelect(0).TupleConcat(ho_RowsOfPoints.TupleSelect(0)),//(起点横坐标与最后一个那点横坐标）连接成元组；
                    ho_ColsOfPoints.TupleSelect(0).TupleConcat(ho_ColsOfPoints.TupleSelect(0)),
                    ho_RowsOfPoints.TupleSelect(1).TupleConcat(ho_RowsOfPoints.TupleSelect(2)),
                    ho_ColsOfPoints.TupleSelect(1).TupleConcat(ho_ColsOfPoints.TupleSelect(2)),
                    out hv_Area);
                    HOperatorSet.DistancePp(ho_RowsOfPoints.TupleSelect(0).TupleConcat(ho_RowsOfPoints.TupleSelect(0)),//(起点横坐标与最后一个那点横坐标）连接成元组；
                    ho_ColsOfPoints.TupleSelect(0).TupleConcat(ho_ColsOfPoints.TupleSelect(0)),
                    ho_RowsOfPoints.TupleSelect(1).TupleConcat(ho_RowsOfPoints.TupleSelect(2)),
                    ho_ColsOfPoints.TupleSelect(1).TupleConcat(ho_ColsOfPoints.TupleSelect(2)),
                    out hv_Area);
                    // Element 0 is the step to the right neighbour and element 1 the step to the
                    // lower neighbour, converted from metres to millimetres: a step of 0.0005 m
                    // becomes 0.5.
                    hv_scaleX = hv_Area.TupleSelect(0) * 1000;
                    hv_scaleY = hv_Area.TupleSelect(1) * 1000;


                    // Output width and height are area ÷ scale pixels, with the area in
                    // millimetres like the scales, and each output pixel is scaleX/1000 metres. An
                    // area of 1000 by 800 with scales 0.5 and 0.4 gives 2000 by 2000 pixels of
                    // 0.0005 m.
                    HOperatorSet.GenImageToWorldPlaneMap(out ho_Map, hv_CameraParam, hv_NFinalPose,
                                     hv_Width, hv_Height, mAreaWidth / hv_scaleX, mAreaHeight / hv_scaleY, hv_scaleX / 1000, "bilinear");
                    // Forces a collection and waits for finalizers so that HALCON objects dropped
                    // above release their native memory.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    // The map is mirrored instead of the image, so every later MapImage call with
                    // the cached map gives the mirrored result. 'row' flips top to bottom and
                    // 'column' flips left to right.
                    if (cbMirrorX.Checked)
                    {
                        HOperatorSet.MirrorImage(ho_Map, out ho_Map, "row");
                    }
                    if (cbMirrorY.Checked)
                    {
                        HOperatorSet.MirrorImage(ho_Map, out ho_Map, "column");
                    }
                    bExistMapData = true;
                    Logger.Instance.WriteLog("重新获取标定Map成功！", Logger.LogType.Information);
                }
                // Runs for every photo, whether the map was just built or taken from the cache.
                HOperatorSet.MapImage(ho_Image, ho_Map, out ho_Image);
                if (AngleCombox.SelectedIndex != 0)
                {
                    // The angle is in degrees: index 1 to 3 gives 90, 180 or 270, and 'constant'
                    // is the interpolation mode.
                    HOperatorSet.RotateImage(ho_Image, out ho_Image, AngleCombox.SelectedIndex * 90, "constant");
                }
                // Width is kept and height is scaled by scaleX/scaleY; with scales 0.5 and 0.4 the
                // height grows by a factor of 1.25.
                HOperatorSet.ZoomImageFactor(ho_Image, out ho_Image, 1, hv_scaleX / hv_scaleY, "bilinear");
                Logger.Instance.WriteLog("标定图片成功send！", Logger.LogType.Information);
            }
            catch (Exception e)
            {
                // Discarding the map and clearing the flag makes the next call rebuild it from
                // scratch.
                ho_Map.Dispose();
                bExistMapData = false;

                myMsg.Show(MyLangConfig.FMain_CalDataErr, MsgOK, "OK", "Cancel");
                return false;
            }
            return true;
        }
        #endregion

        #region 消息循环
        /// <summary>
        /// Acts only on YM_COMPLETEDEVENTS with wParam YM_PHOTO_COMPLETED. Other wParam codes of
        /// that message are dropped, and every other message goes to the base implementation.
        /// </summary>
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {

            long orgParam = (long)m.WParam;
            long para1 = (long)m.LParam;

            switch (m.Msg)
            {
                case YM_COMPLETEDEVENTS:
                    if (orgParam == YM_PHOTO_COMPLETED)
                    {
                        // The source depends on the camera type: type 0 reads a BM_Image at
                        // lParam, types 1 and 3 take the camera control's image, and type 2 loads
                        // MosaicImage.bmp from the work folder. Any other type keeps the previous
                        // ho_Image and processes it again.
                        if (mCamControl.nCameraType == 0)
                        {
                            // lParam must point to a valid BM_Image while this handler runs,
                            // because the pixels are read from pBuffer during GenImageInterleaved.
                            BM_Image BMImage = (BM_Image)Marshal.PtrToStructure(m.LParam, typeof(BM_Image));

                            HTuple Width = (HTuple)BMImage.width;
                            HTuple Height = (HTuple)BMImage.height;

                            Bitmap temp = new Bitmap(Width, Height, Width * 3, System.Drawing.Imaging.PixelFormat.Format24bppRgb, BMImage.pBuffer);
                            ho_Image.Dispose();
                            HOperatorSet.GenImageInterleaved(out ho_Image, BMImage.pBuffer, "bgr", (int)Width, (int)Height, 0, "byte", 0, 0, 0, 0, -1, 0);//libgdiplus读24位Scan0缓冲时按32位解析，故直接从缓冲生成图像
                        }
                        else if(mCamControl.nCameraType == 1 || mCamControl.nCameraType == 3)
                        {
                            ho_Image.Dispose();
                            ho_Image = mCamControl.ho_Image;

                        }
                        else if(mCamControl.nCameraType == 2)
                        {
                            Bitmap temp = new Bitmap(strWorkDirPath + "MosaicImage.bmp");
                            ho_Image.Dispose();
                            // The bitmap is disposed only after the conversion has read its
                            // pixels.
                            MyImagePro.Bitmap2HObjectBpp24S(temp, out ho_Image);
                            temp.Dispose(); 
                    
                            
                        }

                        // Steps run in this order: configured camera rotation, optional
                        // undistortion, then CalibrationImage's rectification, user rotation and
                        // aspect correction.
                        if (MConfig.O_Cam1RotAngle != 0)
                        {
                            HOperatorSet.RotateImage(ho_Image, out ho_Image, MConfig.O_Cam1RotAngle, "constant");
                        }

                        if (MConfig.C_EnabledCailb)//启用相机标定
                        {
                            HOperatorSet.MapImage(ho_Image, ho_Map_Distortion, out ho_Image);
                        }
                     
                        CalibrationImage();
                        // WriteImage appends the .bmp extension, which is why the name read back
                        // below carries it; the displayed image is the one read back from disk.
                        HOperatorSet.WriteImage(ho_Image, "bmp", 0, strWorkDirPath + @"CaliSacannerImage");
                        System.Threading.Thread.Sleep(100);
                        HOperatorSet.ReadImage(out ho_Image, strWorkDirPath + @"CaliSacannerImage.bmp");
                        HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                        ImageW = (int)hv_Width;
                        ImageH = (int)hv_Height;
                        // The view control is fitted to the new size before the displayed image is
                        // replaced, so repaint draws into the fitted window.
                        setViewPortPartKeepZoom((int)hv_Width, (int)hv_Height);
                        viewController1.clearList();
                        viewController1.addIconicVar(new HImage(ho_Image));
                        viewController1.repaint();

                        GC.Collect();
                    }
                    break;

                default:                                            //如果有不接收的消息
                    base.DefWndProc(ref m);
                    break;
            }

        }
        #endregion

        #region 主窗口显示图像尺寸
        /// <summary>
        /// Sizes and places viewPort1 so that the whole image fits panel1 with its aspect ratio
        /// kept. The results in dispWidth, dispHeight, Zoomfactor and StartShow are reused by the
        /// wheel handler.
        /// </summary>
        private void setViewPortPartKeepZoom(int picwidth, int picheight)
        {
            HWindowControl MainViewPort = viewPort1;
            double AspectPic = 1.0 * picwidth / picheight;//计算当前图像的长宽比
            double AspectDisp = (double)panel1.Width / (double)panel1.Height;//计算窗口区域的长宽比
            int panelWidth = panel1.Width;//窗口区域的宽度
            int panelHeight = panel1.Height;//窗口区域的高度
            // When the image is wider in proportion, the width fills the panel: a 4000×2000 image
            // in an 800×500 panel gives zoom 5 and an 800×400 window.
            if (AspectPic >= AspectDisp)
            {
                dispWidth = panel1.Width;//让显示后的图像的宽度和窗口宽度一致（横向充满窗口）
                Zoomfactor = (1.0 * picwidth / dispWidth);
                dispHeight = (int)(1.0 * picheight / Zoomfactor);
            }
            // Otherwise the height fills the panel: 4000×3000 in 800×500 gives zoom 6 and a
            // 666×500 window, the width truncated by the int cast.
            if (AspectPic < AspectDisp)
            {
                dispHeight = panel1.Height;//让显示后的图像的高度和窗口高度一致（竖向充满窗口）
                Zoomfactor = (1.0 * picheight / dispHeight);
                dispWidth = (int)(1.0 * picwidth / Zoomfactor);
            }
            MainViewPort.WindowSize = new Size(dispWidth, dispHeight);//窗口控件的大小为当前显示图像的大小
            Point mlocation = panel1.Location;//窗口区域左上角的坐标
            // In the full-width case the window is centred vertically: 800×400 in a 500-high panel
            // starts 50 down, with X at the panel's left minus 8. Otherwise X is (800 − 666)/2 − 8
            // = 59 and Y is the panel's top.
            if (dispWidth >= panel1.Width)
            {
                //显示的图像大于窗口控件宽度时
                StartShow.X = mlocation.X - 8;
                StartShow.Y = (panel1.Height - dispHeight) / 2;
            }
            else
            {
                StartShow.X = (panel1.Width - dispWidth) / 2 - 8;
                StartShow.Y = mlocation.Y;
            }
            MainViewPort.Location = StartShow;
        }
        #endregion
        #region 图像区域交互

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        private void viewPort1_HMouseDown(object sender, HMouseEventArgs e)
        {
            // Holding the middle button moves the image instead of editing crosses.
            if (e.Button == MouseButtons.Middle)
            {
                viewController1.setViewState(HWndCtrl.MODE_VIEW_MOVE);
            }

        }

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        private void viewPort1_HMouseMove(object sender, HMouseEventArgs e)
        {


        }

        /// <summary>
        /// 鼠标抬起事件
        /// </summary>
        private void viewPort1_HMouseUp(object sender, HMouseEventArgs e)
        {
            // Releasing the middle button ends the drag, restores the editing state and resets the
            // view.
            if (e.Button == MouseButtons.Middle)
            {
                viewController1.setViewState(HWndCtrl.MODE_VIEW_NONE);  //拖动结束  可以编辑图元图像
                viewController1.resetWindow();
                viewController1.repaint();
            }

            // Right-click adds a cross at the event's X and Y, so a grid mark that the search
            // missed can be added before Calculate_Click counts the list.
            if (e.Button == MouseButtons.Right)
            {
                ROICross mRoi = new ROICross();
                mRoi.createROI(e.X, e.Y);
                roiController1.ROIList.Add(mRoi);
                viewController1.repaint();
            }
        }

        /// <summary>
        /// 鼠标滚轮事件
        /// </summary>
        private void viewPort1_HMouseWheel(object sender, HMouseEventArgs e)
        {
            // Acts only after an image is shown. Wheel-up enlarges the view control 1.5 times
            // about its fitted centre, so 800×400 becomes 1200×600 moved 200 left and 100 up;
            // either direction then switches the controller to zoom mode.
            if (ImageW != 0)
            {
                if (e.Delta > 0)
                {
                    this.viewPort1.WindowSize = new Size((int)((double)dispWidth * 1.5), (int)((double)dispHeight * 1.5));
                    int x = (int)(StartShow.X - ((double)dispWidth * 1.5 - (double)dispWidth) / 2);
                    int y = (int)(StartShow.Y - ((double)dispHeight * 1.5 - (double)dispHeight) / 2);
                    this.viewPort1.Location = new Point(x, y);
                }
                viewController1.setViewState(HWndCtrl.MODE_VIEW_ZOOM);
            }
        }
        #endregion


        #region 创建模板

        /// <summary>
        /// Makes RoiCross the shape the next draw creates; its centre is read later by
        /// BtnCorrection_Click.
        /// </summary>
        private void CreateTemplate_Click(object sender, EventArgs e)
        {
            roiController1.setROIShape(RoiCross);
        }
        #endregion


        #region 打开、保存图片
        /// <summary>
        /// Each click starts a new STA thread, because the common file dialogs need a
        /// single-threaded apartment; the click handler returns at once.
        /// </summary>
        private void OpenImage_Click(object sender, EventArgs e)
        {
            OpenFile = new Thread(OpenFileDia);
            OpenFile.ApartmentState = ApartmentState.STA;
            OpenFile.Start();
        }

        private void SaveImage_Click(object sender, EventArgs e)
        {
            SaveFile = new Thread(SaveFileDia);
            SaveFile.ApartmentState = ApartmentState.STA;
            SaveFile.Start();
        }
        #endregion
        /// <summary>
        /// The result is preset to Cancel, so closing the dialog without choosing counts as cancel;
        /// only OK sends the start message to the main window.
        /// </summary>
        private void CurtGrid_Click(object sender, EventArgs e)
        {
            myMsg.MsgDialogResult = DialogResult.Cancel;
            myMsg.Show(MyLangConfig.FMain_IsClearAllTem, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton,
                MyLangConfig.FMsg_FrmInfo);
            if (myMsg.MsgDialogResult == DialogResult.OK)
            {
                SendMessage((int)MainIntPtr, YM_GENERAL_EVENTS, YM_SCANNER_CALI_START, 0);
            }

        }
        /// <summary>
        /// TextBox控件只能输入数字
        /// </summary>
        private void ScannerArea_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace (character 8) are accepted. Every key press, even a
            // rejected one, clears bExistMapData so the next photo rebuilds the map with the
            // current area.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
            bExistMapData = false;
        }

        /// <summary>
        /// SaveParam runs first, while the controls still hold the user's values, and the image and
        /// ROI state are released afterwards.
        /// </summary>
        private void FrmScannerCali_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Settings are saved on close.
            SaveParam();
            ho_Image.Dispose();
            viewController1.clearList();
            roiController1.reset();
            GC.Collect();
        }

        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem toolStrip = (ToolStripMenuItem)sender;
                // Dispatch is by the designer Name string, so renaming a menu item in the designer
                // disconnects its action. Clearing empties the display list only and leaves the
                // crosses in the ROI list.
                if (toolStrip.Name == "清除ToolStripMenuItem")
                {
                    viewController1.clearList();
                    viewController1.repaint();
                }
                else if (toolStrip.Name == "打开图像ToolStripMenuItem")
                {
                    OpenFile = new Thread(OpenFileDia);
                    OpenFile.ApartmentState = ApartmentState.STA;
                    OpenFile.Start();
                }
                else if (toolStrip.Name == "保存图像ToolStripMenuItem")
                {
                    SaveFile = new Thread(SaveFileDia);
                    SaveFile.ApartmentState = ApartmentState.STA;
                    SaveFile.Start();
                }
            }
            catch (Exception Exp)
            {
                myMsg.Show(Exp.Message,MsgOK,"OK","Cancel");
            }
        }

        /// <summary>
        /// Turns the crosses in the ROI list into the two offset files. It orders the crosses into
        /// a grid, fits one line through the centre column and one through the centre row, and
        /// writes for every grid position its scaled, signed distance to each line. The crosses
        /// must number RowNum×ColNum and lie roughly on a grid, and hv_scaleX and hv_scaleY must
        /// already hold values.
        /// </summary>
        private void Calculate_Click(object sender, EventArgs e)
        {
            HObject ho_Cross, ho_Cross2, ho_Contour,
                   ho_Lines, ho_Contours3, ho_ContoursOut3;
            HTuple hv_GridNum = null;
            HTuple hv_Jump = new HTuple();
            HTuple hv_Cols = new HTuple(), hv_Rows = new HTuple();
            HTuple hv_idx = new HTuple(), hv_wStart = new HTuple(), hv_wEnd = new HTuple();
            HTuple hv_wSortC = new HTuple(), hv_wSortR = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple(), hv_Row2 = new HTuple();
            HTuple hv_Column2 = new HTuple(), hv_Nr1 = new HTuple(), hv_Nc1 = new HTuple(), hv_Dists = new HTuple();
            HTuple hv_HRow1 = new HTuple(), hv_HColumn1 = new HTuple(), hv_HRow2 = new HTuple();
            HTuple hv_HColumn2 = new HTuple(), hv_Nr2 = new HTuple(), hv_Nc2 = new HTuple(), hv_Dist2 = new HTuple();
            HTuple hv_VertRows = new HTuple(), hv_VertCols = new HTuple();
            HTuple hv_HoriRows = new HTuple(), hv_HoriCols = new HTuple();
            HTuple hv_ColIdx = new HTuple();
            HTuple hv_xiaobiao1 = new HTuple();
            HTuple hv_xiaobiao2 = new HTuple(), hv_wCreateR = new HTuple();
            HTuple hv_Xpixy = new HTuple(), hv_Ypixy = new HTuple();
            HTuple hv_RowNum = null;
            HTuple hv_ColNum = null;
            HOperatorSet.GenEmptyObj(out ho_Cross);
            HOperatorSet.GenEmptyObj(out ho_Cross2);
            HOperatorSet.GenEmptyObj(out ho_Contour);
            HOperatorSet.GenEmptyObj(out ho_Lines);
            HOperatorSet.GenEmptyObj(out ho_Contours3);
            HOperatorSet.GenEmptyObj(out ho_ContoursOut3);
            try
            {

                // Same index-to-size mapping as in BtnCorrection_Click; the two must change
                // together.
                int nGridSelIndex = GridCombox.SelectedIndex;
                switch (nGridSelIndex)
                {
                    case 0:
                        hv_GridNum = 3;
                        break;
                    case 1:
                        hv_GridNum = 5;
                        break;
                    case 2:
                        hv_GridNum = 9;
                        break;
                    case 3:
                        hv_GridNum = 17;
                        break;
                    case 4:
                        hv_GridNum = 33;
                        break;
                }
                hv_Cols = new HTuple();
                hv_Rows = new HTuple();
                // hv_Cols collects each cross's midR and hv_Rows its midC; every entry in the list
                // must be a ROICross or the cast throws.
                for (int i = 0; i < roiController1.ROIList.Count; i++)
                {
                    ROICross ROIObj = (ROICross)roiController1.ROIList[i];
                    hv_Cols.Append(ROIObj.midR);
                    hv_Rows.Append(ROIObj.midC);
                }
                HTuple hv_Cols2 = new HTuple();
                HTuple hv_Rows2 = new HTuple();
                hv_Cols2 = hv_Cols.Clone();
                hv_Rows2 = hv_Rows.Clone();
                // Mode "2" sorts both tuples by the second one, midC, so all crosses run left to
                // right. The swap that follows leaves hv_Cols2 holding midC and hv_Rows2 holding
                // midR in that order.
                this.sort_pairs(hv_Cols2, hv_Rows2, "2", out hv_Cols2, out hv_Rows2);
                HTuple hv_Cols3 = hv_Cols2.Clone();
                hv_Cols2 = hv_Rows2.Clone();
                hv_Rows2 = hv_Cols3.Clone();
                HTuple end_val66 = (new HTuple(hv_Cols2.TupleLength())) - 1;
                HTuple step_val66;
                if (cbPartCali.Checked)
                {
                    hv_RowNum = Convert.ToInt32(RowNum.Text);
                    hv_ColNum = Convert.ToInt32(columNum.Text);
                }
                else
                {
                    hv_RowNum = hv_GridNum;
                    hv_ColNum = hv_GridNum;
                }
                step_val66 = hv_RowNum;
                // Each consecutive block of RowNum crosses is taken as one grid column and
                // re-sorted by midR, top to bottom; for a 3×3 grid, entries 0–2, 3–5 and 6–8 are
                // the three columns. This works only while the grid is tilted little enough that
                // sorting by midC keeps the columns apart.
                for (hv_idx = 0; hv_idx.Continue(end_val66, step_val66); hv_idx = hv_idx.TupleAdd(step_val66))
                {
                    this.sort_pairs(hv_Cols2.TupleSelectRange(
                        hv_idx, hv_idx + (hv_RowNum - 1)), hv_Rows2.TupleSelectRange(hv_idx, hv_idx + (hv_RowNum - 1)), "2", out hv_Cols, out hv_Rows);
                    hv_Cols2[new HTuple(HTuple.TupleGenSequence(hv_idx, hv_idx + hv_RowNum - 1, 1))] = hv_Cols;
                    hv_Rows2[new HTuple(HTuple.TupleGenSequence(hv_idx, hv_idx + hv_RowNum - 1, 1))] = hv_Rows;
                }
                // After swapping back, hv_Cols2 holds midR and hv_Rows2 holds midC in column-major
                // order: grid row r of column c sits at c×RowNum + r.
                HTuple hv_Cols4 = hv_Cols2.Clone();
                hv_Cols2 = hv_Rows2.Clone();
                hv_Rows2 = hv_Cols4.Clone();
                hv_wStart = new HTuple();
                hv_wEnd = new HTuple();
                HTuple end_val92 = hv_RowNum - 1;
                HTuple step_val92 = 1;
                HTuple hv_pp2 = 0;
                // Transposes to row-major order: the entry at r×ColNum + c takes element r +
                // c×RowNum. For 3×3 the output takes elements 0,3,6,1,4,7,2,5,8 of the
                // column-major list.
                for (hv_idx = 0; hv_idx.Continue(end_val92, step_val92); hv_idx = hv_idx.TupleAdd(step_val92))
                {
                    HTuple end_val93 = hv_ColNum - 1;
                    HTuple step_val93 = 1;
                    for (hv_pp2 = 0; hv_pp2.Continue(end_val93, step_val93); hv_pp2 = hv_pp2.TupleAdd(step_val93))
                    {
                        hv_wStart = hv_wStart.TupleConcat(hv_Cols2.TupleSelect(hv_idx + (hv_pp2 * hv_RowNum)));
                        hv_wEnd = hv_wEnd.TupleConcat(hv_Rows2.TupleSelect(hv_idx + (hv_pp2 * hv_RowNum)));
                    }
            
                }
                hv_Cols = hv_wStart.Clone();
                hv_Rows = hv_wEnd.Clone();

                // Index of the grid's centre row and column inside the measured block, using
                // integer division. For a full 9×9 grid it is 9/2 = 4; for a partial block
                // starting at row 3 (1-based) it is 4 − 3 + 1 = 2, because local row 2 is global
                // row 4.
                HTuple CreateBeginR, CreateBeginC;
                if (cbPartCali.Checked)
                {
                    HTuple startRow = Convert.ToInt32(this.startRow.Text);
                    HTuple startColum = Convert.ToInt32(this.startColum.Text);

                    CreateBeginR=hv_GridNum/2-startRow+1;
                    CreateBeginC=hv_GridNum/2-startColum+1;
                }
                else
                {
                    CreateBeginR=hv_GridNum/2;
                    CreateBeginC=hv_GridNum/2;
                }

                hv_VertRows = new HTuple();
                hv_VertCols = new HTuple();
                hv_HoriRows = new HTuple();
                hv_HoriCols = new HTuple();
                // Collects the centre column's points, one per grid row, as row/column pairs.
                for (hv_idx = 0; hv_idx.Continue(hv_RowNum - 1, 1); hv_idx = hv_idx.TupleAdd(1))
                {
                    hv_VertCols = hv_VertCols.TupleConcat(hv_Rows.TupleSelect(hv_idx * hv_ColNum + CreateBeginC));
                    hv_VertRows = hv_VertRows.TupleConcat(hv_Cols.TupleSelect(hv_idx * hv_ColNum + CreateBeginC));
                }
                // Collects the centre row's points, one per grid column; idx % ColNum equals idx
                // because idx never reaches ColNum.
                for (hv_idx = 0; hv_idx.Continue(hv_ColNum - 1, 1); hv_idx = hv_idx.TupleAdd(1))
                {
                    hv_ColIdx = hv_idx % hv_ColNum;
                    hv_HoriCols = hv_HoriCols.TupleConcat(hv_Rows.TupleSelect(CreateBeginR * hv_ColNum + hv_ColIdx));
                    hv_HoriRows = hv_HoriRows.TupleConcat(hv_Cols.TupleSelect(CreateBeginR * hv_ColNum + hv_ColIdx));
                }

                ho_Cross.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_Cross, hv_VertRows, hv_VertCols, 60, 0);
                ho_Cross2.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_Cross2, hv_HoriRows, hv_HoriCols, 60, 0);

                ho_Contour.Dispose();
                // A Tukey-weighted fit with 5 iterations and clipping factor 2 down-weights
                // outlying crosses. The line comes back as two end points and is the reference for
                // the X offsets.
                HOperatorSet.GenContourPolygonXld(out ho_Contour, hv_VertRows, hv_VertCols);
                HOperatorSet.FitLineContourXld(ho_Contour, "tukey", -1, 0, 5, 2, out hv_Row1, out hv_Column1,
                    out hv_Row2, out hv_Column2, out hv_Nr1, out hv_Nc1, out hv_Dists);
                ho_Lines.Dispose();
                HOperatorSet.GenContourPolygonXld(out ho_Lines, hv_Row1.TupleConcat(hv_Row2),
                    hv_Column1.TupleConcat(hv_Column2));


                ho_Contours3.Dispose();
                // The same fit through the centre row gives the reference line for the Y offsets.
                HOperatorSet.GenContourPolygonXld(out ho_Contours3, hv_HoriRows, hv_HoriCols);
                HOperatorSet.FitLineContourXld(ho_Contours3, "tukey", -1, 0, 5, 2, out hv_HRow1,
                    out hv_HColumn1, out hv_HRow2, out hv_HColumn2, out hv_Nr2, out hv_Nc2, out hv_Dist2);
                ho_ContoursOut3.Dispose();


                HTuple tempHori = new HTuple();
                HTuple tempVert = new HTuple();
                hv_Jump = 0;

                HTuple startHori = new HTuple();
                HTuple startVert = new HTuple();

                if (cbPartCali.Checked)
                {
                    startHori = Convert.ToInt32(this.startRow.Text);
                    startVert = Convert.ToInt32(this.startColum.Text);
                }
                // Expands the measured block to the full GridNum×GridNum layout in row-major
                // order. In partial mode only positions inside the chosen rows and columns take
                // the next measured cross, and the rest get (0,0). With a 9×9 grid and a 3×3 block
                // starting at row 4, column 4, positions 30–32, 39–41 and 48–50 are filled.
                for (int Point_sum = 0; Point_sum <= hv_GridNum - 1; Point_sum++)
                {
                    for (int point = 0; point <= hv_GridNum-1; point++)
                    {
                        if (cbPartCali.Checked)
                        {
                            if ((startHori - 1 <= Point_sum) && (Point_sum < hv_RowNum + startHori - 1)
                                && (startVert - 1 <= point) && (point < hv_ColNum + startVert - 1))
                            {
                                tempHori = tempHori.TupleConcat(hv_Cols.TupleSelect(hv_Jump));
                                tempVert = tempVert.TupleConcat(hv_Rows.TupleSelect(hv_Jump));

                                hv_Jump += 1;

                            }
                            else
                            {
                                tempHori = tempHori.TupleConcat(0.0);
                                tempVert = tempVert.TupleConcat(0.0);
                            }
                        }
                        else
                        {
                            tempHori = tempHori.TupleConcat(hv_Cols.TupleSelect(hv_Jump));
                            tempVert = tempVert.TupleConcat(hv_Rows.TupleSelect(hv_Jump));
                            hv_Jump += 1;
                        }

                    }
                }

                HTuple JOY = new HTuple();
                HTuple JOY2 = new HTuple();
                for (int ppp = 0; ppp <= tempHori.TupleLength() - 1; ppp++)
                {
                    // (0,0) marks an unmeasured position and gets offset 0 in both files; a
                    // measured cross lying exactly at pixel (0,0) is treated the same way.
                    if ((int)((tempHori.TupleSelect(ppp).TupleEqual(0)) & (tempVert.TupleSelect(ppp).TupleEqual(0))) != 0)
                    {
                        hv_xiaobiao1 = 0;
                        hv_xiaobiao2 = 0;
                    }
                    else
                    {
                        // The distance to the centre column line becomes the X offset and the
                        // distance to the centre row line the Y offset, both converted from pixels
                        // to millimetres by the scales.
                        HOperatorSet.DistancePl(tempHori.TupleSelect(ppp), tempVert.TupleSelect(ppp), hv_Row1, hv_Column1, hv_Row2, hv_Column2, out hv_xiaobiao1);
                        HOperatorSet.DistancePl(tempHori.TupleSelect(ppp), tempVert.TupleSelect(ppp), hv_HRow1, hv_HColumn1, hv_HRow2, hv_HColumn2, out hv_xiaobiao2);
                        hv_xiaobiao1 = hv_xiaobiao1 *= hv_scaleX;
                        hv_xiaobiao2 = hv_xiaobiao2 *= hv_scaleY;

                        // For 9×9 the bound is 4·9 + 9 = 45, so grid rows 5–8 get a negative Y. A
                        // column index below 4 gives a negative X: index 11 (row 1, column 2)
                        // qualifies because 1·9 + 4 = 13 > 11.
                        if (ppp >= ((hv_GridNum / 2) * hv_GridNum + hv_GridNum))
                        {
                            hv_xiaobiao2 = hv_xiaobiao2 * -1;
                        }
                        if (((ppp / hv_GridNum) * hv_GridNum + hv_GridNum / 2) > ppp)
                        {
                            hv_xiaobiao1 = hv_xiaobiao1 * -1;
                        }
                        // On the centre column X is forced to 0, and on the centre row Y is forced
                        // to 0, whatever distance was measured.
                        if ((int)(new HTuple(((ppp % hv_GridNum)).TupleEqual(hv_GridNum / 2))) != 0)
                        {
                            hv_xiaobiao1 = 0;
                        }
                        if ((int)(new HTuple(((ppp / hv_GridNum)).TupleEqual(hv_GridNum / 2))) != 0)
                        {
                            hv_xiaobiao2 = 0;
                        }
                    }

                    // Each offset becomes one text entry: the number followed by a semicolon and a
                    // newline.
                    hv_Xpixy = hv_xiaobiao1 + ";" + "\n";
                    JOY = JOY.TupleConcat(hv_Xpixy);

                    hv_Ypixy = hv_xiaobiao2 + ";" + "\n";
                    JOY2 = JOY2.TupleConcat(hv_Ypixy);

                }

                
                HTuple hv_FileHandleX = null;
                // Output mode creates or overwrites the file. Grid rows are written from last to
                // first, each left to right, so for 3×3 the entry order is 6,7,8,3,4,5,0,1,2.
                HOperatorSet.OpenFile(strWorkDirPath + @"ScannerCaliDataX.txt", "output",
                            out hv_FileHandleX);
                HTuple start_val179 = (new HTuple(JOY.TupleLength())) / hv_GridNum - 1;
                HTuple step_val179 = -1;
                for (hv_wSortC = start_val179; hv_wSortC.Continue(0, step_val179); hv_wSortC = hv_wSortC.TupleAdd(step_val179))
                {
                    HTuple end_val180 = (hv_wSortC * hv_GridNum) + hv_GridNum - 1;
                    HTuple step_val180 = 1;
                    for (hv_wCreateR = hv_wSortC * hv_GridNum; hv_wCreateR.Continue(end_val180, step_val180); hv_wCreateR = hv_wCreateR.TupleAdd(step_val180))
                    {
                        HOperatorSet.FwriteString(hv_FileHandleX, JOY.TupleSelect(
                            hv_wCreateR));
                    }
                }
                HOperatorSet.CloseFile(hv_FileHandleX);

                HTuple hv_FileHandleY;
                // The Y file uses the same row order as the X file, so the two files line up entry
                // by entry.
                HOperatorSet.OpenFile( strWorkDirPath + @"ScannerCaliDataY.txt", "output",
                  out hv_FileHandleY);
                HTuple start_val186 = (new HTuple(JOY2.TupleLength())) / hv_GridNum - 1;
                HTuple step_val186 = -1;
                for (hv_wSortR = start_val186; hv_wSortR.Continue(0, step_val186); hv_wSortR = hv_wSortR.TupleAdd(step_val186))
                {
                    HTuple end_val187 = (hv_wSortR * hv_GridNum) + hv_GridNum - 1;
                    HTuple step_val187 = 1;
                    for (hv_wCreateR = hv_wSortR * hv_GridNum; hv_wCreateR.Continue(end_val187, step_val187); hv_wCreateR = hv_wCreateR.TupleAdd(step_val187))
                    {
                        HOperatorSet.FwriteString(hv_FileHandleY, JOY2.TupleSelect(
                            hv_wCreateR));
                    }
                }
                HOperatorSet.CloseFile(hv_FileHandleY);
                myMsg.Show(MyLangConfig.FMScannerCali_GenCaliDataSucceed, MsgOK, "OK", "Cancel");

            }
            catch
            {
                string tempMsg = MyLangConfig.FMScannerCali_GenCaliDataFailed;
                // When there are fewer crosses than RowNum×ColNum, the grid indexing above reaches
                // past the tuples and fails; the message then adds the expected and actual counts,
                // such as 81 against 79.
                if (!ReferenceEquals(hv_RowNum, null) && !ReferenceEquals(hv_ColNum, null)
                    && (int)(hv_RowNum * hv_ColNum) != roiController1.ROIList.Count)
                {
                    tempMsg += MyLangConfig.FMScannerCali_TestNum + hv_RowNum * hv_ColNum + MyLangConfig.FMScannerCali_AcutalNum + roiController1.ROIList.Count;
                }
                myMsg.Show(tempMsg, MsgOK, "OK", "Cancel");
            }

            ho_Cross.Dispose();
            ho_Cross2.Dispose();
            ho_Contour.Dispose();
            ho_Lines.Dispose();
            ho_Contours3.Dispose();
            ho_ContoursOut3.Dispose();
        }

        private void cbMirror_CheckedChanged(object sender, EventArgs e)
        {
            // A changed mirror setting has to be baked into a new map, so the cached one is
            // invalidated.
            bExistMapData = false;
        }
        private void viewPort1_KeyDown(object sender, KeyEventArgs e)
        {
            // removeActive drops the selected cross, so a false match can be removed before
            // Calculate_Click counts the list.
            if (e.KeyValue == 46)
            {
                // delete键
                roiController1.removeActive();
            }
        }

        private void cbRoiRegion_CheckedChanged(object sender, EventArgs e)
        {
            // Checked, a green rectangle created at 500, 500 becomes the shape to draw, and
            // BtnCorrection_Click reads its corners. Unchecked, the ROI controller is reset and
            // the view redrawn.
            if (cbRoiRegion.Checked)
            {
                RoiRect.ROIColor = "green";
                RoiRect.createROI(500, 500);
                roiController1.setROIShape(RoiRect);
            }
            else
            {
                roiController1.reset();
                viewController1.repaint();
            }
        }

        /// <summary>
        /// Runs on its own STA thread. After the dialog, the crosses and the display are cleared
        /// and the chosen file becomes ho_Image; no rotation, undistortion or CalibrationImage step
        /// is applied to it.
        /// </summary>
        private void OpenFileDia()
        {
            try
            {
                HTuple hv_width, hv_height;
                HObject ho_NewImage;
                System.Windows.Forms.OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "(*.bmp; *.png; *.jpg;*.jpeg; *.tif)|*.bmp; *.png; *.jpg;*.jpeg; *.tif";
                dlg.RestoreDirectory = true;
                dlg.FilterIndex = 1;//默认选择第一个
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    roiController1.ROIList.Clear();
                    viewController1.clearList();
                    ho_Image.Dispose();
                    ho_NewImage = new HImage(dlg.FileName);
                    ho_Image = ho_NewImage;
                    // The loaded file is round-tripped through a BMP in the work folder, so every accepted
                    // format ends up in the same representation as a camera image.
                    HOperatorSet.WriteImage(ho_Image, "bmp", 0, strWorkDirPath + "testSacanner");
                    // WriteImage added the .bmp extension, so the file read back is
                    // testSacanner.bmp in the work folder.
                    HOperatorSet.ReadImage(out ho_Image, strWorkDirPath + "testSacanner.bmp");
                    HImage image = new HImage(ho_Image);
                    HOperatorSet.GetImageSize(ho_Image, out hv_width, out hv_height);
                    ImageW = hv_width;
                    ImageH = hv_height;
                    setViewPortPartKeepZoom(hv_width, hv_height);
                    viewController1.addIconicVar(image);
                    viewController1.repaint();

                }
            }
            catch (Exception Exp)
            {
                myMsg.Show(MyLangConfig.FCal_OpenPictureFailed, MsgOK, "OK", "Cancel");
            }
        }

        /// <summary>
        /// Writes the current ho_Image as a BMP to the chosen path; cancelling the dialog writes
        /// nothing.
        /// </summary>
        private void SaveFileDia()
        {
            try
            {
                string PicFileName = "patras";
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "(*.bmp)|*.bmp";
                dlg.RestoreDirectory = true;
                dlg.FilterIndex = 1;//默认选择第一个
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    PicFileName = dlg.FileName;
                    HOperatorSet.WriteImage(ho_Image,"bmp",0,PicFileName);
                }
            }
            catch (Exception Exp)
            {
                myMsg.Show(MyLangConfig.FCal_SavePictureFailed, MsgOK, "OK", "Cancel");
            }
        }

        /// <summary>
        /// Reorders both tuples by the ascending sort of one of them: T1 for mode "1" or 1, T2 for
        /// "column", "2" or 2; any other mode returns two empty tuples. With T1 = [5,1,3] and mode
        /// 1 the index is [1,2,0], giving [1,3,5] and T2's elements in that same order.
        /// </summary>
        public void sort_pairs(HTuple hv_T1, HTuple hv_T2, HTuple hv_SortMode, out HTuple hv_Sorted1,
       out HTuple hv_Sorted2)
        {
            // Local control variables 

            HTuple hv_SortIndex = new HTuple(), hv_SortIndex2 = new HTuple();

            hv_Sorted1 = new HTuple();
            hv_Sorted2 = new HTuple();


            if ((int)(new HTuple(hv_SortMode.TupleEqual("1"))).TupleOr(new HTuple(hv_SortMode.TupleEqual(
                1))) != 0)
            {
                HOperatorSet.TupleSortIndex(hv_T1, out hv_SortIndex);
                hv_Sorted1 = hv_T1.TupleSelect(hv_SortIndex);
                hv_Sorted2 = hv_T2.TupleSelect(hv_SortIndex);
            }
            else if ((int)(new HTuple((new HTuple(hv_SortMode.TupleEqual("column"))).TupleOr(
                new HTuple(hv_SortMode.TupleEqual("2"))))).TupleOr(new HTuple(hv_SortMode.TupleEqual(
                2))) != 0)
            {
                HOperatorSet.TupleSortIndex(hv_T2, out hv_SortIndex2);
                hv_Sorted1 = hv_T1.TupleSelect(hv_SortIndex2);
                hv_Sorted2 = hv_T2.TupleSelect(hv_SortIndex2);
            }

            return;
        }

        private void SaveParam()
        {
            // Stores indexes rather than values. They remain valid only while the combo items keep
            // the order added in FrmScannerCali_Load. A box left empty or not a whole number keeps
            // the value it had.
            int nValue;
            MConfig.G_nGridSelIndex = GridCombox.SelectedIndex;
            if (int.TryParse(ScannerArea1.Text, out nValue)) MConfig.G_nScannerArea1 = nValue;
            if (int.TryParse(ScannerArea2.Text, out nValue)) MConfig.G_nScannerArea2 = nValue;
            MConfig.G_bMirrorX = cbMirrorX.Checked;
            MConfig.G_bMirrorY = cbMirrorY.Checked;
            MConfig.G_nAngleSelIndex = AngleCombox.SelectedIndex;
            MConfig.G_bPartCali = cbPartCali.Checked;
            if (int.TryParse(startRow.Text, out nValue)) MConfig.G_nStartRow = nValue;
            if (int.TryParse(startColum.Text, out nValue)) MConfig.G_nStartCol = nValue;
            if (int.TryParse(RowNum.Text, out nValue)) MConfig.G_nRows = nValue;
            if (int.TryParse(columNum.Text, out nValue)) MConfig.G_nCols = nValue;

            // Writes the G_ values set above to the configuration's ini file, and ReadParam
            // restores them on the next Load.
            MConfig.SaveIniFile();
        }

        /// <summary>
        /// Counterpart of SaveParam. The index setters throw if a stored index is outside the items
        /// added in Load, and setting a checkbox can raise its CheckedChanged handler, which only
        /// clears bExistMapData.
        /// </summary>
        private void ReadParam()
        {
            GridCombox.SelectedIndex = MConfig.G_nGridSelIndex;
            ScannerArea1.Text = MConfig.G_nScannerArea1.ToString();
            ScannerArea2.Text = MConfig.G_nScannerArea2.ToString();

            cbMirrorX.Checked = MConfig.G_bMirrorX;
            cbMirrorY.Checked = MConfig.G_bMirrorY;
            AngleCombox.SelectedIndex = MConfig.G_nAngleSelIndex;

            cbPartCali.Checked = MConfig.G_bPartCali;
            startRow.Text = MConfig.G_nStartRow.ToString();
            startColum.Text = MConfig.G_nStartCol.ToString();
            RowNum.Text = MConfig.G_nRows.ToString();
            columNum.Text = MConfig.G_nCols.ToString();
        }
    }
}
