using System;
using System.Collections;

namespace RenveBex
{
	//结构体管理
	[Serializable]
	public class SerialMatchResult
	{
		public int SingleMatchNums;                    //模板结果数
		public double[] MatchCounsPX;                  //模板的X坐标
		public double[] MatchCounsPY;                  //模板的Y坐标
		public ArrayList MatchScores;                  //匹配结果分数
	}

	[Serializable]
	public class SerialMatchResultALL
	{
		public int AllMatchNums;                    //模板结果数
		public double[] AllMatchCounsPX;            //模板的X坐标
		public double[] AllMatchCounsPY;            //模板的Y坐标
		/// <summary>
		/// Four entries, indexed in the order L, R, U, D; the initializer gives every new instance
		/// its own zeroed array, so readers can index it without a null check.
		/// </summary>
		public Double[] LRLenth = new double[4] { 0, 0, 0, 0 };              //上下左右渐变矫正长度(L;R;U;D)
		public ArrayList AllMatchScores;			   //匹配结果分数
		public ArrayList AllMatchSerNums;           //各个区域索引号
		public ArrayList EachCountLenth;            //各个区域轮廓点个数
		public ArrayList EachModelMatchNum;         //每个模板的匹配数量
		/// <summary>
		/// Starts at 1 rather than 0, so a result that never sets it still counts as one field of
		/// view.
		/// </summary>
		public int CurWideNum = 1;                  //当前视野数量
	}

	[Serializable]
	public class SerialMatchCounts
	{
		public ArrayList ModelMatchCounts;
	}

    //模板参数结构体
	[Serializable]
	public class SerialMatchParam
	{
		//图像参数
		public int ImageWidth;                     // 无用
		public int ImageHeight;                    // 无用

		// 创建轮廓参数
		public int LowCon;                         // 低阈值
		public int HighCon;                        // 高阈值
		public int MinL;                           // 设置轮廓的最小长度
		/// <summary>
		/// Below 100 the value is used as the low threshold; at 100 or above it is read as a
		/// percentage.
		/// </summary>
		public int MinCon;                         // 小于100用 low ，否则用百分比

        // 创建模板参数
		public int MatchMode;                      // 0:低精度   1:高精度
		public int ImageProcessMode;               // 0：不做任何处理  1：wetch 模式平滑 2：sigma 模式平滑
		public int Smooth;                         // 平滑系数
		/// <summary>
		/// -1 is distinct from 0: 0 asks for automatic contrast, while -1 skips calculating it.
		/// </summary>
		public int Contrast;                       // 0：自动对比度, 1-255：手动对比度, -1：不自动计算
		public int OverlapWidth;                   // 顺序匹配使用，与下一幅图的重叠部分宽度
		public int OverlapHeight;                  // 顺序匹配使用，与下一幅图的重叠部分高度
		public int OverlapAmbiguity;               // 顺序匹配使用，在判断图像重复时，与上一幅图的模糊度
        public int MatchScore;                     // 匹配分数
        public int MatchAngle;                     // 模板角度
		public double Greediness;                  // 匹配的贪婪系数，0:完全贪婪，1:完全不贪婪

		// 轮廓点和翻译点 
        //----------------------------非 IntPtr 类型  （序列化不支持 IntPtr类型）
		//轮廓参数拆分 
		public double[] CounterPointsX;             //最长轮廓的X坐标
		public double[] CounterPointsY;             //最长轮廓的Y坐标

		/// <summary>
		/// FTPLength should hold FTCount entries, and their sum is the length of FTPointsX and
		/// FTPointsY.
		/// </summary>
		public int FTCount;                         //翻译点串数量
		public int[] FTPLength;                     //每一个翻译点串的长度
		public double[] FTPointsX;                  //翻译点的X坐标
		public double[] FTPointsY;                  //翻译点的Y坐标

        //模板参数拆分
        //-------------------------------非 IntPtr 类型  （序列化不支持 IntPtr类型）
        public int[]  hv_ModelId;                  //模板ID格式，用于序列一化 
        public double[] m_ModelX;							//模板中心点X坐标
        public double[] m_ModelY;                           //模板中心点Y坐标
        public double[] m_ModelAngle;					//模板初始角度
	}
}
