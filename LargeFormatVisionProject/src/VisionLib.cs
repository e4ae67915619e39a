/*
 * Holds one vision library's settings as public fields with defaults: the model count and model
 * data list, matching options, image preprocessing, edge and contour extraction, grid line
 * detection, and display and machine options. The Serializable attribute allows runtime
 * serialization of the whole object, including the ArrayList of model data. Every element placed
 * in ModelDataArray must itself be serializable, or serialization of the object fails.
 */
using System;
using System.Collections;

namespace LargeFormatVisionProject
{
    [Serializable]
    public class VisionLib
    {
        /// <summary>
        /// The count is stored separately from ModelDataArray, so nothing here keeps the two equal.
        /// </summary>
        public int M_ModelNums;             //模板个数
        /// <summary>
        /// Untyped list whose elements come back as object and must be cast on read. It is null
        /// until assigned, since it has no initializer.
        /// </summary>
        public ArrayList ModelDataArray;
        //匹配参数的选择
        public int M_MatchType = 1;         //匹配算法的选择
        public int M_MatchMode = 1;         //0-快速匹配；1-精准匹配
        public int M_MatchAllNums = 100;    //快速匹配的可匹配一个匹配区域中所有模板数量
        public int M_ImageProcessMode = 2;  //图像处理方式，0平滑1对比2锐化
        public int M_Smooth = 5;            //平滑度
        public int M_Contrast = 2;          //对比度
        public int M_OverlapWidth = 5;      //搭接宽度
        public int M_OverlapHeight = 5;     //搭接高度
        public int M_OverlapAmbiguity = 1;  //二次拍照时拍照易模糊的mm为单位，模糊区域需要外扩展
        public int IsChekSecondPos = 1;     //是否有变色区域
        public int M_LowCon = 30;         //模板的最低对比度,一旦超过检测算法不能匹配
        public int M_HighCon = 50;        //判断明显边缘的高阈值, 大于此值会认为是边缘点
        public int M_MinL = 5;              //明显边缘轮廓的最小长度
        public int M_MatchScore = 50;       //允许接受的匹配时的最低分数
        public int M_MatchAngle = 180;      //匹配的角度范围
        public double M_Greediness = 0.5;     //匹配的贪婪度
        public double E_ThresholdLevel = 120;//二值化参数
        public double E_MinWidth = 10;
        public double E_MaxWidth = 1000;
        public double E_MinHeight = 10;
        public double E_MaxHeight = 1000;
        public double E_Smooth = 3;
        public string E_SubRectRow = "";
        public string E_SubRectCol = "";
        public string E_ScaleImgX = "";
        public string E_ScaleImgY = "";
        public int E_ProcessType = 0;       //0为圆形检测，1直线检测，2多边形检测
        /// <summary>
        /// Fields without an initializer start at zero or false when the object is created: this
        /// one, E_OCoperation, E_ScaleImgValue, the grid row and column counts, the area sizes,
        /// O_Thickness, O_CameraType and M_ModelNums.
        /// </summary>
        public double E_ScaleDistance;      //检测距离比
        public bool E_HoldAngle = false;    //保留最多夹角比
        public int E_A_MinAngle = 20;       //最小角度限制
        public int E_A_PointsBetween = 30;  //两直线段之间有效点数下限
        public int E_A_LineLimitDeg = 10;   //能被看成同一条线段上点之间的角度限制
        public int E_A_GapPointNum = 3;     //距离同一条线段上点最新的直线段两侧的点数限制
        public int E_A_FitLinePointNum = 5; //线段同侧最少存在的有效点数
        public int E_A_DivNum = 2;          //直线角度分割次数，防止影响角度判断
        public bool E_HoldInnerContour = false; //是否保留内边缘
        public bool E_HoldOpenEdge = false; //不接受轮廓的结尾点未闭合
        public bool E_IsInvert = false;     //是否反相
        public bool E_SubRegion = false;    //是否需要细分
        public int E_OCoperation;           //SUB腐蚀与RUB膨胀操作
        public bool E_ScaleImg = false;     //图像是否需要缩比
        public int E_ScaleImgValue;         //图像缩比系数
        public int C_GridOffsetX = 20;      //网格偏移
        public int C_GridOffsetY = 20;
        public int C_GridWidth = 40;        //网格宽高
        public int C_GridHeight = 40;
        public int C_GridRowNum;            //网格几行几列
        public int C_GridColumnNum;
        public double C_areaWidth;
        public double C_areaHeight;
        public double C_GridSmooth = 1.5;   //高斯滤波参数
        public double C_GridContractHeigh = 2;//直线收缩大小
        public double C_GridContractLow = 0;  //最小角度测试直线收缩大小(最小角度测试超出线混淆问题解决)
        public double C_GridLineMin1 = 12;    //0-200正常线 200-3000假定为斜线
        public double C_GridLineMin2 = 2000;
        public double C_GridLineMax = 8000;
        public int C_nLineType = 0;            //线算法(斜线正常线)选择
        public int C_Coordinate = 0;          //直线坐标：0为绝对坐标 1为相对坐标
        public double O_Thickness;            //测试边框高度
        public int O_Unit = 0;                //单位 0mm 1cm 2inch 3pixel
        /// <summary>
        /// Stored as text in fraction form, such as "1/100", not as a number.
        /// </summary>
        public string O_PicLight = "1/100";   //快门时间
        /// <summary>
        /// Each color component must lie in 0–255 to be usable with Color.FromArgb; 225 for all
        /// three gives a light gray.
        /// </summary>
        public int O_ColorR = 225;            //界面背景颜色
        public int O_ColorG = 225;
        public int O_ColorB = 225;
        public int O_CameraType;              //相机类型 分辨率
        public int O_MachineType = 0;         //机型
    }
}
