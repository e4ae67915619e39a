/*
 * Wraps a HALCON NCC model. An image and a model region feed CreateNCCModel, the resulting handle
 * in hv_ModelId can be written to or read from a file, and NCCModelMatch searches m_Image with it.
 * Matches are copied into the m_x, m_y, m_angle and m_score arrays, with rows going to m_y and
 * columns to m_x. m_Image and m_ModelRegion must be assigned before creating or matching, and
 * hv_ModelId must come from CreateNCCModel or ReadNccModel before writing or matching.
 */
using System;
using HalconDotNet;


namespace ShapeMatchTool
{
    [Serializable]
    public class NCCMatch
    {
        //创建模板图像
        public HObject m_Image;
        #region External Parameters
        public bool m_BlnDefaultModelRegion = true;
        public HObject m_ModelRegion = new HObject();
        public bool m_BlnSearchRegion;
        public HObject m_Region;
        public short m_NumLevels = 6;
        public double m_AngleExtend = 360;
        public double m_AngleStep = 0.5;
        public string m_Optimization = "point_reduction_high";
        public string m_Metric = "use_polarity";
        public int m_MinContrast = 7;
        public double m_MatchAngleExtend = 360;
        public double m_MinScore = 0.5;
        public double m_MaxOverlap = 0.5;
        #endregion
        public HTuple hv_ModelId;//模型的句柄
        public double m_AngleStart;
        #region Output Parameters
        public double m_ModelX;
       public double m_ModelY;
        public double m_ModelWidth;
        public double m_ModelHeight;
        public double m_ModelAngle;
        public double m_MatchAngleStart;
        public short m_NumMatch;
        public double[] m_x;
        public double[] m_y;
        public double[] m_angle;
        public double[] m_score;
        #endregion
        #region Find Parameters
        private HTuple hv_ModelRow;
        private HTuple hv_ModelColumn;
        private HTuple hv_ModelAngle;
        private HTuple hv_ModelScore;
        #endregion

        /// <summary>
        /// Each iconic field gets an empty object that is disposed at once, so m_Image, m_Region
        /// and m_ModelRegion must be reassigned before use.
        /// </summary>
        public NCCMatch()
        {
            HOperatorSet.GenEmptyObj(out m_Image);
            HOperatorSet.GenEmptyObj(out m_Region);
            HOperatorSet.GenEmptyObj(out m_ModelRegion);
            m_Image.Dispose();
            m_Region.Dispose();
            m_ModelRegion.Dispose();
        }
        /// <summary>
        /// 创建模板
        /// </summary>
        /// <returns>创建成功返回true，否则返回false</returns> 
        public bool CreateNCCModel()
        {
            // Any HALCON exception while cropping or training is caught and returns false.
            try
            {
                // Local iconic variables 
                HObject ho_model_image;
                // Initialize local and output iconic variables 
                //将图象区域模型图像限制在生成的感兴趣区域
                HOperatorSet.GenEmptyObj(out ho_model_image);
                HOperatorSet.ReduceDomain(m_Image, m_ModelRegion, out ho_model_image);
                // Trains on the cropped image over a full turn from 0 to 360 degrees, converted to
                // radians. Pyramid levels and angle step are left to HALCON's automatic choice,
                // and polarity is respected.
                HOperatorSet.CreateNccModel(ho_model_image, (new HTuple("auto")), (new HTuple(0)).TupleRad(),
                        (new HTuple(360)).TupleRad(), (new HTuple("auto")), (new HTuple("use_polarity")), out hv_ModelId);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 创建矩形模板图像区域
        /// </summary>
        /// <param name="x">横坐标</param>
        /// <param name="y">纵坐标</param>
        /// <param name="a">角度</param>
        /// <param name="width">矩形宽度</param>
        /// <param name="height">矩形高度</param>
        /// <returns></returns>
        public bool SetModelRegion(double x, double y, double a, double width, double height)
        {
            // The row comes before the column, so y is passed first, and widths are halved into
            // GenRectangle2 half lengths: width 80 gives a half length of 40.
            HOperatorSet.GenRectangle2(out m_ModelRegion, new HTuple(y), new HTuple(x), new HTuple(a),
                new HTuple(width / 2.0), new HTuple(height / 2.0));

            m_ModelX = x;//横坐标
            m_ModelY = y;//纵坐标
            m_ModelAngle = a;//角度
            m_ModelWidth = width;//矩形宽度
            m_ModelHeight = height;//矩形高度

            return true;
        }
        //将训练样本到模型写入文件
        public bool WriteNccModel(string Path)
        {
            try
            {
                HOperatorSet.WriteNccModel(hv_ModelId, Path);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes any NCC model handle the caller supplies instead of the one in hv_ModelId;
        /// failures return false.
        /// </summary>
        public bool WriteNccModel(HTuple ModelId, string Path)
        {
            try
            {
                HOperatorSet.WriteNccModel(ModelId, Path);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        //把模型从指定的文件中读出
        public bool ReadNccModel(string Path)
        {
            // There is no exception handling here, so a missing or unreadable file throws to the
            // caller, and true only means the read completed.
            HOperatorSet.ReadNccModel(Path, out hv_ModelId);
            return true;
        }
        //模型的匹配
        /// <summary>
        /// 模型匹配
        /// </summary>
        /// <param name="MinScore">最低分数</param>
        /// <param name="StartRad">目标起始角度</param>
        /// <param name="ExtentRad">目标的角度范围</param>
        /// <returns></returns>
        public bool NCCModelMatch(double MinScore, double StartRad, double ExtentRad)
        {
            // The FindNccModel call below passes 0 as the match count, which HALCON treats as
            // every match scoring at least MinScore. It also passes a maximum overlap of 0.5,
            // subpixel refinement on and 0 for the pyramid levels. StartRad and ExtentRad are used
            // as given, in radians, and exceptions are not caught.
            HTuple hv_Row = null;
            HTuple hv_Column = null;
            HTuple hv_Angle = null;
            HTuple hv_Score = null;

            //--得到模型原点和匹配的绝对坐标
            HOperatorSet.FindNccModel(m_Image, hv_ModelId, StartRad, ExtentRad, MinScore, 0, 0.5, "true", 0, out hv_Row, out hv_Column, out hv_Angle, out hv_Score);
            //测量匹配后的分数,如果得分数组的列表大于0，则得分数组的列数
            if (hv_Score.Length > 0)
            {
                //重新设置数组的大小
                Array.Resize<double>(ref m_y, hv_Score.Length);
                // All four arrays are resized to the match count, so three matches give length 3;
                // with no match they keep their earlier contents and false is returned.
                Array.Resize<double>(ref m_x, hv_Score.Length);
                Array.Resize<double>(ref m_angle, hv_Score.Length);
                Array.Resize<double>(ref m_score, hv_Score.Length);
                //对得到的数组进行赋值
                for (int i = 0; i <= hv_Score.Length - 1; i++)
                {
                    m_y[i] = (double)(hv_Row[i]);
                    m_x[i] = (double)(hv_Column[i]);
                    m_angle[i] = (double)(hv_Angle[i]);
                    // Scores are scaled to percent, so 0.92 becomes 92.
                    m_score[i] = (double)(hv_Score[i]) * 100;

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
