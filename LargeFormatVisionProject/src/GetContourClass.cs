/*
 * Turns an image into ordered contour point lists using HALCON operators. GetContour first loads
 * the fields from a Configure object through UpdateParamData, converting sizes to pixels.
 * ProcessImage then crops, reduces to one channel, inverts and brightens the image as set.
 * GetContourLines thresholds the result, filters and offsets the shapes, optionally cuts contours
 * at the view edge through HoldNotClosedContours, smooths them and samples their points into the
 * caller's X/Y lists with a per-contour count. When right angles are to be kept, those lists are
 * rebuilt from the smoothed contours by GetContourHoldAngle, which chains GetHalfEdgePointArray,
 * GetInterestPointSet and ProcessEdgePoints. An open-contour flag list runs alongside the contours
 * in the same order, and every closed contour ends with a repeat of its first point.
 */
using System;
using HalconDotNet;
using System.Collections;
using System.Diagnostics;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// Holds the extraction parameters as instance state that several methods read directly rather
    /// than taking as arguments. These include OCoperation, SubRegion, the sub-rectangle strings
    /// and HoldInnerContour. UpdateParamData (called first by GetContour) must therefore run before
    /// ProcessImage, GetContourLines or HoldNotClosedContours give results that match a given
    /// configuration.
    /// </summary>
    public class GetContourClass
    {

        /// <summary>
        /// 处理类型：0灰度、1H通道、2S通道、3V通道。
        /// </summary>
        private int ProcessType;

        /// <summary>
        /// 当前用户输入的阈值等级。
        /// </summary>
        private double ThresholdLevel = 120;

        /// <summary>
        /// 轮廓包容框的最小宽度。
        /// </summary>
        private double MinWidth = 10;

        /// <summary>
        /// 轮廓包容框的最大宽度。
        /// </summary>
        private double MaxWidth = 1000;

        /// <summary>
        /// 轮廓包容框的最小高度。
        /// </summary>
        private double MinHeight = 10;

        /// <summary>
        /// 轮廓包容框的最大高度。
        /// </summary>
        private double MaxHeight = 1000;

        /// <summary>
        /// 轮廓平滑等级。
        /// </summary>
        private double Smooth = 3;

        /// <summary>
        /// 轮廓整体内缩或外扩尺寸，单位是像素。为正数时外扩，为负数时内缩。
        /// </summary>
        private double Scale;

        /// <summary>
        /// 是否保留直角类型。
        /// </summary>
        private bool HoldAngle;

        /// <summary>
        /// 是否保留内部的轮廓。
        /// </summary>
        private bool HoldInnerContour;

        /// <summary>
        /// 是否保留开放边缘。
        /// </summary>
        private bool HoldOpenEdge;

        /// <summary>
        /// 是否输入灰度值反色
        /// </summary>
        private bool IsInvert;

        /// <summary>
        /// 是否进行局部区域提取。
        /// </summary>
        public bool SubRegion;

        /// <summary>
        /// 行坐标区间字符串。比如：130,890
        /// </summary>
        public string SubRectRow = "";

        /// <summary>
        /// 列坐标区间字符串。比如：130,890
        /// </summary>
        public string SubRectCol = "";

        /// <summary>
        /// 开闭运算核参数。
        /// </summary>
        public int OCoperation;

        /// <summary>
        /// 对掩膜内的图像亮度加强。
        /// </summary>
        public bool ScaleImg;

        /// <summary>
        /// 亮度加强值。
        /// </summary>
        public int ScaleImgValue;

        /// <summary>
        /// 掩膜X顶点坐标字符串。
        /// </summary>
        public string ScaleImgX = "";

        /// <summary>
        /// 掩膜Y顶点坐标字符串。
        /// </summary>
        public string ScaleImgY = "";

        /// <summary>
        /// 保留直角相关参数：最小直角角度。
        /// </summary>
        private int A_MinAngle = 20;

        /// <summary>
        /// 保留直角相关参数：两边之间最小的距离。
        /// </summary>
        private int A_PointsBetween = 30;

        /// <summary>
        /// 保留直角相关参数：查找点角度限制。
        /// </summary>
        private int A_LineLimitDeg = 10;

        /// <summary>
        /// 保留直角相关参数：丢弃点个数。
        /// </summary>
        private int A_GapPointNum = 3;

        /// <summary>
        /// 保留直角相关参数：拟合直线使用点的个数。
        /// </summary>
        private int A_FitLinePointNum = 5;

        /// <summary>
        /// 保留直角相关参数：线条查找抽点。
        /// </summary>
        private int A_DivNum = 2;

        #region 准备工作：参数的更新
        /// <summary>
        /// 方法功能：根据配置文件更新参数。
        /// </summary>
        /// <param name="MyEdgeConfig"></param>
        /// <param name="ScaleX"></param>
        /// <param name="ScaleY"></param>
        public void UpdateParamData(Configure MyEdgeConfig, double ScaleX, double ScaleY)
        {
            // Copies every configuration value into the fields and converts the bounding-box
            // limits and the offset distance from configured units into pixels. An exception
            // part-way through is swallowed, so fields assigned before it hold new values and the
            // rest keep their previous ones.
            try
            {
                // Multi scales every configured length by 25.4 when O_Unit is 1, and leaves it
                // unchanged otherwise.
                double Multi = 1;
                if (MyEdgeConfig.O_Unit == 1)
                {
                    Multi = 25.4;
                }
                else
                {
                    Multi = 1;
                }

                ProcessType = MyEdgeConfig.E_ProcessType; 
                ThresholdLevel = MyEdgeConfig.E_ThresholdLevel;   
                // Widths are divided by the X pixel size and heights by the Y pixel size. For
                // example, with E_MinWidth 2, ScaleX 0.05 and O_Unit 0, MinWidth = 2 / 0.05 * 1 =
                // 40 pixels.
                MinWidth = MyEdgeConfig.E_MinWidth / ScaleX * Multi;
                MaxWidth = MyEdgeConfig.E_MaxWidth / ScaleX * Multi; 
                MinHeight = MyEdgeConfig.E_MinHeight / ScaleY * Multi;
                MaxHeight = MyEdgeConfig.E_MaxHeight / ScaleY * Multi; 
                Smooth = MyEdgeConfig.E_Smooth;
                // The offset uses the mean of both pixel sizes, since it is applied as a circular
                // erosion or dilation. For example, with E_ScaleDistance 0.3, ScaleX 0.1 and
                // ScaleY 0.2, Scale = 0.3 * 2 / 0.3 = 2 pixels.
                Scale = MyEdgeConfig.E_ScaleDistance * 2 / (ScaleX + ScaleY) * Multi;
                HoldAngle = MyEdgeConfig.E_HoldAngle;
                HoldInnerContour = MyEdgeConfig.E_HoldInnerContour;
                HoldOpenEdge = MyEdgeConfig.E_HoldOpenEdge;
                IsInvert = MyEdgeConfig.E_IsInvert;
                SubRegion = MyEdgeConfig.E_SubRegion;
                // The rectangle and mask strings are stored unparsed. They are split on commas
                // later by ProcessImage, HoldNotClosedContours and ScaleRegionImg, each time they
                // are used.
                SubRectRow = MyEdgeConfig.E_SubRectRow;
                SubRectCol = MyEdgeConfig.E_SubRectCol;
                OCoperation = MyEdgeConfig.E_OCoperation;
                ScaleImg = MyEdgeConfig.E_ScaleImg;
                ScaleImgValue = MyEdgeConfig.E_ScaleImgValue;
                ScaleImgX = MyEdgeConfig.E_ScaleImgX;
                ScaleImgY = MyEdgeConfig.E_ScaleImgY;
                A_MinAngle = MyEdgeConfig.E_A_MinAngle;
                A_PointsBetween = MyEdgeConfig.E_A_PointsBetween;
                A_LineLimitDeg = MyEdgeConfig.E_A_LineLimitDeg;
                A_GapPointNum = MyEdgeConfig.E_A_GapPointNum;
                A_FitLinePointNum = MyEdgeConfig.E_A_FitLinePointNum;
                A_DivNum = MyEdgeConfig.E_A_DivNum;
            }
            catch (Exception)
            {
            }
        }
        #endregion
        /// <summary>
        /// Halcon算法获取轮廓点。
        /// </summary>
        /// <param name="ho_Image">待运算的原始图像。</param>
        /// <param name="MyEdgeConfig">图像处理配置文件。</param>
        /// <param name="ScaleX">像素精度X。</param>
        /// <param name="ScaleY">像素精度Y。</param>
        /// <param name="ContourPointsX">轮廓点集X。</param>
        /// <param name="ContourPointsY">轮廓点集Y。</param>
        /// <param name="IdxPointsNum">轮廓点集中的分割元数量。</param>
        /// <returns></returns>
        public bool GetContour(ref HObject ho_Image, Configure MyEdgeConfig, double ScaleX, double ScaleY, ref ArrayList ContourPointsX, ref ArrayList ContourPointsY, ref ArrayList IdxPointsNum)
        {
            //1、更新参数。
            UpdateParamData(MyEdgeConfig, ScaleX, ScaleY);

            //2、处理图像。处理的运算：区域选择、提取通道、反色、亮度增强
            HObject ho_ImgV, ho_SmoothedContours;
            // GetContour returns true whenever it returns. It appends to the caller's lists rather
            // than replacing them, except on the right-angle path, which clears them first. The
            // empty object made here is disposed straight away because GetContourLines assigns a
            // new object through its out parameter.
            HOperatorSet.GenEmptyObj(out ho_SmoothedContours);
            Debug.WriteLine("图片处理：开始……");
            // ProcessImage hands back a new single-channel image that this method owns and
            // disposes after extraction.
            ho_ImgV = ProcessImage(ho_Image);
            Debug.WriteLine("图片处理：完成。");
            ho_SmoothedContours.Dispose();

            // The elapsed times are kept only in local variables and are not returned or logged.
            Stopwatch ProcessTimeRecord = new Stopwatch();
            ProcessTimeRecord.Restart();
            //3、运行提取轮廓的Halcon方法。此处主要任务是筛选轮廓，将筛选完成的轮廓信息加载到xy轴点集里，并进行下一步骤的分割操作。
            ArrayList NotClosedFlagArray = new ArrayList();
            //Step 3.1轮廓查找
            Debug.WriteLine("轮廓提取-求轮廓：开始……");
            // NotClosedFlagArray is filled with one flag per contour only when HoldOpenEdge is
            // set. Otherwise it stays empty, and every later step reads an empty flag list as "all
            // contours closed".
            GetContourLines(out ho_SmoothedContours, ref ho_ImgV, ThresholdLevel, MinWidth, MaxWidth, MinHeight, MaxHeight, Smooth, Scale, 
                HoldInnerContour, HoldOpenEdge, IsInvert, A_DivNum, ref ContourPointsX, ref ContourPointsY, ref IdxPointsNum, ref NotClosedFlagArray);
            Debug.WriteLine("轮廓提取-求轮廓：完成。");
            ProcessTimeRecord.Stop();
            var GetContourTime = ProcessTimeRecord.ElapsedMilliseconds;
            //Step 3.2保留拐角，重新计算每条轮廓的点集。
            if (HoldAngle)
            {
                // The lists already hold the sampled points written by GetContourLines. The
                // right-angle path rebuilds them from the smoothed contour objects, so the earlier
                // points must go.
                ContourPointsX.Clear();
                ContourPointsY.Clear();
                IdxPointsNum.Clear(); // 筛除所有小于最小角度的轮廓点并分割拐角。
                Debug.WriteLine("轮廓提取-拐角：开始……");
                ProcessTimeRecord.Restart();
                // The flags in NotClosedFlagArray are read by contour position, so they must stay
                // in the same order as the objects in ho_SmoothedContours.
                GetContourHoldAngle(ref ho_SmoothedContours, ref ContourPointsX, ref ContourPointsY, ref IdxPointsNum, ref NotClosedFlagArray,
                    A_MinAngle, A_PointsBetween, A_LineLimitDeg, A_GapPointNum, A_FitLinePointNum, A_DivNum);
                ProcessTimeRecord.Stop();
                var GetHoldAngleTime = ProcessTimeRecord.ElapsedMilliseconds;
                Debug.WriteLine("轮廓提取-拐角：完成。");
            }

            // Both HALCON objects are released here. The forced collection that follows also frees
            // any intermediate objects that earlier steps replaced without disposing.
            ho_ImgV.Dispose();
            ho_SmoothedContours.Dispose();
            //GC清理内存区。此处本可以使用using或binding处理，考虑到可能出现Halcon方法中途报错FatalError等，没必要一一Catch然后调用。
            System.GC.Collect();
            return true;
        }

        /// <summary>
        /// 获取图片处理后的灰度数据Mat。目前包括：提取通道、亮度强度。
        /// </summary>
        /// <param name="OriginalImage">原始图像。</param>
        /// <param name="ProcessType">筛选通道类型编号。</param>
        /// <returns></returns>
        public HObject GetProcessImage(HObject OriginalImage, int ProcessType)
        {
            // Reduces a three-channel image to one channel chosen by ProcessType: 0 gives the
            // RGB-to-gray conversion, 1, 2 and 3 give the H, S and V channels of an HSV transform,
            // and any other value returns null. The caller owns the returned object.
            if (ProcessType == 0)
            {
                // 灰度化
                HObject ho_gray1 = new HObject();
                // Rgb1ToGray writes into a new object through its out parameter, so the HObject
                // created on the line above is replaced, not filled.
                HOperatorSet.Rgb1ToGray(OriginalImage, out ho_gray1);
                System.GC.Collect();
                return ho_gray1;
            }
            if (ProcessType == 1)// H通道
            {
                // Each HSV branch creates and disposes empty objects before the operator calls,
                // and the operators then write new objects into the same variables.
                HObject ho_R1, ho_G1, ho_B1;
                HOperatorSet.GenEmptyObj(out ho_R1);
                HOperatorSet.GenEmptyObj(out ho_G1);
                HOperatorSet.GenEmptyObj(out ho_B1);
                HObject ho_H1, ho_S1, ho_V1;
                HOperatorSet.GenEmptyObj(out ho_H1);
                HOperatorSet.GenEmptyObj(out ho_S1);
                HOperatorSet.GenEmptyObj(out ho_V1);
                ho_R1.Dispose();
                ho_G1.Dispose();
                ho_B1.Dispose();
                HOperatorSet.Decompose3(OriginalImage, out ho_R1, out ho_G1, out ho_B1);
                ho_H1.Dispose();
                ho_S1.Dispose();
                ho_V1.Dispose();
                // The RGB planes are converted to HSV in one call, and only the channel this
                // branch returns is kept; the other five objects are disposed below.
                HOperatorSet.TransFromRgb(ho_R1, ho_G1, ho_B1, out ho_H1, out ho_S1, out ho_V1, "hsv");

                ho_R1.Dispose();
                ho_G1.Dispose();
                ho_B1.Dispose();
                ho_S1.Dispose();
                ho_V1.Dispose();

                System.GC.Collect();
                // The H channel goes back to the caller undisposed and becomes its responsibility.
                return ho_H1;
            }
            if (ProcessType == 2)// S通道
            {
                HObject ho_R1, ho_G1, ho_B1;
                HOperatorSet.GenEmptyObj(out ho_R1);
                HOperatorSet.GenEmptyObj(out ho_G1);
                HOperatorSet.GenEmptyObj(out ho_B1);
                HObject ho_H1, ho_S1, ho_V1;
                HOperatorSet.GenEmptyObj(out ho_H1);
                HOperatorSet.GenEmptyObj(out ho_S1);
                HOperatorSet.GenEmptyObj(out ho_V1);
                ho_R1.Dispose();
                ho_G1.Dispose();
                ho_B1.Dispose();
                HOperatorSet.Decompose3(OriginalImage, out ho_R1, out ho_G1, out ho_B1);
                ho_H1.Dispose();
                ho_S1.Dispose();
                ho_V1.Dispose();
                HOperatorSet.TransFromRgb(ho_R1, ho_G1, ho_B1, out ho_H1, out ho_S1, out ho_V1, "hsv");

                ho_R1.Dispose();
                ho_G1.Dispose();
                ho_B1.Dispose();
                ho_H1.Dispose();
                ho_V1.Dispose();
                System.GC.Collect();
                // Only the S plane survives this branch; H and V are disposed above.
                return ho_S1;
            }
            if (ProcessType == 3)// V通道
            {
                HObject ho_R1, ho_G1, ho_B1;
                HOperatorSet.GenEmptyObj(out ho_R1);
                HOperatorSet.GenEmptyObj(out ho_G1);
                HOperatorSet.GenEmptyObj(out ho_B1);
                HObject ho_H1, ho_S1, ho_V1;
                HOperatorSet.GenEmptyObj(out ho_H1);
                HOperatorSet.GenEmptyObj(out ho_S1);
                HOperatorSet.GenEmptyObj(out ho_V1);
                ho_R1.Dispose();
                ho_G1.Dispose();
                ho_B1.Dispose();
                HOperatorSet.Decompose3(OriginalImage, out ho_R1, out ho_G1, out ho_B1);
                ho_H1.Dispose();
                ho_S1.Dispose();
                ho_V1.Dispose();
                HOperatorSet.TransFromRgb(ho_R1, ho_G1, ho_B1, out ho_H1, out ho_S1, out ho_V1, "hsv");

                ho_R1.Dispose();
                ho_G1.Dispose();
                ho_B1.Dispose();
                ho_H1.Dispose();
                ho_S1.Dispose();
                System.GC.Collect();
                // Only the V plane survives this branch; H and S are disposed above.
                return ho_V1;
            }
            // ProcessImage stores this null as its working image when ProcessType is outside 0 to
            // 3.
            return null;
        }

        /// <summary>
        /// 获取处理之后的图像，包括处理区域、提取通道、图像反色、图像亮度增强。
        /// </summary>
        /// <param name="OriginalImage">原始图像。</param>
        /// <returns></returns>
        public HObject ProcessImage(HObject OriginalImage)
        {

            // 选择固定区域判断开关。
            bool SubRegionFlag = false;
            // Processing order is: restrict the domain to the sub-rectangle, reduce to one
            // channel, invert, then brighten the mask polygon. Later steps work on the output of
            // earlier ones, so inversion also applies to the region that is brightened afterwards.
            HObject ho_ImageSubRect;
            HOperatorSet.GenEmptyObj(out ho_ImageSubRect);
            HObject ho_Rectangle;

            HObject ho_ImgV;
            HOperatorSet.GenEmptyObj(out ho_ImgV);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);

            // 选择固定区域
            if (SubRegion)
            {
                // This HALCON system setting is process-wide and stays false after this method
                // returns, so regions made later are not clipped to the image size either.
                HOperatorSet.SetSystem("clip_region", "false");

                // Each string holds two comma-separated numbers: "r1,r2" for rows and "c1,c2" for
                // columns. The loop runs over the number of row entries, so the column string
                // needs at least as many entries, and only indices 0 and 1 are used. For example,
                // "130,890" with "100,700" gives a rectangle covering rows 130 to 890 and columns
                // 100 to 700.
                string[] str1 = SubRectRow.Split(',');
                string[] str2 = SubRectCol.Split(',');
                int SubrectLength = str1.Length;
                double[] SubrectRow = new double[SubrectLength];
                double[] SubrectCol = new double[SubrectLength];
                for (int i = 0; i < SubrectLength; i++)
                {
                    SubrectRow[i] = Convert.ToDouble(str1[i]);
                    SubrectCol[i] = Convert.ToDouble(str2[i]);
                }
                ho_Rectangle.Dispose();
                HOperatorSet.GenRectangle1(out ho_Rectangle, SubrectRow[0], SubrectCol[0], SubrectRow[1], SubrectCol[1]);
                // rectWidth is the row span and rectHeight the column span. If either span is
                // zero, for example rows "130,130", the whole image is used instead of a reduced
                // domain.
                double rectWidth = SubrectRow[1] - SubrectRow[0];
                double rectHeight = SubrectCol[1] - SubrectCol[0];
                if (rectWidth != 0 && rectHeight != 0)
                {
                    ho_ImageSubRect.Dispose();
                    HOperatorSet.ReduceDomain(OriginalImage, ho_Rectangle, out ho_ImageSubRect);
                    SubRegionFlag = true;
                }
                else
                {
                    // Here the working variable points to the caller's own image. SubRegionFlag
                    // stays false so this object is not disposed at the end.
                    ho_ImageSubRect = OriginalImage;
                }
                ho_Rectangle.Dispose();
            }
            else
            {
                ho_ImageSubRect = OriginalImage;
            }

            // 根据通道编号进行灰度处理。
            HTuple channels1 = null;
            // The channel count decides whether the image is already single-channel or must be
            // reduced by GetProcessImage.
            HOperatorSet.CountChannels(ho_ImageSubRect, out channels1);
            int channelNum1 = channels1;
            if (1 == channelNum1)// 图像是单通道，不需要转灰度运算。
            {
                // A copy is made so the returned image is independent of the caller's input and
                // can be disposed by GetContour without touching the original.
                HOperatorSet.CopyImage(ho_ImageSubRect, out ho_ImgV);
            }
            else if (3 == channelNum1)// 筛选出单通道运算.
            {
                // For three channels, the channel choice comes from the ProcessType field set by
                // UpdateParamData.
                ho_ImgV = GetProcessImage(ho_ImageSubRect, ProcessType);
            }
            else
            {
                // Any other channel count is only logged. The working image then stays the empty
                // object created at the start, and the later steps run on it.
                Logger.Instance.WriteLog("图像通道有误！", Logger.LogType.Information, null);
            }
            // 增加反色处理
            if (IsInvert)
            {
                // The inverted image replaces the working image in the same variable. Thresholding
                // later keeps the dark range, so with inversion the bright parts of the original
                // are extracted.
                HOperatorSet.InvertImage(ho_ImgV, out ho_ImgV);
            }
            if (ScaleImg)
            {
                // ScaleRegionImg writes the brightened gray values directly into ho_ImgV, so no
                // new object needs to be assigned here.
                ScaleRegionImg(ref ho_ImgV, ScaleImgValue, ScaleImgX, ScaleImgY);
            }

            if (SubRegionFlag)
            {
                ho_ImageSubRect.Dispose();
            }
            
            return ho_ImgV;
        }

        /// <summary>
        /// 查找并筛选符合条件的轮廓，将最终结果返回，并将每个轮廓点按循环顺序的先后进行排序。
        /// </summary>
        /// <param name="ho_SmoothedContours">输出的轮廓整体。</param>
        /// <param name="ho_Image">输入的处理后图像。</param>
        /// <param name="ThresholdLevel">阈值阈值等级。</param>
        /// <param name="MinWidth">轮廓包容框最小宽度。</param>
        /// <param name="MaxWidth">轮廓包容框最大宽度。</param>
        /// <param name="MinHeight">轮廓包容框最小高度。</param>
        /// <param name="MaxHeight">轮廓包容框最大高度。</param>
        /// <param name="Smooth">轮廓平滑等级。</param>
        /// <param name="Scale">轮廓缩放尺寸。</param>
        /// <param name="HoldInnerContour">是否保留内部轮廓。</param>
        /// <param name="HoldOpenEdge">是否保留开放轮廓</param>
        /// <param name="IsInvert">图像是否反色。</param>
        /// <param name="DivNum">输出轮廓点之间的间隔。</param>
        /// <param name="ContourPointsX">输出的轮廓点横坐标。</param>
        /// <param name="ContourPointsY">输出的轮廓点纵坐标。</param>
        /// <param name="IdxPointsNum">输出的轮廓点数量。</param>
        /// <param name="OpenFlags">输出的是否开放轮廓的标志。</param>
        /// <returns></returns>
        public bool GetContourLines(out HObject ho_SmoothedContours, ref HObject ho_Image, double ThresholdLevel, double MinWidth, double MaxWidth, double MinHeight, double MaxHeight, double Smooth, double Scale,
            bool HoldInnerContour, bool HoldOpenEdge, bool IsInvert, int DivNum, ref ArrayList ContourPointsX, ref ArrayList ContourPointsY, ref ArrayList IdxPointsNum, ref ArrayList OpenFlags)
        {
            // Local iconic variables 
            HObject ho_Contours, ho_ConnectedContours;
            // Builds the contour list in four stages. First it thresholds dark pixels and filters
            // the borders by bounding-box size. Next it may merge nested shapes and grow or shrink
            // each shape. Then it either cuts contours at the view edge or drops those that touch
            // the image border. Last it filters by size again, smooths twice and samples the
            // points into the lists. ho_SmoothedContours is returned to the caller through out and
            // must be disposed by the caller.
            HObject ho_FilteredContours1, ho_SelectedXLD, ho_SmoothedContours1, ho_SelectedXLD1;
            HObject ho_Region, ho_SelectedContoursPar;
            // Local control variables 
            HTuple Number = null, Index = null;
            HTuple Row_Lable = new HTuple(), Col_Lable = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Contours);
            HOperatorSet.GenEmptyObj(out ho_SelectedXLD1);
            HOperatorSet.GenEmptyObj(out ho_FilteredContours1);
            HOperatorSet.GenEmptyObj(out ho_SelectedXLD);
            HOperatorSet.GenEmptyObj(out ho_ConnectedContours);
            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_SmoothedContours1);
            HOperatorSet.GenEmptyObj(out ho_SelectedContoursPar);

            HTuple WBound, HBound;
            // GetImageSize returns the full image size even after ReduceDomain. These bounds set
            // the border margins below and the view frame in HoldNotClosedContours.
            HOperatorSet.GetImageSize(ho_Image, out WBound, out HBound);
            //Step 1寻找轮廓
            ho_ConnectedContours.Dispose();
            // Pixels with gray value 0 up to ThresholdLevel form the foreground, so shapes must be
            // darker than the level (or brighter, after inversion).
            HOperatorSet.Threshold(ho_Image, out ho_ConnectedContours, 0, ThresholdLevel);
            // 开运算：先腐蚀后膨胀，开运算会消除或断开图像物体间的细微接触。
            if (OCoperation != 0)
            {
                if (0 < OCoperation)
                {
                    HOperatorSet.OpeningRectangle1(ho_ConnectedContours, out ho_ConnectedContours,
                        (HTuple)OCoperation, (HTuple)OCoperation);
                }
                else
                {// 闭运算：先膨胀后腐蚀，闭运算可以去掉狭小的边界裂痕
                    HOperatorSet.ClosingRectangle1(ho_ConnectedContours, out ho_ConnectedContours,
                        (HTuple)(-OCoperation), (HTuple)(-OCoperation));
                }
            }
            ho_Contours.Dispose();
            // "border_holes" produces contours both for outer borders and for hole borders, so
            // inner outlines take part in the size filters that follow.
            HOperatorSet.GenContourRegionXld(ho_ConnectedContours, out ho_Contours, "border_holes");
            ho_FilteredContours1.Dispose();//获取所有轮廓
            //获取轮廓之后，按照包容框最小尺寸和最大尺寸筛选筛选一次轮廓。
            HOperatorSet.SelectShapeXld(ho_Contours, out ho_FilteredContours1, "width", "and", MinWidth, MaxWidth);
            ho_SelectedXLD.Dispose();
            HOperatorSet.SelectShapeXld(ho_FilteredContours1, out ho_SelectedXLD, "height", "and", MinHeight, MaxHeight);
            // 不保留内部轮廓时，合并为外边界。
            if (!HoldInnerContour)
            {
                // Without inner contours, every kept contour is filled and all of them are unioned
                // into one region. Only that region's outer borders are taken, so holes and shapes
                // lying inside other shapes disappear, and overlapping shapes merge.
                HOperatorSet.GenRegionContourXld(ho_SelectedXLD, out ho_ConnectedContours, "filled");
                HOperatorSet.Union1(ho_ConnectedContours, out ho_ConnectedContours);
                HOperatorSet.GenContourRegionXld(ho_ConnectedContours, out ho_SelectedXLD, "border");
            }
            //Step 2外缩或内扩某个距离，如果外缩距离为0则不处理.注意：此方法运用的是膨胀算法，需要算法原理自行修改。
            if (System.Math.Abs( Scale) < 0.5 || System.Math.Abs( Scale) > 511.5)// 没有必要进行外扩或内缩。
            {
                ho_SmoothedContours1.Dispose();
                HOperatorSet.CopyObj(ho_SelectedXLD, out ho_SmoothedContours1, 1, -1);
            }
            else
            {
                HTuple NumContoursSelected;
                HOperatorSet.CountObj(ho_SelectedXLD, out NumContoursSelected);
                HObject ho_ContoursStack = new HObject();
                HObject ho_TempContour = new HObject();
                HOperatorSet.GenEmptyObj(out ho_ContoursStack);
                HOperatorSet.GenEmptyObj(out ho_TempContour);
                // Each contour is filled and offset on its own, in its original order. Dilated
                // neighbours are therefore not merged at this point; the later merge step handles
                // that when inner contours are dropped.
                for (int i = 1; i <= (int)NumContoursSelected.D; i++)
                {
                    HOperatorSet.SelectObj(ho_SelectedXLD, out ho_TempContour, i);
                    HOperatorSet.GenRegionContourXld(ho_TempContour, out ho_Region, "filled");
                    if (Scale < 0)
                    {
                        HOperatorSet.ErosionCircle(ho_Region, out ho_Region, -Scale);
                    }
                    else if (Scale > 0)
                    {
                        HOperatorSet.DilationCircle(ho_Region, out ho_Region, Scale);
                    }
                    ho_SmoothedContours1.Dispose();
                    HOperatorSet.GenContourRegionXld(ho_Region, out ho_SmoothedContours1, "border");
                    HOperatorSet.ConcatObj(ho_ContoursStack, ho_SmoothedContours1, out ho_ContoursStack);
                }
                HOperatorSet.CopyObj(ho_ContoursStack, out ho_SmoothedContours1, 1, -1);
                ho_ContoursStack.Dispose();
                ho_TempContour.Dispose();
            }
            // 保留开放轮廓的情况，考虑是否保留，不保留则在后续剔除开放轮廓即可。
            if (HoldOpenEdge)
            {
                // 不保留内部轮廓
                if (!HoldInnerContour)
                {
                    // After dilation, neighbouring shapes can overlap, so without inner contours
                    // they are filled and unioned once more before the view-edge cut.
                    HObject ho_RegionFillUp = new HObject(); 
                    HOperatorSet.GenRegionContourXld(ho_SmoothedContours1, out ho_RegionFillUp, "filled");
                    HOperatorSet.Union1(ho_RegionFillUp, out ho_RegionFillUp);
                    ho_SmoothedContours1.Dispose();
                    HOperatorSet.GenContourRegionXld(ho_RegionFillUp, out ho_SmoothedContours1, "border");
                }
                HObject ho_NotFilled = new HObject();
                // HoldNotClosedContours replaces the contours with their parts inside the view
                // frame and appends one flag to OpenFlags for each output contour: 1 for a cut
                // piece and 0 for an untouched contour.
                HoldNotClosedContours(ref ho_SmoothedContours1, out ho_NotFilled, WBound, HBound, ref OpenFlags, Scale);
                HOperatorSet.CopyObj(ho_NotFilled, out ho_SmoothedContours1, 1, -1);
                ho_NotFilled.Dispose();
            }
            else
            {
                // Without open edges, any contour whose bounding box comes within stepSize pixels
                // of the image edge is discarded. stepSize is 1, widened for shrinking. For
                // example, Scale -4 gives 1 + 4 + 2 = 7, so the box must lie between row 7 and
                // HBound - 7 and between column 7 and WBound - 7.
                int stepSize = 1;
                if (Scale < 0)
                {
                    stepSize += (int)(-Scale) + 2;
                }
                ho_FilteredContours1.Dispose();
                HOperatorSet.SelectShapeXld(ho_SmoothedContours1, out ho_FilteredContours1, "row1",
                    "and", stepSize, HBound - stepSize);
                HOperatorSet.SelectShapeXld(ho_FilteredContours1, out ho_FilteredContours1, "column1",
                    "and", stepSize, WBound - stepSize);
                HOperatorSet.SelectShapeXld(ho_FilteredContours1, out ho_FilteredContours1, "row2",
                    "and", stepSize, HBound - stepSize);
                HOperatorSet.SelectShapeXld(ho_FilteredContours1, out ho_SmoothedContours1, "column2",
                    "and", stepSize, WBound - stepSize);
            }
            //Step 3最终保留开放轮廓时的筛选操作
            if (HoldOpenEdge)
            {
                // 记录一下轮廓的段数，遍历每一段，看看是否有满足尺寸的轮廓，没有的话从序列中清除。
                HTuple Cnum = null;
                // Each open-edge contour is tested on its own against the size ranges, and the
                // positions of those that fail are collected. The same ranges are then applied to
                // the whole set below, so removing these positions from OpenFlags keeps the flags
                // aligned with the contours that survive.
                HOperatorSet.CountObj(ho_SmoothedContours1, out Cnum);
                int cintNum = Cnum.I;
                ArrayList idxArray = new ArrayList();
                for (int idx = 1; idx <= cintNum; idx++)
                {
                    // 循环开始
                    HObject tempContour3 = new HObject();
                    tempContour3.Dispose();
                    HOperatorSet.SelectObj(ho_SmoothedContours1, out tempContour3, idx);
                    HObject tempContour4 = new HObject();
                    tempContour4.Dispose();
                    HOperatorSet.SelectShapeXld(tempContour3, out tempContour4, "width", "and", MinWidth, MaxWidth);
                    tempContour3.Dispose();
                    HOperatorSet.SelectShapeXld(tempContour4, out tempContour3, "height", "and", MinHeight, MaxHeight);
                    HOperatorSet.CountObj(tempContour3, out Cnum);
                    int aaa = Cnum.I;
                    if (aaa == 0)
                    {
                        idxArray.Add(idx - 1);
                    }
                    tempContour3.Dispose();
                }
                // The indices were collected in ascending order. Removing from the highest index
                // first keeps the lower indices valid while the list shrinks.
                idxArray.Reverse();
                for (int i = 0; i < idxArray.Count; i++)
                {
                    OpenFlags.RemoveAt((int)idxArray[i]);
                }
            }
            HObject ho_SelectedXLD2 = new HObject();
            ho_SelectedXLD2.Dispose();
            // Both branches are filtered by size again because the offset and the cut at the view
            // edge change bounding boxes.
            HOperatorSet.SelectShapeXld(ho_SmoothedContours1, out ho_SelectedXLD2, "width",
                "and", MinWidth, MaxWidth);
            ho_SmoothedContours1.Dispose();
            HOperatorSet.SelectShapeXld(ho_SelectedXLD2, out ho_SmoothedContours1, "height",
                "and", MinHeight, MaxHeight);

            //Step 4 筛选过后轮廓的对象平滑以及输出其中每个点的xy坐标。
            HOperatorSet.SmoothContoursXld(ho_SmoothedContours1, out ho_SmoothedContours, Smooth);
            HOperatorSet.SmoothContoursXld(ho_SmoothedContours, out ho_SmoothedContours, Smooth);
            // 记录轮廓数量
            HOperatorSet.CountObj(ho_SmoothedContours, out Number);
            // 点收集数据重置
            ho_SelectedContoursPar.Dispose();
            HOperatorSet.GenEmptyObj(out ho_SelectedContoursPar);
            //循环收集每个轮廓中的点数据。依据排序后的点按次序将点的Halcon坐标系xy坐标储存到数组里,从此方法出去后的xy点即为待处理数据源数据。注意处理完一次后会形成新的数据。
            HTuple end_val16 = Number;
            HTuple step_val16 = 1;
            // HALCON tuple loop over contour numbers 1 to Number; Index is 1-based, which is why
            // the flag lookup subtracts 1.
            for (Index = 1; Index.Continue(end_val16, step_val16); Index = Index.TupleAdd(step_val16))
            {
                Row_Lable = new HTuple();
                Col_Lable = new HTuple();
                // 循环开始
                ho_SelectedContoursPar.Dispose();
                HOperatorSet.SelectObj(ho_SmoothedContours, out ho_SelectedContoursPar, Index);
                HOperatorSet.GetContourXld(ho_SelectedContoursPar, out Row_Lable, out Col_Lable);
                HTuple Length;
                HOperatorSet.TupleLength(Row_Lable, out Length);
                int iLength = (int)Length;
                int len = 0;
                // Every DivNum-th point is taken, starting at the first, so DivNum must be at
                // least 1 for the loop to advance. For example, 101 points with DivNum 2 give
                // indices 0, 2, …, 100, which is 51 points.
                for (int j = 0; j < iLength; j += DivNum)
                {
                    ContourPointsX.Add(Col_Lable[j].D);
                    ContourPointsY.Add(Row_Lable[j].D);
                    len++;
                }
                // An open contour records only its sampled points. A closed one gets its first
                // point appended again so the polyline closes, and its count is len + 1. An empty
                // flag list means no contour is open.
                if (OpenFlags.Count != 0 && (int)OpenFlags[(int)Index - 1] == 1)// 轮廓为开放轮廓
                {
                    IdxPointsNum.Add(len);
                }
                else
                {
                    ContourPointsX.Add(Col_Lable[0].D);
                    ContourPointsY.Add(Row_Lable[0].D);
                    IdxPointsNum.Add(len + 1);
                }
            }
            // Local intermediates are released here. ho_SmoothedContours is not, since it is the
            // out result owned by the caller.
            ho_Contours.Dispose();
            ho_SelectedXLD1.Dispose();
            ho_FilteredContours1.Dispose();
            ho_SelectedXLD.Dispose();
            ho_ConnectedContours.Dispose();
            ho_Region.Dispose();
            ho_SmoothedContours1.Dispose();
            ho_SelectedContoursPar.Dispose();
            System.GC.Collect();
            return true;
        }

        /// <summary>
        /// 获得局部区域图像中心区域的一段图像，原图像数据拷贝出来，将该图像通过拉伸图像进行增强之后再覆盖回原图。
        /// </summary>
        /// <param name="ho_Image">待处理图像.</param>
        /// <param name="ScaleImgValue">图像亮度增强值。</param>
        /// <param name="ScaleImgX">横坐标字符串。</param>
        /// <param name="ScaleImgY">纵坐标字符串。</param>
        /// <returns></returns>
        public bool ScaleRegionImg(ref HObject ho_Image, int ScaleImgValue, string ScaleImgX, string ScaleImgY)
        {
            // Brightens the inside of a polygon mask in place. ScaleImgX holds the column
            // coordinates and ScaleImgY the row coordinates of the vertices, both comma-separated.
            // Returns false without changing the image when the two lists have different lengths,
            // and true otherwise.
            HObject ho_Region, ho_Region1, ho_ImageReduced;
            HObject ho_ImageScaled, ho_Region2;
            HTuple hv_RegionRow = null, hv_RegionCol = null;
            HTuple hv_RegionGray = null;
            HOperatorSet.GenEmptyRegion(out ho_Region);
            HOperatorSet.GenEmptyRegion(out ho_Region1);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HOperatorSet.GenEmptyObj(out ho_ImageScaled);
            HOperatorSet.GenEmptyObj(out ho_Region2);

            string[] str1 = ScaleImgX.Split(',');
            string[] str2 = ScaleImgY.Split(',');
            int RectLength = str1.Length;
            int aaa = str2.Length;
            // Each vertex needs one X and one Y value. For example, "100,400,400" with "50,50" is
            // rejected here.
            if(RectLength != aaa)
            {
                return false;
            }
            double[] ScaleXArray = new double[RectLength];
            double[] ScaleYArray = new double[RectLength];
            for (int i = 0; i < RectLength; i++)
            {
                ScaleXArray[i] = Convert.ToDouble(str1[i]);
                ScaleYArray[i] = Convert.ToDouble(str2[i]);
            }
            ho_Region1.Dispose();
            // GenContourPolygonXld takes rows first, so the Y list is passed as rows and the X
            // list as columns. "100,400,400" with "50,50,300" gives a triangle with vertices (row
            // 50, column 100), (50, 400) and (300, 400).
            HOperatorSet.GenContourPolygonXld(out ho_Region1, ScaleYArray, ScaleXArray);
            ho_Region.Dispose();
            // Filling the polygon contour gives the mask region that limits the domain for
            // scaling.
            HOperatorSet.GenRegionContourXld(ho_Region1, out ho_Region, "filled");
            ho_ImageReduced.Dispose();
            HOperatorSet.ReduceDomain(ho_Image, ho_Region, out ho_ImageReduced);

            ho_ImageScaled.Dispose();
            // With a factor of 1, each gray value gets ScaleImgValue added to it. For example, a
            // pixel at 100 with ScaleImgValue 40 becomes 140.
            HOperatorSet.ScaleImage(ho_ImageReduced, out ho_ImageScaled, 1, ScaleImgValue);
            ho_Region2.Dispose();
            // Thresholding over the full 0 to 255 range collects every pixel in the reduced
            // domain, so the coordinates read back are exactly those inside the mask.
            HOperatorSet.Threshold(ho_ImageScaled, out ho_Region2, 0, 255);
            HOperatorSet.GetRegionPoints(ho_Region2, out hv_RegionRow, out hv_RegionCol);
            HOperatorSet.GetGrayval(ho_ImageScaled, hv_RegionRow, hv_RegionCol, out hv_RegionGray);
            // The scaled values are written into the passed image itself. The caller's image
            // object is therefore changed, not copied, and no new object needs to be assigned to
            // ho_Image.
            HOperatorSet.SetGrayval(ho_Image, hv_RegionRow, hv_RegionCol, hv_RegionGray);
            
            ho_Region1.Dispose();
            ho_Region.Dispose();
            ho_ImageReduced.Dispose();
            ho_ImageScaled.Dispose();
            ho_Region2.Dispose();
            return true;
        }

        /// <summary>
        /// 保留开放轮廓的筛选方法：以略小于视野的边框判断轮廓是否穿出视野，穿出视野的轮廓截取为视野内的开放轮廓。
        /// </summary>
        /// <param name="CloseContours">输入的未进行处理的闭合轮廓，输入完整闭合.</param>
        /// <param name="OpenContours">输出的轮廓点。进行筛选的输出.</param>
        /// <param name="Width">输入的当前视野的宽.</param>
        /// <param name="Height">输入的当前视野的高.</param>
        /// <param name="OpenFlags">输出开放轮廓标志.</param>
        /// <param name="ConScare">轮廓要内扩/外缩的像素大小.</param>
        /// <returns></returns>
        private bool HoldNotClosedContours(ref HObject CloseContours, out HObject OpenContours, HTuple Width, HTuple Height, ref ArrayList OpenFlags, double ConScare)
        {
            // Splits contours at a frame just inside the view. Contours that cross the frame are
            // cut into the pieces lying inside it and flagged 1. Contours that do not cross it are
            // kept whole and flagged 0. Without inner contours, open pieces centred inside a
            // larger open piece are then dropped. Flags are appended in output order, and the
            // later index lookups assume OpenFlags was empty on entry.
            HOperatorSet.GenEmptyObj(out OpenContours);
            // Local iconic variables 
            HObject ho_ViewContour, ho_ViewContourRegion, ho_Region;

            // Local control variables 
            HTuple hv_ContourRows = null, hv_ContourCols = null;
            HTuple hv_MutualRows = null, hv_MutualCols = null, hv_RowIndices = null;
            HTuple contourCount = null;
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_ViewContour);
            HOperatorSet.GenEmptyObj(out ho_ViewContourRegion);
            HOperatorSet.GenEmptyObj(out ho_Region);
            ho_ViewContour.Dispose();

            // 视野判断边框向内缩进的像素数，轮廓内缩时相应加大。
            int subBoard = 2;
            int viewBoard = 10;
            if (ConScare < 0)
            {
                subBoard = Convert.ToInt32(2 - ConScare);
                viewBoard = Convert.ToInt32(5 - ConScare);
            }
            double[] viewRows;
            double[] viewCols;
            // With a sub-rectangle, the frame is that rectangle inset by subBoard, as a closed
            // five-point polygon. For example, rows "130,890" and columns "100,700" give a frame
            // from row 132 to 888 and column 102 to 698.
            if (SubRegion)
            {
                string[] str1 = SubRectRow.Split(',');
                string[] str2 = SubRectCol.Split(',');
                int viewLength = str1.Length;
                double[] View_Row = new double[viewLength];
                double[] View_Col = new double[viewLength];
                for (int i = 0; i < viewLength; i++)
                {
                    View_Row[i] = Convert.ToDouble(str1[i]);
                    View_Col[i] = Convert.ToDouble(str2[i]);
                }

                viewRows = new double[] { View_Row[0] + subBoard, View_Row[0] + subBoard,
                                          View_Row[1] - subBoard, View_Row[1] - subBoard,
                                          View_Row[0] + subBoard };
                viewCols = new double[] { View_Col[0] + subBoard, View_Col[1] - subBoard, 
                                          View_Col[1] - subBoard, View_Col[0] + subBoard,
                                          View_Col[0] + subBoard };
            }
            else
            {
                // Without a sub-rectangle, the frame is the full image inset by viewBoard. A 1000
                // x 800 image with viewBoard 10 gives rows 10 to 790 and columns 10 to 990.
                viewRows = new double[] { viewBoard, viewBoard, 
                                          Height.D - viewBoard, Height.D - viewBoard,
                                          viewBoard };
                viewCols = new double[] { viewBoard, Width.D - viewBoard, 
                                          Width.D - viewBoard, viewBoard,
                                          viewBoard };
            }
            hv_ContourRows = new HTuple(viewRows);
            hv_ContourCols = new HTuple(viewCols);

            HOperatorSet.GenContourPolygonXld(out ho_ViewContour, hv_ContourRows, hv_ContourCols);
            ho_ViewContourRegion.Dispose();
            // The filled frame region is used for the point-in-region tests on each contour point
            // below.
            HOperatorSet.GenRegionContourXld(ho_ViewContour, out ho_ViewContourRegion, "filled");

            //循环选择每个轮廓，与视野边框有交点的轮廓为开放轮廓，只保留其在视野内的部分。
            HOperatorSet.CountObj(CloseContours, out contourCount);
            int contourNum = contourCount;
            for (int I = 1; I <= contourNum; I++)
            {
                ho_Region.Dispose();
                HOperatorSet.SelectObj(CloseContours, out ho_Region, I);

                // Any crossing point between the contour and the frame marks the contour as open;
                // a contour with none is kept whole.
                HOperatorSet.IntersectionContoursXld(ho_Region, ho_ViewContour, "mutual", out hv_MutualRows,
                    out hv_MutualCols, out hv_RowIndices);
                if (hv_MutualRows.TupleLength() > 0)
                {
                    HTuple rowPos;
                    HTuple colPos;
                    HOperatorSet.GetContourXld(ho_Region, out rowPos, out colPos);
                    int len = rowPos.TupleLength();
                    ArrayList rowList = new ArrayList();
                    ArrayList colList = new ArrayList();
                    
                    for (int i = 0; i < len; i++)
                    {
                        rowList.Add(rowPos[i].D);
                        colList.Add(colPos[i].D);
                    }
                    ArrayList fistContourRowList = new ArrayList();
                    ArrayList fistContourColList = new ArrayList();
                    ArrayList openRows = new ArrayList();
                    ArrayList openCols = new ArrayList();
                    bool fistInOpenContours = false;
                    bool firstInView = true;
                    int stateSave = 0;
                    int state = 0;
                    // Walks the points and collects runs that lie inside the frame. The first run
                    // is held back in openRows, because on a closed contour it may continue the
                    // last run. Each later run is emitted when the walk steps outside. For
                    // example, states 1,1,0,0,1,1,0,1 store run {0,1} at i=2, emit {4,5} at i=6,
                    // and at the end join {7} with {0,1} into {7,0,1}.
                    for (int i = 0; i < len; i++) // 遍历所有的轮廓点是否会进入视野区域内，状态0为视野外，1位视野内部
                    {
                        HTuple result = null;
                        HOperatorSet.TestRegionPoint(ho_ViewContourRegion, rowPos.TupleSelect((HTuple)(i)), 
                            colPos.TupleSelect((HTuple)(i)), out result);
                        // TestRegionPoint gives 1 for a point inside the frame region and 0 for
                        // one outside it.
                        state = result;
                        if (1 == state)
                        {
                            if (0 == i)
                            {
                                fistInOpenContours = true;
                            }
                            fistContourRowList.Add(rowList[i]);
                            fistContourColList.Add(colList[i]);
                        }
                        else
                        {
                            if (0 == i)
                            {
                                fistInOpenContours = false;
                            }
                            // The check only fires on an inside-to-outside step, because stateSave
                            // starts at 0 and inside points never enter this branch.
                            if (state != stateSave)// 状态变化
                            {
                                if (firstInView)
                                {
                                    for (int j = 0; j < fistContourRowList.Count; j++)
                                    {
                                        openRows.Add(fistContourRowList[j]);
                                        openCols.Add(fistContourColList[j]);
                                    }
                                    firstInView = false;
                                }
                                else
                                {
                                    HTuple tempRows = (HTuple)(fistContourRowList.ToArray());
                                    HTuple tempCols = (HTuple)(fistContourColList.ToArray());
                                    HObject TempContour = new HObject();
                                    HOperatorSet.GenContourPolygonXld(out TempContour, tempRows, tempCols);
                                    HOperatorSet.ConcatObj(OpenContours, TempContour, out OpenContours);

                                    TempContour.Dispose();
                                    OpenFlags.Add(1);
                                }
                                fistContourRowList.Clear();
                                fistContourColList.Clear();
                            }
                        }
                        stateSave = state;
                    }

                    // When both the first and last points are inside, the final run and the
                    // held-back first run form one piece. The final run is placed first, since on
                    // a closed contour it comes just before point 0.
                    if (fistInOpenContours && 1 == stateSave)//首尾两段轮廓点连接
                    {
                        for (int i = 0; i < openRows.Count; i++)
                        {
                            fistContourRowList.Add(openRows[i]);
                            fistContourColList.Add(openCols[i]);
                        }
                        HTuple tempRows = (HTuple)(fistContourRowList.ToArray());
                        HTuple tempCols = (HTuple)(fistContourColList.ToArray());
                        HObject TempContour = new HObject();
                        HOperatorSet.GenContourPolygonXld(out TempContour, tempRows, tempCols);
                        HOperatorSet.ConcatObj(OpenContours, TempContour, out OpenContours);

                        TempContour.Dispose();
                        OpenFlags.Add(1);
                    }
                    else
                    {
                        // Otherwise only the held-back first run is emitted here, as its own open
                        // piece.
                        HTuple tempRows = (HTuple)(openRows.ToArray());
                        HTuple tempCols = (HTuple)(openCols.ToArray());
                        HObject TempContour = new HObject();
                        HOperatorSet.GenContourPolygonXld(out TempContour, tempRows, tempCols);
                        HOperatorSet.ConcatObj(OpenContours, TempContour, out OpenContours);

                        TempContour.Dispose();
                        OpenFlags.Add(1);
                    }
                }
                else
                {
                    // A contour that does not cross the frame is passed on whole and flagged
                    // closed.
                    OpenFlags.Add(0);
                    HOperatorSet.ConcatObj(OpenContours, ho_Region, out OpenContours);
                }
            }
            // Compares every pair of output contours. AreaCenterXld treats each one as a polygon.
            // If the centroid of the smaller contour lies strictly inside the bounding box of the
            // larger one, and both are open, the smaller is marked for removal. On equal areas,
            // contour i is the one tested and dropped. A contour can be marked more than once;
            // Contains handles the repeats.
            if (!HoldInnerContour)
            {
                // 通过闭合区域占有位置进行判断，丢弃位于其他开放轮廓内部的开放轮廓。
                HObject validOpend = new HObject();
                HOperatorSet.GenEmptyObj(out validOpend);
                HObject iInSinglecontour = new HObject();
                HOperatorSet.GenEmptyObj(out iInSinglecontour);
                HObject jInSinglecontour = new HObject();
                HOperatorSet.GenEmptyObj(out jInSinglecontour);

                HOperatorSet.CountObj(OpenContours, out contourCount);
                HTuple iArea, iRow, iCol, iPointOrder;
                HTuple jArea, jRow, jCol, jPointOrder;
                HTuple iContourRows, iContourCols, jContourRows, jContourCols;
                HTuple iMinRow, iMaxRow, iMinCol, iMaxCol;
                HTuple jMinRow, jMaxRow, jMinCol, jMaxCol;
                int contournum = contourCount;
                ArrayList inwardlist = new ArrayList();
                for (int i = 1; i <= contournum; i++)
                {
                    // 循环开始
                    iInSinglecontour.Dispose();
                    HOperatorSet.SelectObj(OpenContours, out iInSinglecontour, i);

                    for (int j = i + 1; j <= contournum; j++)
                    {
                        // 循环开始
                        jInSinglecontour.Dispose();
                        HOperatorSet.SelectObj(OpenContours, out jInSinglecontour, j);
                        HOperatorSet.AreaCenterXld(iInSinglecontour, out iArea, out iRow, out iCol, out iPointOrder);
                        HOperatorSet.AreaCenterXld(jInSinglecontour, out jArea, out jRow, out jCol, out jPointOrder);
                        HOperatorSet.GetContourXld(iInSinglecontour, out iContourRows, out iContourCols);
                        HOperatorSet.GetContourXld(jInSinglecontour, out jContourRows, out jContourCols);

                        HOperatorSet.TupleMin(iContourRows, out iMinRow);
                        HOperatorSet.TupleMax(iContourRows, out iMaxRow);
                        HOperatorSet.TupleMin(iContourCols, out iMinCol);
                        HOperatorSet.TupleMax(iContourCols, out iMaxCol);
                        HOperatorSet.TupleMin(jContourRows, out jMinRow);
                        HOperatorSet.TupleMax(jContourRows, out jMaxRow);
                        HOperatorSet.TupleMin(jContourCols, out jMinCol);
                        HOperatorSet.TupleMax(jContourCols, out jMaxCol);

                        if (iArea > jArea)
                        {
                            // 判断j中心点是否在i的范围当中，是的话丢弃j
                            if (jRow > iMinRow && jRow < iMaxRow
                                && jCol > iMinCol && jCol < iMaxCol)
                            {
                                if ((int)OpenFlags[i - 1] == 1 && (int)OpenFlags[j - 1] == 1)
                                {
                                    inwardlist.Add(j);
                                }
                            }
                        }
                        else
                        {
                            // 判断i中心点是否在j的范围当中，是的话丢弃i
                            if (iRow > jMinRow && iRow < jMaxRow
                                && iCol > jMinCol && iCol < jMaxCol)
                            {
                                if ((int)OpenFlags[i - 1] == 1 && (int)OpenFlags[j - 1] == 1)
                                {
                                    inwardlist.Add(i);
                                }
                            }
                        }
                        // 循环结尾   
                    }
                    // 循环结尾
                }

                // The kept contours and their flags are rebuilt together in the original order, so
                // the flags stay aligned with the contours.
                ArrayList OpenFlags2 = new ArrayList();
                for (int i = 1; i <= contournum; i++)
                {
                    // 循环开始
                    HOperatorSet.SelectObj(OpenContours, out iInSinglecontour, i);
                    if (!inwardlist.Contains(i))
                    {
                        HOperatorSet.ConcatObj(validOpend, iInSinglecontour, out validOpend);

                        OpenFlags2.Add((int)OpenFlags[i - 1]);
                    }
                    // 循环结尾
                }

                // The caller's list object is cleared and refilled rather than replaced, so the
                // reference held by GetContourLines sees the filtered flags.
                OpenFlags.Clear();
                for (int i = 0; i < OpenFlags2.Count; i++)
                {
                    OpenFlags.Add((int)OpenFlags2[i]);
                }
                OpenFlags2.Clear();
                OpenContours.Dispose();
                HOperatorSet.CopyObj(validOpend, out OpenContours, 1, -1);
                HOperatorSet.CountObj(validOpend, out contourCount);
                validOpend.Dispose();
                iInSinglecontour.Dispose();
                jInSinglecontour.Dispose();
            }


            ho_ViewContour.Dispose();
            ho_ViewContourRegion.Dispose();
            ho_Region.Dispose();
            return true;
        }

        /// <summary>
        /// 查找具有尖端角的方法，筛选的最终结果返回一半收集的坐标，并将其中的xy轴坐标进行分开赋值。
        /// </summary>
        /// <param name="ho_SmoothedContours">待识别的轮廓.</param>
        /// <param name="ContourPointsX">返回的轮廓点横坐标.</param>
        /// <param name="ContourPointsY">返回的轮廓点纵坐标.</param>
        /// <param name="IdxPointsNum">轮廓点的数量返回.</param>
        /// <param name="OpenFlags">开放轮廓的标志.</param>
        /// <param name="A_MinAngle">最小直角角度.</param>
        /// <param name="A_PointsBetween">两边之间最小的距离.</param>
        /// <param name="A_LineLimitDeg">查找点角度限制.</param>
        /// <param name="A_GapPointNum">拐角处的向外延伸点数.</param>
        /// <param name="A_FitLinePointNum">拟合直线使用点的个数.</param>
        /// <param name="A_DivNum">线条查找抽点.</param>
        /// <returns></returns>
        public bool GetContourHoldAngle(ref HObject ho_SmoothedContours, ref ArrayList ContourPointsX, ref ArrayList ContourPointsY, ref ArrayList IdxPointsNum, ref ArrayList OpenFlags,
            int A_MinAngle, int A_PointsBetween, int A_LineLimitDeg, int A_GapPointNum, int A_FitLinePointNum, int A_DivNum)
        {
            // Local iconic variables 
            HObject ho_SelectedContours = null;
            // Local control variables 
            HTuple hv_Number = null, hv_Index = null;
            // For each contour, samples every second point with its direction, finds corner runs,
            // and rebuilds the points around each corner into the output lists. Each stage is
            // wrapped so an exception is logged and the loop moves to the next contour. A contour
            // whose stages fail before ProcessEdgePoints appends anything contributes no points.
            HTuple hv_MinAngle = new HTuple(), hv_PointsBetween = new HTuple();
            HTuple hv_LineLimitDeg = new HTuple(), hv_GapPointNum = new HTuple();
            HTuple hv_FitLinePointNum = new HTuple(), hv_DivNum = new HTuple();

            hv_MinAngle = A_MinAngle;
            hv_PointsBetween = A_PointsBetween;
            hv_LineLimitDeg = A_LineLimitDeg;
            hv_GapPointNum = A_GapPointNum;
            hv_FitLinePointNum = A_FitLinePointNum;
            hv_DivNum = A_DivNum;
            HOperatorSet.GenEmptyObj(out ho_SelectedContours);
            // 将拐角处处理放在最后完成
            HOperatorSet.CountObj(ho_SmoothedContours, out hv_Number);
            HTuple end_val141 = hv_Number;
            HTuple step_val141 = 1;
            // The outputs are cleared here as well, so this method replaces all point data no
            // matter what the lists held before.
            ContourPointsX.Clear();
            ContourPointsY.Clear();
            IdxPointsNum.Clear();
            for (hv_Index = 1; hv_Index.Continue(end_val141, step_val141); hv_Index = hv_Index.TupleAdd(step_val141))
            {
                // 循环开始。
                ho_SelectedContours.Dispose();
                HOperatorSet.SelectObj(ho_SmoothedContours, out ho_SelectedContours, hv_Index);
                // 获取轮廓的一半点的坐标以及每个点的角度
                double[] Double_Row, Double_Col, Double_Deg;
                try
                {
                    GetHalfEdgePointArray(ho_SelectedContours, out Double_Row, out Double_Col, out Double_Deg);
                }
                catch (Exception ex)
                {
                    // After a failure the arrays are null. The next two stages then throw when
                    // they read them, log the error and add nothing for this contour.
                    Double_Row = null;
                    Double_Col = null;
                    Double_Deg = null;
                    Logger.Instance.WriteException(ex, "提取一半点出错");
                }
                // 获取轮廓中每个特征点的序号
                ArrayList ContourPointNum = new ArrayList();
                ArrayList ContourPointSum = new ArrayList();
                try
                {
                    GetInterestPointSet(Double_Deg, A_MinAngle, ref ContourPointNum, ref ContourPointSum);
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteException(ex, "计算兴趣点出错");
                }
                // 计算每个特征点是否需要删除，删除逻辑在此
                HObject ho_Contour = new HObject();
                HOperatorSet.GenEmptyObj(out ho_Contour);
                ho_Contour.Dispose();
                try
                {
                    // 判断轮廓是否为开放，如果为开放，则进一步筛除开放处的拐角点
                    bool IsOpenContour = false;
                    // The flag is looked up by the 1-based contour index minus 1. An empty flag
                    // list means no open edges were kept, so the contour is treated as closed.
                    if (OpenFlags.Count != 0 && (int)OpenFlags[(int)hv_Index - 1] == 1)
                    {
                        IsOpenContour = true;
                    }
                    ProcessEdgePoints(Double_Row, Double_Col, Double_Deg, ContourPointNum, ContourPointSum,
                        A_PointsBetween, A_LineLimitDeg, A_GapPointNum, A_FitLinePointNum, A_DivNum,
                        ref ContourPointsX, ref ContourPointsY, ref IdxPointsNum, IsOpenContour);
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteException(ex, (string)(hv_Index + "处理轮廓点出错"));
                }
            }
            ho_SelectedContours.Dispose();
            return true;
        }

        /// <summary>
        /// 隔点抽取轮廓点坐标及各点角度，得到一半数量的点。
        /// </summary>
        /// <param name="ho_SingleContour">输入的单个的轮廓.</param>
        /// <param name="Double_Row">输出的行坐标.</param>
        /// <param name="Double_Col">输出的列坐标.</param>
        /// <param name="Double_Deg">输出的每个点的具体角度.</param>
        /// <returns></returns>
        public bool GetHalfEdgePointArray(HObject ho_SingleContour, out double[] Double_Row, out double[] Double_Col, out double[] Double_Deg)
        {
            // Local control variables 
            HTuple hv_ContourR1s, hv_ContourC1s;
            // Returns every second contour point and every second direction value, starting at
            // index 0, so array sizes are n/2 rounded up. For example, 7 points give indices 0, 2,
            // 4, 6. Both HALCON calls return one value per contour point, so Double_Deg[k] belongs
            // to the point Double_Row[k], Double_Col[k].
            HTuple hv_ContourAngle;
            HTuple hv_ArrayLength;
            HTuple hv_InterestPointDeg;
            //取出一条边缘的一半点的坐标
            HOperatorSet.GetContourXld(ho_SingleContour, out hv_ContourR1s, out hv_ContourC1s);

            HTuple hv_Length;
            hv_Length = hv_ContourR1s.TupleLength();//记录边缘长度

            int EdgeLenth = hv_Length;
            int idx = 0;
            if (EdgeLenth % 2 == 0)// 保证是Double的数组长度
            {
                Double_Row = new double[EdgeLenth / 2];
                Double_Col = new double[EdgeLenth / 2];
            }    
            else
            {
                Double_Row = new double[EdgeLenth/2+1];
                Double_Col = new double[EdgeLenth/2+1];
            }
            for (int i = 0; i < EdgeLenth; i += 2)
            {
                Double_Row[idx] = hv_ContourR1s[i];
                Double_Col[idx] = hv_ContourC1s[i];
                idx++;
            }

            // Absolute direction of each point, estimated over a range of 3 neighbours and
            // converted to degrees. The later code treats these as values between 0 and 360 that
            // can wrap around.
            HOperatorSet.GetContourAngleXld(ho_SingleContour, "abs", "range", 3, out hv_ContourAngle);
            HOperatorSet.TupleDeg(hv_ContourAngle, out hv_InterestPointDeg);

            HOperatorSet.TupleLength(hv_InterestPointDeg, out hv_ArrayLength);

            int ArrayLength1 = hv_ArrayLength;
            int idx2 = 0;
            if (ArrayLength1 % 2 == 0)// 保证是Double的数组长度
            {
                Double_Deg = new double[ArrayLength1 / 2];
            }
            else
            {
                Double_Deg = new double[ArrayLength1 / 2 + 1];
            }
            for (int i = 0; i < ArrayLength1; i += 2)
            {
                Double_Deg[idx2] = hv_InterestPointDeg[i];
                idx2++;
            }
            
            return true;
        }

        /// <summary>
        /// 根据相邻点的角度变化查找轮廓上的拐角点，输出拐角点序号以及拐角所占的点数。
        /// </summary>
        /// <param name="Double_Deg"></param>
        /// <param name="MinAngle"></param>
        /// <param name="ContourPointNum"></param>
        /// <param name="ContourPointSum"></param>
        /// <returns></returns>
        public bool GetInterestPointSet(double[] Double_Deg, int MinAngle, ref ArrayList ContourPointNum, ref ArrayList ContourPointSum)
        {
            // Finds corners as short runs of direction steps that turn the same way. Each step
            // turning more than 5 degrees gets a flag of +1 or -1, with wrap-around steps such as
            // 350 to 5 (delta 345) treated as a small rise and flagged -1. When a run of equal
            // non-zero flags ends, the run is recorded as a corner if it is 1 to 14 steps long and
            // turns more than MinAngle in total. ContourPointNum receives the run's last index and
            // ContourPointSum its point count (tempCount + 2).
            int maxCount = 15;
            int minCount = 1;
            int tempCount = 0;
            int lastTempCount = 0;
            int degFlag = 0;
            bool keepCornerFlag = false;

            int Length = Double_Deg.Length;
            for (int i = 1; i < Length; i++)
            {
                // 计算前后度数之差，<-5时判断为 -1 ，>5时判断为 1 ，都不满足时为 0
                double deltaDeg = Double_Deg[i - 1] - Double_Deg[i];
                // The wrap-around cases come first, so a jump across 0/360 is read as a small turn
                // in the opposite direction rather than a large one.
                if (deltaDeg > 180 && deltaDeg < 355)//如果轮廓类型为不同方向.即一个为182度，一个为1度的情况.
                {
                    degFlag = -1;
                }
                else if (deltaDeg < -180 && deltaDeg > -355)
                {
                    degFlag = 1;
                }
                else if (deltaDeg < -5 && deltaDeg > -355)
                {
                    degFlag = -1;
                }
                else if (deltaDeg > 5 && deltaDeg < 355)
                {
                    degFlag = 1;
                }
                else
                {
                    degFlag = 0;
                }
                if (i > 1)
                {
                    // A repeated non-zero flag extends the current run; any change ends it and
                    // triggers the corner test.
                    if (lastTempCount == degFlag && lastTempCount != 0)// 左右标记位相同且不为0
                    {
                        tempCount++;// 位标一致，标记计数启动
                    }
                    else
                    {
                        // 判断是否为拐点，任意出现与轮廓走向不一致的点，将该轮廓保存，直到轮廓走向出现与保存点一致的点，开始计算连续点总和。
                        double tempAngle = Double_Deg[i - 1 - tempCount - 1] - Double_Deg[i - 1];
                        if ((tempCount < maxCount) && (tempCount >= minCount) && (Math.Abs(tempAngle) > MinAngle))
                        {
                            keepCornerFlag = true;
                            // A total above 300 degrees may be a small turn split across the 0/360
                            // boundary. Values above 200 are shifted down by 360, and the run is
                            // dropped if its sorted spread is then no more than MinAngle.
                            if (Math.Abs(tempAngle) > 300)// 第一步排除明显的拐角
                            {
                                //保存上角度距离这几个连续的点的值
                                ArrayList tempAngleList = new ArrayList();
                                for (int k = tempCount + 1, ks = 0; ks < k; ks++)
                                {
                                    if (Double_Deg[i - 1 - ks] > 200)// 转换到180~-180范围
                                    {
                                        tempAngleList.Add(Double_Deg[i - 1 - ks] - 360);
                                    }
                                    else
                                    {
                                        tempAngleList.Add(Double_Deg[i - 1 - ks]);
                                    }
                                }
                                tempAngleList.Sort();
                                if ((double)tempAngleList[tempAngleList.Count - 1] - (double)tempAngleList[0] <= MinAngle)
                                {
                                    keepCornerFlag = false;
                                }
                            }
                            if (keepCornerFlag)// 不抛弃
                            {
                                ContourPointNum.Add(i - 1);
                                ContourPointSum.Add(tempCount + 2);
                            }
                        }
                        // The counter resets whether or not a corner was recorded, so the next run
                        // is measured from scratch.
                        tempCount = 0;
                    }
                }
                lastTempCount = degFlag;
            }
            return true;
        }

        /// <summary>
        /// 处理轮廓点集，在每个拐角处拟合直线求交点或抽稀拐角附近的轮廓点。
        /// </summary>
        /// <param name="Double_Row">原始行坐标.</param>
        /// <param name="Double_Col">原始列坐标.</param>
        /// <param name="Double_Deg">各点的角度.</param>
        /// <param name="ContourPointNum">拐角点序号数组.</param>
        /// <param name="ContourPointSum">在对应位置上的拐角点数量.</param>
        /// <param name="PointsBetween">角点两侧轮廓点数的判断阈值.</param>
        /// <param name="LineLimitDeg">直线条件角度限制.</param>
        /// <param name="GapPointNum">直角要向外延伸的点数.</param>
        /// <param name="FitLinePointNum">直线拟合穿过的点数.</param>
        /// <param name="DivNum">边缘分割.</param>
        /// <param name="ContourPointsX">筛选之后的横坐标.</param>
        /// <param name="ContourPointsY">筛选之后的纵坐标.</param>
        /// <param name="IdxPointsNum">轮廓分割.</param>
        /// <param name="IsOpen">是否开放轮廓.</param>
        /// <returns></returns>
        public bool ProcessEdgePoints(double[] Double_Row, double[] Double_Col, double[] Double_Deg, ArrayList ContourPointNum, ArrayList ContourPointSum,
            int PointsBetween, int LineLimitDeg, int GapPointNum, int FitLinePointNum, int DivNum, ref ArrayList ContourPointsX, ref ArrayList ContourPointsY, ref ArrayList IdxPointsNum, bool IsOpen)
        {
            // Works on copies of the sampled rows and columns (onlyNum, onlyNum2) from which
            // points are removed corner by corner. otlDelNum counts the points already removed
            // before the current corner, which turns original indices into current ones. For each
            // corner, the point counts of the segments before (min) and after (max) it are
            // compared with PointsBetween. Long-long replaces the corner with a line intersection,
            // long-short and short-long remove half the corner run, and short-short leaves it
            // unchanged.
            int RemoveNum = PointsBetween;
            HTuple onlyNum = (HTuple)Double_Row;
            HTuple onlyNum2 = (HTuple)Double_Col;
            int LineLength = Double_Row.Length;
            int cornerNum = ContourPointNum.Count;
            int otlDelNum = 0;
            int maxContourSera = 0;
            int minContourSera = 0;
            
            try
            {
                for (int i = 0; i < cornerNum; i++)
                {
                    //若角点两侧点数都超过某个值，删除角点处的点，在两侧各取若干点拟合直线，两直线交点作为这个角点的最终处理结果；否则按情况删除角点附近的点。
                    try
                    {
                        // Segment lengths wrap around the contour. With 100 points and corners at
                        // 20 (3 points) and 60 (4 points), corner 0 has min = 100 - 61 + 20 - 3 +
                        // 1 = 57 and max = 60 - 4 - 20 = 36; corner 1 has min 36 and max 57. A
                        // single corner uses the whole length on both sides.
                        if (cornerNum == 1)
                        {
                            minContourSera = LineLength;
                            maxContourSera = LineLength;
                        }
                        else if (0 == i)
                        {
                            minContourSera = LineLength - ((int)ContourPointNum[cornerNum - 1] + 1) + (int)ContourPointNum[0] - (int)ContourPointSum[0] + 1;
                            maxContourSera = (int)ContourPointNum[i + 1] - (int)ContourPointSum[i + 1] - (int)ContourPointNum[i];
                        }
                        else if (i == cornerNum - 1)
                        {
                            minContourSera = (int)ContourPointNum[i] - (int)ContourPointSum[i] - (int)ContourPointNum[i - 1];
                            maxContourSera = LineLength - ((int)ContourPointNum[cornerNum - 1] + 1) + (int)ContourPointNum[0] - (int)ContourPointSum[0] + 1;
                        }
                        else
                        {
                            minContourSera = (int)ContourPointNum[i] - (int)ContourPointSum[i] - (int)ContourPointNum[i - 1];
                            maxContourSera = (int)ContourPointNum[i + 1] - (int)ContourPointSum[i + 1] - (int)ContourPointNum[i];
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.WriteException(ex, "保留直角预处理");
                    }


                    
                    // Both neighbouring segments are long enough to fit a line on each side of the
                    // corner.
                    if (minContourSera > RemoveNum && maxContourSera > RemoveNum)
                    {
                        // 两侧都为符合尺寸条件的轮廓
                        try
                        {
                            // 删除角点处的点，在角点两侧各取若干点拟合直线，两直线的交点作为这个角点的最终处理结果。
                            ArrayList DelNumList = new ArrayList();
                            DelNumList.Clear();
                            int PointSum = (int)ContourPointSum[i];
                            // Marks every point of the corner run except its first for deletion,
                            // as current indices. For example, a corner ending at 60 with 4 points
                            // and otlDelNum 0 marks 60, 59 and 58, leaving 57.
                            for (int k = 0; k < PointSum - 1; k++)
                            {
                                DelNumList.Add((int)ContourPointNum[i] - k - otlDelNum);
                            }

                            ArrayList xList = new ArrayList();
                            ArrayList yList = new ArrayList();
                            ArrayList xList2 = new ArrayList();
                            ArrayList yList2 = new ArrayList();
                            ArrayList xList3 = new ArrayList();
                            ArrayList yList3 = new ArrayList();
                            xList.Clear();
                            yList.Clear();
                            xList2.Clear();
                            yList2.Clear();
                            xList3.Clear();
                            yList3.Clear();
                            int Double_Row_Length = onlyNum.TupleLength();
                            // 筛选两侧用于拟合直线的点
                            for (int k = 0; k < FitLinePointNum; k++)
                            {
                                // 判断是否越界
                                if (i == 0)
                                {
                                    if (((int)ContourPointNum[0] - (int)ContourPointSum[0]) < 0)
                                    {
                                        xList.Add(LineLength - (GapPointNum + FitLinePointNum) + k);
                                    }
                                    else
                                    {
                                        if (((int)ContourPointNum[0] - (int)ContourPointSum[0] - (GapPointNum + FitLinePointNum) + k) >= 0)
                                        {
                                            xList.Add((int)ContourPointNum[0] - (int)ContourPointSum[0] - (GapPointNum + FitLinePointNum) + k);
                                        }
                                        else
                                        {
                                            xList.Add(LineLength - 1 + (int)ContourPointNum[0] - (int)ContourPointSum[0] - (GapPointNum + FitLinePointNum) + k);
                                        }
                                    }
                                    yList.Add((int)DelNumList[0] + 1 + GapPointNum + k);
                                }
                                else if (i == cornerNum - 1)
                                {
                                    xList.Add((int)DelNumList[PointSum - 2] - (GapPointNum + FitLinePointNum) + k);
                                    if ((int)DelNumList[0] + 1 + GapPointNum + k <= LineLength - 1)
                                    {
                                        yList.Add((int)DelNumList[0] + 1 + GapPointNum + k);
                                    }
                                    else
                                    {
                                        yList.Add((int)DelNumList[0] + 1 + GapPointNum + k - (LineLength - 1) - 1);
                                    }
                                }
                                else
                                {
                                    xList.Add((int)DelNumList[PointSum - 2] - 1 - (GapPointNum + FitLinePointNum) + k);
                                    yList.Add((int)DelNumList[0] + 1 + GapPointNum + k);
                                }

                                // Adding otlDelNum back gives original indices, so the fit points
                                // are read from the unmodified input arrays.
                                xList2.Add(Double_Row[(int)xList[k] + otlDelNum]);
                                yList2.Add(Double_Col[(int)xList[k] + otlDelNum]);
                                // 角点另一侧的点组
                                if ((int)yList[k] + otlDelNum >= LineLength)
                                {
                                    xList3.Add(Double_Row[(int)yList[k] + otlDelNum - LineLength]);
                                    yList3.Add(Double_Col[(int)yList[k] + otlDelNum - LineLength]);
                                }
                                else
                                {
                                    xList3.Add(Double_Row[(int)yList[k] + otlDelNum]);
                                    yList3.Add(Double_Col[(int)yList[k] + otlDelNum]);
                                }
                            }
                            HTuple hv_RowTmp = (HTuple)xList2.ToArray();
                            HTuple hv_ColTmp = (HTuple)yList2.ToArray();
                            HTuple hv_RowTmp2 = (HTuple)xList3.ToArray();
                            HTuple hv_ColTmp2 = (HTuple)yList3.ToArray();
                            HObject ho_Contour = new HObject();
                            HOperatorSet.GenEmptyObj(out ho_Contour);
                            HObject ho_Contour2 = new HObject();
                            HOperatorSet.GenEmptyObj(out ho_Contour2);
                            ho_Contour.Dispose();
                            HOperatorSet.GenContourPolygonXld(out ho_Contour, hv_RowTmp, hv_ColTmp);
                            ho_Contour2.Dispose();
                            HOperatorSet.GenContourPolygonXld(out ho_Contour2, hv_RowTmp2, hv_ColTmp2);

                            HTuple Row1, Column1, Row2, Column2, Row3, Column3, Row4, Column4;
                            HTuple Nr, Nc, Dist, rowTmp, columnTmp, isOverlapping;
                            // A robust Tukey line is fitted to each side, and the two lines are
                            // intersected to find the sharp corner position.
                            HOperatorSet.FitLineContourXld(ho_Contour, "tukey", -1, 0, 5, 2,
                                out Row1, out Column1, out Row2, out Column2, out Nr, out Nc, out Dist);
                            HOperatorSet.FitLineContourXld(ho_Contour2, "tukey", -1, 0, 5, 2, out Row3,
                                out Column3, out Row4, out Column4, out Nr, out Nc, out Dist);
                            HOperatorSet.IntersectionLines(Row1, Column1, Row2, Column2, Row3, Column3, Row4, Column4, out rowTmp, out columnTmp, out isOverlapping);

                            // After sorting, DelNumList[0] - 1 is the current index of the run's
                            // kept first point. That point is overwritten with the intersection
                            // when the lines cross at a single point.
                            DelNumList.Sort();
                            HTuple delNum = (HTuple)DelNumList.ToArray();
                            onlyNum = onlyNum.TupleRemove(delNum);
                            onlyNum2 = onlyNum2.TupleRemove(delNum);
                            otlDelNum = otlDelNum + PointSum - 1;
                            if (rowTmp.Length == 1) // 两直线交点唯一时(正常情况)
                            {
                                onlyNum[(int)DelNumList[0] - 1] = rowTmp.D;
                                onlyNum2[(int)DelNumList[0] - 1] = columnTmp.D;
                            }

                            // 以上为两侧轮廓满足尺寸的拟合处理，下面判断角点前一段轮廓的角度范围，确定是否为直线
                            ArrayList DegRecord = new ArrayList();
                            DegRecord.Clear();
                            for (int k = 0; k < minContourSera; k++)
                            {
                                if (i == 0)
                                {
                                    if ((int)ContourPointNum[0] - (int)ContourPointSum[0] >= k)
                                    {
                                        DegRecord.Add(Double_Deg[(int)ContourPointNum[0] - (int)ContourPointSum[0] - k]);
                                    }
                                    else
                                    {
                                        DegRecord.Add(Double_Deg[LineLength - (k - ((int)ContourPointNum[0] - (int)ContourPointSum[0]))]);
                                    }
                                }
                                else
                                {
                                    DegRecord.Add(Double_Deg[(int)ContourPointNum[i] - (int)ContourPointSum[i] - k]);
                                }
                            }
                            bool IsLineFlag = false; // 标示角度差小于某个条件，为直线条件
                            DegRecord.Sort();
                            // A spread below LineLimitDeg means the segment is straight. A spread
                            // above 360 - LineLimitDeg may be a straight segment split across
                            // 0/360, so values above 200 are shifted by -360 and the spread is
                            // checked again. For example, with LineLimitDeg 10, directions 358,
                            // 359, 1, 2 become -2, -1, 1, 2, a spread of 3.
                            double TempDeg = (double)DegRecord[DegRecord.Count - 1] - (double)DegRecord[0];
                            // 两种计算方法：
                            if (TempDeg < LineLimitDeg)
                            {
                                IsLineFlag = true;
                            }
                            else if (Math.Abs(TempDeg) > (360 - LineLimitDeg))
                            {
                                for (int k = 0; k < minContourSera; k++)
                                {
                                    if ((double)DegRecord[k] > 200) // 转换到-180~180度模式
                                    {
                                        DegRecord[k] = (double)DegRecord[k] - 360;
                                    }
                                }

                                DegRecord.Sort();
                                if ((double)DegRecord[DegRecord.Count - 1] - (double)DegRecord[0] < LineLimitDeg)
                                {
                                    IsLineFlag = true;
                                }
                            }

                            // A straight preceding segment loses all its points, leaving it drawn
                            // between its corner endpoints. Its current indices add back the
                            // PointSum - 1 already counted in otlDelNum, because the corner points
                            // just removed lie after them.
                            if (IsLineFlag)
                            {
                                // 两两之间的角度差小了，为直线需符合的条件，则删除这一段的轮廓点。
                                ArrayList sortList = new ArrayList();
                                sortList.Clear();
                                for (int k = 0; k < minContourSera; k++)
                                {
                                    if (i == 0)
                                    {
                                        if ((int)ContourPointNum[0] - (int)ContourPointSum[0] >= k)
                                        {
                                            sortList.Add((int)ContourPointNum[0] - (int)ContourPointSum[0] - k);
                                        }
                                        else
                                        {
                                            sortList.Add(LineLength - (k - ((int)ContourPointNum[0] - (int)ContourPointSum[0])));// 忽略掉第一个点
                                        }
                                    }
                                    else
                                    {
                                        sortList.Add((int)ContourPointNum[i] - (int)ContourPointSum[i] - k - otlDelNum + PointSum - 1);
                                    }
                                }
                                HTuple delList = (HTuple)sortList.ToArray();
                                onlyNum = onlyNum.TupleRemove(delList);
                                onlyNum2 = onlyNum2.TupleRemove(delList);
                                // For the first corner, only deletions below the corner start
                                // shift the indices of later corners. Wrapped indices at the end
                                // of the contour do not, so only the former are added to
                                // otlDelNum.
                                if (i == 0)
                                {
                                    int zeroCnt = 0;
                                    for (int k = 0; k < minContourSera; k++)
                                    {
                                        if ((int)sortList[k] < (int)ContourPointNum[0] - (int)ContourPointSum[0])
                                        {
                                            zeroCnt++;
                                        }
                                    }
                                    otlDelNum = otlDelNum + zeroCnt;
                                }
                                else
                                {
                                    otlDelNum = otlDelNum + minContourSera;
                                }
                            }
                            else
                            {
                                // 不构成直线，按抽点的方式删除这一段的部分轮廓点。
                                ArrayList sortList = new ArrayList();
                                sortList.Clear();
                                for (int k = 0; k < minContourSera; k++)
                                {
                                    if (i == 0)
                                    {
                                        if ((int)ContourPointNum[0] - (int)ContourPointSum[0] >= k)
                                        {
                                            sortList.Add((int)ContourPointNum[0] - (int)ContourPointSum[0] - k);
                                        }
                                        else
                                        {
                                            sortList.Add(LineLength - (k - ((int)ContourPointNum[0] - (int)ContourPointSum[0])));// 忽略第一点
                                        }
                                    }
                                    else
                                    {
                                        sortList.Add((int)ContourPointNum[i] - (int)ContourPointSum[i] - k - otlDelNum + PointSum - 1);
                                    }
                                }
                                // Removing at k while the list shrinks keeps points spread along a
                                // curved segment. With DivNum 2 and ten indices a0 to a9, a0, a3,
                                // a6 and a9 leave the deletion list, so those points stay.
                                for (int k = 0; k < sortList.Count; k = k + DivNum)
                                {
                                    sortList.RemoveAt(k);
                                }
                                HTuple delList = (HTuple)sortList.ToArray();
                                onlyNum = onlyNum.TupleRemove(delList);
                                onlyNum2 = onlyNum2.TupleRemove(delList);
                                if (i == 0)
                                {
                                    int zeroCnt = 0;
                                    for (int k = 0; k < sortList.Count; k++)
                                    {
                                        if ((int)sortList[k] < (int)ContourPointNum[0] - (int)ContourPointSum[0])
                                        {
                                            zeroCnt++;
                                        }
                                    }
                                    otlDelNum = otlDelNum + zeroCnt;
                                }
                                else
                                {
                                    otlDelNum = otlDelNum + sortList.Count;
                                }
                            }
                            continue;
                        }
                        catch (Exception ex)
                        {
                            Logger.Instance.WriteException(ex, "保留直角第一种情况");
                            continue;
                        }
                    }

                    // Only the segment before the corner is long enough. The first half of the
                    // corner run is removed instead of fitting lines. For example, a run ending at
                    // 60 with 4 points deletes 57 and 58.
                    if (minContourSera > RemoveNum && maxContourSera <= RemoveNum)  // 前侧满足尺寸，后侧不满足尺寸。
                    {
                        try
                        {
                            ArrayList DelNumList = new ArrayList();
                            DelNumList.Clear();// 自增类，每次拟合之前清空
                            int PointSum = (int)ContourPointSum[i];
                            for (int k = 0; k < PointSum / 2; k++)
                            {
                                DelNumList.Add((int)ContourPointNum[i] - PointSum + 1 + k - otlDelNum);
                            }
                            HTuple delNum = (HTuple)DelNumList.ToArray();
                            onlyNum = onlyNum.TupleRemove(delNum);
                            onlyNum2 = onlyNum2.TupleRemove(delNum);
                            otlDelNum = otlDelNum + PointSum / 2;

                            ArrayList DegRecord = new ArrayList();
                            DegRecord.Clear();
                            for (int k = 0; k < minContourSera; k++)
                            {
                                if (i == 0)
                                {
                                    if ((int)ContourPointNum[0] - (int)ContourPointSum[0] >= k)
                                    {
                                        DegRecord.Add(Double_Deg[(int)ContourPointNum[0] - (int)ContourPointSum[0] - k]);
                                    }
                                    else
                                    {
                                        DegRecord.Add(Double_Deg[LineLength - (k - ((int)ContourPointNum[0] - (int)ContourPointSum[0]))]);
                                    }
                                }
                                else
                                {
                                    DegRecord.Add(Double_Deg[(int)ContourPointNum[i] - (int)ContourPointSum[i] - k]);
                                }
                            }
                            bool IsLineFlag = false; // 标示角度差小于某个条件，为直线条件
                            DegRecord.Sort();
                            double TempDeg = (double)DegRecord[DegRecord.Count - 1] - (double)DegRecord[0];
                            if (TempDeg < LineLimitDeg)
                            {
                                IsLineFlag = true;
                            }
                            else if (Math.Abs(TempDeg) > (360 - LineLimitDeg))
                            {
                                for (int k = 0; k < minContourSera; k++)
                                {
                                    if ((double)DegRecord[k] > 200) // 转换到-180~180度模式
                                    {
                                        DegRecord[k] = (double)DegRecord[k] - 360;
                                    }
                                }

                                DegRecord.Sort();
                                if ((double)DegRecord[DegRecord.Count - 1] - (double)DegRecord[0] < LineLimitDeg)
                                {
                                    IsLineFlag = true;
                                }
                            }

                            if (IsLineFlag)
                            {
                                // 两两之间的角度差小了，为直线需符合的条件
                                ArrayList sortList = new ArrayList();
                                sortList.Clear();
                                for (int k = 0; k < minContourSera; k++)
                                {
                                    if (i == 0)
                                    {
                                        if ((int)ContourPointNum[0] - (int)ContourPointSum[0] >= k)
                                        {
                                            sortList.Add((int)ContourPointNum[0] - (int)ContourPointSum[0] - k);
                                        }
                                        else
                                        {
                                            sortList.Add(LineLength - (k - ((int)ContourPointNum[0] - (int)ContourPointSum[0])));// 忽略掉第一个点
                                        }
                                    }
                                    else
                                    {
                                        // otlDelNum already includes the PointSum / 2 corner
                                        // points just removed, which lie after this segment. They
                                        // are subtracted back so that segment indices are shifted
                                        // only by earlier deletions.
                                        sortList.Add((int)ContourPointNum[i] - (int)ContourPointSum[i] - k - (otlDelNum - PointSum / 2));
                                    }
                                }
                                HTuple delList = (HTuple)sortList.ToArray();
                                onlyNum = onlyNum.TupleRemove(delList);
                                onlyNum2 = onlyNum2.TupleRemove(delList);
                                if (i == 0)
                                {
                                    int zeroCnt = 0;
                                    for (int k = 0; k < minContourSera; k++)
                                    {
                                        if ((int)sortList[k] < (int)ContourPointNum[0] - (int)ContourPointSum[0])
                                        {
                                            zeroCnt++;
                                        }
                                    }
                                    otlDelNum = otlDelNum + zeroCnt;
                                }
                                else
                                {
                                    otlDelNum = otlDelNum + minContourSera;
                                }
                            }
                            else
                            {
                                ArrayList sortList = new ArrayList();
                                sortList.Clear();
                                for (int k = 0; k < minContourSera; k++)
                                {
                                    if (i == 0)
                                    {
                                        if ((int)ContourPointNum[0] - (int)ContourPointSum[0] >= k)
                                        {
                                            sortList.Add((int)ContourPointNum[0] - (int)ContourPointSum[0] - k);
                                        }
                                        else
                                        {
                                            sortList.Add(LineLength - (k - ((int)ContourPointNum[0] - (int)ContourPointSum[0])));// 忽略第一点
                                        }
                                    }
                                    else
                                    {
                                        sortList.Add((int)ContourPointNum[i] - (int)ContourPointSum[i] - k - (otlDelNum - PointSum / 2));
                                    }
                                }
                                // Same thinning as the first case: the walk with a shrinking list
                                // leaves every third index out of deletion when DivNum is 2.
                                for (int k = 0; k < sortList.Count; k = k + DivNum)
                                {
                                    sortList.RemoveAt(k);
                                }
                                HTuple delList = (HTuple)sortList.ToArray();
                                onlyNum = onlyNum.TupleRemove(delList);
                                onlyNum2 = onlyNum2.TupleRemove(delList);
                                if (i == 0)
                                {
                                    int zeroCnt = 0;
                                    for (int k = 0; k < sortList.Count; k++)
                                    {
                                        if ((int)sortList[k] < (int)ContourPointNum[0] - (int)ContourPointSum[0])
                                        {
                                            zeroCnt++;
                                        }
                                    }
                                    otlDelNum = otlDelNum + zeroCnt;
                                }
                                else
                                {
                                    otlDelNum = otlDelNum + sortList.Count;
                                }
                            }
                            continue;
                        }
                        catch (Exception ex)
                        {
                            Logger.Instance.WriteException(ex, "保留直角第二种情况");
                            continue;
                        }
                    }
                    // Only the segment after the corner is long enough, so half of the corner run
                    // is removed from its end backwards. A run ending at 60 with 4 points loses 60
                    // and 59, and the preceding segment is left untouched.
                    if ((minContourSera <= RemoveNum) && (maxContourSera > RemoveNum))//前条轮廓不符合条件
                    {
                        try
                        {
                            ArrayList delNumList = new ArrayList();
                            // 只删除角点处的一半点，不再计算xy坐标，也不再计算角度。
                            delNumList.Clear();
                            int PointNum = (int)ContourPointSum[i];
                            for (int k = 0; k < PointNum / 2; k++)
                            {
                                delNumList.Add((int)ContourPointNum[i] - k - otlDelNum);
                            }

                            HTuple delList = (HTuple)delNumList.ToArray();
                            onlyNum = onlyNum.TupleRemove(delList);
                            onlyNum2 = onlyNum2.TupleRemove(delList);
                            otlDelNum = otlDelNum + PointNum / 2;
                        }
                        catch (Exception ex)
                        {
                            Logger.Instance.WriteException(ex, "保留直角第三种情况");
                        }
                    }
                }
                Debug.WriteLine("轮廓点处理 初次结束");
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteException(ex, "保留直角运算出错");
            }

            #region 储存返回数据
            try
            {
                // X receives the columns and Y the rows. A closed contour repeats its first point
                // and counts length + 1, and an open one records only its own points. This matches
                // the layout GetContourLines writes.
                int length = onlyNum.TupleLength();
                for (int i = 0; i < length; i++)
                {
                    ContourPointsX.Add(onlyNum2[i].D);
                    ContourPointsY.Add(onlyNum[i].D);
                }
                if (IsOpen)// 开放轮廓
                {
                    IdxPointsNum.Add(length);
                }
                else
                {
                    ContourPointsX.Add(onlyNum2[0].D);
                    ContourPointsY.Add(onlyNum[0].D);
                    IdxPointsNum.Add(length + 1);
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteException(ex, "保留直角运算储存数据点出错");
            }
            #endregion

            Debug.WriteLine("轮廓点处理 结束");
            return true;
        }


    }
}
