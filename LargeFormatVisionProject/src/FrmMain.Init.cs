/*
 * Lets a host process read shape-match results, initializes the form and its worker threads, and
 * embeds the form's controls in the host's window. The GetMatchResult overloads copy data that the
 * matching code left in shared lists and model parameter objects. The unmanaged blocks they return
 * stay owned by the form and are replaced on the next call. InitFrmMainDlg must run before
 * anything else: it opens three named shared-memory maps, starts the match, contour and photo
 * threads, launches helper processes, sets up the camera and re-parents each control. InitLocation
 * then stacks the controls top to bottom, and the two exposure tables turn shutter strings into
 * numbers or combo indexes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using HalconDotNet;
using InteractiveROI;
using RenveBex;
using static LargeFormatVisionProject.FrmMain;

namespace LargeFormatVisionProject
{
    public partial class FrmMain : Form
    {
        #region GetMatchResult
        /// <summary>
        /// Returns contour, score, sub-model and template bytes for match number idx, counted from
        /// 1. It returns 0 when idx names a stored result. Otherwise it returns -1 with every out
        /// value null or zero.
        /// </summary>
        public int GetMatchResult(int idx, out double[] CounterPiontX, out double[] CounterPiontY, out int[] CounterPiontP, out int CounterPLen, out int subModelNum, out int MatchScore, out  IntPtr tplExc, out int tplExcLength)
        {
            // The loop only stops at i == idx-1, so it works as a range check. With three stored
            // matches, idx 2 reads slot 1, while idx 0, a negative idx or idx 4 skip the loop and
            // reach the -1 path.
            for (int i = 0; i < AllMatchCounsPX.Count; i++)
            {
                if (idx-1 == i)
                {
                    CounterPiontX = (double[])AllMatchCounsPX[i];
                    CounterPiontY = (double[])AllMatchCounsPY[i];

                    // The point count comes from the X array alone, so the Y array at the same
                    // slot is expected to have the same length.
                    CounterPLen = CounterPiontX.Length;
                    MatchScore = (int)AllMatchScores[i];
                    // The stored sub-model number is 1-based. A value of 1 reads
                    // ModelParamArray[0], and a value of 0 would index -1 and throw.
                    subModelNum = (int)AllMatchSerNums[i];

                    SerialModelParamIn ModelPara = (SerialModelParamIn)ModelParamArray[subModelNum - 1];

                    // Each call frees the block it handed out last time before allocating a new
                    // one. A pointer from an earlier call is therefore invalid once this runs
                    // again, so the caller must copy the bytes before the next request.
                    if (OutputtplExc != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(OutputtplExc);
                    }

                    // Exactly tplExcLen bytes are allocated and copied, so InOuttplExcbyte must
                    // hold at least that many bytes or Marshal.Copy throws.
                    OutputtplExc = Marshal.AllocHGlobal(ModelPara.tplExcLen);
                    Marshal.Copy(ModelPara.InOuttplExcbyte, 0, OutputtplExc, ModelPara.tplExcLen);

                    tplExc = OutputtplExc;
                    tplExcLength = ModelPara.tplExcLen;

                    // The point attributes are copied one by one into a fresh array, so the
                    // caller's array and the model's array are separate objects.
                    CounterPiontP = new int[ModelPara.CounterPointsP.Length];
                    for (int j = 0; j < ModelPara.CounterPointsP.Length; j++)
                    {
                        CounterPiontP[j] = ModelPara.CounterPointsP[j];
                    }

                    // Reading the last index, where idx equals Count, empties the X, Y and score
                    // lists. Fetching 1..N in order therefore uses up one batch, and any later idx
                    // returns -1 until new matches are added.
                    if (idx == AllMatchCounsPX.Count)
                    {
                        AllMatchCounsPX.Clear();
                        AllMatchCounsPY.Clear();
                        AllMatchScores.Clear();
                    }
                    GC.Collect(); 
                    return 0;
                }
            }

            // Not-found path: out parameters must all be assigned before returning, so each gets
            // null or zero.
            CounterPiontX = null;
            CounterPiontY = null;
            CounterPiontP = null;
            CounterPLen = 0;
            subModelNum = 0;
            MatchScore = 0;
            tplExc = IntPtr.Zero;
            tplExcLength = 0;

            return -1;
        }

        /// <summary>
        /// Returns the line attribute bytes of the first model parameter set, always
        /// ModelParamArray[0], as an unmanaged block plus its length. It always returns 0.
        /// </summary>
        public int GetMatchResult(out IntPtr LineAttr, out int TattrLength)
        {
            SerialModelParamIn ModelPara = (SerialModelParamIn)ModelParamArray[0];

            // Same ownership rule as the template bytes: the block returned by the previous call
            // is freed here, so callers must copy it out before calling again.
            if (OutputLineAttr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(OutputLineAttr);
            }

            // TattrLen bytes are allocated and filled from InOut_Tattrbyte, which must hold at
            // least that many bytes.
            OutputLineAttr = Marshal.AllocHGlobal(ModelPara.TattrLen);
            Marshal.Copy(ModelPara.InOut_Tattrbyte, 0, OutputLineAttr, ModelPara.TattrLen);

            LineAttr = OutputLineAttr;
            TattrLength = ModelPara.TattrLen;

            Thread.Sleep(5);
            GC.Collect();

            return 0;
        }

        /// <summary>
        /// Joins every contour in the second match lists into one X array and one Y array scaled by
        /// hv_scaleX2 and hv_scaleY2, then empties those lists. It always returns 1.
        /// </summary>
        public int GetMatchResultL(out double[] x, out double[] y, out int number)
        {
            // Both arrays are sized by AllPointLen2, which must be at least the total of all
            // contour lengths or the inner loop overruns. If it is larger, the trailing entries
            // stay 0.
            double[] CounterPX = new double[AllPointLen2];
            double[] CounterPY = new double[AllPointLen2];

            // Worked example: contours of 3 and 5 points are written at offsets 0 and 3, and
            // Offset ends at 8.
            int Offset = 0;
            for (int i = 0; i < AllMatchCounsPX2.Count; i++)
            {
                double[] CounterPiontX1 = (double[])AllMatchCounsPX2[i];
                double[] CounterPiontY1 = (double[])AllMatchCounsPY2[i];
                for (int j = 0; j < CounterPiontX1.Length; j++)
                {
                    // Contour i fills the slice after the contours before it, so their point
                    // counts may differ. Each point is multiplied by the scale
                    // factor as an HTuple and converted back to double.
                    CounterPX[Offset + j] = (HTuple)CounterPiontX1[j] * hv_scaleX2;
                    CounterPY[Offset + j] = (HTuple)CounterPiontY1[j] * hv_scaleY2;
                }
                Offset += CounterPiontX1.Length;
            }

            // The reported count is AllPointLen2 and not the Offset reached above, so both totals
            // are expected to agree.
            number = AllPointLen2;
            x = CounterPX;
            y = CounterPY;

            // The lists are cleared after copying. A second call with no new contours still
            // returns arrays of AllPointLen2 zeros, because AllPointLen2 is not reset here.
            AllMatchCounsPX2.Clear();
            AllMatchCounsPY2.Clear();
            AllMatchScores2.Clear();

            return 1;
        }
        #endregion

        #region Initialize MainForm

        /// <summary>
        /// One-time setup, called with the host window handle that the controls are moved into.
        /// Steps run in order. If a shared-memory map fails, the method returns early, before
        /// folders, threads, helper processes or the camera are touched.
        /// </summary>
        public void InitFrmMainDlg(IntPtr Inputhwnd, int CameraType, int MachineType)
        {
            try
            {
                // The machine type is stored first because the scanner-calibration button further
                // down is only embedded when it equals APP_ScannerCali.
                MConfig.O_MachineType = MachineType;
                /********Read the Calibration Parameter**********/
                bExistCaliData = ReadCalibrationParam();
                HOperatorSet.GenEmptyObj(out ho_Map);
                // Turning off the WinForms cross-thread check lets the worker threads started
                // below touch controls without raising InvalidOperationException.
                Control.CheckForIllegalCrossThreadCalls = false;
                /********  Initialize 16 ROI Objects  **********/
                this.viewController[0] = new HWndCtrl(this.hWindowC1);
                this.viewController[1] = new HWndCtrl(this.hWindowC2);
                this.viewController[2] = new HWndCtrl(this.hWindowC3);
                this.viewController[3] = new HWndCtrl(this.hWindowC4);
                this.viewController[4] = new HWndCtrl(this.hWindowC5);
                this.viewController[5] = new HWndCtrl(this.hWindowC6);
                this.viewController[6] = new HWndCtrl(this.hWindowC7);
                this.viewController[7] = new HWndCtrl(this.hWindowC8);
                this.viewController[8] = new HWndCtrl(this.hWindowC9);

                // Each ROI controller is paired with the view controller at the same index, so
                // viewController needs a filled entry for every roiController slot. Each view
                // starts in MODE_VIEW_NONE.
                for (int i = 0; i < this.roiController.Length; i++)
                {
                    this.roiController[i] = new ROIController();
                    this.viewController[i].useROIController(this.roiController[i]);
                    this.viewController[i].setViewState(HWndCtrl.MODE_VIEW_NONE);
                }

                //Initialization Local Camera Video
                this.viewController0 = new HWndCtrl(this.hWindowControl1);
                this.roiController0 = new ROIController();
                this.viewController0.useROIController(this.roiController0);
                this.viewController0.setViewState(HWndCtrl.MODE_VIEW_NONE);

                // IsSelected is indexed by IsPreview's length, so it must be at least as long.
                for (int i = 0; i < IsPreview.Length; i++)
                {
                    IsPreview[i] = false;
                    IsSelected[i] = false;
                }

                //Initialization MemoryMap
                if (MemMatch.Init("YMMatchShareMem", 3000000) != 0)
                {
                    myMsg.Show(MyLangConfig.FMain_ShareParmMemErr, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    Logger.Instance.WriteLog("------ThreadMain----初始化共享参数内存失败------", Logger.LogType.Information);
                    return;
                }
                if (MemImage.Init("YMImageShareMem", 40000000) != 0)
                {
                    myMsg.Show(MyLangConfig.FMain_ShareImageMemErr, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    Logger.Instance.WriteLog("------ThreadMain----初始化享图片内存失败------", Logger.LogType.Information);
                    return;
                }
                if (MemMatchRes.Init("YMMatchResShareMem", 20000000) != 0)
                {
                    myMsg.Show(MyLangConfig.FMain_ShareMatchResMemErr, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    Logger.Instance.WriteLog("------ThreadMain----初始化共享匹配结果内存失败------", Logger.LogType.Information);
                    return;
                }

                //Creat Template Folder if it is not Exist
                if (!Directory.Exists(this.strPath + "Template"))
                {
                    Directory.CreateDirectory(this.strPath + "Template");
                }

                //Read Distortion Parameters if Distortion Correction is enable
                if (MConfig.C_EnabledCailb == true)
                {
                    ReadDistortionCalParam();
                }

                //Start Main Program
                FrmMainHandle = this.Handle;

                // FrmMainHandle is assigned before the three worker threads start, so it is
                // already set when they run.
                MatchThr = new Thread(new ThreadStart(MatchRunning));
                MatchThr.Start();

                ContourThr = new Thread(new ThreadStart(GetContourRunning));
                ContourThr.Start();

                TakePhotoThr = new Thread(new ThreadStart(TakePhotoRunning));
                TakePhotoThr.Start();

                //Disable Settings Dialog to Auto Match
                
                if ((IntPtr)FindWindow(null, "FrmShapeMatch") != IntPtr.Zero)
                {
                    Process LocalByName1 = Process.GetProcessesByName("YMMemoryReceive")[0];

                    if (LocalByName1 != null && LocalByName1.HasExited == false)
                    {
                        LocalByName1.Kill();
                    }
                }

                // The helper runs hidden, with strPath as its working directory, so a relative
                // executable name resolves from there.
                if (MemoryReceive == null || MemoryReceive.HasExited == true)
                {
                    MemoryReceive = new Process();
                    MemoryReceive.StartInfo.FileName = "YMMemoryReceive.exe";
                    MemoryReceive.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    MemoryReceive.StartInfo.WorkingDirectory = strPath;
                    MemoryReceive.Start();

                    Logger.Instance.WriteLog("------ThreadMain----启动外部进程YMMemoryReceive.exe------", Logger.LogType.Information);

                    // Polling example: cnt runs from 1 to 51, with a 100 ms sleep after each
                    // missed lookup. The window therefore gets at most 51 checks, about 5.1
                    // seconds.
                    int cnt = 0;
                    do
                    {
                        cnt = cnt + 1;
                        MemoryReceiveHandle = (IntPtr)FindWindow(null, "FrmShapeMatch");
                        if (MemoryReceiveHandle != IntPtr.Zero)
                        {
                            break;

                        }
                        System.Threading.Thread.Sleep(100);
                    } while (cnt <= 50);

                    // On timeout the handle stays zero and an error is shown, but setup goes on
                    // with the camera and controls.
                    if (MemoryReceiveHandle == IntPtr.Zero)
                    {
                        myMsg.Show(MyLangConfig.FMain_MemoryReceiveFailed, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        Logger.Instance.WriteLog("------ThreadMain----无法打开YMMemoryReceive.exe程序，请检查路径是否正确------", Logger.LogType.Information);
                    }
                }

                //Start Hardware
                MainIntPtr = Inputhwnd;
                // A local camera skips every helper process. Area-mosaic types launch
                // MosaicProgress, and line-mosaic types launch YMMemoryReceiveL plus the second
                // template set. Any other type launches none of them.
                if (MConfig.O_CameraType != CameraControl.CAMERA_LOCAL)
                {
                    if(MConfig.O_CameraType == CameraControl.CAMERA_AREA_MOSAIC
                    || MConfig.O_CameraType == CameraControl.CAMERA_COLORAREA_MOSAICPC)
                    {
                        // Same kill-then-relaunch pattern as for YMMemoryReceive, keyed on the
                        // MosaicProgress window title and process name.
                        if ((IntPtr)FindWindow(null, "MosaicProgress") != IntPtr.Zero)
                        {
                            Process LocalByName1 = Process.GetProcessesByName("MosaicProgress")[0];

                            if (LocalByName1 != null && LocalByName1.HasExited == false)
                            {
                                LocalByName1.Kill();
                            }
                        }

                        if (MosaicProgress == null || MosaicProgress.HasExited == true)
                        {
                            MosaicProgress = new Process();
                            MosaicProgress.StartInfo.FileName = "MosaicProgress.exe";
                            MosaicProgress.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            MosaicProgress.StartInfo.WorkingDirectory = strPath;
                            MosaicProgress.Start();

                            // The same 51-check, roughly 5.1 second poll. Here the failure message
                            // is a fixed string and is not logged.
                            int cnt = 0;
                            do
                            {
                                cnt = cnt + 1;
                                MosaicProgressHandle = (IntPtr)FindWindow(null, "MosaicProgress");
                                if (MosaicProgressHandle != IntPtr.Zero)
                                {
                                    break;

                                }
                                System.Threading.Thread.Sleep(100);
                            } while (cnt <= 50);

                            if (MosaicProgressHandle == IntPtr.Zero)
                            {
                                myMsg.Show("无法打开MosaicProgress.exe程序，请检查路径是否正确", 0, "OK", "Cancel", "");
                            }
                        }

                        } else if(MConfig.O_CameraType == CameraControl.CAMERA_LINE_MOSAIC
                        || MConfig.O_CameraType == CameraControl.CAMERA_COLOR_LINE_MOSAIC)
                        {
                        // Line-mosaic types use the L variant of the receiver, found by the
                        // FrmShapeMatchL window title.
                        if ((IntPtr)FindWindow(null, "FrmShapeMatchL") != IntPtr.Zero)
                        {
                            Process LocalByName1 = Process.GetProcessesByName("YMMemoryReceiveL")[0];

                            if (LocalByName1 != null && LocalByName1.HasExited == false)
                            {
                                LocalByName1.Kill();
                            }
                        }

                        if (MemoryReceiveL == null || MemoryReceiveL.HasExited == true)
                        {
                            MemoryReceiveL = new Process();
                            MemoryReceiveL.StartInfo.FileName = "YMMemoryReceiveL.exe";
                            MemoryReceiveL.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            MemoryReceiveL.StartInfo.WorkingDirectory = strPath;
                            MemoryReceiveL.Start();

                            Logger.Instance.WriteLog("------ThreadMain----启动外部进程YMMemoryReceiveL.exe------", Logger.LogType.Information);

                            int cnt = 0;
                            do
                            {
                                cnt = cnt + 1;
                                MemoryReceiveHandleL = (IntPtr)FindWindow(null, "FrmShapeMatchL");
                                if (MemoryReceiveHandleL != IntPtr.Zero)
                                {
                                    break;

                                }
                                System.Threading.Thread.Sleep(100);
                            } while (cnt <= 50);

                            if (MemoryReceiveHandleL == IntPtr.Zero)
                            {
                                myMsg.Show(MyLangConfig.FMain_MemoryReceiveFailed, 0, "OK", "Cancel", "");
                                Logger.Instance.WriteLog("------ThreadMain----无法打开YMMemoryReceiveL.exe程序，请检查路径是否正确------", Logger.LogType.Information);
                            }
                        }

                        // The second template path and second calibration are set before MatchThr2
                        // starts, so that thread sees them. The Template2 folder is created when
                        // missing.
                        ModelPath2 = strPath + "Template2\\ModelParam.ymtpl";
                        bExistCaliData2 = ReadCalibrationParam2();
                        if (!Directory.Exists(this.strPath + "Template2"))
                        {
                            Directory.CreateDirectory(this.strPath + "Template2");
                        }
                        // MatchThr2 is created and started only for the two line-mosaic camera
                        // types.
                        MatchThr2 = new Thread(new ThreadStart(MatchRunning2));
                        MatchThr2.Start();
                        }
                }
                
                // Area-mosaic types pass the mosaic rotation and the MosaicProgress window handle
                // cast to int. If the helper was already running and not relaunched in this call,
                // that handle keeps whatever value it held before. All other types pass 1 and 0.
                if (MConfig.O_CameraType == CameraControl.CAMERA_AREA_MOSAIC
                    || MConfig.O_CameraType == CameraControl.CAMERA_COLORAREA_MOSAICPC)
                {
                    mCamComtrol = new CameraControl(this.Handle, MConfig.O_CameraType,
                                                    MConfig.O_CamMosaicRot, (int)MosaicProgressHandle);
                }
                else
                {
                    mCamComtrol = new CameraControl(this.Handle, MConfig.O_CameraType, 1, 0);
                }
                
                

                //Initialization Camera
                InitCamNum = mCamComtrol.initCamera(this.Handle);
                // initCamera returns -1 on failure. Failure is only logged, and setup goes on.
                if (-1 == InitCamNum)
                {
                    Logger.Instance.WriteLog("------ThreadMain----初始化相机失败------", Logger.LogType.Information);
                }
                else
                {
                    Logger.Instance.WriteLog("------ThreadMain----初始化相机成功------", Logger.LogType.Information);
                }

                // The light combo's handle goes to the camera controller after camera setup.
                mCamComtrol.InitComLight(this.ComLight.Handle);

                // SetParent moves each control into the host window given as Inputhwnd. Local and
                // color line-mosaic cameras show ImagePicBox, and the other types show the HALCON
                // window.
                if (MConfig.O_CameraType == CameraControl.CAMERA_LOCAL
                    || MConfig.O_CameraType == CameraControl.CAMERA_COLOR_LINE_MOSAIC)
                {
                    SetParent(this.ImagePicBox.Handle, MainIntPtr);
                }
                else
                {
                    SetParent(this.hWindowControl1.Handle, MainIntPtr);
                }

                // These controls are re-parented here. Their positions are set later by
                // InitLocation.
                SetParent(this.CamSnap.Handle, MainIntPtr);
                SetParent(this.ConSnap.Handle, MainIntPtr);
                SetParent(this.labLight.Handle, MainIntPtr);
                if (MConfig.O_CameraType == CameraControl.CAMERA_LOCAL
                    || MConfig.O_CameraType == CameraControl.CAMERA_COLOR_LINE_MOSAIC)
                {
                    // Local and color line-mosaic cameras get the shutter combo. The other types
                    // get the numeric exposure box.
                    SetParent(this.ComLight.Handle, MainIntPtr);
                }
                else
                {
                    SetParent(this.numLight.Handle, MainIntPtr);
                }
                
                SetParent(this.MatchSetting.Handle, MainIntPtr);
                SetParent(this.CreateTemplate.Handle, MainIntPtr);
                SetParent(this.Match.Handle, MainIntPtr);
                SetParent(this.LoadTemplate.Handle, MainIntPtr);
                SetParent(this.ClearTemplate.Handle, MainIntPtr);
                SetParent(this.SaveTemplate.Handle, MainIntPtr);
                SetParent(this.EdgeSetting.Handle, MainIntPtr);
                SetParent(this.GetEdge.Handle, MainIntPtr);
                SetParent(this.Calibrate.Handle, MainIntPtr);
                SetParent(this.labThick.Handle, MainIntPtr);
                SetParent(this.dThickness.Handle, MainIntPtr);
                SetParent(this.labmm.Handle, MainIntPtr);
                SetParent(this.btnVLib.Handle, MainIntPtr);
                // Line-mosaic types embed LFrageMatch and load the second large-format template.
                // Other types embed Mosaic instead, and InitLocation puts both in the same slot.
                if (MConfig.O_CameraType == CameraControl.CAMERA_LINE_MOSAIC
                    || MConfig.O_CameraType == CameraControl.CAMERA_COLOR_LINE_MOSAIC)
                {
                    SetParent(this.LFrageMatch.Handle, MainIntPtr);
                    //相机初始化后读入大幅面模板
                    LoadTempDia2(strPath + "ModelParam2.ymtpl");
                }
                else
                {
                    SetParent(this.Mosaic.Handle, MainIntPtr);
                }
                
                // The scanner-calibration button is embedded only for that machine type, though
                // InitLocation positions it in every case.
                if (MConfig.O_MachineType == MainForm.APP_ScannerCali)
                {
                    SetParent(this.BtnScannerCali.Handle, MainIntPtr);
                }

                SetParent(this.ModTemplate.Handle, MainIntPtr);
                IntPtr pictureboxhwnd1 = this.listView1.Handle;
                SetParent(pictureboxhwnd1, MainIntPtr);
                // The list view spans 330 by 265 from (9, 293), the same area as the 3x3 grid of
                // result windows below.
                MoveWindow(pictureboxhwnd1, 9, 293, 330, 265, true);

                IntPtr pictureboxhwnd2 = this.hWindowC1.Handle;
                SetParent(pictureboxhwnd2, MainIntPtr);
                IntPtr pictureboxhwnd3 = this.hWindowC2.Handle;
                SetParent(pictureboxhwnd3, MainIntPtr);
                IntPtr pictureboxhwnd4 = this.hWindowC3.Handle;
                SetParent(pictureboxhwnd4, MainIntPtr);
                IntPtr pictureboxhwnd5 = this.hWindowC4.Handle;
                SetParent(pictureboxhwnd5, MainIntPtr);
                IntPtr pictureboxhwnd6 = this.hWindowC5.Handle;
                SetParent(pictureboxhwnd6, MainIntPtr);
                IntPtr pictureboxhwnd7 = this.hWindowC6.Handle;
                SetParent(pictureboxhwnd7, MainIntPtr);
                IntPtr pictureboxhwnd8 = this.hWindowC7.Handle;
                SetParent(pictureboxhwnd8, MainIntPtr);
                IntPtr pictureboxhwnd9 = this.hWindowC8.Handle;
                SetParent(pictureboxhwnd9, MainIntPtr);
                IntPtr pictureboxhwnd10 = this.hWindowC9.Handle;
                SetParent(pictureboxhwnd10, MainIntPtr);


                // Grid: columns at x 10, 119 and 228 (step 109), rows at y 293, 379 and 465 (step
                // 86), each window 107 by 84.
                MoveWindow(pictureboxhwnd2, 10, 293, 107, 84, true);
                MoveWindow(pictureboxhwnd3, 119, 293, 107, 84, true);
                MoveWindow(pictureboxhwnd4, 228, 293, 107, 84, true);

                MoveWindow(pictureboxhwnd5, 10, 379, 107, 84, true);
                MoveWindow(pictureboxhwnd6, 119, 379, 107, 84, true);
                MoveWindow(pictureboxhwnd7, 228, 379, 107, 84, true);

                MoveWindow(pictureboxhwnd8, 10, 465, 107, 84, true);
                MoveWindow(pictureboxhwnd9, 119, 465, 107, 84, true);
                MoveWindow(pictureboxhwnd10, 228, 465, 107, 84, true);

                IntPtr labelBoxhwnd1 = this.labN1.Handle;
                SetParent(labelBoxhwnd1, MainIntPtr);
                IntPtr labelBoxhwnd2 = this.labN2.Handle;
                SetParent(labelBoxhwnd2, MainIntPtr);
                IntPtr labelBoxhwnd3 = this.labN3.Handle;
                SetParent(labelBoxhwnd3, MainIntPtr);
                IntPtr labelBoxhwnd4 = this.labN4.Handle;
                SetParent(labelBoxhwnd4, MainIntPtr);
                IntPtr labelBoxhwnd5 = this.labN5.Handle;
                SetParent(labelBoxhwnd5, MainIntPtr);
                IntPtr labelBoxhwnd6 = this.labN6.Handle;
                SetParent(labelBoxhwnd6, MainIntPtr);
                IntPtr labelBoxhwnd7 = this.labN7.Handle;
                SetParent(labelBoxhwnd7, MainIntPtr);
                IntPtr labelBoxhwnd8 = this.labN8.Handle;
                SetParent(labelBoxhwnd8, MainIntPtr);
                IntPtr labelBoxhwnd9 = this.labN9.Handle;
                SetParent(labelBoxhwnd9, MainIntPtr);

                // Each number label sits one pixel right of and below the top-left corner of its
                // window, at 17 by 12.
                MoveWindow(labelBoxhwnd1, 11, 294, 17, 12, true);
                MoveWindow(labelBoxhwnd2, 120, 294, 17, 12, true);
                MoveWindow(labelBoxhwnd3, 229, 294, 17, 12, true);
                MoveWindow(labelBoxhwnd4, 11, 380, 17, 12, true);
                MoveWindow(labelBoxhwnd5, 120, 380, 17, 12, true);
                MoveWindow(labelBoxhwnd6, 229, 380, 17, 12, true);
                MoveWindow(labelBoxhwnd7, 11, 466, 17, 12, true);
                MoveWindow(labelBoxhwnd8, 120, 466, 17, 12, true);
                MoveWindow(labelBoxhwnd9, 229, 466, 17, 12, true);

                // InitLocation runs after the MoveWindow calls and reassigns Location, so control
                // positions end up as computed there.
                InitLocation();
                if (MConfig.O_CameraType == CameraControl.CAMERA_LOCAL
                    || MConfig.O_CameraType == CameraControl.CAMERA_COLOR_LINE_MOSAIC)
                {
                    // ExposureIndex turns the stored shutter string into a combo index. Unknown
                    // strings select index 4.
                    ComLight.SelectedIndex = ExposureIndex(MConfig.O_PicLight);
                }
                else
                {
                    numLight.Text = MConfig.O_PicExposure.ToString();
                }

                dThickness.Text = MConfig.O_Thickness.ToString();
            }
            catch (Exception e)
            {
                // Any exception stops the rest of setup and is only shown in a message box.
                // Threads or processes started before the throw keep running.
                myMsg.Show(e.Message, 0, "OK", "Cancel", "");
            }
        }
        #endregion

        #region Set Location

        /// <summary>
        /// Lays controls out top to bottom from a running y value, CurHeight. Each row adds the
        /// height of one of its controls plus a 5 pixel interval.
        /// </summary>
        public void InitLocation()
        {
            int CurHeight = 0;

            int interval = 5;

            // CurHeight starts at 5, the gap above the image view.
            CurHeight += interval;//起始点距离顶端距离

            if (MConfig.O_CameraType == CameraControl.CAMERA_LOCAL)
            {
                this.hWindowControl1.Location = new System.Drawing.Point(5, CurHeight);
            }
            else
            {
                this.ImagePicBox.Location = new System.Drawing.Point(5, CurHeight);
            }

            // The step uses ImagePicBox.Height even when hWindowControl1 is the one placed. With a
            // height of 240, the button row would land at 5 + 240 + 5 + 5 = 255.
            CurHeight += ImagePicBox.Height + 5 + interval;

            this.CamSnap.Location = new System.Drawing.Point(11, CurHeight);
            this.ConSnap.Location = new System.Drawing.Point(129, CurHeight);
            this.labLight.Location = new System.Drawing.Point(224, CurHeight);
            
            if (MConfig.O_CameraType == CameraControl.CAMERA_LOCAL)
            {
                ComLight.Location = new System.Drawing.Point(271, CurHeight);
            }
            else
            {
                numLight.Location = new System.Drawing.Point(271, CurHeight);
            }
            



            // ComLight.Height sets this row's step whichever light control is shown.
            CurHeight += ComLight.Height + interval;

            this.MatchSetting.Location = new System.Drawing.Point(11, CurHeight);
            this.CreateTemplate.Location = new System.Drawing.Point(129, CurHeight);
            this.Match.Location = new System.Drawing.Point(247, CurHeight);

			CurHeight += MatchSetting.Height + interval;

            this.LoadTemplate.Location = new System.Drawing.Point(11, CurHeight);
            this.ClearTemplate.Location = new System.Drawing.Point(129, CurHeight);
            this.SaveTemplate.Location = new System.Drawing.Point(247, CurHeight);

			CurHeight += LoadTemplate.Height + interval;

            this.EdgeSetting.Location = new System.Drawing.Point(11, CurHeight);
            this.GetEdge.Location = new System.Drawing.Point(129, CurHeight);
            this.Calibrate.Location = new System.Drawing.Point(247, CurHeight);

			CurHeight += EdgeSetting.Height + interval;

            // The last button row holds btnVLib, then LFrageMatch or Mosaic in the middle slot,
            // then ModTemplate.
            this.btnVLib.Location = new System.Drawing.Point(11, CurHeight);
            if (MConfig.O_CameraType == CameraControl.CAMERA_LINE_MOSAIC
                || MConfig.O_CameraType == CameraControl.CAMERA_COLOR_LINE_MOSAIC)
            {
                this.LFrageMatch.Location = new System.Drawing.Point(129, CurHeight);
            }
            else
            {
                this.Mosaic.Location = new System.Drawing.Point(129, CurHeight);
            }
            this.ModTemplate.Location = new System.Drawing.Point(247, CurHeight);

			CurHeight += btnVLib.Height + interval;

            // BtnScannerCali is always positioned here, but the host only shows it when it was
            // re-parented during setup.
            this.BtnScannerCali.Location = new System.Drawing.Point(11, CurHeight);

            this.labThick.Location = new System.Drawing.Point(230, CurHeight);
            this.dThickness.Location = new System.Drawing.Point(272, CurHeight);
            this.labmm.Location = new System.Drawing.Point(314, CurHeight);

			CurHeight += dThickness.Height + interval;


            // The y values of the three grid rows are kept in nFirstRowWinC, nSecondRowWinC and
            // nThirdRowWinC. The list view shares the first row's top with hWindowC1.
            this.nFirstRowWinC = CurHeight;
            this.listView1.Location = new System.Drawing.Point(10, CurHeight);

            this.labN1.Location = new System.Drawing.Point(11, CurHeight);
            this.hWindowC1.Location = new System.Drawing.Point(10, CurHeight);

            this.labN2.Location = new System.Drawing.Point(120, CurHeight);
            this.hWindowC2.Location = new System.Drawing.Point(119, CurHeight);

            this.labN3.Location = new System.Drawing.Point(229, CurHeight);
            this.hWindowC3.Location = new System.Drawing.Point(228, CurHeight);

            // Each grid row is one window height plus 6 below the previous one.
            CurHeight += hWindowC3.Height + interval + 1;
            this.nSecondRowWinC = CurHeight;

            this.labN4.Location = new System.Drawing.Point(11, CurHeight);
            this.hWindowC4.Location = new System.Drawing.Point(10, CurHeight);

            this.labN5.Location = new System.Drawing.Point(120, CurHeight);
            this.hWindowC5.Location = new System.Drawing.Point(119, CurHeight);

            this.labN6.Location = new System.Drawing.Point(229, CurHeight);
            this.hWindowC6.Location = new System.Drawing.Point(228, CurHeight);

            CurHeight += hWindowC6.Height + interval + 1;
            this.nThirdRowWinC = CurHeight;
            this.labN7.Location = new System.Drawing.Point(11, CurHeight);
            this.hWindowC7.Location = new System.Drawing.Point(10, CurHeight);

            this.labN8.Location = new System.Drawing.Point(120, CurHeight);
            this.hWindowC8.Location = new System.Drawing.Point(120, CurHeight);

            this.labN9.Location = new System.Drawing.Point(229, CurHeight);
            this.hWindowC9.Location = new System.Drawing.Point(229, CurHeight);
        } 
        #endregion 

        #region SET
        /// <summary>
        /// Points the language config at the given file and reloads its strings. A read failure
        /// shows a warning, but ReLoadMain still runs with whatever strings are loaded.
        /// </summary>
        public void SetLanguage(string Language)
        {
            MyLangConfig.M_StrPath = Language;
            if(MyLangConfig.ReadIniFile() == true)
            {
                Logger.Instance.WriteLog("------ThreadMain----读取语言文件成功------", Logger.LogType.Information);
            }
            else
            {
                myMsg.Show(MyLangConfig.FMain_ReadLangConfigFailed, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmWarn);
                Logger.Instance.WriteLog("------ThreadMain----读取语言文件失败------", Logger.LogType.Information);
            }

            ReLoadMain();
        }

        /// <summary>
        /// Stores the background color in MConfig, then applies it to the labels, the light combo
        /// and the message box.
        /// </summary>
        public void SetColor(int ColorR, int ColorG, int ColorB)
        {
            MConfig.O_ColorR = ColorR;
            MConfig.O_ColorG = ColorG;
            MConfig.O_ColorB = ColorB;

            // Color.FromArgb throws ArgumentException if a component is outside 0 to 255. By then
            // MConfig already holds the new values.
            Color Background = Color.FromArgb(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);

            labLight.BackColor = Background;
            labmm.BackColor = Background;
            labThick.BackColor = Background;
            ComLight.BackColor = Background;
            
            myMsg.SetColor(MConfig.O_ColorR, MConfig.O_ColorG, MConfig.O_ColorB);
        }

        /// <summary>
        /// A unit of 1 shows inch. Any other value, including 0, shows mm. Only the label text
        /// changes here.
        /// </summary>
        public void SetUnit(int unitType   )//0 1
        {
            MConfig.O_Unit = unitType;
            if(1 == MConfig.O_Unit)
            {
                labmm.Text = "inch";
            }else
            {
                labmm.Text = "mm";
            }
        }
        #endregion

        #region SaveImage
        /// <summary>
        /// Writes the current tempBmp to the given path. The image must already exist.
        /// </summary>
        public void SaveImage(string Path)
        {
            tempBmp.Save(Path);
        }
        #endregion

        #region Exposure Mapping
        /// <summary>
        /// Maps a shutter string to a number. "1/4" gives 72, "1/500" gives 128 and "1/8000" gives
        /// 160. Any string not in the table also gives 128.
        /// </summary>
        private ulong ExposureReflect(string ExposureData)
        {
            switch (ExposureData)
            {
                case "1/4":
                    return 72;
                case "1/5":
                    return 75;
                case "1/6":
                    return 76;
                case "1/8":
                    return 80;
                case "1/10":
                    return 83;
                case "1/13":
                    return 85;
                case "1/15":
                    return 88;
                case "1/20":
                    return 91;
                case "1/25":
                    return 93;
                case "1/30":
                    return 96;
                case "1/40":
                    return 99;
                case "1/45":
                    return 100;
                case "1/50":
                    return 101;
                case "1/60":
                    return 104;
                case "1/80":
                    return 107;
                case "1/90":
                    return 108;
                case "1/100":
                    return 109;
                case "1/125":
                    return 112;
                case "1/160":
                    return 115;
                case "1/180":
                    return 116;
                case "1/200":
                    return 117;
                case "1/250":
                    return 120;
                case "1/320":
                    return 123;
                case "1/350":
                    return 124;
                case "1/400":
                    return 125;
                case "1/500":
                    return 128;
                case "1/640":
                    return 131;
                case "1/750":
                    return 132;
                case "1/800":
                    return 133;
                case "1/1000":
                    return 136;
                case "1/1250":
                    return 139;
                case "1/1500":
                    return 140;
                case "1/1600":
                    return 141;
                case "1/2000":
                    return 144;
                case "1/2500":
                    return 147;
                case "1/3000":
                    return 148;
                case "1/3200":
                    return 149;
                case "1/4000":
                    return 152;
                case "1/5000":
                    return 155;
                case "1/6000":
                    return 156;
                case "1/6400":
                    return 157;
                case "1/8000":
                    return 160;

                default:
                    return 128;    
            }
            
        }

        /// <summary>
        /// Maps a shutter string to a combo index from 0 to 30, for example "1/4" to 0 and "1/4000"
        /// to 30. Ten strings known to ExposureReflect, such as "1/45" and "1/8000", are missing
        /// here. Those, and any unknown string, return 4, the same index as "1/10".
        /// </summary>
        private int ExposureIndex(string ExposureData)
        {
            switch (ExposureData)
            {
                case "1/4":
                    return 0;
                case "1/5":
                    return 1;
                case "1/6":
                    return 2;
                case "1/8":
                    return 3;
                case "1/10":
                    return 4;
                case "1/13":
                    return 5;
                case "1/15":
                    return 6;
                case "1/20":
                    return 7;
                case "1/25":
                    return 8;
                case "1/30":
                    return 9;
                case "1/40":
                    return 10;
                case "1/50":
                    return 11;
                case "1/60":
                    return 12;
                case "1/80":
                    return 13;
                case "1/100":
                    return 14;
                case "1/125":
                    return 15;
                case "1/160":
                    return 16;
                case "1/200":
                    return 17;
                case "1/250":
                    return 18;
                case "1/320":
                    return 19;
                case "1/400":
                    return 20;
                case "1/500":
                    return 21;
                case "1/640":
                    return 22;
                case "1/800":
                    return 23;
                case "1/1000":
                    return 24;
                case "1/1250":
                    return 25;
                case "1/1600":
                    return 26;
                case "1/2000":
                    return 27;
                case "1/2500":
                    return 28;
                case "1/3200":
                    return 29;
                case "1/4000":
                    return 30;
                default:
                    return 4;

            }

        }

        #endregion

    }
}
