/*
 * Moves template libraries between the running form and .vlib files, and opens the mosaic,
 * large-format match, template-edit and scanner-calibration windows. Saving copies the MConfig
 * settings and the chosen templates into a VisionLib, fetching each template image from the shared
 * MemImage block, and serializes the whole object with BinaryFormatter. Loading reverses this: it
 * deserializes a library, overwrites MConfig, pushes each image back through MemImage, appends the
 * templates to ModelParamArray, then reads each new image back, crops it around its contour and
 * ruler points and rebuilds its match models. Every image exchange pairs a SendMessage to
 * MemoryReceiveHandle with a wait of up to 10 seconds on LoadModelOver, followed by Reset. Both
 * library methods finish at an Err label that calls Abort on SaveLibTemp or LoadLibTemp when that
 * field is non-null.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using HalconDotNet;
using RenveBex;
using MvCamCtrl.NET;
using ShapeMatchTool;

namespace LargeFormatVisionProject
{
    public partial class FrmMain : Form
    {

        #region 模板库管理入参信息
        /// <summary>
        /// Builds a VisionLib from the current MConfig values and a subset of ModelParamArray, asks
        /// the user for a .vlib path and writes the object there. If there are no templates, or an
        /// image request times out, it shows a message and goes straight to Err.
        /// </summary>
        public void SaveLibTempDia()
        {
            // The global settings and the template list travel together in this one object, so
            // loading a library restores both.
            VisionLib ModLibPara = new VisionLib();
            ModLibPara.M_MatchType = MConfig.M_MatchType;
            ModLibPara.M_MatchMode = MConfig.M_MatchMode;
            ModLibPara.M_MatchAllNums = MConfig.M_MatchAllNums;

            ModLibPara.M_ImageProcessMode = MConfig.M_ImageProcessMode;
            ModLibPara.M_Smooth = MConfig.M_Smooth;
            ModLibPara.M_Contrast = MConfig.M_Contrast;
            ModLibPara.M_OverlapWidth = MConfig.M_OverlapWidth;
            ModLibPara.M_OverlapHeight = MConfig.M_OverlapHeight;
            ModLibPara.M_OverlapAmbiguity = MConfig.M_OverlapAmbiguity;
            // The VisionLib property has no M_ prefix here, unlike its MConfig source;
            // LoadLibTempDia maps it back the same way.
            ModLibPara.IsChekSecondPos = MConfig.M_IsChekSecondPos;
            ModLibPara.M_LowCon = MConfig.M_LowCon;
            ModLibPara.M_HighCon = MConfig.M_HighCon;
            ModLibPara.M_MinL = MConfig.M_MinL;
            ModLibPara.M_MatchScore = MConfig.M_MatchScore;
            ModLibPara.M_MatchAngle = MConfig.M_MatchAngle;
            ModLibPara.M_Greediness = MConfig.M_Greediness;

            //喷码参数
            ModLibPara.E_ProcessType = MConfig.E_ProcessType;
            ModLibPara.E_ThresholdLevel = MConfig.E_ThresholdLevel;
            ModLibPara.E_MinWidth = MConfig.E_MinWidth;
            ModLibPara.E_MaxWidth = MConfig.E_MaxWidth;
            ModLibPara.E_MinHeight = MConfig.E_MinHeight;
            ModLibPara.E_MaxHeight = MConfig.E_MaxHeight;
            ModLibPara.E_Smooth = MConfig.E_Smooth;
            ModLibPara.E_ScaleDistance = MConfig.E_ScaleDistance;
            ModLibPara.E_HoldAngle = MConfig.E_HoldAngle;
            ModLibPara.E_HoldInnerContour = MConfig.E_HoldInnerContour;
            ModLibPara.E_HoldOpenEdge = MConfig.E_HoldOpenEdge;
            ModLibPara.E_IsInvert = MConfig.E_IsInvert;

            ModLibPara.E_SubRegion = MConfig.E_SubRegion;
            ModLibPara.E_SubRectRow = MConfig.E_SubRectRow;
            ModLibPara.E_SubRectCol = MConfig.E_SubRectCol;
            ModLibPara.E_OCoperation = MConfig.E_OCoperation;
            ModLibPara.E_ScaleImg = MConfig.E_ScaleImg;
            ModLibPara.E_ScaleImgValue = MConfig.E_ScaleImgValue;
            ModLibPara.E_ScaleImgX = MConfig.E_ScaleImgX;
            ModLibPara.E_ScaleImgY = MConfig.E_ScaleImgY;

            ModLibPara.E_A_MinAngle = MConfig.E_A_MinAngle;
            ModLibPara.E_A_PointsBetween = MConfig.E_A_PointsBetween;
            ModLibPara.E_A_LineLimitDeg = MConfig.E_A_LineLimitDeg;
            ModLibPara.E_A_GapPointNum = MConfig.E_A_GapPointNum;
            ModLibPara.E_A_FitLinePointNum = MConfig.E_A_FitLinePointNum;
            ModLibPara.E_A_DivNum = MConfig.E_A_DivNum;

            //网格参数
            ModLibPara.C_GridOffsetX = MConfig.C_GridOffsetX;
            ModLibPara.C_GridOffsetY = MConfig.C_GridOffsetY;
            ModLibPara.C_GridWidth = MConfig.C_GridWidth;
            ModLibPara.C_GridHeight = MConfig.C_GridHeight;
            ModLibPara.C_GridRowNum = MConfig.C_GridRowNum;
            ModLibPara.C_GridColumnNum = MConfig.C_GridColumnNum;
            ModLibPara.C_areaWidth = MConfig.C_areaWidth;
            ModLibPara.C_areaHeight = MConfig.C_areaHeight;

            ModLibPara.C_GridSmooth = MConfig.C_GridSmooth;
            ModLibPara.C_GridContractLow = MConfig.C_GridContractLow;
            ModLibPara.C_GridContractHeigh = MConfig.C_GridContractHeigh;
            ModLibPara.C_GridLineMin1 = MConfig.C_GridLineMin1;
            ModLibPara.C_GridLineMin2 = MConfig.C_GridLineMin2;
            ModLibPara.C_GridLineMax = MConfig.C_GridLineMax;
            ModLibPara.C_nLineType = MConfig.C_nLineType;
            ModLibPara.C_Coordinate = MConfig.C_Coordinate;

            //其它选项
            ModLibPara.O_PicLight = MConfig.O_PicLight;
            ModLibPara.O_Thickness = MConfig.O_Thickness;
            ModLibPara.O_ColorR = MConfig.O_ColorR;
            ModLibPara.O_ColorG = MConfig.O_ColorG;
            ModLibPara.O_ColorB = MConfig.O_ColorB;
            ModLibPara.O_Unit = MConfig.O_Unit;
            ModLibPara.O_CameraType = MConfig.O_CameraType;
            ModLibPara.O_MachineType = MConfig.O_MachineType;

            //模板参数
            ModLibPara.ModelDataArray = null;
            try
            {
                if (ModelParamArray.Count == 0)
                {
                    myMsg.Show(MyLangConfig.FMain_NoTemParam, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    // Err aborts SaveLibTemp, so the user's only feedback on an empty template
                    // list is this message.
                    goto Err;
                }

                // InputModelCounts is a field, so it is cleared first; otherwise indices from an
                // earlier save would also be included.
                InputModelCounts.Clear();
                bool IsPreviewEx = false;
                bool IsSelectEx = false;

				// Reads IsSelected with the same index, so IsSelected must be at least as long as
				// IsPreview.
				for (int i = 0; i < IsPreview.Length; i++)
				{
					if (IsPreview[i])
					{
						IsPreviewEx = true;
					}
					if (IsSelected[i])
					{
                        IsSelectEx = true;
					}
				}
				// Selection rule: previewed templates win; with nothing previewed and nothing
				// selected, every template is taken; with nothing previewed but some selected, the
				// selected ones are taken. Example: IsPreview {F,T,F}, IsSelected {T,F,T} gives
				// only index 1.
				if (IsPreviewEx) //要显示的模板全部写进临时库模板
				{
					for (int i = 0; i < IsPreview.Length; i++)
					{
						if (IsPreview[i])
						{
							InputModelCounts.Add(i);
						}
					}
				}
                else if(!IsSelectEx)   //如果无显示，无选择，则全部加入
				{
					for (int i = 0; i < ModelParamArray.Count; i++) //要读入加载的模板
					{
						InputModelCounts.Add(i);
					}
				}
                else  //防呆，如果无显示有选择，则将选中的加载进来
                {
					for (int i = 0; i < IsSelected.Length; i++)
					{
						if (IsSelected[i])
						{
							InputModelCounts.Add(i);
						}
					}
                }

                // Holds only the SerialModelParamOut copies whose index is in InputModelCounts.
                ArrayList ModelParamLibArray = new ArrayList();

                // Walks every template, not only the chosen ones, so an image is requested and
                // read for each index before the InputModelCounts filter at the end of the loop.
                for (int i = 0; i < ModelParamArray.Count; i++) //要读入加载的模板
                {
                    // The Out type is the file form; it carries the raw image bytes, which the In
                    // form in ModelParamArray does not hold here.
                    SerialModelParamOut SerialModelParam = new SerialModelParamOut(); //要保存到文件的信息                    

                    // ModelParamArray is an untyped ArrayList, so the cast throws if any entry is
                    // not a SerialModelParamIn; the catch below would then show the exception
                    // text.
                    SerialModelParamIn TempSerialModelParam = (SerialModelParamIn)(ModelParamArray[i]);

                    SerialModelParam.MatchType = TempSerialModelParam.MatchType;
                    SerialModelParam.MatchMode = TempSerialModelParam.MatchMode;
                    SerialModelParam.MatchAllNums = TempSerialModelParam.MatchAllNums;
                    SerialModelParam.ImageProcessMode = TempSerialModelParam.ImageProcessMode;
                    SerialModelParam.Smooth = TempSerialModelParam.Smooth;
                    SerialModelParam.Contrast = TempSerialModelParam.Contrast;
                    SerialModelParam.OverlapWidth = TempSerialModelParam.OverlapWidth;
                    SerialModelParam.OverlapHeight = TempSerialModelParam.OverlapHeight;
                    SerialModelParam.OverlapAmbiguity = TempSerialModelParam.OverlapAmbiguity;
                    SerialModelParam.ModelNums = TempSerialModelParam.ModelNums;
                    SerialModelParam.IsChekSecondPos = TempSerialModelParam.IsChekSecondPos;
                    SerialModelParam.SecondPosMinGray = TempSerialModelParam.SecondPosMinGray;
                    SerialModelParam.SecondPosMaxGray = TempSerialModelParam.SecondPosMaxGray;
                    SerialModelParam.M_IntervalMatchNums = TempSerialModelParam.M_IntervalMatchNums;
                    SerialModelParam.LowCon = TempSerialModelParam.LowCon;
                    SerialModelParam.HighCon = TempSerialModelParam.HighCon;
                    SerialModelParam.MinL = TempSerialModelParam.MinL;
                    SerialModelParam.MatchScore = TempSerialModelParam.MatchScore;
                    SerialModelParam.MatchAngle = TempSerialModelParam.MatchAngle;
                    SerialModelParam.Greediness = TempSerialModelParam.Greediness;

                    SerialModelParam.ImageProcessMode2 = TempSerialModelParam.ImageProcessMode2;
                    SerialModelParam.Smooth2 = TempSerialModelParam.Smooth2;
                    SerialModelParam.Contrast2 = TempSerialModelParam.Contrast2;
                    SerialModelParam.OverlapWidth2 = TempSerialModelParam.OverlapWidth2;
                    SerialModelParam.OverlapHeight2 = TempSerialModelParam.OverlapHeight2;
                    SerialModelParam.OverlapAmbiguity2 = TempSerialModelParam.OverlapAmbiguity2;
                    SerialModelParam.LowCon2 = TempSerialModelParam.LowCon2;
                    SerialModelParam.HighCon2 = TempSerialModelParam.HighCon2;
                    SerialModelParam.MinL2 = TempSerialModelParam.MinL2;
                    SerialModelParam.MatchScore2 = TempSerialModelParam.MatchScore2;
                    SerialModelParam.MatchAngle2 = TempSerialModelParam.MatchAngle2;
                    SerialModelParam.Greediness2 = TempSerialModelParam.Greediness2;
                    SerialModelParam.ModelName = TempSerialModelParam.ModelName;
                    SerialModelParam.ImageWidth = TempSerialModelParam.ImageWidth;
                    SerialModelParam.ImageHeight = TempSerialModelParam.ImageHeight;

                    //发送写图像操作信息
                    SendMessage(MemoryReceiveHandle, WM_SendLoadByte, i + 1, FrmMainHandle);

                    //等待写图像操作完成信号
                    if (LoadModelOver.WaitOne(10000) != true)
                    {
                        // The message handler is expected to put template i+1 (1-based) into
                        // MemImage and then signal LoadModelOver; 10 seconds without the signal
                        // ends the whole save.
                        myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        goto Err;
                    }
                    // Reset re-arms the event so the next template's wait does not succeed at once
                    // on this template's signal.
                    LoadModelOver.Reset();

                    //从内存读取图像信息
                    byte[] ImageBytes = new byte[SerialModelParam.ImageWidth * SerialModelParam.ImageHeight]; //图像字节数组
                    // One byte per pixel is assumed: a 640 x 480 template reads 307200 bytes from
                    // the start of MemImage.
                    MemImage.Read(ref ImageBytes, 0, ImageBytes.Length);
                    SerialModelParam.ImageBytes = ImageBytes;

                    //轮廓点线 ISerialable
                    SerialModelParam.CounterPointsX = TempSerialModelParam.CounterPointsX;
                    SerialModelParam.CounterPointsY = TempSerialModelParam.CounterPointsY;
                    SerialModelParam.CounterPointsP = TempSerialModelParam.CounterPointsP;
                    SerialModelParam.MaxCarveNums = TempSerialModelParam.MaxCarveNums;

                    //标尺线集合 ISerialable
                    SerialModelParam.FTCount = TempSerialModelParam.FTCount;
                    SerialModelParam.FTPLength = TempSerialModelParam.FTPLength;
                    SerialModelParam.FTPointsX = TempSerialModelParam.FTPointsX;
                    SerialModelParam.FTPointsY = TempSerialModelParam.FTPointsY;

                    SerialModelParam.tplExcLen = TempSerialModelParam.tplExcLen;
                    SerialModelParam.InOuttplExcbyte = TempSerialModelParam.InOuttplExcbyte;
                    SerialModelParam.TattrLen = TempSerialModelParam.TattrLen;
                    SerialModelParam.InOut_Tattrbyte = TempSerialModelParam.InOut_Tattrbyte;
                    SerialModelParam.GroupLen = TempSerialModelParam.GroupLen;
                    SerialModelParam.InOut_Groupbyte = TempSerialModelParam.InOut_Groupbyte;
                    SerialModelParam.ho_ContoursAffinTrans = TempSerialModelParam.ho_ContoursAffinTrans;

                    SerialModelParam.ho_ModelRegions = TempSerialModelParam.ho_ModelRegions;

                    SerialModelParam.ShapeModelX = TempSerialModelParam.ShapeModelX;
                    SerialModelParam.ShapeModelY = TempSerialModelParam.ShapeModelY;
                    SerialModelParam.ShapeModelAngle = TempSerialModelParam.ShapeModelAngle;

                    SerialModelParam.Thickness = TempSerialModelParam.Thickness;
                    SerialModelParam.CamLight = TempSerialModelParam.CamLight;
                    SerialModelParam.CamExposure = TempSerialModelParam.CamExposure;

                    // The image was fetched anyway; only here is the template kept or dropped.
                    if (InputModelCounts.Contains(i))
                    {
                        ModelParamLibArray.Add(SerialModelParam);
                    }

                    //尝试处理垃圾
                    GC.Collect();
                    // Runs after every template to release the large byte arrays and any wrappers
                    // with finalizers before the next image is read.
                    GC.WaitForPendingFinalizers();
                }

                //将模板参数存入对象
                ModLibPara.ModelDataArray = ModelParamLibArray;

                // The dialog opens only after all images have been gathered; cancelling it
                // discards that work without writing anything.
                SaveFileDialog DiaG = new SaveFileDialog();
                DiaG.Filter = "(*.vlib)|*.vlib";
                // strPath is used as a directory prefix, so it is expected to end with a path
                // separator.
                DiaG.InitialDirectory = strPath + "Config";

                if (DiaG.ShowDialog() == DialogResult.OK)
                {
                    // OpenOrCreate opens an existing file without truncating it first.
                    using (FileStream Fstream = new FileStream(DiaG.FileName, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        // The whole VisionLib graph, including the ArrayList of
                        // SerialModelParamOut, is written, so every type in it must be
                        // serializable.
                        BinaryFormatter Bformatter = new BinaryFormatter();
                        Bformatter.Serialize(Fstream, ModLibPara);
                        Fstream.Flush();
                        Fstream.Dispose();
                    }
                    // ModLibPara.ModelDataArray refers to this same list, so the Clear on the next
                    // line acts on the list that has just been emptied.
                    ModelParamLibArray.Clear();

                    ModLibPara.ModelDataArray.Clear();
                    GC.Collect();

                    //答复保存数据成功
                    IntPtr ptr = Marshal.StringToHGlobalUni(DiaG.FileName);
                    // Passes an unmanaged UTF-16 copy of the chosen path to the VisionLibHandle
                    // window with LIB_SaveData and a value of 1.
                    SendMessage(VisionLibHandle, LIB_SaveData, 1, ptr);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast or a serialization error, ends up here,
                // and execution then continues to Err.
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
            }

        // Reached on every path: success, cancel, the empty-list and timeout jumps, and after the
        // catch.
        Err:
            if (SaveLibTemp != null)
            {
                SaveLibTemp.Abort();
            }
        }
        #endregion


        #region 模板库管理出参信息        
        /// <summary>
        /// Loads the .vlib at myLibApplyPath, overwrites MConfig with its settings, appends its
        /// templates to ModelParamArray and builds match models, list rows and previews for each
        /// new one. Templates are added, not replaced, subject to a total limit of 30.
        /// </summary>
        public void LoadLibTempDia()
        {
            // With no path set, LoadLibTemp is aborted when non-null; there is no return here, so
            // the code below still runs.
            if (myLibApplyPath == null)
            {
                if (LoadLibTemp != null)
                {
                    LoadLibTemp.Abort();
                }
            }


            //入库结果载入到模板库
            //处理所有垃圾
            VisionLib ModLibPara = null;
            // Receives ModLibPara.ModelDataArray after deserialization, so the two names refer to
            // one list.
            ArrayList ModelParamLibArray = null;

            // Forces a collection before deserializing so the memory held by earlier libraries is
            // released first.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            //读取模板库信息
            try
            {
                using (FileStream FLibStream = new FileStream(myLibApplyPath, FileMode.Open, FileAccess.Read))
                {
                    // TemplateBinder is set as the formatter's Binder, so it decides which type
                    // each serialized type name resolves to.
                    BinaryFormatter BLibformatter = new BinaryFormatter { Binder = new TemplateBinder() };
                    // The cast throws if the file holds some other root type; the catch below
                    // handles that like a read failure.
                    ModLibPara = (VisionLib)BLibformatter.Deserialize(FLibStream);
                    FLibStream.Flush();
                    FLibStream.Dispose();
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
                // On a read failure nothing in MConfig or ModelParamArray has been touched yet.
                goto Err;
            }

            //将模板库信息加载进来
            MConfig.M_MatchType = ModLibPara.M_MatchType;
            // From here the library's settings replace the current MConfig values one by one,
            // before the template limit is checked, so a library rejected below still changes
            // these settings.
            MConfig.M_MatchMode = ModLibPara.M_MatchMode;
            MConfig.M_MatchAllNums = ModLibPara.M_MatchAllNums;
            MConfig.M_ImageProcessMode = ModLibPara.M_ImageProcessMode;
            MConfig.M_Smooth = ModLibPara.M_Smooth;
            MConfig.M_Contrast = ModLibPara.M_Contrast;
            MConfig.M_OverlapWidth = ModLibPara.M_OverlapWidth;
            MConfig.M_OverlapHeight = ModLibPara.M_OverlapHeight;
            MConfig.M_OverlapAmbiguity = ModLibPara.M_OverlapAmbiguity;
            // Maps back the property that SaveLibTempDia wrote without the M_ prefix.
            MConfig.M_IsChekSecondPos = ModLibPara.IsChekSecondPos;
            MConfig.M_LowCon = ModLibPara.M_LowCon;
            MConfig.M_HighCon = ModLibPara.M_HighCon;
            MConfig.M_MinL = ModLibPara.M_MinL;
            MConfig.M_MatchScore = ModLibPara.M_MatchScore;
            MConfig.M_MatchAngle = ModLibPara.M_MatchAngle;
            MConfig.M_Greediness = ModLibPara.M_Greediness;

            //喷码参数
            MConfig.E_ProcessType = ModLibPara.E_ProcessType;
            MConfig.E_ThresholdLevel = ModLibPara.E_ThresholdLevel;
            MConfig.E_MinWidth = ModLibPara.E_MinWidth;
            MConfig.E_MaxWidth = ModLibPara.E_MaxWidth;
            MConfig.E_MinHeight = ModLibPara.E_MinHeight;
            MConfig.E_MaxHeight = ModLibPara.E_MaxHeight;
            MConfig.E_Smooth = ModLibPara.E_Smooth;
            MConfig.E_ScaleDistance = ModLibPara.E_ScaleDistance;
            MConfig.E_HoldAngle = ModLibPara.E_HoldAngle;
            MConfig.E_HoldInnerContour = ModLibPara.E_HoldInnerContour;
            MConfig.E_HoldOpenEdge = ModLibPara.E_HoldOpenEdge;
            MConfig.E_IsInvert = ModLibPara.E_IsInvert;

            MConfig.E_SubRegion = ModLibPara.E_SubRegion;
            MConfig.E_SubRectRow = ModLibPara.E_SubRectRow;
            MConfig.E_SubRectCol = ModLibPara.E_SubRectCol;
            MConfig.E_OCoperation = ModLibPara.E_OCoperation;
            MConfig.E_ScaleImg = ModLibPara.E_ScaleImg;
            MConfig.E_ScaleImgValue = ModLibPara.E_ScaleImgValue;
            MConfig.E_ScaleImgX = ModLibPara.E_ScaleImgX;
            MConfig.E_ScaleImgY = ModLibPara.E_ScaleImgY;

            MConfig.E_A_MinAngle = ModLibPara.E_A_MinAngle;
            MConfig.E_A_PointsBetween = ModLibPara.E_A_PointsBetween;
            MConfig.E_A_LineLimitDeg = ModLibPara.E_A_LineLimitDeg;
            MConfig.E_A_GapPointNum = ModLibPara.E_A_GapPointNum;
            MConfig.E_A_FitLinePointNum = ModLibPara.E_A_FitLinePointNum;
            MConfig.E_A_DivNum = ModLibPara.E_A_DivNum;

            //网格参数
            MConfig.C_GridOffsetX = ModLibPara.C_GridOffsetX;
            MConfig.C_GridOffsetY = ModLibPara.C_GridOffsetY;
            MConfig.C_GridWidth = ModLibPara.C_GridWidth;
            MConfig.C_GridHeight = ModLibPara.C_GridHeight;
            MConfig.C_GridRowNum = ModLibPara.C_GridRowNum;
            MConfig.C_GridColumnNum = ModLibPara.C_GridColumnNum;
            MConfig.C_areaWidth = ModLibPara.C_areaWidth;
            MConfig.C_areaHeight = ModLibPara.C_areaHeight;

            MConfig.C_GridSmooth = ModLibPara.C_GridSmooth;
            MConfig.C_GridContractLow = ModLibPara.C_GridContractLow;
            MConfig.C_GridContractHeigh = ModLibPara.C_GridContractHeigh;
            MConfig.C_GridLineMin1 = ModLibPara.C_GridLineMin1;
            MConfig.C_GridLineMin2 = ModLibPara.C_GridLineMin2;
            MConfig.C_GridLineMax = ModLibPara.C_GridLineMax;
            MConfig.C_nLineType = ModLibPara.C_nLineType;
            MConfig.C_Coordinate = ModLibPara.C_Coordinate;

            MConfig.O_PicLight = ModLibPara.O_PicLight;
            MConfig.O_Thickness = ModLibPara.O_Thickness;
            MConfig.O_ColorR = ModLibPara.O_ColorR;
            MConfig.O_ColorG = ModLibPara.O_ColorG;
            MConfig.O_ColorB = ModLibPara.O_ColorB;
            MConfig.O_Unit = ModLibPara.O_Unit;
            MConfig.O_MachineType = ModLibPara.O_MachineType;
            MConfig.O_CameraType = ModLibPara.O_CameraType;

            // The list now holds SerialModelParamOut objects; the casts in the loop below throw if
            // an entry has any other type.
            ModelParamLibArray = ModLibPara.ModelDataArray;

            //判断模板数是否超过上限，否则清空集合
            if ((ModelParamLibArray.Count + ModelParamArray.Count) > 30)
            {
                // Example: 25 existing plus 6 from the library makes 31 and is refused; 24 plus 6
                // makes 30 and is accepted.
                myMsg.Show(MyLangConfig.FMain_NineTems, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                // Returns directly, so the Err block is skipped and LoadLibTemp is not aborted on
                // this path.
                return;
            }
            else
            {
                // Only when the form holds no templates are all HALCON shape models cleared and
                // the image data file reset; with existing templates both are kept and the library
                // is appended.
                if (ModelParamArray.Count == 0)
                {
                    HOperatorSet.ClearAllShapeModels();

                    //清空图像集合->ImageDataFile
                    ArrayList ModelImagesArray = new ArrayList();
                    // FileMode.Create truncates ImageDataFile and stores an empty ArrayList in it,
                    // so any images saved there earlier are dropped.
                    using (FileStream fsTPLParam = new FileStream(strPath + "ImageDataFile", FileMode.Create, FileAccess.Write))
                    {
                        BinaryFormatter bfTPLFormatter = new BinaryFormatter();
                        bfTPLFormatter.Serialize(fsTPLParam, ModelImagesArray);
                        fsTPLParam.Flush();
                        fsTPLParam.Dispose();
                        ModelImagesArray.Clear();
                    }
                }
            }

            // Only a holder; it is reassigned to each library entry inside the loop.
            SerialModelParamOut TempSerialModelParamOut = new SerialModelParamOut();

            // Captured before the loop appends anything, so the model-building loop below can
            // locate the new entries at the end of ModelParamArray.
            int ILibCounts = ModelParamLibArray.Count;
            for (int i = 0; i < ModelParamLibArray.Count; i++)
            {
                // The In form keeps the parameters but not the image bytes; the image goes through
                // MemImage instead.
                SerialModelParamIn SerialModelParam = new SerialModelParamIn(); //要保存到文件的信息  
                TempSerialModelParamOut = (SerialModelParamOut)(ModelParamLibArray[i]);

                SerialModelParam.MatchType = TempSerialModelParamOut.MatchType;
                SerialModelParam.MatchMode = TempSerialModelParamOut.MatchMode;
                SerialModelParam.MatchAllNums = TempSerialModelParamOut.MatchAllNums;
                SerialModelParam.ImageProcessMode = TempSerialModelParamOut.ImageProcessMode;
                SerialModelParam.Smooth = TempSerialModelParamOut.Smooth;
                SerialModelParam.Contrast = TempSerialModelParamOut.Contrast;
                SerialModelParam.OverlapWidth = TempSerialModelParamOut.OverlapWidth;
                SerialModelParam.OverlapHeight = TempSerialModelParamOut.OverlapHeight;
                SerialModelParam.OverlapAmbiguity = TempSerialModelParamOut.OverlapAmbiguity;
                SerialModelParam.ModelNums = TempSerialModelParamOut.ModelNums;
                SerialModelParam.IsChekSecondPos = TempSerialModelParamOut.IsChekSecondPos;
                SerialModelParam.SecondPosMinGray = TempSerialModelParamOut.SecondPosMinGray;
                SerialModelParam.SecondPosMaxGray = TempSerialModelParamOut.SecondPosMaxGray;
                SerialModelParam.M_IntervalMatchNums = TempSerialModelParamOut.M_IntervalMatchNums;
                SerialModelParam.LowCon = TempSerialModelParamOut.LowCon;
                SerialModelParam.HighCon = TempSerialModelParamOut.HighCon;
                SerialModelParam.MinL = TempSerialModelParamOut.MinL;
                SerialModelParam.MatchScore = TempSerialModelParamOut.MatchScore;
                SerialModelParam.MatchAngle = TempSerialModelParamOut.MatchAngle;
                SerialModelParam.Greediness = TempSerialModelParamOut.Greediness;

                SerialModelParam.ImageProcessMode2 = TempSerialModelParamOut.ImageProcessMode2;
                SerialModelParam.Smooth2 = TempSerialModelParamOut.Smooth2;
                SerialModelParam.Contrast2 = TempSerialModelParamOut.Contrast2;
                SerialModelParam.OverlapWidth2 = TempSerialModelParamOut.OverlapWidth2;
                SerialModelParam.OverlapHeight2 = TempSerialModelParamOut.OverlapHeight2;
                SerialModelParam.OverlapAmbiguity2 = TempSerialModelParamOut.OverlapAmbiguity2;
                SerialModelParam.LowCon2 = TempSerialModelParamOut.LowCon2;
                SerialModelParam.HighCon2 = TempSerialModelParamOut.HighCon2;
                SerialModelParam.MinL2 = TempSerialModelParamOut.MinL2;
                SerialModelParam.MatchScore2 = TempSerialModelParamOut.MatchScore2;
                SerialModelParam.MatchAngle2 = TempSerialModelParamOut.MatchAngle2;
                SerialModelParam.Greediness2 = TempSerialModelParamOut.Greediness2;
                SerialModelParam.ModelName = TempSerialModelParamOut.ModelName;
                SerialModelParam.ImageWidth = TempSerialModelParamOut.ImageWidth;
                SerialModelParam.ImageHeight = TempSerialModelParamOut.ImageHeight;

                // The byte count is sent as the message argument, so the receiver knows how much
                // of MemImage to take.
                int iSendNums = TempSerialModelParamOut.ImageBytes.Length;

                // The direction is the reverse of the save path: the bytes are written into
                // MemImage first and only then is the handler told about them.
                MemImage.Write(TempSerialModelParamOut.ImageBytes, 0, TempSerialModelParamOut.ImageBytes.Length);

                //发送写图像操作信息
                SendMessage(MemoryReceiveHandle, WM_AddLoadByte, iSendNums, FrmMainHandle);

                //等待写图像操作完成信号
                if (LoadModelOver.WaitOne(10000) != true)
                {
                    // A timeout stops the load, but the entries appended in earlier iterations
                    // stay in ModelParamArray.
                    myMsg.Show(MyLangConfig.FMain_ImageAddFileErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    goto Err;
                }
                // Re-arms the event for the next image, as on the save path.
                LoadModelOver.Reset();

                //轮廓点线 ISerialable
                SerialModelParam.CounterPointsX = TempSerialModelParamOut.CounterPointsX;
                SerialModelParam.CounterPointsY = TempSerialModelParamOut.CounterPointsY;
                SerialModelParam.CounterPointsP = TempSerialModelParamOut.CounterPointsP;
                SerialModelParam.MaxCarveNums = TempSerialModelParamOut.MaxCarveNums;

                //标尺线集合 ISerialable
                SerialModelParam.FTCount = TempSerialModelParamOut.FTCount;
                SerialModelParam.FTPLength = TempSerialModelParamOut.FTPLength;
                SerialModelParam.FTPointsX = TempSerialModelParamOut.FTPointsX;
                SerialModelParam.FTPointsY = TempSerialModelParamOut.FTPointsY;

                SerialModelParam.tplExcLen = TempSerialModelParamOut.tplExcLen;
                SerialModelParam.InOuttplExcbyte = TempSerialModelParamOut.InOuttplExcbyte;
                SerialModelParam.TattrLen = TempSerialModelParamOut.TattrLen;
                SerialModelParam.InOut_Tattrbyte = TempSerialModelParamOut.InOut_Tattrbyte;
                SerialModelParam.GroupLen = TempSerialModelParamOut.GroupLen;
                SerialModelParam.InOut_Groupbyte = TempSerialModelParamOut.InOut_Groupbyte;
                SerialModelParam.ho_ContoursAffinTrans = TempSerialModelParamOut.ho_ContoursAffinTrans;

                SerialModelParam.ho_ModelRegions = TempSerialModelParamOut.ho_ModelRegions;

                SerialModelParam.ShapeModelX = TempSerialModelParamOut.ShapeModelX;
                SerialModelParam.ShapeModelY = TempSerialModelParamOut.ShapeModelY;
                SerialModelParam.ShapeModelAngle = TempSerialModelParamOut.ShapeModelAngle;

                SerialModelParam.Thickness = TempSerialModelParamOut.Thickness;
                SerialModelParam.CamLight = TempSerialModelParamOut.CamLight;
                SerialModelParam.CamExposure = TempSerialModelParamOut.CamExposure;

                // Appending here gives each library template the index ModelParamArray.Count - 1
                // at that point, which the next loop relies on.
                ModelParamArray.Add(SerialModelParam);
            }

            // Clears the deserialized list and ModLibPara.ModelDataArray with it, as they are the
            // same object.
            ModelParamLibArray.Clear();
            //尝试处理垃圾
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // Visits only the entries just added. Example: 4 existing plus 3 loaded gives a Count
            // of 7 and i = 4, 5, 6, and the handler is asked for the images at 1-based indices 5,
            // 6, 7.
            for (int i = ModelParamArray.Count - ILibCounts; i < ModelParamArray.Count; i++)
            {
                //得到模板数据对象
                SerialModelParamIn TempSerialModelParam = (SerialModelParamIn)(ModelParamArray[i]);

                //发送信息
                SendMessage(MemoryReceiveHandle, WM_SendLoadByte, i + 1, FrmMainHandle);

                //等待写图像操作完成信号
                if (LoadModelOver.WaitOne(10000) != true)
                {
                    myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    goto Err;
                }
                LoadModelOver.Reset();

                //从内存读取图像信息
                byte[] ImageBytes = new byte[TempSerialModelParam.ImageWidth * TempSerialModelParam.ImageHeight];  //图像字节数组
                // Reads back the image for index i+1 as width x height bytes, the same
                // one-byte-per-pixel layout as on the save path.
                MemImage.Read(ref ImageBytes, 0, ImageBytes.Length);
                HObject tempImage;
                // Builds a HALCON image from the raw bytes; tempImage is disposed once the cropped
                // copy has been made.
                MyImagePro.ByteToHImage(ImageBytes, TempSerialModelParam.ImageWidth, TempSerialModelParam.ImageHeight, out tempImage);
                
                // Contour and ruler points are pooled so the crop box covers both.
                ArrayList CounterPointsX = new ArrayList();
                ArrayList CounterPointsY = new ArrayList();

                // Indexes CounterPointsY with the X loop counter, so both contour arrays must be
                // the same length; the same holds for the FTPoints arrays below.
                for (int jx = 0; jx < TempSerialModelParam.CounterPointsX.Length; jx++)
                {
                    CounterPointsX.Add(TempSerialModelParam.CounterPointsX[jx]);
                    CounterPointsY.Add(TempSerialModelParam.CounterPointsY[jx]);
                }

                for (int jx = 0; jx < TempSerialModelParam.FTPointsX.Length; jx++)
                {
                    CounterPointsX.Add(TempSerialModelParam.FTPointsX[jx]);
                    CounterPointsY.Add(TempSerialModelParam.FTPointsY[jx]);
                }
                // X and Y are sorted independently, so index 0 and the last index give each axis's
                // minimum and maximum, not matching point pairs.
                CounterPointsX.Sort();
                CounterPointsY.Sort();

                // The casts to double require the stored points to be doubles. Example: X from 100
                // to 300 gives xMin 80 and xMax 320, a 20-pixel margin.
                double xMin = (double)CounterPointsX[0] - 20;
                double yMin = (double)CounterPointsY[0] - 20;
                double xMax = (double)CounterPointsX[CounterPointsX.Count - 1] + 20;
                // Uses the X list's count for the Y list; both lists always receive the same
                // number of items, so the last index matches.
                double yMax = (double)CounterPointsY[CounterPointsX.Count - 1] + 20;
                HObject Region = new HObject();
                HObject ImageReduced = new HObject();
                HObject ImageReduced_Part = new HObject();

                Region.Dispose();
                // GenRectangle1 takes row then column, so the Y values come first; the region
                // extends 50 further, 70 beyond the points.
                HOperatorSet.GenRectangle1(out Region, (HTuple)yMin - 50, (HTuple)xMin - 50,
                                       (HTuple)yMax + 50, (HTuple)xMax + 50);

                ImageReduced.Dispose();
                // ImageReduced keeps the full image size but limits its domain to that wider
                // rectangle, and it is this image that goes to CreatMatchModels.
                HOperatorSet.ReduceDomain(tempImage, Region, out ImageReduced);

                ImageReduced_Part.Dispose();
                // Crops to the inner 20-pixel box. Example: rows 80 to 320 and columns 80 to 320
                // give a part of about 241 x 241 pixels.
                HOperatorSet.CropRectangle1(ImageReduced, out ImageReduced_Part, (HTuple)yMin, (HTuple)xMin,
                                             (HTuple)yMax, (HTuple)xMax);

                // The fixed file name Image1 is overwritten on each iteration; the crop is written
                // as JPEG and read back just below.
                HOperatorSet.WriteImage(ImageReduced_Part, "jpeg", 0, strPath + "Image1");

                // ImageReduced is left alive here because model creation still needs it.
                tempImage.Dispose();
                ImageReduced_Part.Dispose();
                Region.Dispose();

                CounterPointsX.Clear();
                CounterPointsY.Clear();

                //读取匹配区域
                HObject mytempImage;
                HOperatorSet.ReadImage(out mytempImage, (HTuple)(strPath + "Image1"));
                // The stored image is the one read back from the JPEG file, not the in-memory
                // crop.
                ModelImagesArray.Add(new HImage(mytempImage));
                mytempImage.Dispose();

                // The template is passed by ref, so CreatMatchModels can change it inside the
                // method.
                if (CreatMatchModels(ref TempSerialModelParam, ImageReduced) == true)
                {

                    //创建显示行
                    ListViewItem lvi = new ListViewItem(new string[] { (i + 1).ToString(), TempSerialModelParam.ModelName });
                    // The first column is the 1-based template number, matching the index sent to
                    // the memory handler.
                    listView1.Items.Add(lvi);

                    //创建之后马上预览(从内存进行预览)
                    if (ModelParamArray.Count < 10)
                    {
                        // With fewer than 10 templates in total, the new template is previewed at
                        // once and the list view is hidden behind the display.
                        DisplayModel2(TempSerialModelParam, i, true);

                        AllReturnPreview();
                        listView1.SendToBack();
                        listView1.Visible = false;
                    }
                    else
                    {
                        // From 10 templates on, there is no preview; instead each sub-model is
                        // written to disk and the list view is shown.
                        int tempi = i;
                        // ModelMatchArray holds one ShapeMatch array per template, with ModelNums
                        // entries.
                        ShapeMatch[] TempShapeMatchTool = (ShapeMatch[])ModelMatchArray[tempi];

                        for (int mi = 0; mi < TempSerialModelParam.ModelNums; mi++)
                        {
                            if (TempSerialModelParam.MatchType == 1)
                            {
                                // MatchType 1 writes a shape model and MatchType 2 an NCC model;
                                // any other type writes nothing. The file name joins the two
                                // indices: template 3, sub-model 0 gives Template\Model30.
                                if (!TempShapeMatchTool[mi].WriteShapeModel(strPath + "Template\\Model" + tempi.ToString() + mi.ToString()))
                                {
                                    // A failed write is only reported; the loop goes on with the
                                    // next sub-model.
                                    myMsg.Show(MyLangConfig.FMain_SaveTemErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                }
                            }
                            else if (TempSerialModelParam.MatchType == 2)
                            {
                                if (!TempShapeMatchTool[mi].WriteNccModel(strPath + "Template\\Model" + tempi.ToString() + mi.ToString()))
                                {
                                    myMsg.Show(MyLangConfig.FMain_SaveTemErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                }
                            }
                        }

                        // This pairs with the hidden state set in the preview branch above.
                        listView1.BringToFront();
                        listView1.Visible = true;
                    }
                    // Disposed only on success; the failure branch jumps to Err without disposing
                    // it.
                    ImageReduced.Dispose();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                else //创建模板失败
                {
                    myMsg.Show(MyLangConfig.FMain_CreateModelFailed, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    // Stops at the first failure, so later templates in the library get no models
                    // or list rows while remaining in ModelParamArray.
                    goto Err;
                }
            }

            //触发载入模板完成信号
            SendMessage(MainIntPtr, YM_COMPLETEDEVENTS, YM_LOADTEMPLATE_COMPLETED, 24);

            // Same threshold as the preview check above: from 10 templates on, the list view is in
            // use, so its checkboxes are synced with IsSelected.
            if (ModelParamArray.Count > 9)
            {
                for (int i = 0; i < ModelParamArray.Count; i++)
                {
                    if (IsSelected[i])
                    {
                        // Assumes listView1 has one row per template and IsSelected one entry per
                        // template, in the same order as ModelParamArray.
                        listView1.Items[i].Checked = true;
                    }
                    else
                    {
                        listView1.Items[i].Checked = false;
                    }
                }
            }

            //保存模板
            MyImagePro.WriteModelParam(ModelPath, ModelParamArray);

            // The merged template list was just written to ModelPath; this message then asks
            // MemoryReceiveHandle to save the match parameters.
            SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);  //发送消息，要求保存匹配参数
            // Tells the VisionLibHandle window that loading finished, passing this form's handle.
            SendMessage(VisionLibHandle, LIB_LoadData, 1, this.Handle);

            GC.Collect();
            GC.WaitForPendingFinalizers();

        // Reached after success, a read failure, an image timeout or a failed model creation, but
        // not after the template-limit return.
        Err:
            if (LoadLibTemp != null)
            {
                LoadLibTemp.Abort();
            }
        }
        #endregion

        #region 拼图界面调用
        /// <summary>
        /// While a mosaic window exists, a click only restores it and brings it forward. Otherwise
        /// OpenMosaic runs through Task.Run on a thread-pool thread, so the modal dialog does not
        /// block this handler, and any exception it throws surfaces at the await and is shown.
        /// </summary>
        private async void Mosaic_Click(object sender, EventArgs e)
        {
            if (MyMosaic != null)
            {
                MyMosaic.WindowState = FormWindowState.Normal;
                MyMosaic.BringToFront();
            }
            else
            {
                try
                {
                    await Task.Run(() =>
                    {
                        OpenMosaic();
                    });
                }
                catch (Exception ex)
                {
                    myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
                }
            }
        }

        /// <summary>
        /// Stops continuous preview first, then shows the mosaic dialog modally on the calling
        /// thread and clears MyMosaic once the dialog closes.
        /// </summary>
        private void OpenMosaic()
        {
            //停止预览
            if (ContinueSnapFlag)
            {
                ContinueSnapFlag = false;
                ConSnap.Text = MyLangConfig.FMain_Preview;
            }

            // MConfig and MyLangConfig are passed by ref, so the mosaic form works on the same
            // configuration as the main form.
            MyMosaic = new FrmMosaic(ref MConfig, ref MyLangConfig, MosaicProgressHandle, strPath);
            MyMosaic.ShowDialog();
            MyMosaic.Dispose();
            // Resetting to null lets the next click open a new window instead of trying to restore
            // this disposed one.
            MyMosaic = null;
        }
        #endregion

        #region 跳转到大格式视觉界面
        /// <summary>
        /// Opens the large-format match dialog modally and, once it closes, refreshes the state
        /// that dialog may have changed.
        /// </summary>
        private void LFrageMatch_Click(object sender, EventArgs e)
        {
            // The dialog shares the camera controller and the MemMatch, MemImage and MemMatchRes
            // blocks, and receives MemoryReceiveHandleL by ref.
            FrmLFormatMatch mLFormatMatch = new FrmLFormatMatch(mCamComtrol, MyLangConfig, ref MConfig, MemMatch, MemImage, MemMatchRes,
                ref MemoryReceiveHandleL, MainIntPtr, strPath);

            mLFormatMatch.ShowDialog();
            mLFormatMatch.Dispose();

            // Looks up the FrmShapeMatchL window by its title; FindWindow returns zero when no
            // window has that title.
            MemoryReceiveHandleL = (IntPtr)FindWindow(null, "FrmShapeMatchL");

            //LargeFormat  重读模板
            LoadTempDia2(strPath + "ModelParam2.ymtpl");
            bExistCaliData2 = ReadCalibrationParam2();
            // The map flag is cleared after each visit, unlike the calibration flag, which is read
            // again from its file.
            bExistMapData2 = false;
        }
        #endregion

        #region 修改模板
        /// <summary>
        /// Picks the first previewed template for editing, sends its index with YM_MODIFY_TPL to
        /// MainIntPtr and marks edit mode through CurModeIndex and IsModTemp.
        /// </summary>
        private void ModTemplate_Click(object sender, EventArgs e)
        {
            //取第一个预览中的模板进行修改
            for (int i = 0; i < IsPreview.Length; i++)
            {
                if (IsPreview[i])
                {
                    SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_MODIFY_TPL, i);
                    CurModeIndex = i;
                    IsModTemp = true;
                    myMsg.Show(MyLangConfig.FMain_GetModelSuccess, 0, "OK", "Cancel", "");
                    // Returns after the first match, so only one template is edited even when
                    // several are previewed.
                    return;
                }
            }

            // Reached only when no template is previewed.
            myMsg.Show(MyLangConfig.FMain_SelectModelEdit, 0, "OK", "Cancel", "");
        }
        #endregion

        #region 扫描仪标定界面调用
        /// <summary>
        /// Opens the scanner calibration dialog modally, then reloads MConfig from its INI file so
        /// values changed in the dialog take effect.
        /// </summary>
        private void BtnScannerCali_Click(object sender, EventArgs e)
        {
            // If CheckThreadIsBusy reports true, the click is ignored without a message from this
            // method.
            if (CheckThreadIsBusy())
            {
                return;
            }

            try
            {
                // The dialog receives MConfig and MyLangConfig by ref, together with the camera
                // controller and the handles it reports to.
                MyFrmScannerCali = new FrmScannerCali(ref MConfig, ref MyLangConfig, MosaicProgressHandle, strPath, MainIntPtr, mCamComtrol);
                MyFrmScannerCali.ShowDialog();

                //重新读取配置参数
                if (!MConfig.ReadIniFile())
                {
                    // A failed reload is reported, but the dialog is still disposed below.
                    myMsg.Show(MyLangConfig.FMain_ReadEgdeParamErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                }

                // Runs only if no exception was thrown above; after an exception MyFrmScannerCali
                // keeps its reference.
                MyFrmScannerCali.Dispose();
                MyFrmScannerCali = null;
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
            }
        }
        #endregion

    }
}
