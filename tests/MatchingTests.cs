using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using HalconDotNet;
using NUnit.Framework;
using RenveBex;
using ShapeMatchTool;

namespace Tests
{
    /// <summary>Template creation and matching (shape, scaled shape, NCC, component models) as ShapeMatch,
    /// NCCMatch, ComponentMatchTool and ImageProcess run them on made photos.</summary>
    public class MatchingTests
    {
        const int W = 1600, H = 1200;
        // the template: pattern centred at pixel (300, 300), cut by a 180 x 120 rectangle
        const double TR = 300, TC = 300, TW = 180, TH = 120;
        // copies in the scene: row, column, angle in degrees, scale
        static readonly double[][] Copies = { new[] { 400.0, 1100, 25, 1 }, new[] { 850.0, 400, -70, 1 }, new[] { 900.0, 1250, 160, 1 } };

        string dir;

        [SetUp]
        public void MakeDir()
        {
            dir = Path.Combine(Path.GetTempPath(), "MatchingTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }

        [TearDown]
        public void RemoveDir() { Directory.Delete(dir, true); }

        /// <summary>An asymmetric dark part: a bar, a disc, a triangle and a strip.</summary>
        static void Part(Graphics g, double row, double col, double deg, double scale)
        {
            var st = g.Save();
            // pixel (r, c) covers [c, c+1) x [r, r+1) in GDI+, so its centre is (c + 0.5, r + 0.5)
            g.TranslateTransform((float)col + 0.5f, (float)row + 0.5f);
            g.RotateTransform((float)-deg);
            g.ScaleTransform((float)scale, (float)scale);
            using (var b = new SolidBrush(Color.FromArgb(40, 40, 40)))
            {
                g.FillRectangle(b, -60, -40, 70, 30);
                g.FillEllipse(b, 20, -40, 40, 40);
                g.FillPolygon(b, new[] { new PointF(-60, 10), new PointF(0, 10), new PointF(-30, 45) });
                g.FillRectangle(b, 10, 15, 50, 12);
            }
            g.Restore(st);
        }

        /// <summary>A gray photo with the given parts and some unrelated blobs and lines, through ImageProcess.ByteToHImage.</summary>
        static HObject Photo(double[][] parts, bool clutter, int seed)
        {
            using (var bmp = new Bitmap(W, H, PixelFormat.Format24bppRgb))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.FromArgb(190, 190, 190));
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    var rnd = new Random(seed);
                    if (clutter)
                        using (var b = new SolidBrush(Color.FromArgb(120, 120, 120)))
                        using (var p = new Pen(Color.FromArgb(90, 90, 90), 3))
                            for (int i = 0; i < 25; i++)
                            {
                                g.FillEllipse(b, rnd.Next(W), rnd.Next(H), rnd.Next(8, 40), rnd.Next(8, 40));
                                g.DrawLine(p, rnd.Next(W), rnd.Next(H), rnd.Next(W), rnd.Next(H));
                            }
                    foreach (var q in parts) Part(g, q[0], q[1], q[2], q[3]);
                }
                var data = bmp.LockBits(new Rectangle(0, 0, W, H), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                var raw = new byte[data.Stride * H];
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, raw, 0, raw.Length);
                bmp.UnlockBits(data);
                var gray = new byte[W * H];
                var noise = new Random(seed + 1);
                for (int r = 0; r < H; r++)
                    for (int c = 0; c < W; c++) gray[r * W + c] = (byte)Math.Max(0, Math.Min(255, raw[r * data.Stride + 3 * c + 1] + noise.Next(-6, 7)));
                HObject img;
                new ImageProcess().ByteToHImage(gray, W, H, out img);
                return img;
            }
        }

        static HObject TemplatePhoto() { return Photo(new[] { new[] { TR, TC, 0, 1.0 } }, false, 1); }

        static ShapeMatch ShapeTemplate()
        {
            var sm = new ShapeMatch();
            sm.m_Image = TemplatePhoto();
            sm.SetModelRegion(TC, TR, 0, TW, TH);
            return sm;
        }

        /// <summary>Every copy is reported once, at its place (pixels) and angle (radians, any turn).</summary>
        static void AssertCopies(double[][] copies, double[] x, double[] y, double[] angle, double posTol)
        {
            Assert.AreEqual(copies.Length, x.Length, "number of matches");
            foreach (var q in copies)
            {
                int i = Enumerable.Range(0, x.Length).OrderBy(k => Math.Abs(y[k] - q[0]) + Math.Abs(x[k] - q[1])).First();
                Assert.AreEqual(q[0], y[i], posTol, "row of copy at " + q[0] + "," + q[1]);
                Assert.AreEqual(q[1], x[i], posTol, "column of copy at " + q[0] + "," + q[1]);
                double da = Math.IEEERemainder(angle[i] - q[2] * Math.PI / 180, 2 * Math.PI);
                Assert.AreEqual(0, da * 180 / Math.PI, 0.3, "angle of copy at " + q[0] + "," + q[1]);
            }
        }

        [Test]
        public void ShapeMatchFindsRotatedCopiesAndGivesModelContours()
        {
            var sm = ShapeTemplate();
            Assert.IsTrue(sm.CreateShapeModel(10, 20, 5));
            // FrmMain.MatchModels moves the contours by the region's centre to draw them over the template
            HObject contours;
            HOperatorSet.GetShapeModelContours(out contours, sm.hv_ModelId, 1);
            HTuple rows = new HTuple(), cols = new HTuple();
            for (int i = 1; i <= contours.CountObj(); i++)
            {
                HTuple r, c;
                HOperatorSet.GetContourXld(contours.SelectObj(i), out r, out c);
                rows.Append(r); cols.Append(c);
            }
            // the bar's top edge lies 40 px above the centre, the disc's right edge 60 px right of it
            Assert.AreEqual(-40, rows.TupleMin().D, 1.5);
            Assert.AreEqual(60, cols.TupleMax().D, 1.5);

            sm.m_Image = Photo(Copies, true, 2);
            Assert.IsTrue(sm.ShapeModelMatchAll(0.5, 0, 2 * Math.PI, 0.75));
            AssertCopies(Copies, sm.m_x, sm.m_y, sm.m_angle, 0.3);
            Assert.IsTrue(sm.m_score.All(s => s > 80 && s <= 100), "scores in percent");

            // NumMatches 1 keeps only the best instance; a narrow angle range finds only what lies in it
            Assert.IsTrue(sm.ShapeModelMatch(0.5, 0, 2 * Math.PI, 0.75));
            Assert.AreEqual(1, sm.m_x.Length);
            Assert.IsTrue(sm.ShapeModelMatchAll(0.5, 0, 40 * Math.PI / 180, 0.75));
            AssertCopies(new[] { Copies[0] }, sm.m_x, sm.m_y, sm.m_angle, 0.3);

            // as FrmScannerCali limits the search to its ROI: only what lies in the image's domain is found
            HObject roi, reduced;
            HOperatorSet.GenRectangle1(out roi, 700, 250, 1000, 550);
            HOperatorSet.ReduceDomain(sm.m_Image, roi, out reduced);
            sm.m_Image = reduced;
            Assert.IsTrue(sm.ShapeModelMatchAll(0.5, 0, 2 * Math.PI, 0.75));
            AssertCopies(new[] { Copies[1] }, sm.m_x, sm.m_y, sm.m_angle, 0.3);
        }

        [Test]
        public void ScaledShapeModelFindsScaledCopies()
        {
            var copies = new[] { new[] { 400.0, 1100, 25, 1.15 }, new[] { 850.0, 400, -70, 0.85 } };
            var sm = ShapeTemplate();
            Assert.IsTrue(sm.CreateScaledShapeModel(10, 20, 5, 5));
            sm.m_Image = Photo(copies, true, 3);
            Assert.IsTrue(sm.ShapeScaledModelMatch(0.5, 0, 2 * Math.PI, 0.75));
            AssertCopies(copies, sm.m_x, sm.m_y, sm.m_angle, 0.5);
        }

        [Test]
        public void NccMatchFindsRotatedCopies()
        {
            var nm = new NCCMatch();
            nm.m_Image = TemplatePhoto();
            nm.SetModelRegion(TC, TR, 0, TW, TH);
            Assert.IsTrue(nm.CreateNCCModel());
            nm.m_Image = Photo(Copies, true, 4);
            Assert.IsTrue(nm.NCCModelMatch(0.7, 0, 2 * Math.PI));
            AssertCopies(Copies, nm.m_x, nm.m_y, nm.m_angle, 0.6);
            Assert.IsTrue(nm.m_score.All(s => s > 70 && s <= 100));
        }

        [Test]
        public void SearchWithoutThePatternFindsNothing()
        {
            var empty = Photo(new double[0][], true, 5);
            var sm = ShapeTemplate();
            Assert.IsTrue(sm.CreateShapeModel(10, 20, 5));
            sm.m_Image = empty;
            Assert.IsFalse(sm.ShapeModelMatchAll(0.5, 0, 2 * Math.PI, 0.75));
            var nm = ShapeTemplate();
            Assert.IsTrue(nm.CreateNCCModel(360));
            nm.m_Image = empty;
            Assert.IsFalse(nm.NCCModelMatchAll(0.7, 0, 2 * Math.PI));
        }

        [Test]
        public void ModelTravelsThroughFileAndSerialization()
        {
            var sm = ShapeTemplate();
            Assert.IsTrue(sm.CreateShapeModel(10, 20, 5));
            // as FrmMatchSetting saves and YMMemoryReceive reads it back (path without extension)
            string path = Path.Combine(dir, "Model00");
            Assert.IsTrue(sm.WriteShapeModel(path));
            Assert.Less(new FileInfo(path).Length, 200000, "the model keeps edge points, not the image");
            var read = new ShapeMatch();
            read.ReadShapeModel(path);
            // the ShapeMatch object itself, with its model handle, through the BinaryFormatter
            var ms = new MemoryStream();
            new BinaryFormatter().Serialize(ms, sm);
            ms.Position = 0;
            var copy = (ShapeMatch)new BinaryFormatter().Deserialize(ms);
            var scene = Photo(Copies, true, 8);
            foreach (var m in new[] { read, copy })
            {
                m.m_Image = scene;
                Assert.IsTrue(m.ShapeModelMatchAll(0.5, 0, 2 * Math.PI, 0.75));
                AssertCopies(Copies, m.m_x, m.m_y, m.m_angle, 0.3);
            }
            // a contrast the template does not have makes no model (FrmMain.MatchModels then retries lower)
            Assert.IsFalse(sm.CreateShapeModel(240, 250, 5));
            Assert.IsNull(sm.hv_ModelId);
        }

        [Test]
        public void ComponentMatchToolFindsTheComponentAndSavesIt()
        {
            var tool = new ComponentMatchTool { m_Image = TemplatePhoto(), m_AngleStart = 0, m_AngleExtend = 360 };
            Assert.IsTrue(tool.SetComModelRegion(TC, TR, 0, TW, TH));
            Assert.IsTrue(tool.CreateComponentModel(1, 10, 20, 5, 5));
            // the search of the training image finds the component where it was cut
            HTuple area, row, col;
            HOperatorSet.AreaCenter(tool.ho_FoundComponents, out area, out row, out col);
            Assert.AreEqual(1, area.Length);
            Assert.AreEqual(TR, row.D, 1.0);
            Assert.AreEqual(TC, col.D, 1.0);

            string path = Path.Combine(dir, "comp.cbm");
            Assert.IsTrue(tool.WriteComponentModel(path));
            var read = new ComponentMatchTool();
            Assert.IsTrue(read.ReadComponentModel(path));
            read.m_Image = Photo(Copies, true, 9);
            Assert.IsTrue(read.ComponentModelMatch());
            HOperatorSet.AreaCenter(read.ho_FoundComponents, out area, out row, out col);
            Assert.AreEqual(Copies.Length, area.Length);
            foreach (var q in Copies)
                Assert.IsTrue(Enumerable.Range(0, area.Length).Any(i => Math.Abs(row[i].D - q[0]) < 1.5 && Math.Abs(col[i].D - q[1]) < 1.5 && Math.Abs(area[i].D - area[0].D) < 0.05 * area[0].D),
                    "component region at " + q[0] + "," + q[1]);
            var two = new ComponentMatchTool { m_Image = TemplatePhoto() };
            two.SetComModelRegion(TC, TR, 0, TW, TH);
            Assert.IsFalse(two.CreateComponentModel(2, 10, 20, 5, 5), "two components' levels for one region");
        }

        [Test]
        public void LeftRightAngleMatchWithSecondPositionCheckFindsEveryCopy()
        {
            // as FrmMatchSetting builds them: model 1 finds the part, model 0 (the triangle, left) and
            // model 2 (the disc and strip, right) are checked near it; the outline is a box round the part
            var tpl = TemplatePhoto();
            Func<double, double, double, double, ShapeMatch> model = (x, y, w, h) =>
            {
                var sm = new ShapeMatch { m_Image = tpl };
                sm.SetModelRegion(x, y, 0, w, h);
                Assert.IsTrue(sm.CreateShapeModel(10, 20, 5));
                return sm;
            };
            var models = new[] { model(TC - 30, TR + 27, 76, 46), model(TC, TR, TW, TH), model(TC + 38, TR - 7, 52, 80) };
            var param = new SerialModelParamIn
            {
                MatchType = 1, FTCount = 3, MatchScore = 50, MatchAngle = 360, Greediness = 0.75, MatchAngle2 = 360,
                CounterPointsX = new[] { TC - 65, TC + 65, TC + 65, TC - 65 }, CounterPointsY = new[] { TR - 45, TR - 45, TR + 50, TR + 50 },
                // the second check moves each outline onto the round dark blob (the disc) near it
                IsChekSecondPos = 1, SecondPosMinGray = 0, SecondPosMaxGray = 100,
            };
            int n = 0;
            double[] px = null, py = null;
            System.Collections.ArrayList scores;
            // a failure inside is shown in a message box and gives false
            bool ok = false;
            var boxes = CameraTests.AnswerMessageBoxes(() => ok = new ImageProcess().LRAndAngleModelMatch(param, models, Photo(Copies, false, 10), 0, out n, out px, out py, out scores));
            Assert.IsTrue(ok, "match; " + string.Join("/", boxes));
            Assert.AreEqual(Copies.Length, n, "matches");
            Assert.AreEqual(4 * Copies.Length, px.Length, "outline points");
            foreach (var q in Copies)
                Assert.AreEqual(1, Enumerable.Range(0, n).Count(k => Math.Abs(px.Skip(4 * k).Take(4).Average() - q[1]) + Math.Abs(py.Skip(4 * k).Take(4).Average() - q[0]) < 90),
                    "outline at copy " + q[0] + "," + q[1]);
        }
    }
}
