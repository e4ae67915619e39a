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
		public void SaveTempDia()
		{
			try
			{
				if (ModelParamArray.Count == 0)
				{
					myMsg.Show(MyLangConfig.FMain_NoTemParam, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
					return;
				}
				InputModelCounts.Clear();
				bool flag = false;
				bool flag2 = false;
				for (int i = 0; i < IsPreview.Length; i++)
				{
					if (IsPreview[i])
					{
						flag = true;
					}
					if (IsSelected[i])
					{
						flag2 = true;
					}
				}
				if (flag)
				{
					for (int j = 0; j < IsPreview.Length; j++)
					{
						if (IsPreview[j])
						{
							InputModelCounts.Add(j);
						}
					}
				}
				else if (!flag2)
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
                ArrayList arrayList = new ArrayList();
                for (int m = 0; m < ModelParamArray.Count; m++)
                {
                    SerialModelParamOut serialModelParamOut = new SerialModelParamOut();
                    SerialModelParamIn serialModelParamIn = (SerialModelParamIn)ModelParamArray[m];
                    serialModelParamOut.MatchType = serialModelParamIn.MatchType;
                    serialModelParamOut.MatchMode = serialModelParamIn.MatchMode;
                    serialModelParamOut.MatchAllNums = serialModelParamIn.MatchAllNums;
                    serialModelParamOut.ImageProcessMode = serialModelParamIn.ImageProcessMode;
                    serialModelParamOut.Smooth = serialModelParamIn.Smooth;
                    serialModelParamOut.Contrast = serialModelParamIn.Contrast;
                    serialModelParamOut.OverlapWidth = serialModelParamIn.OverlapWidth;
                    serialModelParamOut.OverlapHeight = serialModelParamIn.OverlapHeight;
                    serialModelParamOut.OverlapAmbiguity = serialModelParamIn.OverlapAmbiguity;
                    serialModelParamOut.ModelNums = serialModelParamIn.ModelNums;
                    serialModelParamOut.IsChekSecondPos = serialModelParamIn.IsChekSecondPos;
                    serialModelParamOut.SecondPosMinGray = serialModelParamIn.SecondPosMinGray;
                    serialModelParamOut.SecondPosMaxGray = serialModelParamIn.SecondPosMaxGray;
                    serialModelParamOut.M_IntervalMatchNums = serialModelParamIn.M_IntervalMatchNums;
                    serialModelParamOut.LowCon = serialModelParamIn.LowCon;
                    serialModelParamOut.HighCon = serialModelParamIn.HighCon;
                    serialModelParamOut.MinL = serialModelParamIn.MinL;
                    serialModelParamOut.MatchScore = serialModelParamIn.MatchScore;
                    serialModelParamOut.MatchAngle = serialModelParamIn.MatchAngle;
                    serialModelParamOut.Greediness = serialModelParamIn.Greediness;
                    serialModelParamOut.ImageProcessMode2 = serialModelParamIn.ImageProcessMode2;
                    serialModelParamOut.Smooth2 = serialModelParamIn.Smooth2;
                    serialModelParamOut.Contrast2 = serialModelParamIn.Contrast2;
                    serialModelParamOut.OverlapWidth2 = serialModelParamIn.OverlapWidth2;
                    serialModelParamOut.OverlapHeight2 = serialModelParamIn.OverlapHeight2;
                    serialModelParamOut.OverlapAmbiguity2 = serialModelParamIn.OverlapAmbiguity2;
                    serialModelParamOut.LowCon2 = serialModelParamIn.LowCon2;
                    serialModelParamOut.HighCon2 = serialModelParamIn.HighCon2;
                    serialModelParamOut.MinL2 = serialModelParamIn.MinL2;
                    serialModelParamOut.MatchScore2 = serialModelParamIn.MatchScore2;
                    serialModelParamOut.MatchAngle2 = serialModelParamIn.MatchAngle2;
                    serialModelParamOut.Greediness2 = serialModelParamIn.Greediness2;
                    serialModelParamOut.M_IsMatchRegion = serialModelParamIn.M_IsMatchRegion;
                    if (serialModelParamIn.M_IsMatchRegion)
                    {
                        serialModelParamOut.M_IsYCenter = serialModelParamIn.M_IsYCenter;
                        serialModelParamOut.M_nOffsetX = serialModelParamIn.M_nOffsetX;
                        serialModelParamOut.M_nOffsetY = serialModelParamIn.M_nOffsetY;
                        serialModelParamOut.M_nIntervalX = serialModelParamIn.M_nIntervalX;
                        serialModelParamOut.M_nIntervalY = serialModelParamIn.M_nIntervalY;
                        serialModelParamOut.M_nRegWidth = serialModelParamIn.M_nRegWidth;
                        serialModelParamOut.M_nRegHeight = serialModelParamIn.M_nRegHeight;
                        serialModelParamOut.M_nRowNum = serialModelParamIn.M_nRowNum;
                        serialModelParamOut.M_nColumnNum = serialModelParamIn.M_nColumnNum;
                    }
                    serialModelParamOut.M_IsRouteMatch = serialModelParamIn.M_IsRouteMatch;
                    if (serialModelParamIn.M_IsRouteMatch)
                    {
                        serialModelParamOut.M_IsAutoResult = serialModelParamIn.M_IsAutoResult;
                        serialModelParamOut.M_ModelPos = serialModelParamIn.M_ModelPos;
                        serialModelParamOut.M_RouteCutLineCX = serialModelParamIn.M_RouteCutLineCX;
                        serialModelParamOut.M_RouteCutLineCY = serialModelParamIn.M_RouteCutLineCY;
                        serialModelParamOut.M_RouteFCX = serialModelParamIn.M_RouteFCX;
                        serialModelParamOut.M_RouteFCY = serialModelParamIn.M_RouteFCY;
                    }
                    serialModelParamOut.ModelName = serialModelParamIn.ModelName;
                    serialModelParamOut.ImageWidth = serialModelParamIn.ImageWidth;
                    serialModelParamOut.ImageHeight = serialModelParamIn.ImageHeight;
                    SendMessage(MemoryReceiveHandle, WM_SendLoadByte, m + 1, FrmMainHandle);
                    if (!LoadModelOver.WaitOne(10000))
                    {
                        myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return;
                    }
                    LoadModelOver.Reset();
                    byte[] array = new byte[serialModelParamOut.ImageWidth * serialModelParamOut.ImageHeight];
                    MemImage.Read(ref array, 0, array.Length);
                    serialModelParamOut.ImageBytes = array;
                    serialModelParamOut.CounterPointsX = serialModelParamIn.CounterPointsX;
                    serialModelParamOut.CounterPointsY = serialModelParamIn.CounterPointsY;
                    serialModelParamOut.CounterPointsP = serialModelParamIn.CounterPointsP;
                    serialModelParamOut.MaxCarveNums = serialModelParamIn.MaxCarveNums;
                    serialModelParamOut.FTCount = serialModelParamIn.FTCount;
                    serialModelParamOut.FTPLength = serialModelParamIn.FTPLength;
                    serialModelParamOut.FTPointsX = serialModelParamIn.FTPointsX;
                    serialModelParamOut.FTPointsY = serialModelParamIn.FTPointsY;
                    serialModelParamOut.tplExcLen = serialModelParamIn.tplExcLen;
                    serialModelParamOut.InOuttplExcbyte = serialModelParamIn.InOuttplExcbyte;
                    serialModelParamOut.TattrLen = serialModelParamIn.TattrLen;
                    serialModelParamOut.InOut_Tattrbyte = serialModelParamIn.InOut_Tattrbyte;
                    serialModelParamOut.GroupLen = serialModelParamIn.GroupLen;
                    serialModelParamOut.InOut_Groupbyte = serialModelParamIn.InOut_Groupbyte;
                    serialModelParamOut.ho_ContoursAffinTrans = serialModelParamIn.ho_ContoursAffinTrans;
                    serialModelParamOut.ho_ModelRegions = serialModelParamIn.ho_ModelRegions;
                    serialModelParamOut.ShapeModelX = serialModelParamIn.ShapeModelX;
                    serialModelParamOut.ShapeModelY = serialModelParamIn.ShapeModelY;
                    serialModelParamOut.ShapeModelAngle = serialModelParamIn.ShapeModelAngle;
                    serialModelParamOut.Thickness = serialModelParamIn.Thickness;
                    serialModelParamOut.CamLight = serialModelParamIn.CamLight;
                    serialModelParamOut.CamExposure = serialModelParamIn.CamExposure;
                    if (InputModelCounts.Contains(m))
                    {
                        arrayList.Add(serialModelParamOut);
                    }
                    GC.Collect(); System.GC.WaitForPendingFinalizers();
                }
                if (this.SaveDomainPath == "")
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = "(*.ymtpl)|*.ymtpl";
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        using (FileStream serializationStream = new FileStream(saveFileDialog.FileName, FileMode.OpenOrCreate, FileAccess.Write))
                        {
                            BinaryFormatter binaryFormatter = new BinaryFormatter();
                            binaryFormatter.Serialize(serializationStream, arrayList);
                            serializationStream.Flush();
                            serializationStream.Dispose();
                        }
                        arrayList.Clear();
                        GC.Collect();
                        myMsg.Show(MyLangConfig.FMain_SaveTemRig, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
                    }
                }
                else
                {
                    using (FileStream serializationStream2 = new FileStream(this.SaveDomainPath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        BinaryFormatter binaryFormatter2 = new BinaryFormatter();
                        binaryFormatter2.Serialize(serializationStream2, arrayList);
                        serializationStream2.Flush();
                        serializationStream2.Dispose();
                    }
                    arrayList.Clear();
                    System.GC.Collect();
                }
            }
            catch (Exception ex)
            {
				myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
            }
			finally
			{
				if (SaveTemp != null)
				{
					SaveTemp.Abort();
				}
			}
		}

		public void LoadTempDia2(string TemPath)
		{
			try
			{
				if (!File.Exists(TemPath))
				{
					return;
				}
				ModelParamArray2.Clear();
				ModelImagesArray2.Clear();
				ModelMatchArray2.Clear();
				ArrayList arrayList = null;
				System.GC.Collect();
				GC.WaitForPendingFinalizers(); using (FileStream serializationStream = new FileStream(TemPath, FileMode.OpenOrCreate, FileAccess.Read))
				{
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					arrayList = (ArrayList)binaryFormatter.Deserialize(serializationStream);
					serializationStream.Flush();
					serializationStream.Dispose();
				}
				if (arrayList.Count + ModelParamArray2.Count > 30)
				{
					myMsg.Show(MyLangConfig.FMain_GT30Model, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
					return;
				}
				if (ModelParamArray2.Count == 0)
				{
					HOperatorSet.ClearAllShapeModels();
					ArrayList arrayList2 = new ArrayList();
					using (FileStream serializationStream2 = new FileStream(strPath + "ImageDataFile2", FileMode.Create, FileAccess.Write))
					{
						BinaryFormatter binaryFormatter2 = new BinaryFormatter();
						binaryFormatter2.Serialize(serializationStream2, arrayList2);
						serializationStream2.Flush();
						serializationStream2.Dispose();
						arrayList2.Clear();
					}
				}
				SerialModelParamOut serialModelParamOut = new SerialModelParamOut();
				int count = arrayList.Count;
				for (int i = 0; i < arrayList.Count; i++)
				{
                    SerialModelParamIn serialModelParamIn = new SerialModelParamIn();
                    serialModelParamOut = (SerialModelParamOut)arrayList[i];
                    serialModelParamIn.MatchType = serialModelParamOut.MatchType;
                    serialModelParamIn.MatchMode = serialModelParamOut.MatchMode;
                    serialModelParamIn.MatchAllNums = serialModelParamOut.MatchAllNums;
                    serialModelParamIn.ImageProcessMode = serialModelParamOut.ImageProcessMode;
                    serialModelParamIn.Smooth = serialModelParamOut.Smooth;
                    serialModelParamIn.Contrast = serialModelParamOut.Contrast;
                    serialModelParamIn.OverlapWidth = serialModelParamOut.OverlapWidth;
                    serialModelParamIn.OverlapHeight = serialModelParamOut.OverlapHeight;
                    serialModelParamIn.OverlapAmbiguity = serialModelParamOut.OverlapAmbiguity;
                    serialModelParamIn.IsChekSecondPos = serialModelParamOut.IsChekSecondPos;
                    serialModelParamIn.SecondPosMinGray = serialModelParamOut.SecondPosMinGray;
                    serialModelParamIn.SecondPosMaxGray = serialModelParamOut.SecondPosMaxGray;
                    serialModelParamIn.ModelNums = serialModelParamOut.ModelNums;
                    serialModelParamIn.LowCon = serialModelParamOut.LowCon;
                    serialModelParamIn.HighCon = serialModelParamOut.HighCon;
                    serialModelParamIn.MinL = serialModelParamOut.MinL;
                    serialModelParamIn.MatchScore = serialModelParamOut.MatchScore;
                    serialModelParamIn.MatchAngle = serialModelParamOut.MatchAngle;
                    serialModelParamIn.Greediness = serialModelParamOut.Greediness;
                    serialModelParamIn.ImageProcessMode2 = serialModelParamOut.ImageProcessMode2;
                    serialModelParamIn.Smooth2 = serialModelParamOut.Smooth2;
                    serialModelParamIn.Contrast2 = serialModelParamOut.Contrast2;
                    serialModelParamIn.OverlapWidth2 = serialModelParamOut.OverlapWidth2;
                    serialModelParamIn.OverlapHeight2 = serialModelParamOut.OverlapHeight2;
                    serialModelParamIn.OverlapAmbiguity2 = serialModelParamOut.OverlapAmbiguity2;
                    serialModelParamIn.LowCon2 = serialModelParamOut.LowCon2;
                    serialModelParamIn.HighCon2 = serialModelParamOut.HighCon2;
                    serialModelParamIn.MinL2 = serialModelParamOut.MinL2;
                    serialModelParamIn.MatchScore2 = serialModelParamOut.MatchScore2;
                    serialModelParamIn.MatchAngle2 = serialModelParamOut.MatchAngle2;
                    serialModelParamIn.Greediness2 = serialModelParamOut.Greediness2;
                    serialModelParamIn.ModelName = serialModelParamOut.ModelName;
                    serialModelParamIn.ImageWidth = serialModelParamOut.ImageWidth;
                    serialModelParamIn.ImageHeight = serialModelParamOut.ImageHeight;
                    MemImage.Write(serialModelParamOut.ImageBytes, 0, serialModelParamOut.ImageBytes.Length);
                    int num = serialModelParamOut.ImageBytes.Length;
                    SendMessage(MemoryReceiveHandleL, WM_AddLoadByte, num, Handle);
                    if (!LoadModelOver.WaitOne(10000))
                    {
                        myMsg.Show(MyLangConfig.FMain_ImageAddFileErr, 0, "OK", "Cancel", "");
                        return;
                    }
                    LoadModelOver.Reset();
                    serialModelParamIn.CounterPointsX = serialModelParamOut.CounterPointsX;
                    serialModelParamIn.CounterPointsY = serialModelParamOut.CounterPointsY;
                    serialModelParamIn.CounterPointsP = serialModelParamOut.CounterPointsP;
                    serialModelParamIn.MaxCarveNums = serialModelParamOut.MaxCarveNums;
                    serialModelParamIn.FTCount = serialModelParamOut.FTCount;
                    serialModelParamIn.FTPLength = serialModelParamOut.FTPLength;
                    serialModelParamIn.FTPointsX = serialModelParamOut.FTPointsX;
                    serialModelParamIn.FTPointsY = serialModelParamOut.FTPointsY;
                    serialModelParamIn.tplExcLen = serialModelParamOut.tplExcLen;
                    serialModelParamIn.InOuttplExcbyte = serialModelParamOut.InOuttplExcbyte;
                    serialModelParamIn.TattrLen = serialModelParamOut.TattrLen;
                    serialModelParamIn.InOut_Tattrbyte = serialModelParamOut.InOut_Tattrbyte;
                    serialModelParamIn.GroupLen = serialModelParamOut.GroupLen;
                    serialModelParamIn.InOut_Groupbyte = serialModelParamOut.InOut_Groupbyte;
                    serialModelParamIn.ho_ContoursAffinTrans = serialModelParamOut.ho_ContoursAffinTrans;
                    serialModelParamIn.ho_ModelRegions = serialModelParamOut.ho_ModelRegions;
                    serialModelParamIn.ShapeModelX = serialModelParamOut.ShapeModelX;
                    serialModelParamIn.ShapeModelY = serialModelParamOut.ShapeModelY;
                    serialModelParamIn.ShapeModelAngle = serialModelParamOut.ShapeModelAngle;
                    serialModelParamIn.Thickness = serialModelParamOut.Thickness;
                    serialModelParamIn.CamLight = serialModelParamOut.CamLight;
                    serialModelParamIn.CamExposure = serialModelParamOut.CamExposure;
                    ModelParamArray2.Add(serialModelParamIn);
                    ulong nu = (ulong)serialModelParamIn.CamExposure;
                    mCamComtrol.SetComLight2(nu);
                }
				arrayList.Clear();
				GC.Collect();
				GC.WaitForPendingFinalizers();
				for (int j = ModelParamArray2.Count - count; j < ModelParamArray2.Count; j++)
				{
					SerialModelParamIn serialModelParamIn2 = new SerialModelParamIn();
					serialModelParamIn2 = (SerialModelParamIn)ModelParamArray2[j];
					SendMessage(MemoryReceiveHandleL, WM_SendLoadByte, j + 1, Handle);
					if (!LoadModelOver.WaitOne(10000))
					{
						myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, 0, "OK", "Cancel", "");
						return;
					}
					LoadModelOver.Reset();
					byte[] array = new byte[serialModelParamIn2.ImageWidth * serialModelParamIn2.ImageHeight];
					MemImage.Read(ref array, 0, array.Length);
					HObject ho_ResultImage = new HObject();
					MyImagePro.ByteToHImage(array, serialModelParamIn2.ImageWidth, serialModelParamIn2.ImageHeight, out ho_ResultImage);
					ArrayList arrayList2 = new ArrayList();
					ArrayList arrayList3 = new ArrayList();
					for (int k = 0; k < serialModelParamIn2.CounterPointsX.Length; k++)
					{
						arrayList2.Add(serialModelParamIn2.CounterPointsX[k]);
						arrayList3.Add(serialModelParamIn2.CounterPointsY[k]);
					}
					for (int l = 0; l < serialModelParamIn2.FTPointsX.Length; l++)
					{
						arrayList2.Add(serialModelParamIn2.FTPointsX[l]);
						arrayList3.Add(serialModelParamIn2.FTPointsY[l]);
					}
					arrayList2.Sort();
					arrayList3.Sort();
					double num2 = (double)arrayList2[0] - 20.0;
					double num3 = (double)arrayList3[0] - 20.0;
					double num4 = (double)arrayList2[arrayList2.Count - 1] + 20.0;
					double num5 = (double)arrayList3[arrayList2.Count - 1] + 20.0;
					HObject ho_Rectangle = new HObject();
					HObject ho_ImageReduced = new HObject();
					HObject ho_ImagePart = new HObject();
					ho_Rectangle.Dispose();
					HOperatorSet.GenRectangle1(out ho_Rectangle, num3 - 50.0, num2 - 50.0, num5 + 50.0, num4 + 50.0);
					ho_ImageReduced.Dispose();
					HOperatorSet.ReduceDomain(ho_ResultImage, ho_Rectangle, out ho_ImageReduced);
					ho_ImagePart.Dispose();
					HOperatorSet.CropRectangle1(ho_ImageReduced, out ho_ImagePart, num3, num2, num5, num4);
					HOperatorSet.WriteImage(ho_ImagePart, "jpeg", 0, strPath + "Image1");
					ho_ResultImage.Dispose();
					ho_ImagePart.Dispose();
					ho_Rectangle.Dispose();
					arrayList2.Clear();
					arrayList3.Clear();
					HObject ho_Image = new HObject();
					HOperatorSet.ReadImage(out ho_Image, strPath + "Image1");
					ModelImagesArray2.Add(new HImage(ho_Image));
					ho_Image.Dispose();
					if (CreatMatchModels2(ref serialModelParamIn2, ho_ImageReduced, j + 1))
					{
						int num6 = j;
						ShapeMatch[] array2 = new ShapeMatch[3];
						array2 = (ShapeMatch[])ModelMatchArray2[num6];
						for (int m = 0; m < serialModelParamIn2.ModelNums; m++)
						{
							if (serialModelParamIn2.MatchType == 1)
							{
								if (!array2[m].WriteShapeModel(strPath + "Template2\\Model" + num6.ToString() + m.ToString()))
								{
									myMsg.Show(MyLangConfig.FMain_SaveTemErr, 0, "OK", "Cancel", "");
								}
							}
							else if (serialModelParamIn2.MatchType == 2 && !array2[m].WriteNccModel(strPath + "Template2\\Model" + num6.ToString() + m.ToString()))
							{
								myMsg.Show(MyLangConfig.FMain_SaveTemErr, 0, "OK", "Cancel", "");
							}
						}
						ho_ImageReduced.Dispose();
						GC.Collect();
						GC.WaitForPendingFinalizers();
					}
					else
					{
						myMsg.Show(MyLangConfig.FMain_CreateModelFailed, 0, "OK", "Cancel", "");
						return;
					}
				}
				MyImagePro.WriteModelParam(ModelPath2, ModelParamArray2);
				SendMessage(MemoryReceiveHandleL, WM_ReadMatchParam_EVENTS, 1, 1);
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch (Exception ex)
			{
				myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
			}
		}

		public void ClearAllTemplate()
		{
			ModelParamArray.Clear();
			ModelMatchArray.Clear();
			ModelImagesArray.Clear();
			HOperatorSet.ClearAllShapeModels();
			HOperatorSet.ClearAllNccModels();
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
			for (int i = 0; i < IsSelected.Length; i++)
			{
				IsSelected[i] = false;
			}
			for (int j = 0; j < IsPreview.Length; j++)
			{
				IsPreview[j] = false;
			}
			for (int k = 0; k < roiController.Length; k++)
			{
				viewController[k].clearList();
				viewController[k].repaint();
			}
			this.listView1.Items.Clear();
            this.listView1.SendToBack();
			SendMessage(MainIntPtr, YM_COMPLETEDEVENTS, YM_CLEARTEMPLATE_COMPLETED, 25);
			GC.Collect();
		}

		private void ClearTemplate_Click(object sender, EventArgs e)
		{
			myMsg.MsgDialogResult = DialogResult.Cancel;
			myMsg.Show(MyLangConfig.FMain_IsClearAllTem, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
			if (myMsg.MsgDialogResult == DialogResult.OK)
			{
				ClearAllTemplate();
				myMsg.MsgDialogResult = DialogResult.Cancel;
			}
		}
	}
}
