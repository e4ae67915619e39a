/*
 * Wraps the MvCamCtrl.NET camera SDK so that one camera can be driven from one object, turning
 * each delivered frame into a HALCON image. The two classes are near copies, one per camera: the
 * caller enumerates devices with CreateCameraDevice, passes one entry of m_pDeviceList to
 * CameraInit (free-run area setup) or CameraInitLine (encoder and trigger setup), may adjust
 * exposure, gain or frame rate, then starts capture with TakePicture or ContinueSnap. The SDK
 * calls the registered callback on its own thread for each frame; the callback replaces
 * hPylonImage, writes a bmp file and signals SnapOver while m_bGrabbing is true. m_bGrabbing is
 * shared by the start and stop methods, the callbacks and CameraRelease, which ends the sequence
 * by stopping, closing and destroying the device.
 */
using System;

using System.Windows.Forms;
using MvCamCtrl.NET;
using HalconDotNet;
using System.Drawing;
using System.Threading;
using System.Runtime.InteropServices;

namespace MosaicProgress
{
    /// <summary>
    /// The device-facing methods use m_pMyCamera, which stays null until CameraInit or
    /// CameraInitLine runs. The try-wrapped methods catch the resulting exception and return false,
    /// while ContinueSnap and StopContinueSnap let it reach the caller.
    /// </summary>
    internal class MVSCameraClass1
    {
        public delegate void delegateProcessHImage(HObject hImage);

        private MyCamera m_pMyCamera = null;
        /// <summary>
        /// Filled by CreateCameraDevice; the caller chooses an entry from it to hand to CameraInit
        /// or CameraInitLine.
        /// </summary>
        public MyCamera.MV_CC_DEVICE_INFO_LIST m_pDeviceList = new MyCamera.MV_CC_DEVICE_INFO_LIST();
        /// <summary>
        /// The SDK keeps only a native pointer to the callback, so the delegate is stored in this
        /// field to keep the garbage collector from reclaiming it while frames still arrive.
        /// </summary>
        private MyCamera.cbOutputExdelegate ImageCallback;
        public string CamSerialNumber;
        public String CamName;

        private const int WM_RWImage1_EVENTS = 505;//接收Camera1窗口事件，自定义窗口消息
        private const int WM_RWImage2_EVENTS = 506;//接收Camera2窗口事件，自定义窗口消息

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Ansi)]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Set by GrabImage or GrabImageLine once a frame has been stored while m_bGrabbing is
        /// true. Being a manual-reset event, it stays signaled until Reset is called, so a waiter
        /// that wants the next frame has to reset it before triggering.
        /// </summary>
        public ManualResetEvent SnapOver = new ManualResetEvent(false);
        /// <summary>
        /// True from a successful start of grabbing until a stop; the callbacks read it to decide
        /// whether to signal SnapOver, and CameraRelease reads it to decide whether the stream must
        /// be stopped first.
        /// </summary>
        public bool m_bGrabbing = false;

        /// <summary>
        /// Holds the latest frame; each callback disposes the previous object and replaces it on
        /// the SDK's thread.
        /// </summary>
        public HObject hPylonImage = new HObject();
        public event delegateProcessHImage eventProcessImage;
        public IntPtr MosaicProgressHandle1 = IntPtr.Zero;

        /// <summary>
        /// When this is 1, GrabImage rotates each frame by 90 degrees; any other value keeps the
        /// sensor orientation, and GrabImageLine ignores it. The constructor always overwrites the
        /// initializer.
        /// </summary>
        private int CamRotate = 1;

        public MVSCameraClass1 (int CamRot)
        {
            CamRotate = CamRot;
        }

        /// <summary>
        /// 枚举相机设备列表
        /// </summary>
        public bool CreateCameraDevice()
        {
            GC.Collect();
            // The two transport flags are ORed so that GigE and USB cameras are found in one call;
            // the list is overwritten in place through ref each time.
            int nRet = MyCamera.MV_CC_EnumDevices_NET(MyCamera.MV_GIGE_DEVICE | MyCamera.MV_USB_DEVICE, ref m_pDeviceList);

            // Any nonzero code counts as failure here and is reported in a modal box, so this must
            // run where a message box can be shown.
            if (0 != nRet)
            {
                MessageBox.Show("Enum Devices Fail");
                return false;
            }

            // An enumeration that succeeds but finds no camera also returns false, so true
            // guarantees at least one entry in m_pDeviceList.
            if (m_pDeviceList.nDeviceNum == 0)
            {
                MessageBox.Show("未找到相机");
                return false;
            }

            return true;

        }

        /// <summary>
        /// 相机初始化
        /// </summary>
        public bool CameraInit(MyCamera.MV_CC_DEVICE_INFO device)
        {



            // A fresh SDK object is created on every call and bound to the given device, replacing
            // whatever m_pMyCamera held.
            m_pMyCamera = new MyCamera();
            int nRet = m_pMyCamera.MV_CC_CreateDevice_NET(ref device);

            // A failed create returns false silently, while a failed open below also shows a
            // message.
            if (nRet != MyCamera.MV_OK)
            {
                return false;
            }

            nRet = m_pMyCamera.MV_CC_OpenDevice_NET();
            if (nRet != MyCamera.MV_OK)
            {
                MessageBox.Show("Open Device1 Fail");
                return false;
            }

            // ch:设置采集连续模式 | en:Set Continues Aquisition Mode
            m_pMyCamera.MV_CC_SetEnumValue_NET("AcquisitionMode", (uint)MyCamera.MV_CAM_ACQUISITION_MODE.MV_ACQ_MODE_CONTINUOUS);
            // With the trigger off the camera free-runs once grabbing starts; TakePicture turns
            // the trigger back on. The results of this write and the AcquisitionMode write are not
            // checked.
            m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_OFF);
            // ch:注册抓图回调 | en:Register Image CallBack
            ImageCallback = new MyCamera.cbOutputExdelegate(GrabImage);
            // A failed registration only warns and the method still returns true, so true means
            // the device opened, not that frames will reach GrabImage.
            nRet = m_pMyCamera.MV_CC_RegisterImageCallBackEx_NET(ImageCallback, IntPtr.Zero);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("Register Image CallBack Fail");
            }

            return true;
        }

        /// <summary>
        /// Opens the device the same way as CameraInit, but registers GrabImageLine and configures
        /// two trigger stages and an encoder instead of the free-run setup; AcquisitionMode is left
        /// as the camera has it. Every configuration failure only shows a message, so false comes
        /// only from a failed create or open.
        /// </summary>
        public bool CameraInitLine(MyCamera.MV_CC_DEVICE_INFO device)
        {



            m_pMyCamera = new MyCamera();
            int nRet = m_pMyCamera.MV_CC_CreateDevice_NET(ref device);

            if (nRet != MyCamera.MV_OK)
            {
                return false;
            }

            nRet = m_pMyCamera.MV_CC_OpenDevice_NET();
            if (nRet != MyCamera.MV_OK)
            {
                MessageBox.Show("Open Device1 Fail");
                return false;
            }

            // ch:注册抓图回调 | en:Register Image CallBack
            ImageCallback = new MyCamera.cbOutputExdelegate(GrabImageLine);
            // The callback is registered before the trigger settings, and the delegate is stored
            // in ImageCallback for the same lifetime reason as in CameraInit.
            nRet = m_pMyCamera.MV_CC_RegisterImageCallBackEx_NET(ImageCallback, IntPtr.Zero);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("Register Image CallBack Fail");
            }
           
            // TriggerMode and TriggerSource apply to whichever trigger TriggerSelector currently
            // names, so each selector write has to come before its own mode and source pair; the
            // failure messages call this first stage LineStart.
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerSelector", 9);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("TriggerSelector LineStart Fail");
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_ON);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("LineStart TriggerMode On Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerSource", 8);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("LineStart TriggerSource On Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("InputSource", 7);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("Frequency InputSource On Fail");
                }
            }
            // The encoder settings follow EncoderSelector, so it is written before EncoderSourceA
            // and EncoderSourceB; phase A is taken from Line0 and phase B from Line3.
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("EncoderSelector", 0);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("EncoderSelector Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("EncoderSourceA", (uint)MyCamera.MV_CAM_TRIGGER_SOURCE.MV_TRIGGER_SOURCE_LINE0);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("EncoderSourceA Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("EncoderSourceB", (uint)MyCamera.MV_CAM_TRIGGER_SOURCE.MV_TRIGGER_SOURCE_LINE3);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("EncoderSourceB Fail");
                }
            }
            // Switching the selector makes the next mode and source writes apply to the stage the
            // messages call FrameBurstStart, so that stage waits for a TriggerSoftware command
            // such as the one TakePicture issues.
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerSelector", 6);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("TriggerSelector FrameBurstStart Fail");
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_ON);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("FrameBurstStart TriggerMode On Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerSource", (uint)MyCamera.MV_CAM_TRIGGER_SOURCE.MV_TRIGGER_SOURCE_SOFTWARE);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("FrameBurstStart TriggerSource Fail");
                }
            }

            // The frame timeout is switched on before its time is written; 20000 is passed to the
            // SDK as written.
            nRet = m_pMyCamera.MV_CC_SetBoolValue_NET("FrameTimeoutEnable", true);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("FrameTimeoutEnable On Fail");
            }


            nRet = m_pMyCamera.MV_CC_SetIntValue_NET("FrameTimeoutTime", 20000);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("FrameTimeoutTime On Fail");
            }

            return true;

        }



        /// <summary>
        /// Stops the stream, switches the trigger off, closes and destroys the device, in that
        /// order. The SDK return codes are not checked, so true only means nothing threw; false
        /// appears, for example, when no init ever set m_pMyCamera.
        /// </summary>
        public bool CameraRelease()
        {

            try
            {
                // The stream is stopped only if a start method recorded one; after a failed
                // StopContinueSnap the flag is still true, so the stop is tried again here.
                if (m_bGrabbing == true)
                {
                    m_bGrabbing = false;
                    m_pMyCamera.MV_CC_StopGrabbing_NET();
                }

                m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_OFF);
                // ch: 关闭设备 | Close device
                m_pMyCamera.MV_CC_CloseDevice_NET();

                // ch:销毁设备 | Destroy device
                m_pMyCamera.MV_CC_DestroyDevice_NET();
                m_bGrabbing = false;

                return true;
            }
            catch
            {
                return false;
            }


        }

        /// <summary>
        /// 设置补光曝光时间
        /// </summary>
        /// <param name="ExpValue"></param>
        public bool SetExposureTime(double ExpValue)
        {
            try
            {
                // The double is narrowed to float. An SDK refusal, such as a value outside the
                // camera's range, only shows a box and still returns true; false comes only when
                // the call throws.
                if (m_pMyCamera.MV_CC_SetFloatValue_NET("ExposureTime", (float)ExpValue) != MyCamera.MV_OK)
                {
                    MessageBox.Show("Set Exposure Time Fail!");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 设置相机增益
        /// </summary>
        public bool SetGain(double GainValue)
        {
            try
            {

                // Writes 0 to GainAuto before the Gain value; the result of that write is not
                // checked.
                m_pMyCamera.MV_CC_SetEnumValue_NET("GainAuto", 0);
                if (m_pMyCamera.MV_CC_SetFloatValue_NET("Gain", (float)GainValue) != MyCamera.MV_OK)
                {
                    MessageBox.Show("Set Gain Fail!");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 设置相机帧率
        /// </summary>
        public bool SetFrameRate(double FrameRateValue)
        {
            try
            {
                // Follows the same contract as SetExposureTime: true unless something throws, with
                // an SDK refusal only reported in a box.
                if (m_pMyCamera.MV_CC_SetFloatValue_NET("AcquisitionFrameRate", (float)FrameRateValue) != MyCamera.MV_OK)
                {
                    MessageBox.Show("Set Frame Rate Fail!");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 拍
        /// </summary>
        public bool TakePicture()
        {
            try
            {
                // The trigger is armed before grabbing starts, so no free-running frame comes
                // first; the frame arrives later through the callback, so wait on SnapOver rather
                // than reading hPylonImage on return.
                m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_ON);
                m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerSource", (uint)MyCamera.MV_CAM_TRIGGER_SOURCE.MV_TRIGGER_SOURCE_SOFTWARE);
                // StartGrabbing's code is overwritten by the trigger result, so a failed start
                // surfaces only as "Trigger Fail". m_bGrabbing is set before the trigger so that a
                // callback firing right after the command sees true and signals SnapOver.
                int ret = m_pMyCamera.MV_CC_StartGrabbing_NET();
                m_bGrabbing = true;
                ret = m_pMyCamera.MV_CC_SetCommandValue_NET("TriggerSoftware");
                
                if (ret != MyCamera.MV_OK)
                {
                    MessageBox.Show("Trigger Fail");
                }
                // Returns true even after a failed trigger; callers learn of a missing frame only
                // by SnapOver staying unsignaled.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Starts free-run capture with the trigger off, so every frame passes through the callback
        /// and signals SnapOver. A failed start returns false and leaves m_bGrabbing unchanged.
        /// </summary>
        public bool ContinueSnap()
        {

            m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_OFF);
            int ret = m_pMyCamera.MV_CC_StartGrabbing_NET();
            if (ret != MyCamera.MV_OK)
            {
                MessageBox.Show("Start Grabbing Fail");
                return false;
            }
            m_bGrabbing = true;
            return true;
        }

        /// <summary>
        /// m_bGrabbing is cleared only when the stop succeeds; the trigger mode is left as it was.
        /// </summary>
        public bool StopContinueSnap()
        {

            if (m_pMyCamera.MV_CC_StopGrabbing_NET() != MyCamera.MV_OK)
            {
                return false;
            }
            m_bGrabbing = false;
            return true;
        }

        /// <summary>
        /// 图像转换
        /// </summary>
        private void GrabImage(IntPtr pData, ref MyCamera.MV_FRAME_OUT_INFO_EX pFrameInfo, IntPtr pUser)
        {
            // Runs on the SDK's thread once per frame. The previous HALCON object is disposed
            // before being replaced, so frames do not pile up.
            hPylonImage.Dispose();
            // Reads pData as width × height single-byte pixels; for example, a 2448 × 2048 frame
            // is read as 5,013,504 bytes.
            HOperatorSet.GenImage1(out hPylonImage, "byte", (int)pFrameInfo.nWidth, (int)pFrameInfo.nHeight, pData);
            if (1 == CamRotate)
            {
                // A 90 degree rotation swaps the dimensions, so that 2448 × 2048 frame becomes
                // 2048 wide and 2448 high; "constant" selects the interpolation.
                HOperatorSet.RotateImage(hPylonImage, out hPylonImage, 90, "constant");
            }
            // HALCON appends the .bmp extension, and the file lands in the working directory,
            // overwritten by every frame; 0 is the fill value for the format.
            HOperatorSet.WriteImage(hPylonImage,"bmp",0,"SnapImage1");
            // Frames that arrive while m_bGrabbing is false still replace hPylonImage and the
            // file, but they do not signal waiters.
            if (m_bGrabbing)
            {
                SnapOver.Set();
            }
        }

        private void GrabImageLine(IntPtr pData, ref MyCamera.MV_FRAME_OUT_INFO_EX pFrameInfo, IntPtr pUser)
        {
            // Line frames are never rotated, whatever CamRotate holds.
            hPylonImage.Dispose();
            HOperatorSet.GenImage1(out hPylonImage, "byte", (int)pFrameInfo.nWidth, (int)pFrameInfo.nHeight, pData);
            // Mirroring with "row" flips the frame top to bottom.
            HOperatorSet.MirrorImage(hPylonImage, out hPylonImage,"row");
            // This writes the same SnapImage1 file as GrabImage, so whichever mode ran last owns
            // it.
            HOperatorSet.WriteImage(hPylonImage,"bmp",0,"SnapImage1");
                if (m_bGrabbing)
            {
                SnapOver.Set();
            }

        }

        /// <summary>
        /// 图像转换格式24位
        /// </summary>
        public void Bitmap2HObjectBpp24(Bitmap bmp, out HObject image)
        {

            try
            {
                // LockBits with Format24bppRgb presents the pixels as 24-bit whatever the source
                // format, stored blue, green, red in memory, which is why "bgr" is passed below.
                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bitmapData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                // If any step throws, image comes back null, so callers must check it before use.
                HOperatorSet.GenImageInterleaved(out image, bitmapData.Scan0, "bgr", bmp.Width, bmp.Height,
                                                          0, "byte", 0, 0, 0, 0, -1, 0);

                bmp.UnlockBits(bitmapData);
            }
            catch (Exception)
            {
                image = null;
            }
        }

        /// <summary>
        /// Allocates an unmanaged block the size of the array and copies the bytes into it, so a
        /// 16-byte array yields a 16-byte block. The caller owns the block and frees it with
        /// Marshal.FreeHGlobal. It is static and needs no camera.
        /// </summary>
        public static IntPtr BytesToIntptr(byte[] bytes)
        {
            int size = bytes.Length;
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.Copy(bytes, 0, buffer, size);
            return buffer;
        }
        /// <summary>
        /// Creates a new array of nDstBufSize bytes when pBuffer is null or when nBufSize differs
        /// from nDstBufSize; equal sizes leave things untouched.
        /// </summary>
        private void RellocBuf(byte[] pBuffer, int nBufSize, int nDstBufSize)
        {
            if (pBuffer == null)
            {
                pBuffer = new byte[nDstBufSize];
                if (pBuffer == null)
                {
                    return;
                }
                nBufSize = nDstBufSize;
                return;
            }
            if (nBufSize != nDstBufSize)
            {
                pBuffer = new byte[nDstBufSize];
                if (pBuffer == null)
                {
                    return;
                }
                nBufSize = nDstBufSize;
            }
        }



    }

    /// <summary>
    /// Drives a second camera with the same members, call order and return rules as
    /// MVSCameraClass1; the visible differences are the SnapImage2 output file and the
    /// MosaicProgressHandle2 field.
    /// </summary>
    internal class MVSCameraClass2
    {
        public delegate void delegateProcessHImage(HObject hImage);

        private MyCamera m_pMyCamera = null;
        public MyCamera.MV_CC_DEVICE_INFO_LIST m_pDeviceList = new MyCamera.MV_CC_DEVICE_INFO_LIST();
        /// <summary>
        /// Stored for the same reason as in the first class: the SDK holds only a native pointer to
        /// this delegate.
        /// </summary>
        private MyCamera.cbOutputExdelegate ImageCallback;
        public string CamSerialNumber;
        public String CamName;

        private const int WM_RWImage1_EVENTS = 505;//接收Camera1窗口事件，自定义窗口消息
        private const int WM_RWImage2_EVENTS = 506;//接收Camera2窗口事件，自定义窗口消息

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Ansi)]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        public ManualResetEvent SnapOver = new ManualResetEvent(false);
        public bool m_bGrabbing = false;

        public HObject hPylonImage = new HObject();
        public event delegateProcessHImage eventProcessImage;
        public IntPtr MosaicProgressHandle2 = IntPtr.Zero;

        private int CamRotate = 1;

        public MVSCameraClass2(int CamRot)
        {
            CamRotate = CamRot;
        }

        /// <summary>
        /// 枚举相机设备列表
        /// </summary>
        public bool CreateCameraDevice()
        {
            GC.Collect();
            // Each instance enumerates into its own m_pDeviceList, so the two classes do not share
            // a device list.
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

            return true;

        }

        /// <summary>
        /// 相机初始化
        /// </summary>
        public bool CameraInit(MyCamera.MV_CC_DEVICE_INFO device)
        {



            // A second open of a device already opened by the other class's object is reported by
            // the SDK as an open failure, which returns false after a message.
            m_pMyCamera = new MyCamera();
            int nRet = m_pMyCamera.MV_CC_CreateDevice_NET(ref device);

            if (nRet != MyCamera.MV_OK)
            {
                return false;
            }

            nRet = m_pMyCamera.MV_CC_OpenDevice_NET();
            if (nRet != MyCamera.MV_OK)
            {
                MessageBox.Show("Open Device1 Fail");
                return false;
            }

            // ch:设置采集连续模式 | en:Set Continues Aquisition Mode
            m_pMyCamera.MV_CC_SetEnumValue_NET("AcquisitionMode", (uint)MyCamera.MV_CAM_ACQUISITION_MODE.MV_ACQ_MODE_CONTINUOUS);
            m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_OFF);
            // ch:注册抓图回调 | en:Register Image CallBack
            ImageCallback = new MyCamera.cbOutputExdelegate(GrabImage);
            nRet = m_pMyCamera.MV_CC_RegisterImageCallBackEx_NET(ImageCallback, IntPtr.Zero);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("Register Image CallBack Fail");
            }

            return true;
        }

        public bool CameraInitLine(MyCamera.MV_CC_DEVICE_INFO device)
        {



            m_pMyCamera = new MyCamera();
            int nRet = m_pMyCamera.MV_CC_CreateDevice_NET(ref device);

            if (nRet != MyCamera.MV_OK)
            {
                return false;
            }

            nRet = m_pMyCamera.MV_CC_OpenDevice_NET();
            if (nRet != MyCamera.MV_OK)
            {
                MessageBox.Show("Open Device1 Fail");
                return false;
            }

            // ch:注册抓图回调 | en:Register Image CallBack
            ImageCallback = new MyCamera.cbOutputExdelegate(GrabImageLine);
            nRet = m_pMyCamera.MV_CC_RegisterImageCallBackEx_NET(ImageCallback, IntPtr.Zero);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("Register Image CallBack Fail");
            }

            // Same staged setup as MVSCameraClass1.CameraInitLine: selector first, then mode and
            // source for that stage, then the encoder, then the software-triggered burst stage and
            // the frame timeout.
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerSelector", 9);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("TriggerSelector LineStart Fail");
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_ON);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("LineStart TriggerMode On Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerSource", 8);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("LineStart TriggerSource On Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("InputSource", 7);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("Frequency InputSource On Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("EncoderSelector", 0);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("EncoderSelector Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("EncoderSourceA", (uint)MyCamera.MV_CAM_TRIGGER_SOURCE.MV_TRIGGER_SOURCE_LINE0);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("EncoderSourceA Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("EncoderSourceB", (uint)MyCamera.MV_CAM_TRIGGER_SOURCE.MV_TRIGGER_SOURCE_LINE3);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("EncoderSourceB Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerSelector", 6);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("TriggerSelector FrameBurstStart Fail");
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_ON);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("FrameBurstStart TriggerMode On Fail");
                }
            }
            nRet = m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerSource", (uint)MyCamera.MV_CAM_TRIGGER_SOURCE.MV_TRIGGER_SOURCE_SOFTWARE);
            {
                if (MyCamera.MV_OK != nRet)
                {
                    MessageBox.Show("FrameBurstStart TriggerSource Fail");
                }
            }

            nRet = m_pMyCamera.MV_CC_SetBoolValue_NET("FrameTimeoutEnable", true);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("FrameTimeoutEnable On Fail");
            }


            nRet = m_pMyCamera.MV_CC_SetIntValue_NET("FrameTimeoutTime", 20000);
            if (MyCamera.MV_OK != nRet)
            {
                MessageBox.Show("FrameTimeoutTime On Fail");
            }

            return true;

        }



        /// <summary>
        /// Same teardown order as the first class; it returns false when no init has run, because
        /// m_pMyCamera is then null.
        /// </summary>
        public bool CameraRelease()
        {

            try
            {
                if (m_bGrabbing == true)
                {
                    m_bGrabbing = false;
                    m_pMyCamera.MV_CC_StopGrabbing_NET();
                }

                m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_OFF);
                // ch: 关闭设备 | Close device
                m_pMyCamera.MV_CC_CloseDevice_NET();

                // ch:销毁设备 | Destroy device
                m_pMyCamera.MV_CC_DestroyDevice_NET();
                m_bGrabbing = false;

                return true;
            }
            catch
            {
                return false;
            }


        }

        /// <summary>
        /// 设置补光曝光时间
        /// </summary>
        /// <param name="ExpValue"></param>
        public bool SetExposureTime(double ExpValue)
        {
            try
            {
                if (m_pMyCamera.MV_CC_SetFloatValue_NET("ExposureTime", (float)ExpValue) != MyCamera.MV_OK)
                {
                    MessageBox.Show("Set Exposure Time Fail!");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 设置相机增益
        /// </summary>
        public bool SetGain(double GainValue)
        {
            try
            {

                m_pMyCamera.MV_CC_SetEnumValue_NET("GainAuto", 0);
                if (m_pMyCamera.MV_CC_SetFloatValue_NET("Gain", (float)GainValue) != MyCamera.MV_OK)
                {
                    MessageBox.Show("Set Gain Fail!");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 设置相机帧率
        /// </summary>
        public bool SetFrameRate(double FrameRateValue)
        {
            try
            {
                if (m_pMyCamera.MV_CC_SetFloatValue_NET("AcquisitionFrameRate", (float)FrameRateValue) != MyCamera.MV_OK)
                {
                    MessageBox.Show("Set Frame Rate Fail!");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 拍
        /// </summary>
        public bool TakePicture()
        {
            try
            {
                // Arms the software trigger, starts grabbing, sets m_bGrabbing and fires
                // TriggerSoftware; only the trigger command's result is checked, and true is
                // returned unless something throws.
                m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_ON);
                m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerSource", (uint)MyCamera.MV_CAM_TRIGGER_SOURCE.MV_TRIGGER_SOURCE_SOFTWARE);
                int ret = m_pMyCamera.MV_CC_StartGrabbing_NET();
                m_bGrabbing = true;
                ret = m_pMyCamera.MV_CC_SetCommandValue_NET("TriggerSoftware");

                if (ret != MyCamera.MV_OK)
                {
                    MessageBox.Show("Trigger Fail");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool ContinueSnap()
        {

            m_pMyCamera.MV_CC_SetEnumValue_NET("TriggerMode", (uint)MyCamera.MV_CAM_TRIGGER_MODE.MV_TRIGGER_MODE_OFF);
            // If the start fails, m_bGrabbing keeps its previous value and false is returned after
            // a message.
            int ret = m_pMyCamera.MV_CC_StartGrabbing_NET();
            if (ret != MyCamera.MV_OK)
            {
                MessageBox.Show("Start Grabbing Fail");
                return false;
            }
            m_bGrabbing = true;
            return true;
        }

        public bool StopContinueSnap()
        {

            // On failure the flag stays true, so a later CameraRelease will attempt the stop
            // again.
            if (m_pMyCamera.MV_CC_StopGrabbing_NET() != MyCamera.MV_OK)
            {
                return false;
            }
            m_bGrabbing = false;
            return true;
        }

        /// <summary>
        /// 图像转换
        /// </summary>
        private void GrabImage(IntPtr pData, ref MyCamera.MV_FRAME_OUT_INFO_EX pFrameInfo, IntPtr pUser)
        {
            // The callback thread replaces hPylonImage each frame, so readers on other threads
            // should wait on SnapOver rather than poll the field.
            hPylonImage.Dispose();
            HOperatorSet.GenImage1(out hPylonImage, "byte", (int)pFrameInfo.nWidth, (int)pFrameInfo.nHeight, pData);
            if (1 == CamRotate)
            {
                HOperatorSet.RotateImage(hPylonImage, out hPylonImage, 90, "constant");
            }
            // The separate file name keeps this camera's frames from overwriting the first
            // camera's SnapImage1.bmp.
            HOperatorSet.WriteImage(hPylonImage, "bmp", 0, "SnapImage2");
            if (m_bGrabbing)
            {
                SnapOver.Set();
            }
        }

        private void GrabImageLine(IntPtr pData, ref MyCamera.MV_FRAME_OUT_INFO_EX pFrameInfo, IntPtr pUser)
        {
            hPylonImage.Dispose();
            HOperatorSet.GenImage1(out hPylonImage, "byte", (int)pFrameInfo.nWidth, (int)pFrameInfo.nHeight, pData);
            // The row mirror flips line frames top to bottom here too, with no rotation.
            HOperatorSet.MirrorImage(hPylonImage, out hPylonImage, "row");
            HOperatorSet.WriteImage(hPylonImage, "bmp", 0, "SnapImage2");
            if (m_bGrabbing)
            {
                SnapOver.Set();
            }

        }

        /// <summary>
        /// 图像转换格式24位
        /// </summary>
        public void Bitmap2HObjectBpp24(Bitmap bmp, out HObject image)
        {

            try
            {
                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                // Same 24-bit BGR conversion as the first class, with image set to null when
                // anything throws.
                System.Drawing.Imaging.BitmapData bitmapData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                HOperatorSet.GenImageInterleaved(out image, bitmapData.Scan0, "bgr", bmp.Width, bmp.Height,
                                                          0, "byte", 0, 0, 0, 0, -1, 0);

                bmp.UnlockBits(bitmapData);
            }
            catch (Exception)
            {
                image = null;
            }
        }

        public static IntPtr BytesToIntptr(byte[] bytes)
        {
            int size = bytes.Length;
            // The returned block belongs to the caller and stays allocated until it is passed to
            // Marshal.FreeHGlobal.
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.Copy(bytes, 0, buffer, size);
            return buffer;
        }
        /// <summary>
        /// Same logic as the first class's RellocBuf: a new array is made when pBuffer is null or
        /// the sizes differ.
        /// </summary>
        private void RellocBuf(byte[] pBuffer, int nBufSize, int nDstBufSize)
        {
            if (pBuffer == null)
            {
                pBuffer = new byte[nDstBufSize];
                if (pBuffer == null)
                {
                    return;
                }
                nBufSize = nDstBufSize;
                return;
            }
            if (nBufSize != nDstBufSize)
            {
                pBuffer = new byte[nDstBufSize];
                if (pBuffer == null)
                {
                    return;
                }
                nBufSize = nDstBufSize;
            }
        }



    }
}
