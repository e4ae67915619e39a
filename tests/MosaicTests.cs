using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HalconDotNet;
using InteractiveROI;
using LargeFormatVisionProject;
using NUnit.Framework;

namespace Tests
{
    /// <summary>
    /// Mosaic (job 16): FrmMosaic calibrates two cameras on one grid through the MosiacLine process (shared
    /// memory "YMLineMemory1", message 1227) into MapSingle1/MapSingle2; MosaicProgress stitches the two
    /// cameras' shots with those maps for FrmMain's camera type 2. The photos are the left and right part
    /// of one large grid of 20 mm cells, each seen by a slightly tilted pinhole camera the test models.
    /// </summary>
    public class MosaicTests
    {
        const int W = 640, H = 512, Rows = 10, Cols = 12, Shift = 8;
        const double Pitch = 0.02, Fpx = 5000;
        static readonly BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string[] Products = { "Lineho_Image1.tif", "Lineho_Image2.tif", "MosaicImage1.jpg", "SnapImage1.bmp", "SnapImage2.bmp", "MosaicImage.bmp", "SendImage.bmp", "MatchImage.bmp" };
        static readonly string[] Kept = { "MapSingle1.tif", "MapSingle2.tif", "Cali.param", "Config/ShapeMatchPara.ini" };

        string temp;
        readonly Dictionary<string, byte[]> saved = new Dictionary<string, byte[]>();

        [SetUp]
        public void KeepFiles()
        {
            temp = Path.Combine(Path.GetTempPath(), "mosaic" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            foreach (string f in Kept) saved[f] = File.Exists(Path.Combine(Bin, f)) ? File.ReadAllBytes(Path.Combine(Bin, f)) : null;
        }

        [TearDown]
        public void RestoreFiles()
        {
            foreach (var kv in saved)
            {
                string f = Path.Combine(Bin, kv.Key);
                if (kv.Value != null) File.WriteAllBytes(f, kv.Value);
                else if (File.Exists(f)) File.Delete(f);
            }
            foreach (string f in Products) File.Delete(Path.Combine(Bin, f));
            Directory.Delete(temp, true);
        }

        /// <summary>
        /// Camera looking at the grid plane (metres, z = 0) with its axis through (x0, y0); tilted by
        /// a, b about x and y and turned by g about its axis (degrees), 5000 px focal length, 50.8 px a cell.
        /// </summary>
        static byte[] GridPhoto(double a, double b, double g, double x0, double y0)
        {
            a *= Math.PI / 180; b *= Math.PI / 180; g *= Math.PI / 180;
            double[] rx = { 1, 0, 0, 0, Math.Cos(a), -Math.Sin(a), 0, Math.Sin(a), Math.Cos(a) };
            double[] ry = { Math.Cos(b), 0, Math.Sin(b), 0, 1, 0, -Math.Sin(b), 0, Math.Cos(b) };
            double[] rz = { Math.Cos(g), -Math.Sin(g), 0, Math.Sin(g), Math.Cos(g), 0, 0, 0, 1 };
            double[] R = Mul(Mul(rx, ry), rz);
            double d = Fpx / (50.8 / Pitch);
            double cx = x0 - d * R[6], cy = y0 - d * R[7], cz = -d * R[8];
            var px = new byte[W * H];
            const double half = 0.0006;
            for (int r = 0; r < H; r++)
                for (int c = 0; c < W; c++)
                {
                    int dark = 0;
                    for (int i = 0; i < 3; i++)
                        for (int j = 0; j < 3; j++)
                        {
                            double u = (c + (j - 1) / 3.0 - W / 2.0) / Fpx, v = (r + (i - 1) / 3.0 - H / 2.0) / Fpx;
                            double dx = R[0] * u + R[3] * v + R[6], dy = R[1] * u + R[4] * v + R[7], dz = R[2] * u + R[5] * v + R[8];
                            double l = -cz / dz, x = cx + l * dx, y = cy + l * dy;
                            if (Math.Abs(x - Math.Round(x / Pitch) * Pitch) < half || Math.Abs(y - Math.Round(y / Pitch) * Pitch) < half) dark++;
                        }
                    px[r * W + c] = (byte)(220 - dark * 180 / 9);
                }
            return px;
        }

        static double[] Mul(double[] a, double[] b)
        {
            var m = new double[9];
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) for (int k = 0; k < 3; k++) m[i * 3 + j] += a[i * 3 + k] * b[k * 3 + j];
            return m;
        }

        /// <summary>Camera 1 sees grid columns 0..11 and camera 2 columns 8..19, rows 0..9 both.</summary>
        static HObject[] Photos()
        {
            return new[] { CalibrationTests.Gray(GridPhoto(1.5, -2, 0.5, 5.5 * Pitch, 4.5 * Pitch), W, H), CalibrationTests.Gray(GridPhoto(-1.5, 2, -0.5, 13.5 * Pitch, 4.5 * Pitch), W, H) };
        }

        static byte[] Pixels(HObject img, out int w, out int h)
        {
            HObject gray;
            HOperatorSet.Rgb1ToGray(img, out gray);
            HTuple p, type, tw, th;
            HOperatorSet.GetImagePointer1(gray, out p, out type, out tw, out th);
            w = tw.I; h = th.I;
            var b = new byte[w * h];
            Marshal.Copy(p.IP, b, 0, b.Length);
            return b;
        }

        /// <summary>Centres of the dark stretches of a profile.</summary>
        static List<double> Dips(double[] profile, double below)
        {
            var found = new List<double>();
            for (int i = 0; i < profile.Length;)
            {
                if (profile[i] >= below) { i++; continue; }
                double s = 0, sw = 0;
                for (; i < profile.Length && profile[i] < below; i++) { s += i * (below - profile[i]); sw += below - profile[i]; }
                found.Add(s / sw);
            }
            return found;
        }

        /// <summary>
        /// The stitched grid is straight across the seam column: each horizontal line is at the same row
        /// just left and right of it, and the vertical lines keep one spacing through it.
        /// </summary>
        static void AssertSeamContinuous(byte[] px, int w, int h, int seam)
        {
            Func<int, int, double[]> rowProfile = (c0, c1) => Enumerable.Range(0, h).Select(r => Enumerable.Range(c0, c1 - c0).Average(c => (double)px[r * w + c])).ToArray();
            List<double> left = Dips(rowProfile(seam - 8, seam - 2), 130), right = Dips(rowProfile(seam + 2, seam + 8), 130);
            Assert.GreaterOrEqual(left.Count, Rows - 1, "horizontal lines left of the seam");
            Assert.AreEqual(left.Count, right.Count, "horizontal lines left and right of the seam");
            for (int i = 0; i < left.Count; i++) Assert.AreEqual(left[i], right[i], 1.0, "row of horizontal line " + i + " across the seam");

            double[] colProfile = Enumerable.Range(0, w).Select(c => Enumerable.Range(0, h).Average(r => (double)px[r * w + c])).ToArray();
            List<double> cols = Dips(colProfile, 160).Where(c => Math.Abs(c - seam) < 160).ToList();
            Assert.GreaterOrEqual(cols.Count, 5, "vertical lines near the seam");
            List<double> steps = cols.Zip(cols.Skip(1), (p, q) => q - p).ToList();
            double step = steps.OrderBy(s => s).ElementAt(steps.Count / 2);
            foreach (double s in steps) Assert.AreEqual(step, s, 1.5, "spacing of vertical lines through the seam at " + seam + ": " + string.Join(" ", cols.Select(c => c.ToString("F1"))));
        }

        static void Pump(Func<bool> done, double seconds, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds > seconds) Assert.Fail("timed out waiting for " + what);
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

        /// <summary>
        /// FrmMosaic's mosaic calibration through the MosiacLine process: without images it says
        /// FMosaic_NoMosaicImg; with the two photos MosiacLine finds the junctions, writes the maps and
        /// MosaicImage1.jpg, whose grid runs straight across the seam, and FrmMosaic shows the junctions
        /// (3, 6) and lines (4, 7). A second calibration with the junctions unchanged (manual points)
        /// in a newly started MosiacLine writes the maps again.
        /// </summary>
        [Test]
        public void MosaicCalibrationThroughMosiacLineWritesMapsAndAStraightSeam()
        {
            var config = new Configure(Path.Combine(temp, "config.ini"));
            var lang = new LanguageConfig(Path.Combine(temp, "lang.ini"));
            lang.ReadIniFile();
            HObject[] photos = Photos();
            Process line = null;
            using (var closer = new ViewTests.DialogCloser())
            using (var frm = new FrmMosaic(ref config, ref lang, IntPtr.Zero, Bin))
            {
                try
                {
                    frm.Show();
                    Application.DoEvents();
                    Get<Button>(frm, "MosaicCali").PerformClick();
                    Get<Button>(frm, "OnekeyMosaic").PerformClick();
                    Pump(() => closer.Seen.Count >= 2, 5, "the messages");
                    Assert.AreEqual(2, closer.Seen.Count(s => s.Contains(lang.FMosaic_NoMosaicImg)), string.Join("; ", closer.Seen));
                    closer.Seen.Clear();

                    // OpenImage1/2's steps after the file dialog.
                    frm.GetType().GetField("ho_Image1", Any).SetValue(frm, photos[0]);
                    frm.GetType().GetField("ho_Image2", Any).SetValue(frm, photos[1]);
                    var nums = new Dictionary<string, decimal> { { "numRowNum", Rows }, { "numColNum", Cols }, { "numGridLen", (decimal)Pitch }, { "numGridDis", Shift },
                        { "numMin1A1", 20 }, { "numMin1A2", 20 }, { "numMin2A1", 300 }, { "numMin2A2", 300 }, { "numBorder", 3 }, { "numOverlap", 35 } };
                    foreach (var kv in nums) Get<NumericUpDown>(frm, kv.Key).Value = kv.Value;
                    // the grid region as first stored (rows and columns 500..2000) is not in these images
                    Get<CheckBox>(frm, "cbGridRegion1").Checked = true;
                    Get<Button>(frm, "MosaicCali").PerformClick();
                    Assert.AreEqual(1, closer.Seen.Count(s => s.Contains(lang.FMosaic_NoMosaicImg)), string.Join("; ", closer.Seen));
                    Get<CheckBox>(frm, "cbGridRegion1").Checked = false;
                    closer.Seen.Clear();
                    Get<Button>(frm, "MosaicCali").PerformClick();
                    Pump(() => closer.Seen.Count > 0, 60, "the mosaic result");
                    StringAssert.Contains(lang.FMosaic_MosaicSucceed, closer.Seen[0]);
                    line = Get<Process>(frm, "MosiacLineProcess");
                    Assert.IsNotNull(line, "MosiacLine was started");
                    ROIController rois1 = Get<ROIController>(frm, "roiController1"), rois2 = Get<ROIController>(frm, "roiController2");
                    Pump(() => rois1.ROIList.Count == Rows * Cols && rois2.ROIList.Count == Rows * Cols, 10, "the junctions");
                    Pump(() => Get<HObject>(frm, "ho_Lines2").IsInitialized() && Get<HObject>(frm, "ho_Lines2").CountObj() == Rows + Cols, 10, "the lines of image 2");
                    Assert.AreEqual(Rows + Cols, Get<HObject>(frm, "ho_Lines1").CountObj(), "lines of image 1");
                    // junctions of image 1, row by row: the first is the top-left, the 13th the first of the second row
                    var c0 = (ROICross)rois1.ROIList[0];
                    var c12 = (ROICross)rois1.ROIList[Cols];
                    Assert.Less(c0.midC, 80);
                    Assert.AreEqual(c0.midC, c12.midC, 5);
                    Assert.AreEqual(50.8, c12.midR - c0.midR, 3);

                    HObject map1, map2, mosaic;
                    HOperatorSet.ReadImage(out map1, Path.Combine(Bin, "MapSingle1.tif"));
                    HOperatorSet.ReadImage(out map2, Path.Combine(Bin, "MapSingle2.tif"));
                    HTuple mw, mh, w2, h2;
                    HOperatorSet.GetImageSize(map1, out mw, out mh);
                    HOperatorSet.GetImageSize(map2, out w2, out h2);
                    Assert.AreEqual(mw.I + " " + mh.I, w2.I + " " + h2.I, "both maps have one size");
                    HOperatorSet.ReadImage(out mosaic, Path.Combine(Bin, "MosaicImage1.jpg"));
                    int w, h;
                    byte[] px = Pixels(mosaic, out w, out h);
                    Assert.AreEqual(2 * mw.I + " " + mh.I, w + " " + h, "the mosaic is the two mapped images side by side");
                    AssertSeamContinuous(px, w, h, mw.I);

                    // Manual points in a MosiacLine started afresh.
                    line.Kill();
                    line.WaitForExit(5000);
                    DateTime before = File.GetLastWriteTimeUtc(Path.Combine(Bin, "MapSingle1.tif"));
                    File.Delete(Path.Combine(Bin, "MapSingle1.tif"));
                    closer.Seen.Clear();
                    Assert.IsFalse(Get<bool>(frm, "bModifyParam"), "the found junctions are used");
                    Get<Button>(frm, "MosaicCali").PerformClick();
                    line = Get<Process>(frm, "MosiacLineProcess");
                    Pump(() => closer.Seen.Count > 0, 60, "the second mosaic result");
                    StringAssert.Contains(lang.FMosaic_MosaicSucceed, closer.Seen[0]);
                    Assert.IsTrue(File.Exists(Path.Combine(Bin, "MapSingle1.tif")), "maps written again");
                    frm.Close();
                }
                finally
                {
                    if (line != null && !line.HasExited) line.Kill();
                }
            }
        }

        /// <summary>The host's part: keeps the pixels of the photo FrmMain sends with 1226/455.</summary>
        class HostWindow : Form
        {
            public byte[] Bgr;
            public int Width0, Height0;
            protected override void WndProc(ref Message m)
            {
                if (m.Msg == 1226 && (long)m.WParam == 455 && (long)m.LParam > 0xFFFF)
                {
                    var img = (YM_Image)Marshal.PtrToStructure(m.LParam, typeof(YM_Image));
                    int stride = (img.width * 3 + 3) / 4 * 4;
                    Bgr = new byte[stride * img.height];
                    Marshal.Copy(img.pBuffer, Bgr, 0, Bgr.Length);
                    Width0 = img.width;
                    Height0 = img.height;
                }
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Camera type 2 through FrmMain as the host starts it: InitFrmMainDlg starts MosaicProgress, which
        /// takes Camera1 and Camera2 of the camera stand-in (604); TakePicture makes it shoot both (605/609),
        /// stitch the frames with MapSingle1/MapSingle2 into MosaicImage.bmp and tell FrmMain (1226/455),
        /// which rectifies it with Cali.param and hands it to the host. The grid runs straight across the seam.
        /// FrmMosaic's one-key mosaic drives the same MosaicProgress.
        /// </summary>
        [Test]
        public void TakePictureWithCameraType2StitchesBothCamerasShots()
        {
            HObject[] photos = Photos();
            string cams = Path.Combine(temp, "cams");
            for (int i = 0; i < 2; i++)
            {
                Directory.CreateDirectory(Path.Combine(cams, "Camera" + (i + 1)));
                HOperatorSet.WriteImage(photos[i], "bmp", 0, Path.Combine(cams, "Camera" + (i + 1), "grid.bmp"));
            }
            // The maps as MosiacLine makes them from these photos.
            var mosaic = new MosiacLine.MosaicClass();
            Assert.IsTrue(mosaic.ImageMosaicProcess(photos[0], photos[1], new MosiacLine.MosaicClass.MosiacDataStruct
            {
                nGridLen = Pitch, nGridsDis = Shift * Pitch, nGridRowNum = Rows, nGridColumnNum = Cols, BorderInPer = 3, OverlapInPer = 35,
                dGridSmoothA1 = 1.2, dGridContractLowA1 = 0.5, dGridContractHeighA1 = 1.5, dGridLineMin1A1 = 20, dGridLineMin2A1 = 300,
                dGridSmoothA2 = 1.2, dGridContractLowA2 = 0.5, dGridContractHeighA2 = 1.5, dGridLineMin1A2 = 20, dGridLineMin2A2 = 300,
                bModifyParam = true
            }));
            HOperatorSet.WriteImage(mosaic.OutMapSingle1, "tiff", 0, Path.Combine(Bin, "MapSingle1"));
            HOperatorSet.WriteImage(mosaic.OutMapSingle2, "tiff", 0, Path.Combine(Bin, "MapSingle2"));
            HTuple mw, mh;
            HOperatorSet.GetImageSize(mosaic.OutMapSingle1, out mw, out mh);
            int w = 2 * mw.I, h = mh.I;
            // Cali.param: a camera straight above the plane, 0.5 mm a pixel, the world origin under pixel (0, 0).
            double[] cali = { 0.012, 0, 0, 0, 0, 0, 0, 0, 2.4e-6, 2.4e-6, w / 2.0, h / 2.0, w, h, -w / 2.0 * 0.0005, -h / 2.0 * 0.0005, 2.5, 0, 0, 0, 0, 0.5, 0.5 };
            File.WriteAllLines(Path.Combine(Bin, "Cali.param"), cali.Select(v => v.ToString("R", System.Globalization.CultureInfo.InvariantCulture)));

            string savedDir = Environment.GetEnvironmentVariable("CAMERA_IMAGE_DIR");
            Environment.SetEnvironmentVariable("CAMERA_IMAGE_DIR", cams);
            using (var closer = new ViewTests.DialogCloser())
            using (var host = new HostWindow())
            {
                FrmMain frm = null;
                try
                {
                    host.Show();
                    frm = new FrmMain();
                    var config = Get<Configure>(frm, "MConfig");
                    config.O_CameraType = 2;
                    config.O_CamMosaicRot = 0;
                    config.C_areaWidth = w * 0.5;
                    config.C_areaHeight = h * 0.5;
                    frm.SetLanguage(Path.Combine(temp, "lang.ini"));
                    frm.InitFrmMainDlg(host.Handle, 2, 0);
                    Assert.AreNotEqual(IntPtr.Zero, Get<IntPtr>(frm, "MosaicProgressHandle"), "MosaicProgress runs");
                    frm.TakePicture();
                    Pump(() => host.Bgr != null, 30, "the photo at the host");
                    // the mosaic at 0.5 mm a pixel, less a rounded-off pixel
                    Assert.AreEqual(w, host.Width0, 1.0, "width of the photo");
                    Assert.AreEqual(h, host.Height0, 1.0, "height of the photo");
                    int hw = host.Width0, hh = host.Height0, stride = (hw * 3 + 3) / 4 * 4;
                    var px = new byte[hw * hh];
                    for (int r = 0; r < hh; r++) for (int c = 0; c < hw; c++) px[r * hw + c] = host.Bgr[r * stride + 3 * c + 1];
                    // FrmMain's rectification mirrors rows and columns (C_Coordinate 3); the seam stays in the middle.
                    AssertSeamContinuous(px, hw, hh, w / 2);

                    // FrmMosaic's one-key mosaic: both cameras shoot for it (608), then MosaicProgress stitches them (504/507).
                    File.Delete(Path.Combine(Bin, "MosaicImage.bmp"));
                    var lang = new LanguageConfig(Path.Combine(temp, "lang.ini"));
                    lang.ReadIniFile();
                    using (var mos = new FrmMosaic(ref config, ref lang, Get<IntPtr>(frm, "MosaicProgressHandle"), Bin))
                    {
                        mos.Show();
                        Get<Button>(mos, "OnekeyMosaic").PerformClick();
                        Pump(() => Get<TabControl>(mos, "tabImages").SelectedIndex == 2, 30, "the one-key mosaic");
                        Assert.IsTrue(Get<HObject>(mos, "ho_Image2").IsInitialized(), "camera 2's shot is image 2");
                        HObject stitched;
                        HOperatorSet.ReadImage(out stitched, Path.Combine(Bin, "MosaicImage.bmp"));
                        int sw, sh;
                        byte[] spx = Pixels(stitched, out sw, out sh);
                        Assert.AreEqual(w + " " + h, sw + " " + sh, "size of MosaicImage.bmp");
                        AssertSeamContinuous(spx, sw, sh, mw.I);
                        mos.Close();
                    }
                    Assert.IsEmpty(closer.Seen);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("CAMERA_IMAGE_DIR", savedDir);
                    if (frm != null)
                    {
                        // The helpers this FrmMain started go first, so that FrmMainClosed, which kills
                        // helpers by name, finds none of their windows.
                        foreach (string name in new[] { "MosaicProgress", "MemoryReceive" })
                        {
                            var p = Get<Process>(frm, name);
                            if (p != null && !p.HasExited) { p.Kill(); p.WaitForExit(5000); }
                        }
                        frm.FrmMainClosed();
                    }
                }
            }
        }
    }
}
