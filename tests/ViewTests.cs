using System;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HalconDotNet;
using InteractiveROI;
using LargeFormatVisionProject;
using NUnit.Framework;
using RenveBex;
using ShapeMatchTool;

namespace Tests
{
    /// <summary>
    /// The forms that read ROI geometry, with the ROIs placed and dragged by mouse events on their
    /// view as a user would; each checks what the form computes from that geometry.
    /// </summary>
    public class ViewTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
        static void Set(object o, string name, object v) { o.GetType().GetField(name, Any).SetValue(o, v); }
        static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }

        static void Mouse(Control c, string what, MouseButtons b, int x, int y)
        {
            typeof(Control).GetMethod(what, Any).Invoke(c, new object[] { new MouseEventArgs(b, what == "OnMouseMove" ? 0 : 1, x, y, 0) });
        }

        static void Click(Control c, int x, int y)
        {
            Mouse(c, "OnMouseDown", MouseButtons.Left, x, y);
            Mouse(c, "OnMouseUp", MouseButtons.Left, x, y);
        }

        static void Drag(Control c, int x0, int y0, int x1, int y1)
        {
            Mouse(c, "OnMouseDown", MouseButtons.Left, x0, y0);
            Mouse(c, "OnMouseMove", MouseButtons.Left, (x0 + x1) / 2, (y0 + y1) / 2);
            Mouse(c, "OnMouseMove", MouseButtons.Left, x1, y1);
            Mouse(c, "OnMouseUp", MouseButtons.Left, x1, y1);
        }

        string dir;

        [SetUp]
        public void MakeDir()
        {
            dir = Path.Combine(Path.GetTempPath(), "ViewTests_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
        }

        [TearDown]
        public void RemoveDir()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        static string SaveBmp(string dir, int w, int h, Action<Graphics> draw)
        {
            string file = dir + "image.bmp";
            using (var b = new Bitmap(w, h, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(b)) { g.Clear(Color.White); draw(g); }
                b.Save(file, ImageFormat.Bmp);
            }
            return file;
        }

        /// <summary>Answers every modal dialog (name prompt, message box) with Cancel while it runs; keeps their texts.</summary>
        internal sealed class DialogCloser : IDisposable
        {
            readonly Timer timer = new Timer { Interval = 50 };
            public readonly List<string> Seen = new List<string>();
            public DialogCloser()
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        Seen.Add(f.GetType().Name + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                        f.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
            }
            public void Dispose() { timer.Dispose(); }
        }

        static void AssertCorners(double[] xs, double[] ys, double[,] expected, string what)
        {
            Assert.AreEqual(5, xs.Length, what);
            Assert.AreEqual(xs[0], xs[4], 1e-9, what + ": closed");
            Assert.AreEqual(ys[0], ys[4], 1e-9, what + ": closed");
            for (int k = 0; k < 4; k++)
            {
                bool found = false;
                for (int i = 0; i < 4; i++)
                    found |= Math.Abs(xs[i] - expected[k, 0]) < 2 && Math.Abs(ys[i] - expected[k, 1]) < 2;
                Assert.IsTrue(found, what + ": no corner near column " + expected[k, 0] + ", row " + expected[k, 1] + " in "
                    + string.Join("; ", Enumerable.Range(0, 4).Select(i => xs[i].ToString("F1") + "," + ys[i].ToString("F1"))));
            }
        }

        /// <summary>
        /// FrmLFormatMatch: the feature box, placed with a click and turned by its axis handle, and the
        /// drawing box become the template's corner polygons (FTPoints, CounterPoints) in CreateTemplate.
        /// </summary>
        [Test]
        public void LFormatMatchBoxesDrawnWithTheMouseGiveTheTemplateCorners()
        {
            // Twice the 1008x738 panel: the form shows it at half size, window (x, y) = image (2x, 2y).
            string file = SaveBmp(dir, 2016, 1476, g => g.FillRectangle(Brushes.Black, 500, 300, 300, 200));
            var config = new Configure(dir);
            var lang = new LanguageConfig(dir);
            IntPtr receiver = IntPtr.Zero;
            using (var frm = new FrmLFormatMatch(null, lang, ref config, null, null, null, ref receiver, IntPtr.Zero, dir))
            using (var closer = new DialogCloser())
            {
                var view = Get<HWindowControl>(frm, "viewPort1");
                // The view set-up of FrmLFormatMatch_Load (the rest of Load needs the host's shared memory).
                frm.viewController1 = new HWndCtrl(view);
                frm.roiController1 = new ROIController();
                frm.viewController1.useROIController(frm.roiController1);
                frm.viewController1.setViewState(10);
                // OpenFileDia's steps after the file dialog.
                HImage image = new HImage(file);
                Set(frm, "ho_Image", image);
                Call(frm, "setViewPortPartKeepZoom", 2016, 1476);
                frm.viewController1.addIconicVar(image);
                frm.viewController1.repaint();
                Assert.AreEqual(new Size(1008, 738), view.WindowSize);

                Call(frm, "DrawRegion_Click", Get<Button>(frm, "DrawRegion"), EventArgs.Empty);
                Click(view, 300, 200);              // feature box centred at row 400, column 600
                Drag(view, 350, 200, 330, 160);     // end of its length1 axis from column 700 to row 320, column 660
                Call(frm, "DrawRegion_Click", Get<Button>(frm, "DrawProcessRegion"), EventArgs.Empty);
                Click(view, 700, 500);              // drawing box centred at row 1000, column 1400, not turned

                Call(frm, "CreateTemplate_Click", frm, EventArgs.Empty);
                Assert.IsTrue(closer.Seen.Any(s => s.StartsWith("FrmModelName")), "the name prompt did not come: " + string.Join(" | ", closer.Seen));

                object par = Get<object>(frm, "SerialGenModelPar");
                Func<string, double[]> f = n => (double[])par.GetType().GetField(n).GetValue(par);
                // Feature box: half lengths 100 along (column 0.6, row -0.8) and 50 across.
                var feature = new double[4, 2];
                int k = 0;
                foreach (int s1 in new[] { -1, 1 })
                    foreach (int s2 in new[] { -1, 1 })
                    {
                        feature[k, 0] = 600 + s1 * 100 * 0.6 + s2 * 50 * 0.8;
                        feature[k++, 1] = 400 - s1 * 100 * 0.8 + s2 * 50 * 0.6;
                    }
                AssertCorners(f("FTPointsX"), f("FTPointsY"), feature, "feature box");
                AssertCorners(f("CounterPointsX"), f("CounterPointsY"),
                    new double[,] { { 1300, 950 }, { 1500, 950 }, { 1500, 1050 }, { 1300, 1050 } }, "drawing box");
            }
        }

        /// <summary>FrmCutLine: the cross placed with a click cuts the template that GetResult finds again, at the cross.</summary>
        [Test]
        public void CutLineCrossPlacedByClickGivesGetResultItsWindow()
        {
            // The size of the 856x601 panel: shown 1:1.
            string file = SaveBmp(dir, 856, 601, g =>
            {
                g.FillRectangle(Brushes.Black, 380, 230, 12, 60);     // an L with its corner near row 280, column 386
                g.FillRectangle(Brushes.Black, 380, 278, 50, 12);
                g.FillEllipse(Brushes.Black, 100, 400, 80, 80);
                g.FillRectangle(Brushes.Black, 650, 100, 90, 40);
            });
            var config = new Configure(dir);
            var lang = new LanguageConfig(dir);
            using (var closer = new DialogCloser())
            using (var frm = new FrmCutLine(lang, IntPtr.Zero, null, config, dir))
            {
                frm.Show();                        // Load: no Cali.param here, its message is answered
                Application.DoEvents();
                closer.Seen.Clear();
                var view = Get<HWindowControl>(frm, "viewPort1");
                // OpenFileDia's steps after the file dialog.
                frm.viewController1.clearList();
                HImage image = new HImage(file);
                Set(frm, "ho_Image", image);
                Call(frm, "setViewPortPartKeepZoom", 856, 601);
                frm.viewController1.addIconicVar(image);
                frm.viewController1.repaint();
                Assert.AreEqual(new Size(856, 601), view.WindowSize);

                Get<Button>(frm, "CreateTemplate").PerformClick();
                Click(view, 400, 260);
                Get<Button>(frm, "GetResult").PerformClick();
                Assert.IsEmpty(closer.Seen);
                Assert.AreEqual(400, double.Parse(Get<TextBox>(frm, "texXCor").Text), 1.0);
                Assert.AreEqual(260, double.Parse(Get<TextBox>(frm, "texYCor").Text), 1.0);
                frm.Close();
            }
        }

        /// <summary>
        /// FrmScannerCali: the template cross placed with a click finds every grid mark in BtnCorrection,
        /// each shown as a cross; Delete on the view removes the selected one.
        /// </summary>
        [Test]
        public void ScannerCaliTemplateCrossFindsTheGridMarks()
        {
            var marks = new List<Point>();
            // The size of the 989x751 panel: shown 1:1. A 3x3 grid of plus-shaped marks.
            string file = SaveBmp(dir, 989, 751, g =>
            {
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                    {
                        var p = new Point(200 + 290 * j, 130 + 240 * i);
                        marks.Add(p);
                        g.FillRectangle(Brushes.Black, p.X - 20, p.Y - 3, 41, 7);
                        g.FillRectangle(Brushes.Black, p.X - 3, p.Y - 20, 7, 41);
                    }
            });
            var config = new Configure(dir);
            var lang = new LanguageConfig(dir);
            using (var closer = new DialogCloser())
            using (var frm = new FrmScannerCali(ref config, ref lang, IntPtr.Zero, dir, IntPtr.Zero, null))
            {
                frm.Show();                        // Load: no camera here, its message is answered
                Application.DoEvents();
                closer.Seen.Clear();
                var view = Get<HWindowControl>(frm, "viewPort1");
                var rois = Get<ROIController>(frm, "roiController1");
                // OpenFileDia's steps after the file dialog.
                rois.ROIList.Clear();
                Get<HWndCtrl>(frm, "viewController1").clearList();
                HImage image = new HImage(file);
                Set(frm, "ho_Image", image);
                Call(frm, "setViewPortPartKeepZoom", 989, 751);
                Get<HWndCtrl>(frm, "viewController1").addIconicVar(image);
                Assert.AreEqual(new Size(989, 751), view.WindowSize);

                Call(frm, "CreateTemplate_Click", frm, EventArgs.Empty);
                Click(view, marks[4].X, marks[4].Y);
                Call(frm, "BtnCorrection_Click", frm, EventArgs.Empty);
                Assert.AreEqual(9, rois.ROIList.Count, string.Join(" | ", closer.Seen));
                foreach (Point m in marks)
                    Assert.IsTrue(rois.ROIList.Cast<ROICross>().Any(c => Math.Abs(c.midC - m.X) < 1.5 && Math.Abs(c.midR - m.Y) < 1.5),
                        "no cross at mark " + m);

                Click(view, marks[0].X + 3, marks[0].Y - 2);   // select a cross by its handle
                typeof(Control).GetMethod("OnKeyDown", Any).Invoke(view, new object[] { new KeyEventArgs(Keys.Delete) });
                Assert.AreEqual(8, rois.ROIList.Count);
                Assert.IsFalse(rois.ROIList.Cast<ROICross>().Any(c => Math.Abs(c.midC - marks[0].X) < 5 && Math.Abs(c.midR - marks[0].Y) < 5));
                frm.Close();
            }
        }

        /// <summary>
        /// FrmMatchSettingL opened, with the arguments FrmLFormatMatch's MatchSetting passes, on a left-right model
        /// (mode 2) whose second-position check and match region are on: showing the mode saves the model, and
        /// it must save them as stored, not the boxes' defaults.
        /// </summary>
        [Test]
        public void MatchSettingLKeepsTheSecondCheckOfALeftRightModel()
        {
            Directory.CreateDirectory(dir + "Template2");
            string file = SaveBmp(dir, 400, 300, g => { g.FillRectangle(Brushes.Black, 70, 110, 60, 60); g.FillRectangle(Brushes.Black, 270, 110, 60, 60); });
            var config = new Configure(dir);
            var lang = new LanguageConfig(dir);
            // Two square features (left, right) around the two squares; the first parameter set within the controls' ranges.
            var model = new SerialModelParamIn { MatchType = 1, MatchMode = 2, MatchAllNums = 1, ImageProcessMode = 1, Smooth = 1, Contrast = 1,
                OverlapWidth = 1, OverlapHeight = 1, LowCon = 35, HighCon = 60, MinL = 6, MatchScore = 60, MatchAngle = 180, Greediness = 0.5,
                FTCount = 2, FTPLength = new[] { 5, 5 }, FTPointsX = new double[] { 50, 150, 150, 50, 50, 250, 350, 350, 250, 250 },
                FTPointsY = new double[] { 90, 90, 190, 190, 90, 90, 90, 190, 190, 90 }, IsChekSecondPos = 1, M_IsMatchRegion = true };
            for (int i = 0; i < 3; i++) HOperatorSet.GenEmptyObj(out model.ho_ContoursAffinTrans[i]);
            var models = new ArrayList { model };
            var shapes = new[] { new ShapeMatch(), new ShapeMatch(), new ShapeMatch() };
            IntPtr receiver = IntPtr.Zero;
            Process helper = null;
            using (var closer = new DialogCloser())
            using (var frm = new FrmMatchSettingL(ref config, ref model, ref shapes, new HImage(file), new HObject(), new ArrayList { 0 }, ref models,
                null, null, null, ref receiver, ref helper, lang, dir))
            {
                frm.Show();
                Application.DoEvents();
                bool[] shown = { Get<RadioButton>(frm, "radioButton2").Checked, Get<CheckBox>(frm, "ChekSecondPos").Checked,
                    Get<CheckBox>(frm, "ChekMatchRegion").Checked };
                // Load's template rebuild on CreateTempThr is let finish: it ends with the right model placed and Match enabled.
                CalibrationFamilyTests.PumpUntil(() => model.ShapeModelX[1] != 0 && Get<Button>(frm, "Match").Enabled, 20);
                frm.Close();                       // saves again and ends Load's two threads
                Assert.AreEqual(new[] { true, true, true }, shown, "mode 2, second-position check, match region");
                Assert.AreEqual(1, model.IsChekSecondPos, "second-position check");
                Assert.IsTrue(model.M_IsMatchRegion, "match region");
                Assert.IsEmpty(closer.Seen);
            }
        }
    }
}
