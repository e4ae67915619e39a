/*
 * Serves as a message-driven worker window for the mosaic step. Another window first sends its own
 * handle, then a calibration request whose lParam is the byte length of an XML-serialized
 * MosiacDataStruct placed in a named shared-memory block. The handler deserializes that struct and
 * reads two line images. MosaicRun hands them to MosaicClass, saves the stitched image and two
 * maps to files, and reports success or failure. If the struct's bModifyParam is set, it then
 * writes junction points and line objects one at a time into the same shared memory, each
 * announced by a message giving its kind and length.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HalconDotNet;
using RenveBex;
using System.IO;
using System.Xml.Serialization;


namespace MosiacLine
{
    public class MosiacLine : Form
    {
        /// <summary>
        /// Sets up the form, then opens the shared block named "YMLineMemory1" with 5242880 bytes
        /// (5 MiB). Any non-zero return from Init is treated as failure and only reported in a
        /// message box, so the form still starts.
        /// </summary>
        public MosiacLine()
        {
            InitializeComponent();
            if (MemDB.Init("YMLineMemory1", 5242880) != 0)
                MessageBox.Show("初始化失败");

        }


        /// <summary>
        /// WM_USER is the first message number Windows leaves free for private use. The custom
        /// message is therefore 0x0400 + 203 = 1227, and both processes must agree on it.
        /// </summary>
        private const int WM_USER = 0x0400;
        private const int YM_MosaicLINE = WM_USER + 203;
        private const int YM_MAIN_HANDLE = 2;

        /// <summary>
        /// These are sub-codes sent in wParam. YM_MOSAICLINE_CALI and YM_MAIN_HANDLE arrive from
        /// the other side. The YM_RESULT_* codes go out, and their lParam is either a status (1 or
        /// -1) or the byte length just written to shared memory.
        /// </summary>
        private const int YM_MosaicLINE_CALI = 1;
        private const int YM_RESULT_CROSS1 = 3;
        private const int YM_RESULT_GRID1 = 4;
        private const int YM_RESULT_STATE = 5;
        private const int YM_RESULT_CROSS2 = 6;
        private const int YM_RESULT_GRID2 = 7;

        /// <summary>
        /// This is the target window for every outgoing SendMessage. It stays 0 until a
        /// YM_MAIN_HANDLE message sets it.
        /// </summary>
        private int mainHandle;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The window handle and parameters are declared as 32-bit ints, so lengths and handles
        /// pass as plain numbers. SendMessage returns only after the target window has handled the
        /// message.
        /// </summary>
        [DllImport("User32.dll",EntryPoint = "SendMessage")]
        static extern int SendMessage(int hWnd, // handle to destination window 
            int Msg, // message 
            int wParam, // first message parameter 
            int lParam // second message parameter
            );

        /// <summary>
        /// One block is used in both directions and always at offset 0. Each write therefore
        /// replaces whatever the last message pointed at.
        /// </summary>
        private ShareMemory MemDB = new ShareMemory();

        /// <summary>
        /// Only message 1227 is handled here. Any other message, or 1227 with an unknown wParam,
        /// falls through or breaks without action. All other message numbers go to the base
        /// handler.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            long wparam = (long)m.WParam;
            long lparam = (long)m.LParam;
            switch (m.Msg)
            {
                case YM_MosaicLINE:
                    if (wparam == YM_MosaicLINE_CALI)
                    {
                        MosaicClass.MosiacDataStruct CaliDataStruct = new MosaicClass.MosiacDataStruct();
                        int iSize = Marshal.SizeOf(typeof(MosaicClass.MosiacDataStruct));
                        // lParam is taken as the exact number of bytes of XML the sender put at
                        // offset 0. The buffer is sized to it, e.g. lParam = 812 reads bytes 0 to
                        // 811.
                        byte[] shareBuf = new byte[lparam];
                        MemDB.Read(ref shareBuf, 0, (int)lparam);
                        XmlSerializer tXml = new XmlSerializer(typeof(MosaicClass.MosiacDataStruct));
                        using (MemoryStream tms = new MemoryStream(shareBuf))
                        {
                            try
                            {
                                CaliDataStruct = (MosaicClass.MosiacDataStruct)tXml.Deserialize(tms);
                            }
                            catch (Exception)
                            {
                                // If the XML does not deserialize, the request stops here. No
                                // images are read, and no state message is sent back.
                                MessageBox.Show("得到数据反序列化失败 ", " ", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                return;
                            }
                        }
                        // The images are read by name after deserializing succeeds. A failed read
                        // throws out of the window procedure, because nothing here catches it.
                        HOperatorSet.ReadImage(out LineImage1, "Lineho_Image1");
                        System.Threading.Thread.Sleep(200);
                        HOperatorSet.ReadImage(out LineImage2, "Lineho_Image2");
                        MosaicRun(LineImage1, LineImage2, CaliDataStruct);
                    }
                    else if (wparam == YM_MAIN_HANDLE)
                    {
                        // The handle arrives as lParam and is stored as an int for later
                        // SendMessage calls.
                        mainHandle = (int)lparam;
                    }
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }


        HObject LineImage1 = new HObject();
        HObject LineImage2 = new HObject();

        MosaicClass MyMosaic = new MosaicClass();

        /// <summary>
        /// Runs one mosaic pass and sends results back in a fixed order: the state first, then, if
        /// requested, CROSS1, CROSS2, GRID1, GRID2, GRID1, GRID2.
        /// </summary>
        private void MosaicRun(HObject Image1, HObject Image2, MosaicClass.MosiacDataStruct cds)
        {
            // Records whether a state message went out. The catch block then sends -1 only if none
            // was sent, so the main window gets a single state per request. For example, an error
            // during the cross-point export still leaves the earlier 1 as the only state.
            bool bStateSent = false;
            try
            {
                // The previous run's line objects are released before ImageMosaicProcess fills
                // them again. The null check on the first one stands for all four.
                if (MyMosaic.ho_LinesHorizontal1 != null)
                {
                    MyMosaic.ho_LinesHorizontal1.Dispose();
                    MyMosaic.ho_LinesVertical1.Dispose();
                    MyMosaic.ho_LinesHorizontal2.Dispose();
                    MyMosaic.ho_LinesVertical2.Dispose();
                }
                // On success, the stitched image is saved as JPEG and the two maps as TIFF, each
                // disposed once written. Only after that is state 1 sent, so the files exist
                // before the main window hears of success.
                if (MyMosaic.ImageMosaicProcess(Image1, Image2,cds))
                {
                    HOperatorSet.WriteImage(MyMosaic.OutMosaicImage, "jpg", 0, "MosaicImage1");
                    System.Threading.Thread.Sleep(100);
                    MyMosaic.OutMosaicImage.Dispose();

                    #region   和框架交互
                    HOperatorSet.WriteImage(MyMosaic.OutMapSingle1, "tiff", 0, "MapSingle1");
                    System.Threading.Thread.Sleep(100);
                    MyMosaic.OutMapSingle1.Dispose();
                    HOperatorSet.WriteImage(MyMosaic.OutMapSingle2, "tiff", 0, "MapSingle2");
                    System.Threading.Thread.Sleep(100);
                    MyMosaic.OutMapSingle2.Dispose();
                    SendMessage(mainHandle, YM_MosaicLINE, YM_RESULT_STATE, 1);
                    bStateSent = true;
                    #endregion


                }
                else
                {
                   SendMessage(mainHandle, YM_MosaicLINE, YM_RESULT_STATE, -1);
                   bStateSent = true;
                }
                GC.Collect();

                // The calibration results are exported only when the request set bModifyParam.
                // This happens even if the mosaic failed and -1 was already sent.
                if (cds.bModifyParam)
                {
                    #region   十字标定结果
                    // Parallel row and column arrays become points with x = column and y = row.
                    // For example, row 120.5 and column 40.2 give x = 40.2 and y = 120.5.
                    BM_Point[] RealJunctionPoints = new BM_Point[MyMosaic.hv_RowRealJunction.Length];
                    for (int i = 0; i < MyMosaic.hv_RowRealJunction.Length; i++)
                    {
                        RealJunctionPoints[i].x = MyMosaic.hv_ColRealJunction[i];
                        RealJunctionPoints[i].y = MyMosaic.hv_RowRealJunction[i];
                    }
                    XmlSerializer tXml = new XmlSerializer(typeof(BM_Point[]));
                    using (MemoryStream tms = new MemoryStream())
                    {
                        try
                        {
                            tXml.Serialize(tms, RealJunctionPoints);
                            byte[] cdsByte = tms.GetBuffer();
                            MemDB.Write(cdsByte, 0, cdsByte.Length);
                            // The message carries the length of the buffer just written. The
                            // receiver reads that many bytes from offset 0 before this call
                            // returns.
                            SendMessage(mainHandle, YM_MosaicLINE, YM_RESULT_CROSS1, cdsByte.Length);

                        }
                        catch (Exception ex)
                        {
                            // A serialization or write failure is shown but does not stop the
                            // export. The second point set is still attempted.
                            MessageBox.Show(ex.ToString());
                        }
                        tms.Dispose();
                        tms.Close();
                    }
                    System.Threading.Thread.Sleep(150);
                    BM_Point[] RealJunctionPoints2 = new BM_Point[MyMosaic.hv_RowRealJunction2.Length];
                    for (int i = 0; i < MyMosaic.hv_RowRealJunction2.Length; i++)
                    {
                        RealJunctionPoints2[i].x = MyMosaic.hv_ColRealJunction2[i];
                        RealJunctionPoints2[i].y = MyMosaic.hv_RowRealJunction2[i];
                    }
                    XmlSerializer tXml2 = new XmlSerializer(typeof(BM_Point[]));
                    using (MemoryStream tms = new MemoryStream())
                    {
                        try
                        {
                            tXml2.Serialize(tms, RealJunctionPoints2);
                            byte[] cdsByte = tms.GetBuffer();
                            MemDB.Write(cdsByte, 0, cdsByte.Length);
                            SendMessage(mainHandle, YM_MosaicLINE, YM_RESULT_CROSS2, cdsByte.Length);

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString());
                        }
                        tms.Dispose();
                        tms.Close();
                    }
                    System.Threading.Thread.Sleep(150);
                    #endregion

                    #region   棋盘格标定结果
                    // Each HALCON line object is serialized into the shared block and then
                    // announced. The vertical lines go first as GRID1 and GRID2.
                    MemoryStream ms = new MemoryStream();
                    MyMosaic.ho_LinesVertical1.Serialize(ms);
                    byte[] ch1 = ms.GetBuffer();
                    MemDB.Write(ch1, 0, ch1.Length);
                    SendMessage(mainHandle, YM_MosaicLINE, YM_RESULT_GRID1, ch1.Length);
                    ms.Dispose();
                    ms.Close();
                    System.Threading.Thread.Sleep(150);
                    MemoryStream ms2 = new MemoryStream();
                    MyMosaic.ho_LinesVertical2.Serialize(ms2);
                    byte[] ch2 = ms2.GetBuffer();
                    MemDB.Write(ch2, 0, ch2.Length);
                    SendMessage(mainHandle, YM_MosaicLINE, YM_RESULT_GRID2, ch2.Length);
                    ms2.Dispose();
                    ms2.Close();
                    System.Threading.Thread.Sleep(150);

                    #endregion

                    // The horizontal lines reuse the GRID1 and GRID2 codes. Only their arrival
                    // after the vertical sets separates them.
                    MemoryStream ms3 = new MemoryStream();
                    MyMosaic.ho_LinesHorizontal1.Serialize(ms3);
                    byte[] ch3 = ms3.GetBuffer();
                    MemDB.Write(ch3, 0, ch3.Length);
                    SendMessage(mainHandle, YM_MosaicLINE, YM_RESULT_GRID1, ch3.Length);
                    ms3.Dispose();
                    ms3.Close();
                    System.Threading.Thread.Sleep(150);
                    MemoryStream ms4 = new MemoryStream();
                    MyMosaic.ho_LinesHorizontal2.Serialize(ms4);
                    byte[] ch4 = ms4.GetBuffer();
                    MemDB.Write(ch4, 0, ch4.Length);
                    SendMessage(mainHandle, YM_MosaicLINE, YM_RESULT_GRID2, ch4.Length);
                    ms4.Dispose();
                    ms4.Close();
                    GC.Collect();
                }

            }
            catch (Exception ex)
            {
                if (!bStateSent)
                {
                    SendMessage(mainHandle, YM_MosaicLINE, YM_RESULT_STATE, -1);
                }
                MessageBox.Show(ex.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MosiacLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "MosiacLine";
            this.Text = "MosiacLine";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// With a packed, sequential layout, this is two consecutive 8-byte doubles, 16 bytes per
        /// point. For the XML sent here, only the public field names x and y matter.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BM_Point
        {
            public double x;
            public double y;
        }
    }
}
