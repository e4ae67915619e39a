/*
 * Loads, stores and matches against vision templates for the main form. Two template sources are
 * kept in step. The list in ImageDataFile holds template image bytes in the same order as
 * ModelParamArray; AddStreamImage appends to it and DelectedStreamImage removes from it by index.
 * LoadTempDia runs on its own STA thread. It reads a serialized .ymtpl list and copies each entry
 * into ModelParamArray. It trades image bytes with a memory receiver through MemImage, window
 * messages and the LoadModelOver event. It then rebuilds matching models and previews, and writes
 * the combined parameter list back out. Match_Click only checks preconditions and sets
 * IsMatchStart.
 */
using HalconDotNet;
using ShapeMatchTool;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using RenveBex;


namespace LargeFormatVisionProject
{
    public partial class FrmMain : Form                  
    {

        #region 弃用
        /// <summary>
        /// Shifts a set of contour points by a per-cell offset. The cell is one of a 4-by-3 grid
        /// laid over the configured region, and the points' area center picks it. The arrays are
        /// changed in place. Nothing happens unless MConfig.C_IsRegionOff is set. X values are used
        /// as columns and Y values as rows, which matches the order passed to GenContourPolygonXld.
        /// </summary>
        private void ReslutRegionOff(ref double[] SingleCountX, ref double[] SingleCountY)
        {
            if (MConfig.C_IsRegionOff)
            {
                HObject ho_ModelPoints;

                HOperatorSet.GenEmptyObj(out ho_ModelPoints);
                ho_ModelPoints.Dispose();
                HOperatorSet.GenContourPolygonXld(out ho_ModelPoints, SingleCountY, SingleCountX);

                HTuple hv_Area, hv_row1, hv_col1;

                // Only the center row and column are used. The area value is discarded.
                HOperatorSet.AreaCenterPointsXld(ho_ModelPoints, out hv_Area, out hv_row1, out hv_col1);
                ho_ModelPoints.Dispose();

                // There are five column boundaries, for four equal columns, and four row
                // boundaries, for three equal rows. For C_RegionX = {0, 400} this gives RegionX =
                // {0, 100, 200, 300, 400}.
                double[] RegionX = new double[5];
                double[] RegionY = new double[4];

                double[] OffsetX = new double[12];
                double[] OffsetY = new double[12];

                RegionX[0] = MConfig.C_RegionX[0];
                RegionX[1] = MConfig.C_RegionX[0] + 0.25 * (MConfig.C_RegionX[1] - MConfig.C_RegionX[0]);
                RegionX[2] = MConfig.C_RegionX[0] + 0.5 * (MConfig.C_RegionX[1] - MConfig.C_RegionX[0]);
                RegionX[3] = MConfig.C_RegionX[0] + 0.75 * (MConfig.C_RegionX[1] - MConfig.C_RegionX[0]);
                RegionX[4] = MConfig.C_RegionX[1];

                RegionY[0] = MConfig.C_RegionY[0];
                RegionY[1] = MConfig.C_RegionY[0] + 1 / 3.0 * (MConfig.C_RegionY[1] - MConfig.C_RegionY[0]);
                RegionY[2] = MConfig.C_RegionY[0] + 2 / 3.0 * (MConfig.C_RegionY[1] - MConfig.C_RegionY[0]);
                RegionY[3] = MConfig.C_RegionY[1];

                // The first 12 configured offsets map one to one onto the 12 grid cells. The index
                // is column * 3 + row, both counted from 0.
                for (int i = 0; i < 12; i++)
                {
                    OffsetX[i] = MConfig.C_OFFX[i];
                    OffsetY[i] = MConfig.C_OFFY[i];
                }
                // Offsets are divided by these scale factors before they are added to the point
                // coordinates.
                double hv_Scale_ImageX = hv_scaleX.D;
                double hv_Scale_ImageY = hv_scaleY.D;


                // All comparisons are strict. A center lying exactly on a cell boundary, or
                // outside the region, matches no branch, and the points stay unchanged. Example:
                // with the RegionX above, a column of 150 and a row in the middle third select
                // cell 1 * 3 + 1 = 4.
                if (hv_col1.D > RegionX[0] && hv_col1.D < RegionX[1] && hv_row1.D > RegionY[0] && hv_row1.D < RegionY[1])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        // Every point in the set gets the same shift, so the contour is translated
                        // and its shape is kept.
                        SingleCountX[i] = SingleCountX[i] + OffsetX[0] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[0] / hv_Scale_ImageY;
                    }
                }
                else if (hv_col1.D > RegionX[0] && hv_col1.D < RegionX[1] && hv_row1.D > RegionY[1] && hv_row1.D < RegionY[2])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        SingleCountX[i] = SingleCountX[i] + OffsetX[1] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[1] / hv_Scale_ImageY;
                    }
                }
                else if (hv_col1.D > RegionX[0] && hv_col1.D < RegionX[1] && hv_row1.D > RegionY[2] && hv_row1.D < RegionY[3])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        SingleCountX[i] = SingleCountX[i] + OffsetX[2] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[2] / hv_Scale_ImageY;
                    }
                }
                else if (hv_col1.D > RegionX[1] && hv_col1.D < RegionX[2] && hv_row1.D > RegionY[0] && hv_row1.D < RegionY[1])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        SingleCountX[i] = SingleCountX[i] + OffsetX[3] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[3] / hv_Scale_ImageY;
                    }
                }
                else if (hv_col1.D > RegionX[1] && hv_col1.D < RegionX[2] && hv_row1.D > RegionY[1] && hv_row1.D < RegionY[2])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        SingleCountX[i] = SingleCountX[i] + OffsetX[4] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[4] / hv_Scale_ImageY;
                    }
                }
                else if (hv_col1.D > RegionX[1] && hv_col1.D < RegionX[2] && hv_row1.D > RegionY[2] && hv_row1.D < RegionY[3])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        SingleCountX[i] = SingleCountX[i] + OffsetX[5] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[5] / hv_Scale_ImageY;
                    }
                }
                else if (hv_col1.D > RegionX[2] && hv_col1.D < RegionX[3] && hv_row1.D > RegionY[0] && hv_row1.D < RegionY[1])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        SingleCountX[i] = SingleCountX[i] + OffsetX[6] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[6] / hv_Scale_ImageY;
                    }
                }
                else if (hv_col1.D > RegionX[2] && hv_col1.D < RegionX[3] && hv_row1.D > RegionY[1] && hv_row1.D < RegionY[2])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        SingleCountX[i] = SingleCountX[i] + OffsetX[7] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[7] / hv_Scale_ImageY;
                    }
                }
                else if (hv_col1.D > RegionX[2] && hv_col1.D < RegionX[3] && hv_row1.D > RegionY[2] && hv_row1.D < RegionY[3])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        SingleCountX[i] = SingleCountX[i] + OffsetX[8] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[8] / hv_Scale_ImageY;
                    }
                }
                else if (hv_col1.D > RegionX[3] && hv_col1.D < RegionX[4] && hv_row1.D > RegionY[0] && hv_row1.D < RegionY[1])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        SingleCountX[i] = SingleCountX[i] + OffsetX[9] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[9] / hv_Scale_ImageY;
                    }
                }
                else if (hv_col1.D > RegionX[3] && hv_col1.D < RegionX[4] && hv_row1.D > RegionY[1] && hv_row1.D < RegionY[2])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        SingleCountX[i] = SingleCountX[i] + OffsetX[10] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[10] / hv_Scale_ImageY;
                    }
                }
                else if (hv_col1.D > RegionX[3] && hv_col1.D < RegionX[4] && hv_row1.D > RegionY[2] && hv_row1.D < RegionY[3])
                {
                    for (int i = 0; i < SingleCountX.Length; i++)
                    {
                        SingleCountX[i] = SingleCountX[i] + OffsetX[11] / hv_Scale_ImageX;
                        SingleCountY[i] = SingleCountY[i] + OffsetY[11] / hv_Scale_ImageY;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Guards the start of matching. Calibration data must exist, at least one template must be
        /// loaded, and no worker may be busy. The checks run in that order, so a missing
        /// calibration is reported even when templates are also missing. If all pass, only the
        /// IsMatchStart flag is raised; the matching itself is not done here.
        /// </summary>
        private void Match_Click(object sender, EventArgs e)
        {
            if (!bExistCaliData)
            {
                // Returns after the message, whatever button the user picks.
                myMsg.Show(MyLangConfig.FMain_CalDataErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                return;
            }
            if (ModelParamArray.Count == 0)
            {
                myMsg.Show(MyLangConfig.FMain__NoTem, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                Logger.Instance.WriteLog("------ThreadMain----没有模板无法进行匹配------", Logger.LogType.Information, null);
                return;
            }
            if (CheckThreadIsBusy())
            {
                return;
            }

            // Only this flag changes here, so any matching must be driven from wherever
            // IsMatchStart is read.
            IsMatchStart = true;



            Logger.Instance.WriteLog("------ThreadMain----匹配标志位置true------", Logger.LogType.Information, null);
        }

        //把内存中的图片字节流添加到模板文件中
        private bool AddStreamImage(byte[] ImageBytes)
        {
            // Appends one template image to the serialized ArrayList in ImageDataFile by reading
            // the whole list, adding the bytes at the end and writing the list back. The new
            // entry's position equals the list length before the call, which is the index
            // DelectedStreamImage expects later. Any exception, including a missing file
            // (FileMode.Open), returns false.
            try
            {
                ArrayList BytesList = new ArrayList();
                using (FileStream inFile = new FileStream(strPath + "ImageDataFile", FileMode.Open, FileAccess.Read))
                {
                    BinaryFormatter ImageFormatter = new BinaryFormatter();
                    // An existing but empty file is treated as an empty list rather than passed to
                    // Deserialize.
                    if (inFile.Length > 0)
                    {
                        BytesList = (ArrayList)ImageFormatter.Deserialize(inFile);
                    }
                    inFile.Flush();
                    inFile.Dispose();
                }

                BytesList.Add(ImageBytes);

                // OpenOrCreate does not truncate. Here the list written is one entry longer than
                // the one read, so the new content is never shorter than the old.
                using (FileStream outFile = new FileStream(strPath + "ImageDataFile", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    BinaryFormatter AddBytesFormatter = new BinaryFormatter();
                    AddBytesFormatter.Serialize(outFile, BytesList);
                    outFile.Flush();
                    outFile.Dispose();
                    BytesList.Clear();
                }

                // A forced collection follows on both the success and failure paths, to release
                // the byte arrays just handled.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                return true;
            }
            catch (Exception)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                return false;
            }
        }

        //删除图片文件中的对应模板的图片
        /// <summary>
        /// 删除图片文件中的对应模板的图片
        /// </summary>
        /// <param name="MoldelNum">要删除的模板下标</param>
        /// <returns></returns>
        private bool DelectedStreamImage(int MoldelNum)
        {

            // Removes the image at a template index from ImageDataFile by deserializing the list,
            // deleting that entry and rewriting the file from scratch. Entries after it move down
            // by one, matching a removal at the same index in the template list. An index outside
            // the list, an empty file or any I/O error returns false. In those cases the failure
            // happens before the rewrite, so the file is left as it was.
            try
            {
                BinaryFormatter RemoveImageFormatter = new BinaryFormatter();

                // The read stream is closed before the file is reopened for writing below.
                FileStream RemoveFile = new FileStream(strPath + "ImageDataFile", FileMode.OpenOrCreate, FileAccess.ReadWrite);
                ArrayList ImageStreamArray = (ArrayList)RemoveImageFormatter.Deserialize(RemoveFile);
                RemoveFile.Flush();
                RemoveFile.Dispose();

                // Throws for an index that is negative or at least the list count, and the catch
                // turns that into false.
                ImageStreamArray.RemoveAt(MoldelNum);

                // FileMode.Create truncates, so the shorter list replaces the old content
                // completely.
                using (FileStream FileStreamWrite = new FileStream(strPath + "ImageDataFile", FileMode.Create, FileAccess.Write))
                {
                    BinaryFormatter AddImageStreamFormatter = new BinaryFormatter();     //写入模板图像的缓存文件
                    AddImageStreamFormatter.Serialize(FileStreamWrite, ImageStreamArray);
                    FileStreamWrite.Flush();
                    FileStreamWrite.Dispose();
                }

                ImageStreamArray.Clear();

                GC.Collect();
                GC.WaitForPendingFinalizers();
                return true;
            }
            catch (Exception)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                return false;

            }
        }

        /// <summary>
        /// 打开模板存储文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadTemplate_Click(object sender, EventArgs e)
        {
            // Starts LoadTempDia on a separate thread and returns at once. A click while a load
            // thread is still alive is ignored, so at most one load runs at a time from this
            // button.
            try
            {
                if (LoadTemp != null && LoadTemp.IsAlive)
                {
                    return;
                }
                // STA apartment state is required for the OpenFileDialog that LoadTempDia may
                // show.
                LoadTemp = new Thread(LoadTempDia) { ApartmentState = ApartmentState.STA };
                LoadTemp.Start();
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
            }
        }


        /// <summary>
        /// 新建或另存为其他文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveTemplate_Click(object sender, EventArgs e)
        {
            // Starts SaveTempDia on its own STA thread and drops the click if a save thread is
            // still running. Unlike the load handler, this one has no exception handling.
            if (SaveTemp != null && SaveTemp.IsAlive)
            {
                return;
            }
            SaveTemp = new Thread(SaveTempDia) { ApartmentState = ApartmentState.STA };
            SaveTemp.Start();
        }

        /// <summary>
        /// 按键函数只是启动这个线程，防止在多线程中直接新建对话框
        /// </summary>
        public void LoadTempDia()
        {
            // Runs on the LoadTemp thread. Each entry of the chosen template file passes through
            // two stages. The first loop copies parameters and hands the raw image to the memory
            // receiver. The second loop fetches the image back, builds a cropped preview and
            // creates the matching models. Each exchange with the receiver uses SendMessage, then
            // waits up to 10 s on LoadModelOver and then resets it. A timeout or a failed model
            // creation returns at once. Entries handled before that point stay in ModelParamArray.
            OpenFileDialog OpenMatchModel = new OpenFileDialog();
            ArrayList ModelParamArrayIn=null;
            SerialModelParamIn InParam;
            SerialModelParamOut OutParam;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // A non-empty SaveDomainPath skips the dialog and is used directly as the file to
            // load.
            string TemplatePath = SaveDomainPath;
            if (SaveDomainPath == "")
            {
                OpenMatchModel.Filter = "(*.ymtpl)|*.ymtpl";
                OpenMatchModel.RestoreDirectory = true;
                OpenMatchModel.FilterIndex = 1;

                if (OpenMatchModel.ShowDialog() == DialogResult.OK)
                {
                    TemplatePath = OpenMatchModel.FileName;
                }
                else
                {
                    return;
                }
            }
            try
            {
                using (FileStream OpenFile = new FileStream(TemplatePath, FileMode.Open, FileAccess.Read))
                {
                    // TemplateBinder is given to the formatter to resolve the serialized types. A
                    // read or cast error shows the message and loads nothing.
                    BinaryFormatter OutParamFormatter = new BinaryFormatter { Binder = new TemplateBinder() };
                    ModelParamArrayIn = (ArrayList)(OutParamFormatter.Deserialize(OpenFile));
                    OpenFile.Flush();
                    OpenFile.Dispose();
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
                return;
            }
            // The combined total may not exceed 30 templates. Example: 25 already loaded plus 6 in
            // the file gives 31, which is rejected before anything changes.
            if (ModelParamArrayIn.Count + ModelParamArray.Count > 30)
            {
                myMsg.Show(MyLangConfig.FMain_NineTems, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                return;
            }


            /******st用以删除掉本地多余的图片集*******/
            if (ModelParamArray.Count == 0)
            {
                HOperatorSet.ClearAllShapeModels();

                ArrayList BytesList = new ArrayList();
                using (FileStream BytesFile = new FileStream(strPath + "ImageDataFile", FileMode.Create, FileAccess.Write))
                {
                    BinaryFormatter ImageFormatter = new BinaryFormatter();

                    ImageFormatter.Serialize(BytesFile, BytesList);
                    BytesFile.Flush();
                    BytesFile.Dispose();
                    BytesList.Clear();
                }

            }
            /******ed用以删除掉本地多余的图片集*******/

            OutParam = new SerialModelParamOut();
            // The count is captured here because the second loop uses it to find where the newly
            // added entries start.
            int ModelParamArrayInnum = ModelParamArrayIn.Count;
            for (int i = 0; i < ModelParamArrayIn.Count; i++)
            {

                InParam = new SerialModelParamIn();
                // Each entry must be a SerialModelParamOut, or the cast throws. This loop has no
                // exception handling.
                OutParam = (SerialModelParamOut)(ModelParamArrayIn[i]);
                InParam.MatchType = OutParam.MatchType;
                InParam.MatchMode = OutParam.MatchMode;
                InParam.MatchAllNums = OutParam.MatchAllNums;

                InParam.ImageProcessMode = OutParam.ImageProcessMode;
                InParam.Smooth = OutParam.Smooth;
                InParam.Contrast = OutParam.Contrast;
                InParam.OverlapWidth = OutParam.OverlapWidth;
                InParam.OverlapHeight = OutParam.OverlapHeight;
                InParam.OverlapAmbiguity = OutParam.OverlapAmbiguity;

                InParam.ModelNums = OutParam.ModelNums;
                InParam.IsChekSecondPos = OutParam.IsChekSecondPos;
                InParam.SecondPosMinGray = OutParam.SecondPosMinGray;
                InParam.SecondPosMaxGray = OutParam.SecondPosMaxGray;
                InParam.M_IntervalMatchNums = OutParam.M_IntervalMatchNums;

                InParam.LowCon = OutParam.LowCon;
                InParam.HighCon = OutParam.HighCon;
                InParam.MinL = OutParam.MinL; ;


                InParam.MatchScore = OutParam.MatchScore;
                InParam.MatchAngle = OutParam.MatchAngle;
                InParam.Greediness = OutParam.Greediness;

                InParam.ImageProcessMode2 = OutParam.ImageProcessMode2;
                InParam.Smooth2 = OutParam.Smooth2;
                InParam.Contrast2 = OutParam.Contrast2;
                InParam.OverlapWidth2 = OutParam.OverlapWidth2;
                InParam.OverlapHeight2 = OutParam.OverlapHeight2;
                InParam.OverlapAmbiguity2 = OutParam.OverlapAmbiguity2;

                InParam.LowCon2 = OutParam.LowCon2;
                InParam.HighCon2 = OutParam.HighCon2;
                InParam.MinL2 = OutParam.MinL2; ;

                InParam.MatchScore2 = OutParam.MatchScore2;
                InParam.MatchAngle2 = OutParam.MatchAngle2;
                InParam.Greediness2 = OutParam.Greediness2;

              
                InParam.M_IsMatchRegion = OutParam.M_IsMatchRegion;
                // Region grid fields are copied only when region matching is on. Otherwise they
                // keep the defaults of a new SerialModelParamIn.
                if (OutParam.M_IsMatchRegion)
                {
                    InParam.M_IsYCenter = OutParam.M_IsYCenter;
                    InParam.M_nOffsetX = OutParam.M_nOffsetX;
                    InParam.M_nOffsetY = OutParam.M_nOffsetY;
                    InParam.M_nIntervalX = OutParam.M_nIntervalX;
                    InParam.M_nIntervalY = OutParam.M_nIntervalY;
                    InParam.M_nRegWidth = OutParam.M_nRegWidth;
                    InParam.M_nRegHeight = OutParam.M_nRegHeight;
                    InParam.M_nRowNum = OutParam.M_nRowNum;
                    InParam.M_nColumnNum = OutParam.M_nColumnNum;
                }

                InParam.M_IsRouteMatch = OutParam.M_IsRouteMatch;
                // The route fields follow the same rule as the region fields: they are copied only
                // when route matching is enabled.
                if (OutParam.M_IsRouteMatch)
                {
                    InParam.M_IsAutoResult = OutParam.M_IsAutoResult;
                    InParam.M_ModelPos = OutParam.M_ModelPos;
                    InParam.M_RouteCutLineCX = OutParam.M_RouteCutLineCX;
                    InParam.M_RouteCutLineCY = OutParam.M_RouteCutLineCY;
                    InParam.M_RouteFCX = OutParam.M_RouteFCX;
                    InParam.M_RouteFCY = OutParam.M_RouteFCY;
                }

     
             
                InParam.ModelName = OutParam.ModelName;

                InParam.ImageWidth = OutParam.ImageWidth;
                InParam.ImageHeight = OutParam.ImageHeight;

                // The template image goes into the shared MemImage buffer. Its byte count travels
                // as the message parameter so the receiver knows how much to take.
                MemImage.Write(OutParam.ImageBytes, 0, OutParam.ImageBytes.Length);
                int len = OutParam.ImageBytes.Length;
                SendMessage(MemoryReceiveHandle, WM_AddLoadByte, len, FrmMainHandle);
                // Returning here leaves the entries already appended in ModelParamArray, and none
                // of them has a model built yet.
                if (!LoadModelOver.WaitOne(10000))
                {
                    myMsg.Show(MyLangConfig.FMain_ImageAddFileErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    return;
                }
                // The event is reset manually so the next wait blocks until the receiver signals
                // again.
                LoadModelOver.Reset();

                InParam.CounterPointsX = OutParam.CounterPointsX;
                InParam.CounterPointsY = OutParam.CounterPointsY;
                InParam.CounterPointsP = OutParam.CounterPointsP;
                InParam.MaxCarveNums = OutParam.MaxCarveNums;
                InParam.FTCount = OutParam.FTCount;
                InParam.FTPLength = OutParam.FTPLength;
                InParam.FTPointsX = OutParam.FTPointsX;
                InParam.FTPointsY = OutParam.FTPointsY;

                InParam.tplExcLen = OutParam.tplExcLen;
                InParam.InOuttplExcbyte = OutParam.InOuttplExcbyte;
                InParam.TattrLen = OutParam.TattrLen;
                InParam.InOut_Tattrbyte = OutParam.InOut_Tattrbyte;
                InParam.GroupLen = OutParam.GroupLen;
                InParam.InOut_Groupbyte = OutParam.InOut_Groupbyte;
                InParam.ho_ContoursAffinTrans = OutParam.ho_ContoursAffinTrans;
                InParam.ho_ModelRegions = OutParam.ho_ModelRegions;

                InParam.ShapeModelX = OutParam.ShapeModelX;
                InParam.ShapeModelY = OutParam.ShapeModelY;
                InParam.ShapeModelAngle = OutParam.ShapeModelAngle;

                InParam.Thickness = OutParam.Thickness;
                InParam.CamLight = OutParam.CamLight;
                InParam.CamExposure = OutParam.CamExposure;

                // InParam is appended only after the receiver has confirmed the image, so
                // ModelParamArray order matches the order images were handed over.
                ModelParamArray.Add(InParam);

            }
            ModelParamArrayIn.Clear();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // Visits only the entries added by this load. Example: 2 loaded before and 3 read from
            // the file gives Count 5, so i runs 2, 3, 4 and the messages carry 3, 4, 5, a 1-based
            // template number. Count already includes every new entry here, so the same single or
            // multi-template branch below is taken for all of them.
            for (int i = ModelParamArray.Count - ModelParamArrayInnum; i < ModelParamArray.Count; i++)
            {
                SerialModelParamIn TemParam = ((SerialModelParamIn)(ModelParamArray[i]));
                SendMessage(MemoryReceiveHandle, WM_SendLoadByte, i + 1, FrmMainHandle);
                if (!LoadModelOver.WaitOne(10000))
                {
                    myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    return;
                }
                LoadModelOver.Reset();

                // The buffer holds width * height bytes, one byte per pixel. This is the image the
                // receiver returns for the template number just sent.
                byte[] ImageBytes = new byte[TemParam.ImageWidth * TemParam.ImageHeight];

                MemImage.Read(ref ImageBytes, 0, ImageBytes.Length);

                HObject Ho_Image;
                MyImagePro.ByteToHImage(ImageBytes, TemParam.ImageWidth, TemParam.ImageHeight, out Ho_Image);

                //前端保存一份从后端获取的模板图，也可直接从图片文件夹重载得到
                ArrayList CounterPointsXArray = new ArrayList();
                ArrayList CounterPointsYArray = new ArrayList();
                // Contour points and FT points are merged, and X and Y are sorted separately. The
                // first and last elements then give the bounding box of all points. At least one
                // point must exist, or element 0 below does not exist. Both lists receive the same
                // number of items, so the X list's count also indexes the last Y value.
                for (int j = 0; j < TemParam.CounterPointsX.Length; j++)
                {
                    CounterPointsXArray.Add(TemParam.CounterPointsX[j]);
                    CounterPointsYArray.Add(TemParam.CounterPointsY[j]);
                }

                for (int j = 0; j < TemParam.FTPointsX.Length; j++)
                {
                    CounterPointsXArray.Add(TemParam.FTPointsX[j]);
                    CounterPointsYArray.Add(TemParam.FTPointsY[j]);
                }
                CounterPointsXArray.Sort();
                CounterPointsYArray.Sort();

                // The box is padded by 20 on each side. Example: X points {100, 250, 180} give
                // StartPointX 80 and EndPointX 270.
                double StartPointX = (double)CounterPointsXArray[0] - 20, StartPointY = (double)CounterPointsYArray[0] - 20;
                double EndPointX = (double)CounterPointsXArray[CounterPointsXArray.Count - 1] + 20, EndPointY = (double)CounterPointsYArray[CounterPointsXArray.Count - 1] + 20;

                HObject ho_Rectangle = new HObject(), ho_ImageReduced = new HObject(), ho_ImageCropPart = new HObject();
                ho_Rectangle.Dispose();
                // With clipping off, a rectangle reaching past the image border keeps its full
                // size. This is a global Halcon system setting, and it is not restored afterwards.
                HOperatorSet.SetSystem("clip_region", "false");
                // The domain rectangle adds another 50 around the 20-padded box. The crop below
                // then cuts exactly to the 20-padded box.
                HOperatorSet.GenRectangle1(out ho_Rectangle, (StartPointY - 50), (StartPointX - 50), (EndPointY + 50), (EndPointX + 50));
                ho_ImageReduced.Dispose();
                HOperatorSet.ReduceDomain(Ho_Image, ho_Rectangle, out ho_ImageReduced);

                ho_ImageCropPart.Dispose();
                HOperatorSet.CropRectangle1(ho_ImageReduced, out ho_ImageCropPart, StartPointY, StartPointX, EndPointY, EndPointX);

                // The crop is written to disk and read straight back. ModelImagesArray then holds
                // a preview decoded from the JPEG, not the in-memory crop.
                HOperatorSet.WriteImage(ho_ImageCropPart, "jpeg", 0, strPath + "Image1");

                ho_ImageCropPart.Dispose();
                ho_Rectangle.Dispose();

                CounterPointsXArray.Clear();
                CounterPointsYArray.Clear();
                HObject Ho_Image2 = new HObject();
                HOperatorSet.ReadImage(out Ho_Image2, strPath + "Image1");
                ModelImagesArray.Add(new HImage(Ho_Image2));
                Ho_Image2.Dispose();

                // Models are built from the full uncropped image, not from the preview. Ho_Image
                // and ho_ImageReduced are disposed only on the success path.
                if (CreatMatchModels(ref TemParam, Ho_Image))
                {
                    ListViewItem DataInfoItems = new ListViewItem(new string[] { (i + 1).ToString(), TemParam.ModelName });
                    // List view changes go through Invoke because this method runs off the UI
                    // thread.
                    listView1.Invoke((MethodInvoker)delegate { listView1.Items.Add(DataInfoItems); });
                    // With fewer than 10 templates, each model is drawn in the preview and the
                    // list view is hidden. With 10 or more, the list view is shown and the models
                    // are written to disk instead.
                    if (ModelParamArray.Count < 10)
                    {
                        DisplayModel2(TemParam, i, true);
                        AllReturnPreview();
                        listView1.Invoke((MethodInvoker)delegate { listView1.SendToBack(); listView1.Visible = false; });
                    }
                    else//多模板
                    {
                        int j = i;
                        // The ModelMatchArray entry at the same index is read as a ShapeMatch
                        // array, and its first ModelNums elements are written.
                        ShapeMatch[] ShapeModels = (ShapeMatch[])(ModelMatchArray[j]);
                        for (int z = 0; z < TemParam.ModelNums; z++)
                        {
                            if (TemParam.MatchType == 1)
                            {
                                // File names join the template and sub-model indices with no
                                // separator. For example, template 1 with sub-model 2 becomes
                                // Model12. MatchType 1 writes a shape model and 2 writes an NCC
                                // model; any other type writes nothing.
                                if (!ShapeModels[z].WriteShapeModel(strPath + "Template\\Model" + j.ToString() + z.ToString()))
                                {
                                    // A write failure only shows a message, and the loop goes on
                                    // to the next sub-model.
                                    myMsg.Show(MyLangConfig.FMain_SaveTemErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                }
                            }
                            else if (TemParam.MatchType == 2)
                            {
                                if (!ShapeModels[z].WriteNccModel(strPath + "Template\\Model" + j.ToString() + z.ToString()))
                                {
                                    myMsg.Show(MyLangConfig.FMain_SaveTemErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                }
                            }
                        }
                        listView1.BringToFront();
                        listView1.Visible = true;
                    }

                    Ho_Image.Dispose();
                    ho_ImageReduced.Dispose();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                }
                else
                {
                    // Stops the whole load. Templates after this one are not processed, and the
                    // completion message below is not sent.
                    myMsg.Show(MyLangConfig.FMain_CreateModelFailed, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    return;
                }
            }
            // Reached only when every new entry's model was built.
            SendMessage(MainIntPtr, YM_COMPLETEDEVENTS, YM_LOADTEMPLATE_COMPLETED, 0x18);


            // For more than 9 templates, the list view checkboxes are set from IsSelected, whose
            // indices match ModelParamArray.
            if (ModelParamArray.Count > 9)
            {
                for (int i = 0; i < ModelParamArray.Count; i++)
                {
                    if (IsSelected[i])
                    {
                        listView1.Items[i].Checked = true;
                    }
                    else
                    {
                        listView1.Items[i].Checked = false;
                    }
                }
            }

            // The full combined list, old and new templates, is written to ModelPath. The receiver
            // is then told to reread the match parameters.
            MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
            SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, (int)1, (int)1);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The thread aborts itself as its final step. Thread.Abort raises ThreadAbortException
            // in the current thread, so nothing may be placed after this call.
            if (LoadTemp != null) LoadTemp.Abort();
        }
    }
}
