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
using LargeFormatVisionProject;

namespace MemoryReceive
{
    public class FrmShapeMatch : Form
    {
#if MEMORYRECEIVEL
        private const string TemplateDir = @"Template2\", Title = "FrmShapeMatchL", ImageDataName = "ImageDataFile2";
#else
        private const string TemplateDir = @"Template\", Title = "FrmShapeMatch", ImageDataName = "ImageDataFile";
#endif
        private const int WM_COPYDATA = 0x004A;
        private const int WM_Match_EVENTS = 0x1F8;
        private const int WM_MatchResult = 0x1F9;
        private const int WM_SendImage = 0x1FA;
        private const int WM_SendLoadByte = 0x1FB;
        private const int WM_AddLoadByte = 0x1FC;
        private const int WM_ReadMatchParam_EVENTS = 0x1FD;
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        private Thread RunningThr = null;
        private ShapeMatch[] MyShapeMatchs = new ShapeMatch[3];
        private ManualResetEvent RunOver = new ManualResetEvent(false);
        private string strPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
        private HObject HoImage = new HObject();
        private IntPtr FrmMainHandle = IntPtr.Zero;
        private int ImageByteMemLenth = 0;
        private IntPtr ImagePointer = IntPtr.Zero;
        private SerialModelParamIn MatchModelParam = new SerialModelParamIn();
        private ShareMemory MemMatch = new ShareMemory();
        private ShareMemory MemImage = new ShareMemory();
        private ShareMemory MemMatchRes = new ShareMemory();
        private ImageProcess MyImagePro = new ImageProcess();
        private System.ComponentModel.IContainer components = null;
        private TextBox textBox1;
        public HWindowControl hWindow;

        #region Struct
        public struct NumsCor
        {
            public double X;
            public double Y;
            public int Num;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct YM_Image
        {
            public IntPtr pBuffer;         // 像素指针
            public int width;              // 宽度
            public int height;             // 高度
            public int bps;                // 像素位数
            public bool bCali;             // 是否校正过了
            public double xRes;            // X物理分辨率
            public double yRes;            // Y物理分辨率
            public double pt0X;            // 左上角物理坐标
            public double pt0Y;
            public double pt1X;            // 右下角物理坐标
            public double pt1Y;
        }
        #endregion
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_SendLoadByte://发送图片
                    try
                    {
                        int NumGrab = (int)m.WParam;
                        IntPtr PtrHandle = m.LParam;
                        byte[] tmpReadVal = GetImageBytesStream(NumGrab);
                        Thread.Sleep(200);
                        MemImage.Write(tmpReadVal, 0, tmpReadVal.Length);
                        SendMessage(PtrHandle, WM_SendLoadByte, 0, 1);
                        PtrHandle = IntPtr.Zero;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    break;
                case WM_AddLoadByte://添加图片
                    try
                    {
                        int ImageMemLenth = (int)m.WParam;
                        IntPtr MainPtrHandle = m.LParam;
                        byte[] tmpReadVal = new byte[ImageMemLenth];
                        MemImage.Read(ref tmpReadVal, 0, ImageMemLenth);
                        Thread.Sleep(200);
                        if (AddStreamImage(tmpReadVal))
                        {
                            SendMessage(MainPtrHandle, WM_SendLoadByte, 0, 1);
                        }
                        MainPtrHandle = IntPtr.Zero;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    break;
                case WM_SendImage:
                    int ImageNum = (int)m.WParam;
                    ImageByteMemLenth = (int)m.LParam;
                    HoImage.Dispose();
                    HOperatorSet.ReadImage(out HoImage, strPath + "MatchImage");
                    break;
                case WM_ReadMatchParam_EVENTS:
                    using (FileStream fs = new FileStream(strPath + TemplateDir + "ModelParam.ymtpl", FileMode.OpenOrCreate, FileAccess.Read))
                    {
                        BinaryFormatter binFormat = new BinaryFormatter();
                        ModelParamArray.Clear();
                        if (fs.Length > 0)
                        {
                            ModelParamArray = (ArrayList)binFormat.Deserialize(fs);
                        }
                        fs.Flush();
                        fs.Dispose();
                    }
                    try
                    {
                        SerialModelParamIn TempModelParams = new SerialModelParamIn();
                        ModelMatchArray.Clear();
                        HOperatorSet.ClearAllNccModels();
                        HOperatorSet.ClearAllShapeModels();
                        for (int i = 0; i < ModelParamArray.Count; i++)
                        {
                            ShapeMatch[] TempShapeMatchs = new ShapeMatch[3];
                            TempModelParams = (SerialModelParamIn)ModelParamArray[i];
                            for (int j = 0; j < TempModelParams.ModelNums; j++)
                            {
                                TempShapeMatchs[j] = new ShapeMatch();
                                TempShapeMatchs[j].m_ModelX = TempModelParams.ShapeModelX[j];
                                TempShapeMatchs[j].m_ModelY = TempModelParams.ShapeModelY[j];
                                TempShapeMatchs[j].m_ModelAngle = TempModelParams.ShapeModelAngle[j];
                                if (TempModelParams.MatchType == 1)
                                {
                                    TempShapeMatchs[j].ReadShapeModel(strPath + TemplateDir + "Model" + i.ToString() + j.ToString());
                                }
                                else if (TempModelParams.MatchType == 2)
                                {
                                    TempShapeMatchs[j].ReadNccModel(strPath + TemplateDir + "Model" + i.ToString() + j.ToString());
                                }
                                HOperatorSet.GenEmptyObj(out TempShapeMatchs[j].m_ModelRegion);
                                TempShapeMatchs[j].m_ModelRegion.Dispose();
                                TempShapeMatchs[j].m_ModelRegion = TempModelParams.ho_ModelRegions[j];
                            }
                            ModelMatchArray.Add(TempShapeMatchs);
                        }
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case WM_Match_EVENTS:
                    int MatchParamsMemLenth = (int)m.WParam;
                    FrmMainHandle = m.LParam;
                    byte[] tmpBytesRead = new byte[MatchParamsMemLenth];
                    MemMatch.Read(ref tmpBytesRead, 0, MatchParamsMemLenth);
                    XmlSerializer xml = new XmlSerializer(typeof(SerialMatchCounts));
                    double TimeTickCout = DateTime.Now.Ticks;
                    SerialMatchCounts ReadMatchCouts = new SerialMatchCounts();
                    using (System.IO.MemoryStream xms = new System.IO.MemoryStream(tmpBytesRead))
                    {
                        try
                        {
                            ReadMatchCouts = (SerialMatchCounts)xml.Deserialize(xms);
                            InputModelCounts.Clear();
                            InputModelCounts = ReadMatchCouts.ModelMatchCounts;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    double UseTimeCout = Math.Round((DateTime.Now.Ticks - TimeTickCout) / 10000, 2);
                    RunOver.Set();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    break;
                case WM_COPYDATA:
                    break;
                case WM_MatchResult:
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }
        public FrmShapeMatch()
        {
            InitializeComponent();
            if (MemMatch.Init("YMMatchShareMem", 3000000) != 0)
            {
                MessageBox.Show("初始化共享参数内存失败");
                return;
            }
            if (MemImage.Init("YMImageShareMem", 40000000) != 0)
            {
                MessageBox.Show("初始化享图片内存失败");
                return;
            }
            if (MemMatchRes.Init("YMMatchResShareMem", 20000000) != 0)
            {
                MessageBox.Show("初始化享图片内存失败");
                return;
            }
            RunningThr = new Thread(new ThreadStart(MatchThread));
            RunningThr.Start();

        }

        private void MatchThread()
        {
            while (true)
            {
                if (RunOver.WaitOne())
                {
                    if (!Match())
                        RunOver.Reset();
                }
                RunOver.Reset();
                Thread.Sleep(300);
            }
        }

        public HWndCtrl viewController1;
        public ROIController roiController1;
        private void Form1_Load(object sender, EventArgs e)
        {
            viewController1 = new HWndCtrl(hWindow);
            roiController1 = new ROIController();
            viewController1.useROIController(roiController1);
            viewController1.setViewState(10);
        }

        private bool AddStreamImage(byte[] ImageBytes)
        {
            try
            {
                ArrayList ImageDataFile = new ArrayList();
                using (System.IO.FileStream fs = new System.IO.FileStream(strPath + ImageDataName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    BinaryFormatter binFormat1 = new BinaryFormatter();
                    if (fs.Length > 0)
                    {
                        ImageDataFile = (ArrayList)binFormat1.Deserialize(fs);
                    }
                    fs.Flush();
                    fs.Dispose();
                }
                ImageDataFile.Add(ImageBytes);
                using (System.IO.FileStream fs = new System.IO.FileStream(strPath + ImageDataName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write))
                {
                    BinaryFormatter binFormat = new BinaryFormatter();
                    binFormat.Serialize(fs, ImageDataFile);
                    fs.Flush();
                    fs.Dispose();
                    ImageDataFile.Clear();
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

        private byte[] GetImageBytesStream(int ModelNum)
        {
            ArrayList ImageDataFile = new ArrayList();
            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(strPath + ImageDataName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    BinaryFormatter binFormat1 = new BinaryFormatter();
                    if (fs.Length > 0)
                    {
                        ImageDataFile = (ArrayList)binFormat1.Deserialize(fs);
                    }
                    fs.Flush();
                    fs.Dispose();
                }
                Thread.Sleep(200);
                using (System.IO.FileStream fs = new System.IO.FileStream(strPath + ImageDataName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write))
                {
                    BinaryFormatter binFormat = new BinaryFormatter();
                    binFormat.Serialize(fs, ImageDataFile);
                    fs.Flush();
                    fs.Dispose();
                }
                byte[] Result = (byte[])ImageDataFile[ModelNum - 1];
                ImageDataFile.Clear();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                return Result;
            }
            catch (Exception ex)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                ImageDataFile.Clear();
                return null; ;
            }
        }

        public bool CreatModelRegion(double[] X, double[] Y, out HObject ModelRegion)
        {
            try
            {
                HObject hoContour;
                HOperatorSet.GenEmptyObj(out hoContour);
                HObject hoCotrClose;
                HOperatorSet.GenEmptyObj(out hoCotrClose);
                HObject ho_hoRegionContourCountX1;
                HOperatorSet.GenEmptyObj(out ho_hoRegionContourCountX1);
                HTuple hv_tRowCountourX = new HTuple();
                HTuple hv_tColCountourX = new HTuple();
                hv_tRowCountourX = (HTuple)Y;
                hv_tColCountourX = (HTuple)X;
                hoContour.Dispose();
                HOperatorSet.GenContourPolygonXld(out hoContour, hv_tRowCountourX, hv_tColCountourX);
                hoCotrClose.Dispose();
                HOperatorSet.CloseContoursXld(hoContour, out hoCotrClose);
                ho_hoRegionContourCountX1.Dispose();
                HOperatorSet.GenRegionContourXld(hoCotrClose, out ho_hoRegionContourCountX1, "filled");
                ModelRegion = ho_hoRegionContourCountX1;
                hoContour.Dispose();
                hoCotrClose.Dispose();
                return true;
            }
            catch
            {
                ModelRegion = null;
                return false;
            }
        }

        private bool Match()
        {
            try
            {
                int MI_AllCounts = 0;
                SerialMatchResultALL MySerialMatchResults = new SerialMatchResultALL();
                MySerialMatchResults.AllMatchCounsPX = new double[10];
                MySerialMatchResults.AllMatchCounsPY = new double[10];
                MySerialMatchResults.AllMatchScores = new ArrayList();
                MySerialMatchResults.AllMatchSerNums = new ArrayList();
                MySerialMatchResults.EachCountLenth = new ArrayList();
                MySerialMatchResults.EachModelMatchNum = new ArrayList();
                Logger.Instance.WriteLog("----------MemoryReceive---匹配开始------", Logger.LogType.Information, null);
                if (InputModelCounts.Count == 1)
                {
                    CurMatchCount = 0;
                    MatchCurWide = 1;
                }
                for (int I = CurMatchCount; I < InputModelCounts.Count; I++)
                {
                    int SingleMatchNums = 0;
                    ArrayList SingleMatchScores = new ArrayList();
                    int iTemp = (int)InputModelCounts[I];
                    MatchModelParam = (SerialModelParamIn)ModelParamArray[iTemp];
                    InputShapeMatchs = (ShapeMatch[])ModelMatchArray[iTemp];
                    if (MatchModelParam.M_IsAutoResult && MI_AllCounts > 0 && InputModelCounts.Count > 1)
                    {
                        CurMatchCount = I;
                        MySerialMatchResults.CurWideNum = MatchCurWide++;
                        break;
                    }
                    if (I == InputModelCounts.Count - 1)
                    {
                        CurMatchCount = 0;
                        MySerialMatchResults.CurWideNum = MatchCurWide;
                        MatchCurWide = 1;
                    }
                    HObject PreProcessImage = null;
                    Logger.Instance.WriteLog("----------MemoryReceive---图像预处理------", Logger.LogType.Information, null);
                    MyImagePro.ImagePreProcess(MatchModelParam.ImageProcessMode, MatchModelParam.Smooth, MatchModelParam.Contrast, MatchModelParam.OverlapWidth, MatchModelParam.OverlapHeight, MatchModelParam.OverlapAmbiguity, HoImage, out PreProcessImage);
                    GC.Collect();
                    HOperatorSet.SetSystem("border_shape_models", "false");
                    HObject[] ScaleImageObjects = new HObject[MatchModelParam.M_nRowNum * MatchModelParam.M_nColumnNum];
                    HObject[] ModelImageObjects = new HObject[MatchModelParam.M_nRowNum * MatchModelParam.M_nColumnNum];
                    for (int i = 0; i < ScaleImageObjects.Length; i++)
                    {
                        HOperatorSet.GenEmptyObj(out ScaleImageObjects[i]);
                        ScaleImageObjects[i].Dispose();
                    }
                    HOperatorSet.GetImageSize(PreProcessImage, out Width1, out Height1);
                    if (MatchModelParam.M_IsMatchRegion)
                    {
                        for (int warp = 0; warp < MatchModelParam.M_nRowNum; warp++)
                        {
                            double[] mRowBegVal = new double[MatchModelParam.M_nColumnNum];
                            double[] mColBegVal = new double[MatchModelParam.M_nColumnNum];
                            double[] mRowEndVal = new double[MatchModelParam.M_nColumnNum];
                            double[] mColEndVal = new double[MatchModelParam.M_nColumnNum];
                            for (int wefv = 0; wefv < MatchModelParam.M_nColumnNum; wefv++)
                            {
                                mRowBegVal[wefv] = MatchModelParam.M_nOffsetY + MatchModelParam.M_nRegHeight * warp + MatchModelParam.M_nIntervalY * warp;
                                mColBegVal[wefv] = MatchModelParam.M_nOffsetX + MatchModelParam.M_nRegWidth * wefv + MatchModelParam.M_nIntervalX * wefv;
                                mRowEndVal[wefv] = MatchModelParam.M_nOffsetY + MatchModelParam.M_nRegHeight * (warp + 1) + MatchModelParam.M_nIntervalY * warp;
                                mColEndVal[wefv] = MatchModelParam.M_nOffsetX + MatchModelParam.M_nRegWidth * (wefv + 1) + MatchModelParam.M_nIntervalX * wefv;
                                HOperatorSet.SetSystem("clip_region", "false");
                                HOperatorSet.GenRectangle1(out ScaleImageObjects[warp * MatchModelParam.M_nColumnNum + wefv], mRowBegVal[wefv], mColBegVal[wefv], mRowEndVal[wefv], mColEndVal[wefv]);
                            }
                        }
                        HObject ReducedImage = new HObject();
                        for (int h = 0; h < ScaleImageObjects.Length; h++)
                        {
                            HOperatorSet.ReduceDomain(PreProcessImage, ScaleImageObjects[h], out ReducedImage);
                            HOperatorSet.WriteImage(ReducedImage, "jpeg", 0, strPath + "Imag" + h);
                            ReducedImage.Dispose();
                            HOperatorSet.ReadImage(out ReducedImage, strPath + "Imag" + h);
                            double ModelRegionCenter = 0;
                            if (MatchModelParam.M_IsYCenter)
                            {
                                HTuple AreaVal = null;
                                HTuple YCenterTuple = null;
                                HTuple XArea = null;
                                HOperatorSet.AreaCenter(ScaleImageObjects[h], out AreaVal, out YCenterTuple, out XArea);
                                ModelRegionCenter = YCenterTuple.D;
                            }
                            ScaleImageObjects[h].Dispose();
                            if (MatchModelParam.M_IntervalMatchNums != 0)
                            {
                                if (I % 2 == 1 && h == 0)
                                {
                                    CropImage.Dispose();
                                    HOperatorSet.ReduceDomain(ReducedImage, IntReduceRegion11, out CropImage);
                                    ReducedImage.Dispose();
                                    HOperatorSet.CopyImage(CropImage, out ReducedImage);
                                    CropImage.Dispose();
                                }
                                else if (I % 2 == 1 && h == 1)
                                {
                                    CropImage.Dispose();
                                    HOperatorSet.ReduceDomain(ReducedImage, IntReduceRegion12, out CropImage);
                                    ReducedImage.Dispose();
                                    HOperatorSet.CopyImage(CropImage, out ReducedImage);
                                    CropImage.Dispose();
                                }
                            }
                            //匹配的时候QF相机效果不太好加扣除轮廓并填充白色，轮廓每一个产品都有差别，需要在找到匹配图案轮廓后切除,RouteCutLine
                            if (MatchModelParam.M_IntervalMatchNums == 0 && MatchModelParam.M_IsRouteMatch && InputModelCounts.Count > 1)
                            {
                                int ROdetectCenterX = (int)((MatchModelParam.FTPointsX.Min() + MatchModelParam.FTPointsX.Max()) / 2);//第一个流道目标的外接矩形形心X
                                int ROdetectCenterY = (int)((MatchModelParam.FTPointsY.Min() + MatchModelParam.FTPointsY.Max()) / 2);
                                int offest1 = ROdetectCenterX - RouteCutLineCX;//第一个流道和此次流道中心的偏移
                                int offest2 = ROdetectCenterY - RouteCutLineCY;
                                int ROWidth = (int)(MatchModelParam.FTPointsX.Max() - MatchModelParam.FTPointsX.Min());
                                int ROHeight = (int)(MatchModelParam.FTPointsY.Max() - MatchModelParam.FTPointsY.Min());
                                HObject ModifiedImage = new HObject();
                                HObject RemoveRegion = new HObject();
                                for (int _XCount = 0; _XCount < FirstCutLineCX.Count; _XCount++)
                                {
                                    int MRouteCenterX = (int)(offest1 + (double)FirstCutLineCX[_XCount]);
                                    int MRouteCenterY = (int)(offest2 + (double)FirstCutLineCY[_XCount]);
                                    RemoveRegion.Dispose();
                                    HOperatorSet.SetSystem("clip_region", "false");
                                    HOperatorSet.GenRectangle1(out RemoveRegion, MRouteCenterY - ROHeight / 2 - 35, MRouteCenterX - ROWidth / 2 - 35, MRouteCenterY + ROHeight / 2 + 35, MRouteCenterX + ROWidth / 2 + 35);
                                    HOperatorSet.Complement(RemoveRegion, out RemoveRegion);
                                    HOperatorSet.PaintRegion(RemoveRegion, PreProcessImage, out ModifiedImage, 255, "fill");
                                    HOperatorSet.WriteImage(ModifiedImage, "bmp", 0, strPath + "RoutImg" + h);
                                    RemoveRegion.Dispose();
                                    bool retMatch = false;
                                    if (MatchModelParam.MatchMode == 1)
                                    {
                                        retMatch = MyImagePro.GeneralModelMatch(MatchModelParam, InputShapeMatchs, ModifiedImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                    }
                                    else if (MatchModelParam.MatchMode == 2)
                                    {
                                        retMatch = MyImagePro.LRModelMatch(MatchModelParam, InputShapeMatchs, ModifiedImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                    }
                                    else if (MatchModelParam.MatchMode == 3)
                                    {
                                        retMatch = MyImagePro.AngleModelMatch(MatchModelParam, InputShapeMatchs, ModifiedImage, I, MRouteCenterX, MRouteCenterY, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                    }
                                    else if (MatchModelParam.MatchMode == 4)
                                    {
                                        retMatch = MyImagePro.LRAndAngleModelMatch(MatchModelParam, InputShapeMatchs, ModifiedImage, I, MRouteCenterX, MRouteCenterY, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                    }
                                    ModifiedImage.Dispose();
                                    MySerialMatchResults.EachModelMatchNum.Add(SingleMatchNums);
                                    if (retMatch && SingleMatchNums != 0)
                                    {
                                        int PerMatchResultLenth = SingleMatchCounsPX.Length / SingleMatchNums;
                                        Array.Resize(ref MySerialMatchResults.AllMatchCounsPX, MI_AllCounts + SingleMatchCounsPX.Length);
                                        Array.Resize(ref MySerialMatchResults.AllMatchCounsPY, MI_AllCounts + SingleMatchCounsPX.Length);
                                        for (int _MCount = 0; _MCount < SingleMatchCounsPX.Length; _MCount++)
                                        {
                                            MySerialMatchResults.AllMatchCounsPX[MI_AllCounts + _MCount] = SingleMatchCounsPX[_MCount];
                                            MySerialMatchResults.AllMatchCounsPY[MI_AllCounts + _MCount] = SingleMatchCounsPY[_MCount];
                                        }
                                        for (int jjj = 0; jjj < SingleMatchNums; jjj++)
                                        {
                                            MySerialMatchResults.AllMatchScores.Add(SingleMatchScores[jjj]);
                                            MySerialMatchResults.AllMatchSerNums.Add(iTemp + 1);
                                            MySerialMatchResults.EachCountLenth.Add(PerMatchResultLenth);
                                        }
                                        MI_AllCounts += SingleMatchCounsPX.Length;
                                        MySerialMatchResults.AllMatchNums += SingleMatchNums;
                                        SingleMatchScores.Clear();
                                    }
                                    else if (SingleMatchNums == 0)
                                    {
                                        continue;
                                    }
                                    if (SingleMatchCounsPY.Min() > 0 && SingleMatchCounsPY.Max() < Height1)
                                    {
                                        if (MatchModelParam.M_ModelPos == "L")
                                        {
                                            LYMin.Add(SingleMatchCounsPY.Min());
                                            LYMax.Add(SingleMatchCounsPY.Max());
                                        }
                                        else
                                        {
                                            RYMin.Add(SingleMatchCounsPY.Min());
                                            RYMax.Add(SingleMatchCounsPY.Max());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                bool ret = false;
                                if (MatchModelParam.MatchMode == 1)
                                {
                                    if (!MatchModelParam.M_IsYCenter)
                                        ret = MyImagePro.GeneralModelMatch(MatchModelParam, InputShapeMatchs, ReducedImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                    else
                                        ret = MyImagePro.GeneralModelMatch2(MatchModelParam, InputShapeMatchs, ReducedImage, ModelRegionCenter, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                }
                                else if (MatchModelParam.MatchMode == 2)
                                {
                                    ret = MyImagePro.LRModelMatch(MatchModelParam, InputShapeMatchs, ReducedImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                }
                                else if (MatchModelParam.MatchMode == 3)
                                {
                                    ret = MyImagePro.AngleModelMatch(MatchModelParam, InputShapeMatchs, ReducedImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                }
                                else if (MatchModelParam.MatchMode == 4)
                                {
                                    ret = MyImagePro.LRAndAngleModelMatch(MatchModelParam, InputShapeMatchs, ReducedImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                }
                                ReducedImage.Dispose();
                                MySerialMatchResults.EachModelMatchNum.Add(SingleMatchNums);
                                if (ret && SingleMatchNums != 0)
                                {
                                    IntervalMatch(h, I, ref SingleMatchNums, ref SingleMatchScores);
                                    if (SingleMatchNums != 0)
                                    {
                                        int PerMatchResultLenth;
                                        if (MatchModelParam.M_IntervalMatchNums != 0 && MatchModelParam.M_IsRouteMatch && InputModelCounts.Count > 1)
                                        {
                                            ArrayList X2DArray = new ArrayList();
                                            ArrayList Y2DArray = new ArrayList();
                                            int AllMatchNumLenth = 0;
                                            for (int i = 0; i < SingleMatchNums; i++)
                                            {
                                                int SinglePerResultLenth = SingleMatchCounsPX.Length / SingleMatchNums;
                                                if (i == 0)
                                                {
                                                    AllMatchNumLenth = 0;
                                                }
                                                else
                                                {
                                                    AllMatchNumLenth += SinglePerResultLenth;
                                                }
                                                double[] Xsingl = new double[SinglePerResultLenth];
                                                double[] Ysingl = new double[SinglePerResultLenth];
                                                for (int j = 0; j < SinglePerResultLenth; j++)
                                                {
                                                    Xsingl[j] = SingleMatchCounsPX[AllMatchNumLenth + j];
                                                    Ysingl[j] = SingleMatchCounsPY[AllMatchNumLenth + j];
                                                }
                                                X2DArray.Add(Xsingl);
                                                Y2DArray.Add(Ysingl);
                                            }
                                            FirstCutLineCX.Clear();
                                            FirstCutLineCY.Clear();
                                            for (int i = 0; i < SingleMatchNums; i++)
                                            {
                                                double[] XsinglPosi = (double[])X2DArray[i];
                                                double[] YsinglPosi = (double[])Y2DArray[i];
                                                double FirstCutLineCenterX = (int)(XsinglPosi.Max() + XsinglPosi.Min()) / 2;
                                                double FirstCutLineCenterY = (int)(YsinglPosi.Max() + YsinglPosi.Min()) / 2;
                                                FirstCutLineCX.Add(FirstCutLineCenterX);
                                                FirstCutLineCY.Add(FirstCutLineCenterY);
                                            }
                                            X2DArray.Clear();
                                            Y2DArray.Clear();
                                            RouteCutLineCX = (int)((MatchModelParam.CounterPointsX.Min() + MatchModelParam.CounterPointsX.Max()) / 2);
                                            RouteCutLineCY = (int)((MatchModelParam.CounterPointsY.Min() + MatchModelParam.CounterPointsY.Max()) / 2);
                                        }
                                        if (SingleMatchCounsPY.Min() > 0 && SingleMatchCounsPY.Max() < Height1)
                                        {
                                            if (MatchModelParam.M_ModelPos == "L")
                                            {
                                                LYMin.Add(SingleMatchCounsPY.Min());
                                                LYMax.Add(SingleMatchCounsPY.Max());
                                            }
                                            else
                                            {
                                                RYMin.Add(SingleMatchCounsPY.Min());
                                                RYMax.Add(SingleMatchCounsPY.Max());
                                            }
                                        }
                                        PerMatchResultLenth = SingleMatchCounsPX.Length / SingleMatchNums;
                                        Array.Resize(ref MySerialMatchResults.AllMatchCounsPX, MI_AllCounts + SingleMatchCounsPX.Length);
                                        Array.Resize(ref MySerialMatchResults.AllMatchCounsPY, MI_AllCounts + SingleMatchCounsPX.Length);
                                        for (int _MCount = 0; _MCount < SingleMatchCounsPX.Length; _MCount++)
                                        {
                                            MySerialMatchResults.AllMatchCounsPX[MI_AllCounts + _MCount] = SingleMatchCounsPX[_MCount];
                                            MySerialMatchResults.AllMatchCounsPY[MI_AllCounts + _MCount] = SingleMatchCounsPY[_MCount];
                                        }
                                        for (int jjj = 0; jjj < SingleMatchNums; jjj++)
                                        {
                                            MySerialMatchResults.AllMatchScores.Add(SingleMatchScores[jjj]);
                                            MySerialMatchResults.AllMatchSerNums.Add(iTemp + 1);
                                            MySerialMatchResults.EachCountLenth.Add(PerMatchResultLenth);
                                        }
                                        MI_AllCounts += SingleMatchCounsPX.Length;
                                        MySerialMatchResults.AllMatchNums += SingleMatchNums;
                                        SingleMatchScores.Clear();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!MatchModelParam.M_IsAutoResult && I % 2 == 1 && MatchModelParam.M_IntervalMatchNums != 0)
                        {
                            if (I == 1)
                            {
                                CropImage.Dispose();
                                HOperatorSet.ReduceDomain(PreProcessImage, IntReduceRegion11, out CropImage);
                            }
                            PreProcessImage.Dispose();
                            HOperatorSet.CopyImage(CropImage, out PreProcessImage);
                        }
                        if (MatchModelParam.M_IntervalMatchNums == 0 && MatchModelParam.M_IsRouteMatch && InputModelCounts.Count > 1)
                        {
                            int ROdetectCenterX = (int)((MatchModelParam.FTPointsX.Min() + MatchModelParam.FTPointsX.Max()) / 2);//第一个流道目标的外接矩形形心X
                            int ROdetectCenterY = (int)((MatchModelParam.FTPointsY.Min() + MatchModelParam.FTPointsY.Max()) / 2);
                            int offest1 = ROdetectCenterX - RouteCutLineCX;//第一个流道和此次流道中心的偏移
                            int offest2 = ROdetectCenterY - RouteCutLineCY;
                            int ROWidth = (int)(MatchModelParam.FTPointsX.Max() - MatchModelParam.FTPointsX.Min());
                            int ROHeight = (int)(MatchModelParam.FTPointsY.Max() - MatchModelParam.FTPointsY.Min());
                            HObject ModifiedImage = new HObject();
                            HObject RemoveRegion = new HObject();
                            for (int _XCount = 0; _XCount < FirstCutLineCX.Count; _XCount++)
                            {
                                int MRouteCenterX = (int)(offest1 + (double)FirstCutLineCX[_XCount]);
                                int MRouteCenterY = (int)(offest2 + (double)FirstCutLineCY[_XCount]);
                                RemoveRegion.Dispose();
                                HOperatorSet.SetSystem("clip_region", "false");
                                HOperatorSet.GenRectangle1(out RemoveRegion, MRouteCenterY - ROHeight / 2 - 35, MRouteCenterX - ROWidth / 2 - 35, MRouteCenterY + ROHeight / 2 + 35, MRouteCenterX + ROWidth / 2 + 35);
                                HOperatorSet.Complement(RemoveRegion, out RemoveRegion);
                                HOperatorSet.PaintRegion(RemoveRegion, PreProcessImage, out ModifiedImage, 255, "fill");
                                HOperatorSet.WriteImage(ModifiedImage, "bmp", 0, strPath + "RoutImg" + _XCount);
                                RemoveRegion.Dispose();
                                bool retMatch = false;
                                if (MatchModelParam.MatchMode == 1)
                                {
                                    retMatch = MyImagePro.GeneralModelMatch(MatchModelParam, InputShapeMatchs, ModifiedImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                }
                                else if (MatchModelParam.MatchMode == 2)
                                {
                                    retMatch = MyImagePro.LRModelMatch(MatchModelParam, InputShapeMatchs, ModifiedImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                }
                                else if (MatchModelParam.MatchMode == 3)
                                {
                                    retMatch = MyImagePro.AngleModelMatch(MatchModelParam, InputShapeMatchs, ModifiedImage, I, MRouteCenterX, MRouteCenterY, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                }
                                else if (MatchModelParam.MatchMode == 4)
                                {
                                    retMatch = MyImagePro.LRAndAngleModelMatch(MatchModelParam, InputShapeMatchs, ModifiedImage, I, MRouteCenterX, MRouteCenterY, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                                }
                                ModifiedImage.Dispose();
                                MySerialMatchResults.EachModelMatchNum.Add(SingleMatchNums);
                                if (retMatch && SingleMatchNums != 0)
                                {
                                    int PerMatchResultLenth = SingleMatchCounsPX.Length / SingleMatchNums;
                                    Array.Resize(ref MySerialMatchResults.AllMatchCounsPX, MI_AllCounts + SingleMatchCounsPX.Length);
                                    Array.Resize(ref MySerialMatchResults.AllMatchCounsPY, MI_AllCounts + SingleMatchCounsPX.Length);
                                    for (int _MCount = 0; _MCount < SingleMatchCounsPX.Length; _MCount++)
                                    {
                                        MySerialMatchResults.AllMatchCounsPX[MI_AllCounts + _MCount] = SingleMatchCounsPX[_MCount];
                                        MySerialMatchResults.AllMatchCounsPY[MI_AllCounts + _MCount] = SingleMatchCounsPY[_MCount];
                                    }
                                    for (int jjj = 0; jjj < SingleMatchNums; jjj++)
                                    {
                                        MySerialMatchResults.AllMatchScores.Add(SingleMatchScores[jjj]);
                                        MySerialMatchResults.AllMatchSerNums.Add(iTemp + 1);
                                        MySerialMatchResults.EachCountLenth.Add(PerMatchResultLenth);
                                    }
                                    MI_AllCounts += SingleMatchCounsPX.Length;
                                    MySerialMatchResults.AllMatchNums += SingleMatchNums;
                                    SingleMatchScores.Clear();
                                }
                                else if (SingleMatchNums == 0)
                                {
                                    continue;
                                }
                                if (SingleMatchCounsPY.Min() > 0 && SingleMatchCounsPY.Max() < Height1)
                                {
                                    if (MatchModelParam.M_ModelPos == "L")
                                    {
                                        LYMin.Add(SingleMatchCounsPY.Min());
                                        LYMax.Add(SingleMatchCounsPY.Max());
                                    }
                                    else
                                    {
                                        RYMin.Add(SingleMatchCounsPY.Min());
                                        RYMax.Add(SingleMatchCounsPY.Max());
                                    }
                                }
                            }
                            PreProcessImage.Dispose();
                        }
                        else
                        {
                            bool ret = false;
                            if (MatchModelParam.MatchMode == 1)
                            {
                                ret = MyImagePro.GeneralModelMatch(MatchModelParam, InputShapeMatchs, PreProcessImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                            }
                            else if (MatchModelParam.MatchMode == 2)
                            {
                                ret = MyImagePro.LRModelMatch(MatchModelParam, InputShapeMatchs, PreProcessImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                            }
                            else if (MatchModelParam.MatchMode == 3)
                            {
                                ret = MyImagePro.AngleModelMatch(MatchModelParam, InputShapeMatchs, PreProcessImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                            }
                            else if (MatchModelParam.MatchMode == 4)
                            {
                                ret = MyImagePro.LRAndAngleModelMatch(MatchModelParam, InputShapeMatchs, PreProcessImage, I, out SingleMatchNums, out SingleMatchCounsPX, out SingleMatchCounsPY, out SingleMatchScores);
                            }
                            PreProcessImage.Dispose();
                            MySerialMatchResults.EachModelMatchNum.Add(SingleMatchNums);
                            if (ret && SingleMatchNums != 0)
                            {
                                IntervalMatch(0, I, ref SingleMatchNums, ref SingleMatchScores);
                                int PerMatchResultLenth;
                                if (SingleMatchNums != 0)
                                {
                                    if (MatchModelParam.M_IntervalMatchNums != 0 && MatchModelParam.M_IsRouteMatch && InputModelCounts.Count > 1)
                                    {
                                        ArrayList X2DArray = new ArrayList();
                                        ArrayList Y2DArray = new ArrayList();
                                        int AllMatchNumLenth = 0;
                                        for (int i = 0; i < SingleMatchNums; i++)
                                        {
                                            int SinglePerResultLenth = SingleMatchCounsPX.Length / SingleMatchNums;
                                            if (i == 0)
                                            {
                                                AllMatchNumLenth = 0;
                                            }
                                            else
                                            {
                                                AllMatchNumLenth += SinglePerResultLenth;
                                            }
                                            double[] Xsingl = new double[SinglePerResultLenth];
                                            double[] Ysingl = new double[SinglePerResultLenth];
                                            for (int j = 0; j < SinglePerResultLenth; j++)
                                            {
                                                Xsingl[j] = SingleMatchCounsPX[AllMatchNumLenth + j];
                                                Ysingl[j] = SingleMatchCounsPY[AllMatchNumLenth + j];
                                            }
                                            X2DArray.Add(Xsingl);
                                            Y2DArray.Add(Ysingl);
                                        }
                                        FirstCutLineCX.Clear();
                                        FirstCutLineCY.Clear();
                                        for (int i = 0; i < SingleMatchNums; i++)
                                        {
                                            double[] XsinglPosi = (double[])X2DArray[i];
                                            double[] YsinglPosi = (double[])Y2DArray[i];
                                            double FirstCutLineCenterX = (int)(XsinglPosi.Max() + XsinglPosi.Min()) / 2;
                                            double FirstCutLineCenterY = (int)(YsinglPosi.Max() + YsinglPosi.Min()) / 2;
                                            FirstCutLineCX.Add(FirstCutLineCenterX);
                                            FirstCutLineCY.Add(FirstCutLineCenterY);
                                        }
                                        X2DArray.Clear();
                                        Y2DArray.Clear();
                                        RouteCutLineCX = (int)((MatchModelParam.CounterPointsX.Min() + MatchModelParam.CounterPointsX.Max()) / 2);
                                        RouteCutLineCY = (int)((MatchModelParam.CounterPointsY.Min() + MatchModelParam.CounterPointsY.Max()) / 2);
                                    }
                                    if (SingleMatchCounsPY.Min() > 0 && SingleMatchCounsPY.Max() < Height1)
                                    {
                                        if (MatchModelParam.M_ModelPos == "L")
                                        {
                                            LYMin.Add(SingleMatchCounsPY.Min());
                                            LYMax.Add(SingleMatchCounsPY.Max());
                                        }
                                        else
                                        {
                                            RYMin.Add(SingleMatchCounsPY.Min());
                                            RYMax.Add(SingleMatchCounsPY.Max());
                                        }
                                    }
                                    PerMatchResultLenth = SingleMatchCounsPX.Length / SingleMatchNums;
                                    Array.Resize(ref MySerialMatchResults.AllMatchCounsPX, MI_AllCounts + SingleMatchCounsPX.Length);
                                    Array.Resize(ref MySerialMatchResults.AllMatchCounsPY, MI_AllCounts + SingleMatchCounsPX.Length);
                                    for (int _MCount = 0; _MCount < SingleMatchCounsPX.Length; _MCount++)
                                    {
                                        MySerialMatchResults.AllMatchCounsPX[MI_AllCounts + _MCount] = SingleMatchCounsPX[_MCount];
                                        MySerialMatchResults.AllMatchCounsPY[MI_AllCounts + _MCount] = SingleMatchCounsPY[_MCount];
                                    }
                                    for (int jjj = 0; jjj < SingleMatchNums; jjj++)
                                    {
                                        MySerialMatchResults.AllMatchScores.Add(SingleMatchScores[jjj]);
                                        MySerialMatchResults.AllMatchSerNums.Add(iTemp + 1);
                                        MySerialMatchResults.EachCountLenth.Add(PerMatchResultLenth);
                                    }
                                    MI_AllCounts += SingleMatchCounsPX.Length;
                                    MySerialMatchResults.AllMatchNums += SingleMatchNums;
                                    SingleMatchScores.Clear();
                                }
                            }
                        }
                    }
                }
                Logger.Instance.WriteLog("----------MemoryReceive---匹配完成------", Logger.LogType.Information, null);
                IntReduceRegion11.Dispose();
                IntReduceRegion12.Dispose();
                LYMin.Sort();
                LYMax.Sort();
                RYMin.Sort();
                RYMax.Sort();
                if (LYMin.Count != 0)
                {
                    MySerialMatchResults.LRLenth[0] = ((double)LYMin[0]);
                }
                else
                {
                    MySerialMatchResults.LRLenth[0] = 0;
                }
                if (LYMax.Count != 0)
                {
                    MySerialMatchResults.LRLenth[1] = (double)LYMax[LYMax.Count - 1];
                }
                else
                {
                    MySerialMatchResults.LRLenth[1] = 0;
                }
                if (RYMin.Count != 0)
                {
                    MySerialMatchResults.LRLenth[2] = (double)RYMin[0];
                }
                else
                {
                    MySerialMatchResults.LRLenth[2] = 0;
                }
                if (RYMax.Count != 0)
                {
                    MySerialMatchResults.LRLenth[3] = (double)RYMax[RYMax.Count - 1];
                }
                else
                {
                    MySerialMatchResults.LRLenth[3] = 0;
                }
                LYMin.Clear();
                LYMax.Clear();
                RYMin.Clear();
                RYMax.Clear();
                XmlSerializer xml = new XmlSerializer(typeof(SerialMatchResultALL));
                byte[] tmpBytesWrite = null;
                using (System.IO.MemoryStream xms = new System.IO.MemoryStream())
                {
                    try
                    {
                        xml.Serialize(xms, MySerialMatchResults);
                        tmpBytesWrite = xms.ToArray();
                        Logger.Instance.WriteLog("----------MemoryReceive---保存匹配结果到共享内存中------", Logger.LogType.Information, null);
                        MemMatchRes.Write(tmpBytesWrite, 0, tmpBytesWrite.Length);
                        xms.Dispose();
                        xms.Close();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("序列化失败");
                        Logger.Instance.WriteLog("----------MemoryReceive---匹配结果序列化失败------", Logger.LogType.Information, null);
                        SendMessage(FrmMainHandle, WM_MatchResult, 0, 0);
                        return false;
                    }
                }
                MySerialMatchResults.AllMatchScores.Clear();
                MySerialMatchResults.AllMatchSerNums.Clear();
                MySerialMatchResults.EachCountLenth.Clear();
                MySerialMatchResults.EachModelMatchNum.Clear();
                Logger.Instance.WriteLog("----------MemoryReceive---匹配结果返回------", Logger.LogType.Information, null);
                SendMessage(FrmMainHandle, WM_MatchResult, 0, tmpBytesWrite.Length);
                GC.Collect();
                GC.WaitForPendingFinalizers();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteLog("----------MemoryReceive---匹配异常------", Logger.LogType.Information, null);
                SendMessage(FrmMainHandle, WM_MatchResult, 0, 0);
                return false;
            }
        }
        private ArrayList InputModelCounts = new ArrayList();
        private ArrayList ModelParamArray = new ArrayList();
        private ArrayList ModelMatchArray = new ArrayList();
        private ShapeMatch[] InputShapeMatchs = new ShapeMatch[3];
        //计件匹配程序
        private bool IntervalMatch(int RegionIndex, int i, ref int SingleMatchNums, ref ArrayList SingleMatchScores)
        {
            try
            {
                if (MatchModelParam.M_IntervalMatchNums != 0)
                {
                    if (i % 2 == 0)
                    {
                        SelectedRank(0, 0, ref SingleMatchNums, ref SingleMatchScores);
                        int R1 = (int)MatchModelParam.CounterPointsY.Max();
                        int FCount = MatchModelParam.FTCount;
                        double[] Centers = new double[FCount];
                        int Pstarts=0;
                        for (int p = 0; p < FCount; p++)
                        {
                            int PCOunt = MatchModelParam.FTPLength[p];
                            if(p == 0)
                            {
                                Pstarts = 0;
                            }
                            else
                            {
                                Pstarts += MatchModelParam.FTPLength[p-1];
                            }
                            double[] YArray = new double[PCOunt];
                            for (int i1 = 0; i1 < PCOunt; i1++)
                            {
                                YArray[i1] = MatchModelParam.FTPointsY[Pstarts + i1];
                            }
                            Centers[p] = (YArray.Min() + YArray.Max()) / 2;
                        }
                        int R2 = (int)Centers.Max();
                        int offset = Math.Abs(R2 - R1);
                        int PerResultLenth = SingleMatchCounsPX.Length / SingleMatchNums;
                        double[] _AreasX = new double[PerResultLenth];
                        double[] _AreasY = new double[PerResultLenth];
                        for (int v1 = 0; v1 < PerResultLenth; v1++)
                        {
                            _AreasX[v1] = SingleMatchCounsPX[v1];
                            _AreasY[v1] = SingleMatchCounsPY[v1];
                        }
                        HObject ModelRegion = new HObject();
                        ModelRegion.Dispose();
                        MyImagePro.CreatModelRegion(_AreasX, _AreasY, out ModelRegion);
                        HTuple AArea = null;
                        HTuple RRow = null;
                        HTuple CColumn = null;
                        HOperatorSet.AreaCenter(ModelRegion, out AArea, out RRow, out CColumn);
                        ModelRegion.Dispose();
                        //新增，防止匹配的第一个图形不是我们所处理的图形
                        int LineCutMaxY = (int)_AreasY.Max();
                        if (R1 > R2)
                        {
                            LineCutMaxY -= offset;
                        }
                        else
                        {
                            LineCutMaxY += offset;
                        }
                        if (RegionIndex == 0)
                        {
                            IntReduceRegion11.Dispose();
                            HOperatorSet.SetSystem("clip_region", "false");
                            HOperatorSet.GenRectangle1(out IntReduceRegion11, 0, 0, LineCutMaxY, Width1);
                        }
                        else if (RegionIndex == 1)
                        {
                            IntReduceRegion12.Dispose();
                            HOperatorSet.SetSystem("clip_region", "false");
                            HOperatorSet.GenRectangle1(out IntReduceRegion12, 0, 0, LineCutMaxY, Width1);
                        }
                    }

                    int OriginNum = 0;
                    if (MatchModelParam.ModelName == "1")
                    {
                        OriginNum = 0;
                    }
                    else if (MatchModelParam.ModelName == "2")
                    {
                        OriginNum = 1;
                    }
                    else if (MatchModelParam.ModelName == "3")
                    {
                        OriginNum = 2;
                    }
                    else if (MatchModelParam.ModelName == "4")
                    {
                        OriginNum = 3;
                    }
                    else if (MatchModelParam.ModelName == "5")
                    {
                        OriginNum = 4;
                    }
                    else if (MatchModelParam.ModelName == "6")
                    {
                        OriginNum = 5;
                    }
                    else if (MatchModelParam.ModelName == "7")
                    {
                        OriginNum = 6;
                    }
                    else if (MatchModelParam.ModelName == "8")
                    {
                        OriginNum = 7;
                    }
                    else if (MatchModelParam.ModelName == "9")
                    {
                        OriginNum = 8;
                    }
                    else if (MatchModelParam.ModelName == "10")
                    {
                        OriginNum = 9;
                    }
                    else if (MatchModelParam.ModelName == "11")
                    {
                        OriginNum = 10;
                    }
                    else if (MatchModelParam.ModelName == "12")
                    {
                        OriginNum = 11;
                    }
                    else if (MatchModelParam.ModelName == "13")
                    {
                        OriginNum = 12;
                    }
                    else if (MatchModelParam.ModelName == "14")
                    {
                        OriginNum = 13;
                    }
                    else if (MatchModelParam.ModelName == "15")
                    {
                        OriginNum = 14;
                    }
                    else if (MatchModelParam.ModelName == "16")
                    {
                        OriginNum = 15;
                    }
                    else if (MatchModelParam.ModelName == "17")
                    {
                        OriginNum = 16;
                    }
                    else if (MatchModelParam.ModelName == "18")
                    {
                        OriginNum = 17;
                    }
                    else if (MatchModelParam.ModelName == "19")
                    {
                        OriginNum = 18;
                    }
                    else if (MatchModelParam.ModelName == "20")
                    {
                        OriginNum = 19;
                    }
                    else if (MatchModelParam.ModelName == "21")
                    {
                        OriginNum = 20;
                    }
                    else if (MatchModelParam.ModelName == "22")
                    {
                        OriginNum = 21;
                    }
                    else if (MatchModelParam.ModelName == "23")
                    {
                        OriginNum = 22;
                    }
                    else if (MatchModelParam.ModelName == "24")
                    {
                        OriginNum = 23;
                    }
                    else if (MatchModelParam.ModelName == "25")
                    {
                        OriginNum = 24;
                    }
                    SelectedRank(MatchModelParam.M_IntervalMatchNums, OriginNum, ref SingleMatchNums, ref SingleMatchScores);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteLog("----------MemoryReceive---匹配异常------", Logger.LogType.Information, null);
                return false;
            }
        }
        public int SortNums(double[] a, ref int[] f)
        {
            try
            {
                for (int i = 0; i < a.Length; i++)
                {
                    int maxnum = i;
                    for (int j = i; j < a.Length; j++)
                        if (a[j] > a[maxnum]) maxnum = j;
                    double temp = a[maxnum];
                    a[maxnum] = a[i]; a[i] = temp;
                    temp = f[maxnum];
                    f[maxnum] = f[i]; f[i] = (int)temp;
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }
        private void SelectedRank(int NumMInterval, int RankSart, ref int SingleMatchNums, ref ArrayList SingleMatchScores)
        {
            ArrayList RightNumsCopies = new ArrayList();
            ArrayList X2DArray = new ArrayList();
            ArrayList Y2DArray = new ArrayList();
            try
            {
                RightNumsCopies.Clear();
                int lenth2 = 0;
                for (int i = 0; i < SingleMatchNums; i++)
                {
                    int SinglePerResultLenth = SingleMatchCounsPX.Length / SingleMatchNums;
                    if (i == 0)
                    {
                        lenth2 = 0;
                    }
                    else
                    {
                        lenth2 += SinglePerResultLenth;
                    }
                    double[] Xsingl = new double[SinglePerResultLenth];
                    double[] Ysingl = new double[SinglePerResultLenth];
                    for (int j = 0; j < SinglePerResultLenth; j++)
                    {
                        Xsingl[j] = SingleMatchCounsPX[lenth2 + j];
                        Ysingl[j] = SingleMatchCounsPY[lenth2 + j];
                    }
                    Y2DArray.Add(Ysingl);
                    X2DArray.Add(Xsingl);
                }
                ArrayList NumCorX = new ArrayList();
                ArrayList NumCorY = new ArrayList();
                ArrayList MatchNum = new ArrayList();
                HObject ModelRegion;
                HOperatorSet.GenEmptyObj(out ModelRegion);
                for (int i = 0; i < SingleMatchNums; i++)
                {
                    double[] XsinglPosi = (double[])Y2DArray[i];
                    double[] YsinglPosi = (double[])X2DArray[i];
                    HTuple Xp = new HTuple();
                    HTuple Yp = new HTuple();
                    for (int j = 0; j < MatchModelParam.MaxCarveNums; j++)
                    {
                        Yp[j] = YsinglPosi[j];
                        Xp[j] = XsinglPosi[j];
                    }
                    ModelRegion.Dispose();
                    HOperatorSet.GenContourPolygonXld(out ModelRegion, Xp, Yp);
                    HTuple AArea = new HTuple();
                    HTuple RRow = new HTuple();
                    HTuple CColumn = new HTuple();
                    HOperatorSet.AreaCenterPointsXld(ModelRegion, out AArea, out RRow, out CColumn);
                    ModelRegion.Dispose();
                    float[] PosX = CColumn.ToFArr();
                    float[] PosY = RRow.ToFArr();
                    NumCorY.Add(PosX[0]);
                    NumCorX.Add(PosY[0]);
                    MatchNum.Add(i);
                }
                NumsCor[] NumsCors = new NumsCor[MatchNum.Count];
                for (int i = 0; i < MatchNum.Count; i++)
                {
                    NumsCors[i].X = Convert.ToDouble(NumCorX[i]);
                    NumsCors[i].Y = Convert.ToDouble(NumCorY[i]);
                    NumsCors[i].Num = Convert.ToInt16(MatchNum[i]);
                }
                NumCorY.Sort();
                ArrayList NumCorYArray1 = new ArrayList();
                ArrayList NumCorYArray2 = new ArrayList();
                for (int i = 0; i < MatchNum.Count; i++)
                {
                    if (Convert.ToDouble(NumCorY[MatchNum.Count - 1]) - NumsCors[i].Y > 500)
                    {
                        NumCorYArray1.Add(NumsCors[i]);
                    }
                    else
                    {
                        NumCorYArray2.Add(NumsCors[i]);
                    }
                }
                NumsCor[] Nums1Cor = new NumsCor[NumCorYArray1.Count];
                NumsCor[] Nums2Cor = new NumsCor[NumCorYArray2.Count];
                for (int i = 0; i < NumCorYArray1.Count; i++)
                {
                    Nums1Cor[i] = (NumsCor)(NumCorYArray1[i]);
                }
                for (int i = 0; i < NumCorYArray2.Count; i++)
                {
                    Nums2Cor[i] = (NumsCor)(NumCorYArray2[i]);
                }
                double[] SinglArray1 = new double[Nums1Cor.Length];
                int[] IndexArray1 = new int[Nums1Cor.Length];
                double[] SinglArray2 = new double[Nums2Cor.Length];
                int[] IndexArray2 = new int[Nums2Cor.Length];

                //对流道号进行排序
                for (int i = 0; i < Nums1Cor.Length; i++)
                {
                    SinglArray1[i] = Nums1Cor[i].X;
                    IndexArray1[i] = Nums1Cor[i].Num;
                }
                for (int i = 0; i < Nums2Cor.Length; i++)
                {
                    SinglArray2[i] = Nums2Cor[i].X;
                    IndexArray2[i] = Nums2Cor[i].Num;
                }
                SortNums(SinglArray1, ref IndexArray1);
                SortNums(SinglArray2, ref IndexArray2);
                SingleMatchNums = 0;
                int lenth = 0;
                for (int i = RankSart; i < IndexArray1.Length; i++)
                {
                    double[] _AreasX = ((double[])Y2DArray[IndexArray1[i]]);
                    double[] _AreasY = ((double[])X2DArray[IndexArray1[i]]);
                    Array.Resize(ref SingleMatchCounsPX, (SingleMatchNums + 1) * _AreasX.Length);
                    Array.Resize(ref SingleMatchCounsPY, (SingleMatchNums + 1) * _AreasX.Length);
                    for (int p = 0; p < _AreasX.Length; p++)
                    {
                        SingleMatchCounsPX[lenth + p] = _AreasY[p];
                        SingleMatchCounsPY[lenth + p] = _AreasX[p];
                    }
                    lenth += _AreasX.Length;
                    RightNumsCopies.Add(SingleMatchScores[IndexArray1[i]]);
                    i += NumMInterval;
                    SingleMatchNums++;
                }
                for (int i = RankSart; i < IndexArray2.Length; i++)
                {
                    double[] _AreasX = ((double[])Y2DArray[IndexArray2[i]]);
                    double[] _AreasY = ((double[])X2DArray[IndexArray2[i]]);
                    Array.Resize(ref SingleMatchCounsPX, (SingleMatchNums + 1) * _AreasX.Length);
                    Array.Resize(ref SingleMatchCounsPY, (SingleMatchNums + 1) * _AreasX.Length);
                    for (int p = 0; p < _AreasX.Length; p++)
                    {
                        SingleMatchCounsPX[lenth + p] = _AreasY[p];
                        SingleMatchCounsPY[lenth + p] = _AreasX[p];
                    }
                    lenth += _AreasX.Length;
                    RightNumsCopies.Add(SingleMatchScores[IndexArray2[i]]);
                    i += NumMInterval;
                    SingleMatchNums++;
                }
                NumCorX.Clear();
                NumCorY.Clear();
                MatchNum.Clear();
                NumCorYArray1.Clear();
                NumCorYArray2.Clear();
                SingleMatchScores.Clear();
                SingleMatchScores = RightNumsCopies;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            X2DArray.Clear();
            Y2DArray.Clear();
        }

        private double[] SingleMatchCounsPX = null;
        private double[] SingleMatchCounsPY = null;
        private HTuple Width1 = null;
        private HTuple Height1 = null;
        private HObject IntReduceRegion11 = new HObject();
        private HObject IntReduceRegion12 = new HObject();
        private HObject CropImage = new HObject();
        ArrayList FirstCutLineCX = new ArrayList();
        ArrayList FirstCutLineCY = new ArrayList();
        int RouteCutLineCX = 0;//第一个轮廓中心
        int RouteCutLineCY = 0;
        ArrayList LYMin = new ArrayList();
        ArrayList LYMax = new ArrayList();
        ArrayList RYMin = new ArrayList();
        ArrayList RYMax = new ArrayList();
        int CurMatchCount = 0;
        int MatchCurWide = 1;
        private void FrmShapeMatch_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (RunningThr != null)
                RunningThr.Abort();
            Close();
            Application.Exit();
        }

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
            this.textBox1 = new TextBox();
            this.hWindow = new HWindowControl();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(29, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(100, 21);
            this.textBox1.TabIndex = 0;
            // 
            // hWindow
            // 
            this.hWindow.BackColor = Color.Black;
            this.hWindow.BorderColor = Color.Black;
            this.hWindow.ImagePart = new Rectangle(0, 0, 640, 480);
            this.hWindow.Location = new Point(12, 39);
            this.hWindow.Name = "hWindow";
            this.hWindow.Size = new Size(669, 442);
            this.hWindow.TabIndex = 2;
            this.hWindow.WindowSize = new Size(669, 442);
            // 
            // FrmShapeMatch
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(695, 514);
            this.Controls.Add(this.hWindow);
            this.Controls.Add(this.textBox1);
            this.Name = "FrmShapeMatch";
            this.Text = Title;
            this.FormClosed += new FormClosedEventHandler(this.FrmShapeMatch_FormClosed);
            this.Load += new EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
