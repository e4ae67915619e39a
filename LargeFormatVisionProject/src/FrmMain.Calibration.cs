/*
 * Handles the calibration side of the main window. DefWndProc dispatches custom window messages
 * from the camera and vision-library side. A finished photo is fetched according to camera type,
 * rotated, optionally undistorted, mapped to the world plane by CalibrationImage, passed to
 * SendImageToMain, and then TakePhotoOver is signalled. Calibration data comes from Cali.param,
 * Cali2.param and the HALCON files parameters.dat and pose.dat, so the read methods must run
 * before the image methods that use the tuples and maps they fill. The world-plane map is cached
 * behind bExistMapData, and editing the thickness clears that flag so the next photo rebuilds the
 * map.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HalconDotNet;
using RenveBex;
using static LargeFormatVisionProject.FrmScannerCali;
namespace LargeFormatVisionProject
{
	public partial class FrmMain : Form
	{
		/// <summary>
		/// Keeps the X scale exactly as read from Cali.param. CalibrationImage overwrites hv_scaleX
		/// with measured and cut-image values, but it still needs the file value to turn the
		/// material thickness into a z offset for the pose.
		/// </summary>
		private HTuple hv_fileScaleX = new HTuple();

		protected override void DefWndProc(ref System.Windows.Forms.Message m)
		{
			// wParam and lParam carry event codes, an image struct pointer or a handle, depending
			// on the message.
			long wParam = (long)m.WParam;
			long lParam = (long)m.LParam;
			int msg = m.Msg;
			switch (msg)
			{
			case YM_GENERAL_EVENTS:
				if (wParam == YM_STARTPHOTO_STATUS)
				{
					// lParam 2 asks for the camera to be re-initialised and records whether that
					// worked. lParam 3 resets TakePhotoOver, so a waiter blocks until the next
					// completed photo sets it again.
					if (lParam == 2L)
					{
						IsreInitCamera = reInitCamera();
					}
					if (lParam == 3L)
					{
						TakePhotoOver.Reset();
					}
				}
				return;
			case WM_MatchResult:
				// The match result length arrives in lParam. It is stored before MatchOver is set,
				// so a thread released by the event reads the new length.
				MatchResByteLen = (int)m.LParam;
				MatchOver.Set();
				return;
			case WM_SendLoadByte:
				LoadModelOver.Set();
				return;
			case WM_AddLoadByte:
				LoadModelOver.Set();
				return;
			case LIB_SaveData:
				// Save and load dialogs run on their own STA thread, because file dialogs need a
				// single-threaded apartment and must not block this message loop. A second request
				// is ignored while the previous thread is still alive, although the handle is
				// still updated.
				VisionLibHandle = m.LParam;
				if (SaveLibTemp != null && SaveLibTemp.IsAlive)
				{
					return;
				}
				SaveLibTemp = new Thread(SaveLibTempDia);
				SaveLibTemp.SetApartmentState(ApartmentState.STA);
				SaveLibTemp.Start();
				return;
			case LIB_LoadData:
				VisionLibHandle = m.LParam;
				try
				{
					if (LoadLibTemp == null || !LoadLibTemp.IsAlive)
					{
						LoadLibTemp = new Thread(LoadLibTempDia);
						LoadLibTemp.SetApartmentState(ApartmentState.STA);
						LoadLibTemp.Start();
					}
				}
				catch (Exception ex)
				{
					myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
				}
				return;
			case WM_SendImage:
				// These two messages fall through to base.DefWndProc without any handling here.
				break;
			case WM_ReadMatchParam_EVENTS:
				break;
			default:
				if (msg == YM_COMPLETEDEVENTS)
				{
					if (wParam == YM_PHOTO_COMPLETED)
					{
						// While a calibration form is open, the completion message is forwarded to
						// it synchronously and the main pipeline is skipped. FrmCalibration takes
						// precedence over FrmScannerCali.
						if (MyFrmCalibration != null)
						{
							SendMessage(MyFrmCalibration.Handle, m.Msg, (IntPtr)wParam, (IntPtr)lParam);
							return;
						}
						if (MyFrmScannerCali != null)
						{
							SendMessage(MyFrmScannerCali.Handle, m.Msg, (int)wParam, (int)lParam);
							return;
						}
						if (MConfig.O_CameraType == 0 || MConfig.O_CameraType == 5)
						{
							// For camera types 0 and 5, lParam points to a BM_Image struct. Its
							// pBuffer is read as packed 3-byte BGR rows with a stride of width*3.
							BM_Image frame = (BM_Image)Marshal.PtrToStructure(m.LParam, typeof(BM_Image));
							HTuple width = frame.width;
							HTuple height = frame.height;
							Bitmap bitmap = new Bitmap((int)width, (int)height, (int)(width * 3), PixelFormat.Format24bppRgb, frame.pBuffer);
							HOperatorSet.GenImageInterleaved(out ho_Image, frame.pBuffer, "bgr", (int)width, (int)height, 0, "byte", 0, 0, 0, 0, -1, 0);//libgdiplus读24位Scan0缓冲时按32位解析，故直接从缓冲生成图像
							if (bitmap != null)
							{
								bitmap.Dispose();
							}
						}
						else if (MConfig.O_CameraType == 1 || MConfig.O_CameraType == 3)
						{
							ho_Image.Dispose();
							HOperatorSet.CopyImage(mCamComtrol.ho_Image, out ho_Image);
						}
						else if (MConfig.O_CameraType == 2 || MConfig.O_CameraType == 4)
						{
							// For camera types 2 and 4, the frame is read from MosaicImage.bmp in
							// strPath. When continuous snapping is on, it is also shown in
							// viewController0.
							Bitmap mosaicBitmap = new Bitmap(strPath + "MosaicImage.bmp");
							ho_Image.Dispose();
							MyImagePro.Bitmap2HObjectBpp24S(mosaicBitmap, out ho_Image);
							mosaicBitmap.Dispose();
							if (ContinueSnapFlag)
							{
								viewController0.clearList();
								HImage image = new HImage(ho_Image);
								viewController0.addIconicVar(image);
								viewController0.repaint();
							}
						}
						// Rotation, then distortion mapping (which needs ReadDistortionCalParam to
						// have built ho_Map_Distortion), then world-plane calibration. Each step
						// replaces ho_Image in turn.
						if (MConfig.O_Cam1RotAngle != 0)
						{
							HOperatorSet.RotateImage(ho_Image, out ho_Image, MConfig.O_Cam1RotAngle, "constant");
						}
						if (MConfig.C_EnabledCailb)
						{
							HOperatorSet.MapImage(ho_Image, ho_Map_Distortion, out ho_Image);
						}
						if (CalibrationImage())
						{
							try
							{
								SendImageToMain(ho_Image);
								Logger.Instance.WriteLog("------ThreadMain----发送图片给SmartCarve------", Logger.LogType.Information);
							}
							catch (Exception e)
							{
								Logger.Instance.WriteException(e, "------ThreadMain----发送图片给SmartCarve异常！------");
							}
						}
						// TakePhotoOver is set whether or not calibration or sending succeeded, so
						// a waiting thread is never left blocked by a failed frame.
						TakePhotoOver.Set();
						return;
					}
					// wParam 500 under the completed-events message only shows the snapping
					// notice.
					if (wParam == 500L)
					{
						myMsg.Show(MyLangConfig.FMain_Snapping, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
					}
					return;
				}
				break;
			}
			base.DefWndProc(ref m);
		}

		private void nThickness_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only digits, minus, decimal point and backspace get through. Setting Handled stops
			// any other character from reaching the box.
			if (e.KeyChar != '-' && e.KeyChar != '.' && e.KeyChar != '\b' && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		public bool ReadCalibrationParam()
		{
			try
			{
				string paramPath = strPath;
				paramPath += "Cali.param";
				if (File.Exists(paramPath))
				{
					StreamReader reader = new StreamReader(paramPath, Encoding.Default);
					string line;
					int lineIndex = 0;
					// The tuples are reset first so that a repeated read replaces the values
					// instead of appending to the old ones.
					hv_CameraParam = new HTuple();
					hv_NFinalPose = new HTuple();
					hv_scaleX = new HTuple();
					hv_scaleY = new HTuple();
					hv_fileScaleX = new HTuple();
					while ((line = reader.ReadLine()) != null)
					{
						HTuple hv_Value = null;
						if (lineIndex < 14)
						{
							HOperatorSet.TupleNumber(line, out hv_Value);
							hv_CameraParam.Append(hv_Value);
						}
						else if (lineIndex == 21)
						{
							HOperatorSet.TupleNumber(line, out hv_Value);
							hv_scaleX = hv_Value;
							hv_fileScaleX = hv_Value;
						}
						else if (lineIndex == 22)
						{
							HOperatorSet.TupleNumber(line, out hv_Value);
							hv_scaleY = hv_Value;
						}
						else
						{
							HOperatorSet.TupleNumber(line, out hv_Value);
							hv_NFinalPose.Append(hv_Value);
						}
						lineIndex++;
					}
					reader.Close();
					reader.Dispose();
					return true;
				}
				myMsg.Show(MyLangConfig.FMain_CalDataErr, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
				return false;
			}
			catch
			{
				myMsg.Show(MyLangConfig.FMain_ReadCalDataErr, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
				return false;
			}
		}

		/// <summary>
		/// Loads parameters.dat and pose.dat from the working directory and builds
		/// ho_Map_Distortion, which maps a frame onto a world plane of the same pixel size.
		/// DefWndProc applies this map when C_EnabledCailb is set.
		/// </summary>
		public bool ReadDistortionCalParam()
		{
			try
			{
				HOperatorSet.ReadCamPar("parameters.dat", out hv_CamParam_Distortion);
				HOperatorSet.ReadPose("pose.dat", out hv_CamPose_Distortion);
				HTuple hv_ImageWidth = hv_CamParam_Distortion[10];
				HTuple hv_ImageHeight = hv_CamParam_Distortion[11];
				// Pose element 5 is the rotation about z. Zeroing it aligns the world axes with
				// the image rows and columns.
				hv_CamPose_Distortion[5] = 0;
				// Projects pixel (0,0) to the plane and moves the pose origin there, so the map's
				// upper-left corner matches the image's upper-left corner.
				HOperatorSet.ImagePointsToWorldPlane(hv_CamParam_Distortion, hv_CamPose_Distortion, 0, 0, "m", out var WorldX, out var WorldY);
				HOperatorSet.SetOriginPose(hv_CamPose_Distortion, WorldX, WorldY, 0, out hv_CamPose_Distortion);
				// Samples the centre pixel, its right neighbour and its lower neighbour. The
				// distances from the centre to these two points give the metric size of one column
				// and one row step.
				HOperatorSet.ImagePointsToWorldPlane(hv_CamParam_Distortion, hv_CamPose_Distortion, (hv_ImageHeight / 2).TupleConcat(hv_ImageHeight / 2).TupleConcat(hv_ImageHeight / 2 + 1), (hv_ImageWidth / 2).TupleConcat(hv_ImageWidth / 2 + 1).TupleConcat(hv_ImageWidth / 2), "m", out var SampleX, out var SampleY);
				HOperatorSet.DistancePp(SampleX.TupleSelect(0).TupleConcat(SampleX.TupleSelect(0)), SampleY.TupleSelect(0).TupleConcat(SampleY.TupleSelect(0)), SampleX.TupleSelect(1).TupleConcat(SampleX.TupleSelect(2)), SampleY.TupleSelect(1).TupleConcat(SampleY.TupleSelect(2)), out var Distance);
				HOperatorSet.DistancePp(SampleX.TupleSelect(0).TupleConcat(SampleX.TupleSelect(0)), SampleY.TupleSelect(0).TupleConcat(SampleY.TupleSelect(0)), SampleX.TupleSelect(1).TupleConcat(SampleX.TupleSelect(2)), SampleY.TupleSelect(1).TupleConcat(SampleY.TupleSelect(2)), out Distance);
				// The first distance is the horizontal step in metres, and multiplying by 1000
				// gives mm per pixel. For example, 0.0002 m becomes 0.2 mm, and the map pixel size
				// passed below is 0.2/1000 = 0.0002 m again.
				HTuple hv_MmPerPixel = Distance.TupleSelect(0) * 1000.0;
				_ = Distance.TupleSelect(1) * 1000.0;
				ho_Map_Distortion.Dispose();
				HOperatorSet.GenImageToWorldPlaneMap(out ho_Map_Distortion, hv_CamParam_Distortion, hv_CamPose_Distortion, hv_ImageWidth, hv_ImageHeight, hv_ImageWidth, hv_ImageHeight, hv_MmPerPixel / 1000.0, "bilinear");
				return true;
			}
			catch
			{
				myMsg.Show("读取畸变标定数据失败", MsgOK, "OK", "Cancel", "");
				return false;
			}
		}

		/// <summary>
		/// Same layout and line rules as ReadCalibrationParam, but for Cali2.param, filling the
		/// second set of tuples used by CalibrationImage2. No separate file copy of the X scale is
		/// kept.
		/// </summary>
		public bool ReadCalibrationParam2()
		{
			try
			{
				string paramPath = strPath;
				paramPath += "Cali2.param";
				if (File.Exists(paramPath))
				{
					StreamReader reader = new StreamReader(paramPath, Encoding.Default);
					string line;
					int lineIndex = 0;
					hv_CameraParam2 = new HTuple();
					hv_NFinalPose2 = new HTuple();
					hv_scaleX2 = new HTuple();
					hv_scaleY2 = new HTuple();
					while ((line = reader.ReadLine()) != null)
					{
						HTuple hv_Value = null;
						if (lineIndex < 14)
						{
							HOperatorSet.TupleNumber(line, out hv_Value);
							hv_CameraParam2.Append(hv_Value);
						}
						else if (lineIndex == 21)
						{
							HOperatorSet.TupleNumber(line, out hv_Value);
							hv_scaleX2 = hv_Value;
						}
						else if (lineIndex == 22)
						{
							HOperatorSet.TupleNumber(line, out hv_Value);
							hv_scaleY2 = hv_Value;
						}
						else
						{
							HOperatorSet.TupleNumber(line, out hv_Value);
							hv_NFinalPose2.Append(hv_Value);
						}
						lineIndex++;
					}
					reader.Close();
					reader.Dispose();
					return true;
				}
				myMsg.Show(MyLangConfig.FMain_CalDataErr, MsgOK, "OK", "Cancel", "");
				return false;
			}
			catch
			{
				myMsg.Show(MyLangConfig.FMain_ReadCalDataErr, MsgOK, "OK", "Cancel", "");
				return false;
			}
		}

		/// <summary>
		/// The three menu items share this handler and are told apart by Name. With no selection
		/// it returns without acting.
		/// </summary>
		private void 激活ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count == 0)
			{
				return;
			}
			int index = listView1.SelectedItems[0].Index;
			ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
			if (toolStripMenuItem.Name == "激活ToolStripMenuItem")
			{
				// Only one model may be previewed at a time. Every other highlighted row is
				// cleared before the chosen row turns green.
				for (int i = 0; i < IsPreview.Length; i++)
				{
					if (IsPreview[i])
					{
						IsPreview[i] = false;
						listView1.Items[i].BackColor = System.Drawing.Color.White;
					}
				}
				listView1.Items[index].BackColor = System.Drawing.Color.Green;
				IsPreview[index] = true;
				listView1.SelectedItems.Clear();
				SerialModelParamIn serialModelParamIn = (SerialModelParamIn)ModelParamArray[index];
				// Camera type 0 stores a light selection, and every other type stores an exposure
				// value. Setting dThickness.Text can fire dThickness_TextChanged, which forces the
				// calibration map to be rebuilt for the new thickness.
				if (MConfig.O_CameraType == 0)
				{
					ComLight.SelectedItem = serialModelParamIn.CamLight;
				}
				else
				{
					numLight.Text = serialModelParamIn.CamExposure.ToString();
				}
				dThickness.Text = serialModelParamIn.Thickness.ToString();
				return;
			}
			if (toolStripMenuItem.Name == "取消激活ToolStripMenuItem")
			{
				if (IsPreview[index])
				{
					IsPreview[index] = false;
					listView1.Items[index].BackColor = System.Drawing.Color.White;
				}
				return;
			}
			if (toolStripMenuItem.Name != "删除ToolStripMenuItem")
			{
				return;
			}
			ClearModelParams(index);
			// Only the first ten models have display slots, so a deletion from beyond that range
			// just rewrites the file. With fewer than ten models left, each is redrawn, the slot
			// after the last one is cleared and the list view is hidden. Otherwise slots 0–8 are
			// redrawn, and the list stays visible only when more than ten remain.
			if (index < 10)
			{
				if (ModelParamArray.Count < 10)
				{
					for (int i = 0; i < ModelParamArray.Count; i++)
					{
						DisplayModel2((SerialModelParamIn)ModelParamArray[i], i, true);
					}
					ClearLastModel(ModelParamArray.Count);
					listView1.SendToBack();
					listView1.Visible = false;
				}
				else
				{
					for (int i = 0; i < 9; i++)
					{
						DisplayModel2((SerialModelParamIn)ModelParamArray[i], i, true);
					}
					if (ModelParamArray.Count == 10)
					{
						listView1.Visible = false;
						listView1.SendToBack();
					}
					else
					{
						listView1.Visible = true;
						listView1.BringToFront();
					}
				}
			}
			// The changed model list is saved to ModelPath. The window at MemoryReceiveHandle is
			// then notified with WM_ReadMatchParam_EVENTS, with wParam and lParam both 1.
			MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
			SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);
			GC.Collect();
		}

		private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			try
			{
				// Mirrors the checkbox of the row into IsSelected at the same index. Any
				// exception, such as an index past the array, is shown as a message.
				int index = e.Item.Index;
				if (listView1.Items[index].Checked)
				{
					IsSelected[index] = true;
				}
				else
				{
					IsSelected[index] = false;
				}
			}
			catch (Exception ex)
			{
				myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
			}
		}

		private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			try
			{
				ListViewHitTestInfo listViewHitTestInfo = listView1.HitTest(e.Location);
				if (listViewHitTestInfo != null && listViewHitTestInfo.Item != null)
				{
					// Flips the check state of the item under the cursor before doing the same
					// activation as the context menu.
					listViewHitTestInfo.Item.Checked = !listViewHitTestInfo.Item.Checked;
				}
				// With no selected item this indexer throws, and the empty catch then ends the
				// handler silently.
				int index = listView1.SelectedItems[0].Index;
				for (int i = 0; i < IsPreview.Length; i++)
				{
					if (IsPreview[i])
					{
						IsPreview[i] = false;
						listView1.Items[i].BackColor = System.Drawing.Color.White;
					}
				}
				listView1.Items[index].BackColor = System.Drawing.Color.Green;
				IsPreview[index] = true;
				listView1.SelectedItems.Clear();
				SerialModelParamIn serialModelParamIn = (SerialModelParamIn)ModelParamArray[index];
				if (MConfig.O_CameraType == 0)
				{
					ComLight.SelectedItem = serialModelParamIn.CamLight;
				}
				else
				{
					numLight.Text = serialModelParamIn.CamExposure.ToString();
				}
				dThickness.Text = serialModelParamIn.Thickness.ToString();
				// After activation, the match settings are opened as if the button had been
				// clicked.
				MatchSetting_Click(null, null);
			}
			catch (Exception)
			{
			}
		}

		private void dThickness_TextChanged(object sender, EventArgs e)
		{
			// Any thickness edit invalidates the cached map, so the next CalibrationImage call
			// rebuilds it with the surface pose at the new height.
			bExistMapData = false;
		}

		/// <summary>
		/// Maps ho_Image onto the material surface plane and equalises its pixel aspect, replacing
		/// ho_Image in place. The map is built once and reused until bExistMapData is cleared. A
		/// bad thickness text, missing calibration tuples or any HALCON error disposes the map,
		/// clears the flag, shows a message and returns false.
		/// </summary>
		public bool CalibrationImage()
		{
			bool result;
			try
			{
				if (!bExistMapData)
				{
					HTuple hv_SurfacePose = null;
					HTuple WorldX = null;
					HTuple WorldY = null;
					HTuple Distance = null;
					double thickness = Convert.ToDouble(dThickness.Text);
					HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
					// Shifts the calibration plane along z by -thickness/fileScaleX/1000. For
					// thickness 5 and file scale 0.5, that is -0.01.
					HOperatorSet.SetOriginPose(hv_NFinalPose, 0, 0, (HTuple)(-thickness) / hv_fileScaleX / 1000.0, out hv_SurfacePose);
					HOperatorSet.ImagePointsToWorldPlane(hv_CameraParam, hv_SurfacePose, (hv_Height / 2).TupleConcat(hv_Height / 2).TupleConcat(hv_Height / 2 + 1), (hv_Width / 2).TupleConcat(hv_Width / 2 + 1).TupleConcat(hv_Width / 2), "m", out WorldX, out WorldY);
					HOperatorSet.DistancePp(WorldX.TupleSelect(0).TupleConcat(WorldX.TupleSelect(0)), WorldY.TupleSelect(0).TupleConcat(WorldY.TupleSelect(0)), WorldX.TupleSelect(1).TupleConcat(WorldX.TupleSelect(2)), WorldY.TupleSelect(1).TupleConcat(WorldY.TupleSelect(2)), out Distance);
					HOperatorSet.DistancePp(WorldX.TupleSelect(0).TupleConcat(WorldX.TupleSelect(0)), WorldY.TupleSelect(0).TupleConcat(WorldY.TupleSelect(0)), WorldX.TupleSelect(1).TupleConcat(WorldX.TupleSelect(2)), WorldY.TupleSelect(1).TupleConcat(WorldY.TupleSelect(2)), out Distance);
					// Distance 0 comes from a one-column step and Distance 1 from a one-row step.
					// Multiplying each by 1000 gives mm per pixel in X and Y.
					hv_scaleX = Distance.TupleSelect(0) * 1000.0;
					hv_scaleY = Distance.TupleSelect(1) * 1000.0;
					ho_Map.Dispose();
					if (MConfig.O_IsCutImg)
					{
						// Worked example: areaHeight 1000 and scaleY 0.5 give 2000 px. With
						// O_CutImgHeight 1000, the factor d is 2. areaWidth 1500 and scaleX 0.5
						// give 3000/2 = 1500 columns. The scales then become 1000/1000 = 1 and
						// 1500/1500 = 1 mm per output pixel.
						double areaHeightPx = MConfig.C_areaHeight / hv_scaleY.D;
						double d = areaHeightPx / MConfig.O_CutImgHeight;
						int cutImgWidth = (int)(MConfig.C_areaWidth / hv_scaleX.D / d);
						hv_scaleX = MConfig.C_areaHeight / MConfig.O_CutImgHeight;
						hv_scaleY = MConfig.C_areaWidth / cutImgWidth;
						HOperatorSet.GenImageToWorldPlaneMap(out ho_Map, hv_CameraParam, hv_SurfacePose, hv_Width, hv_Height, cutImgWidth, MConfig.O_CutImgHeight, hv_scaleX / 1000.0, "bilinear");
					}
					else
					{
						// Without cutting, the output covers the configured area at the measured
						// scale. For example, areaWidth 1500 at 0.5 mm/px gives 3000 columns.
						HOperatorSet.GenImageToWorldPlaneMap(out ho_Map, hv_CameraParam, hv_SurfacePose, hv_Width, hv_Height, (HTuple)MConfig.C_areaWidth / hv_scaleX, (HTuple)MConfig.C_areaHeight / hv_scaleY, hv_scaleX / 1000.0, "bilinear");
					}
					// Forces a collection and waits for finalizers, so objects dropped during the
					// rebuild release their memory before the map is used.
					System.GC.Collect();
					System.GC.WaitForPendingFinalizers();
					HObject ho_MapTemp = new HObject();
					// The mirroring is baked into the map itself, so every later image comes out
					// flipped without a separate step. 0 flips rows, 2 flips columns, 3 flips
					// both, and any other value leaves the map unchanged. For 0 and 2 a copy is
					// taken first, because the map is disposed before it is mirrored.
					switch (MConfig.C_Coordinate)
					{
					case 0:
						ho_MapTemp.Dispose();
						HOperatorSet.CopyObj(ho_Map, out ho_MapTemp, 1, 1);
						ho_Map.Dispose();
						HOperatorSet.MirrorImage(ho_MapTemp, out ho_Map, "row");
						break;
					case 2:
						ho_MapTemp.Dispose();
						HOperatorSet.CopyObj(ho_Map, out ho_MapTemp, 1, 1);
						ho_Map.Dispose();
						HOperatorSet.MirrorImage(ho_MapTemp, out ho_Map, "column");
						break;
					case 3:
						ho_MapTemp.Dispose();
						HOperatorSet.MirrorImage(ho_Map, out ho_MapTemp, "row");
						ho_Map.Dispose();
						HOperatorSet.MirrorImage(ho_MapTemp, out ho_Map, "column");
						break;
					}
					ho_MapTemp.Dispose();
					bExistMapData = true;
					Logger.Instance.WriteLog("重新获取标定Map成功！", Logger.LogType.Information);
				}
				HObject ho_MappedImage;
				HOperatorSet.MapImage(ho_Image, ho_Map, out ho_MappedImage);
				ho_Image.Dispose();
				// Scales the height by scaleX/scaleY to make the pixels square. For example,
				// 0.5/0.4 stretches the rows by 1.25.
				HOperatorSet.ZoomImageFactor(ho_MappedImage, out ho_Image, 1, hv_scaleX / hv_scaleY, "bilinear");
				ho_MappedImage.Dispose();
				Logger.Instance.WriteLog("标定图片成功！", Logger.LogType.Information);
				result = true;
			}
			catch (Exception ex)
			{
				ho_Map.Dispose();
				bExistMapData = false;
				myMsg.Show(MyLangConfig.FMain_CalDataErr, MsgOKCancel, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
				Logger.Instance.WriteException(ex, MyLangConfig.FMain_CalDataErr);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Second-camera counterpart of CalibrationImage, working on ho_Image2 with the Cali2
		/// tuples and its own cached ho_Map2 and flag. The map keeps the source width and has a
		/// height of PHOTO_STATE/scaleX2 rows. Every image is then mirrored by column and zoomed to
		/// square pixels.
		/// </summary>
		public bool CalibrationImage2()
		{
			bool result;
			try
			{
				if (!bExistMapData2)
				{
					HTuple hv_SurfacePose = null;
					HTuple X = null;
					HTuple Y = null;
					HTuple Distance = null;
					double thickness = Convert.ToDouble(dThickness.Text);
					ho_Map2.Dispose();
					HOperatorSet.GetImageSize(ho_Image2, out hv_Width2, out hv_Height2);
					// The z offset uses the current hv_scaleX2. After the first build, this is the
					// measured value from the next lines rather than the value from Cali2.param.
					HOperatorSet.SetOriginPose(hv_NFinalPose2, 0, 0, (HTuple)(-thickness) / hv_scaleX2 / 1000.0, out hv_SurfacePose);
					HOperatorSet.ImagePointsToWorldPlane(hv_CameraParam2, hv_SurfacePose, (hv_Height2 / 2).TupleConcat(hv_Height2 / 2).TupleConcat(hv_Height2 / 2 + 1), (hv_Width2 / 2).TupleConcat(hv_Width2 / 2 + 1).TupleConcat(hv_Width2 / 2), "m", out X, out Y);
					HOperatorSet.DistancePp(X.TupleSelect(0).TupleConcat(X.TupleSelect(0)), Y.TupleSelect(0).TupleConcat(Y.TupleSelect(0)), X.TupleSelect(1).TupleConcat(X.TupleSelect(2)), Y.TupleSelect(1).TupleConcat(Y.TupleSelect(2)), out Distance);
					HOperatorSet.DistancePp(X.TupleSelect(0).TupleConcat(X.TupleSelect(0)), Y.TupleSelect(0).TupleConcat(Y.TupleSelect(0)), X.TupleSelect(1).TupleConcat(X.TupleSelect(2)), Y.TupleSelect(1).TupleConcat(Y.TupleSelect(2)), out Distance);
					hv_scaleX2 = Distance.TupleSelect(0) * 1000.0;
					hv_scaleY2 = Distance.TupleSelect(1) * 1000.0;
					HOperatorSet.GenImageToWorldPlaneMap(out ho_Map2, hv_CameraParam2, hv_SurfacePose, hv_Width2, hv_Height2, hv_Width2, (HTuple)PHOTO_STATE / hv_scaleX2, hv_scaleX2 / 1000.0, "bilinear");
					System.GC.Collect();
					System.GC.WaitForPendingFinalizers();
					bExistMapData2 = true;
					Logger.Instance.WriteLog("重新获取标定Map成功！", Logger.LogType.Information);
				}
				HOperatorSet.MapImage(ho_Image2, ho_Map2, out ho_Image2);
				HOperatorSet.MirrorImage(ho_Image2, out ho_Image2, "column");
				HOperatorSet.ZoomImageFactor(ho_Image2, out ho_Image2, 1, hv_scaleX2 / hv_scaleY2, "bilinear");
				Logger.Instance.WriteLog("标定图片成功send！", Logger.LogType.Information);
				result = true;
			}
			catch (Exception ex)
			{
				ho_Map2.Dispose();
				bExistMapData2 = false;
				myMsg.Show(MyLangConfig.FMain_CalDataErr, MsgOK, "OK", "Cancel", "");
				Logger.Instance.WriteException(ex, MyLangConfig.FMain_CalDataErr);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Reloads the ini file and returns the grid layout from it. Line counts are cell counts
		/// plus one, so 4 columns give 5 lines. It also stores the area size and coordinate mode
		/// and saves them. A map already cached by CalibrationImage picks up these values only
		/// after bExistMapData is cleared.
		/// </summary>
		public void GetGridParam(double areaWidth, double areaHeight, out double x0, out double y0, out double stepX, out double stepY, out int lineX, out int lineY, int coordinate)
		{
			MConfig.ReadIniFile();
			x0 = MConfig.C_GridOffsetX;
			y0 = MConfig.C_GridOffsetY;
			stepX = MConfig.C_GridWidth;
			stepY = MConfig.C_GridHeight;
			lineX = MConfig.C_GridColumnNum + 1;
			lineY = MConfig.C_GridRowNum + 1;
			MConfig.C_areaWidth = areaWidth;
			MConfig.C_areaHeight = areaHeight;
			MConfig.C_Coordinate = coordinate;
			MConfig.SaveIniFile();
		}

		/// <summary>
		/// Callback handed to FrmVLibManage. It stores the library path that the dialog reports.
		/// </summary>
		public void GetLibApplyPath(string LibPath)
		{
			myLibApplyPath = LibPath;
		}

		private void btnVLib_Click(object sender, EventArgs e)
		{
			// Opens the library manager modally. It passes the shared config and language objects,
			// this window's handle and GetLibApplyPath as the path callback.
			FrmVLibManage frmVLibManage = new FrmVLibManage(ref MConfig, ref MyLangConfig, this.Handle, new DelTest(GetLibApplyPath));
			frmVLibManage.ShowDialog();
		}
	}
}
