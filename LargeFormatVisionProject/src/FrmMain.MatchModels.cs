/*
 * Builds HALCON template models from a taught image and runs the matching cycle that hands work to
 * a separate process and reads its results back. CreatMatchModels and CreatMatchModels2 preprocess
 * the image and cut the flat point lists in the parameter object into one polygon per camera. They
 * merge those polygons into one to three model regions according to MatchMode, then build a shape
 * or NCC model per region. Each model's centroid, angle and contours are written back into the ref
 * parameter, and the ShapeMatch array is stored in ModelMatchArray or ModelMatchArray2.
 * MatchRunning is a polling loop that runs when IsMatchStart or IsAutoMatchStart is set: it waits
 * for a photo, writes the chosen model indices to shared memory and signals the YMMemoryReceive
 * window. It then waits on MatchOver, deserializes the result block and fills the AllMatch* fields
 * and the size values before posting status messages to the main window.
 */
using HalconDotNet;
using ShapeMatchTool;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using RenveBex;

namespace LargeFormatVisionProject
{
    public partial class FrmMain
    {
        /// <summary>
        /// 创建搜图形状模板
        /// </summary>
        /// <param name="InputModelParam"></param>
        /// <param name="InImage"></param>
        /// <returns></returns>
        public bool CreatMatchModels(ref RenveBex.SerialModelParamIn InputModelParam, HObject InImage)
        {
            // Every failure path returns false after showing a message, and an exception anywhere
            // is caught below and reported the same way, so callers see only true or false. Three
            // ShapeMatch slots are always allocated because a MatchMode can produce at most three
            // models. Slots beyond ModelNums stay as fresh objects.
            try
            {
                //模板
                ShapeMatch[] MatchM = new ShapeMatch[3];
                for (int i = 0; i < MatchM.Length; i++)
                {
                    MatchM[i] = new ShapeMatch();
                }

                // ho_Image receives the preprocessed copy of InImage; all models are cut from it
                // rather than from the raw input, and it is disposed once every model is built.
                HObject ho_Image;
                HTuple hv_HomMat2DIdentity = new HTuple();
                int FTCount;
                //仿射变换2d矩阵
                HObject ho_ContourAffinA;

                //==================================输入参数图像处理============================================
                MyImagePro.ImagePreProcess(InputModelParam.ImageProcessMode, InputModelParam.Smooth, InputModelParam.Contrast, InputModelParam.OverlapWidth, InputModelParam.OverlapHeight, InputModelParam.OverlapAmbiguity, InImage, out ho_Image);

                //============================创建匹配模板===================================
                FTCount = InputModelParam.FTCount; //摄像头数量

                //创建匹配模板
                HOperatorSet.GenEmptyObj(out ho_ContourAffinA); ho_ContourAffinA.Dispose();

                //=====================创建匹配模板=============================================================== //摄像头数量
                ArrayList ModelPointX = new ArrayList();
                ArrayList ModelPointY = new ArrayList();

                //读取模板点位
                ModelPointX.Clear();
                ModelPointY.Clear();

                //循环获取点位
                int Cur_I = 0;
                // FTPointsX and FTPointsY hold the polygon corners of all cameras back to back,
                // and FTPLength gives how many corners belong to each camera. Cur_I is the running
                // start offset: with FTPLength {4, 6, 5}, camera 0 reads indices 0..3, camera 1
                // reads 4..9 and camera 2 reads 10..14. The flat arrays must therefore hold at
                // least the sum of the first FTCount lengths.
                for (int cnt = 0; cnt < FTCount; cnt++)
                {
                    int FTPlength = InputModelParam.FTPLength[cnt];
                    // Offset for camera cnt is the sum of the lengths of all earlier cameras,
                    // built up one step per iteration, so the loop must run in ascending cnt
                    // order.
                    if (cnt == 0) Cur_I = 0;
                    else
                        Cur_I += InputModelParam.FTPLength[cnt - 1];

                    double[] TempMPointX = new double[FTPlength];
                    double[] TempMPointY = new double[FTPlength];

                    for (int i = 0; i < FTPlength; i++)
                    {
                        TempMPointX[i] = InputModelParam.FTPointsX[Cur_I + i];
                        TempMPointY[i] = InputModelParam.FTPointsY[Cur_I + i];
                    }

                    ModelPointX.Add(TempMPointX);
                    ModelPointY.Add(TempMPointY);
                }

                //ModelRegion
                HObject[] Cur_ModelRegion = new HObject[FTCount];
                // One region per camera is built from its corner arrays; if any polygon cannot be
                // turned into a region, the whole creation is abandoned before any model exists.
                for (int cnt = 0; cnt < FTCount; cnt++)
                {
                    HOperatorSet.GenEmptyObj(out Cur_ModelRegion[cnt]);
                    Cur_ModelRegion[cnt].Dispose();
                    // The empty object created just above is disposed first so that the out
                    // parameter can hold the new region without leaking the placeholder.
                    if (MyImagePro.CreatModelRegion((double[])ModelPointX[cnt], (double[])ModelPointY[cnt], out Cur_ModelRegion[cnt]) == false)
                    {
                        myMsg.Show(MyLangConfig.FMain_GenTemRegionErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return false;
                    }
                }

                // ho_CModelRegionBef holds the merged region for each of up to three models and
                // starts as empty objects, so Union2 can accumulate into it. The ho_ModelRegions
                // and ho_ContoursAffinTrans slots of the parameter object are also reset to empty
                // objects here, before the branches fill them.
                HObject[] ho_CModelRegionBef = new HObject[3];
                for (int i = 0; i < ho_CModelRegionBef.Length; i++)
                {
                    //搜索区域
                    HOperatorSet.GenEmptyObj(out ho_CModelRegionBef[i]);

                    //ModelRegion搜索区域
                    HOperatorSet.GenEmptyObj(out InputModelParam.ho_ModelRegions[i]);

                    //仿射变换2d矩阵
                    HOperatorSet.GenEmptyObj(out InputModelParam.ho_ContoursAffinTrans[i]);
                }

                // MatchMode decides how camera regions are grouped into models. Mode 1 unites
                // every camera into one model. Mode 2 keeps camera 0 alone and unites the rest.
                // Mode 3 unites all but the last camera and keeps the last alone. Mode 4 keeps the
                // first and last alone and unites the middle ones. For example, with FTCount 4 in
                // mode 4, model 0 is camera 0, model 1 is cameras 1 and 2, and model 2 is camera
                // 3. For any other MatchMode none of the branches runs and ModelNums keeps the
                // value it came in with.
                if (InputModelParam.MatchMode == 1) //一阵列
                {
                    for (int cnt = 0; cnt < FTCount; cnt++)
                    {
                        HOperatorSet.Union2(Cur_ModelRegion[cnt], ho_CModelRegionBef[0], out ho_CModelRegionBef[0]);
                        Cur_ModelRegion[cnt].Dispose();
                    }
                    HOperatorSet.GenEmptyObj(out MatchM[0].m_ModelRegion);
                    MatchM[0].m_ModelRegion.Dispose();
                    MatchM[0].m_ModelRegion = ho_CModelRegionBef[0];
                    InputModelParam.ModelNums = 1;
                }
                else if (InputModelParam.MatchMode == 2) //二阵列
                {
                    // Camera 0's region is taken over directly as model 0 instead of being united,
                    // so it is not disposed in the loop that follows, which starts at cnt 1.
                    ho_CModelRegionBef[0] = Cur_ModelRegion[0];
                    for (int cnt = 1; cnt < FTCount; cnt++)
                    {
                        HOperatorSet.Union2(Cur_ModelRegion[cnt], ho_CModelRegionBef[1], out ho_CModelRegionBef[1]);
                        Cur_ModelRegion[cnt].Dispose();
                    }
                    HOperatorSet.GenEmptyObj(out MatchM[0].m_ModelRegion);
                    MatchM[0].m_ModelRegion.Dispose();
                    MatchM[0].m_ModelRegion = ho_CModelRegionBef[0];
                    HOperatorSet.GenEmptyObj(out MatchM[1].m_ModelRegion);
                    MatchM[1].m_ModelRegion.Dispose();
                    MatchM[1].m_ModelRegion = ho_CModelRegionBef[1];
                    InputModelParam.ModelNums = 2;
                }
                else if (InputModelParam.MatchMode == 3) //两阵列个数
                {
                    // Loop stops one short of FTCount so the last camera's region is left out of
                    // the union and becomes model 1 on its own.
                    for (int cnt = 0; cnt < FTCount - 1; cnt++)
                    {
                        HOperatorSet.Union2(Cur_ModelRegion[cnt], ho_CModelRegionBef[0], out ho_CModelRegionBef[0]);
                        Cur_ModelRegion[cnt].Dispose();
                    }
                    // With FTCount 3, model 0 is the union of cameras 0 and 1 and model 1 is
                    // camera 2 alone; ModelNums becomes 2.
                    ho_CModelRegionBef[1] = Cur_ModelRegion[FTCount - 1];
                    HOperatorSet.GenEmptyObj(out MatchM[0].m_ModelRegion);
                    MatchM[0].m_ModelRegion.Dispose();
                    MatchM[0].m_ModelRegion = ho_CModelRegionBef[0];
                    HOperatorSet.GenEmptyObj(out MatchM[1].m_ModelRegion);
                    MatchM[1].m_ModelRegion.Dispose();
                    MatchM[1].m_ModelRegion = ho_CModelRegionBef[1];
                    InputModelParam.ModelNums = 2;
                }
                else if (InputModelParam.MatchMode == 4) //三阵列
                {
                    // First and last regions are used as they are and only indices 1..FTCount-2
                    // are united; with FTCount 2 the loop does not run and model 1 stays the empty
                    // object created earlier.
                    ho_CModelRegionBef[0] = Cur_ModelRegion[0];
                    for (int cnt = 1; cnt < FTCount - 1; cnt++)
                    {
                        HOperatorSet.Union2(Cur_ModelRegion[cnt], ho_CModelRegionBef[1], out ho_CModelRegionBef[1]);
                        Cur_ModelRegion[cnt].Dispose();
                    }
                    ho_CModelRegionBef[2] = Cur_ModelRegion[FTCount - 1];

                    HOperatorSet.GenEmptyObj(out MatchM[0].m_ModelRegion);
                    MatchM[0].m_ModelRegion.Dispose();
                    MatchM[0].m_ModelRegion = ho_CModelRegionBef[0];
                    HOperatorSet.GenEmptyObj(out MatchM[1].m_ModelRegion);
                    MatchM[1].m_ModelRegion.Dispose();
                    MatchM[1].m_ModelRegion = ho_CModelRegionBef[1];
                    HOperatorSet.GenEmptyObj(out MatchM[2].m_ModelRegion);
                    MatchM[2].m_ModelRegion.Dispose();
                    MatchM[2].m_ModelRegion = ho_CModelRegionBef[2];
                    InputModelParam.ModelNums = 3;
                }

                // cX and cY hold each model's region centroid in column and row order; they become
                // the model's reference position and the offset for its contours.
                double[] cX = new double[MatchM.Length];
                double[] cY = new double[MatchM.Length];
                HTuple HRow = null;
                HTuple HCol = null;
                HTuple Hv_Area = null;


                //==================================创建匹配模板===============================
                for (int cnt = 0; cnt < InputModelParam.ModelNums; cnt++)
                {
                    // AreaCenter returns row and column of the region's centre of gravity. HCol.D
                    // and HRow.D read the single value, which assumes the region is one object.
                    // For a rectangle spanning columns 100..300 and rows 50..150, cX is 200 and cY
                    // is 100.
                    HOperatorSet.AreaCenter(MatchM[cnt].m_ModelRegion, out Hv_Area, out HRow, out HCol);
                    cX[cnt] = HCol.D;
                    cY[cnt] = HRow.D;

                    //Copy图像
                    MatchM[cnt].m_Image.Dispose();
                    // Each ShapeMatch gets its own copy of the preprocessed image because model
                    // creation reads m_Image together with m_ModelRegion. The copy is released
                    // again right after the model is built.
                    HOperatorSet.CopyImage(ho_Image, out MatchM[cnt].m_Image);

                    //形状模板
                    if (InputModelParam.MatchType == 1)
                    {
                        int LowCon = InputModelParam.LowCon;
                        int HighCon = InputModelParam.HighCon;
                        int MinL = InputModelParam.MinL;
                        // In modes 2 and 4, model 0 is the single first camera, and it is built
                        // with the second contrast set LowCon2, HighCon2 and MinL2. Every other
                        // model uses LowCon, HighCon and MinL.
                        if (InputModelParam.MatchMode == 2 || InputModelParam.MatchMode == 4)
                        {
                            if (cnt == 0)
                            {
                                LowCon = InputModelParam.LowCon2;
                                HighCon = InputModelParam.HighCon2;
                                MinL = InputModelParam.MinL2;
                            }
                        }
                        // On success the model contours are fetched at pyramid level 1. HALCON
                        // returns them relative to the model origin, so they are translated by the
                        // region centroid to place them in image coordinates, where
                        // ho_ContoursAffinTrans can be drawn over the taught image.
                        if (MatchM[cnt].CreateShapeModel(LowCon, HighCon, MinL))
                        {
                            ho_ContourAffinA.Dispose();
                            HOperatorSet.GetShapeModelContours(out ho_ContourAffinA, MatchM[cnt].hv_ModelId, 1);

                            //ModelContours
                            HOperatorSet.HomMat2dIdentity(out hv_HomMat2DIdentity);
                            // HomMat2dTranslate takes the row offset before the column offset,
                            // hence cY before cX.
                            HOperatorSet.HomMat2dTranslate(hv_HomMat2DIdentity, cY[cnt], cX[cnt], out hv_HomMat2DIdentity);
                            HOperatorSet.GenEmptyObj(out InputModelParam.ho_ContoursAffinTrans[cnt]);
                            InputModelParam.ho_ContoursAffinTrans[cnt].Dispose();
                            HOperatorSet.AffineTransContourXld(ho_ContourAffinA, out InputModelParam.ho_ContoursAffinTrans[cnt], hv_HomMat2DIdentity);
                            ho_ContourAffinA.Dispose();
                        }
                        else
                        {
                            #region main-CreatModel
                            // When creation with the configured contrasts fails, the contrasts are
                            // reset to 3, 8 and 3 and one more attempt is made. These values are
                            // written into the ref parameter, so the caller keeps them even if the
                            // retry also fails. This fallback exists only in this method.
                            InputModelParam.LowCon = 3;
                            InputModelParam.HighCon = 8;
                            InputModelParam.MinL = 3;
                            if (MatchM[cnt].CreateShapeModel(InputModelParam.LowCon, InputModelParam.HighCon, InputModelParam.MinL))
                            {
                                ho_ContourAffinA.Dispose();
                                HOperatorSet.GetShapeModelContours(out ho_ContourAffinA, MatchM[cnt].hv_ModelId, 1);

                                //ModelContours
                                HOperatorSet.HomMat2dIdentity(out hv_HomMat2DIdentity);
                                HOperatorSet.HomMat2dTranslate(hv_HomMat2DIdentity, cY[cnt], cX[cnt], out hv_HomMat2DIdentity);
                                HOperatorSet.GenEmptyObj(out InputModelParam.ho_ContoursAffinTrans[cnt]);
                                InputModelParam.ho_ContoursAffinTrans[cnt].Dispose();
                                HOperatorSet.AffineTransContourXld(ho_ContourAffinA, out InputModelParam.ho_ContoursAffinTrans[cnt], hv_HomMat2DIdentity);
                                ho_ContourAffinA.Dispose();
                            }
                            else
                            {
                                myMsg.Show(MyLangConfig.FMain_GenTemErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                return false;
                            }
                            #endregion
                        }
                    }
                    else if (InputModelParam.MatchType == 2) //灰度
                    {
                        // Gray-value models take only the angle parameter and produce no contours,
                        // so ho_ContoursAffinTrans keeps the empty object set earlier for that
                        // slot.
                        if (!MatchM[cnt].CreateNCCModel(InputModelParam.MatchAngle))
                        {
                            myMsg.Show(MyLangConfig.FMain_GenTemErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            return false;
                        }
                    }


                    // m_ModelX, m_ModelY and m_ModelAngle record the pose at which the template
                    // was taught; the angle is stored as 0 because the model is cut from the
                    // unrotated image.
                    MatchM[cnt].m_Image.Dispose();
                    MatchM[cnt].m_ModelX = cX[cnt];
                    MatchM[cnt].m_ModelY = cY[cnt];

                    //修改：记录匹配模板的绝对角度
                    MatchM[cnt].m_ModelAngle = 0; //创建时为0度，实际保存为绝对角度

                    // The same centroid and zero angle are copied into the parameter arrays so the
                    // caller holds them alongside the ShapeMatch objects.
                    InputModelParam.ShapeModelX[cnt] = cX[cnt];
                    InputModelParam.ShapeModelY[cnt] = cY[cnt];
                    InputModelParam.ShapeModelAngle[cnt] = 0; //创建时只立即使用绝对角度0度匹配一次，将其保存起来

                    // ho_ModelRegions and m_ModelRegion refer to the same HObject after this line,
                    // so disposing one invalidates the other.
                    InputModelParam.ho_ModelRegions[cnt] = MatchM[cnt].m_ModelRegion;
                }

                // Preprocessed image is no longer needed once every model has its own data; it is
                // disposed only on the success path.
                ho_Image.Dispose();

                //保存模板 记录相机数
                if (IsModTemp == true)
                {
                    // When IsModTemp is set, the array at CurModeIndex is replaced, which edits an
                    // existing template set; otherwise a new set is appended, so the index of a
                    // new set equals the list's previous count.
                    ModelMatchArray[CurModeIndex] = MatchM;
                }
                else
                {
                    ModelMatchArray.Add(MatchM);
                }

                // A full collection is forced so that finalizers of the HALCON wrappers dropped
                // during creation can run.
                System.GC.Collect();

                return true;
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and false is returned. Any ShapeMatch
                // objects built before the failure are not stored in ModelMatchArray.
                myMsg.Show(ex.Message, 0);
                return false;
            }
        }

        /// <summary>
        /// 创建搜图形状模板
        /// </summary>
        /// <param name="InputModelParam"></param>
        /// <param name="InImage"></param>
        /// <returns></returns>
        public bool CreatMatchModels2(ref RenveBex.SerialModelParamIn InputModelParam, HObject InImage, int ModelCount)
        {
            // Follows the same steps as CreatMatchModels with three differences: every shape model
            // uses LowCon, HighCon and MinL, there is no retry with fallback contrasts, and the
            // finished set is always appended to ModelMatchArray2.
            try
            {
                //模板
                ShapeMatch[] MatchM = new ShapeMatch[3];
                for (int i = 0; i < MatchM.Length; i++)
                {
                    MatchM[i] = new ShapeMatch();
                }

                HObject ho_Image;
                HTuple hv_HomMat2DIdentity = new HTuple();
                int FTCount;
                //仿射变换2d矩阵
                HObject ho_ContourAffinA;

                //==================================输入参数图像处理============================================
                MyImagePro.ImagePreProcess(InputModelParam.ImageProcessMode, InputModelParam.Smooth, InputModelParam.Contrast, InputModelParam.OverlapWidth, InputModelParam.OverlapHeight, InputModelParam.OverlapAmbiguity, InImage, out ho_Image);

                //============================创建匹配模板===================================
                FTCount = InputModelParam.FTCount; //摄像头数量


                //创建匹配模板
                HOperatorSet.GenEmptyObj(out ho_ContourAffinA); ho_ContourAffinA.Dispose();

                //=====================创建匹配模板=============================================================== //摄像头数量
                ArrayList ModelPointX = new ArrayList();
                ArrayList ModelPointY = new ArrayList();

                //读取模板点位
                ModelPointX.Clear();
                ModelPointY.Clear();

                //循环获取点位
                int Cur_I = 0;
                // Same slicing of the flat corner arrays as in CreatMatchModels: Cur_I accumulates
                // FTPLength of earlier cameras to find where camera cnt's corners start.
                for (int cnt = 0; cnt < FTCount; cnt++)
                {
                    int FTPlength = InputModelParam.FTPLength[cnt];
                    if (cnt == 0) Cur_I = 0;
                    else
                        Cur_I += InputModelParam.FTPLength[cnt - 1];

                    double[] TempMPointX = new double[FTPlength];
                    double[] TempMPointY = new double[FTPlength];

                    for (int i = 0; i < FTPlength; i++)
                    {
                        TempMPointX[i] = InputModelParam.FTPointsX[Cur_I + i];
                        TempMPointY[i] = InputModelParam.FTPointsY[Cur_I + i];
                    }

                    ModelPointX.Add(TempMPointX);
                    ModelPointY.Add(TempMPointY);
                }

                //ModelRegion
                HObject[] Cur_ModelRegion = new HObject[FTCount];
                // A polygon that cannot be made into a region ends creation at once with a message
                // and false.
                for (int cnt = 0; cnt < FTCount; cnt++)
                {
                    HOperatorSet.GenEmptyObj(out Cur_ModelRegion[cnt]);
                    Cur_ModelRegion[cnt].Dispose();
                    if (MyImagePro.CreatModelRegion((double[])ModelPointX[cnt], (double[])ModelPointY[cnt], out Cur_ModelRegion[cnt]) == false)
                    {
                        myMsg.Show(MyLangConfig.FMain_GenTemRegionErr, 0);
                        return false;
                    }
                }

                // Merged model regions start empty so the Union2 calls below can accumulate into
                // them; the parameter object's region and contour slots are cleared at the same
                // time.
                HObject[] ho_CModelRegionBef = new HObject[3];
                for (int i = 0; i < ho_CModelRegionBef.Length; i++)
                {
                    //搜索区域
                    HOperatorSet.GenEmptyObj(out ho_CModelRegionBef[i]);

                    //ModelRegion搜索区域
                    HOperatorSet.GenEmptyObj(out InputModelParam.ho_ModelRegions[i]);

                    //仿射变换2d矩阵
                    HOperatorSet.GenEmptyObj(out InputModelParam.ho_ContoursAffinTrans[i]);
                }

                // Grouping is identical to CreatMatchModels: mode 1 gives one united model, modes
                // 2 and 3 give two and mode 4 gives three, with the first and/or last camera kept
                // on its own.
                if (InputModelParam.MatchMode == 1) //一阵列
                {
                    for (int cnt = 0; cnt < FTCount; cnt++)
                    {
                        HOperatorSet.Union2(Cur_ModelRegion[cnt], ho_CModelRegionBef[0], out ho_CModelRegionBef[0]);
                        Cur_ModelRegion[cnt].Dispose();
                    }
                    HOperatorSet.GenEmptyObj(out MatchM[0].m_ModelRegion);
                    MatchM[0].m_ModelRegion.Dispose();
                    MatchM[0].m_ModelRegion = ho_CModelRegionBef[0];
                    InputModelParam.ModelNums = 1;
                }
                else if (InputModelParam.MatchMode == 2) //二阵列
                {
                    ho_CModelRegionBef[0] = Cur_ModelRegion[0];
                    for (int cnt = 1; cnt < FTCount; cnt++)
                    {
                        HOperatorSet.Union2(Cur_ModelRegion[cnt], ho_CModelRegionBef[1], out ho_CModelRegionBef[1]);
                        Cur_ModelRegion[cnt].Dispose();
                    }
                    HOperatorSet.GenEmptyObj(out MatchM[0].m_ModelRegion);
                    MatchM[0].m_ModelRegion.Dispose();
                    MatchM[0].m_ModelRegion = ho_CModelRegionBef[0];
                    HOperatorSet.GenEmptyObj(out MatchM[1].m_ModelRegion);
                    MatchM[1].m_ModelRegion.Dispose();
                    MatchM[1].m_ModelRegion = ho_CModelRegionBef[1];
                    InputModelParam.ModelNums = 2;
                }
                else if (InputModelParam.MatchMode == 3) //两阵列个数
                {
                    for (int cnt = 0; cnt < FTCount - 1; cnt++)
                    {
                        HOperatorSet.Union2(Cur_ModelRegion[cnt], ho_CModelRegionBef[0], out ho_CModelRegionBef[0]);
                        Cur_ModelRegion[cnt].Dispose();
                    }
                    ho_CModelRegionBef[1] = Cur_ModelRegion[FTCount - 1];
                    HOperatorSet.GenEmptyObj(out MatchM[0].m_ModelRegion);
                    MatchM[0].m_ModelRegion.Dispose();
                    MatchM[0].m_ModelRegion = ho_CModelRegionBef[0];
                    HOperatorSet.GenEmptyObj(out MatchM[1].m_ModelRegion);
                    MatchM[1].m_ModelRegion.Dispose();
                    MatchM[1].m_ModelRegion = ho_CModelRegionBef[1];
                    InputModelParam.ModelNums = 2;
                }
                else if (InputModelParam.MatchMode == 4) //三阵列
                {
                    ho_CModelRegionBef[0] = Cur_ModelRegion[0];
                    for (int cnt = 1; cnt < FTCount - 1; cnt++)
                    {
                        HOperatorSet.Union2(Cur_ModelRegion[cnt], ho_CModelRegionBef[1], out ho_CModelRegionBef[1]);
                        Cur_ModelRegion[cnt].Dispose();
                    }
                    ho_CModelRegionBef[2] = Cur_ModelRegion[FTCount - 1];

                    HOperatorSet.GenEmptyObj(out MatchM[0].m_ModelRegion);
                    MatchM[0].m_ModelRegion.Dispose();
                    MatchM[0].m_ModelRegion = ho_CModelRegionBef[0];
                    HOperatorSet.GenEmptyObj(out MatchM[1].m_ModelRegion);
                    MatchM[1].m_ModelRegion.Dispose();
                    MatchM[1].m_ModelRegion = ho_CModelRegionBef[1];
                    HOperatorSet.GenEmptyObj(out MatchM[2].m_ModelRegion);
                    MatchM[2].m_ModelRegion.Dispose();
                    MatchM[2].m_ModelRegion = ho_CModelRegionBef[2];
                    InputModelParam.ModelNums = 3;
                }

                double[] cX = new double[MatchM.Length];
                double[] cY = new double[MatchM.Length];
                HTuple HRow = null;
                HTuple HCol = null;
                HTuple Hv_Area = null;


                //==================================创建匹配模板===============================
                for (int cnt = 0; cnt < InputModelParam.ModelNums; cnt++)
                {
                    // Centroid of the model region, read as a single value, becomes both the
                    // model's reference point and the translation for its contours.
                    HOperatorSet.AreaCenter(MatchM[cnt].m_ModelRegion, out Hv_Area, out HRow, out HCol);
                    cX[cnt] = HCol.D;
                    cY[cnt] = HRow.D;

                    //Copy图像
                    MatchM[cnt].m_Image.Dispose();
                    HOperatorSet.CopyImage(ho_Image, out MatchM[cnt].m_Image);

                    //形状模板
                    if (InputModelParam.MatchType == 1)
                    {
                        // A single attempt with the configured contrasts; failure returns false at
                        // once and leaves earlier models of this call unsaved.
                        if (MatchM[cnt].CreateShapeModel(InputModelParam.LowCon, InputModelParam.HighCon, InputModelParam.MinL))
                        {
                            ho_ContourAffinA.Dispose();
                            HOperatorSet.GetShapeModelContours(out ho_ContourAffinA, MatchM[cnt].hv_ModelId, 1);

                            //ModelContours
                            HOperatorSet.HomMat2dIdentity(out hv_HomMat2DIdentity);
                            HOperatorSet.HomMat2dTranslate(hv_HomMat2DIdentity, cY[cnt], cX[cnt], out hv_HomMat2DIdentity);
                            HOperatorSet.GenEmptyObj(out InputModelParam.ho_ContoursAffinTrans[cnt]);
                            InputModelParam.ho_ContoursAffinTrans[cnt].Dispose();
                            HOperatorSet.AffineTransContourXld(ho_ContourAffinA, out InputModelParam.ho_ContoursAffinTrans[cnt], hv_HomMat2DIdentity);
                            ho_ContourAffinA.Dispose();
                        }
                        else
                        {
                            myMsg.Show(MyLangConfig.FMain_GenTemErr, 0);
                            return false;
                        }
                    }
                    else if (InputModelParam.MatchType == 2) //灰度
                    {
                        if (!MatchM[cnt].CreateNCCModel(InputModelParam.MatchAngle))
                        {
                            myMsg.Show(MyLangConfig.FMain_GenTemErr, 0);
                            return false;
                        }
                    }


                    // Image copy is released after creation; centroid, zero angle and region are
                    // stored in both the ShapeMatch object and the ref parameter.
                    MatchM[cnt].m_Image.Dispose();
                    MatchM[cnt].m_ModelX = cX[cnt];
                    MatchM[cnt].m_ModelY = cY[cnt];

                    //修改：记录匹配模板的绝对角度
                    MatchM[cnt].m_ModelAngle = 0; //创建时为0度，实际保存为绝对角度

                    InputModelParam.ShapeModelX[cnt] = cX[cnt];
                    InputModelParam.ShapeModelY[cnt] = cY[cnt];
                    InputModelParam.ShapeModelAngle[cnt] = 0; //创建时只立即使用绝对角度0度匹配一次，将其保存起来

                    InputModelParam.ho_ModelRegions[cnt] = MatchM[cnt].m_ModelRegion;
                }

                // Preprocessed image is released only here on the success path, after all models
                // have been built.
                ho_Image.Dispose();

                //保存模板 记录相机数
                ModelMatchArray2.Add(MatchM);

                // Garbage collection is forced after the new set has been appended to
                // ModelMatchArray2.
                System.GC.Collect();

                return true;
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, 0);
                return false;
            }
        }

        /// <summary>
        /// 匹配线程
        /// </summary>
        private void MatchRunning()
        {
            // Runs forever on its own thread, polling the two start flags every 300 ms; the flags
            // are the only trigger, and they are cleared at the end of each pass whatever the
            // outcome.
            Logger.Instance.WriteLog("--------------------ThreadMatchStartig--------------------");
            while (true)
            {
                // Both manual (IsMatchStart) and automatic (IsAutoMatchStart) requests go through
                // the same pass; only the start message and the completion messages differ.
                if (IsMatchStart || IsAutoMatchStart)//匹配标志位触发
                {
                    Logger.Instance.WriteLog("----------ThreadMatch---匹配标志位触发，启动匹配------");
                    // Only a manual start posts YM_START to the main window.
                    if (IsMatchStart)
                    {
                        SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_START, 0);
                        Logger.Instance.WriteLog("----------ThreadMatch---手动匹配开始------");
                    }

                    // In run mode 0 a photo must be taken first. TakePhotoFlag asks for it and
                    // TakePhotoOver is signalled when it is done. Any other run mode skips capture
                    // and matches whatever image is already in place.
                    if (MConfig.O_RunMode == 0)
                    {
                        TakePhotoFlag = true;
                        Logger.Instance.WriteLog("----------ThreadMatch---拍照标志位置true------");
                        // Reset before waiting so that a signal left from an earlier capture
                        // cannot end the wait before the new photo is taken.
                        TakePhotoOver.Reset();
                        // After 30 s without a photo both flags are cleared and the pass is
                        // abandoned before the Match button is disabled, so the UI needs no
                        // restoring on this path.
                        if (TakePhotoOver.WaitOne(30000) == false)//拍照超时
                        {
                            IsMatchStart = false;
                            IsAutoMatchStart = false;
                            Logger.Instance.WriteLog("----------ThreadMatch---拍照超时，结束匹配------");
                            continue;
                        }
                    }
                    else
                    {
                        Logger.Instance.WriteLog("----------ThreadMatch---测试模式------");
                    }

                    // Invoke runs the change on the UI thread and blocks this thread until it is
                    // done, because controls may not be touched from the worker thread.
                    this.Invoke(new Action(() =>
                    {
                        this.Match.Enabled = false;//button设置为失能
                    }));


                    try
                    {
                        // Results of the previous pass are cleared first. If this pass fails,
                        // AllMatchCounts stays 0 and the status below reports -1 rather than stale
                        // counts.
                        AllMatchCounts = 0;
                        AllMatchCounsPX.Clear();
                        AllMatchCounsPY.Clear();
                        if (AllMatchScores != null)
                            AllMatchScores.Clear();
                        if (AllMatchSerNums != null)
                            AllMatchSerNums.Clear();//清除上次匹配
                        if (InputModelC_MatchNum != null)
                            InputModelC_MatchNum.Clear();//清除上次匹配，更新替换扭球搜图替换匹配标志位，以防修复点慢时出现偏移修复

                        //选择模板
                        InputModelCounts.Clear();
                        bool IsPreV = false;
                        bool IsSele = false;
                        #region 预览选择的ModelParam 填写匹配顺序
                        // Model indices are chosen in a fixed order of priority. Previewed entries
                        // win, then selected entries, and with neither all entries of
                        // ModelParamArray are used. For example, IsPreview all false and
                        // IsSelected {false, true, true} give {1, 2}. IsSelected must be at least
                        // as long as IsPreview because both are read in this loop.
                        for (int i = 0; i < IsPreview.Length; i++)
                        {
                            if (IsPreview[i])
                            {
                                IsPreV = true;
                            }

                            if (IsSelected[i])
                            {
                                IsSele = true;
                            }
                        }

                        // Any previewed entry makes the selection flags irrelevant.
                        if (IsPreV)
                        {
                            for (int i = 0; i < IsPreview.Length; i++)
                            {
                                if (IsPreview[i])
                                {
                                    InputModelCounts.Add(i);
                                }
                            }
                        }
                        else if (!IsSele)
                        {
                            // Nothing previewed and nothing selected means every stored parameter
                            // set takes part, indexed 0..Count-1.
                            for (int i = 0; i < ModelParamArray.Count; i++)
                            {
                                InputModelCounts.Add(i);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < IsSelected.Length; i++)
                            {
                                if (IsSelected[i])
                                {
                                    InputModelCounts.Add(i);
                                }
                            }
                        }
                        #endregion

                        // YM_MATCH_STATUS with 0 is posted before the request is sent; -1 is
                        // posted at the end when nothing matched.
                        SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_MATCH_STATUS, 0);

                        RenveBex.SerialMatchCounts SerMatchCounsData = new SerialMatchCounts();
                        SerMatchCounsData.ModelMatchCounts = InputModelCounts; //匹配扫描数量


                        // Chosen indices are sent as XML. SerbytData keeps the bytes so that their
                        // length can be passed in the notification message below.
                        XmlSerializer Serializer = new XmlSerializer(typeof(RenveBex.SerialMatchCounts));

                        using (MemoryStream Ms = new MemoryStream())
                        {
                            try
                            {
                                Serializer.Serialize(Ms, SerMatchCounsData);
                                SerbytData = Ms.ToArray();

                                // Bytes are written from offset 0 of the shared memory block; the
                                // receiver learns how many to read from the length in the message
                                // that follows.
                                MemMatch.Write(SerbytData, 0, SerbytData.Length);
                                Logger.Instance.WriteLog("----------ThreadMatch---保存模板匹配的模板到共享内存中------");
                                Ms.Dispose();
                                Ms.Close();
                            }
                            catch (Exception)
                            {
                                myMsg.Show(MyLangConfig.FMain_SeriealErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                // A serialization failure jumps straight to the result report.
                                // AllMatchCounts is still 0 there, so the pass ends with status -1
                                // and no request is sent.
                                goto EndW;
                            }
                        }

                        // Notification carries the byte count and this window's handle, so the
                        // receiver knows how much to read and where to reply. SendMessage blocks
                        // until the receiver's window procedure has handled it.
                        SendMessage(MemoryReceiveHandle, WM_Match_EVENTS, SerbytData.Length, FrmMainHandle);

                        // MatchOver is expected to be signalled when results are ready. After 30 s
                        // the receiver process is treated as stuck and restarted.
                        if (MatchOver.WaitOne(30000) == false)
                        {
                            // Only the first process with that name is killed, and only if it has
                            // not already exited.
                            Process[] P = Process.GetProcessesByName("YMMemoryReceive");
                            if (P.Length > 0)
                            {
                                if (!P[0].HasExited)
                                    P[0].Kill();
                            }

                            // Process.Kill is asynchronous; without the pause HasExited below
                            // could still read false for the old process and the restart would be
                            // skipped.
                            Thread.Sleep(200);

                            //启动外部启动MemoryReceive.exe
                            if (MemoryReceive == null || MemoryReceive.HasExited)
                            {
                                // Receiver is started hidden from strPath so that it finds its own
                                // files next to the executable.
                                MemoryReceive = new Process();
                                MemoryReceive.StartInfo.FileName = @"YMMemoryReceive.exe";
                                MemoryReceive.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                MemoryReceive.StartInfo.WorkingDirectory = strPath;
                                MemoryReceive.Start();

                                Logger.Instance.WriteLog("------ThreadMain----启动外部进程YMMemoryReceive.exe------");

                                int N = 0;
                                // Polls for the receiver's window up to 51 times at 100 ms steps,
                                // about 5 s in total, stopping as soon as FindWindow returns a
                                // non-zero handle.
                                do
                                {
                                    N++;
                                    MemoryReceiveHandle = (IntPtr)FindWindow(null, "FrmShapeMatch");
                                    if (MemoryReceiveHandle != IntPtr.Zero)//存在找到
                                    {
                                        break;
                                    }
                                    Thread.Sleep(100);
                                } while (N <= 50);

                                // If the window never appears, the handle stays zero and only a
                                // message and a log entry result; the two SendMessage calls below
                                // still go to that handle.
                                if (MemoryReceiveHandle == IntPtr.Zero)
                                {
                                    //启动MemoryReceive.exe错误提示
                                    myMsg.Show(MyLangConfig.FMain_MemoryReceiveFailed, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                    Logger.Instance.WriteLog("------ThreadMatch----无法打开YMMemoryReceive.exe程序，请检查路径是否正确------");
                                }
                            }

                            //发送图像信息
                            SendMessage(MemoryReceiveHandle, WM_SendImage, 1, 1);

                            //发送1来重新读取参数
                            SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);

                            // Image and a parameter reload are sent so the restarted receiver is
                            // ready for the next pass; this pass still reports a result error, and
                            // with AllMatchCounts at 0 it ends with status -1.
                            myMsg.Show(MyLangConfig.FMain_ReturnMatchResErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            //匹配错误
                            Logger.Instance.WriteLog("----------ThreadMatch---匹配超时，匹配结果返回失败------");
                        }
                        else
                        {
                            // Event is reset by hand so that the next pass waits for a new result
                            // instead of passing through on this signal.
                            MatchOver.Reset();

                            // MatchResByteLen gives the size of the result block in MemMatchRes; 0
                            // means no result data, and the pass then ends with AllMatchCounts at
                            // 0.
                            if (MatchResByteLen != 0)
                            {

                                byte[] DataIn = new byte[MatchResByteLen];
                                // Exactly MatchResByteLen bytes are read from the start of the
                                // result memory into a buffer of that size.
                                MemMatchRes.Read(ref DataIn, 0, MatchResByteLen);

                                //反序列化
                                RenveBex.SerialMatchResultALL SMatchResALL = new RenveBex.SerialMatchResultALL();
                                XmlSerializer s = new XmlSerializer(typeof(RenveBex.SerialMatchResultALL));

                                using (MemoryStream Ms = new MemoryStream(DataIn))
                                {
                                    try
                                    {
                                        // If deserialization throws, only the message is shown and
                                        // SMatchResALL stays the freshly constructed object, whose
                                        // fields are then copied below.
                                        SMatchResALL = (RenveBex.SerialMatchResultALL)s.Deserialize(Ms);
                                        Logger.Instance.WriteLog("----------ThreadMatch---匹配成功，匹配结果反序列化------");
                                        Ms.Dispose();
                                        Ms.Close();

                                    }
                                    catch (Exception Errors)
                                    {
                                        myMsg.Show(Errors.Message, 0);
                                    }
                                }

                                //可能不需要知道匹配上哪个模板
                                AllMatchSerNums = SMatchResALL.AllMatchSerNums;
                                // Serial numbers, scores, total count and per-model counts are
                                // taken over as whole objects from the result, replacing the lists
                                // cleared at the start.
                                AllMatchScores = SMatchResALL.AllMatchScores;

                                //获取匹配总数
                                AllMatchCounts = SMatchResALL.AllMatchNums;
                                InputModelC_MatchNum = SMatchResALL.EachModelMatchNum;

                                // LRLenth is read as four lengths at indices 0..3, and all size
                                // values are scaled by hv_scaleX. For LRLenth {1000, 1010, 990,
                                // 1005} and scale 0.05: CurUpLR = (1000-990)*0.05 = 0.5 and
                                // CurDownLR = (1010-1005)*0.05 = 0.25.
                                int LeftUpXPos = 0;
                                int LeftUpYPos = 1;
                                int LeftDownXPos = 2;
                                int LeftDownYPos = 3;
                                //*计算大小头

                                CurUpLR = (SMatchResALL.LRLenth[LeftUpXPos] - SMatchResALL.LRLenth[LeftDownXPos]) * hv_scaleX.D;
                                CurDownLR = (SMatchResALL.LRLenth[LeftUpYPos] - SMatchResALL.LRLenth[LeftDownYPos]) * hv_scaleX.D;
                                CurUpDown = (SMatchResALL.LRLenth.Max() - SMatchResALL.LRLenth.Min()) * hv_scaleX.D;
                                // CurUpDown is the spread between the longest and shortest of the
                                // lengths, and CurAutoValue is the gap from dTempHeight to the
                                // longest. With the same example and dTempHeight 1100, CurUpDown =
                                // 20*0.05 = 1.0 and CurAutoValue = 90*0.05 = 4.5.
                                CurAutoValue = (dTempHeight - SMatchResALL.LRLenth.Max()) * hv_scaleX.D;

                                //*自动数据计算

                                CurWideN = SMatchResALL.CurWideNum;
                                // CurWideN is used as a 1-based index into O_WideOffValues. A
                                // value of 1 adds O_WideOffValues[0], and a value of 0 would throw
                                // and be caught by the handler of this pass.
                                if (MConfig.O_IsResOff == true)//偏用户使用X1.X2还是120 130 140需要落后的偏 需要拓展可以更改点击按钮偏移循环数组循环偏移
                                {
                                    CurAutoValue += MConfig.O_WideOffValues[CurWideN - 1];
                                }

                                int Cur_J = 0;
                                // Contour points come back as flat X and Y lists, and
                                // EachCountLenth gives how many belong to each match. Cur_J is the
                                // running start offset, as in model creation: lengths {3, 5} give
                                // ranges 0..2 and 3..7.
                                for (int cnt = 0; cnt < SMatchResALL.AllMatchNums; cnt++)
                                {
                                    int MPlength = (int)SMatchResALL.EachCountLenth[cnt];

                                    // Offset for match cnt is the sum of the lengths of all
                                    // earlier matches, so matches must be walked in ascending
                                    // order.
                                    if (cnt == 0) Cur_J = 0;
                                    else
                                        Cur_J += (int)SMatchResALL.EachCountLenth[cnt - 1];

                                    double[] TTempMPointX = new double[MPlength];
                                    double[] TTempMPointY = new double[MPlength];

                                    for (int i = 0; i < MPlength; i++)
                                    {
                                        TTempMPointX[i] = SMatchResALL.AllMatchCounsPX[Cur_J + i];
                                        TTempMPointY[i] = (SMatchResALL.AllMatchCounsPY[Cur_J + i]);
                                    }
                                    // Both arrays are passed by ref, so what is stored in
                                    // AllMatchCounsPX and AllMatchCounsPY is whatever
                                    // ReslutRegionOff leaves in them.
                                    ReslutRegionOff(ref TTempMPointX, ref TTempMPointY);
                                    AllMatchCounsPX.Add(TTempMPointX);
                                    AllMatchCounsPY.Add(TTempMPointY);
                                }
                            }
                        }
                    // Every path that gets past the photo wait ends here, including serialization
                    // failure, match timeout and empty results; a zero count is reported to the
                    // main window as status -1.
                    EndW:
                        //匹配点数判断，
                        if (AllMatchCounts == 0)
                        {
                            SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_MATCH_STATUS, -1);
                        }
                        else
                        {
                            // Both checks are independent, so if both flags are set, both
                            // completion messages are posted with the same count.
                            if (IsMatchStart)
                            {
                                SendMessage(MainIntPtr, YM_COMPLETEDEVENTS, YM_MATCH_COMPLETED, AllMatchCounts);
                            }

                            if (IsAutoMatchStart)
                            {
                                SendMessage(MainIntPtr, YM_COMPLETEDEVENTS, YM_AUTOMATCH_COMPLETED, AllMatchCounts);
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any exception in the pass is only logged; the flags are still cleared
                        // and the button re-enabled below, so the loop keeps running.
                        Logger.Instance.WriteException(ex, "----------ThreadMatch---匹配出错------");
                    }

                    // Flags are cleared after the pass whatever its outcome, so a request raised
                    // while a pass is running is dropped rather than queued.
                    IsMatchStart = false;
                    IsAutoMatchStart = false;

                    // Match button is enabled again on the UI thread, undoing the disable at the
                    // start of the pass.
                    this.Invoke(new Action(() =>
                    {
                        this.Match.Enabled = true;//button设置为使能
                    }));
                    Logger.Instance.WriteLog("----------ThreadMatch---匹配标志位置false，匹配结束------");
                    // Large buffers and HALCON wrappers from the pass are collected, and the
                    // thread waits for their finalizers before polling again.
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                // Pause between polls of the start flags, taken whether or not a pass just ran.
                Thread.Sleep(300);
            }
        }

    }
}
