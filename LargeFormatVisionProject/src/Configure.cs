/*
 * Holds the program's matching, edge-detection, calibration, marking-calibration and display
 * settings as public fields with built-in initial values, and moves them to and from one INI file
 * whose path is given to the constructor. ReadIniFile fills the fields from five sections (Match,
 * Edge, Calibration, MarkingCal and Other), each key spelled like its field, and passes a fallback
 * string with every lookup. When the file does not exist, ReadIniFile logs that and calls
 * SaveIniFile, so the current field values become the new file. SaveIniFile creates the file if
 * needed and writes each persisted field back as text, in the same section order as the read. Both
 * methods turn any exception into a false return, so a failure part-way through leaves the fields,
 * or the file, partly updated.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// Plain mutable settings holder: other code reads and assigns the public fields directly,
    /// nothing here checks ranges, and the values reach disk only when SaveIniFile runs.
    /// </summary>
    public class Configure
    {
        /// <summary>
        /// Full path of the INI file, set only by the constructor here and passed as the last
        /// argument of every ReadIni and WriteIni call, so assigning a new path later sends all
        /// further reads and saves to that file.
        /// </summary>
        public string M_StrPath;

        //算法匹配参数
        public int M_MatchType = 1;//检测类型 0图像koff缺陷检测 1仅尺寸检测 2两者皆测（图像缺陷检测koff模式不支持）
        /// <summary>
        /// Stored and reloaded as a plain integer under the Match key of the same name; ReadIniFile
        /// passes "1" as the fallback, the same as this initializer.
        /// </summary>
        public int M_MatchMode = 1; //采图对位 0首图对位  1单点对位(仅重新拍摄图像进行匹配) 2相邻对位(差值)（3相邻对位（合并特征匹配）） 4路径记录（扫描匹配） 5亚像素叠加
        /// <summary>
        /// Like most fields here, its INI key is its field name, so renaming the field alone keeps
        /// old files compatible, but changing the key string in either method leaves the stored
        /// value behind.
        /// </summary>
        public int M_MatchAllNums = 100;    //全匹配最大个数
        public int M_ImageProcessMode = 2; //设置模型图像模式 0无图像增强,1直方图均衡化 2描点找线(默认)
        public int M_Smooth = 5;                       // 参数说明：设定平滑强度。
        public int M_Contrast = 2;                     // 参数说明：设置短边像素参数
        public int M_OverlapWidth = 5;
        public int M_OverlapHeight = 5;
        public int M_OverlapAmbiguity = 1;//文本框选择
        /// <summary>
        /// Although it reads like a switch, this is an int with initial value 1 and is saved as a
        /// number, not as True or False.
        /// </summary>
        public int M_IsChekSecondPos = 1;
        /// <summary>
        /// With the next field it forms a pair of gray bounds; neither method checks that the
        /// minimum stays at or below the maximum.
        /// </summary>
        public int M_SecondPosMinGray = 100;
        public int M_SecondPosMaxGray = 255;
        public int M_IntervalMatchNums = 0;//间隔全匹配次数
        public int M_LowCon = 30;//低阈值
        public int M_HighCon = 50;//高阈值
        public int M_MinL = 5;//最小长度
        public int M_MatchScore = 50;//匹配得分阈值
        public int M_MatchAngle = 180;//匹配角度
        public double M_Greediness = 0.5;
        /// <summary>
        /// The fields ending in 2, from here through M_Greediness2, repeat the first matching
        /// parameter set with the same initial values and have their own keys in the Match section,
        /// so the two sets are loaded and saved independently.
        /// </summary>
        public int M_ImageProcessMode2 = 2; //设置模型图像模式 0无图像增强,1直方图均衡化 2描点找线(默认)
        public int M_Smooth2 = 5;                       // 参数说明：设定平滑强度。
        public int M_Contrast2 = 2;                     // 参数说明：设置短边像素参数
        public int M_OverlapWidth2 = 5;
        public int M_OverlapHeight2 = 5;
        public int M_OverlapAmbiguity2 = 1;//文本框选择
        public int M_LowCon2 = 30;//低阈值
        public int M_HighCon2 = 50;//高阈值
        public int M_MinL2 = 5;//最小长度
        public int M_MatchScore2 = 50;//匹配得分阈值
        public int M_MatchAngle2 = 180;//匹配角度
        public double M_Greediness2 = 0.5;
        public bool M_IsMatchRegion = false;//匹配区域
        public bool M_IsYCenter = false;//计算偏差值的三角坐标系-->M_MatchMode等于 2时
        /// <summary>
        /// Declared two to a line, but each field still has its own key in the Match section, such
        /// as M_nOffsetX and M_nOffsetY.
        /// </summary>
        public int M_nOffsetX = 0, M_nOffsetY = 0;  //    偏移X Y
        public int M_nIntervalX = 0, M_nIntervalY = 0;  //    间隔X Y
        public int M_nRegWidth = 30, M_nRegHeight = 30;  //    矩形宽、高
        public int M_nRowNum = 1, M_nColumnNum = 1;  //    行数、列数
        public bool M_IsRouteMatch = false;//是否开启路径匹配
        public bool M_IsAutoResult = false;//位置记录是否自动保存
        /// <summary>
        /// Kept as free text: ReadIniFile copies the stored string as it is, so any value, not only
        /// L or R, is loaded and later saved back.
        /// </summary>
        public string M_ModelPos = "L";//模板匹配位置 L R
        public int M_RouteCutLineCX = 0;//路径切割X
        public int M_RouteCutLineCY = 0;//路径切割Y
        public int M_RouteFCX = 0;//路径正切X
        public int M_RouteFCY = 0;//路径正切Y

        //边缘检测参数
        public int E_ProcessType = 0;   // 0 传统边缘检测算法 1 两点检测算法（新）
        public double E_ThresholdLevel = 120;        // 灰度阀值,输入范围:0~255
        public double E_MinWidth = 10;                  // 参数说明：要出来的白色矩形的最小宽度
        public double E_MaxWidth = 1000;                // 参数说明：要处理的白色矩形的最大宽度
        public double E_MinHeight = 10;                // 参数说明：要出来的白色矩形的最小高度
        public double E_MaxHeight = 1000;              // 参数说明：要处理的白色矩形的最大高度
        public double E_Smooth = 3;                    // 预留字段
        public double E_ScaleDistance = 0;//缩放距离 亚像素
        public bool E_HoldAngle = false;
        public bool E_HoldInnerContour = false;//保保留内部轮廓
        public bool E_HoldOpenEdge = false;//保保留开放边缘
        public bool E_IsInvert = false;
        public bool E_SubRegion = false;//是否排除下区域
        /// <summary>
        /// Row and column text for the excluded region is kept as raw strings; neither method
        /// parses it, and the empty string is both the initial value and the read fallback.
        /// </summary>
        public string E_SubRectRow = "";
        public string E_SubRectCol = "";
        public int E_OCoperation = 0;//图像运算方式
        public bool E_ScaleImg = false;//是否缩 放宽高
        public int E_ScaleImgValue = 0;//图像宽高缩放倍数
        /// <summary>
        /// The camera scale ratios are also kept as raw strings and are not turned into numbers by
        /// either method.
        /// </summary>
        public string E_ScaleImgX = "";//相机X缩放比
        public string E_ScaleImgY = "";//相机Y缩放比
        public int E_A_MinAngle = 20;//方式二直线最小角度
        public int E_A_PointsBetween = 30;//方式二两点直线之间最多点数
        public int E_A_LineLimitDeg = 10;//方式二两线之间点数角度限制
        public int E_A_GapPointNum = 3;//方式二两线之间点数不大于N-->拟合
        public int E_A_FitLinePointNum = 5;//方式二拟合—两直线之间点数不大于N-->放弃拟合
        public int E_A_DivNum = 2;

        //标定参数
        public int
            C_GridOffsetX = 20, C_GridOffsetY = 20,                  // -0网格检测起始偏移量皆可
            C_GridWidth = 40, C_GridHeight = 40,                     // 0—矩形宽度，高度检测无需人工输入
            C_GridRowNum = 0, C_GridColumnNum = 0;                   // 0—行数和列数为0表示自动检测，不为0可以用来做
        /// <summary>
        /// Saved and reloaded like every other calibration value, so whatever is stored here is
        /// restored on the next ReadIniFile.
        /// </summary>
        public double C_areaWidth = 0, C_areaHeight = 0;       // 出来的整个矩形的宽和高，进入标定界面后为该宽和高，在标定后该值不起任何作用
        public double C_GridSmooth = 1.5;                        // 用于平滑的函数，越大卡边卡的越多.两点连线阈值
        public double C_GridContractLow = 0,                     // 加强黑白高低比
            C_GridContractHeigh = 2;                   // 加强黑白高低比
        public double C_GridLineMin1 = 12, C_GridLineMin2 = 2000,// 网格检测线长 两 点限制
            C_GridLineMax = 8000;                      // 网格检测线长 一 点限制
        public int C_nLineType = 0;                          // 0-检测线流程；1-检测点流程
        public int C_Coordinate = 3;                         // 标定坐标系方向 3为向右向上 2为向左向上
        /// <summary>
        /// Twelve slots, stored as keys C_OFFX0 through C_OFFX11; every loop that touches it takes
        /// its bound from C_OFFX.Length and indexes C_OFFY with the same i, so C_OFFY must be at
        /// least as long as C_OFFX.
        /// </summary>
        public double[] C_OFFX = new double[12];      // 步进电机偏移X--16个方向(1-16)
        public double[] C_OFFY = new double[12];      // 步进电机偏移Y--16个方向(1-16)
        /// <summary>
        /// Two slots stored as C_RegionX0 and C_RegionX1; the loops take their bound from
        /// C_RegionX.Length and index C_RegionY with the same i, so the two arrays must keep
        /// matching sizes.
        /// </summary>
        public int[] C_RegionX = new int[2];             // 标定前进区域X--亏格补偿
        public int[] C_RegionY = new int[2];             // 标定前进区域Y--亏格补偿
        public bool C_IsRegionOff = false;
        /// <summary>
        /// Read and written after the offset and region loops, as the last key of the Calibration
        /// section.
        /// </summary>
        public bool C_EnabledCailb = false;                  // 启动坐标检测

        //激光器配置参数
        public int G_nGridSelIndex = 0;       // 0 方格 1  直线 2亚像素边缘 3 模板 4机械定位 5 ccd计数
        /// <summary>
        /// The two scanner area values are persisted separately in the MarkingCal section, each
        /// with fallback "300".
        /// </summary>
        public int G_nScannerArea1 = 300;   // 扫描振镜范围：默认300*300
        public int G_nScannerArea2 = 300;   // 扫描振镜范围：默认300*300
        public bool G_bMirrorX = false;        // X->二次标定镜面反转
        public bool G_bMirrorY = false;       // Y->二次标定镜面反转
        public int G_nAngleSelIndex = 0;
        public bool G_bPartCali = false;
        public int G_nStartRow = 0;
        public int G_nStartCol = 0;
        public int G_nRows = 0;
        public int G_nCols = 0;

        //其他配置参数(界面参数)
        public int O_ColorR = 225, O_ColorG = 225, O_ColorB = 225;
        public int O_Unit = 0;      // 0--mm    1--um    2---像素
        /// <summary>
        /// A string, not a number: both methods move this text through the file unchanged.
        /// </summary>
        public string O_PicLight = "1/100";
        public int O_PicExposure = 1000;
        /// <summary>
        /// Saved in the Other section as the integer code; nothing here maps the codes to angles.
        /// </summary>
        public int O_CamMosaicRot = 1; //0为0度采集，1为90度采 2为180度采集 1为順時針  2为逆時針
        public double O_Thickness = 0;
        public int O_CameraType = 0;     // 0-4K 1-8K 2-12K
        public int O_MachineType = 0;    // 0-台湾机  1-大族机
        public int O_Cam1RotAngle = 0;   // 0--0度   1--90度   2--180度    3--270度

        public int O_RunMode = 0;           //0 大幅面视觉  1 大幅面CO2镭雕  2小幅面CO2镭雕
        public bool O_IsCutImg = false;     //单号修改是否切割图像
        /// <summary>
        /// Stored as an integer, so a height entered with a fraction would not survive
        /// Convert.ToInt32 on the next read.
        /// </summary>
        public int O_CutImgHeight = 2550;   //单号修改切割图像的高度 单位MM
        public int O_UseType = 0;           //单号修改uv镭射机台 0为水冷机 1为XS机
        public bool O_IsResOff = false;     //标定残影补偿

        public int O_WideNums = 2;//多宽度模板几组
        /// <summary>
        /// Six integers stored as keys O_WideOffValues0 through O_WideOffValues5; all six slots are
        /// read and saved whatever O_WideNums holds.
        /// </summary>
        public int[] O_WideOffValues = new int[6];//偏值

        /// <summary>
        /// Two rectangle regions, each given as two lengths, an angle and a center row and column;
        /// the second set uses keys ending in 21, 22 or 2 and different initial centers (150 rather
        /// than 100).
        /// </summary>
        public double O_RectReglen1 = 100.0, O_RectReglen2 = 50.0, O_RectRegPhi = 0.0, O_RectRegmidR = 100.0, O_RectRegmidC = 100.0;
        public double O_RectReglen21 = 100.0, O_RectReglen22 = 50.0, O_RectRegPhi2 = 0.0, O_RectRegmidR2 = 150.0, O_RectRegmidC2 = 150.0;
        //亮线提取--

        // 亮度灰度阈值：
        public int O_MeaLineLowThr = 0;
        /// <summary>
        /// Saved in the Other section with the other O_ fields under its own name as key.
        /// </summary>
        public int O_MeaLineHeightThr = 50;
        //  存储图像类型-暂不需要
        public int O_MeasureType = 0;
        //亮像素-mmX:mmy
        public double O_Offmmpixel = 0;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Configure(string StrPath)
        {
            // Only stores the path; no file is touched until ReadIniFile or SaveIniFile is called.
            M_StrPath = StrPath;

            //使数组归零
            for (int i = 0; i < C_OFFX.Length; i++)
            {
                // C_OFFY is indexed with C_OFFX's bound, so arrays of different sizes would throw
                // IndexOutOfRangeException here, outside any try block.
                C_OFFX[i] = 0;
                C_OFFY[i] = 0;
            }

            //使数组归零
            for (int i = 0; i < C_RegionX.Length; i++)
            {
                // Same pairing rule as above: C_RegionY is walked with C_RegionX's length.
                C_RegionX[i] = 0;
                C_RegionY[i] = 0;
            }
        }

        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <returns></returns>
        public bool ReadIniFile()
        {
            // Everything below runs inside this try, so a bad value in any key, or an exception
            // from ReadIni or the logger, ends the read and yields false.
            try
            {
                // Chooses between loading the existing file and creating one from the current
                // field values.
                if (File.Exists(M_StrPath))
                {
                    // Each line gets the stored text from C_APILib.ReadIni(section, key, fallback,
                    // path) and converts it; text such as "1.5" or "abc" makes Convert.ToInt32
                    // throw FormatException, which jumps to the catch, leaving fields above the
                    // bad key updated and the rest unchanged.
                    M_MatchType = Convert.ToInt32(C_APILib.ReadIni("Match", "M_MatchType", "1", M_StrPath));
                    M_MatchMode = Convert.ToInt32(C_APILib.ReadIni("Match", "M_MatchMode", "1", M_StrPath));
                    M_MatchAllNums = Convert.ToInt32(C_APILib.ReadIni("Match", "M_MatchAllNums", "100", M_StrPath));
                    M_ImageProcessMode = Convert.ToInt32(C_APILib.ReadIni("Match", "M_ImageProcessMode", "2", M_StrPath));
                    M_Smooth = Convert.ToInt32(C_APILib.ReadIni("Match", "M_Smooth", "5", M_StrPath));
                    M_Contrast = Convert.ToInt32(C_APILib.ReadIni("Match", "M_Contrast", "2", M_StrPath));
                    M_OverlapWidth = Convert.ToInt32(C_APILib.ReadIni("Match", "M_OverlapWidth", "5", M_StrPath));
                    M_OverlapHeight = Convert.ToInt32(C_APILib.ReadIni("Match", "M_OverlapHeight", "5", M_StrPath));
                    M_OverlapAmbiguity = Convert.ToInt32(C_APILib.ReadIni("Match", "M_OverlapAmbiguity", "1", M_StrPath));
                    M_IsChekSecondPos = Convert.ToInt32(C_APILib.ReadIni("Match", "M_IsChekSecondPos", "1", M_StrPath));
                    M_SecondPosMinGray = Convert.ToInt32(C_APILib.ReadIni("Match", "M_SecondPosMinGray", "100", M_StrPath));
                    M_SecondPosMaxGray = Convert.ToInt32(C_APILib.ReadIni("Match", "M_SecondPosMaxGray", "255", M_StrPath));
                    M_IntervalMatchNums = Convert.ToInt32(C_APILib.ReadIni("Match", "M_IntervalMatchNums", "0", M_StrPath));
                    M_LowCon = Convert.ToInt32(C_APILib.ReadIni("Match", "M_LowCon", "30", M_StrPath));
                    M_HighCon = Convert.ToInt32(C_APILib.ReadIni("Match", "M_HighCon", "50", M_StrPath));
                    M_MinL = Convert.ToInt32(C_APILib.ReadIni("Match", "M_MinL", "5", M_StrPath));
                    M_MatchScore = Convert.ToInt32(C_APILib.ReadIni("Match", "M_MatchScore", "50", M_StrPath));
                    M_MatchAngle = Convert.ToInt32(C_APILib.ReadIni("Match", "M_MatchAngle", "180", M_StrPath));
                    M_Greediness = Convert.ToDouble(C_APILib.ReadIni("Match", "M_Greediness", "0.5", M_StrPath));
                    M_ImageProcessMode2 = Convert.ToInt32(C_APILib.ReadIni("Match", "M_ImageProcessMode2", "2", M_StrPath));
                    M_Smooth2 = Convert.ToInt32(C_APILib.ReadIni("Match", "M_Smooth2", "5", M_StrPath));
                    M_Contrast2 = Convert.ToInt32(C_APILib.ReadIni("Match", "M_Contrast2", "2", M_StrPath));
                    M_OverlapWidth2 = Convert.ToInt32(C_APILib.ReadIni("Match", "M_OverlapWidth2", "5", M_StrPath));
                    M_OverlapHeight2 = Convert.ToInt32(C_APILib.ReadIni("Match", "M_OverlapHeight2", "5", M_StrPath));
                    M_OverlapAmbiguity2 = Convert.ToInt32(C_APILib.ReadIni("Match", "M_OverlapAmbiguity2", "1", M_StrPath));
                    M_LowCon2 = Convert.ToInt32(C_APILib.ReadIni("Match", "M_LowCon2", "30", M_StrPath));
                    M_HighCon2 = Convert.ToInt32(C_APILib.ReadIni("Match", "M_HighCon2", "50", M_StrPath));
                    M_MinL2 = Convert.ToInt32(C_APILib.ReadIni("Match", "M_MinL2", "5", M_StrPath));
                    M_MatchScore2 = Convert.ToInt32(C_APILib.ReadIni("Match", "M_MatchScore2", "50", M_StrPath));
                    M_MatchAngle2 = Convert.ToInt32(C_APILib.ReadIni("Match", "M_MatchAngle2", "180", M_StrPath));
                    M_Greediness2 = Convert.ToDouble(C_APILib.ReadIni("Match", "M_Greediness2", "0.5", M_StrPath));
                    // Convert.ToBoolean accepts "True" or "False" in any letter case, which is
                    // what bool.ToString writes in SaveIniFile; text such as "1" or "yes" throws
                    // and makes the whole read return false.
                    M_IsMatchRegion = Convert.ToBoolean(C_APILib.ReadIni("Match", "M_IsMatchRegion", "false", M_StrPath));
                    M_IsYCenter = Convert.ToBoolean(C_APILib.ReadIni("Match", "M_IsYCenter", "false", M_StrPath));
                    M_nOffsetX = Convert.ToInt32(C_APILib.ReadIni("Match", "M_nOffsetX", "0", M_StrPath));
                    M_nOffsetY = Convert.ToInt32(C_APILib.ReadIni("Match", "M_nOffsetY", "0", M_StrPath));
                    M_nIntervalX = Convert.ToInt32(C_APILib.ReadIni("Match", "M_nIntervalX", "0", M_StrPath));
                    M_nIntervalY = Convert.ToInt32(C_APILib.ReadIni("Match", "M_nIntervalY", "0", M_StrPath));
                    M_nRegWidth = Convert.ToInt32(C_APILib.ReadIni("Match", "M_nRegWidth", "30", M_StrPath));
                    M_nRegHeight = Convert.ToInt32(C_APILib.ReadIni("Match", "M_nRegHeight", "30", M_StrPath));
                    M_nRowNum = Convert.ToInt32(C_APILib.ReadIni("Match", "M_nRowNum", "1", M_StrPath));
                    M_nColumnNum = Convert.ToInt32(C_APILib.ReadIni("Match", "M_nColumnNum", "1", M_StrPath));
                    M_IsRouteMatch = Convert.ToBoolean(C_APILib.ReadIni("Match", "M_IsRouteMatch", "false", M_StrPath));
                    M_IsAutoResult = Convert.ToBoolean(C_APILib.ReadIni("Match", "M_IsAutoResult", "false", M_StrPath));
                    // Taken straight from ReadIni without conversion, so no stored text can make
                    // this line fail.
                    M_ModelPos = C_APILib.ReadIni("Match", "M_ModelPos", "L", M_StrPath);
                    M_RouteCutLineCX = Convert.ToInt32(C_APILib.ReadIni("Match", "M_RouteCutLineCX", "0", M_StrPath));
                    M_RouteCutLineCY = Convert.ToInt32(C_APILib.ReadIni("Match", "M_RouteCutLineCY", "0", M_StrPath));
                    M_RouteFCX = Convert.ToInt32(C_APILib.ReadIni("Match", "M_RouteFCX", "0", M_StrPath));
                    M_RouteFCY = Convert.ToInt32(C_APILib.ReadIni("Match", "M_RouteFCY", "0", M_StrPath));

                    // Start of the Edge section; its keys follow the same name-equals-field rule
                    // and the same abort-on-first-bad-value behavior.
                    E_ProcessType = Convert.ToInt32(C_APILib.ReadIni("Edge", "E_ProcessType", "0", M_StrPath));
                    E_ThresholdLevel = Convert.ToDouble(C_APILib.ReadIni("Edge", "E_ThresholdLevel", "120", M_StrPath));
                    E_MinWidth = Convert.ToDouble(C_APILib.ReadIni("Edge", "E_MinWidth", "100", M_StrPath));
                    E_MaxWidth = Convert.ToDouble(C_APILib.ReadIni("Edge", "E_MaxWidth", "1000", M_StrPath));
                    E_MinHeight = Convert.ToDouble(C_APILib.ReadIni("Edge", "E_MinHeight", "10", M_StrPath));
                    E_MaxHeight = Convert.ToDouble(C_APILib.ReadIni("Edge", "E_MaxHeight", "1000", M_StrPath));
                    E_Smooth = Convert.ToDouble(C_APILib.ReadIni("Edge", "E_Smooth", "3", M_StrPath));
                    E_ScaleDistance = Convert.ToDouble(C_APILib.ReadIni("Edge", "E_ScaleDistance", "0", M_StrPath));
                    E_HoldAngle = Convert.ToBoolean(C_APILib.ReadIni("Edge", "E_HoldAngle", "false", M_StrPath));
                    E_HoldInnerContour = Convert.ToBoolean(C_APILib.ReadIni("Edge", "E_HoldInnerContour", "false", M_StrPath));
                    E_HoldOpenEdge = Convert.ToBoolean(C_APILib.ReadIni("Edge", "E_HoldOpenEdge", "false", M_StrPath));
                    E_IsInvert = Convert.ToBoolean(C_APILib.ReadIni("Edge", "E_IsInvert", "false", M_StrPath));
                    E_SubRegion = Convert.ToBoolean(C_APILib.ReadIni("Edge", "E_SubRegion", "false", M_StrPath));
                    // The two sub-region strings and, further down, the two scale-ratio strings
                    // are assigned without conversion.
                    E_SubRectRow = C_APILib.ReadIni("Edge", "E_SubRectRow", "", M_StrPath);
                    E_SubRectCol = C_APILib.ReadIni("Edge", "E_SubRectCol", "", M_StrPath);
                    E_OCoperation = Convert.ToInt32(C_APILib.ReadIni("Edge", "E_OCoperation", "0", M_StrPath));
                    E_ScaleImg = Convert.ToBoolean(C_APILib.ReadIni("Edge", "E_ScaleImg", "false", M_StrPath));
                    E_ScaleImgValue = Convert.ToInt32(C_APILib.ReadIni("Edge", "E_ScaleImgValue", "0", M_StrPath));
                    E_ScaleImgX = C_APILib.ReadIni("Edge", "E_ScaleImgX", "", M_StrPath);
                    E_ScaleImgY = C_APILib.ReadIni("Edge", "E_ScaleImgY", "", M_StrPath);
                    E_A_MinAngle = Convert.ToInt32(C_APILib.ReadIni("Edge", "E_A_MinAngle", "20", M_StrPath));
                    E_A_PointsBetween = Convert.ToInt32(C_APILib.ReadIni("Edge", "E_A_PointsBetween", "30", M_StrPath));
                    E_A_LineLimitDeg = Convert.ToInt32(C_APILib.ReadIni("Edge", "E_A_LineLimitDeg", "10", M_StrPath));
                    E_A_GapPointNum = Convert.ToInt32(C_APILib.ReadIni("Edge", "E_A_GapPointNum", "3", M_StrPath));
                    E_A_FitLinePointNum = Convert.ToInt32(C_APILib.ReadIni("Edge", "E_A_FitLinePointNum", "5", M_StrPath));
                    E_A_DivNum = Convert.ToInt32(C_APILib.ReadIni("Edge", "E_A_DivNum", "2", M_StrPath));

                    // Start of the Calibration section: scalar grid settings first, then the
                    // indexed offset and region keys.
                    C_GridOffsetX = Convert.ToInt32(C_APILib.ReadIni("Calibration", "C_GridOffsetX", "20", M_StrPath));
                    C_GridOffsetY = Convert.ToInt32(C_APILib.ReadIni("Calibration", "C_GridOffsetY", "20", M_StrPath));
                    C_GridWidth = Convert.ToInt32(C_APILib.ReadIni("Calibration", "C_GridWidth", "40", M_StrPath));
                    C_GridHeight = Convert.ToInt32(C_APILib.ReadIni("Calibration", "C_GridHeight", "40", M_StrPath));
                    C_GridRowNum = Convert.ToInt32(C_APILib.ReadIni("Calibration", "C_GridRowNum", "0", M_StrPath));
                    C_GridColumnNum = Convert.ToInt32(C_APILib.ReadIni("Calibration", "C_GridColumnNum", "0", M_StrPath));
                    C_areaWidth = Convert.ToDouble(C_APILib.ReadIni("Calibration", "C_areaWidth", "0", M_StrPath));
                    C_areaHeight = Convert.ToDouble(C_APILib.ReadIni("Calibration", "C_areaHeight", "0", M_StrPath));
                    C_GridSmooth = Convert.ToDouble(C_APILib.ReadIni("Calibration", "C_GridSmooth", "1.5", M_StrPath));
                    C_GridContractLow = Convert.ToDouble(C_APILib.ReadIni("Calibration", "C_GridContractLow", "0", M_StrPath));
                    C_GridContractHeigh = Convert.ToDouble(C_APILib.ReadIni("Calibration", "C_GridContractHeigh", "2", M_StrPath));
                    C_GridLineMin1 = Convert.ToDouble(C_APILib.ReadIni("Calibration", "C_GridLineMin1", "12", M_StrPath));
                    C_GridLineMin2 = Convert.ToDouble(C_APILib.ReadIni("Calibration", "C_GridLineMin2", "2000", M_StrPath));
                    C_GridLineMax = Convert.ToDouble(C_APILib.ReadIni("Calibration", "C_GridLineMax", "8000", M_StrPath));
                    C_nLineType = Convert.ToInt32(C_APILib.ReadIni("Calibration", "C_nLineType", "0", M_StrPath));
                    C_Coordinate = Convert.ToInt32(C_APILib.ReadIni("Calibration", "C_Coordinate", "3", M_StrPath));
                    C_IsRegionOff = Convert.ToBoolean(C_APILib.ReadIni("Calibration", "C_IsRegionOff", "false", M_StrPath));

                    //读取激光器偏移值
                    for (int i = 0; i < C_OFFX.Length; i++)
                    {
                        // Key names are built by string concatenation, so i = 0 asks for
                        // "C_OFFX0"; with twelve slots this loop reads 24 keys across the two
                        // arrays.
                        C_OFFX[i] = Convert.ToDouble(C_APILib.ReadIni("Calibration", "C_OFFX" + i, "0.0", M_StrPath));
                        C_OFFY[i] = Convert.ToDouble(C_APILib.ReadIni("Calibration", "C_OFFY" + i, "0.0", M_StrPath));
                    }

                    //读取区域值
                    for (int i = 0; i < C_RegionX.Length; i++)
                    {
                        // Two passes read C_RegionX0, C_RegionY0, C_RegionX1 and C_RegionY1.
                        C_RegionX[i] = Convert.ToInt32(C_APILib.ReadIni("Calibration", "C_RegionX" + i, "0", M_StrPath));
                        C_RegionY[i] = Convert.ToInt32(C_APILib.ReadIni("Calibration", "C_RegionY" + i, "0", M_StrPath));
                    }

                    // Its position after the loops matters only on failure: if an offset or region
                    // value is bad, this flag keeps its previous value.
                    C_EnabledCailb = Convert.ToBoolean(C_APILib.ReadIni("Calibration", "C_EnabledCailb", "false", M_StrPath));

                    // The MarkingCal section holds five keys: the grid selection, both scanner
                    // areas and the two mirror flags.
                    G_nGridSelIndex = Convert.ToInt32(C_APILib.ReadIni("MarkingCal", "G_nGridSelIndex", "0", M_StrPath));
                    G_nScannerArea1 = Convert.ToInt32(C_APILib.ReadIni("MarkingCal", "G_nScannerArea1", "300", M_StrPath));
                    G_nScannerArea2 = Convert.ToInt32(C_APILib.ReadIni("MarkingCal", "G_nScannerArea2", "300", M_StrPath));
                    G_bMirrorX = Convert.ToBoolean(C_APILib.ReadIni("MarkingCal", "G_bMirrorX", "false", M_StrPath));
                    G_bMirrorY = Convert.ToBoolean(C_APILib.ReadIni("MarkingCal", "G_bMirrorY", "false", M_StrPath));

                    // Start of the Other section, holding display color, units, camera, machine,
                    // run-mode and measurement settings.
                    O_ColorR = Convert.ToInt32(C_APILib.ReadIni("Other", "O_ColorR", "225", M_StrPath));
                    O_ColorG = Convert.ToInt32(C_APILib.ReadIni("Other", "O_ColorG", "225", M_StrPath));
                    O_ColorB = Convert.ToInt32(C_APILib.ReadIni("Other", "O_ColorB", "225", M_StrPath));
                    O_Unit = Convert.ToInt32(C_APILib.ReadIni("Other", "O_Unit", "0", M_StrPath));
                    // Kept as a string, so any stored text is accepted here.
                    O_PicLight = C_APILib.ReadIni("Other", "O_PicLight", "1/10", M_StrPath);
                    O_PicExposure = Convert.ToInt32(C_APILib.ReadIni("Other", "O_PicExposure", "1000", M_StrPath));
                    O_Thickness = Convert.ToDouble(C_APILib.ReadIni("Other", "O_Thickness", "0", M_StrPath));
                    O_CameraType = Convert.ToInt32(C_APILib.ReadIni("Other", "O_CameraType", "0", M_StrPath));
                    O_CamMosaicRot = Convert.ToInt32(C_APILib.ReadIni("Other", "O_CamMosaicRot", "1", M_StrPath));
                    O_MachineType = Convert.ToInt32(C_APILib.ReadIni("Other", "O_MachineType", "0", M_StrPath));
                    O_Cam1RotAngle = Convert.ToInt32(C_APILib.ReadIni("Other", "O_Cam1RotAngle", "0", M_StrPath));

                    O_RunMode = Convert.ToInt32(C_APILib.ReadIni("Other", "O_RunMode", "0", M_StrPath));
                    O_IsCutImg = Convert.ToBoolean(C_APILib.ReadIni("Other", "O_IsCutImg", "false", M_StrPath));
                    O_CutImgHeight = Convert.ToInt32(C_APILib.ReadIni("Other", "O_CutImgHeight", "2550", M_StrPath));
                    O_UseType = Convert.ToInt32(C_APILib.ReadIni("Other", "O_UseType", "0", M_StrPath));
                    O_IsResOff = Convert.ToBoolean(C_APILib.ReadIni("Other", "O_IsResOff", "false", M_StrPath));

                    O_WideNums = Convert.ToInt32(C_APILib.ReadIni("Other", "O_WideNums", "2", M_StrPath));
                    // All six offset slots are read, whatever count O_WideNums gives.
                    for (int i = 0; i < O_WideOffValues.Length; i++)
                    {
                        O_WideOffValues[i] = Convert.ToInt32(C_APILib.ReadIni("Other", "O_WideOffValues" + i, "0", M_StrPath));
                    }

                    O_RectReglen1 = Convert.ToDouble(C_APILib.ReadIni("Other", "O_RectReglen1", "100.0", M_StrPath));
                    O_RectReglen2 = Convert.ToDouble(C_APILib.ReadIni("Other", "O_RectReglen2", "50.0", M_StrPath));
                    O_RectRegPhi = Convert.ToDouble(C_APILib.ReadIni("Other", "O_RectRegPhi", "0.0", M_StrPath));
                    O_RectRegmidR = Convert.ToDouble(C_APILib.ReadIni("Other", "O_RectRegmidR", "100.0", M_StrPath));
                    O_RectRegmidC = Convert.ToDouble(C_APILib.ReadIni("Other", "O_RectRegmidC", "100.0", M_StrPath));

                    O_RectReglen21 = Convert.ToDouble(C_APILib.ReadIni("Other", "O_RectReglen21", "100.0", M_StrPath));
                    O_RectReglen22 = Convert.ToDouble(C_APILib.ReadIni("Other", "O_RectReglen22", "50.0", M_StrPath));
                    O_RectRegPhi2 = Convert.ToDouble(C_APILib.ReadIni("Other", "O_RectRegPhi2", "0.0", M_StrPath));
                    O_RectRegmidR2 = Convert.ToDouble(C_APILib.ReadIni("Other", "O_RectRegmidR2", "150.0", M_StrPath));
                    O_RectRegmidC2 = Convert.ToDouble(C_APILib.ReadIni("Other", "O_RectRegmidC2", "150.0", M_StrPath));

                    O_MeaLineLowThr = Convert.ToInt32(C_APILib.ReadIni("Other", "O_MeaLineLowThr", "0", M_StrPath));
                    O_MeaLineHeightThr = Convert.ToInt32(C_APILib.ReadIni("Other", "O_MeaLineHeightThr", "50", M_StrPath));
                    O_MeasureType = Convert.ToInt32(C_APILib.ReadIni("Other", "O_MeasureType", "0", M_StrPath));
                    O_Offmmpixel = Convert.ToDouble(C_APILib.ReadIni("Other", "O_Offmmpixel", "0.0", M_StrPath));
                    // Reached only when every key above converted, so true on this path means
                    // every persisted field now holds the file's value or its fallback.
                    return true;
                }
                else
                {
                    // A missing file is logged and then created by SaveIniFile from the current
                    // fields, which on a new object are the initial values, so the next read finds
                    // a full file.
                    Logger.Instance.WriteLog(M_StrPath + "文件不存在！", Logger.LogType.Information);
                    SaveIniFile();
                    // Returns true here without looking at SaveIniFile's result; the fields keep
                    // the values they had before the call.
                    return true;
                }
            }
            catch
            {
                // The exception is discarded, and false is the only signal; which fields changed
                // depends on how far the read got before the throw.
                return false;
            }
        }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        /// <returns></returns>
        public bool SaveIniFile()
        {
            try
            {
                // Makes an empty file first so the later WriteIni calls have a file to update at
                // M_StrPath.
                if (!File.Exists(M_StrPath))
                {
                    // File.Create returns an open stream; closing it straight away keeps the file
                    // from being held open while the WriteIni calls run.
                    FileStream fs1 = File.Create(M_StrPath);
                    fs1.Close();
                }

                // Each call passes section, key, text value and path to C_APILib.WriteIni; the
                // keys follow the same order and spelling as ReadIniFile, which they must match
                // for a value to reload.
                C_APILib.WriteIni("Match", "M_MatchType", M_MatchType.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_MatchMode", M_MatchMode.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_MatchAllNums", M_MatchAllNums.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_ImageProcessMode", M_ImageProcessMode.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_Smooth", M_Smooth.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_Contrast", M_Contrast.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_OverlapWidth", M_OverlapWidth.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_OverlapHeight", M_OverlapHeight.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_OverlapAmbiguity", M_OverlapAmbiguity.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_IsChekSecondPos", M_IsChekSecondPos.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_SecondPosMinGray", M_SecondPosMinGray.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_SecondPosMaxGray", M_SecondPosMaxGray.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_IntervalMatchNums", M_IntervalMatchNums.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_LowCon", M_LowCon.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_HighCon", M_HighCon.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_MinL", M_MinL.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_MatchScore", M_MatchScore.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_MatchAngle", M_MatchAngle.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_Greediness", M_Greediness.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_ImageProcessMode2", M_ImageProcessMode2.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_Smooth2", M_Smooth2.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_Contrast2", M_Contrast2.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_OverlapWidth2", M_OverlapWidth2.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_OverlapHeight2", M_OverlapHeight2.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_OverlapAmbiguity2", M_OverlapAmbiguity2.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_LowCon2", M_LowCon2.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_HighCon2", M_HighCon2.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_MinL2", M_MinL2.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_MatchScore2", M_MatchScore2.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_MatchAngle2", M_MatchAngle2.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_Greediness2", M_Greediness2.ToString(), M_StrPath);
                // bool.ToString produces "True" or "False", which Convert.ToBoolean reads back.
                C_APILib.WriteIni("Match", "M_IsMatchRegion", M_IsMatchRegion.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_IsYCenter", M_IsYCenter.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_nOffsetX", M_nOffsetX.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_nOffsetY", M_nOffsetY.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_nIntervalX", M_nIntervalX.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_nIntervalY", M_nIntervalY.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_nRegWidth", M_nRegWidth.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_nRegHeight", M_nRegHeight.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_nRowNum", M_nRowNum.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_nColumnNum", M_nColumnNum.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_IsRouteMatch", M_IsRouteMatch.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_IsAutoResult", M_IsAutoResult.ToString(), M_StrPath);
                // Written as the raw string, matching the unconverted read.
                C_APILib.WriteIni("Match", "M_ModelPos", M_ModelPos, M_StrPath);
                C_APILib.WriteIni("Match", "M_RouteCutLineCX", M_RouteCutLineCX.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_RouteCutLineCY", M_RouteCutLineCY.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_RouteFCX", M_RouteFCX.ToString(), M_StrPath);
                C_APILib.WriteIni("Match", "M_RouteFCY", M_RouteFCY.ToString(), M_StrPath);

                // Start of the Edge section in the file, in the same key order as the read.
                C_APILib.WriteIni("Edge", "E_ProcessType", E_ProcessType.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_ThresholdLevel", E_ThresholdLevel.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_MinWidth", E_MinWidth.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_MaxWidth", E_MaxWidth.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_MinHeight", E_MinHeight.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_MaxHeight", E_MaxHeight.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_Smooth", E_Smooth.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_ScaleDistance", E_ScaleDistance.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_HoldAngle", E_HoldAngle.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_HoldInnerContour", E_HoldInnerContour.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_HoldOpenEdge", E_HoldOpenEdge.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_IsInvert", E_IsInvert.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_SubRegion", E_SubRegion.ToString(), M_StrPath);
                // Calling ToString on a string field gives the same text; if other code had set it
                // to null this would throw NullReferenceException and the save would return false.
                C_APILib.WriteIni("Edge", "E_SubRectRow", E_SubRectRow.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_SubRectCol", E_SubRectCol.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_OCoperation", E_OCoperation.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_ScaleImg", E_ScaleImg.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_ScaleImgValue", E_ScaleImgValue.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_ScaleImgX", E_ScaleImgX.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_ScaleImgY", E_ScaleImgY.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_A_MinAngle", E_A_MinAngle.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_A_PointsBetween", E_A_PointsBetween.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_A_LineLimitDeg", E_A_LineLimitDeg.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_A_GapPointNum", E_A_GapPointNum.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_A_FitLinePointNum", E_A_FitLinePointNum.ToString(), M_StrPath);
                C_APILib.WriteIni("Edge", "E_A_DivNum", E_A_DivNum.ToString(), M_StrPath);

                // Start of the Calibration section; scalar values first, then the offset and
                // region arrays.
                C_APILib.WriteIni("Calibration", "C_GridOffsetX", C_GridOffsetX.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_GridOffsetY", C_GridOffsetY.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_GridWidth", C_GridWidth.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_GridHeight", C_GridHeight.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_GridRowNum", C_GridRowNum.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_GridColumnNum", C_GridColumnNum.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_areaWidth", C_areaWidth.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_areaHeight", C_areaHeight.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_GridSmooth", C_GridSmooth.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_GridContractLow", C_GridContractLow.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_GridContractHeigh", C_GridContractHeigh.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_GridLineMin1", C_GridLineMin1.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_GridLineMin2", C_GridLineMin2.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_GridLineMax", C_GridLineMax.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_nLineType", C_nLineType.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_Coordinate", C_Coordinate.ToString(), M_StrPath);
                C_APILib.WriteIni("Calibration", "C_IsRegionOff", C_IsRegionOff.ToString(), M_StrPath);

                //存储激光器偏移值
                for (int i = 0; i < C_OFFX.Length; i++)
                {
                    // Writes C_OFFX0 through C_OFFX11 and C_OFFY0 through C_OFFY11, the same names
                    // the read loop builds.
                    C_APILib.WriteIni("Calibration", "C_OFFX" + i, C_OFFX[i].ToString(), M_StrPath);
                    C_APILib.WriteIni("Calibration", "C_OFFY" + i, C_OFFY[i].ToString(), M_StrPath);
                }

                //存储区域值
                for (int i = 0; i < C_RegionX.Length; i++)
                {
                    // Writes the two region pairs as C_RegionX0, C_RegionY0, C_RegionX1 and
                    // C_RegionY1.
                    C_APILib.WriteIni("Calibration", "C_RegionX" + i, C_RegionX[i].ToString(), M_StrPath);
                    C_APILib.WriteIni("Calibration", "C_RegionY" + i, C_RegionY[i].ToString(), M_StrPath);
                }

                // Written after the loops, as in ReadIniFile.
                C_APILib.WriteIni("Calibration", "C_EnabledCailb", C_EnabledCailb.ToString(), M_StrPath);

                // The same five MarkingCal keys that ReadIniFile reads.
                C_APILib.WriteIni("MarkingCal", "G_nGridSelIndex", G_nGridSelIndex.ToString(), M_StrPath);
                C_APILib.WriteIni("MarkingCal", "G_nScannerArea1", G_nScannerArea1.ToString(), M_StrPath);
                C_APILib.WriteIni("MarkingCal", "G_nScannerArea2", G_nScannerArea2.ToString(), M_StrPath);
                C_APILib.WriteIni("MarkingCal", "G_bMirrorX", G_bMirrorX.ToString(), M_StrPath);
                C_APILib.WriteIni("MarkingCal", "G_bMirrorY", G_bMirrorY.ToString(), M_StrPath);

                C_APILib.WriteIni("Other", "O_ColorR", O_ColorR.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_ColorG", O_ColorG.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_ColorB", O_ColorB.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_Unit", O_Unit.ToString(), M_StrPath);
                // O_PicLight is a string and is written without conversion.
                C_APILib.WriteIni("Other", "O_PicLight", O_PicLight, M_StrPath);
                C_APILib.WriteIni("Other", "O_PicExposure", O_PicExposure.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_Thickness", O_Thickness.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_CameraType", O_CameraType.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_CamMosaicRot", O_CamMosaicRot.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_MachineType", O_MachineType.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_Cam1RotAngle", O_Cam1RotAngle.ToString(), M_StrPath);

                C_APILib.WriteIni("Other", "O_RunMode", O_RunMode.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_IsCutImg", O_IsCutImg.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_CutImgHeight", O_CutImgHeight.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_UseType", O_UseType.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_IsResOff", O_IsResOff.ToString(), M_StrPath);

                // The count and the six offset slots are saved independently; all six slots are
                // written whatever the count is.
                C_APILib.WriteIni("Other", "O_WideNums", O_WideNums.ToString(), M_StrPath);
                for (int i = 0; i < O_WideOffValues.Length; i++)
                {
                    C_APILib.WriteIni("Other", "O_WideOffValues" + i, O_WideOffValues[i].ToString(), M_StrPath);
                }


                // First rectangle region: lengths, angle and center, stored as doubles in
                // current-culture text.
                C_APILib.WriteIni("Other", "O_RectReglen1", O_RectReglen1.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_RectReglen2", O_RectReglen2.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_RectRegPhi", O_RectRegPhi.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_RectRegmidR", O_RectRegmidR.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_RectRegmidC", O_RectRegmidC.ToString(), M_StrPath);

                // Second rectangle region under its own key names, so the two regions never
                // overwrite each other in the file.
                C_APILib.WriteIni("Other", "O_RectReglen21", O_RectReglen21.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_RectReglen22", O_RectReglen22.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_RectRegPhi2", O_RectRegPhi2.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_RectRegmidR2", O_RectRegmidR2.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_RectRegmidC2", O_RectRegmidC2.ToString(), M_StrPath);

                // Measurement thresholds and the pixel offset close the Other section, in the same
                // order as the read.
                C_APILib.WriteIni("Other", "O_MeaLineLowThr", O_MeaLineLowThr.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_MeaLineHeightThr", O_MeaLineHeightThr.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_MeasureType", O_MeasureType.ToString(), M_StrPath);
                C_APILib.WriteIni("Other", "O_Offmmpixel", O_Offmmpixel.ToString(), M_StrPath);

                // True means every WriteIni call returned without throwing; what WriteIni itself
                // returns is not looked at here.
                return true;
            }
            catch
            {
                // False after a throw; keys written before it are already in the file, so it can
                // hold new values for earlier sections and old ones for later sections.
                return false;
            }
        }
    }
}
