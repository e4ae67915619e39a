/*
 * Drives several camera setups behind one API, chosen by nCameraType. Types 0 and 5 use native
 * calls in CameraControl.dll. Types 1, 3 and 5 use one or two MvCamCtrl.NET industrial cameras
 * held by MVSCamera1 and MVSCamera2. Types 2 and 4 forward commands as Windows messages to a
 * separate mosaic process window. The constructor creates only what the chosen type needs, so
 * initCamera must run before GrapPicture or SetComLight; calls that don't apply to the type return
 * without effect. Captured frames end up in the HALCON objects ho_Image and ho_Image2, and the
 * main window is told through synchronous SendMessage calls.
 */
using HalconDotNet;
using System;
using System.Collections.Generic;
using MvCamCtrl.NET;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

namespace LargeFormatVisionProject
{
    public class CameraControl
    {
        /// <summary>
        /// Set once by the constructor and checked by every public method. The value 1 (a single
        /// camera in MVSCamera1) has no named constant below.
        /// </summary>
        public int nCameraType = 1;

        /// <summary>
        /// The constructor and methods compare nCameraType against literal numbers, not these
        /// constants. A change to one must be matched in the other.
        /// </summary>
        public const int CAMERA_LOCAL = 0;              //单反相机
        public const int CAMERA_AREA_MOSAIC = 2;        //拼接相机
        public const int CAMERA_LINE_MOSAIC = 3;        //大幅面双工业相机
        public const int CAMERA_COLORAREA_MOSAICPC = 4; //硬触发拼接相机
        public const int CAMERA_COLOR_LINE_MOSAIC = 5;  //单反工业相机

        /// <summary>
        /// Native entry points in CameraControl.dll use the C calling convention. The shown methods
        /// call them only for types 0 and 5, and reInitCannonCamera for type 0 alone.
        /// </summary>
        [DllImport("CameraControl.dll", EntryPoint = "initCannonCamera", CallingConvention = CallingConvention.Cdecl)]
        static extern int initCannonCamera(IntPtr hwnd);
        [DllImport("CameraControl.dll", EntryPoint = "releaseCamera", CallingConvention = CallingConvention.Cdecl)]
        static extern bool releaseCamera();
        [DllImport("CameraControl.dll", EntryPoint = "takePicture", CallingConvention = CallingConvention.Cdecl)]
        static extern int takePicture();
        [DllImport("CameraControl.dll", EntryPoint = "startLiveView", CallingConvention = CallingConvention.Cdecl)]
        static extern void startLiveView(IntPtr hwnd);
        [DllImport("CameraControl.dll", EntryPoint = "endLiveView", CallingConvention = CallingConvention.Cdecl)]
        static extern void endLiveView();
        [DllImport("CameraControl.dll", EntryPoint = "initAVCombo", CallingConvention = CallingConvention.Cdecl)]
        static extern void initAVCombo(IntPtr hwnd);
        [DllImport("CameraControl.dll", EntryPoint = "setAVCommand", CallingConvention = CallingConvention.Cdecl)]
        static extern void setAVCommand(ulong index);
        [DllImport("CameraControl.dll", EntryPoint = "getMemoryImage", CallingConvention = CallingConvention.Cdecl)]
        static extern void getMemoryImage();
        [DllImport("CameraControl.dll", EntryPoint = "reInitCannonCamera", CallingConvention = CallingConvention.Cdecl)]
        static extern bool reInitCannonCamera();

        /// <summary>
        /// Message codes sent to the main window. YM_COMPLETEDEVENTS carries YM_PHOTO_COMPLETED as
        /// wParam after a still capture, and YM_PHOTO_LIVE_VIEW after each live-view frame.
        /// </summary>
        private const int YM_GENERAL_EVENTS = 1225;
        private const int YM_COMPLETEDEVENTS = 1226;
        private const int YM_PHOTO_COMPLETED = 455;
        private const int YM_PHOTO_LIVE_VIEW = 480;

        /// <summary>
        /// Message numbers sent to the mosaic process at MosaicProgressHandle. WM_TakePic_Mosaic
        /// travels as the wParam of WM_TakePicture, not as a message of its own.
        /// </summary>
        private const int WM_InitCamera = 604;
        private const int WM_TakePicture = 605;
        private const int WM_StartLiveView = 606;
        private const int WM_EndLiveView = 607;
        private const int WM_TakePic_Only = 608;
        private const int WM_TakePic_Mosaic = 609;
        private const int WM_SetExp = 610;
        private const int WM_CloseCamera = 611;

        HTuple hv_AcqHandle = null;
        /// <summary>
        /// bLiveView keeps RunGrapPictue looping. bCameraConnect gates capture and exposure for
        /// types 1 and 3; it is set by a successful initCamera and cleared whenever an MVS call
        /// throws or ReleaseCamera runs.
        /// </summary>
        bool bLiveView = false;
        bool bCameraConnect = false;
        Thread LiveViewThread = null;     
        /// <summary>
        /// Each image is created only for the types that use its camera and stays null otherwise.
        /// For example, type 5 never creates ho_Image.
        /// </summary>
        public HObject ho_Image, ho_Image2;

        public MVSCameraClass1 MVSCamera1;
        public MVSCameraClass2 MVSCamera2;

        /// <summary>
        /// ch:设备信息列表结构体变量，用来存储设备列表 | en:Device Information List
        /// </summary>
        public MyCamera.MV_CC_DEVICE_INFO_LIST m_pDeviceList = new MyCamera.MV_CC_DEVICE_INFO_LIST();   //ch:设备信息列表结构体变量，用来存储设备列表

        /// <summary>
        /// pMainFrm receives the completion messages. MosaicProgressHandle is set only for types 2
        /// and 4 and stays IntPtr.Zero for every other type.
        /// </summary>
        private IntPtr pMainFrm = IntPtr.Zero;
        private IntPtr MosaicProgressHandle = IntPtr.Zero;
        /// <summary>
        /// Passed as the wParam of WM_InitCamera, so the mosaic process receives it at camera init.
        /// </summary>
        public int MosaicCamRot = 1;

        public CameraControl(IntPtr tempMainIntPtr, int nCameraT, int MosaicCamRotate = 1, int MosaicProgressH = 0)
        {
            pMainFrm = tempMainIntPtr;
            this.nCameraType = nCameraT;

            // Type 3 builds both MVS wrappers and both images, type 5 only the second pair, and
            // type 1 only the first. Types 2 and 4 just store the mosaic handle and rotation, and
            // type 0 creates nothing.
            switch (nCameraType)
            {
                case 0:
                    break;
                case 1:
                    MVSCamera1 = new MVSCameraClass1();
                    ho_Image = new HObject();
                    break;
                case 2:
                case 4:
                    MosaicProgressHandle = (IntPtr)MosaicProgressH;
                    MosaicCamRot = MosaicCamRotate;
                    break;
                case 3:
                    MVSCamera1 = new MVSCameraClass1();
                    ho_Image = new HObject();
                    MVSCamera2 = new MVSCameraClass2();
                    ho_Image2 = new HObject();
                    break;
                case 5:
                    MVSCamera2 = new MVSCameraClass2();
                    ho_Image2 = new HObject();
                    break;
            }
        }

        /// <summary>
        /// Returns the native takePicture result for types 0 and 5 and 0 for every other type,
        /// whether or not a frame was taken. For types 1 and 3, success shows only through the
        /// YM_PHOTO_COMPLETED message.
        /// </summary>
        public int GrapPicture()
        {
            if (nCameraType == 0||nCameraType==5)
            {
               return takePicture();
            }
            else if (nCameraType == 1 || nCameraType == 3)
            {
                if (bCameraConnect)
                {
                    try
                    {
                        // The previous frame is disposed first. CopyImage then gives ho_Image its
                        // own copy, which is why the wrapper's hPylonImage can be disposed right
                        // after.
                        ho_Image.Dispose();
                        MVSCamera1.TakePicture();
                        HOperatorSet.CopyImage(MVSCamera1.hPylonImage, out ho_Image);
                        MVSCamera1.hPylonImage.Dispose();

                        // SendMessage blocks until the main window has processed the message, so
                        // that handler can read ho_Image before GrapPicture returns.
                        SendMessage(pMainFrm, YM_COMPLETEDEVENTS, YM_PHOTO_COMPLETED, 1);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Camera can not connect!");
                        // After a failure, captures and exposure changes for types 1 and 3 are
                        // skipped until initCamera succeeds again.
                        bCameraConnect = false;
                    }
                }              
                return 0;
            }
            else if (nCameraType == 2||nCameraType==4)
            {
                // The mosaic process does the capture itself. This call only waits until its
                // window has processed WM_TakePicture.
                HIKTakePicture();
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// 初始化相机 Init camera
        /// </summary>
        /// <returns></returns>
        public int initCamera(IntPtr hwnd)
        {
            // Returns the native initCannonCamera value for types 0 and 5 and 0 for the rest. The
            // MVS paths report success only through bCameraConnect.
            if (nCameraType == 0)
            {
                return initCannonCamera(hwnd);
            }
            else if (nCameraType == 1)
            {
                try
                {
                    if (InitCamera1())
                    {
                        bCameraConnect = true;
                    }
                    else
                    {
                        MessageBox.Show("Camera can not connect!");
                        hv_AcqHandle = null;
                        bCameraConnect = false;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Camera can not connect!");
                    hv_AcqHandle = null;
                    bCameraConnect = false;
                }
            }
            else if (nCameraType == 2 || nCameraType == 4)
            {
                HIKInitCamera(hwnd);
            }
            else if (nCameraType == 3)
            {
                try
                {
                    if (InitCamera12())
                    {
                        bCameraConnect = true;
                    }
                    else
                    {
                        MessageBox.Show("Camera can not connect!");
                        bCameraConnect = false;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Camera can not connect!");
                    bCameraConnect = false;
                }
            }
            else if(nCameraType==5)
            {
                // Type 5 brings up MVSCamera2 first, then the native camera. The native result is
                // returned even when the MVS camera failed.
                if (InitCamera2())
                {
                    bCameraConnect = true;
                }
                else
                {
                    MessageBox.Show("Camera can not connect!");
                    bCameraConnect = false;
                }
                return initCannonCamera(hwnd);
            }
            return 0;
        }


        public void OpenLiveView(IntPtr hwnd)
        {
            // Live view and InitComLight below act only for the native types 0 and 5.
            if (nCameraType == 0 || nCameraType == 5)
            {
                startLiveView(hwnd);
            }
            else
            {
                return;
            }
        }

        public void CloseLiveView()
        {
            if (nCameraType == 0||nCameraType==5)
            {
                endLiveView();
            }
            else
            {
                return;
            }
        }

        public void InitComLight(IntPtr hwnd)
        {
            if (nCameraType == 0 || nCameraType == 5)
            {
                initAVCombo(hwnd);
            }
            else
            {
                return;
            }
        }

        public void SetComLight(ulong nIndex)
        {
            // nIndex means something different per type: an index for the native setAVCommand, an
            // exposure time for MVSCamera1 (types 1 and 3), or a value forwarded to the mosaic
            // process (type 2). Type 4 ignores it.
            if (nCameraType == 0 || nCameraType == 5)
            {
                setAVCommand(nIndex);
            }
            else if (nCameraType == 1 || nCameraType == 3)
            {
                if (bCameraConnect)
                {
                    try
                    {
                        double tempDouble = nIndex;
                        MVSCamera1.SetExposureTime(tempDouble);
                    }
                    catch
                    {
                        bCameraConnect = false;
                    }
                }
            }
            else if (nCameraType == 2)
            {
                // In C#'s default unchecked context this cast keeps the low 32 bits; for example,
                // 4294967297 becomes 1.
                int temp = (int)nIndex;

                HIKSetExposureTime(temp);
            }
        }


        public bool ReInitCamera()
        {
            // Only type 0 has a re-init step; every other type reports true without doing
            // anything.
            if (nCameraType == 0)
            {
                return reInitCannonCamera();
            }
            return true;
        }


        public void ReleaseCamera()
        {
            // For types 1 and 3 this only clears bCameraConnect and leaves the MVS wrappers as
            // they are.
            if (nCameraType == 0 || nCameraType == 5)
            {
                releaseCamera();
            }
            else if (nCameraType == 1)
            {
                bCameraConnect = false;
                return;
            }
            else if (nCameraType == 2 || nCameraType == 4)
            {
                HIKReleaseCamera();
            }
            else if (nCameraType == 3)
            {
                bCameraConnect = false;
                return;
            }
        }

        


        /// <summary>
        /// Loops until another thread sets bLiveView to false. Each pass replaces ho_Image with a
        /// frame grabbed through hv_AcqHandle, then notifies the main window with
        /// YM_PHOTO_LIVE_VIEW before grabbing again.
        /// </summary>
        void RunGrapPictue()
        {
            ho_Image.Dispose();
            while (bLiveView)
            {             
                HOperatorSet.GrabImageAsync(out ho_Image, hv_AcqHandle, -1);
                SendMessage(pMainFrm, YM_COMPLETEDEVENTS, YM_PHOTO_LIVE_VIEW, 1);              
            }
        }


        public bool InitCamera1()
        {
            try
            {
                System.GC.Collect();
                // Enumerates GigE and USB devices into the shared m_pDeviceList, which InitCamera2
                // and InitCamera12 also overwrite.
                int nRet = MyCamera.MV_CC_EnumDevices_NET(MyCamera.MV_GIGE_DEVICE | MyCamera.MV_USB_DEVICE, ref m_pDeviceList);
                if (0 != nRet)
                {
                    MessageBox.Show("Enum Devices Fail");
                    return false;
                }

                if (m_pDeviceList.nDeviceNum == 0)
                {
                    MessageBox.Show("未找到相机");
                    return false;
                }
               
                // Only the first enumerated device is examined. Its user-defined name, read from
                // the GigE info block, must equal Camera1.
                MyCamera.MV_CC_DEVICE_INFO device = (MyCamera.MV_CC_DEVICE_INFO)Marshal.PtrToStructure(m_pDeviceList.pDeviceInfo[0], typeof(MyCamera.MV_CC_DEVICE_INFO));
                MyCamera.MV_GIGE_DEVICE_INFO gigeInfo = (MyCamera.MV_GIGE_DEVICE_INFO)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(device.SpecialInfo.stGigEInfo, 0), typeof(MyCamera.MV_GIGE_DEVICE_INFO));


                if (gigeInfo.chUserDefinedName == "Camera1")
                {
                    MVSCamera1.CameraInit(device);
                }
                else
                {
                    MessageBox.Show(" 未找到相机Camera1");
                    return false;
                }

                // A test capture right after init whose result is ignored. Only an exception makes
                // the method return false.
                MVSCamera1.TakePicture();                
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Same sequence as InitCamera1, but for MVSCamera2 and the name Camera2.
        /// </summary>
        public bool InitCamera2()
        {
            try
            {
                System.GC.Collect();
                int nRet = MyCamera.MV_CC_EnumDevices_NET(MyCamera.MV_GIGE_DEVICE | MyCamera.MV_USB_DEVICE, ref m_pDeviceList);
                if (0 != nRet)
                {
                    MessageBox.Show("Enum Devices Fail");
                    return false;
                }

                if (m_pDeviceList.nDeviceNum == 0)
                {
                    MessageBox.Show("未找到相机");
                    return false;
                }

                MyCamera.MV_CC_DEVICE_INFO device = (MyCamera.MV_CC_DEVICE_INFO)Marshal.PtrToStructure(m_pDeviceList.pDeviceInfo[0], typeof(MyCamera.MV_CC_DEVICE_INFO));
                MyCamera.MV_GIGE_DEVICE_INFO gigeInfo = (MyCamera.MV_GIGE_DEVICE_INFO)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(device.SpecialInfo.stGigEInfo, 0), typeof(MyCamera.MV_GIGE_DEVICE_INFO));


                if (gigeInfo.chUserDefinedName == "Camera2")
                {
                    MVSCamera2.CameraInit(device);
                }
                else
                {
                    MessageBox.Show(" 未找到相机Camera2");
                    return false;
                }

                MVSCamera2.TakePicture();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        public bool InitCamera12()
        {
            try
            {
                System.GC.Collect();
                int nRet = MyCamera.MV_CC_EnumDevices_NET(MyCamera.MV_GIGE_DEVICE | MyCamera.MV_USB_DEVICE, ref m_pDeviceList);
                if (0 != nRet)
                {
                    MessageBox.Show("Enum Devices Fail");
                    return false;
                }

                if (m_pDeviceList.nDeviceNum == 0)
                {
                    MessageBox.Show("未找到相机");
                    return false;
                }

                MyCamera.MV_CC_DEVICE_INFO device = (MyCamera.MV_CC_DEVICE_INFO)Marshal.PtrToStructure(m_pDeviceList.pDeviceInfo[0], typeof(MyCamera.MV_CC_DEVICE_INFO));
                MyCamera.MV_GIGE_DEVICE_INFO gigeInfo = (MyCamera.MV_GIGE_DEVICE_INFO)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(device.SpecialInfo.stGigEInfo, 0), typeof(MyCamera.MV_GIGE_DEVICE_INFO));

                // Reads the second list entry as well, so this path expects two enumerated
                // devices.
                MyCamera.MV_CC_DEVICE_INFO device2 = (MyCamera.MV_CC_DEVICE_INFO)Marshal.PtrToStructure(m_pDeviceList.pDeviceInfo[1], typeof(MyCamera.MV_CC_DEVICE_INFO));
                MyCamera.MV_GIGE_DEVICE_INFO gigeInfo2 = (MyCamera.MV_GIGE_DEVICE_INFO)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(device2.SpecialInfo.stGigEInfo, 0), typeof(MyCamera.MV_GIGE_DEVICE_INFO));


                // The first device's name alone decides the pairing. Camera1 maps device 0 to
                // MVSCamera1 and device 1 to MVSCamera2, Camera2 swaps them, and any other name
                // fails. Unlike the single-camera inits, no test capture follows.
                if (gigeInfo.chUserDefinedName == "Camera1")
                {
                    MVSCamera1.CameraInit(device);
                    MVSCamera2.CameraInit(device2);
                }
                else if (gigeInfo.chUserDefinedName == "Camera2")
                {
                    MVSCamera1.CameraInit(device2);
                    MVSCamera2.CameraInit(device);
                }
                else
                {
                    MessageBox.Show(" 未找到相机Camera1或者Camera2");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(" 未找到相机Camera1或者Camera2");
                return false;
            }
        }



        /// <summary>
        /// Returns 0 on success and 1 when the capture reports failure or throws. ho_Image2 then
        /// refers to what MVSCamera2.hPylonImage returns, not to a copy as GrapPicture makes for
        /// ho_Image.
        /// </summary>
        public int TakePicture2()
        {
            try
            {
                ho_Image2.Dispose();
                bool tempBool = MVSCamera2.TakePicture();
                if (tempBool)
                {
                    ho_Image2 = MVSCamera2.hPylonImage;
                }
                else
                {
                    return 1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Camera can not connect!");
                return 1;
            }
            return 0;
        }


        public void SetComLight2(ulong nIndex)
        {
            try
            {
                // Sets MVSCamera2's exposure whatever nCameraType is and without checking
                // bCameraConnect. The round trip through HTuple leaves the value as a double.
                HTuple temp = (double)nIndex;
                MVSCamera2.SetExposureTime((double)temp);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }

        #region 海康拼图处理进程相关
        /// <summary>
        /// The IntPtr overload carries a window handle in lParam (WM_InitCamera); the int overload
        /// carries plain numbers.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);

        public void HIKInitCamera(IntPtr hwnd)
        {
            // Hands the mosaic process the rotation as wParam and the caller's window handle as
            // lParam, so it knows where to report.
            SendMessage(MosaicProgressHandle, WM_InitCamera, MosaicCamRot, hwnd);
        }

        public void HIKReleaseCamera()
        {
            SendMessage(MosaicProgressHandle, WM_CloseCamera, 0, 0);
        }


        public void HIKTakePicture()
        {
            // Both arguments are fixed, so every capture request asks the mosaic process for a
            // mosaic picture.
            SendMessage(MosaicProgressHandle, WM_TakePicture, WM_TakePic_Mosaic, 0);
        }

        public void HIKStartLiveView()
        {

        }

        public void HIKEndLiveView()
        {

        }

        public void HIKSetExposureTime(int index)
        {
            // The exposure value travels in lParam with wParam 0.
            SendMessage(MosaicProgressHandle, WM_SetExp, 0, (int)index);
        }
        #endregion
    }
}
