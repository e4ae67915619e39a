using System;
using System.Collections;

namespace MosaicProgress
{
    /// <summary>
    /// SerialMatchParam 的摘要说明。
    /// </summary>
    [Serializable]
    public class SerialMatchParam
    {
        //将要传入的参数
        public int ImageWidth;			//拍出来的图像的宽度
        public int ImageHeight;			//拍出来的图像的高度
        public int LowCon;				//拍出来的小图像中的焊缝的最低灰度值
        public int HighCon;				//拍出来的小图像中的焊缝的最高灰度值
        public int MinL;				//拍出来的小图像中的焊缝连通域的最小尺寸
        public int MinCon;				//拍出来的小图像中的焊缝的最小灰度值
        public int MatchMode;			//匹配方式：0为全方向匹配，1为左右方向匹配（用于初步位置判断），2为局部匹配（用于具体位置判断）
        public int ImageProcessMode;	//图像预处理方式：0不处理 1高通滤波 2方向滤波
        public int Smooth;				//平滑系数
        public int Contrast;			//基于中值滤波的图像增强："-1"原始图像，"0"为强烈增强效果模式，
        // "150"为轻微增强效果模式
        public int OverlapWidth;			//小图横向重叠宽度
        public int OverlapHeight;		//小图纵向重叠高度		
        public int OverlapAmbiguity;	//行走方向判断模糊位置，以匹配点为中心，在此值内认为是模糊值		
        public int MatchScore;			//匹配分数		
        public int MatchAngle;			//匹配角度范围，容许匹配出来的图像旋转角度		
        public double Greediness;		//匹贪婪度		
 
        /// <summary>
        /// Left and right seam-edge contour points; X and Y are parallel arrays of equal length.
        /// </summary>
        public double[] CounterPointsX;	//焊缝轮廓左右边缘的点X值	
        public double[] CounterPointsY;	//焊缝轮廓左右边缘的点Y值
        public int FTCount;				//焊缝特征	点个数
        /// <summary>
        /// Length of each feature segment; these lengths split FTPointsX and FTPointsY into
        /// segments.
        /// </summary>
        public int[]  FTPLength;			//焊缝特征段长度
        public double[] FTPointsX;		//焊缝特征点的X值		
        public double[] FTPointsY;       //焊缝特征点的Y值

        //返回值
        public int[] hv_ModelId;
        public double[] m_ModelX;
        public double[] m_ModelY;
        public double[] m_ModelAngle;
    }
    
    /// <summary>
    /// SerialMatchCounts 的摘要说明
    /// </summary>
    [Serializable]
    public class SerialMatchCounts
    {
        public ArrayList ModelMatchCounts;
    }

    /// <summary>
    /// SerialMatchResultALL 的摘要说明。
    /// </summary>
    [Serializable]
    public class SerialMatchResultALL
    {
        public int AllMatchNums;
        public double[] AllMatchCounsPX;
        public double[] AllMatchCounsPY;
        public ArrayList AllMatchScores;
        public ArrayList AllMatchSerNums;
        /// <summary>
        /// Length of each matched contour, used to split the flat point arrays AllMatchCounsPX and
        /// AllMatchCounsPY per match.
        /// </summary>
        public ArrayList EachCountLenth;
    }

    /// <summary>
    /// SerialMatchResult 的摘要说明。
    /// </summary>
    [Serializable]
    public class SerialMatchResult
    {
        /// <summary>
        /// Number of matches found; MatchCounsPX, MatchCounsPY and MatchScores hold the points and
        /// scores for these matches.
        /// </summary>
        public int SingleMatchNums;
        public double[] MatchCounsPX;
        public double[] MatchCounsPY;
        public ArrayList MatchScores;
    }
}
