using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using HalconDotNet;
using LargeFormatVisionProject;
using NUnit.Framework;
using LineForm = global::Line.Line;

namespace Tests
{
    /// <summary>The edge job's scale, opening and border rules (GetContourClass) and YMLine's grid line
    /// detection, on images drawn here.</summary>
    public class HalconRegionXldTests
    {
        const int W = 400, H = 300;

        /// <summary>A dark card (30) with light (220) rectangles given as row1, row2, col1, col2 (inclusive).</summary>
        static byte[] Card(params int[][] light)
        {
            var px = Enumerable.Repeat((byte)30, W * H).ToArray();
            foreach (var r in light)
                for (int y = r[0]; y <= r[1]; y++) for (int x = r[2]; x <= r[3]; x++) px[y * W + x] = 220;
            return px;
        }

        /// <summary>Runs the edge job on the image and returns each contour's points as (x, y).</summary>
        static List<double[][]> Edges(byte[] px, Action<Configure> settings)
        {
            var cfg = new Configure("edge.ini") { E_IsInvert = true, E_MinWidth = 20, E_MinHeight = 20 };
            settings(cfg);
            HObject img = CalibrationTests.Gray(px, W, H);
            ArrayList xs = new ArrayList(), ys = new ArrayList(), counts = new ArrayList();
            Assert.IsTrue(new GetContourClass().GetContour(ref img, cfg, 1.0, 1.0, ref xs, ref ys, ref counts));
            var res = new List<double[][]>();
            int k = 0;
            foreach (int n in counts)
            {
                res.Add(Enumerable.Range(k, n).Select(i => new[] { (double)xs[i], (double)ys[i] }).ToArray());
                k += n;
            }
            return res;
        }

        static double[] Box(double[][] pts)
        {
            return new[] { pts.Min(p => p[0]), pts.Max(p => p[0]), pts.Min(p => p[1]), pts.Max(p => p[1]) };
        }

        [TestCase("grown by 5", 74.5, 344.5, 54.5, 244.5)]
        [TestCase("shrunk by 5", 84.5, 334.5, 64.5, 234.5)]
        [TestCase("opening removes spur", 79.5, 339.5, 59.5, 239.5)]
        [TestCase("touching the border dropped", 79.5, 339.5, 59.5, 239.5)]
        public void EdgesFollowScaleOpeningAndBorderSettings(string rule, params double[] box)
        {
            int[] plate = { 60, 239, 80, 339 };
            byte[] px;
            Action<Configure> set = c => { };
            switch (rule)
            {
                case "grown by 5": px = Card(plate); set = c => c.E_ScaleDistance = 5; break;
                case "shrunk by 5": px = Card(plate); set = c => c.E_ScaleDistance = -5; break;
                case "opening removes spur":
                    px = Card(plate, new[] { 150, 151, 340, 380 });
                    set = c => c.E_OCoperation = 5;
                    break;
                default: px = Card(plate, new[] { 250, 299, 360, 399 }); break;
            }

            var contours = Edges(px, set);

            Assert.AreEqual(1, contours.Count);
            Assert.AreEqual(box, Box(contours[0]).Select(v => Math.Round(v, 2)).ToArray());
        }

        // ---- YMLine: grid lines and their crossings ----
        const int YM_LINE = 0x400 + 0xCB, YM_MAIN_HANDLE = 0x400 + 0xCC;
        const int GW = 520, GH = 420;
        static readonly double[] GridRows = { 80, 140, 200, 260, 320 }, GridCols = { 90, 160, 230, 300, 370, 440 };
        const double Tilt = 0.03;   // radians, about the image centre

        /// <summary>A crossing (row, col) of the tilted grid.</summary>
        static double[] Crossing(double row, double col)
        {
            double r = row - GH / 2.0, c = col - GW / 2.0;
            return new[] { GH / 2.0 + r * Math.Cos(Tilt) + c * Math.Sin(Tilt), GW / 2.0 - r * Math.Sin(Tilt) + c * Math.Cos(Tilt) };
        }

        /// <summary>3-pixel grid lines running 30 pixels past the outer crossings, 3 x 3 supersampled;
        /// dark on light (220/40) or light on dark.</summary>
        static byte[] GridPhoto(bool dark)
        {
            var px = new byte[GW * GH];
            for (int y = 0; y < GH; y++)
                for (int x = 0; x < GW; x++)
                {
                    int n = 0;
                    for (int i = -1; i <= 1; i++)
                        for (int j = -1; j <= 1; j++)
                        {
                            // back into the untilted grid
                            double r = y + i / 3.0 - GH / 2.0, c = x + j / 3.0 - GW / 2.0;
                            double gr = GH / 2.0 + r * Math.Cos(Tilt) - c * Math.Sin(Tilt), gc = GW / 2.0 + r * Math.Sin(Tilt) + c * Math.Cos(Tilt);
                            bool inR = gr > GridRows[0] - 30 && gr < GridRows.Last() + 30, inC = gc > GridCols[0] - 30 && gc < GridCols.Last() + 30;
                            if ((inC && GridRows.Any(v => Math.Abs(gr - v) < 1.5)) || (inR && GridCols.Any(v => Math.Abs(gc - v) < 1.5))) n++;
                        }
                    int v0 = dark ? 220 : 40, v1 = dark ? 40 : 220;
                    px[y * GW + x] = (byte)(v0 + (v1 - v0) * n / 9);
                }
            return px;
        }

        sealed class Host : Form
        {
            public LineForm.BM_Point[] Crossings;
            readonly RenveBex.ShareMemory mem = new RenveBex.ShareMemory();
            public Host() { Assert.AreEqual(0, mem.Init("IxnoLorMemory", 104857600)); }
            protected override void DefWndProc(ref Message m)
            {
                // the crossings (wParam 3) are read from the shared memory while the message is handled
                if (m.Msg == YM_LINE && (long)m.WParam == 3)
                {
                    var b = new byte[(long)m.LParam];
                    mem.Read(ref b, 0, b.Length);
                    int len = b.Length;
                    while (len > 0 && b[len - 1] == 0) len--;
                    Crossings = (LineForm.BM_Point[])new XmlSerializer(typeof(LineForm.BM_Point[])).Deserialize(new MemoryStream(b, 0, len));
                }
                else base.DefWndProc(ref m);
            }
        }

        /// <summary>Sends YMLine a line-detection request for the photo as FrmCalibration does and returns
        /// the crossings it reports. The grid size given does not match, so no calibration is saved.</summary>
        static LineForm.BM_Point[] LineCrossings(byte[] photo, int lineType)
        {
            string cali = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cali.param");
            byte[] kept = File.Exists(cali) ? File.ReadAllBytes(cali) : null;
            try
            {
                using (var line = new LineForm())
                using (var host = new Host())
                {
                    MethodInfo wndProc = typeof(Control).GetMethod("DefWndProc", BindingFlags.NonPublic | BindingFlags.Instance);
                    var args = new object[] { Message.Create(line.Handle, YM_MAIN_HANDLE, (IntPtr)1, host.Handle) };
                    wndProc.Invoke(line, args);
                    var cds = new LineForm.COPYDATASTRUCT
                    {
                        nWidth = GW, nHeight = GH, bModifyParam = true, nLineType = lineType,
                        dGridSmooth = 1.5, dGridContractLow = 0, dGridContractHeigh = 2, dGridLineMin1 = 12, dGridLineMin2 = 200, dGridLineMax = 8000,
                        byteImage = photo
                    };
                    var ms = new MemoryStream();
                    new XmlSerializer(typeof(LineForm.COPYDATASTRUCT)).Serialize(ms, cds);
                    byte[] xml = ms.ToArray();
                    var mem = new RenveBex.ShareMemory();
                    Assert.AreEqual(0, mem.Init("IxnoLorMemory", 104857600));
                    mem.Write(xml, 0, xml.Length);
                    args[0] = Message.Create(line.Handle, YM_LINE, (IntPtr)1, (IntPtr)xml.Length);
                    wndProc.Invoke(line, args);
                    Assert.IsNotNull(host.Crossings, "no crossings message");
                    return host.Crossings;
                }
            }
            finally
            {
                if (kept != null) File.WriteAllBytes(cali, kept);
                else if (File.Exists(cali)) File.Delete(cali);
            }
        }

        [TestCase(true, 0)]    // dark lines on a light plate, found as dark lines
        [TestCase(false, 1)]   // light lines on a dark plate, line type 1
        public void LineFindsCrossingsOfDrawnGrid(bool darkLines, int lineType)
        {
            LineForm.BM_Point[] pts = LineCrossings(GridPhoto(darkLines), lineType);

            // row by row from the top, each row from left to right; x = column, y = row
            Assert.AreEqual(GridRows.Length * GridCols.Length, pts.Length);
            int k = 0;
            foreach (double r in GridRows)
                foreach (double c in GridCols)
                {
                    double[] e = Crossing(r, c);
                    Assert.AreEqual(e[0], pts[k].y, 0.3, "row of crossing " + k);
                    Assert.AreEqual(e[1], pts[k].x, 0.3, "column of crossing " + k);
                    k++;
                }
        }
    }
}
