/*
 * Returns the stored template parameters for the entry at idx in ModelParamArray. When flag is 0,
 * it asks another window to load that model, waits for the load to finish, and reads the model
 * image from shared memory. It then saves the image, shows it in the main view, and returns only
 * counts and lengths. For any other flag, it returns the stored point arrays. It also copies the
 * tplExc and group bytes into unmanaged buffers that this form owns and reuses across calls.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.Drawing.Imaging;
using HalconDotNet;

using RenveBex;

namespace LargeFormatVisionProject
{
    public partial class FrmMain : Form
    {
        public int GetTtemplateParam(
                                        out double[] CarverPiontX,
                                        out double[] CarverPiontY,
                                        out int[] CarverPiontP,
                                        out int CarverPointLen,
                                        out double[] featurePointsX,
                                        out double[] featurePointsY,
                                        out int featurePointLen,
                                        out int[] featureLen,
                                        out int featureCount,
                                        out IntPtr tplExc,
                                        out int tplExcLength,
                                        out IntPtr groupData,
                                        out int groupDataLength,
                                        int idx,
                                        int flag
                                   )
        {
            // idx must be a valid index into ModelParamArray.
            SerialModelParamIn myModelParam = (SerialModelParamIn)ModelParamArray[idx];
            if(flag == 0)
            {
                // MatchModelParam is set before the load request goes out.
                MatchModelParam = (SerialModelParamIn)ModelParamArray[idx];
                // WParam is idx + 1, so the first model is sent as 1.
                SendMessage(MemoryReceiveHandle, WM_SendLoadByte, idx + 1, FrmMainHandle);
                
                // Waits at most 10 seconds for LoadModelOver to be signalled. If it times out, a
                // message is shown and execution still continues to the shared-memory read below.
                if (!LoadModelOver.WaitOne(10000))
                {
                    myMsg.Show(MyLangConfig.FMain_ReturnMatchResErr, 0, "OK", "Cancel", "");
                }
                // Clears the signal so the next load request has to wait for a new completion.
                LoadModelOver.Reset();

                // The buffer holds one byte per pixel. For example, a 2048 x 1024 image needs
                // 2,097,152 bytes.
                byte[] tmpdata = new byte[myModelParam.ImageWidth * myModelParam.ImageHeight];
                MemImage.Read(ref tmpdata, 0, tmpdata.Length);
                HObject TImage;
                MyImagePro.ByteToHImage(tmpdata, myModelParam.ImageWidth, myModelParam.ImageHeight, out TImage);
                // The old HALCON image is disposed before ho_Image is pointed at the new one, so
                // its memory is released.
                ho_Image.Dispose();
                HOperatorSet.WriteImage(TImage, "jpeg", 0, strPath + "Image5");
                ho_Image = TImage;
                SendImageToMain(ho_Image);

                // On this path, the arrays come back null and the pointers come back zero. Only
                // the lengths and counts are filled from the model.
                CarverPiontX = null;
                CarverPiontY = null;
                CarverPiontP = null;
                CarverPointLen = myModelParam.CounterPointsX.Length;
                featurePointsX = null;
                featurePointsY = null;
                featureLen = null;
                featureCount = myModelParam.FTCount;
                tplExc = IntPtr.Zero;
                tplExcLength = myModelParam.tplExcLen;
                groupData =IntPtr.Zero;
                groupDataLength = myModelParam.GroupLen;
                featurePointLen = myModelParam.FTPointsX.Length;
                return 0;

            }
            else
            {
                CarverPiontX = myModelParam.CounterPointsX;
                CarverPiontY = myModelParam.CounterPointsY;
                CarverPiontP = myModelParam.CounterPointsP;
                CarverPointLen = myModelParam.CounterPointsX.Length;
                featurePointsX = myModelParam.FTPointsX;
                featurePointsY = myModelParam.FTPointsY;
                featureLen = myModelParam.FTPLength;
                featureCount = myModelParam.FTCount;
                featurePointLen = myModelParam.FTPointsX.Length;
                // Frees the buffer handed out by the previous call before allocating a new one.
                // Any pointer a caller kept from that earlier call is invalid after this point.
                if (OutputtplExc != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(OutputtplExc);   // dealloc
                }
                OutputtplExc = Marshal.AllocHGlobal(myModelParam.tplExcLen);
                // Copies exactly tplExcLen bytes, so InOuttplExcbyte must hold at least that many.
                Marshal.Copy(myModelParam.InOuttplExcbyte, 0, OutputtplExc, myModelParam.tplExcLen);
                tplExc = OutputtplExc;
                tplExcLength = myModelParam.tplExcLen;
                
                // Group data is copied only when GroupLen is positive. Otherwise a zero pointer
                // and zero length are returned, and any earlier Outputgroupdata buffer is left as
                // it is.
                if (myModelParam.GroupLen > 0)
                {
                    if (Outputgroupdata != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(Outputgroupdata);   // dealloc
                    }
                    Outputgroupdata = Marshal.AllocHGlobal(myModelParam.GroupLen);
                    Marshal.Copy(myModelParam.InOut_Groupbyte, 0, Outputgroupdata, myModelParam.GroupLen);
                    groupData = Outputgroupdata;
                    groupDataLength = myModelParam.GroupLen;
                }
                else
                {
                    groupData = IntPtr.Zero;
                    groupDataLength = 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only when disposing is true, meaning the call came
            // from Dispose and not from finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
