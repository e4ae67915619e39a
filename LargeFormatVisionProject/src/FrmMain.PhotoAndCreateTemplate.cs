/*
 * Runs the main form's calibration, edge and match-setting dialogs, camera capture and live
 * preview, and template creation. Capture is split between threads: CamSnap_Click only raises
 * TakePhotoFlag and resets TakePhotoOver, and the polling loop in TakePhotoRunning grabs the frame
 * and waits for that event. Template work talks to a separate matching window through SendMessage
 * and waits on the LoadModelOver or GenTempOver events with timeouts. ModelParamArray,
 * ModelImagesArray and ModelMatchArray are indexed by the same template index. After a change, the
 * parameter list is written with WriteModelParam, and only then is WM_ReadMatchParam_EVENTS sent
 * so the other window rereads it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using InteractiveROI;
using System.Runtime.InteropServices;
using HalconDotNet;
using MvCamCtrl.NET;
using ShapeMatchTool;
using System.Runtime.Serialization.Formatters.Binary;
using RenveBex;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;

namespace LargeFormatVisionProject
{
    public partial class FrmMain : Form
    {
        #region 进程间通信

        /// <summary>
        /// Disables the capture, preview, light, matching, template, edge, calibration and
        /// thickness controls, then shows the licence error. Nothing in this code enables them
        /// again.
        /// </summary>
        public void FrmMainLicenceError()
        {
            CamSnap.Enabled = false;
            ConSnap.Enabled = false;
            ComLight.Enabled = false;
            MatchSetting.Enabled = false;
            CreateTemplate.Enabled = false;
            Match.Enabled = false;
            LoadTemplate.Enabled = false;
            ClearTemplate.Enabled = false;
            SaveTemplate.Enabled = false;
            EdgeSetting.Enabled = false;
            GetEdge.Enabled = false;
            Calibrate.Enabled = false;
            dThickness.Enabled = false;
            myMsg.Show(MyLangConfig.FMain_VisionLicErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
        }
        #endregion

        #region 标定
        #region 主线程
        /// <summary>
        /// Runs NewCalFrm on a thread-pool thread through Task.Run, so the modal calibration dialog
        /// blocks that worker and not the UI thread. An exception thrown in the worker comes back
        /// through the await and is shown in the catch.
        /// </summary>
        private async void Calibrate_Click(object sender, EventArgs e)
        {
            //做一组线程运行状态校验判断
            if (CheckThreadIsBusy())
            {
                return;
            }
            // A non-null MyFrmCalibration means a calibration dialog is still open, because
            // NewCalFrm clears the field only after the dialog closes. A second click restores
            // that dialog instead of opening another.
            if (this.MyFrmCalibration != null)
            {
                this.MyFrmCalibration.WindowState = FormWindowState.Normal;
                this.MyFrmCalibration.BringToFront();
                return;
            }
            try
            {
                await Task.Run(() =>
                  {
                      NewCalFrm();
                  });
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
            }

        }
        #region 封装函数
        /// <summary>
        /// Runs after the calibration dialog closes, in this order: reload the INI configuration,
        /// re-read the calibration data into bExistCaliData, release the form, and reload
        /// distortion parameters only when C_EnabledCailb is set. Clearing MyFrmCalibration lets
        /// the next click create a fresh dialog.
        /// </summary>
        private void NewCalFrm()
        {
            this.MyFrmCalibration = new FrmCalibration(ref MConfig, ref MyLangConfig, strPath, MainIntPtr, mCamComtrol, 1);
            this.MyFrmCalibration.ShowDialog();

            // A failed INI read only shows a message. The calibration and distortion reload below
            // still run.
            if (!MConfig.ReadIniFile())
            {
                myMsg.Show(MyLangConfig.FMain_ReadEgdeParamErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
            bExistCaliData = ReadCalibrationParam();
            MyFrmCalibration.Dispose();
            MyFrmCalibration = null;
            if (MConfig.C_EnabledCailb)
            {
                ReadDistortionCalParam();
            }
            // The map is flagged absent and ho_Map is released, so any map built before this
            // calibration is no longer offered as existing.
            bExistMapData = false;
            ho_Map.Dispose();
        }
        #endregion
        #endregion

        #endregion

        #region 提点设置
        /// <summary>
        /// The dialog receives hv_scaleX and hv_scaleY as doubles, so it is only opened once
        /// calibration data exists. Settings are read from and saved to
        /// Config\EdgeAndCalibConfig.xml under strPath.
        /// </summary>
        private void EdgeSetting_Click(object sender, System.EventArgs e)
        {
            if (!bExistCaliData)
            {
                myMsg.Show(MyLangConfig.FMain_CalDataErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr); return;
            }
            //做一组线程运行状态校验判断
            if (CheckThreadIsBusy())
            {
                return;
            }
            try
            {
                FrmEdgeSetting MyFrmEdgeSetting = new FrmEdgeSetting(ref MConfig, ref MyLangConfig,
                    ho_Image, hv_scaleX.D, hv_scaleY.D, strPath + "Config" + "\\EdgeAndCalibConfig.xml");
                MyFrmEdgeSetting.ShowDialog();
                MyFrmEdgeSetting.Dispose();
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
            }
        }
        #endregion

        #region 匹配参数设置
        /// <summary>
        /// Edits the match parameters of the first previewed template, or opens the dialog with no
        /// template when none is previewed. For a previewed index it asks the matching window to
        /// load that template, waits for the reply, reads the template image from shared memory and
        /// builds an HImage from it. After the dialog, the edited parameters and match models are
        /// stored back at the same index, persisted, and announced to the matching window.
        /// </summary>
        private void MatchSetting_Click(object sender, System.EventArgs e)
        {
            if (!bExistCaliData)
            {
                myMsg.Show(MyLangConfig.FMain_CalDataErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr); return;
            }
            //做一组线程运行状态校验判断
            if (CheckThreadIsBusy())
            {
                return;
            }
            try
            {
                #region 定义参数名
                RenveBex.SerialModelParamIn model = new RenveBex.SerialModelParamIn();
                HalconDotNet.HImage Img = null;
                ShapeMatchTool.ShapeMatch[] matchngModel = new ShapeMatchTool.ShapeMatch[3];
                ArrayList ModelPreViewIndex = new ArrayList();
                // Stays true only when no entry in IsPreview is set. It selects the null path
                // below.
                Boolean bCheckModel = true;
                int ModelI = 0;
                #endregion
                // The break after the first hit means only the lowest previewed index is used, so
                // ModelPreViewIndex holds at most one entry.
                for (int i = 0; i < IsPreview.Length; i++)
                {

                    if (IsPreview[i])
                    {
                        ModelI = i;
                        #region 定义ModelI
                        model = (RenveBex.SerialModelParamIn)ModelParamArray[i];

                        ModelPreViewIndex.Add(i);
                        #endregion
                        // The index is sent one-based. Template 0 is requested as 1.
                        SendMessage(MemoryReceiveHandle, WM_SendLoadByte, i + 1, FrmMainHandle);

                        // The matching window has 10000 ms to signal LoadModelOver. On timeout the
                        // method returns without opening the dialog.
                        if (!LoadModelOver.WaitOne(10000))
                        {
                            myMsg.Show(MyLangConfig.FMain_ReturnMatchResErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                            return;
                        }
                        // Reset so the next request must wait for a fresh signal instead of
                        // passing on this one.
                        LoadModelOver.Reset();

                        #region 获取图像
                        // One byte per pixel. For example, a 2448 x 2048 template gives a
                        // 5,013,504-byte buffer, read from the start of MemImage.
                        byte[] data = new byte[model.ImageWidth * model.ImageHeight];
                        MemImage.Read(ref data, 0, data.Length);

                        HalconDotNet.HObject ho_Img;
                        MyImagePro.ByteToHImage(data, model.ImageWidth, model.ImageHeight, out ho_Img);
                        Img = new HalconDotNet.HImage(ho_Img);
                        ho_Img.Dispose(); data = null;

                        #endregion

                        matchngModel = (ShapeMatchTool.ShapeMatch[])ModelMatchArray[i];
                        bCheckModel = false;
                        break;
                    }
                }

                // No template is previewed, so the dialog opens with a null parameter set, image
                // and model array.
                if (bCheckModel)
                {
                    model = null;
                    Img = null;
                    matchngModel = null;
                }
                FrmMatchSetting MyFrmMatchSetting = new FrmMatchSetting(ref MConfig, ref model, ref matchngModel, Img, ho_Image, ModelPreViewIndex, ref ModelParamArray, MemMatch, MemImage, MemMatchRes, ref MemoryReceiveHandle, ref MemoryReceive,MyLangConfig,strPath, hv_scaleX.D, hv_scaleY.D);
                MyFrmMatchSetting.ShowDialog();
                MyFrmMatchSetting.Dispose();
                // The parameter set is passed by ref. In the no-preview case it is still null
                // here, so this return also keeps Img.Dispose below from running on a null image.
                if (model == null) {
                    return;
                }
                // Looks the matching window up again by its caption, because its handle was handed
                // to the dialog by ref.
                MemoryReceiveHandle = (IntPtr)FindWindow(null, "FrmShapeMatch");
                ModelParamArray[ModelI] = model;
                ModelMatchArray[ModelI] = matchngModel;
                // Only indices 0 to 8 are redrawn with DisplayModel2. For example, index 9 or
                // higher is stored and saved but not redisplayed.
                if (ModelI < 9)
                {
                    DisplayModel2(model, ModelI, false);

                }
                Img.Dispose();
                // The file is written before the notification, so the matching window rereads the
                // updated parameters.
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);

                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);

                // Forces a collection after the large image buffer and the HALCON objects above
                // are released.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
            }
        }
        #endregion

        #region 拍照
        /// <summary>
        /// Does not capture anything itself. It raises TakePhotoFlag for the TakePhotoRunning loop
        /// and resets TakePhotoOver, so that loop's wait needs a signal raised after this click.
        /// </summary>
        private void CamSnap_Click(object sender, System.EventArgs e)
        {
            if (!bExistCaliData)
            {
                myMsg.Show(MyLangConfig.FMain_CalDataErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr); return;
            }
            //做一组线程运行状态校验判断
            if (CheckThreadIsBusy())
            {
                return;
            }
            TakePhotoFlag = true;
            Logger.Instance.WriteLog("------ThreadMain----拍照标志位置true------", Logger.LogType.Information);
            TakePhotoOver.Reset();
        }
        /// <summary>
        /// A background loop that never returns. It checks TakePhotoFlag every PHOTO_STATE
        /// milliseconds. When the flag is set, it reports status 0 to the main window, grabs a
        /// frame, and usually waits for TakePhotoOver to learn that the picture arrived. The flag
        /// is cleared at the end of each pass, so one click gives one capture.
        /// </summary>
        public void TakePhotoRunning()
        {
            Logger.Instance.WriteLog("--------------------ThreadTakePhotoStartig--------------------", Logger.LogType.Information);
            while (true)
            {
                if (TakePhotoFlag)//启动拍照
                {
                    Logger.Instance.WriteLog("----------ThreadTakePhoto---拍照标志位触发，启动拍照---", Logger.LogType.Information);

                    #region 拍照
                    try
                    {
                        SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, 0);
                        Logger.Instance.WriteLog("----------ThreadTakePhoto----开始拍照------", Logger.LogType.Information);
                        //抓图
                        int result = mCamComtrol.GrapPicture();

                        // A result of -1 means the grab failed, and status -1 is reported. If
                        // IsTakePhotoSucceed was true, it is cleared and status 2 is sent to this
                        // form's own handle, and the pass goes on to the IsreInitCamera check.
                        // Otherwise the flag is dropped and no wait is done.
                        if (-1 == result)
                        {
                            SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, -1);
                            if (IsTakePhotoSucceed)
                            {
                                IsTakePhotoSucceed = false;
                                //线程函数2
                                SendMessage(this.Handle, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, 2);
                            }
                            else
                            {
                                TakePhotoFlag = false;
                                continue;
                            }
                        }

                        // When IsreInitCamera is false, the flag is cleared and the loop returns
                        // to polling without waiting on TakePhotoOver, even after a successful
                        // grab.
                        if (!IsreInitCamera)
                        {
                            TakePhotoFlag = false;
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        // After an exception the code falls through to the wait below, so a
                        // timeout can still be reported for the same capture.
                        SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, -1);
                        myMsg.Show(MyLangConfig.FMain_SnapErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        Logger.Instance.WriteException(ex, "----------ThreadTakePhoto----拍照失败------");
                    }
                    // Camera type 4 gets 25000 ms for the picture to arrive. Every other type gets
                    // 6000 ms. On timeout, status -1 goes to the main window, status 3 goes to
                    // this form, and a message is shown.
                    if (MConfig.O_CameraType == 4)
                    {
                        //等待拍照接收照片
                        if (!TakePhotoOver.WaitOne(25000))
                        {
                            SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, -1);
                            //线程函数3
                            SendMessage(this.Handle, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, 3);
                            myMsg.Show(MyLangConfig.FMain_TakePicOverTime, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);

                            Logger.Instance.WriteLog("----------ThreadTakePhoto---拍照接收照片超时！！！------", Logger.LogType.Information);
                        }
                    }
                    else
                    {
                        //等待拍照接收照片
                        if (!TakePhotoOver.WaitOne(6000))
                        {
                            SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, -1);
                            //线程函数3
                            SendMessage(this.Handle, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, 3);
                            myMsg.Show(MyLangConfig.FMain_TakePicOverTime, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);

                            Logger.Instance.WriteLog("----------ThreadTakePhoto---拍照接收照片超时！！！------", Logger.LogType.Information);
                        }
                    }
                    #endregion

                    // Cleared only after the wait, so a click made during the wait does not start
                    // a second capture until this pass ends.
                    TakePhotoFlag = false;
                    Logger.Instance.WriteLog("----------ThreadTakePhoto---拍照标志位置false------", Logger.LogType.Information);
                }
                System.Threading.Thread.Sleep(PHOTO_STATE);
            }

        }

        /// <summary>
        /// Re-initialises the camera, reports status 0, and does one test grab. A grab result of -1
        /// reports -1 and returns false. On success, live view is opened in ImagePicBox and the
        /// preview button shows the close-preview text, so the button matches the open live view.
        /// </summary>
        private bool reInitCamera()
        {
            if (mCamComtrol.ReInitCamera())
            {
                SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, 0);
                if (-1 == mCamComtrol.GrapPicture())
                {
                    SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, -1);
                    return false;
                }
                mCamComtrol.OpenLiveView(this.ImagePicBox.Handle);
                ConSnap.Text = MyLangConfig.FMain_ClosePre;
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 连续预览
        /// <summary>
        /// Toggles preview, using the button text as state: text equal to FMain_Preview means
        /// preview is off. Type 0 opens or closes live view in ImagePicBox. Types 1 and 3 open
        /// FrmImageShow on a worker thread and restore the Preview text when it closes. Type 2 only
        /// changes the text.
        /// </summary>
        private async void ConSnap_Click(object sender, EventArgs e)
        {
            try
            {
                // The text is switched before the camera-type branch. For type 2, and for an
                // FrmImageShow that is already open, the button keeps the close-preview text even
                // though nothing new was opened.
                if (ConSnap.Text == MyLangConfig.FMain_Preview)
                {
                    ConSnap.Text = MyLangConfig.FMain_ClosePre;

                    if (MConfig.O_CameraType == 0)
                    {//opencv相机处理方式
                        this.mCamComtrol.OpenLiveView(ImagePicBox.Handle);

                    }
                    else if (MConfig.O_CameraType == 1 || MConfig.O_CameraType == 3)
                    {//相机处理
                        if (this.MyImageShow != null)
                        {
                            this.MyImageShow.WindowState = FormWindowState.Normal;
                            this.MyImageShow.BringToFront();
                            return;
                        }
                        await Task.Run(() =>
                        {
                            NewImageShowFrm();
                        });
                        // The await resumes on the UI context of this event handler, so the button
                        // text is set on the UI thread after the dialog closes.
                        ConSnap.Text = MyLangConfig.FMain_Preview;
                    }
                    else if (MConfig.O_CameraType == 2)//halcon DalSA相机采集
                    {
                        return;
                    }
                }
                else
                {
                    ConSnap.Text = MyLangConfig.FMain_Preview;
                    if (MConfig.O_CameraType == 0)
                    {
                        this.mCamComtrol.CloseLiveView();
                    }
                    else if (MConfig.O_CameraType == 1 || MConfig.O_CameraType == 3)
                    {

                    }
                    else if (MConfig.O_CameraType == 2)
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
                Logger.Instance.WriteException(ex, "----------ThreadTakePhoto----拍照失败------");
            }


        }

        /// <summary>
        /// Same pattern as NewCalFrm: the modal dialog blocks the worker thread, then the form is
        /// disposed and the field cleared so ConSnap_Click can open a new one.
        /// </summary>
        private void NewImageShowFrm()
        {
            this.MyImageShow = new FrmImageShow(mCamComtrol, this.MConfig);
            this.MyImageShow.ShowDialog();
            MyImageShow.Dispose();
            this.MyImageShow = null;
        }
        /// <summary>
        /// An endless display loop. It waits until the camera image object is initialised, rotates
        /// it when O_Cam1RotAngle is non-zero, wraps it in an HImage, hands it to viewController0
        /// and repaints. Any exception is swallowed, and the loop sleeps 200 ms and forces a
        /// collection on every pass.
        /// </summary>
        private void ConSnapRunning()
        {
            while (true)
            {
                try
                {
                    // Spins without sleeping until the image is initialised, keeping one core busy
                    // while no image exists.
                    while (this.mCamComtrol.MVSCamera1.hPylonImage.IsInitialized() == false)
                    {
                        continue;
                    }

                    if (mCamComtrol.MVSCamera1.hPylonImage.IsInitialized())
                    {
                        //旋转原图
                        if (MConfig.O_Cam1RotAngle != 0)
                        {
                            // The rotated result replaces the camera's image field, so later
                            // readers of hPylonImage get the rotated image.
                            HOperatorSet.RotateImage(mCamComtrol.MVSCamera1.hPylonImage, out mCamComtrol.MVSCamera1.hPylonImage, MConfig.O_Cam1RotAngle, "constant");
                        }

                        HImage image = new HImage(mCamComtrol.MVSCamera1.hPylonImage);

                        //*********图像 ***********
                        viewController0.addIconicVar(image);
                        viewController0.repaint();
                    }
                }
                catch (Exception)
                {

                }
                // With the 200 ms pause, the view refreshes at most about five times a second,
                // fewer when processing takes longer.
                System.Threading.Thread.Sleep(200);
                System.GC.Collect();
            }
        }

        #endregion

        #region 文本框查询----匹配结果
        /// <summary>
        /// The selected text is kept in ExposureData for every camera type and is later stored as
        /// CamLight on new templates. Only camera type 0 also sends it to the camera, after
        /// ExposureReflect turns it into a ulong.
        /// </summary>
        private void ComLight_SelectedIndexChanged(object sender, EventArgs e)
        {

            ExposureData = ComLight.SelectedItem.ToString();

            if (MConfig.O_CameraType == 0)
            {
                ulong iLight;
                iLight = ExposureReflect(ExposureData);
                mCamComtrol.SetComLight(iLight);
            }
        }
        /// <summary>
        /// Lets through digits and backspace (character code 8) only. Every other key press is
        /// marked handled and dropped.
        /// </summary>
        private void numLight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 8 && !(char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// Creates a new template, or replaces the one at CurModeIndex when IsModTemp is set. It
        /// asks the matching window for feature points, checks their count against the match mode,
        /// and stores the grey image bytes. It then fills SerialGenModelPar from the configuration,
        /// crops and saves the template image, and builds the match models. On success the list or
        /// display is updated. On failure the added or replaced entries are rolled back, and the
        /// parameter file is written and announced either way.
        /// </summary>
        private void CreateTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // The check uses > 30. A collection holding 30 templates still passes and grows to
                // 31.
                if (ModelParamArray.Count > 30)
                {
                    myMsg.Show(MyLangConfig.FMain_NineTems, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    return;
                }

                FrmModelName MyFrmModelName = new FrmModelName(MyLangConfig, MConfig);
                MyFrmModelName.ShowDialog();
                MyFrmModelName.Dispose();
                string strModelName = MyFrmModelName.textBox1.Text;
                if (MyFrmModelName.DialogResult == DialogResult.Cancel)//判断用户取消的输入
                    return;

                // A fresh parameter object is created, and GenTempOver is reset before the two
                // messages, so the 10 s wait below only succeeds on a signal raised after them.
                SerialGenModelPar = new SerialModelParamIn();
                GenTempOver.Reset();
                SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_GENERATETPL_STATUS, 0);
                System.Threading.Thread.Sleep(200);
                SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_SET_MATCHPARAM, 0);
                //等待通知创建模板是否完毕----传回模板参数
                if (!GenTempOver.WaitOne(10000))
                {
                    myMsg.Show(MyLangConfig.FMain_ReturnTemParmErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    return;
                }

                #region 重组模板集合中（10 个点）
                // A zero RetsubCount after the reply is treated as a processing error, and nothing
                // is created.
                if (RetsubCount == 0)
                {
                    myMsg.Show(MyLangConfig.FMain_ProcessDataErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    return;
                }

                // More than 10 feature regions are refused. Match modes 2 and 3 also need at least
                // 2, and mode 4 needs at least 3. For example, mode 4 with FTCount 2 is rejected.
                // Other modes have no minimum.
                if (SerialGenModelPar.FTCount > 10)
                {
                    myMsg.Show(MyLangConfig.FMain_TenTemRegions, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    return;
                }

                #region 判断模板数量是否符合规定要求
                if ((MConfig.M_MatchMode == 2) || (MConfig.M_MatchMode == 3))
                {
                    if (SerialGenModelPar.FTCount < 2)
                    {
                        myMsg.Show(MyLangConfig.FMain_RLTwoFeature, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return;
                    }
                }
                else
                    if (MConfig.M_MatchMode == 4)
                {
                    if (SerialGenModelPar.FTCount < 3)
                    {
                        myMsg.Show(MyLangConfig.FMain_RLAThreeFeature, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return;
                    }
                }
                #endregion

                #region 获取图像则数据
                HTuple hv_Ptr, hv_Type, hv_Width, hv_Height;
                HObject ho_BImage;
                ho_BImage = new HObject();
                ho_BImage.Dispose();


                // The colour image is turned into a single-channel grey image. Its pixel pointer
                // then gives width x height bytes, which are copied into data so ho_BImage can be
                // released at once.
                HOperatorSet.Rgb1ToGray(ho_Image, out ho_BImage);
                HOperatorSet.GetImagePointer1(ho_BImage, out hv_Ptr, out hv_Type, out hv_Width, out hv_Height);
                Marshal.AllocHGlobal((int)(((int)(hv_Width)) * ((int)(hv_Height))));
                byte[] data = new byte[(int)hv_Width * (int)hv_Height];
                Marshal.Copy(hv_Ptr.IP, data, 0, (int)hv_Width * (int)hv_Height);

                ho_BImage.Dispose();
                #endregion
                // When there are no templates, ImageDataFile is recreated holding an empty
                // serialized ArrayList, so image data for the first template starts from an empty
                // list.
                if (ModelParamArray.Count == 0)
                {
                    ArrayList AryIn = new ArrayList();

                    using (FileStream fs = new FileStream(this.strPath + "ImageDataFile", FileMode.Create, FileAccess.Write))
                    {
                        BinaryFormatter aFormatter = new BinaryFormatter();
                        aFormatter.Serialize(fs, AryIn);
                        fs.Flush();
                        fs.Dispose();
                        AryIn.Clear();
                    }
                }

                #region 生成共享内存的View 数据
                // Only a new template adds its image bytes. Editing an existing template leaves
                // the stored image data unchanged.
                if (IsModTemp == false)
                {
                    if (!AddStreamImage(data))
                    {
                        myMsg.Show(MyLangConfig.FMain_AddStreamImgFailed, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return;
                    }
                }
                data = null;
                #endregion

                // The current matching settings are copied into the template, so it keeps the
                // settings it was built with even if the configuration changes later.
                SerialGenModelPar.MatchType = MConfig.M_MatchType;//匹配算子
                SerialGenModelPar.MatchMode = MConfig.M_MatchMode;//匹配模式
                SerialGenModelPar.MatchAllNums = MConfig.M_MatchAllNums;//匹配成功个数
                SerialGenModelPar.ImageProcessMode = MConfig.M_ImageProcessMode;//平滑模式
                SerialGenModelPar.Smooth = MConfig.M_Smooth;//平滑系数
                SerialGenModelPar.Contrast = MConfig.M_Contrast;//对比度差值
                SerialGenModelPar.OverlapWidth = MConfig.M_OverlapWidth;//行像素---重叠宽度
                SerialGenModelPar.OverlapHeight = MConfig.M_OverlapHeight;//列像素----重叠高度
                SerialGenModelPar.OverlapAmbiguity = MConfig.M_OverlapAmbiguity;//重叠模糊度
                SerialGenModelPar.IsChekSecondPos = MConfig.M_IsChekSecondPos;//二次定位
                SerialGenModelPar.SecondPosMinGray = MConfig.M_SecondPosMinGray;//二次定位灰度值（最小）
                SerialGenModelPar.SecondPosMaxGray = MConfig.M_SecondPosMaxGray;//二次定位灰度值（最大）
                SerialGenModelPar.M_IntervalMatchNums = MConfig.M_IntervalMatchNums;
                SerialGenModelPar.LowCon = MConfig.M_LowCon;//低对比度值
                SerialGenModelPar.HighCon = MConfig.M_HighCon;//高对比度值
                SerialGenModelPar.MinL = MConfig.M_MinL;//最小长度
                SerialGenModelPar.MatchScore = MConfig.M_MatchScore;//最小分数匹配
                SerialGenModelPar.MatchAngle = MConfig.M_MatchAngle;//最大允许角度
                SerialGenModelPar.Greediness = MConfig.M_Greediness;//模板形状差（有差值禁止生成模板）
                SerialGenModelPar.ImageProcessMode2 = MConfig.M_ImageProcessMode2;//中心十字图像平滑模式
                SerialGenModelPar.Smooth2 = MConfig.M_Smooth2;//中心十字平滑系数
                SerialGenModelPar.Contrast2 = MConfig.M_Contrast2;//中心十字对比度差值
                SerialGenModelPar.OverlapWidth2 = MConfig.M_OverlapWidth2;//中心十字行像素
                SerialGenModelPar.OverlapHeight2 = MConfig.M_OverlapHeight2;//中心十字列像素
                SerialGenModelPar.OverlapAmbiguity2 = MConfig.M_OverlapAmbiguity2;//中心十字重叠模糊度
                SerialGenModelPar.LowCon2 = MConfig.M_LowCon2;//中心十字低对比度值
                SerialGenModelPar.HighCon2 = MConfig.M_HighCon2;//中心十字 高对比度值
                SerialGenModelPar.MinL2 = MConfig.M_MinL2;//中心十字最小长度
                SerialGenModelPar.MatchScore2 = MConfig.M_MatchScore2;//中心十字最小分数匹配
                SerialGenModelPar.MatchAngle2 = MConfig.M_MatchAngle2;//中心十字最大允许角度
                SerialGenModelPar.Greediness2 = MConfig.M_Greediness2;//中心十字模板形状差（有差值禁止生成模板）
                SerialGenModelPar.M_IsMatchRegion = MConfig.M_IsMatchRegion;//是否支持区域匹配

                //加工艺线
                if (MConfig.M_IsMatchRegion)
                {
                    SerialGenModelPar.M_IsYCenter = MConfig.M_IsYCenter;//YCenter是否等于中间Y，中间Y=（Overlap* ImageHeight）/2
                    SerialGenModelPar.M_nOffsetX = MConfig.M_nOffsetX;
                    SerialGenModelPar.M_nOffsetY = MConfig.M_nOffsetY;
                    SerialGenModelPar.M_nIntervalX = MConfig.M_nIntervalX;
                    SerialGenModelPar.M_nIntervalY = MConfig.M_nIntervalY;
                    SerialGenModelPar.M_nRegWidth = MConfig.M_nRegWidth;
                    SerialGenModelPar.M_nRegHeight = MConfig.M_nRegHeight;
                    SerialGenModelPar.M_nRowNum = MConfig.M_nRowNum;
                    SerialGenModelPar.M_nColumnNum = MConfig.M_nColumnNum;
                }

                SerialGenModelPar.M_IsRouteMatch = MConfig.M_IsRouteMatch;//打开关闭修边线
                // The trim-line fields are likewise copied only when route matching is enabled.
                if (MConfig.M_IsRouteMatch)
                {
                    SerialGenModelPar.M_IsAutoResult = MConfig.M_IsAutoResult;//是否根据修边线更改结果
                    SerialGenModelPar.M_ModelPos = MConfig.M_ModelPos;
                    SerialGenModelPar.M_RouteCutLineCX = MConfig.M_RouteCutLineCX;
                    SerialGenModelPar.M_RouteCutLineCY = MConfig.M_RouteCutLineCY;
                    SerialGenModelPar.M_RouteFCX = MConfig.M_RouteFCX;
                    SerialGenModelPar.M_RouteFCY = MConfig.M_RouteFCY;
                }

                SerialGenModelPar.ModelName = strModelName;//编辑模板名称
                SerialGenModelPar.ImageWidth = (int)hv_Width;
                SerialGenModelPar.ImageHeight = (int)hv_Height;
                // A thickness text that is not a number throws here, before any template entry is
                // added or replaced, so the catch has nothing to undo.
                SerialGenModelPar.Thickness = System.Convert.ToDouble(this.dThickness.Text);
                SerialGenModelPar.CamLight = ExposureData;
                // An empty exposure box is written back as "0", so the conversion below gets a
                // number.
                if (numLight.Text == "")
                {
                    numLight.Text = "0";
                }
                SerialGenModelPar.CamExposure = Convert.ToInt32(numLight.Text);
                //增加第几个模板
                SerialModelParamIn oldModelPar = null;
                // Edit mode keeps the old parameters for rollback and replaces them in place. Add
                // mode uses the current count as the new index: with 4 templates, CurModeIndex
                // becomes 4.
                if (IsModTemp)
                {
                    oldModelPar = (SerialModelParamIn)ModelParamArray[CurModeIndex];
                    ModelParamArray[CurModeIndex] = SerialGenModelPar;
                }
                else
                {
                    CurModeIndex = ModelParamArray.Count;
                    ModelParamArray.Add(SerialGenModelPar);
                }

                // Contour and feature points are gathered and each axis is sorted separately to
                // get the bounding box with a 20-pixel margin. For example, X from 100 to 300
                // gives minX 80 and maxX 320. The two lists grow in pairs, so they have the same
                // count. If there are no points at all, indexing element 0 throws, and the catch
                // undoes the added parameter entry.
                ArrayList myALx = new ArrayList();
                ArrayList myALy = new ArrayList();
                for (int i = 0; i < SerialGenModelPar.CounterPointsX.Length; i++)
                {
                    myALx.Add(SerialGenModelPar.CounterPointsX[i]);
                    myALy.Add(SerialGenModelPar.CounterPointsY[i]);
                }
                for (int i = 0; i < SerialGenModelPar.FTPointsX.Length; i++)
                {
                    myALx.Add(SerialGenModelPar.FTPointsX[i]);
                    myALy.Add(SerialGenModelPar.FTPointsY[i]);
                }
                myALx.Sort();
                myALy.Sort();
                double minX, minY, maxX, maxY;
                minX = (double)(myALx[0]) - 20;
                minY = (double)(myALy[0]) - 20;
                maxX = (double)(myALx[myALx.Count - 1]) + 20;
                maxY = (double)(myALy[myALx.Count - 1]) + 20;

                HObject ho_regionArea, temIm, regionIC, cropT;
                ho_regionArea = new HObject(); temIm = new HObject(); regionIC = new HObject(); cropT = new HObject();
                #region 生成匹配模板区域（矩形区域图像）
                HOperatorSet.Rgb1ToGray(ho_Image, out temIm);
                // Row coordinates come from Y and column coordinates from X. The domain rectangle
                // reaches 50 pixels beyond the crop box, 70 beyond the points, and the crop then
                // uses the 20-pixel box.
                HOperatorSet.GenRectangle1(out ho_regionArea, minY - 50, minX - 50, maxY + 50, maxX + 50);
                regionIC.Dispose();
                HOperatorSet.ReduceDomain(temIm, ho_regionArea, out regionIC);

                cropT.Dispose(); HOperatorSet.CropRectangle1(regionIC, out cropT, minY, minX, maxY, maxX);
                // The crop is saved as JPEG under strPath and read back, so the stored template
                // image is the image as held in that file.
                HOperatorSet.WriteImage(cropT, "jpeg", 0, strPath + "Image1");
                temIm.Dispose();
                cropT.Dispose();
                ho_regionArea.Dispose();
                myALx.Clear();
                myALy.Clear();
                HObject ImgMiddle = new HObject();
                HOperatorSet.ReadImage(out ImgMiddle, strPath + "Image1");
                HImage oldModelImg = null;
                // Edit mode keeps the old template image for rollback and replaces it at the same
                // index. Add mode appends, which keeps the image list at the same index as the
                // parameter list.
                if (IsModTemp)
                {
                    oldModelImg = (HImage)ModelImagesArray[CurModeIndex];
                    ModelImagesArray[CurModeIndex] = new HImage(ImgMiddle);
                }
                else
                {
                    ModelImagesArray.Add(new HImage(ImgMiddle));
                }
                ImgMiddle.Dispose();
                #endregion

                //根据模板参数生成匹配模块
                if (CreatMatchModels(ref SerialGenModelPar, regionIC))
                {
                    #region add模板列表
                    // Only a new template gets a list row. Its first column is the count after
                    // adding, a one-based number: index 4 shows as 5.
                    if (!IsModTemp)
                    {
                        ListViewItem lstItem = new ListViewItem(new string[] { ModelParamArray.Count.ToString(), SerialGenModelPar.ModelName });
                        listView1.Items.Add(lstItem);
                    }

                    // With fewer than 10 templates, the new one is drawn with its centre cross and
                    // the list stays hidden. From the tenth on, each model is written to
                    // Template\Model{index}{sub-index}. For example, template 12, model 3 gives
                    // Model123. Shape models are used for match type 1 and NCC models for type 2,
                    // then the list is shown with check marks copied from IsSelected.
                    if (ModelParamArray.Count < 10)
                    {
                        #region 每次创建模板前十个，查看圆心
                        DisplayModel2(SerialGenModelPar, CurModeIndex, true);
                        #endregion
                        AllReturnPreview();
                        listView1.SendToBack();
                        listView1.Visible = false;
                    }
                    else
                    {
                        ShapeMatchTool.ShapeMatch[] lMode1 = (ShapeMatchTool.ShapeMatch[])ModelMatchArray[CurModeIndex];
                        for (int i = 0; i < SerialGenModelPar.ModelNums; i++)
                        {
                            if (SerialGenModelPar.MatchType == 1)//轮廓匹配----保存模板名为顺序向上增加
                            {
                                if (!lMode1[i].WriteShapeModel(strPath + "Template" + "\\Model" + CurModeIndex.ToString() + (i).ToString()))
                                {//保存顺序模板
                                    myMsg.Show(MyLangConfig.FMain_SaveTemErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                }
                            }
                            else
                            if (SerialGenModelPar.MatchType == 2)//灰度匹配----保存模板名为顺序向上增加
                            {
                                if (!lMode1[i].WriteNccModel(strPath + "Template" + "\\Model" + CurModeIndex.ToString() + (i).ToString()))
                                {//保存顺序模板
                                    myMsg.Show(MyLangConfig.FMain_SaveTemErr, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                                }
                            }
                        }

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
                        listView1.BringToFront();
                        listView1.Visible = true;
                    }

                    #endregion
                }
                else
                {
                    #region 创建匹配模板失败
                    // When model creation fails, the parameter and image entries added above are
                    // removed at the same index, which keeps the two lists in step. In edit mode
                    // the previous entries are put back instead.
                    if (IsModTemp)
                    {
                        ModelParamArray[CurModeIndex] = oldModelPar;
                        ModelImagesArray[CurModeIndex] = oldModelImg;
                    }
                    else
                    {
                        ModelParamArray.RemoveAt(CurModeIndex);
                        ModelImagesArray.RemoveAt(CurModeIndex);
                    }
                    #endregion
                }
                // The parameter file is written and the matching window notified on both paths, so
                // a rollback is saved as well.
                regionIC.Dispose();
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                #endregion
            }
            catch (Exception ex)
            {
                // A count mismatch means the parameter entry was added without its image, so that
                // entry is removed to bring the lists back in step. In edit mode, or once both
                // entries were added, the counts match and nothing is removed.
                if (ModelParamArray.Count != ModelImagesArray.Count)
                {
                    ModelParamArray.RemoveAt(CurModeIndex);
                }
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
            }
            // Reached only when the try runs to its end or the catch runs. The early returns above
            // leave IsModTemp as it was.
            IsModTemp = false;
        }
    }
}
