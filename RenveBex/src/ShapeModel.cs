/*
 * Two serializable data holders each carry one set of matching and model settings. The settings
 * are integer and boolean tuning values, point and length arrays, byte blobs with separate length
 * fields, and three slots each of HALCON objects and positions. Neither class has methods, so
 * values move only through direct reads and writes of the public fields. Both classes declare the
 * same fields with the same starting values, except that SerialModelParamOut also holds
 * ImageBytes.
 */
using HalconDotNet;
using System;
using System.IO;
using System.Linq.Expressions;

namespace RenveBex
{
    /// <summary>
    /// Marked [Serializable] so runtime formatters that require the attribute will accept it. No
    /// field is marked NonSerialized, so every field takes part, the HObject arrays included.
    /// Instances come from the implicit constructor, which runs the field initializers below.
    /// </summary>
    [Serializable]
    public class SerialModelParamOut
    {
        public int MatchType;
        public int MatchMode;
        public int MatchAllNums;
        public int ImageProcessMode;
        public int Smooth;
        public int Contrast;
        public int OverlapWidth;
        public int OverlapHeight;
        public int OverlapAmbiguity;
        public int ModelNums;
        public int M_IntervalMatchNums;
        public int LowCon;
        public int HighCon;
        public int MinL;
        public int MatchScore;
        public int MatchAngle;
        public double Greediness;
        public int ImageProcessMode2;
        public bool M_IsMatchRegion;
        public bool M_IsYCenter;
        public int M_nOffsetX;
        public int M_nOffsetY;
        public int M_nIntervalX;
        public int M_nIntervalY;
        public bool M_IsRouteMatch;					
        public bool M_IsAutoResult;					
        public int M_RouteCutLineCX;                 
        public int M_RouteCutLineCY;
        public int M_RouteFCX;						
        public int M_RouteFCY;
        public int ImageWidth;
        public int ImageHeight;
        /// <summary>
        /// Only this class carries raw image bytes. SerialModelParamIn has no matching field, so a
        /// field-by-field copy into it has nowhere to put this array.
        /// </summary>
        public byte[] ImageBytes;

        /// <summary>
        /// This array and the other arrays up to InOut_Groupbyte have no initializer, so they are
        /// null on a new instance until code assigns them.
        /// </summary>
        public double[] CounterPointsX;
        public double[] CounterPointsY;
        public int[] CounterPointsP;
        public int MaxCarveNums;
        public double Thickness;
        public int FTCount;
        public int[] FTPLength;
        public double[] FTPointsX;
        public double[] FTPointsY;
        public int tplExcLen;
        public byte[] InOuttplExcbyte;
        public int TattrLen;
        public byte[] InOut_Tattrbyte;
        public int GroupLen;
        public byte[] InOut_Groupbyte;
        /// <summary>
        /// From here to the end of the class every field has an initializer, so a new instance
        /// starts with these values. The fields above start at 0, false or null.
        /// </summary>
        public int IsChekSecondPos = 1;
        public int SecondPosMinGray = 100;
        public int SecondPosMaxGray = 255;
        public int Smooth2 = 1;
        public int Contrast2 = 1;
        public int OverlapWidth2 = 1;
        public int OverlapHeight2 = 1;
        public int OverlapAmbiguity2 = 1;
        public int LowCon2 = 4;
        public int HighCon2 = 8;
        public int MinL2 = 3;
        public int MatchScore2 = 50;
        public int MatchAngle2 = 180;
        public double Greediness2 = 0.5;
        public int M_nRegWidth = 30;
        public int M_nRegHeight = 30;
        public int M_nRowNum = 1;
        public int M_nColumnNum = 1;
        public string M_ModelPos = "L";

        /// <summary>
        /// These strings start as empty strings rather than null.
        /// </summary>
        public string ModelName = "";
        public string CamLight = "";
        public int CamExposure = 1000;

        /// <summary>
        /// Each instance allocates its own five three-element arrays, so indexes 0 to 2 are the
        /// only valid range. The HObject slots start null and the double slots start at 0.0.
        /// </summary>
        public HObject[] ho_ContoursAffinTrans = new HObject[3];
        public HObject[] ho_ModelRegions = new HObject[3];
        public double[] ShapeModelX = new double[3];
        public double[] ShapeModelY = new double[3];
        public double[] ShapeModelAngle = new double[3];
    }

    /// <summary>
    /// Declares the same fields and starting values as SerialModelParamOut, without ImageBytes. A
    /// fresh instance of each therefore agrees on every shared field.
    /// </summary>
    [Serializable]
    public class SerialModelParamIn
    {
        public int MatchType;
        public int MatchMode;
        public int MatchAllNums;					
        public int ImageProcessMode;					
        public int Smooth;							
        public int Contrast;							
        public int OverlapWidth;						
        public int OverlapHeight;						
        public int OverlapAmbiguity;					
        public int ModelNums;							
        public int M_IntervalMatchNums;

        public int LowCon;							    
        public int HighCon;							    
        public int MinL;								 	
        public int MatchScore;							
        public int MatchAngle;							
        public double Greediness;						
        public int ImageProcessMode2;					
        public bool M_IsMatchRegion;
        public bool M_IsYCenter;						
        public int M_nOffsetX;							
        public int M_nOffsetY;							
        public int M_nIntervalX;						
        public int M_nIntervalY;						
        public bool M_IsRouteMatch;					
        public bool M_IsAutoResult;					
        public int M_RouteCutLineCX;                 
        public int M_RouteCutLineCY;
        public int M_RouteFCX;						
        public int M_RouteFCY;
        public int ImageWidth;
        public int ImageHeight;

        /// <summary>
        /// Like the arrays through InOut_Groupbyte, this one is null until assigned, because it has
        /// no initializer.
        /// </summary>
        public double[] CounterPointsX;
        public double[] CounterPointsY;
        public int[] CounterPointsP;
        public int MaxCarveNums;
        public double Thickness;
        public int FTCount;
        public int[] FTPLength;
        public double[] FTPointsX;
        public double[] FTPointsY;
        public int tplExcLen;
        public byte[] InOuttplExcbyte;
        public int TattrLen;
        public byte[] InOut_Tattrbyte;
        public int GroupLen;
        public byte[] InOut_Groupbyte;
        public int IsChekSecondPos = 1;					
        public int SecondPosMinGray = 100;						
        public int SecondPosMaxGray = 255;					
        public int Smooth2 = 1;						
        public int Contrast2 = 1;						
        public int OverlapWidth2 = 1;					
        public int OverlapHeight2 = 1;					
        public int OverlapAmbiguity2 = 1;				
        public int LowCon2 = 4;						
        public int HighCon2 = 8;						
        public int MinL2 = 3;							
        public int MatchScore2 = 50;					
        public int MatchAngle2 = 180;					
        public double Greediness2 = 0.5;				
        public int M_nRegWidth = 30;					
        public int M_nRegHeight = 30;					
        public int M_nRowNum = 1;						
        public int M_nColumnNum = 1;					
        public string M_ModelPos = "L";              

        public string ModelName = "";			    
        public string CamLight = "";					
        public int CamExposure = 1000;				

        /// <summary>
        /// Each instance gets its own arrays of length 3. The HObject entries start null and the
        /// doubles start at 0.0.
        /// </summary>
        public HObject[] ho_ContoursAffinTrans = new HObject[3];
        public HObject[] ho_ModelRegions = new HObject[3];
        public double[] ShapeModelX = new double[3];
        public double[] ShapeModelY = new double[3];
        public double[] ShapeModelAngle = new double[3];
    }
}
