using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using HalconDotNet;
using InteractiveROI;
using LargeFormatVisionProject;
using NUnit.Framework;

namespace Tests
{
    /// <summary>
    /// Camera calibration through FrmCalibration and the YMLine process, scanner calibration
    /// (FrmScannerCali) and width measure (FrmWidthMeasure) on images the tests draw.
    /// </summary>
    public class CalibrationFamilyTests
    {
        static readonly BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        string dir, caliFile;
        byte[] savedCali;
        LanguageConfig lang;

        [SetUp]
        public void MakeDir()
        {
            dir = Path.Combine(Path.GetTempPath(), "califam" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            // YMLine writes Cali.param beside the programs; an existing one is put back afterwards.
            caliFile = Path.Combine(Bin, "Cali.param");
            savedCali = File.Exists(caliFile) ? File.ReadAllBytes(caliFile) : null;
            if (savedCali != null) File.Delete(caliFile);
            lang = new LanguageConfig(dir + "lang.ini");
            lang.ReadIniFile();
        }

        [TearDown]
        public void RemoveDir()
        {
            if (savedCali != null) File.WriteAllBytes(caliFile, savedCali);
            else if (File.Exists(caliFile)) File.Delete(caliFile);
            Directory.Delete(dir, true);
        }

        /// <summary>Answers every message box with its OK button while it runs and keeps its texts.</summary>
        sealed class Dialogs : IDisposable
        {
            readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            public readonly List<string> Seen = new List<string>();
            public Dialogs()
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f is FrmMsg).ToList())
                    {
                        Seen.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                        ((Button)f.AcceptButton).PerformClick();
                    }
                };
                timer.Start();
            }
            public bool Saw(string text) { return Seen.Any(s => s.Contains(text)); }
            public void Dispose() { timer.Dispose(); }
        }

        internal static void PumpUntil(Func<bool> done, int seconds)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static void Click(Form frm, string button)
        {
            ((Button)frm.GetType().GetField(button, Any).GetValue(frm)).PerformClick();
        }

        /// <summary>Cali.param as YMLine writes it: 14 camera values, 7 pose values, then scaleX and scaleY.</summary>
        static void WriteCali(string file, double scaleX, double scaleY)
        {
            var v = new double[] { 0.016, 0, 0, 0, 0, 0, 0, 0, 5e-6, 5e-6, 400, 300, 800, 600, 0, 0, 0.4, 0, 0, 0, 0, scaleX, scaleY };
            File.WriteAllText(file, string.Join("\n", v.Select(d => d.ToString(CultureInfo.InvariantCulture))));
        }

        // ---- camera calibration ----

        const int GW = 800, GH = 600, Pitch = 50, Left = 150, Top = 100, Cols = 10, Rows = 8;

        /// <summary>A grid of 3 pixel wide dark lines on a light plate, each running 15 pixels past the outer lines:
        /// vertical lines at Left + j*Pitch, the given number of horizontal lines at Top + i*Pitch.</summary>
        static byte[] DrawGrid(int horizontalLines)
        {
            var px = new byte[GW * GH];
            int bottom = Top + (horizontalLines - 1) * Pitch, right = Left + Cols * Pitch;
            for (int y = 0; y < GH; y++)
                for (int x = 0; x < GW; x++)
                {
                    int dx = x - Left + 1, dy = y - Top + 1;
                    bool line = (dx >= 0 && x <= right + 1 && dx % Pitch <= 2 && y >= Top - 15 && y <= bottom + 15)
                        || (dy >= 0 && y <= bottom + 1 && dy % Pitch <= 2 && x >= Left - 15 && x <= right + 15);
                    px[y * GW + x] = (byte)(line ? 40 : 220);
                }
            return px;
        }

        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Opens FrmCalibration as FrmMain does; the industrial camera's frame (CameraControl.ho_Image, then
        /// 1226/455 to FrmMain as GrapPicture sends it) reaches it through FrmMain. Then presses Calibrate and
        /// waits for YMLine's answer.
        /// </summary>
        Dialogs Calibrate(byte[] photo)
        {
            var cfg = new Configure(dir + "Config.ini");
            cfg.C_GridWidth = 10; cfg.C_GridHeight = 10; cfg.C_GridRowNum = Rows; cfg.C_GridColumnNum = Cols;
            cfg.C_GridOffsetX = 20; cfg.C_GridOffsetY = 30; cfg.C_Coordinate = 1; cfg.O_MachineType = 0;
            cfg.C_GridSmooth = 1.5; cfg.C_GridContractLow = 3; cfg.C_GridContractHeigh = 8;
            cfg.C_GridLineMin1 = 20; cfg.C_GridLineMin2 = 150; cfg.C_GridLineMax = 5000; cfg.C_nLineType = 0;
            var dialogs = new Dialogs();
            using (var main = new FrmMain())
            {
                var cam = new CameraControl(main.Handle, 1);
                var frm = new FrmCalibration(ref cfg, ref lang, Bin, IntPtr.Zero, cam, 1);
                typeof(FrmMain).GetField("MyFrmCalibration", Any).SetValue(main, frm);
                try
                {
                    frm.Show();
                    Application.DoEvents();
                    cam.ho_Image = CalibrationTests.Gray(photo, GW, GH);
                    SendMessage(main.Handle, 1226, (IntPtr)455, (IntPtr)1);
                    Assert.IsTrue(((HObject)typeof(FrmCalibration).GetField("ho_Image", Any).GetValue(frm)).IsInitialized(), "photo received");
                    Click(frm, "CalibrateCam");
                    PumpUntil(() => dialogs.Saw(lang.FCal_CalSucceed) || dialogs.Saw(lang.FCal_CalFailed) || dialogs.Saw(lang.FCal_LineEXEFailed), 60);
                    var line = (Process)typeof(FrmCalibration).GetField("LineProcess", Any).GetValue(frm);
                    frm.Close();
                    Assert.IsTrue(line != null && line.WaitForExit(5000), "the YMLine it started ends with it");
                }
                finally
                {
                    typeof(FrmMain).GetField("MyFrmCalibration", Any).SetValue(main, null);
                    if (!frm.IsDisposed) frm.Close();
                    frm.Dispose();
                    dialogs.Dispose();
                }
            }
            // the values are saved to the settings file
            var saved = new Configure(dir + "Config.ini");
            Assert.IsTrue(saved.ReadIniFile());
            Assert.AreEqual(Cols, saved.C_GridColumnNum);
            return dialogs;
        }

        [Test]
        public void CalibrateCameraWithYMLine()
        {
            Dialogs dialogs = Calibrate(DrawGrid(Rows + 1));
            Assert.IsTrue(dialogs.Saw(lang.FCal_CalSucceed), string.Join(" | ", dialogs.Seen));

            double[] v = File.ReadAllLines(caliFile).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            Assert.AreEqual(23, v.Length);
            // 10 mm cells of 50 pixels
            Assert.AreEqual(0.2, v[21], 0.002, "scaleX mm/pixel");
            Assert.AreEqual(0.2, v[22], 0.002, "scaleY mm/pixel");
            // the crossing of grid column 7 and row 3 is at 20 + 70 mm, 30 + 30 mm
            HTuple x, y;
            HOperatorSet.ImagePointsToWorldPlane(new HTuple(v.Take(14).ToArray()), new HTuple(v.Skip(14).Take(7).ToArray()),
                Top + 3 * Pitch, Left + 7 * Pitch, "m", out x, out y);
            Assert.AreEqual(0.090, x.D, 0.0003);
            Assert.AreEqual(0.060, y.D, 0.0003);
        }

        [Test]
        public void CalibrateCameraFailsOnGridWithTooFewLines()
        {
            File.WriteAllText(caliFile, "kept");
            Dialogs dialogs = Calibrate(DrawGrid(5));
            Assert.IsTrue(dialogs.Saw(lang.FCal_ExistCalibrationParam), "asked before replacing the calibration");
            Assert.IsTrue(dialogs.Saw(lang.FCal_CalFailed), string.Join(" | ", dialogs.Seen));
            Assert.AreEqual("kept", File.ReadAllText(caliFile));
        }

        // ---- scanner calibration ----

        /// <summary>
        /// A 3x3 grid of marked crosses 100 pixels apart, the top right one 5 pixels too far right; the crosses
        /// are found from the one template, and Calculate writes each cross's place from the centre lines in mm,
        /// bottom row first.
        /// </summary>
        [Test]
        public void ScannerCalibrationWritesCrossOffsets()
        {
            WriteCali(dir + "Cali.param", 0.2, 0.25);
            const int w = 600, h = 500;
            var px = Enumerable.Repeat((byte)230, w * h).ToArray();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    int r = 150 + 100 * i, c = 200 + 100 * j + (i == 0 && j == 2 ? 5 : 0);
                    for (int k = -12; k <= 12; k++)
                        for (int t = -1; t <= 1; t++) { px[(r + t) * w + c + k] = 20; px[(r + k) * w + c + t] = 20; }
                }
            var cfg = new Configure(dir + "Config.ini");
            IntPtr none = IntPtr.Zero;
            using (var dialogs = new Dialogs())
            using (var frm = new FrmScannerCali(ref cfg, ref lang, none, dir, none, null))
            {
                frm.Show();
                Application.DoEvents();
                typeof(FrmScannerCali).GetField("ho_Image", Any).SetValue(frm, CalibrationTests.Gray(px, w, h));
                ((ROICross)typeof(FrmScannerCali).GetField("RoiCross", Any).GetValue(frm)).createROI(300, 250);
                Click(frm, "BtnCorrection");
                var rois = ((ROIController)typeof(FrmScannerCali).GetField("roiController1", Any).GetValue(frm)).ROIList;
                Assert.AreEqual(9, rois.Count, string.Join(" | ", dialogs.Seen));
                Click(frm, "Calculate");
                Assert.IsTrue(dialogs.Saw(lang.FMScannerCali_GenCaliDataSucceed), string.Join(" | ", dialogs.Seen));
                // closed with the row count box emptied: it keeps its value, and the rest is saved
                ((TextBox)typeof(FrmScannerCali).GetField("RowNum", Any).GetValue(frm)).Text = "";
                ((CheckBox)typeof(FrmScannerCali).GetField("cbMirrorX", Any).GetValue(frm)).Checked = true;
                frm.Close();
            }
            var saved = new Configure(dir + "Config.ini");
            saved.ReadIniFile();
            Assert.IsTrue(saved.G_bMirrorX);
            Func<string, double[]> read = f => File.ReadAllText(dir + f).Split(new[] { ";\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            double[] xs = read("ScannerCaliDataX.txt"), ys = read("ScannerCaliDataY.txt");
            // rows bottom to top, each left to right; X = 100 px * 0.2, Y = 100 px * 0.25, up positive
            double[] ex = { -20, 0, 20, -20, 0, 20, -20, 0, 21 }, ey = { -25, -25, -25, 0, 0, 0, 25, 25, 25 };
            Assert.AreEqual(9, xs.Length);
            Assert.AreEqual(9, ys.Length);
            for (int k = 0; k < 9; k++)
            {
                Assert.AreEqual(ex[k], xs[k], 0.15, "X " + k);
                Assert.AreEqual(ey[k], ys[k], 0.15, "Y " + k);
            }
        }

        // ---- width measure ----

        /// <summary>A dark bar 40 pixels wide in the measuring box, at 0.2 mm per pixel, is 8 mm wide (within a pixel:
        /// the rectangle runs through the outer pixels' centres).</summary>
        [Test]
        public void WidthMeasureOfBar()
        {
            WriteCali(dir + "Cali.param", 0.2, 0.2);
            const int w = 400, h = 300;
            var px = Enumerable.Repeat((byte)230, w * h).ToArray();
            for (int y = 30; y < 270; y++)
                for (int x = 180; x < 220; x++) px[y * w + x] = 20;
            var cfg = new Configure(dir + "Config.ini");
            cfg.O_RectRegmidR = 150; cfg.O_RectRegmidC = 200; cfg.O_RectRegPhi = 0; cfg.O_RectReglen1 = 100; cfg.O_RectReglen2 = 80;
            cfg.O_MeaLineLowThr = 0; cfg.O_MeaLineHeightThr = 100; cfg.O_MeasureType = 0;
            using (var dialogs = new Dialogs())
            using (var frm = new FrmWidthMeasure(null, ref cfg, dir))
            {
                frm.Show();
                Application.DoEvents();
                typeof(FrmWidthMeasure).GetField("DispImage1", Any).SetValue(frm, CalibrationTests.Gray(px, w, h));
                Click(frm, "bntMeasure");
                string text = ((Label)typeof(FrmWidthMeasure).GetField("labResultDis", Any).GetValue(frm)).Text;
                double width = double.Parse(text.Substring(text.IndexOf('：') + 1).Replace("mm", ""), CultureInfo.InvariantCulture);
                Assert.AreEqual(8.0, width, 0.21, text);
                frm.Close();
            }
        }
    }
}
