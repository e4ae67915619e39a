/*
 * Bridges the vision side to a host window and to separate receiver windows. Captured HALCON
 * images become 24-bit bitmaps, and a YM_Image struct pointing at the locked pixels is passed to
 * the host by a synchronous SendMessage. Match templates are exported and imported as
 * BinaryFormatter blobs, with each template's gray image moved through the MemImage shared memory.
 * A polling loop writes a capture to disk, puts the model list in MemMatch as XML and unpacks the
 * per-result point lists. Each handshake follows one order: send a message, WaitOne on
 * LoadModelOver or MatchOver, Reset it, then read shared memory.
 */
using HalconDotNet;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using RenveBex;
using ShapeMatchTool;
using System.IO;
using System.Diagnostics;

namespace LargeFormatVisionProject
{
    public partial class FrmMain : Form
    {
        #region SmartCarve通信相关
        /// <summary>
        /// SmartCarve发送图片数据给视觉，并返回转换后的照片数据
        /// </summary>
        /// <param name="hv_tempImage">需要转换的Halcon图像</param>
        public void SendImageToMain(HObject hv_tempImage)
        {
            try
            {
                // The bitmap from the previous call is disposed first. A Bitmap built from a file
                // keeps that file locked, so without this step the rewrite of SendImage.bmp below
                // could fail.
                if (tempBmp != null)
                {
                    tempBmp.Dispose();
                }
                HTuple channelCount = null;
                // Only 1-channel (gray) and 3-channel (color) images are handled by the branches
                // below; for any other count neither branch assigns an image.
                HOperatorSet.CountChannels(hv_tempImage, out channelCount);
                int nChannel = channelCount.I;

                // While a manual or automatic match is running, a gray copy is also written to
                // strPath + "MatchImage". The code pauses 50 ms and then tells the receiver
                // window, by WM_SendImage, that the file is there.
                if (IsMatchStart || IsAutoMatchStart)//匹配时保存灰度图像供匹配使用
                {
                    HObject ho_MatchImage = new HObject();
                    if (1 == nChannel)//灰度图像
                    {
                        HOperatorSet.CopyImage(hv_tempImage, out ho_MatchImage);
                    }
                    else if (3 == nChannel)//彩色图像
                    {
                        // Rgb1ToGray reduces a color capture to the single channel that the
                        // matching side reads from MatchImage.
                        HOperatorSet.Rgb1ToGray(hv_tempImage, out ho_MatchImage);
                    }
                    HOperatorSet.WriteImage(ho_MatchImage, "bmp", 0, strPath + "MatchImage");
                    ho_MatchImage.Dispose();
                    Thread.Sleep(50);
                    SendMessage(MemoryReceiveHandle, WM_SendImage, 1, 1);
                }

                // The fresh HObject is disposed at once; the out parameter of Compose3 or
                // CopyImage then supplies the real image.
                HObject ho_SendImage = new HObject();
                ho_SendImage.Dispose();
                if (1 == nChannel)//灰度图像
                {
                    // A gray image is stacked into three identical channels so the saved BMP is
                    // always 3-channel and fits the Format24bppRgb lock below.
                    HOperatorSet.Compose3(hv_tempImage, hv_tempImage, hv_tempImage, out ho_SendImage);
                }
                else if (3 == nChannel)//彩色图像
                {
                    HOperatorSet.CopyImage(hv_tempImage, out ho_SendImage);
                }
                // WriteImage adds the ".bmp" extension itself, which is why the Bitmap is opened
                // from "SendImage.bmp".
                HOperatorSet.WriteImage(ho_SendImage, "bmp", 0, strPath + "SendImage");
                // The new bitmap stays referenced in tempBmp after the method returns and is
                // released at the start of the next call.
                tempBmp = new Bitmap(strPath + "SendImage.bmp");
                ho_SendImage.Dispose();
                dTempHeight = tempBmp.Height;
                dTempWidth = tempBmp.Width;
                if (tempBmp != null)
                {
                    Logger.Instance.WriteLog("------ThreadMain----halcon图像转换成Bitmap完成------", Logger.LogType.Information);
                    Rectangle rect = new Rectangle(0, 0, dTempWidth, dTempHeight);
                    Bitmap bmp = tempBmp;
                    // The lock is read-only and 24 bits per pixel. Scan0 is handed to the host as
                    // pBuffer, so the bits must stay locked until the host has handled the message
                    // below.
                    BitmapData bmpdata = bmp.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    YM_Image imageInfo = new YM_Image();
                    IntPtr ptr = bmpdata.Scan0;
                    Marshal.SizeOf(ptr);
                    imageInfo.pBuffer = ptr;
                    imageInfo.height = bmp.Height;
                    imageInfo.width = bmp.Width;
                    imageInfo.bps = 24;
                    // xRes and yRes carry the physical size of one pixel. The corner points below
                    // are that scale multiplied by the pixel counts.
                    imageInfo.xRes = hv_scaleX.D;
                    imageInfo.yRes = hv_scaleY.D;
                    // Machine type 0 puts pt1 at the negated final pose (X, Y) and pt0 at the full
                    // image extent. Example: a 2000 x 1500 image at 0.1 per pixel gives pt0 =
                    // (200, 150).
                    if (MConfig.O_MachineType == 0)
                    {
                        imageInfo.pt1X = -hv_NFinalPose[0].D;//BLXY坐标转视觉坐标
                        imageInfo.pt1Y = -hv_NFinalPose[1].D;

                        imageInfo.pt0X = dTempWidth * hv_scaleX.D;
                        imageInfo.pt0Y = dTempHeight * hv_scaleY.D;
                    }
                    else
                    {
                        // Other machine types put pt1 at the right edge on Y = 0 and shift pt0 by
                        // half the work area. Example: height 4000 px at scale 0.1 with
                        // C_areaHeight 600 gives pt0Y = 400 - 300 = 100.
                        imageInfo.pt1X = (dTempWidth) * hv_scaleX.D;
                        imageInfo.pt1Y = 0;

                        imageInfo.pt0X = -MConfig.C_areaWidth / 2;
                        imageInfo.pt0Y = dTempHeight * hv_scaleY.D - MConfig.C_areaHeight / 2;
                    }

                    imageInfo.bCali = true;

                    // The struct is copied into unmanaged memory so the host can read it through
                    // the lParam pointer. StructureToPtr is called with fDeleteOld false because
                    // the block is newly allocated.
                    IntPtr pBuf = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(YM_Image)));
                    Marshal.StructureToPtr(imageInfo, pBuf, false);
                    IsTakePhotoSucceed = true;
                    // SendMessage does not return until the host's window procedure has handled
                    // the message. Only after that is it safe to unlock the bitmap and free pBuf,
                    // as the next two lines do.
                    SendMessage(MainIntPtr, YM_COMPLETEDEVENTS, YM_PHOTO_COMPLETED, pBuf);
                    bmp.UnlockBits(bmpdata);
                    Marshal.FreeHGlobal(pBuf);                    

                }
                else
                {
                    SendMessage(MainIntPtr, YM_COMPLETEDEVENTS, YM_STARTPHOTO_STATUS, -1);
                    Logger.Instance.WriteLog("------ThreadMain----halcon图像转换成Bitmap失败------", Logger.LogType.Information);
                }
                // A full collection follows each frame, since every call creates several HALCON
                // objects and a bitmap.
                GC.Collect();
            }
            catch (Exception e)
            {
                // On an exception the host gets no YM_COMPLETEDEVENTS message from this call; the
                // error is only logged and shown in a dialog.
                Logger.Instance.WriteException(e, "------ThreadMain----发送图片数据给SmartCarve异常------");
                myMsg.Show(e.Message, 0, "OK", "Cancel", "");
            }
        }
        /// <summary>
        /// 保存模板
        /// </summary>
        /// <param name="pByte"></param>
        /// <returns></returns>
        public int SaveSmcLinkTemplate(IntPtr pByte)
        {
            // The export works in two calls. With IntPtr.Zero it builds templateByte and returns
            // its length. With a non-zero pointer it copies the templateByte from the earlier call
            // into that buffer and returns 0. The caller's buffer must therefore hold at least the
            // returned length.
            try
            {
                if (pByte != IntPtr.Zero)
                {
                    Marshal.Copy(templateByte, 0, pByte, templateByte.Length);
                    return 0;
                }
                // With no models loaded nothing is built and 0 is returned.
                if (ModelParamArray.Count == 0)
                {
                    return 0;
                }
                InputModelCounts.Clear();
                
                // Which models to export: any of the first nine IsPreview flags takes priority.
                // Otherwise, if none of the first nine IsSelected flags is set, every model is
                // exported; else only the selected ones. Example: no preview flags, with
                // IsSelected[1] and IsSelected[4] set, gives InputModelCounts {1, 4}. Both arrays
                // need at least nine entries.
                if (IsPreview[0] || IsPreview[1] || IsPreview[2]
                                || IsPreview[3] || IsPreview[4] || IsPreview[5]
                                || IsPreview[6] || IsPreview[7] || IsPreview[8])
                {
                    
                    //选择N=1,2...
                    for (int i = 0; i < IsPreview.Length; i++)
                    {
                        if (IsPreview[i])
                        {
                            InputModelCounts.Add(i);
                        }
                    }
                }
                else if (!IsSelected[0] && !IsSelected[1] && !IsSelected[2] && !IsSelected[3]
                            && !IsSelected[4] && !IsSelected[5] && !IsSelected[6] && !IsSelected[7] && !IsSelected[8])
                {
                    //没有选中 保存所有模板
                    for (int i = 0; i < ModelParamArray.Count; i++)
                    {
                        InputModelCounts.Add(i);
                    }
                }
                else
                {
                    //选择
                    for (int i = 0; i < IsSelected.Length; i++)
                    {
                        if (IsSelected[i])
                        {
                            InputModelCounts.Add(i);
                        }
                    }
                }

                ArrayList ModelParamSave = new ArrayList();
                // Every model is copied and has its image fetched, but only indices in
                // InputModelCounts are added to the saved list at the end of the loop body.
                for (int i = 0; i < ModelParamArray.Count; i++)
                {
                    // Fields are copied by name from the in-memory type to the serialized type. A
                    // field added to the template must be added here and in the matching copy in
                    // ImportSmcLinkTemplate.
                    SerialModelParamOut SerialParam = new SerialModelParamOut();//需要序列化必选用一个类
                    SerialModelParamIn SerializableObject = (SerialModelParamIn)ModelParamArray[i];
                    //需要序列化的数据 及模型文件
                    SerialParam.MatchType = SerializableObject.MatchType;
                    SerialParam.MatchMode = SerializableObject.MatchMode;
                    SerialParam.ImageProcessMode = SerializableObject.ImageProcessMode;
                    SerialParam.Smooth = SerializableObject.Smooth;
                    SerialParam.Contrast = SerializableObject.Contrast;
                    SerialParam.OverlapWidth = SerializableObject.OverlapWidth;
                    SerialParam.OverlapHeight = SerializableObject.OverlapHeight;
                    SerialParam.OverlapAmbiguity = SerializableObject.OverlapAmbiguity;
                    SerialParam.ModelNums = SerializableObject.ModelNums;
                    SerialParam.IsChekSecondPos = SerializableObject.IsChekSecondPos;
                    SerialParam.SecondPosMinGray = SerializableObject.SecondPosMinGray;
                    SerialParam.SecondPosMaxGray = SerializableObject.SecondPosMaxGray;
                    SerialParam.M_IntervalMatchNums = SerializableObject.M_IntervalMatchNums;
                    SerialParam.LowCon = SerializableObject.LowCon;
                    SerialParam.HighCon = SerializableObject.HighCon;
                    SerialParam.MinL = SerializableObject.MinL;
                    SerialParam.MatchScore = SerializableObject.MatchScore;
                    SerialParam.MatchAngle = SerializableObject.MatchAngle;
                    SerialParam.Greediness = SerializableObject.Greediness;
                    SerialParam.ImageProcessMode2 = SerializableObject.ImageProcessMode2;
                    SerialParam.Smooth2 = SerializableObject.Smooth2;
                    SerialParam.Contrast2 = SerializableObject.Contrast2;
                    SerialParam.OverlapWidth2 = SerializableObject.OverlapWidth2;
                    SerialParam.OverlapHeight2 = SerializableObject.OverlapHeight2;
                    SerialParam.OverlapAmbiguity2 = SerializableObject.OverlapAmbiguity2;
                    SerialParam.LowCon2 = SerializableObject.LowCon2;
                    SerialParam.HighCon2 = SerializableObject.HighCon2;
                    SerialParam.MinL2 = SerializableObject.MinL2;
                    SerialParam.MatchScore2 = SerializableObject.MatchScore2;
                    SerialParam.MatchAngle2 = SerializableObject.MatchAngle2;
                    SerialParam.Greediness2 = SerializableObject.Greediness2;
                    SerialParam.ModelName = SerializableObject.ModelName;
                    SerialParam.ImageWidth = SerializableObject.ImageWidth;
                    SerialParam.ImageHeight = SerializableObject.ImageHeight;
                    // Asks the receiver window for the image of model i + 1, a 1-based number,
                    // passing FrmMainHandle so it can reply.
                    SendMessage(MemoryReceiveHandle, WM_SendLoadByte, i + 1, FrmMainHandle);
                    // If the receiver gives no signal within 10 s, the export stops and returns 0
                    // with no new templateByte. LoadModelOver is reset after a signal so the next
                    // wait blocks again.
                    if (!LoadModelOver.WaitOne(10000)) //线程等待10秒后 如果信号没有接收到 代码继续
                    {
                        return 0;
                    }
                    LoadModelOver.Reset();
                    // The shared-memory image is read as one byte per pixel, an 8-bit gray image.
                    // Example: 640 x 480 gives 307200 bytes.
                    byte[] bImageByte = new byte[SerialParam.ImageWidth * SerialParam.ImageHeight];
                    MemImage.Read(ref bImageByte, 0, bImageByte.Length);
                    SerialParam.ImageBytes = bImageByte;

                    SerialParam.CounterPointsX = SerializableObject.CounterPointsX;
                    SerialParam.CounterPointsY = SerializableObject.CounterPointsY;
                    SerialParam.CounterPointsP = SerializableObject.CounterPointsP;
                    SerialParam.FTCount = SerializableObject.FTCount;
                    SerialParam.FTPLength = SerializableObject.FTPLength;
                    SerialParam.FTPointsX = SerializableObject.FTPointsX;
                    SerialParam.FTPointsY = SerializableObject.FTPointsY;
                    SerialParam.tplExcLen = SerializableObject.tplExcLen;
                    SerialParam.InOuttplExcbyte = SerializableObject.InOuttplExcbyte;
                    SerialParam.ho_ContoursAffinTrans = SerializableObject.ho_ContoursAffinTrans;
                    SerialParam.ho_ModelRegions = SerializableObject.ho_ModelRegions;
                    SerialParam.ShapeModelX = SerializableObject.ShapeModelX;
                    SerialParam.ShapeModelY = SerializableObject.ShapeModelY;
                    SerialParam.ShapeModelAngle = SerializableObject.ShapeModelAngle;
                    SerialParam.Thickness = SerializableObject.Thickness;
                    SerialParam.CamLight = SerializableObject.CamLight;
                    SerialParam.CamExposure = SerializableObject.CamExposure;
                    if (InputModelCounts.Contains(i))
                    {
                        ModelParamSave.Add(SerialParam);
                    }
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                //采用序列化和反序列化 保存和读取文件 ，就不用对每个type单独处理了
                SaveFileDialog SaveShapeModel = new SaveFileDialog();
                SaveShapeModel.Filter = "(*.ymtpl)|*.ymtpl";
                //序列化到内存
                MemoryStream ms = new MemoryStream();
                BufferedStream Stream = new BufferedStream(ms);
                BinaryFormatter Formatter = new BinaryFormatter();
                // The selected templates are serialized as one ArrayList. The bytes are taken from
                // the memory stream's buffer into templateByte, whose length this method returns.
                Formatter.Serialize(Stream, ModelParamSave);
                templateByte = new byte[Stream.Length];
                templateByte = ms.GetBuffer();
                ModelParamSave.Clear();
                GC.Collect();
            }
            catch (Exception e)
            {
                // Any failure shows the message and returns 0, the same value as the copy call and
                // the empty case.
                myMsg.Show(e.Message, 0, "OK", "Cancel", "");
                return 0;
            }
            return templateByte.Length;
        }
        /// <summary>
        /// 导入模板
        /// </summary>
        /// <param name="pByte"></param>
        /// <param name="nByteLen"></param>
        /// <returns></returns>
        public int ImportSmcLinkTemplate(IntPtr pByte, int nByteLen)
        {
            OpenFileDialog ReadShapeModelPath = new OpenFileDialog();
            ArrayList SerializableObjectArray = null; //读取存放模板参数实体类 反序列化
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try
            {
                byte[] fileData = new byte[nByteLen];
                Marshal.Copy(pByte, fileData, 0, nByteLen);
                MemoryStream ms = new MemoryStream(fileData);
                // TemplateBinder is set as the binder that resolves the types found in the
                // incoming blob. The blob must be an ArrayList of SerialModelParamOut, or the
                // casts below throw.
                BinaryFormatter Formatter = new BinaryFormatter { Binder = new TemplateBinder() };
                SerializableObjectArray = (ArrayList)Formatter.Deserialize(ms);//存储模板的参数
                // At most nine models may exist in total. Example: 4 loaded plus 6 imported gives
                // 10, and the import is rejected before anything changes.
                if (SerializableObjectArray.Count + ModelParamArray.Count > 9)
                {
                    myMsg.Show(MyLangConfig.FMain_NineTems, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    return 0;
                }
                SerialModelParamIn SerializableObject;
                SerialModelParamOut SerializableObject2 = new SerialModelParamOut();
                int modeltmp = SerializableObjectArray.Count;
                // When no models are loaded yet, all HALCON shape models are cleared and
                // ImageDataFile is overwritten with an empty serialized list, so that file starts
                // from nothing.
                if (ModelParamArray.Count == 0) //清空本地文件
                {
                    HOperatorSet.ClearAllShapeModels();
                    ArrayList modelParamSave = new ArrayList();
                    //序列化到文件
                    using (FileStream fs = new FileStream(strPath + "ImageDataFile", FileMode.Create, FileAccess.Write))
                    {

                        BinaryFormatter Formatter_data = new BinaryFormatter();
                        Formatter_data.Serialize(fs, modelParamSave);
                        fs.Flush();
                        fs.Dispose();
                        modelParamSave.Clear();
                    }
                }

                // First pass: each imported template is turned back into a SerialModelParamIn and
                // its image is handed to the receiver.
                for (int i = 0; i < SerializableObjectArray.Count; i++)//遍历所有的模板信息
                {
                    SerializableObject = new SerialModelParamIn();
                    //ArrayList数据转换 存储模板
                    SerializableObject2 = (SerialModelParamOut)SerializableObjectArray[i];
                    SerializableObject.MatchType = SerializableObject2.MatchType;
                    SerializableObject.MatchMode = SerializableObject2.MatchMode;
                    SerializableObject.ImageProcessMode = SerializableObject2.ImageProcessMode;
                    SerializableObject.Smooth = SerializableObject2.Smooth;
                    SerializableObject.Contrast = SerializableObject2.Contrast;
                    SerializableObject.OverlapWidth = SerializableObject2.OverlapWidth;
                    SerializableObject.OverlapHeight = SerializableObject2.OverlapHeight;
                    SerializableObject.OverlapAmbiguity = SerializableObject2.OverlapAmbiguity;
                    SerializableObject.ModelNums = SerializableObject2.ModelNums;
                    SerializableObject.IsChekSecondPos = SerializableObject2.IsChekSecondPos;
                    SerializableObject.SecondPosMinGray = SerializableObject2.SecondPosMinGray;
                    SerializableObject.SecondPosMaxGray = SerializableObject2.SecondPosMaxGray;
                    SerializableObject.M_IntervalMatchNums = SerializableObject2.M_IntervalMatchNums;
                    SerializableObject.LowCon = SerializableObject2.LowCon;
                    SerializableObject.HighCon = SerializableObject2.HighCon;
                    SerializableObject.MinL = SerializableObject2.MinL;
                    SerializableObject.MatchScore = SerializableObject2.MatchScore;
                    SerializableObject.MatchAngle = SerializableObject2.MatchAngle;
                    SerializableObject.Greediness = SerializableObject2.Greediness;
                    SerializableObject.ImageProcessMode2 = SerializableObject2.ImageProcessMode2;
                    SerializableObject.Smooth2 = SerializableObject2.Smooth2;
                    SerializableObject.Contrast2 = SerializableObject2.Contrast2;
                    SerializableObject.OverlapWidth2 = SerializableObject2.OverlapWidth2;
                    SerializableObject.OverlapHeight2 = SerializableObject2.OverlapHeight2;
                    SerializableObject.OverlapAmbiguity2 = SerializableObject2.OverlapAmbiguity2;
                    SerializableObject.LowCon2 = SerializableObject2.LowCon2;
                    SerializableObject.HighCon2 = SerializableObject2.HighCon2;
                    SerializableObject.MinL2 = SerializableObject2.MinL2;
                    SerializableObject.MatchScore2 = SerializableObject2.MatchScore2;
                    SerializableObject.MatchAngle2 = SerializableObject2.MatchAngle2;
                    SerializableObject.Greediness2 = SerializableObject2.Greediness2;

                    SerializableObject.ModelName = SerializableObject2.ModelName;
                    SerializableObject.ImageWidth = SerializableObject2.ImageWidth;
                    SerializableObject.ImageHeight = SerializableObject2.ImageHeight;

                    // Every image is written at offset 0 of MemImage. Each one must therefore be
                    // taken by the receiver, which the WaitOne below waits for, before the next
                    // write.
                    MemImage.Write(SerializableObject2.ImageBytes, 0, SerializableObject2.ImageBytes.Length);
                    int iImageWidth = SerializableObject2.ImageBytes.Length;

                    // WM_AddLoadByte carries the byte count so the receiver knows how much of
                    // MemImage to read.
                    SendMessage(MemoryReceiveHandle, WM_AddLoadByte, iImageWidth, FrmMainHandle);
                    // On a timeout the method returns. Templates appended in earlier iterations
                    // stay in ModelParamArray.
                    if (!LoadModelOver.WaitOne(10000)) //线程等待10秒后 如果信号没有接收到 代码继续
                    {
                        myMsg.Show(MyLangConfig.FMain_ImageAddFileErr, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return 0;
                    }
                    LoadModelOver.Reset();
                    
                    SerializableObject.CounterPointsX = SerializableObject2.CounterPointsX;
                    SerializableObject.CounterPointsY = SerializableObject2.CounterPointsY;
                    SerializableObject.CounterPointsP = SerializableObject2.CounterPointsP;
                    SerializableObject.FTCount = SerializableObject2.FTCount;
                    SerializableObject.FTPLength = SerializableObject2.FTPLength;
                    SerializableObject.FTPointsX = SerializableObject2.FTPointsX;
                    SerializableObject.FTPointsY = SerializableObject2.FTPointsY;
                    SerializableObject.tplExcLen = SerializableObject2.tplExcLen;
                    SerializableObject.InOuttplExcbyte = SerializableObject2.InOuttplExcbyte;
                    SerializableObject.ho_ContoursAffinTrans = SerializableObject2.ho_ContoursAffinTrans;
                    SerializableObject.ho_ModelRegions = SerializableObject2.ho_ModelRegions;
                    SerializableObject.ShapeModelX = SerializableObject2.ShapeModelX;
                    SerializableObject.ShapeModelY = SerializableObject2.ShapeModelY;
                    SerializableObject.ShapeModelAngle = SerializableObject2.ShapeModelAngle;
                    SerializableObject.Thickness = SerializableObject2.Thickness;
                    SerializableObject.CamLight = SerializableObject2.CamLight;
                    SerializableObject.CamExposure = SerializableObject2.CamExposure;
                    ModelParamArray.Add(SerializableObject);
                }
                SerializableObjectArray.Clear();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                //初始化
                for (int i = ModelParamArray.Count - modeltmp; i < ModelParamArray.Count; i++)//遍历所有的模板信息
                {
                    SerialModelParamIn SerializableObject1 = (SerialModelParamIn)ModelParamArray[i];

                    // The image stored in the first pass is fetched back from the receiver by its
                    // 1-based model number.
                    SendMessage(MemoryReceiveHandle, WM_SendLoadByte, i + 1, FrmMainHandle);
                    if (!LoadModelOver.WaitOne(10000)) //线程等待10秒后 如果信号没有接收到 代码继续
                    {
                        myMsg.Show(MyLangConfig.FMain_ReturnTemImageErr, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        return 0;
                    }
                    LoadModelOver.Reset();
                    byte[] bImageByte = new byte[SerializableObject1.ImageWidth * SerializableObject1.ImageHeight];
                    MemImage.Read(ref bImageByte, 0, bImageByte.Length);
                    HObject ho_Image1;
                    MyImagePro.ByteToHImage(bImageByte, SerializableObject1.ImageWidth,
                        SerializableObject1.ImageHeight, out ho_Image1);

                    // The contour points and the FT points are merged. X and Y are sorted apart to
                    // get the minimum and maximum of each, which gives the bounding box of all
                    // points.
                    ArrayList CounterPointsXArry = new ArrayList();
                    ArrayList CounterPointsYArry = new ArrayList();
                    for (int n = 0; n < SerializableObject1.CounterPointsX.Length; n++)
                    {
                        CounterPointsXArry.Add(SerializableObject1.CounterPointsX[n]);
                        CounterPointsYArry.Add(SerializableObject1.CounterPointsY[n]);
                    }
                    for (int n = 0; n < SerializableObject1.FTPointsX.Length; n++)
                    {
                        CounterPointsXArry.Add(SerializableObject1.FTPointsX[n]);
                        CounterPointsYArry.Add(SerializableObject1.FTPointsY[n]);
                    }
                    CounterPointsXArry.Sort();
                    CounterPointsYArry.Sort();
                    // The box is padded by 20 px on every side. Example: X from 100 to 300 and Y
                    // from 50 to 150 give rows 30 to 170 and columns 80 to 320. The X maximum uses
                    // the Y list's count, which is the same because both lists are filled in
                    // pairs.
                    double dTempStartRow = (double)CounterPointsYArry[0] - 20;
                    double dTempStartColumn = (double)CounterPointsXArry[0] - 20;
                    double dTempEndRow = (double)CounterPointsYArry[CounterPointsYArry.Count - 1] + 20;
                    double dTempEndColumn = (double)CounterPointsXArry[CounterPointsYArry.Count - 1] + 20;
                    HObject ho_ReduceImage, ho_CropPartImage, ho_REGION;
                    HOperatorSet.GenEmptyObj(out ho_ReduceImage);
                    HOperatorSet.GenEmptyObj(out ho_CropPartImage);
                    HOperatorSet.GenEmptyObj(out ho_REGION);
                    ho_REGION.Dispose();
                    HOperatorSet.GenRectangle1(out ho_REGION, dTempStartRow, dTempStartColumn, dTempEndRow, dTempEndColumn);
                    ho_ReduceImage.Dispose();
                    HOperatorSet.ReduceDomain(ho_Image1, ho_REGION, out ho_ReduceImage);
                    ho_CropPartImage.Dispose();

                    // The cropped patch goes to strPath + "Image1" as JPEG and is read back into
                    // ModelImagesArray.
                    HOperatorSet.CropRectangle1(ho_ReduceImage, out ho_CropPartImage, dTempStartRow, dTempStartColumn, dTempEndRow, dTempEndColumn);
                    HOperatorSet.WriteImage(ho_CropPartImage, "jpeg", 0, strPath + "Image1");
                    ho_Image1.Dispose();
                    ho_CropPartImage.Dispose();
                    ho_REGION.Dispose();

                    CounterPointsXArry.Clear();
                    CounterPointsYArry.Clear();
                    HObject ho_Image12;
                    HOperatorSet.ReadImage(out ho_Image12, strPath + "Image1");
                    ModelImagesArray.Add(new HImage(ho_Image12));
                    ho_Image12.Dispose();
                    //保存图片信息
                    if (CreatMatchModels(ref SerializableObject1, ho_ReduceImage))
                    {
                        this.DisplayModel2(SerializableObject1, i, true);
                        AllReturnPreview();
                    }
                    ho_ReduceImage.Dispose();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                // All models, old and new, are written to ModelPath. The receiver is then told by
                // WM_ReadMatchParam_EVENTS to reload the parameters.
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception e)
            {
                // On any exception every model slot, including those present before the import, is
                // reinitialised and replaced by an empty SerialModelParamIn.
                for (int Num = 0; Num < ModelParamArray.Count; Num++)
                {
                    MatchParam_Init(Num);
                    ModelParamArray[Num] = (new SerialModelParamIn());
                }
                myMsg.Show(e.Message, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                return 0;
            }
            // The method returns 0 on success and on failure alike, so callers cannot tell them
            // apart by the result.
            return 0;
        }
        #endregion


        #region 相机Link
        private void numLight_Leave(object sender, EventArgs e)
        {
            // An emptied field falls back to 1000.
            if (numLight.Text == "")
            {
                numLight.Text = "1000";
            }

            // The value is clamped to 100 through 200000, and the text box is corrected to match.
            // Example: 250000 becomes 200000 and 50 becomes 100.
            UInt64 lightSet = Convert.ToUInt64(numLight.Text);
            if (lightSet > 200000)
            {
                numLight.Text = "200000";
                lightSet = 200000;
            }
            if (lightSet < 100)
            {
                numLight.Text = "100";
                lightSet = 100;
            }
            // The clamped value goes to the camera, and the same number is stored in
            // MConfig.O_PicExposure and saved to the ini file.
            mCamComtrol.SetComLight(lightSet);//写入相机曝光时间
            MConfig.O_PicExposure = Convert.ToInt32(numLight.Text);//加载光源设定值
            MConfig.SaveIniFile();
        }
        #endregion


        #region 自动拼图
        /// <summary>
        /// A polling loop with no exit, so it must run on its own thread. Each pass checks
        /// IsMatchStart2 and then sleeps PHOTO_STATE ms. A set flag runs one full capture and
        /// match, and the flag is cleared at the end.
        /// </summary>
        private void MatchRunning2()
        {
            Logger.Instance.WriteLog("--------------------ThreadMatchStartig--------------------", Logger.LogType.Information);
            while (true)
            {
                if (IsMatchStart2)  //收到SmartCarve的模板匹配信号
                {
                    Logger.Instance.WriteLog("----------ThreadMatch---匹配标志位触发，启动匹配------", Logger.LogType.Information);
                    if (IsMatchStart2)   //线程获取匹配拍照模式的指令
                    {
                        Logger.Instance.WriteLog("----------ThreadMatch---手动匹配开始------", Logger.LogType.Information);
                    }
                    // Run mode 0 takes a real picture. Any other mode reuses the current ho_Image,
                    // which the log calls test mode.
                    if (MConfig.O_RunMode == 0)
                    {
                        // A non-zero TakePicture2 result clears the flag and skips straight to the
                        // next loop pass, so no match message is sent to the host.
                        if (mCamComtrol.TakePicture2() == 0)
                        {
                            ho_Image2.Dispose();
                            ho_Image2 = mCamComtrol.ho_Image2;
                            HOperatorSet.GetImageSize(ho_Image2, out hv_Width2, out hv_Height2);
                            HObject ho_Rectangle1 = new HObject();
                            ho_Rectangle1.Dispose();
                            this.CalibrationImage2();
                            // AxisX, set by GetAxisCor, chooses the half of the frame to match in.
                            // Example: width 2000 keeps columns 0 to 1100 when AxisX < 500, and
                            // columns 1050 to 2000 otherwise; the two overlap by 50 columns.
                            if (AxisX < 500) //传入位置为机械X 视觉Y
                            {
                                HOperatorSet.GenRectangle1(out ho_Rectangle1, 0, 0, hv_Height2, (hv_Width2 / 2 + 100));
                            }
                            else
                            {
                                HOperatorSet.GenRectangle1(out ho_Rectangle1, 0, (hv_Width2 / 2 + 50), hv_Height2, hv_Width2);
                            }
                            // Only the chosen rectangle stays in the image domain before it is
                            // written to strPath + "MatchImage" for the receiver.
                            HOperatorSet.ReduceDomain(ho_Image2, ho_Rectangle1, out ho_Image2);
                            HOperatorSet.WriteImage(ho_Image2, "bmp", 0, strPath + "MatchImage");
                            ho_Image2.Dispose();
                        }
                        else
                        {
                            IsMatchStart2 = false;
                            Logger.Instance.WriteLog("----------ThreadMatch2---拍照超时，结束匹配------", Logger.LogType.Information);
                            continue;
                        }
                    }
                    else
                    {
                        ho_Image2.Dispose();
                        HOperatorSet.CopyImage(ho_Image, out ho_Image2);
                        HOperatorSet.WriteImage(ho_Image2, "bmp", 0, strPath + "MatchImage");
                        Logger.Instance.WriteLog("----------ThreadMatch---测试模式------", Logger.LogType.Information);
                    }

                    // Waits 100 ms after the file is written, then tells the left receiver window
                    // to load it.
                    Thread.Sleep(100);
                    SendMessage(MemoryReceiveHandleL, WM_SendImage, 1, 1);


                    #region 外部程序匹配 共享内存

                    try
                    {
                        // Results from the last run are cleared first. On a timeout AllPointLen2
                        // stays 0, so the host is then told 0 points.
                        AllMatchCounts2 = 0;
                        AllPointLen2 = 0;
                        AllMatchCounsPX2.Clear();
                        AllMatchCounsPY2.Clear();
                        if (AllMatchScores2 != null)
                        {
                            AllMatchScores2.Clear();
                        }
                        if (AllMatchSerNums2 != null)
                        {
                            AllMatchSerNums2.Clear();
                        }
                        InputModelCounts2.Clear();
                        // Every index of ModelParamArray2 is requested, so matching in this loop
                        // always uses all loaded models.
                        for (int s = 0; s < ModelParamArray2.Count; s++)
                        {
                            InputModelCounts2.Add(s);
                        }
                        SerialMatchCounts serialMatchCounts = new SerialMatchCounts();
                        serialMatchCounts.ModelMatchCounts = InputModelCounts2;
                        XmlSerializer formatter12 = new XmlSerializer(typeof(SerialMatchCounts));
                        bool bSerialOk = true;
                        using (MemoryStream ms = new MemoryStream())
                        {
                            try
                            {
                                formatter12.Serialize(ms, serialMatchCounts);
                                SerbytData = ms.ToArray();
                                // The XML list of model indices is placed in MemMatch. Its length
                                // is sent as wParam of WM_Match_EVENTS so the receiver reads
                                // exactly those bytes.
                                MemMatch.Write(SerbytData, 0, SerbytData.Length);//获取内存空间 和偏移量
                                //写入模板匹配输出的共享内存
                                Logger.Instance.WriteLog("----------ThreadMatch---保存模板匹配的模板到共享内存中------", Logger.LogType.Information);
                                ms.Dispose();
                                ms.Close();
                            }
                            catch (Exception)
                            {
                                myMsg.Show(MyLangConfig.FMain_SeriealErr, 0, "OK", "Cancel", "");
                                bSerialOk = false;
                            }
                        }
                        if (bSerialOk)
                        {
                            SendMessage(MemoryReceiveHandleL, WM_Match_EVENTS, SerbytData.Length, FrmMainHandle);
                            // The receiver has 20 s to signal MatchOver. On a timeout the first
                            // process with the receiver's name is killed, and after 200 ms it is
                            // restarted if MemoryReceiveL is null or has exited.
                            if (!MatchOver.WaitOne(20000)) //线程等待控件显示。如果信号没有接收到 代码继续
                            {
                                Process[] receiveProcesses = Process.GetProcessesByName("YMMemoryReceiveL");
                                Process P = receiveProcesses.Length > 0 ? receiveProcesses[0] : null;
                                if (P != null && !P.HasExited)
                                {
                                    P.Kill();
                                }
                                Thread.Sleep(200);
                                if (MemoryReceiveL == null || MemoryReceiveL.HasExited)//如果成功 直接退出 只能用于这里不然不能再次打开进程
                                {
                                    MemoryReceiveL = new Process();
                                    MemoryReceiveL.StartInfo.FileName = "YMMemoryReceiveL.exe";
                                    MemoryReceiveL.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;//隐藏窗体
                                    MemoryReceiveL.StartInfo.WorkingDirectory = strPath;//父目录下遍历的文件 用于设置用户OR 进程工作目录
                                    MemoryReceiveL.Start();
                                    Logger.Instance.WriteLog("------ThreadMain----启动外部进程YMMemoryReceive.exe------", Logger.LogType.Information);
                                    // The window titled FrmShapeMatchL is searched up to 51 times,
                                    // 100 ms apart, about five seconds, to get a fresh
                                    // MemoryReceiveHandleL.
                                    int iFindCount = 0;
                                    do
                                    {
                                        iFindCount++;
                                        MemoryReceiveHandleL = (IntPtr)FindWindow(null, "FrmShapeMatchL");
                                        if (MemoryReceiveHandleL != IntPtr.Zero)
                                        {
                                            break;
                                        }
                                        Thread.Sleep(100);
                                    }
                                    while (iFindCount <= 50);

                                    if (MemoryReceiveHandleL == IntPtr.Zero)
                                    {
                                        myMsg.Show(MyLangConfig.FMain_MemoryReceiveLFailed, 0, "OK", "Cancel", "");
                                        Logger.Instance.WriteLog("------ThreadMatch----无法打开YMMemoryReceiveL.exe程序，请检查路径是否正确------", Logger.LogType.Information);
                                    }
                                }
                                // After a restart the image and match parameters are sent again so
                                // the receiver is ready for the next trigger. This run still ends
                                // with an error dialog.
                                SendMessage(MemoryReceiveHandleL, WM_SendImage, 1, 1);
                                SendMessage(MemoryReceiveHandleL, WM_ReadMatchParam_EVENTS, 1, 1);
                                myMsg.Show(MyLangConfig.FMain_ReturnMatchResErr, 0, "OK", "Cancel", "");
                                Logger.Instance.WriteLog("----------ThreadMatch---匹配超时，匹配结果返回失败------", Logger.LogType.Information);
                            }
                            else
                            {
                                // Success path: MatchOver is reset for the next run, and
                                // MatchResByteLen bytes of XML are read from MemMatchRes.
                                MatchOver.Reset();
                                byte[] bReadMatchResult = new byte[MatchResByteLen];
                                MemMatchRes.Read(ref bReadMatchResult, 0, MatchResByteLen);
                                SerialMatchResultALL serialMatchResultALL = new SerialMatchResultALL();
                                XmlSerializer serializer11 = new XmlSerializer(typeof(SerialMatchResultALL));
                                
                                using (MemoryStream ms = new MemoryStream(bReadMatchResult))
                                {
                                    try
                                    {
                                        // If deserialization fails, the error is shown and logged,
                                        // and the code below reads the new, empty
                                        // SerialMatchResultALL.
                                        serialMatchResultALL = (SerialMatchResultALL)serializer11.Deserialize(ms);
                                        Logger.Instance.WriteLog("----------ThreadMatch---匹配成功，匹配结果反序列化------", Logger.LogType.Information);
                                        ms.Dispose();
                                        ms.Close();
                                    }
                                    catch (Exception e)
                                    {
                                        myMsg.Show(e.Message, 0, "OK", "Cancel", "");
                                        Logger.Instance.WriteLog("序列化出错\t" + e.Message, Logger.LogType.Debug);
                                    }
                                }
                                AllMatchSerNums2 = serialMatchResultALL.AllMatchSerNums;
                                AllMatchScores2 = serialMatchResultALL.AllMatchScores;
                                AllMatchCounts2 = serialMatchResultALL.AllMatchNums; //匹配出来的图片数量
                                ArrayList hv_CounterX = new ArrayList();
                                ArrayList hv_CounterY = new ArrayList();
                                hv_CounterX.Clear();
                                hv_CounterY.Clear();
                                int CounterLenth = 0;//所有匹配点的总个数
                                int LastLength = 0;

                                // The flat point arrays are split into one array per result.
                                // EachCountLenth[i] gives the size of result i, and LastLength is
                                // the sum of the sizes before it. Example: sizes [3, 2] give
                                // indices 0 to 2 and then 3 to 4, and AllPointLen2 becomes 5.
                                for (int i = 0; i < serialMatchResultALL.AllMatchNums; i++)
                                {
                                    int matchPointNum = (int)serialMatchResultALL.EachCountLenth[i];//每一张图片（结果）中 匹配点的个数
                                    if (i == 0)
                                    {
                                        LastLength = 0;
                                    }
                                    else
                                    {
                                        LastLength += (int)serialMatchResultALL.EachCountLenth[i - 1];
                                    }
                                    double[] ProCounsPX = new double[matchPointNum];
                                    double[] ProCounsPY = new double[matchPointNum];
                                    for (int j = 0; j < matchPointNum; j++)
                                    {
                                        ProCounsPX[j] = serialMatchResultALL.AllMatchCounsPX[LastLength + j];
                                        ProCounsPY[j] = serialMatchResultALL.AllMatchCounsPY[LastLength + j];
                                    }
                                    AllMatchCounsPX2.Add(ProCounsPX);
                                    AllMatchCounsPY2.Add(ProCounsPY);
                                    CounterLenth += matchPointNum;
                                }
                                AllPointLen2 = CounterLenth; //用来和C++ int数据类型比较 Int64 uint取大值
                            }
                        }

                        // The host is told the total point count only if IsMatchStart2 is still
                        // set at this point.
                        if (IsMatchStart2)
                        {
                            SendMessage(MainIntPtr, YM_COMPLETEDEVENTS, YM_MATCH_COMPLETEDL, AllPointLen2);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Instance.WriteException(e, "----------ThreadMatch---匹配出错------");
                    }
                    // The flag is cleared whatever the outcome, so each trigger runs exactly one
                    // capture and match.
                    IsMatchStart2 = false;
                    Logger.Instance.WriteLog("----------ThreadMatch---匹配标志位置false，匹配结束------", Logger.LogType.Information);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    #endregion

                }
                Thread.Sleep(PHOTO_STATE);
            }
        }
        /// <summary>
        /// Fits a 2D affine transform from the old-to-new match point pairs, then maps the old
        /// process points through it. The result holds one new point per old process point. HALCON
        /// needs at least three point pairs for a general affine fit.
        /// </summary>
        public bool Transformation(double[] OldMatchPX, double[] OldMatchPY,
                                      double[] NewMatchPX, double[] NewMatchPY,
                                      double[] OldProcessPX, double[] OldProcessPY,
                                      ref double[] NewProcessPX, ref double[] NewProcessPY)
        {
            try
            {
                HTuple hv_HomMat2D = null;
                HOperatorSet.VectorToHomMat2d(OldMatchPX, OldMatchPY, NewMatchPX, NewMatchPY, out hv_HomMat2D);
                //计算矩阵
                HTuple NewProPX = null, NewProPY = null;
                //再进行映射
                HOperatorSet.AffineTransPoint2d(hv_HomMat2D, OldProcessPX, OldProcessPY, out NewProPX, out NewProPY);
                NewProcessPX = new double[OldProcessPX.Length];
                NewProcessPY = new double[OldProcessPX.Length];
                for (int i = 0; i < OldProcessPX.Length; i++)
                {
                    NewProcessPX[i] = NewProPX[i].D;
                    NewProcessPY[i] = NewProPY[i].D;
                }
                return true;
            }
            catch
            {
                // Any HALCON error gives false. If it is raised by the fit or the mapping, the ref
                // arrays keep what they held before the call.
                return false;
            }
        }


        /// <summary>
        /// 视觉拍照前给视觉发送 坐标
        /// </summary>
        /// <param name="CorX"></param>
        /// <param name="CorY"></param>
        public void GetAxisCor(double CorX, double CorY)
        {
            // The stored coordinates are read by MatchRunning2, where AxisX < 500 chooses the left
            // part of the frame, so they must be set before the match is triggered.
            AxisX = CorX;
            AxisY = CorY;
        }
        #endregion
    }
}
