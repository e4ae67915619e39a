using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LargeFormatVisionProject;
using NUnit.Framework;
using RenveBex;
using YMHost;

namespace Tests
{
    /// <summary>
    /// FrmMain inside the carving machine's host (the stand-in stubs/Host): SetLanguage and InitFrmMainDlg with the
    /// host's handle, then host calls. The industrial camera (type 1 in Config/ShapeMatchPara.ini) shoots the files
    /// of $CAMERA_IMAGE_DIR/Camera1; Cali.param is a camera looking straight down at 2^-13 m a pixel, so the plane
    /// image FrmMain makes is the photo itself, turned as the host's coordinate system asks.
    /// </summary>
    public class HostTests
    {
        const int W = 100, H = 60;
        const double Scale = 1.0 / 8192;   // metres per pixel
        static readonly BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
        readonly Dictionary<string, byte[]> kept = new Dictionary<string, byte[]>();
        string dir, savedCameraDir;
        Host host;

        [SetUp]
        public void MakeCameraAndCalibration()
        {
            // FrmMain reads and writes these beside the program; they are put back afterwards.
            foreach (string name in new[] { "Cali.param", Path.Combine("Config", "ShapeMatchPara.ini") })
                kept[name] = File.Exists(Path.Combine(bin, name)) ? File.ReadAllBytes(Path.Combine(bin, name)) : null;
            dir = Path.Combine(Path.GetTempPath(), "HostTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Camera1"));
            savedCameraDir = Environment.GetEnvironmentVariable("CAMERA_IMAGE_DIR");
            Environment.SetEnvironmentVariable("CAMERA_IMAGE_DIR", dir);
            using (var photo = new Bitmap(W, H))
            {
                for (int y = 0; y < H; y++)
                    for (int x = 0; x < W; x++)
                        photo.SetPixel(x, y, Color.FromArgb(Grey(x, y), Grey(x, y), Grey(x, y)));
                photo.Save(Path.Combine(dir, "Camera1", "photo.png"));
            }
            // 14 camera values (focus, 5 distortions, tilt, rot, Sx, Sy, Cx, Cy, width, height), the pose
            // (world origin at pixel 0,0, 0.125 m away), scaleX and scaleY in mm.
            double sx = Math.Pow(2, -16), f = sx * 0.125 / Scale;
            double[] cali = { f, 0, 0, 0, 0, 0, 0, 0, sx, sx, W / 2, H / 2, W, H, -W / 2 * Scale, -H / 2 * Scale, 0.125, 0, 0, 0, 0, Scale * 1000, Scale * 1000 };
            File.WriteAllLines(Path.Combine(bin, "Cali.param"), cali.Select(v => v.ToString("R", System.Globalization.CultureInfo.InvariantCulture)));
            C_APILib.WriteIni("Other", "O_CameraType", "1", bin + "Config\\ShapeMatchPara.ini");
        }

        [TearDown]
        public void PutBack()
        {
            if (host != null)
            {
                if (!host.IsDisposed) host.Close();
                // The host's process would end here and free the camera.
                if (host.Vision != null)
                    ((CameraControl)typeof(FrmMain).GetField("mCamComtrol", Any).GetValue(host.Vision)).MVSCamera1.CameraRelease();
                host.Dispose();
            }
            foreach (var k in kept)
                if (k.Value != null) File.WriteAllBytes(Path.Combine(bin, k.Key), k.Value);
                else File.Delete(Path.Combine(bin, k.Key));
            Environment.SetEnvironmentVariable("CAMERA_IMAGE_DIR", savedCameraDir);
            Directory.Delete(dir, true);
        }

        static int Grey(int x, int y) { return 10 + x + 2 * y; }

        /// <summary>Starts the host (with a script, until the script ends) and closes, and records, every
        /// message box FrmMain shows.</summary>
        List<string> StartHost(int machineType, string script)
        {
            string file = null;
            if (script != null) File.WriteAllText(file = Path.Combine(dir, "script.txt"), script);
            host = new Host(1, machineType, null, file);
            var boxes = new List<string>();
            host.Show();
            var clock = Stopwatch.StartNew();
            string last = script == null ? "InitFrmMainDlg 1 " + machineType : "end of script";
            while (clock.Elapsed.TotalSeconds < 60)
            {
                lock (host.Output)
                    if (host.Output.Contains(last)) break;
                Application.DoEvents();
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f is FrmMsg || f.GetType().Name == "MessageBoxForm")
                    {
                        boxes.Add(string.Join("/", f.Controls.Cast<Control>().Select(c => c.Text)));
                        f.BeginInvoke((Action)f.Close);
                    }
                Thread.Sleep(10);
            }
            Assert.Less(clock.Elapsed.TotalSeconds, 60, string.Join("\n", host.Output));
            return boxes;
        }

        T Field<T>(string name) { return (T)typeof(FrmMain).GetField(name, Any).GetValue(host.Vision); }

        [Test]
        public void HostedStartDocksControlsOpensSharedMemoryAndHelper()
        {
            CollectionAssert.IsEmpty(StartHost(MainForm.APP_ScannerCali, null));
            FrmMain vision = host.Vision;

            Process helper = Field<Process>("MemoryReceive");
            Assert.IsFalse(helper.HasExited, "YMMemoryReceive started");
            Assert.AreNotEqual(IntPtr.Zero, Field<IntPtr>("MemoryReceiveHandle"), "its window FrmShapeMatch found");

            foreach (var mem in new[] { "YMMatchShareMem:MemMatch", "YMImageShareMem:MemImage", "YMMatchResShareMem:MemMatchRes" })
            {
                string[] nf = mem.Split(':');
                var other = new ShareMemory();
                Assert.AreEqual(0, other.Init(nf[0], 1000));
                byte[] data = Encoding.UTF8.GetBytes("宿主 " + nf[0]), seen = new byte[data.Length];
                other.Write(data, 0, data.Length);
                Field<ShareMemory>(nf[1]).Read(ref seen, 0, seen.Length);
                CollectionAssert.AreEqual(data, seen, nf[0]);
            }

            // docked into the host's window and shown there: the camera view of an industrial camera, the
            // scanner calibration button of machine type 2, the thumbnails in a 3 x 3 grid
            foreach (Control c in new Control[] { vision.hWindowControl1, vision.CamSnap, vision.CreateTemplate, vision.Match,
                vision.BtnScannerCali, vision.hWindowC1, vision.hWindowC9 })
            {
                Assert.AreSame(host, c.Parent, c.Name);
                Assert.IsTrue(c.Visible && host.ClientRectangle.Contains(c.Bounds), c.Name + " " + c.Bounds);
            }
            Assert.AreSame(vision, vision.ImagePicBox.Parent, "the DSLR's view stays behind");
            Assert.AreEqual(new Size(107, 84), vision.hWindowC1.Size);
            Assert.Greater(vision.hWindowC9.Left, vision.hWindowC1.Right + 107);
            Assert.Greater(vision.hWindowC9.Top, vision.hWindowC1.Bottom + 84);

            // light and thickness boxes left with text that is no number: the settings are saved all the same
            Field<TextBox>("numLight").Text = "x";
            Field<TextBox>("dThickness").Text = "-";
            string ini = Path.Combine(bin, "Config", "ShapeMatchPara.ini");
            File.Delete(ini);
            host.Close();
            Assert.IsTrue(helper.WaitForExit(5000), "closing the host ends YMMemoryReceive");
            Assert.IsTrue(File.Exists(ini), "settings saved");
        }

        [Test]
        public void HostSavesTheCalibratedPhoto()
        {
            string saved = Path.Combine(dir, "saved.bmp");
            List<string> boxes = StartHost(0, string.Join("\n",
                FormattableString.Invariant($"GetGridParam {W * Scale * 1000} {H * Scale * 1000} 3"),
                "TakePicture", "wait 1226 455 20000", "SaveImage " + saved));
            CollectionAssert.IsEmpty(boxes);
            string photo = host.Output.FirstOrDefault(l => l.StartsWith("1226 455 "));
            StringAssert.EndsWith("width=100 height=60 bps=24 xRes=0.1220703125 yRes=0.1220703125", photo);

            // coordinate system 3 mirrors rows and columns: the plane image is the photo turned half round
            using (var b = new Bitmap(saved))
            {
                Assert.AreEqual(new Size(W, H), b.Size);
                for (int y = 0; y < H; y++)
                    for (int x = 0; x < W; x++)
                    {
                        Color c = b.GetPixel(x, y);
                        int want = Grey(W - 1 - x, H - 1 - y);
                        Assert.That(new[] { c.R, c.G, c.B }, Is.All.InRange(want - 1, want + 1), "pixel " + x + "," + y);
                    }
            }
        }
    }
}
