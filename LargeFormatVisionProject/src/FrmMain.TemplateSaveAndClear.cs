/*
 * Saves, loads and clears the form's template sets. SaveTempDia chooses which entries of
 * ModelParamArray to keep (previewed ones first, else selected ones, else all). It copies each
 * entry into a serializable SerialModelParamOut and fetches its image bytes from the window behind
 * MemoryReceiveHandle, which answers a SendMessage request by signalling LoadModelOver after
 * MemImage is filled. The kept entries are then binary-serialized to a .ymtpl file. LoadTempDia2
 * reverses this into the second set of lists: it deserializes such a file, sends each image out
 * and asks for it back, crops it around its contour points, rebuilds the match models and writes
 * them and their parameters to disk. ClearAllTemplate empties the first set, frees HALCON models
 * and resets the nine preview windows, labels and flags, and ClearTemplate_Click runs it once the
 * user confirms.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using HalconDotNet;
using InteractiveROI;
using MvCamCtrl.NET;
using ShapeMatchTool;
using RenveBex;
namespace LargeFormatVisionProject
{
    public partial class FrmMain : Form
	{
		/// <summary>
		/// Builds the template file from ModelParamArray. Fields are copied one by one from
		/// SerialModelParamIn to SerialModelParamOut, and each model's grey image is taken from
		/// MemImage rather than from InParam. The file goes to SaveDomainPath when that is set,
		/// otherwise to a path the user picks.
		/// </summary>
		public void SaveTempDia()
		{
			try
			{
				// With no template parameters nothing is written; this return still passes through
				// the finally block, so SaveTemp is aborted here too.
				if (ModelParamArray.Count == 0)
				{
					myMsg.Show(MyLangConfig.FMain_NoTemParam, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
					return;
				}
				// InputModelCounts collects the zero-based indexes to save. Any previewed entry
				// wins, then any selected entry, else every model. Example: IsPreview {F,T,F} with
				// IsSelected {T,F,F} gives {1}; with both all false and three models it gives
				// {0,1,2}.
				InputModelCounts.Clear();
				bool anyPreviewed = false;
				bool anySelected = false;
				// IsSelected is indexed with IsPreview's length, so both arrays need at least that
				// many slots.
				for (int i = 0; i < IsPreview.Length; i++)
				{
					if (IsPreview[i])
					{
						anyPreviewed = true;
					}
					if (IsSelected[i])
					{
						anySelected = true;
					}
				}
				if (anyPreviewed)
				{
					for (int j = 0; j < IsPreview.Length; j++)
					{
						if (IsPreview[j])
						{
							InputModelCounts.Add(j);
						}
					}
				}
				else if (!anySelected)
				{
					for (int k = 0; k < ModelParamArray.Count; k++)
					{
						InputModelCounts.Add(k);
					}
				}
                else
                {
                    for (int l = 0; l < IsSelected.Length; l++)
                    {
                        if (IsSelected[l])
                        {
                            InputModelCounts.Add(l);
                        }
                    }
                }
                // Only entries whose index is in InputModelCounts are added here, in ascending
                // index order.
                ArrayList ModelParamSave = new ArrayList();
                // Every model is processed, including ones that will not be saved, so each one
                // still costs an image round trip.
                for (int m = 0; m < ModelParamArray.Count; m++)
                {
                    SerialModelParamOut OutParam = new SerialModelParamOut();
                    // An entry of another type makes this cast throw; the catch below shows the
                    // message and no file is written.
                    SerialModelParamIn InParam = (SerialModelParamIn)ModelParamArray[m];
                    OutParam.MatchType = InParam.MatchType;
                    OutParam.MatchMode = InParam.MatchMode;
                    OutParam.MatchAllNums = InParam.MatchAllNums;
                    OutParam.ImageProcessMode = InParam.ImageProcessMode;
                    OutParam.Smooth = InParam.Smooth;
                    OutParam.Contrast = InParam.Contrast;
                    OutParam.OverlapWidth = InParam.OverlapWidth;
                    OutParam.OverlapHeight = InParam.OverlapHeight;
                    OutParam.OverlapAmbiguity = InParam.OverlapAmbiguity;
                    OutParam.ModelNums = InParam.ModelNums;
                    OutParam.IsChekSecondPos = InParam.IsChekSecondPos;
                    OutParam.SecondPosMinGray = InParam.SecondPosMinGray;
                    OutParam.SecondPosMaxGray = InParam.SecondPosMaxGray;
                    OutParam.M_IntervalMatchNums = InParam.M_IntervalMatchNums;
                    OutParam.LowCon = InParam.LowCon;
                    OutParam.HighCon = InParam.HighCon;
                    OutParam.MinL = InParam.MinL;
                    OutParam.MatchScore = InParam.MatchScore;
                    OutParam.MatchAngle = InParam.MatchAngle;
                    OutParam.Greediness = InParam.Greediness;
                    OutParam.ImageProcessMode2 = InParam.ImageProcessMode2;
                    OutParam.Smooth2 = InParam.Smooth2;
                    OutParam.Contrast2 = InParam.Contrast2;
                    OutParam.OverlapWidth2 = InParam.OverlapWidth2;
                    OutParam.OverlapHeight2 = InParam.OverlapHeight2;
                    OutParam.OverlapAmbiguity2 = InParam.OverlapAmbiguity2;
                    OutParam.LowCon2 = InParam.LowCon2;
                    OutParam.HighCon2 = InParam.HighCon2;
                    OutParam.MinL2 = InParam.MinL2;
                    OutParam.MatchScore2 = InParam.MatchScore2;
                    OutParam.MatchAngle2 = InParam.MatchAngle2;
                    OutParam.Greediness2 = InParam.Greediness2;
                    OutParam.M_IsMatchRegion = InParam.M_IsMatchRegion;
                    // Region-grid fields are copied only when M_IsMatchRegion is true; otherwise
                    // OutParam keeps its type's defaults for them.
                    if (InParam.M_IsMatchRegion)
                    {
                        OutParam.M_IsYCenter = InParam.M_IsYCenter;
                        OutParam.M_nOffsetX = InParam.M_nOffsetX;
                        OutParam.M_nOffsetY = InParam.M_nOffsetY;
                        OutParam.M_nIntervalX = InParam.M_nIntervalX;
                        OutParam.M_nIntervalY = InParam.M_nIntervalY;
                        OutParam.M_nRegWidth = InParam.M_nRegWidth;
                        OutParam.M_nRegHeight = InParam.M_nRegHeight;
                        OutParam.M_nRowNum = InParam.M_nRowNum;
                        OutParam.M_nColumnNum = InParam.M_nColumnNum;
                    }
                    OutParam.M_IsRouteMatch = InParam.M_IsRouteMatch;
                    // Route fields follow the same rule, keyed on M_IsRouteMatch.
                    if (InParam.M_IsRouteMatch)
                    {
                        OutParam.M_IsAutoResult = InParam.M_IsAutoResult;
                        OutParam.M_ModelPos = InParam.M_ModelPos;
                        OutParam.M_RouteCutLineCX = InParam.M_RouteCutLineCX;
                        OutParam.M_RouteCutLineCY = InParam.M_RouteCutLineCY;
                        OutParam.M_RouteFCX = InParam.M_RouteFCX;
                        OutParam.M_RouteFCY = InParam.M_RouteFCY;
                    }
                    OutParam.ModelName = InParam.ModelName;
                    OutParam.ImageWidth = InParam.ImageWidth;
                    OutParam.ImageHeight = InParam.ImageHeight;
                    // Requests the image of model m, sent as the one-based index m + 1. The data
                    // does not come back through SendMessage: the code waits up to 10000 ms for
                    // LoadModelOver and only then reads MemImage.
                    SendMessage(MemoryReceiveHandle, WM_SendLoadByte, m + 1, FrmMainHandle);
                    // On a timeout the whole save stops and nothing is written, even for models
                    // already collected.
                    if (!LoadModelOver.WaitOne(10000))
                    {
                        myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return;
                    }
                    // Clears the signal so the next WaitOne waits for the next reply instead of
                    // seeing this one.
                    LoadModelOver.Reset();
                    // One byte per pixel: a 640 by 480 template reads 307200 bytes. The size comes
                    // from the stored ImageWidth and ImageHeight, so these must match what the
                    // other window put in MemImage.
                    byte[] ImageBytes = new byte[OutParam.ImageWidth * OutParam.ImageHeight];
                    MemImage.Read(ref ImageBytes, 0, ImageBytes.Length);
                    OutParam.ImageBytes = ImageBytes;
                    OutParam.CounterPointsX = InParam.CounterPointsX;
                    OutParam.CounterPointsY = InParam.CounterPointsY;
                    OutParam.CounterPointsP = InParam.CounterPointsP;
                    OutParam.MaxCarveNums = InParam.MaxCarveNums;
                    OutParam.FTCount = InParam.FTCount;
                    OutParam.FTPLength = InParam.FTPLength;
                    OutParam.FTPointsX = InParam.FTPointsX;
                    OutParam.FTPointsY = InParam.FTPointsY;
                    OutParam.tplExcLen = InParam.tplExcLen;
                    OutParam.InOuttplExcbyte = InParam.InOuttplExcbyte;
                    OutParam.TattrLen = InParam.TattrLen;
                    OutParam.InOut_Tattrbyte = InParam.InOut_Tattrbyte;
                    OutParam.GroupLen = InParam.GroupLen;
                    OutParam.InOut_Groupbyte = InParam.InOut_Groupbyte;
                    OutParam.ho_ContoursAffinTrans = InParam.ho_ContoursAffinTrans;
                    OutParam.ho_ModelRegions = InParam.ho_ModelRegions;
                    OutParam.ShapeModelX = InParam.ShapeModelX;
                    OutParam.ShapeModelY = InParam.ShapeModelY;
                    OutParam.ShapeModelAngle = InParam.ShapeModelAngle;
                    OutParam.Thickness = InParam.Thickness;
                    OutParam.CamLight = InParam.CamLight;
                    OutParam.CamExposure = InParam.CamExposure;
                    // The index is checked only after the image has been fetched.
                    if (InputModelCounts.Contains(m))
                    {
                        ModelParamSave.Add(OutParam);
                    }
                    // Forces a collection after each model, so per-image byte arrays are released
                    // before the next request.
                    GC.Collect(); System.GC.WaitForPendingFinalizers();
                }
                // With no preset path a dialog asks for one; cancelling it writes nothing and
                // shows no message.
                if (this.SaveDomainPath == "")
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = "(*.ymtpl)|*.ymtpl";
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        using (FileStream TemplateFile = new FileStream(saveFileDialog.FileName, FileMode.OpenOrCreate, FileAccess.Write))
                        {
                            BinaryFormatter OutParamFormatter = new BinaryFormatter();
                            // The whole ArrayList is serialized as one object; LoadTempDia2 reads
                            // it back as a single ArrayList of SerialModelParamOut.
                            OutParamFormatter.Serialize(TemplateFile, ModelParamSave);
                            TemplateFile.Flush();
                            TemplateFile.Dispose();
                        }
                        ModelParamSave.Clear();
                        GC.Collect();
                        myMsg.Show(MyLangConfig.FMain_SaveTemRig, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
                    }
                }
                else
                {
                    // With a preset path the file is written without a success message.
                    using (FileStream TemplateFile = new FileStream(this.SaveDomainPath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        BinaryFormatter OutParamFormatter = new BinaryFormatter();
                        OutParamFormatter.Serialize(TemplateFile, ModelParamSave);
                        TemplateFile.Flush();
                        TemplateFile.Dispose();
                    }
                    ModelParamSave.Clear();
                    System.GC.Collect();
                }
            }
            catch (Exception ex)
            {
				// Any exception, including file or serialization errors, ends in this generic
				// message with literal button texts.
				myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
			finally
			{
				// Runs on every exit path: normal end, early return or exception.
				if (SaveTemp != null)
				{
					SaveTemp.Abort();
				}
			}
		}

		/// <summary>
		/// Loads a template file into the second set: ModelParamArray2, ModelImagesArray2 and
		/// ModelMatchArray2. A missing file returns silently. A first pass converts entries and
		/// hands their images to the window behind MemoryReceiveHandleL. A second pass fetches each
		/// image back, crops it, builds its match models and saves them under strPath +
		/// "Template2".
		/// </summary>
		public void LoadTempDia2(string TemPath)
		{
			try
			{
				if (!File.Exists(TemPath))
				{
					return;
				}
				// The three lists are emptied before the file is read, so an unreadable file or a
				// rejected count leaves them empty.
				ModelParamArray2.Clear();
				ModelImagesArray2.Clear();
				ModelMatchArray2.Clear();
				ArrayList ModelParamArrayIn = null;
				System.GC.Collect();
				GC.WaitForPendingFinalizers(); using (FileStream TemplateFile = new FileStream(TemPath, FileMode.OpenOrCreate, FileAccess.Read))
				{
					// TemplateBinder is set as the Binder, so type resolution during
					// deserialization goes through it. A root object that is not an ArrayList
					// makes the cast throw, which the catch reports.
					BinaryFormatter OutParamFormatter = new BinaryFormatter { Binder = new TemplateBinder() };
					ModelParamArrayIn = (ArrayList)OutParamFormatter.Deserialize(TemplateFile);
					TemplateFile.Flush();
					TemplateFile.Dispose();
				}
				// ModelParamArray2 was emptied above, so this rejects files with more than 30
				// entries, leaving the lists empty.
				if (ModelParamArrayIn.Count + ModelParamArray2.Count > 30)
				{
					myMsg.Show(MyLangConfig.FMain_GT30Model, MsgOK, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
					return;
				}
				// True after the Clear above. Frees every HALCON shape model and overwrites
				// strPath + "ImageDataFile2" with an empty serialized ArrayList, since
				// FileMode.Create truncates the file.
				if (ModelParamArray2.Count == 0)
				{
					HOperatorSet.ClearAllShapeModels();
					ArrayList BytesList = new ArrayList();
					using (FileStream BytesFile = new FileStream(strPath + "ImageDataFile2", FileMode.Create, FileAccess.Write))
					{
						BinaryFormatter ImageFormatter = new BinaryFormatter();
						ImageFormatter.Serialize(BytesFile, BytesList);
						BytesFile.Flush();
						BytesFile.Dispose();
						BytesList.Clear();
					}
				}
				SerialModelParamOut OutParam;
				// The count is kept because ModelParamArrayIn is cleared before the second loop,
				// which needs it to find the first new index.
				int ModelParamArrayInnum = ModelParamArrayIn.Count;
				for (int i = 0; i < ModelParamArrayIn.Count; i++)
				{
                    SerialModelParamIn InParam = new SerialModelParamIn();
                    OutParam = (SerialModelParamOut)ModelParamArrayIn[i];
                    InParam.MatchType = OutParam.MatchType;
                    InParam.MatchMode = OutParam.MatchMode;
                    InParam.MatchAllNums = OutParam.MatchAllNums;
                    InParam.ImageProcessMode = OutParam.ImageProcessMode;
                    InParam.Smooth = OutParam.Smooth;
                    InParam.Contrast = OutParam.Contrast;
                    InParam.OverlapWidth = OutParam.OverlapWidth;
                    InParam.OverlapHeight = OutParam.OverlapHeight;
                    InParam.OverlapAmbiguity = OutParam.OverlapAmbiguity;
                    InParam.IsChekSecondPos = OutParam.IsChekSecondPos;
                    InParam.SecondPosMinGray = OutParam.SecondPosMinGray;
                    InParam.SecondPosMaxGray = OutParam.SecondPosMaxGray;
                    InParam.ModelNums = OutParam.ModelNums;
                    InParam.LowCon = OutParam.LowCon;
                    InParam.HighCon = OutParam.HighCon;
                    InParam.MinL = OutParam.MinL;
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
                    InParam.MinL2 = OutParam.MinL2;
                    InParam.MatchScore2 = OutParam.MatchScore2;
                    InParam.MatchAngle2 = OutParam.MatchAngle2;
                    InParam.Greediness2 = OutParam.Greediness2;
                    InParam.ModelName = OutParam.ModelName;
                    InParam.ImageWidth = OutParam.ImageWidth;
                    InParam.ImageHeight = OutParam.ImageHeight;
                    // The image bytes go into MemImage and their length is sent with
                    // WM_AddLoadByte, then the same LoadModelOver handshake as in SaveTempDia
                    // follows. A timeout returns with ModelParamArray2 partly filled.
                    MemImage.Write(OutParam.ImageBytes, 0, OutParam.ImageBytes.Length);
                    int len = OutParam.ImageBytes.Length;
                    SendMessage(MemoryReceiveHandleL, WM_AddLoadByte, len, Handle);
                    if (!LoadModelOver.WaitOne(10000))
                    {
                        myMsg.Show(MyLangConfig.FMain_ImageAddFileErr, MsgOK, "OK", "Cancel", "");
                        return;
                    }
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
                    ModelParamArray2.Add(InParam);
                    // Exposure is applied inside the loop, so the last model's CamExposure is the
                    // one left set.
                    ulong exposure = (ulong)InParam.CamExposure;
                    mCamComtrol.SetComLight2(exposure);
                }
				ModelParamArrayIn.Clear();
				GC.Collect();
				GC.WaitForPendingFinalizers();
				// The start index is Count minus ModelParamArrayInnum, which is 0 here, so j walks
				// the entries just added; j + 1 is the one-based index requested back.
				for (int j = ModelParamArray2.Count - ModelParamArrayInnum; j < ModelParamArray2.Count; j++)
				{
					SerialModelParamIn TemParam = (SerialModelParamIn)ModelParamArray2[j];
					SendMessage(MemoryReceiveHandleL, WM_SendLoadByte, j + 1, Handle);
					if (!LoadModelOver.WaitOne(10000))
					{
						myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, MsgOK, "OK", "Cancel", "");
						return;
					}
					LoadModelOver.Reset();
					// The same size rule as in saving applies: width times height bytes.
					byte[] ImageBytes = new byte[TemParam.ImageWidth * TemParam.ImageHeight];
					MemImage.Read(ref ImageBytes, 0, ImageBytes.Length);
					HObject ho_ResultImage = new HObject();
					MyImagePro.ByteToHImage(ImageBytes, TemParam.ImageWidth, TemParam.ImageHeight, out ho_ResultImage);
					// X and Y values from the contour points and the FT points are added in pairs,
					// so both lists have the same count. They are sorted separately, giving the
					// minimum and maximum on each axis, not matching point pairs.
					ArrayList CounterPointsXArray = new ArrayList();
					ArrayList CounterPointsYArray = new ArrayList();
					for (int k = 0; k < TemParam.CounterPointsX.Length; k++)
					{
						CounterPointsXArray.Add(TemParam.CounterPointsX[k]);
						CounterPointsYArray.Add(TemParam.CounterPointsY[k]);
					}
					for (int l = 0; l < TemParam.FTPointsX.Length; l++)
					{
						CounterPointsXArray.Add(TemParam.FTPointsX[l]);
						CounterPointsYArray.Add(TemParam.FTPointsY[l]);
					}
					CounterPointsXArray.Sort();
					CounterPointsYArray.Sort();
					// Adds a 20-pixel margin. Example: X from 100 to 300 gives StartPointX 80 and
					// EndPointX 320, the domain rectangle spans 30 to 370, and the crop spans 80
					// to 320. Index 0 needs at least one point; empty arrays throw and end in the
					// catch.
					double StartPointX = (double)CounterPointsXArray[0] - 20.0;
					double StartPointY = (double)CounterPointsYArray[0] - 20.0;
					double EndPointX = (double)CounterPointsXArray[CounterPointsXArray.Count - 1] + 20.0;
					double EndPointY = (double)CounterPointsYArray[CounterPointsXArray.Count - 1] + 20.0;
					HObject ho_Rectangle = new HObject();
					HObject ho_ImageReduced = new HObject();
					HObject ho_ImagePart = new HObject();
					ho_Rectangle.Dispose();
					// GenRectangle1 takes the row first, so Y values come before X values.
					HOperatorSet.GenRectangle1(out ho_Rectangle, StartPointY - 50.0, StartPointX - 50.0, EndPointY + 50.0, EndPointX + 50.0);
					ho_ImageReduced.Dispose();
					HOperatorSet.ReduceDomain(ho_ResultImage, ho_Rectangle, out ho_ImageReduced);
					ho_ImagePart.Dispose();
					HOperatorSet.CropRectangle1(ho_ImageReduced, out ho_ImagePart, StartPointY, StartPointX, EndPointY, EndPointX);
					// The cropped part is written as JPEG to strPath + "Image1" and read back, so
					// ModelImagesArray2 receives the decoded file. Each model overwrites the same
					// file.
					HOperatorSet.WriteImage(ho_ImagePart, "jpeg", 0, strPath + "Image1");
					ho_ResultImage.Dispose();
					ho_ImagePart.Dispose();
					ho_Rectangle.Dispose();
					CounterPointsXArray.Clear();
					CounterPointsYArray.Clear();
					HObject ho_Image = new HObject();
					HOperatorSet.ReadImage(out ho_Image, strPath + "Image1");
					ModelImagesArray2.Add(new HImage(ho_Image));
					ho_Image.Dispose();
					// CreatMatchModels2 receives the reduced but uncropped image and the one-based
					// index. On success, ModelMatchArray2[j] is expected to hold a ShapeMatch[]
					// with at least ModelNums entries.
					if (CreatMatchModels2(ref TemParam, ho_ImageReduced, j + 1))
					{
						ShapeMatch[] ShapeModels = (ShapeMatch[])ModelMatchArray2[j];
						// MatchType 1 writes shape models and 2 writes NCC models; other values
						// write nothing. The name is "Model" followed by j and m, so j=0 and m=2
						// give "Model02". A failed write shows an error, but the loop continues.
						for (int m = 0; m < TemParam.ModelNums; m++)
						{
							if (TemParam.MatchType == 1)
							{
								if (!ShapeModels[m].WriteShapeModel(strPath + "Template2\\Model" + j.ToString() + m.ToString()))
								{
									myMsg.Show(MyLangConfig.FMain_SaveTemErr, MsgOK, "OK", "Cancel", "");
								}
							}
							else if (TemParam.MatchType == 2 && !ShapeModels[m].WriteNccModel(strPath + "Template2\\Model" + j.ToString() + m.ToString()))
							{
								myMsg.Show(MyLangConfig.FMain_SaveTemErr, MsgOK, "OK", "Cancel", "");
							}
						}
						ho_ImageReduced.Dispose();
						GC.Collect();
						GC.WaitForPendingFinalizers();
					}
					else
					{
						// A failure stops the load, so ModelPath2 is not written and
						// WM_ReadMatchParam_EVENTS is not sent.
						myMsg.Show(MyLangConfig.FMain_CreateModelFailed, MsgOK, "OK", "Cancel", "");
						return;
					}
				}
				// Parameters are written, and the other window is notified, only after every model
				// has been built.
				MyImagePro.WriteModelParam(ModelPath2, ModelParamArray2);
				SendMessage(MemoryReceiveHandleL, WM_ReadMatchParam_EVENTS, 1, 1);
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch (Exception ex)
			{
				myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
			}
		}

		/// <summary>
		/// Resets the first template set and its display. Unlike LoadTempDia2, it frees both shape
		/// and NCC models, and these HALCON calls clear every such model in the process, including
		/// any built for the second set.
		/// </summary>
		public void ClearAllTemplate()
		{
			ModelParamArray.Clear();
			ModelMatchArray.Clear();
			ModelImagesArray.Clear();
			HOperatorSet.ClearAllShapeModels();
			HOperatorSet.ClearAllNccModels();
			// Restores the nine HALCON windows to a 3 by 3 grid of 107 by 84 pixels, with columns
			// at x 10, 119 and 228, rows at nFirstRowWinC, nSecondRowWinC and nThirdRowWinC, and
			// each label one pixel right of its window.
			labN1.Location = new Point(11, nFirstRowWinC);
			hWindowC1.Width = 107;
			hWindowC1.Height = 84;
			hWindowC1.Location = new Point(10, nFirstRowWinC);
			labN2.Location = new Point(120, nFirstRowWinC);
			hWindowC2.Location = new Point(119, nFirstRowWinC);
			hWindowC2.Width = 107;
			hWindowC2.Height = 84;
			labN3.Location = new Point(229, nFirstRowWinC);
			hWindowC3.Location = new Point(228, nFirstRowWinC);
			hWindowC3.Width = 107;
			hWindowC3.Height = 84;
			labN4.Location = new Point(11, nSecondRowWinC);
			hWindowC4.Location = new Point(10, nSecondRowWinC);
			hWindowC4.Width = 107;
			hWindowC4.Height = 84;
			labN5.Location = new Point(120, nSecondRowWinC);
			hWindowC5.Location = new Point(119, nSecondRowWinC);
			hWindowC5.Width = 107;
			hWindowC5.Height = 84;
			labN6.Location = new Point(229, nSecondRowWinC);
			hWindowC6.Location = new Point(228, nSecondRowWinC);
			hWindowC6.Width = 107;
			hWindowC6.Height = 84;
			labN7.Location = new Point(11, nThirdRowWinC);
			hWindowC7.Location = new Point(10, nThirdRowWinC);
			hWindowC7.Width = 107;
			hWindowC7.Height = 84;
			labN8.Location = new Point(120, nThirdRowWinC);
			hWindowC8.Location = new Point(119, nThirdRowWinC);
			hWindowC8.Width = 107;
			hWindowC8.Height = 84;
			labN9.Location = new Point(229, nThirdRowWinC);
			hWindowC9.Location = new Point(228, nThirdRowWinC);
			hWindowC9.Width = 107;
			hWindowC9.Height = 84;
			// Each label goes back to its number and a dash, in blue.
			labN1.Text = "1-";
			labN1.ForeColor = Color.Blue;
			labN2.Text = "2-";
			labN2.ForeColor = Color.Blue;
			labN3.Text = "3-";
			labN3.ForeColor = Color.Blue;
			labN4.Text = "4-";
			labN4.ForeColor = Color.Blue;
			labN5.Text = "5-";
			labN5.ForeColor = Color.Blue;
			labN6.Text = "6-";
			labN6.ForeColor = Color.Blue;
			labN7.Text = "7-";
			labN7.ForeColor = Color.Blue;
			labN8.Text = "8-";
			labN8.ForeColor = Color.Blue;
			labN9.Text = "9-";
			labN9.ForeColor = Color.Blue;
			// With both flag arrays cleared, the next SaveTempDia falls through to saving every
			// model.
			for (int i = 0; i < IsSelected.Length; i++)
			{
				IsSelected[i] = false;
			}
			for (int j = 0; j < IsPreview.Length; j++)
			{
				IsPreview[j] = false;
			}
			// The loop is bounded by roiController.Length but indexes viewController, so
			// viewController needs at least that many entries.
			for (int k = 0; k < roiController.Length; k++)
			{
				viewController[k].clearList();
				viewController[k].repaint();
			}
			this.listView1.Items.Clear();
            this.listView1.SendToBack();
			// Tells the window at MainIntPtr that clearing is done, with
			// YM_CLEARTEMPLATE_COMPLETED as the first parameter.
			SendMessage(MainIntPtr, YM_COMPLETEDEVENTS, YM_CLEARTEMPLATE_COMPLETED, 25);
			GC.Collect();
		}

		/// <summary>
		/// Asks for confirmation and clears only on OK.
		/// </summary>
		private void ClearTemplate_Click(object sender, EventArgs e)
		{
			// Preset to Cancel so a stale OK left by an earlier dialog cannot trigger the clear;
			// the result is read as soon as Show returns.
			myMsg.MsgDialogResult = DialogResult.Cancel;
			myMsg.Show(MyLangConfig.FMain_IsClearAllTem, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
			if (myMsg.MsgDialogResult == DialogResult.OK)
			{
				ClearAllTemplate();
				// Reset again so later readers of MsgDialogResult do not see this OK.
				myMsg.MsgDialogResult = DialogResult.Cancel;
			}
		}
	}
}
