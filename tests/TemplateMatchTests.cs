using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using InteractiveROI;
using LargeFormatVisionProject;
using NUnit.Framework;
using RenveBex;
using YMHost;

namespace Tests
{
    /// <summary>
    /// Templates and matching as the carving machine's host (stubs/Host) runs them: FrmMain in the host's window with
    /// the DSLR (type 0) or the two industrial cameras (type 3), whose photos are cards with copies of an "F" drawn at
    /// known places and angles; YMMemoryReceive / YMMemoryReceiveL started by FrmMain do the matching.
    /// Cali.param / Cali2.param describe a camera looking straight down, so FrmMain's plane image is the photo.
    /// Message boxes, the name prompt and file dialogs are answered through the real forms by a timer (Answerer).
    /// </summary>
    public class TemplateMatchTests
    {
        const int W = 800, H = 600;
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>The "F" around its centre, clockwise, in pixels.</summary>
        static readonly PointF[] F = { new PointF(-40, -60), new PointF(40, -60), new PointF(40, -35), new PointF(-15, -35), new PointF(-15, -10),
            new PointF(25, -10), new PointF(25, 15), new PointF(-15, 15), new PointF(-15, 60), new PointF(-40, 60) };
        /// <summary>Copies on the card: centre x, y and the angle in degrees, counter-clockwise; the first is the template.</summary>
        static readonly double[][] Copies = { new[] { 150.0, 150, 0 }, new[] { 400.0, 160, 30 }, new[] { 650.0, 170, 90 },
            new[] { 250.0, 430, 150 }, new[] { 580.0, 440, 60 } };

        readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
        readonly Dictionary<string, byte[]> kept = new Dictionary<string, byte[]>();
        string dir, savedCameraDir;
        Host host;
        Answerer answers;

        [SetUp]
        public void Prepare()
        {
            // FrmMain and its helpers keep these beside the program; they are put back afterwards.
            foreach (string sub in new[] { "Template", "Template2" })
                Directory.CreateDirectory(Path.Combine(bin, sub));
            var files = new[] { "Cali.param", "Cali2.param", "ImageDataFile", "ImageDataFile2", "ModelParam2.ymtpl", "Image1.jpg", "MatchImage.bmp",
                "SendImage.bmp", Path.Combine("Config", "ShapeMatchPara.ini") }
                .Concat(Directory.GetFiles(Path.Combine(bin, "Template")).Concat(Directory.GetFiles(Path.Combine(bin, "Template2"))).Select(f => f.Substring(bin.Length)));
            foreach (string name in files)
                kept[name] = File.Exists(Path.Combine(bin, name)) ? File.ReadAllBytes(Path.Combine(bin, name)) : null;
            dir = Path.Combine(Path.GetTempPath(), "TemplateMatchTests" + Guid.NewGuid().ToString("N"));
            foreach (string camera in new[] { "Canon", "Camera1", "Camera2" })
                Directory.CreateDirectory(Path.Combine(dir, camera));
            savedCameraDir = Environment.GetEnvironmentVariable("CAMERA_IMAGE_DIR");
            Environment.SetEnvironmentVariable("CAMERA_IMAGE_DIR", dir);
            File.WriteAllLines(Path.Combine(bin, "Cali.param"), Cali(W, H, 0.1));
            string ini = bin + "Config\\ShapeMatchPara.ini";
            File.Delete(Path.Combine(bin, "Config", "ShapeMatchPara.ini"));
            // the plane image is the photo, unturned; the second-position check (a bright blob near each find) is off
            foreach (string kv in new[] { "Calibration:C_areaWidth=80", "Calibration:C_areaHeight=60", "Calibration:C_Coordinate=1",
                "Other:O_CameraType=0", "Match:M_IsChekSecondPos=0" })
            {
                string[] p = kv.Split(':', '=');
                C_APILib.WriteIni(p[0], p[1], p[2], ini);
            }
            answers = new Answerer();
        }

        [TearDown]
        public void PutBack()
        {
            CloseHost();
            answers.Dispose();
            foreach (string sub in new[] { "Template", "Template2" })
                foreach (string f in Directory.GetFiles(Path.Combine(bin, sub)))
                    File.Delete(f);
            foreach (var k in kept)
                if (k.Value != null) File.WriteAllBytes(Path.Combine(bin, k.Key), k.Value);
                else File.Delete(Path.Combine(bin, k.Key));
            Environment.SetEnvironmentVariable("CAMERA_IMAGE_DIR", savedCameraDir);
            Directory.Delete(dir, true);
        }

        /// <summary>Closes the host, which ends FrmMain's helpers, and lets the cameras go.</summary>
        void CloseHost()
        {
            if (host != null && !host.IsDisposed)
            {
                Process[] helpers = { Field<Process>("MemoryReceive"), Field<Process>("MemoryReceiveL") };
                host.Close();
                foreach (Process p in helpers)
                    if (p != null) p.WaitForExit(5000);
                if (Field<CameraControl>("mCamComtrol").MVSCamera1 != null)
                {
                    Field<CameraControl>("mCamComtrol").MVSCamera1.CameraRelease();
                    Field<CameraControl>("mCamComtrol").MVSCamera2.CameraRelease();
                }
                host.Dispose();
            }
        }

        /// <summary>A camera straight above the plane: 14 camera values, the pose with the world origin at pixel 0,0, scaleX, scaleY.</summary>
        static string[] Cali(int w, int h, double mmPerPixel)
        {
            double sx = 5e-6, f = 0.016, z = mmPerPixel / 1000 * f / sx;
            double[] v = { f, 0, 0, 0, 0, 0, 0, 0, sx, sx, w / 2, h / 2, w, h, -w / 2 * mmPerPixel / 1000, -h / 2 * mmPerPixel / 1000, z, 0, 0, 0, 0, mmPerPixel, mmPerPixel };
            return v.Select(d => d.ToString("R", Inv)).ToArray();
        }

        /// <summary>A grey card with the given shapes (centre x, y, angle) and a ring and a bar that match nothing.</summary>
        static void Card(string file, int w, int h, PointF[] shape, params double[][] copies)
        {
            using (var b = new Bitmap(w, h, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.FromArgb(210, 210, 210));
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    using (var dark = new SolidBrush(Color.FromArgb(30, 30, 30)))
                    {
                        g.DrawEllipse(new Pen(dark, 12), w - 120, h - 110, 70, 70);
                        g.FillRectangle(dark, 30, h - 40, 200, 14);
                        foreach (double[] c in copies)
                        {
                            g.ResetTransform();
                            g.TranslateTransform((float)c[0], (float)c[1]);
                            g.RotateTransform((float)-c[2]);
                            g.FillPolygon(dark, shape);
                        }
                    }
                }
                b.Save(file, ImageFormat.Png);
            }
        }

        /// <summary>Where the point (x, y) of the template copy lies on the copy c.</summary>
        static double[] OnCopy(double x, double y, double[] template, double[] c)
        {
            double a = c[2] * Math.PI / 180, dx = x - template[0], dy = y - template[1];
            return new[] { c[0] + Math.Cos(a) * dx + Math.Sin(a) * dy, c[1] - Math.Sin(a) * dx + Math.Cos(a) * dy };
        }

        T Field<T>(string name) { return (T)typeof(FrmMain).GetField(name, Any).GetValue(host.Vision); }
        static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

        List<string> Output() { lock (host.Output) return host.Output.ToList(); }
        int Count(string prefix) { return Output().Count(l => l.StartsWith(prefix)); }

        /// <summary>Runs the window loop until the condition holds.</summary>
        void Pump(Func<bool> done, int seconds, string what)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                    Assert.Fail("timed out waiting for " + what + "\nhost: " + string.Join(" | ", Output()) + "\nboxes: " + string.Join(" | ", answers.Seen));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs the window loop until the host has got a message line starting with prefix after the first 'before' of them.</summary>
        string Await(string prefix, int before, int seconds = 40)
        {
            Pump(() => Count(prefix) > before, seconds, prefix);
            return Output().Where(l => l.StartsWith(prefix)).ElementAt(before);
        }

        /// <summary>Answers, from a timer on the test's thread, the forms FrmMain opens on any thread: message boxes
        /// with their first button, the name prompt with Name, file dialogs with File; then, while none of them is
        /// open, runs Steps one by one, each until it returns true.</summary>
        sealed class Answerer : IDisposable
        {
            readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            /// <summary>The forms answered and when; a file dialog still open a second later is answered again.</summary>
            readonly Dictionary<Form, DateTime> answered = new Dictionary<Form, DateTime>();
            bool stepping;
            public readonly List<string> Seen = new List<string>();
            public readonly List<Func<bool>> Steps = new List<Func<bool>>();
            public string Name = "F1", File;
            /// <summary>When the steps are not done by then, every modal form is closed and the steps dropped.</summary>
            public DateTime Until = DateTime.MaxValue;

            public Answerer()
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        bool fileDialog = f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm";
                        Button focused;
                        lock (pressing)
                            if (pressing.TryGetValue(f, out focused)) pressing.Remove(f);
                        if (focused != null)
                        {
                            if (f.Visible) f.BeginInvoke((Action)focused.PerformClick);
                            answered[f] = DateTime.Now;
                            continue;
                        }
                        if (!f.Visible || answered.ContainsKey(f) && (!fileDialog || answered[f] > DateTime.Now.AddSeconds(-1))) continue;
                        if (f is FrmMsg)
                        {
                            Seen.Add(f.Controls.OfType<Label>().First().Text);
                            Click(f, () => (Button)f.AcceptButton);
                        }
                        else if (f is FrmModelName)
                            Click(f, () => { ((FrmModelName)f).textBox1.Text = Name; return (Button)f.AcceptButton; });
                        else if (fileDialog)
                        {
                            string file = File;
                            Click(f, () =>
                            {
                                int top = f.Controls.OfType<Label>().First(l => l.Text == "File name:").Top;
                                f.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => Math.Abs(c.Top - top)).First().Text = file;
                                return f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open");
                            });
                        }
                        else continue;
                        answered[f] = DateTime.Now;
                    }
                    if (Steps.Count > 0 && DateTime.Now > Until)
                    {
                        Seen.Add("steps timed out: " + Steps.Count + " left");
                        Steps.Clear();
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.BeginInvoke((Action)f.Close);
                    }
                    // a step may open a modal form, whose loop must still run this timer: the step runs after the tick
                    if (stepping || Steps.Count == 0 || Application.OpenForms.Cast<Form>().Any(f => answered.ContainsKey(f) && f.Visible)) return;
                    stepping = true;
                    SynchronizationContext.Current.Post(_ =>
                    {
                        try { if (Steps.Count > 0 && Steps[0]()) Steps.RemoveAt(0); }
                        finally { stepping = false; }
                    }, null);
                };
                timer.Start();
            }

            /// <summary>The forms filled whose button has the focus; it is clicked on the next tick.</summary>
            readonly Dictionary<Form, Button> pressing = new Dictionary<Form, Button>();

            /// <summary>
            /// Fills the form and gives its button the focus on the form's own thread; the next tick clicks it. Mono keeps
            /// one caret for all its UI threads: the caret goes with the focus while the form stands, and not while a form
            /// closing on another thread uncovers this thread's windows, whose painting uses the caret.
            /// </summary>
            void Click(Form f, Func<Button> fill)
            {
                f.BeginInvoke((Action)(() =>
                {
                    Button button = fill();
                    button.Focus();
                    lock (pressing) pressing[f] = button;
                }));
            }

            public void Dispose() { timer.Dispose(); }
        }

        /// <summary>Starts the host with FrmMain; its answer to CreateTemplate's request is the contour file: the carving
        /// contour is the template copy's outline, its one feature the box around it, with three bytes of tplExc.</summary>
        void StartHost(int cameraType)
        {
            string contour = Path.Combine(dir, "contour.txt");
            double[] t = Copies[0];
            File.WriteAllLines(contour, F.Select(p => FormattableString.Invariant($"carve {t[0] + p.X} {t[1] + p.Y} 1"))
                .Concat(new[] { FormattableString.Invariant($"feature {t[0] - 70} {t[1] - 90} {t[0] + 70} {t[1] - 90} {t[0] + 70} {t[1] + 90} {t[0] - 70} {t[1] + 90}"),
                    "tplExc 0A 0B 0C" }));
            host = new Host(cameraType, 0, contour, null);
            host.Show();
            Pump(() => Count("InitFrmMainDlg") > 0, 30, "InitFrmMainDlg");
        }

        /// <summary>Photo, then the CreateTemplate button: the name prompt, the host's drawing, the models.</summary>
        void CreateTemplate()
        {
            int photos = Count("1226 455 ");
            host.Vision.TakePicture();
            Await("1226 455 ", photos);
            int created = Count("SetTemplateParam: True");
            host.Vision.CreateTemplate.PerformClick();
            Pump(() => Count("SetTemplateParam: True") > created && Field<ArrayList>("ModelMatchArray").Count > 0, 20, "the template");
        }

        /// <summary>DoMatch (which takes its photo); the number the host is told, or -1.</summary>
        int DoMatch()
        {
            int done = Count("1226 457 "), failed = Count("1225 559 -1");
            host.Vision.DoMatch();
            Pump(() => Count("1226 457 ") > done || Count("1225 559 -1") > failed, 60, "the match");
            return Count("1225 559 -1") > failed ? -1 : int.Parse(Output().Where(l => l.StartsWith("1226 457 ")).ElementAt(done).Split(' ')[2]);
        }

        /// <summary>GetMatchResult 1..n: each result is the carving contour moved onto a different copy.</summary>
        void AssertResultsOnCopies(int n)
        {
            var found = new List<int>();
            for (int i = 1; i <= n; i++)
            {
                double[] x, y; int[] p; int len, sub, score, excLen; IntPtr exc;
                Assert.AreEqual(0, host.Vision.GetMatchResult(i, out x, out y, out p, out len, out sub, out score, out exc, out excLen), "result " + i);
                Assert.AreEqual(F.Length, len);
                Assert.AreEqual(1, sub);
                Assert.Greater(score, 80);
                var bytes = new byte[excLen];
                Marshal.Copy(exc, bytes, 0, excLen);
                CollectionAssert.AreEqual(new byte[] { 10, 11, 12 }, bytes);
                int copy = Enumerable.Range(0, Copies.Length).OrderBy(k => Math.Abs(x[0] - OnCopy(Copies[0][0] + F[0].X, Copies[0][1] + F[0].Y, Copies[0], Copies[k])[0])
                    + Math.Abs(y[0] - OnCopy(Copies[0][0] + F[0].X, Copies[0][1] + F[0].Y, Copies[0], Copies[k])[1])).First();
                for (int j = 0; j < len; j++)
                {
                    double[] want = OnCopy(Copies[0][0] + F[j].X, Copies[0][1] + F[j].Y, Copies[0], Copies[copy]);
                    Assert.AreEqual(want[0], x[j], 1.5, "result " + i + " point " + j + " x (copy " + copy + ")");
                    Assert.AreEqual(want[1], y[j], 1.5, "result " + i + " point " + j + " y (copy " + copy + ")");
                }
                found.Add(copy);
            }
            CollectionAssert.AreEquivalent(Enumerable.Range(0, n), found);
        }

        void Photos(params string[] cards)
        {
            for (int i = 0; i < cards.Length; i++)
                if (cards[i] == "copies") Card(Path.Combine(dir, "Canon", i + ".png"), W, H, F, Copies);
                else Card(Path.Combine(dir, "Canon", i + ".png"), W, H, F);
        }

        [Test]
        public void CreatedTemplateIsMatchedByYMMemoryReceiveOnEveryCopy()
        {
            Photos("copies", "copies");
            StartHost(0);
            CreateTemplate();
            // the template's model, written for YMMemoryReceive, and its tile shows the model over the photo
            Assert.IsTrue(File.Exists(Path.Combine(bin, "Template", "Model00")));
            Assert.AreEqual("1-F1", Field<Label>("labN1").Text);

            Assert.AreEqual(Copies.Length, DoMatch());
            AssertResultsOnCopies(Copies.Length);
            double[] x, y; int[] p; int len, sub, score, excLen; IntPtr exc;
            Assert.AreEqual(-1, host.Vision.GetMatchResult(Copies.Length + 1, out x, out y, out p, out len, out sub, out score, out exc, out excLen));
            short[] numSer, each; int count, eachCount;
            host.Vision.GetMatchNumbers(out numSer, out count, out each, out eachCount);
            CollectionAssert.AreEqual(new short[] { 1 }, numSer);
            CollectionAssert.AreEqual(new short[] { (short)Copies.Length }, each);
            CollectionAssert.IsEmpty(answers.Seen);
        }

        [Test]
        public void MatchWithoutThePatternReportsNoMatchAndWithoutTemplatesSaysSo()
        {
            Photos("copies", "blank");
            StartHost(0);
            host.Vision.DoMatch();
            Application.DoEvents();
            CollectionAssert.AreEqual(new[] { Field<LanguageConfig>("MyLangConfig").FMain__NoTem }, answers.Seen);

            CreateTemplate();
            Assert.AreEqual(-1, DoMatch());
            Assert.AreEqual(0, Count("1226 457 "));
            double[] x, y; int[] p; int len, sub, score, excLen; IntPtr exc;
            Assert.AreEqual(-1, host.Vision.GetMatchResult(1, out x, out y, out p, out len, out sub, out score, out exc, out excLen));
        }

        [Test]
        public void TemplatesSavedToYmtplAreLoadedBackAfterClearingAndMatchAgain()
        {
            Photos("copies", "copies");
            StartHost(0);
            Field<Configure>("MConfig").M_MinL2 = 9;   // the second stage's minimum length differs from the first's
            CreateTemplate();
            string file = Path.Combine(dir, "saved.ymtpl");
            host.Vision.SaveDomainPath = file;
            host.Vision.SaveTemplate.PerformClick();
            Pump(() => !Field<Thread>("SaveTemp").IsAlive, 20, "the save");
            Assert.IsTrue(File.Exists(file));

            int cleared = Count("1226 478 ");
            host.Vision.ClearTemplate.PerformClick();
            Await("1226 478 ", cleared);
            Assert.AreEqual(0, Field<ArrayList>("ModelParamArray").Count);

            int loaded = Count("1226 461 ");
            host.Vision.LoadTemplate.PerformClick();
            Await("1226 461 ", loaded);
            Pump(() => !Field<Thread>("LoadTemp").IsAlive, 20, "the load");
            Assert.AreEqual("F1", ((SerialModelParamIn)Field<ArrayList>("ModelParamArray")[0]).ModelName);
            Assert.AreEqual(9, ((SerialModelParamIn)Field<ArrayList>("ModelParamArray")[0]).MinL2);
            Assert.AreEqual(Copies.Length, DoMatch());
            AssertResultsOnCopies(Copies.Length);
            Assert.AreEqual(1, answers.Seen.Count, string.Join(" | ", answers.Seen));   // "clear all templates?" answered OK
        }

        /// <summary>Runs a host call on a thread of its own, as the host does, while the window loop runs.</summary>
        T FromHost<T>(Func<T> call)
        {
            T result = default(T);
            var thread = new Thread(() => result = call());
            thread.Start();
            Pump(() => !thread.IsAlive, 60, "the host call");
            return result;
        }

        [Test]
        public void TemplatesPassedThroughTheHostLinkMatchAndKeepTheirCaptureSettings()
        {
            Photos("copies", "copies");
            StartHost(0);
            CreateTemplate();
            var first = (SerialModelParamIn)Field<ArrayList>("ModelParamArray")[0];
            // asked twice, as the host does: the length, then the bytes into its buffer
            int n = FromHost(() => host.Vision.SaveSmcLinkTemplate(IntPtr.Zero));
            Assert.Greater(n, 0);
            IntPtr buffer = Marshal.AllocHGlobal(n);
            try
            {
                FromHost(() => host.Vision.SaveSmcLinkTemplate(buffer));
                FromHost(() => host.Vision.ImportSmcLinkTemplate(buffer, n));
                FromHost(() => host.Vision.ImportSmcLinkTemplate(buffer, n));
            }
            finally { Marshal.FreeHGlobal(buffer); }
            Assert.AreEqual(3, Field<ArrayList>("ModelParamArray").Count);

            // the imported template's tile, enlarged, sets the camera controls to the settings it was made with
            Field<ComboBox>("ComLight").SelectedIndex = 0;
            typeof(FrmMain).GetMethod("激活ToolStripMenuItem2_Click", Any).Invoke(host.Vision, new object[] { Field<ToolStripMenuItem>("激活ToolStripMenuItem2"), EventArgs.Empty });
            Assert.AreEqual(first.CamLight, Field<ComboBox>("ComLight").SelectedItem);
            typeof(FrmMain).GetMethod("激活ToolStripMenuItem2_Click", Any).Invoke(host.Vision, new object[] { Field<ToolStripMenuItem>("返回预览toolStripMenuItem2"), EventArgs.Empty });

            Assert.AreEqual(3 * Copies.Length, DoMatch());
            short[] numSer, each; int count, eachCount;
            host.Vision.GetMatchNumbers(out numSer, out count, out each, out eachCount);
            CollectionAssert.AreEqual(new short[] { (short)Copies.Length, (short)Copies.Length, (short)Copies.Length }, each);
            // with three templates the fourth tile is empty, and its delete does nothing
            typeof(FrmMain).GetMethod("激活ToolStripMenuItem4_Click", Any).Invoke(host.Vision, new object[] { Field<ToolStripMenuItem>("删除ToolStripMenuItem4"), EventArgs.Empty });
            Assert.AreEqual(3, Field<ArrayList>("ModelParamArray").Count);
            CollectionAssert.IsEmpty(answers.Seen);

            // bytes that name a type from outside the program and HALCON are refused before an object of it is made
            byte[] foreign;
            using (var ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, new ArrayList { new NotATemplate() });
                foreign = ms.ToArray();
            }
            buffer = Marshal.AllocHGlobal(foreign.Length);
            try
            {
                Marshal.Copy(foreign, 0, buffer, foreign.Length);
                FromHost(() => host.Vision.ImportSmcLinkTemplate(buffer, foreign.Length));
            }
            finally { Marshal.FreeHGlobal(buffer); }
            Assert.IsFalse(NotATemplate.Made);
        }

        [Serializable]
        sealed class NotATemplate
        {
            public static bool Made;
            [OnDeserialized]
            void Deserialized(StreamingContext context) { Made = true; }
        }

        /// <summary>Opens FrmVLibManage with its button and clicks, in its modal loop, Save or Import (the file dialog answered
        /// with file) and then, for Import, Apply on the imported entry; closes it when done.</summary>
        void VisionLibrary(string file, bool import)
        {
            answers.File = file;
            FrmVLibManage lib = null;
            int listed = 0, seen = 0;
            answers.Until = DateTime.Now.AddSeconds(60);
            answers.Steps.Add(() =>
            {
                lib = Application.OpenForms.OfType<FrmVLibManage>().FirstOrDefault(f => f.Visible);
                if (lib == null) return false;
                listed = Get<ListBox>(lib, "listBoxLib").Items.Count;
                seen = answers.Seen.Count;
                Get<Button>(lib, import ? "btnImportVLib" : "btnSaveVLib").PerformClick();
                return true;
            });
            answers.Steps.Add(() =>
            {
                if (Get<ListBox>(lib, "listBoxLib").Items.Count == listed || !import && answers.Seen.Count == seen) return false;
                if (!import) lib.Close();
                else
                {
                    Get<ListBox>(lib, "listBoxLib").SelectedIndex = listed;
                    Get<Button>(lib, "btnApply").PerformClick();
                }
                return true;
            });
            if (import)
                answers.Steps.Add(() =>
                {
                    Thread load = Field<Thread>("LoadLibTemp");
                    if (load == null || load.IsAlive || answers.Seen.Count == seen) return false;
                    lib.Close();
                    return true;
                });
            host.Vision.btnVLib.PerformClick();
            CollectionAssert.IsEmpty(answers.Steps, string.Join(" | ", answers.Seen));
        }

        [Test]
        public void VisionLibrarySavedToVlibIsImportedAndAppliedWithItsTemplatesAndSettings()
        {
            Photos("copies", "copies");
            StartHost(0);
            CreateTemplate();
            Configure config = Field<Configure>("MConfig");
            config.M_MatchScore = 77;
            string file = Path.Combine(dir, "lib.vlib");
            VisionLibrary(file, false);
            Assert.IsTrue(File.Exists(file));

            config.M_MatchScore = 50;
            host.Vision.ClearTemplate.PerformClick();
            Assert.AreEqual(0, Field<ArrayList>("ModelParamArray").Count);
            VisionLibrary(file, true);

            var texts = Field<LanguageConfig>("MyLangConfig");
            CollectionAssert.AreEqual(new[] { texts.FVlib_SaveFileSucceed, texts.FMain_IsClearAllTem, texts.FVlib_ApplyFileSucceed }, answers.Seen);
            Assert.AreEqual(77, config.M_MatchScore);
            Assert.AreEqual(1, Field<ArrayList>("ModelParamArray").Count);
            Assert.AreEqual(Copies.Length, DoMatch());
            AssertResultsOnCopies(Copies.Length);
        }

        static void Mouse(Control c, string what, int x, int y)
        {
            typeof(Control).GetMethod(what, Any).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, what == "OnMouseMove" ? 0 : 1, x, y, 0) });
        }

        /// <summary>Window point of the image point (row, col) in a view showing the whole image.</summary>
        static Point At(HalconDotNet.HWindowControl view, double row, double col)
        {
            Rectangle part = view.ImagePart;
            return new Point((int)Math.Round((col + 0.5 - part.X) * view.WindowSize.Width / part.Width),
                (int)Math.Round((row + 0.5 - part.Y) * view.WindowSize.Height / part.Height));
        }

        [Test]
        public void LargeFormatTemplateIsMatchedThroughYMMemoryReceiveL()
        {
            // The second industrial camera's photos, 1600 x 1000 at 0.5 mm a pixel, with copies of the "F"; FrmLFormatMatch
            // and FrmMain's AutoCapMatchL both see them mirrored left to right, AutoCapMatchL in the columns up to 900.
            const int W2 = 1600, H2 = 1000;
            PointF[] t = F;
            double[][] copies = { new[] { 900.0, 250, 0 }, new[] { 1250.0, 300, 40 }, new[] { 1400.0, 700, 120 }, new[] { 950.0, 720, 250 } };
            for (int i = 0; i < 2; i++) Card(Path.Combine(dir, "Camera2", i + ".png"), W2, H2, t, copies);
            File.WriteAllLines(Path.Combine(bin, "Cali2.param"), Cali(W2, H2, 0.5));
            File.Delete(Path.Combine(bin, "ModelParam2.ymtpl"));
            string ini = bin + "Config\\ShapeMatchPara.ini";
            C_APILib.WriteIni("Other", "O_CameraType", "3", ini);
            C_APILib.WriteIni("Match", "M_MatchAngle", "360", ini);
            C_APILib.WriteIni("Match", "M_MatchScore", "70", ini);
            StartHost(3);
            Assert.IsNotNull(Field<Process>("MemoryReceiveL"), "YMMemoryReceiveL started");

            FrmLFormatMatch form = null;
            HalconDotNet.HWindowControl view = null;
            double[] mirrored = { W2 - 1 - copies[0][0], copies[0][1] };
            answers.Until = DateTime.Now.AddSeconds(90);
            answers.Steps.Add(() =>
            {
                form = Application.OpenForms.OfType<FrmLFormatMatch>().FirstOrDefault(f => f.Visible);
                if (form == null) return false;
                view = Get<HalconDotNet.HWindowControl>(form, "viewPort1");
                Get<Button>(form, "CamSnap").PerformClick();
                // the feature box over the first copy, widened to 260 x 150 by its corner; the drawing box 200 x 100 there
                Get<Button>(form, "DrawRegion").PerformClick();
                Point c = At(view, mirrored[1], mirrored[0]), corner = At(view, mirrored[1] + 50, mirrored[0] + 100), to = At(view, mirrored[1] + 75, mirrored[0] + 130);
                Mouse(view, "OnMouseDown", c.X, c.Y);
                Mouse(view, "OnMouseUp", c.X, c.Y);
                Mouse(view, "OnMouseDown", corner.X, corner.Y);
                Mouse(view, "OnMouseMove", to.X, to.Y);
                Mouse(view, "OnMouseUp", to.X, to.Y);
                Get<Button>(form, "DrawProcessRegion").PerformClick();
                Mouse(view, "OnMouseDown", c.X, c.Y);
                Mouse(view, "OnMouseUp", c.X, c.Y);
                Get<Button>(form, "CreateTemplate").PerformClick();
                Get<Button>(form, "Match").PerformClick();
                return true;
            });
            ArrayList px = null, py = null;
            answers.Steps.Add(() =>
            {
                px = Get<ArrayList>(form, "AllMatchCounsPX");
                py = Get<ArrayList>(form, "AllMatchCounsPY");
                string shown = Get<Label>(form, "labResultDis").Text;
                // the count is shown by the match loop just after the flag is cleared
                if (Get<bool>(form, "IsMatchStart") || px.Count == 0 || shown == "" || shown == Field<LanguageConfig>("MyLangConfig").FMatchSet_MatchNum + "0") return false;
                form.Close();
                return true;
            });
            Get<Button>(host.Vision, "LFrageMatch").PerformClick();
            CollectionAssert.IsEmpty(answers.Steps, string.Join(" | ", answers.Seen));
            Assert.AreEqual(Field<LanguageConfig>("MyLangConfig").FMatchSet_MatchNum + copies.Length, Get<Label>(form, "labResultDis").Text);
            Assert.IsTrue(File.Exists(Path.Combine(bin, "Template2", "ModelParam.ymtpl")));

            // the drawing box moved onto each copy, as FrmLFormatMatch shows them: mirrored, turned the other way
            var box = Get<ROIRectangle2>(form, "RectRegion2");
            double[] t0 = { W2 - 1 - copies[0][0], copies[0][1], 0 };
            Action<List<double[]>, List<double[]>, string> onEveryCopy = (xs, ys, what) =>
            {
                var found = new List<int>();
                for (int i = 0; i < xs.Count; i++)
                {
                    double[] x = xs[i], y = ys[i];
                    Assert.AreEqual(5, x.Length);
                    int k = Enumerable.Range(0, copies.Length).OrderBy(j => Math.Abs(x.Average() - (W2 - 1 - copies[j][0])) + Math.Abs(y.Average() - copies[j][1])).First();
                    double[] tk = { W2 - 1 - copies[k][0], copies[k][1], -copies[k][2] };
                    foreach (var d in new[] { new[] { -1, -1 }, new[] { 1, -1 }, new[] { 1, 1 }, new[] { -1, 1 } })
                    {
                        double[] want = OnCopy(box.midC + d[0] * box.length1, box.midR + d[1] * box.length2, t0, tk);
                        Assert.IsTrue(Enumerable.Range(0, 4).Any(j => Math.Abs(x[j] - want[0]) < 2 && Math.Abs(y[j] - want[1]) < 2),
                            what + ", copy " + k + ": no corner near " + want[0] + ", " + want[1]);
                    }
                    found.Add(k);
                }
                CollectionAssert.AreEquivalent(Enumerable.Range(0, copies.Length), found, what);
            };
            onEveryCopy(px.Cast<double[]>().ToList(), py.Cast<double[]>().ToList(), "FrmLFormatMatch");

            // a new start, the form not opened: AutoCapMatchL finds the copies with the templates on disk, and
            // GetMatchResultL gives the drawing box on each (5 points in mm); a card without the "F" gives 0
            CloseHost();
            StartHost(3);
            host.Vision.AutoCapMatchL();
            Assert.AreEqual("1226 481 " + copies.Length * 5, Await("1226 481 ", 0, 60));
            double[] mx, my; int n;
            host.Vision.GetMatchResultL(out mx, out my, out n);
            Func<double[], List<double[]>> pixels = mm => Enumerable.Range(0, mm.Length / 5).Select(i => mm.Skip(i * 5).Take(5).Select(v => v / 0.5).ToArray()).ToList();
            onEveryCopy(pixels(mx), pixels(my), "AutoCapMatchL");
            // at machine X 500 or more the other half of the scene is searched, where no copy lies
            host.Vision.GetAxisCor(600, 0);
            host.Vision.AutoCapMatchL();
            Assert.AreEqual("1226 481 0", Await("1226 481 ", 1, 60));
            host.Vision.GetAxisCor(0, 0);
            foreach (string f in Directory.GetFiles(Path.Combine(dir, "Camera2"))) Card(f, W2, H2, t);
            host.Vision.AutoCapMatchL();
            Assert.AreEqual("1226 481 0", Await("1226 481 ", 2, 60));

            // the form opened again has the template kept at its close, and its load button adds a copy from a file;
            // closed with the first one checked, it keeps both
            string copy = Path.Combine(dir, "copy.ymtpl");
            File.Copy(Path.Combine(bin, "ModelParam2.ymtpl"), copy);
            answers.File = copy;
            answers.Until = DateTime.Now.AddSeconds(90);
            answers.Steps.Add(() =>
            {
                form = Application.OpenForms.OfType<FrmLFormatMatch>().FirstOrDefault(f => f.Visible);
                if (form == null) return false;
                Get<Button>(form, "LoadTemplate").PerformClick();
                return true;
            });
            answers.Steps.Add(() =>
            {
                if (Get<ArrayList>(form, "ModelParamArray").Count < 2 || Get<Thread>(form, "LoadTemp").IsAlive) return false;
                Get<ListView>(form, "listView1").Items[0].Checked = true;
                form.Close();
                return true;
            });
            Get<Button>(host.Vision, "LFrageMatch").PerformClick();
            CollectionAssert.IsEmpty(answers.Steps, string.Join(" | ", answers.Seen));
            using (var saved = File.OpenRead(Path.Combine(bin, "ModelParam2.ymtpl")))
                Assert.AreEqual(2, ((ArrayList)new BinaryFormatter().Deserialize(saved)).Count);
        }

        [Test]
        public void MatchSettingsRebuildWithNarrowerAngleAndTestMatchFindsOnlyCopiesInRange()
        {
            Photos("copies", "copies", "copies");
            StartHost(0);
            CreateTemplate();
            Field<ListView>("listView1").Items[0].Selected = true;
            typeof(FrmMain).GetMethod("激活ToolStripMenuItem_Click", Any).Invoke(host.Vision, new object[] { Field<ToolStripMenuItem>("激活ToolStripMenuItem"), EventArgs.Empty });
            FrmMatchSetting form = null;
            string shown = null;
            DateTime rebuilt = DateTime.MaxValue;
            answers.Until = DateTime.Now.AddSeconds(120);
            answers.Steps.Add(() =>
            {
                form = Application.OpenForms.OfType<FrmMatchSetting>().FirstOrDefault(f => f.Visible);
                if (form == null) return false;
                // score 85, angle ±90° (the copy turned 150° is out of range), contrast 60 / 20; the template is rebuilt
                Get<NumericUpDown>(form, "numScore").Value = 85;
                Get<NumericUpDown>(form, "numAngle").Value = 90;
                Get<NumericUpDown>(form, "numHighCon").Value = 60;
                Get<NumericUpDown>(form, "numLowCon").Value = 20;
                Get<Button>(form, "Refresh").PerformClick();
                rebuilt = DateTime.Now.AddSeconds(2);
                return true;
            });
            answers.Steps.Add(() =>
            {
                if (DateTime.Now < rebuilt || Get<bool>(form, "IsReCreateTemp") || !Get<Button>(form, "Match").Enabled) return false;
                Get<Button>(form, "Match").PerformClick();
                return true;
            });
            answers.Steps.Add(() =>
            {
                shown = Get<Label>(form, "labResultDis").Text;
                if (Get<bool>(form, "IsMatchStart") || shown == "") return false;
                form.Close();
                return true;
            });
            Get<Button>(host.Vision, "MatchSetting").PerformClick();
            CollectionAssert.IsEmpty(answers.Steps, string.Join(" | ", answers.Seen));
            CollectionAssert.IsEmpty(answers.Seen);
            Assert.AreEqual(Field<LanguageConfig>("MyLangConfig").FMatchSet_MatchNum + (Copies.Length - 1), shown);
            var model = (SerialModelParamIn)Field<ArrayList>("ModelParamArray")[0];
            Assert.AreEqual(new[] { 85, 90, 60, 20 }, new[] { model.MatchScore, model.MatchAngle, model.HighCon, model.LowCon });
            Assert.AreEqual(Copies.Length - 1, DoMatch());
        }
    }
}
