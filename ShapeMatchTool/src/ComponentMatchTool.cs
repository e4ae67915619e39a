/*
 * Builds, saves, loads and runs a HALCON component model, and also runs a single-match shape
 * search on the shape model handle held in hv_ModelId. A caller first assigns m_Image and sets
 * m_ModelRegion through either SetComModelRegion overload. Then either CreateComponentModel trains
 * on the image reduced to that region and checks itself by matching on that same reduced image, or
 * ReadComponentModel loads a handle from disk. Both paths leave hv_ComponentModelID and
 * hv_RootRanking, which WriteComponentModel and ComponentModelMatch then use. Match regions
 * collect in ho_FoundComponents, and ShapeModelMatch fills the m_x, m_y, m_angle and m_score
 * arrays.
 */
using System;
using HalconDotNet;

namespace ShapeMatchTool
{
    public class ComponentMatchTool
    {
        /// <summary>
        /// Source image for both model creation and matching; it must be assigned before
        /// CreateComponentModel, ComponentModelMatch or ShapeModelMatch is called.
        /// </summary>
        public HObject m_Image;
        /// <summary>
        /// Training region, replaced by either SetComModelRegion overload; CreateComponentModel
        /// uses it both to crop the image and as the component regions.
        /// </summary>
        public HObject m_ModelRegion;
        #region External Parameters
        public bool m_BlnDefaultModelRegion = true;
        public bool m_BlnSearchRegion;
        public HObject m_Region;
        public short m_NumLevels = 6;
        /// <summary>
        /// Angle range in degrees for training the component model, converted to radians there; the
        /// default 360 covers a full turn.
        /// </summary>
        public double m_AngleExtend = 360;
        public double m_AngleStep = 0.5;
        public string m_Optimization = "point_reduction_high";
        public string m_Metric = "use_polarity";
        public int m_MinContrast = 7;
        public double m_MatchAngleExtend = 360;
        public double m_MinScore = 0.5;
        public double m_MaxOverlap = 0.5;
        #endregion

        /// <summary>
        /// Read by ShapeModelMatch, which expects the caller to have stored a shape model handle
        /// here.
        /// </summary>
        public HTuple hv_ModelId;//形状模型句柄
        public HTuple hv_ComponentModelID;//组件模型句柄
        public HTuple hv_RootRanking;//根组件排序
        /// <summary>
        /// Start of the training angle range in degrees; CreateComponentModel converts it to
        /// radians together with m_AngleExtend.
        /// </summary>
        public double m_AngleStart;
        #region Output Parameters
        public double m_ModelX;
        public double m_ModelY;
        public double m_ModelWidth;
        public double m_ModelHeight;
        public double m_ModelAngle;
        public double m_MatchAngleStart;
        public short m_NumMatch;
        /// <summary>
        /// Per-match results of ShapeModelMatch, resized to the match count; m_x holds columns and
        /// m_y holds rows.
        /// </summary>
        public double[] m_x;
        public double[] m_y;
        public double[] m_angle;
        public double[] m_score;
        #endregion

        #region Find Parameters
        /// <summary>
        /// Regions of the matched components, reset to an empty object before each search and then
        /// filled from GetFoundComponentModel.
        /// </summary>
        public HObject ho_FoundComponents;
        private HTuple hv_ModelRow;
        private HTuple hv_ModelColumn;
        private HTuple hv_ModelAngle;
        private HTuple hv_ModelScore;
        #endregion

        /// <summary>
        /// 创建组件模型
        /// </summary>
        /// <param name="ComNums">组件个数</param>
        /// <param name="LowCom">组件低对比度</param>
        /// <param name="HighCom">组件高对比度</param>
        /// <param name="MinL">组件最小尺寸</param>
        /// <param name="contrast">组件最小对比度</param>
        /// <returns></returns>
        public bool  CreateComponentModel(int ComNums, int LowCom, int HighCom, int MinL,int contrast)
        {
            // Any HALCON exception from cropping, training or the self-check match is caught and
            // reported as false.
            try
            {
                HTuple contrastHigh = null;
                // Builds one tuple entry per component for ComNums 1 to 5, a leading 4 followed by
                // 3s, so ComNums = 3 gives [4, 3, 3]. Any other count leaves contrastHigh null.
                // The tuple is passed to CreateComponentModel right after the 0.8 argument.
                if (ComNums == 1)
                {
                    contrastHigh = new HTuple(4);
                }
                else if (ComNums == 2)
                {
                    contrastHigh = new HTuple(4).TupleConcat(3);
                }
                else if (ComNums == 3)
                {
                    contrastHigh = new HTuple(4).TupleConcat(3).TupleConcat(3);
                }
                else if (ComNums == 4)
                {
                    contrastHigh = new HTuple(4).TupleConcat(3).TupleConcat(3).TupleConcat(3);
                }
                else if (ComNums == 5)
                {
                    contrastHigh = new HTuple(4).TupleConcat(3).TupleConcat(3).TupleConcat(3).TupleConcat(3);
                }

                HObject ho_model_image;//模板图
                HOperatorSet.GenEmptyObj(out ho_model_image);

                // The reduced image keeps only the pixels inside m_ModelRegion, so training sees
                // nothing outside the chosen region.
                HOperatorSet.ReduceDomain(m_Image, m_ModelRegion, out ho_model_image);

                // Trains with a row and column variation of 20 and an angle variation of 25
                // degrees, over the range that starts at m_AngleStart and spans m_AngleExtend
                // degrees. LowCom, HighCom, MinL and contrast are passed through as the component
                // contrast and size settings.
                HOperatorSet.CreateComponentModel(ho_model_image, m_ModelRegion, 20, 
                    20, (new HTuple(25)).TupleRad(), (new HTuple(m_AngleStart)).TupleRad(),
                    (new HTuple(m_AngleExtend)).TupleRad(), LowCom, HighCom, MinL, contrast, 0.8,
                    contrastHigh, 0, "none", "use_polarity", "true",
                    out hv_ComponentModelID, out hv_RootRanking);

                HTuple hv_ModelStart = null;
                HTuple hv_ModelEnd = null;
                HTuple hv_Score = null;
                HTuple hv_RowComp = null;
                HTuple hv_ColumnComp = null;
                HTuple hv_AngleComp = null;
                HTuple hv_ScoreComp = null;
                HTuple hv_ModelComp = null;

                // The new model is matched on its own reduced training image, with the root
                // searched from -2π over an extent of 2π, one full turn. The regions of match
                // index 0 are then stored in ho_FoundComponents.
                HOperatorSet.GenEmptyObj(out ho_FoundComponents);
                HOperatorSet.FindComponentModel(ho_model_image, hv_ComponentModelID, hv_RootRanking,
                    new HTuple(-6.283185307179586), new HTuple(6.283185307179586), 0.5, 0, 0.5,
                    "stop_search", "search_from_best", "none", 0.8, "interpolation", 0, 0.8, out hv_ModelStart, out hv_ModelEnd, out hv_Score,
                    out hv_RowComp, out hv_ColumnComp, out hv_AngleComp, out hv_ScoreComp, out hv_ModelComp);

                HTuple hv_ScaleR = null;
                HTuple hv_ScaleC = null;
                HTuple hv_SMin = null;
                HTuple hv_SMax = null;
                ho_FoundComponents.Dispose();
                HOperatorSet.GetFoundComponentModel(out ho_FoundComponents, hv_ComponentModelID,
                    hv_ModelStart, hv_ModelEnd, hv_RowComp, hv_ColumnComp, hv_AngleComp, hv_ScoreComp, hv_ModelComp,
                    0, "false", out hv_ScaleR, out hv_ScaleC, out hv_SMin, out hv_SMax);
                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// 设置组件矩形模板区域
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="a"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public bool SetComModelRegion(double x, double y, double a, double width, double height)
        {
            // HALCON takes the row before the column, so y goes first, and GenRectangle2 expects
            // half lengths. Width 100 and height 40 give half lengths 50 and 20 around the centre
            // (x, y), rotated by a.
            HOperatorSet.GenRectangle2(out m_ModelRegion, new HTuple(y), new HTuple(x), new HTuple(a),
                new HTuple(width / 2.0), new HTuple(height / 2.0));

            // The rectangle's parameters are kept as the model geometry outputs; the polygon
            // overload leaves these fields unchanged.
            m_ModelX = x;
            m_ModelY = y;
            m_ModelAngle = a;
            m_ModelWidth = width;
            m_ModelHeight = height;

            return true;
        }
        /// <summary>
        /// 设置组件轮廓模板区域
        /// </summary>
        /// <param name="PX"></param>
        /// <param name="PY"></param>
        /// <returns></returns>
        public bool SetComModelRegion(double[] PX,double[] PY)
        {
            // Turns the points into a closed polygon and fills it into m_ModelRegion. PX and PY
            // are paired by index, and PY is passed as rows. Any HALCON exception returns false.
            try
            {
                HObject ho_OriProfiles, ho_Profiles;//轮廓
                HOperatorSet.GenEmptyObj(out ho_OriProfiles);
                HOperatorSet.GenEmptyObj(out ho_Profiles);

                HTuple hv_OriProfilesY = new HTuple();//轮廓点y坐标
                HTuple hv_OriProfilesX = new HTuple();//轮廓点x坐标

                hv_OriProfilesY = PY;
                hv_OriProfilesX = PX;

                ho_OriProfiles.Dispose();
                HOperatorSet.GenContourPolygonXld(out ho_OriProfiles, hv_OriProfilesY, hv_OriProfilesX);

                ho_Profiles.Dispose();
                // Closing joins the last point to the first, so the filled region is bounded even
                // when the caller does not repeat the start point.
                HOperatorSet.CloseContoursXld(ho_OriProfiles, out ho_Profiles);

                // The previous region is disposed before GenRegionContourXld replaces the
                // reference.
                if (m_ModelRegion != null)
                {
                    m_ModelRegion.Dispose();
                }
                HOperatorSet.GenRegionContourXld(ho_Profiles, out m_ModelRegion, "filled");

                ho_OriProfiles.Dispose();
                ho_Profiles.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 组件模板写文件
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public bool WriteComponentModel(String Path)
        {
            // Saves the handle in hv_ComponentModelID, so CreateComponentModel or
            // ReadComponentModel must run first; failures return false.
            try
            {
                HOperatorSet.WriteComponentModel(hv_ComponentModelID, Path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 组件模板读取
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public bool ReadComponentModel(string Path)
        {
            try
            {
                // The component model handle is read and hv_RootRanking is taken from the model's
                // stored parameters, so ComponentModelMatch uses the ranking of the loaded model.
                HOperatorSet.ReadComponentModel(Path, out hv_ComponentModelID);
                HTuple hv_MinScoreComp = null;
                HTuple hv_ShapeModelIDs = null;
                HOperatorSet.GetComponentModelParams(hv_ComponentModelID, out hv_MinScoreComp,
                    out hv_RootRanking, out hv_ShapeModelIDs);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Searches m_Image with the model and ranking left by CreateComponentModel or
        /// ReadComponentModel, using the same search settings as the self-check there. It gathers
        /// the component regions of every match into ho_FoundComponents and returns true when at
        /// least one match scores. HALCON exceptions propagate, and the m_x, m_y, m_angle and
        /// m_score arrays are not touched.
        /// </summary>
        public bool ComponentModelMatch()
        {
            //定义匹配后的返回值
            HTuple hv_ModelStart = null;
            HTuple hv_ModelEnd = null;
            HTuple hv_Score = null;
            HTuple hv_RowComp = null;
            HTuple hv_ColumnComp = null;
            HTuple hv_AngleComp = null;
            HTuple hv_ScoreComp = null;
            HTuple hv_ModelComp = null;
            HObject ho_FoundComponent;

            HOperatorSet.GenEmptyObj(out ho_FoundComponent);
            // Resetting ho_FoundComponents keeps regions from an earlier call out of this result.
            HOperatorSet.GenEmptyObj(out ho_FoundComponents);
            //匹配
            HOperatorSet.FindComponentModel(m_Image, hv_ComponentModelID, hv_RootRanking, 
                new HTuple(-6.283185307179586), new HTuple(6.283185307179586), 0.5, 0, 0.5,
                 "stop_search", "search_from_best", "none", 0.8, "interpolation", 0, 0.8, out hv_ModelStart, out hv_ModelEnd, out hv_Score, out hv_RowComp, out hv_ColumnComp, out hv_AngleComp, out hv_ScoreComp, out hv_ModelComp);
            //匹配后的结果 
            HTuple hv_scr = null;
            HTuple hv_scc = null;
            HTuple hv_smn = null; HTuple hv_smx = null;
            HTuple ind = null;
            //将找到的组件图输出
            for (ind = (HTuple)0; (int)ind <= (int)(new HTuple(hv_ModelStart.TupleLength()) - 1); ind = (HTuple)((int)ind + 1))
            {
                ho_FoundComponent.Dispose();
                HOperatorSet.GetFoundComponentModel(out ho_FoundComponent, hv_ComponentModelID, hv_ModelStart,
                    hv_ModelEnd, hv_RowComp, hv_ColumnComp, hv_AngleComp, hv_ScoreComp, hv_ModelComp, 
                    ind, "false", out hv_scr, out hv_scc, out hv_smn, out hv_smx);
                HOperatorSet.ConcatObj(ho_FoundComponents, ho_FoundComponent, out ho_FoundComponents);
            }

            // The return value depends only on whether any overall score came back.
            if (hv_Score.Length > 0)
            {
                return true;
            }
            return false;
            
        }
        /// <summary>
        /// Finds at most one instance of the model in hv_ModelId within StartRad and ExtentRad,
        /// which are radians passed straight through, and copies it into the output arrays. Green
        /// is passed as the greediness, and HALCON exceptions are not caught.
        /// </summary>
        public bool ShapeModelMatch(double MinScore, double StartRad, double ExtentRad, double Green)
        {
            HTuple hv_Row = null;
            HTuple hv_Column = null;
            HTuple hv_Angle = null;
            HTuple hv_Score = null;
            // After MinScore come one match, a maximum overlap of 0.55, least-squares subpixel
            // refinement, and pyramid levels 4 down to 1.
            HOperatorSet.FindShapeModel(m_Image, hv_ModelId, StartRad, ExtentRad, MinScore, 1, 0.55,
                "least_squares", new HTuple(4).TupleConcat(1),Green , out hv_Row, out hv_Column, out hv_Angle, out hv_Score);

            HTuple hv_ModelRow = null;
            HTuple hv_ModelColumn = null;
            HTuple hv_Amin = null;
            HTuple hv_Amax = null;
            HTuple hv_ModelScaleMin = null;
            HTuple hv_ModelScaleMax = null;
            HTuple hv_ModelMetric = null;
            HTuple hv_StartLevel = null;
            HTuple hv_ModelMinContrast = null;
            HOperatorSet.GetShapeModelParams(hv_ModelId, out hv_ModelRow, out hv_ModelColumn,
                 out hv_Amin, out hv_Amax, out hv_ModelScaleMin, out hv_ModelScaleMax, out hv_ModelMetric,
                 out hv_StartLevel, out hv_ModelMinContrast);

            if (hv_Score.Length > 0)
            {
                // The arrays are sized to the number of matches, at most one here; with no match
                // they keep their earlier contents and false is returned.
                Array.Resize<double>(ref m_y, hv_Score.Length);
                Array.Resize<double>(ref m_x, hv_Score.Length);
                Array.Resize<double>(ref m_angle, hv_Score.Length);
                Array.Resize<double>(ref m_score, hv_Score.Length);
                for (int i = 0; i <= hv_Score.Length - 1; i++)
                {
                    m_y[i] = (double)(hv_Row[i]);
                    m_x[i] = (double)(hv_Column[i]);
                    m_angle[i] = hv_Angle[i].D;
                    // Scores are scaled to percent, so 0.87 becomes 87.
                    m_score[i] = hv_Score[i].D * 100;
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
