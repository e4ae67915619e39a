using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using HalconDotNet;
using LargeFormatVisionProject;
using NUnit.Framework;
using RenveBex;

namespace Tests
{
    /// <summary>ImageProcess's conversions and filters, GetContourClass's channel per process type and corners, FrmScannerCali's sort_pairs.</summary>
    public class HalconImageTests
    {
        /// <summary>
        /// Each channel mixes row and column differently, so swapped channels, a transposed image
        /// or a row shifted by one shows up as a pixel mismatch. For example, r = 1, c = 2 gives
        /// (11, 7, 17).
        /// </summary>
        static Color PatternAt(int r, int c) { return Color.FromArgb((c * 5 + r) % 256, r * 7 % 256, (c * 3 + r * 11) % 256); }

        static Bitmap Pattern(int w, int h)
        {
            var b = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            for (int r = 0; r < h; r++) for (int c = 0; c < w; c++) b.SetPixel(c, r, PatternAt(r, c));
            return b;
        }

        static void AssertImage(HObject img, int w, int h, Func<int, int, Color> expected)
        {
            HTuple iw, ih, ch, g;
            HOperatorSet.GetImageSize(img, out iw, out ih);
            HOperatorSet.CountChannels(img, out ch);
            // Width, height and a channel count of three are checked together before any pixel, so
            // a wrong shape fails once instead of at every pixel.
            Assert.AreEqual(new[] { w, h, 3 }, new[] { iw.I, ih.I, ch.I });
            for (int r = 0; r < h; r++)
                for (int c = 0; c < w; c++)
                {
                    HOperatorSet.GetGrayval(img, r, c, out g);
                    Color e = expected(r, c);
                    // GetGrayval on a three-channel image returns one value per channel in channel
                    // order, and these are compared as R, G, B.
                    Assert.AreEqual(new int[] { e.R, e.G, e.B }, new[] { g[0].I, g[1].I, g[2].I }, "pixel " + r + ", " + c);
                }
        }

        static void AssertBitmap(Bitmap b, int w, int h, Func<int, int, Color> expected)
        {
            Assert.AreEqual(new[] { w, h }, new[] { b.Width, b.Height });
            for (int r = 0; r < h; r++)
                for (int c = 0; c < w; c++) Assert.AreEqual(expected(r, c).ToArgb(), b.GetPixel(c, r).ToArgb(), "pixel " + r + ", " + c);
        }

        [Test]
        public void ImageProcessConvertsBitmapsAndBytesWithEveryPixel()
        {
            var ip = new ImageProcess();
            HObject img;
            using (Bitmap bmp = Pattern(101, 13))   // 303 bytes a row, padded to 304 in the bitmap
            {
                ip.Bitmap2HObjectBpp24S(bmp, out img);
                AssertImage(img, 101, 13, PatternAt);
            }
            using (Bitmap back = ip.GetBitmap(img)) AssertBitmap(back, 101, 13, PatternAt);
            int w, h;
            // GetBitmap2 also reports the size through its out parameters, so these are checked as
            // well.
            using (Bitmap back = ip.GetBitmap2(img, out w, out h)) { AssertBitmap(back, 101, 13, PatternAt); Assert.AreEqual(new[] { 101, 13 }, new[] { w, h }); }
            using (Bitmap back = ip.GetBitmap(img, out w, out h)) AssertBitmap(back, 101, 13, PatternAt);
            using (Bitmap back = ip.GetBitmap1(img, out w, out h)) AssertBitmap(back, 101, 13, PatternAt);
            // With 100 columns a row is 300 bytes, already a multiple of four, so this bitmap has
            // no row padding, unlike the 101-column one.
            using (Bitmap bmp = Pattern(100, 13))
            {
                ip.Bitmap2HObjectBpp24(bmp, out img);
                AssertImage(img, 100, 13, PatternAt);
            }

            // One byte per pixel with no row padding, and i * 3 wraps. Byte 100, for example, is
            // 300 % 256 = 44.
            var bytes = new byte[101 * 13];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = (byte)(i * 3);
            // The pixel at (r, c) is byte r * 101 + c. For example, (1, 0) is 303 % 256 = 47.
            Func<int, int, Color> gray = (r, c) => { int v = (r * 101 + c) * 3 % 256; return Color.FromArgb(v, v, v); };
            HObject g; HImage gi;
            Assert.IsTrue(ip.ByteToHImage(bytes, 101, 13, out g));
            // The same bytes go through both out types, so the HObject and HImage overloads are
            // checked by the same conversions back.
            Assert.IsTrue(ip.ByteToHImage(bytes, 101, 13, out gi));
            foreach (HObject o in new[] { g, gi })
            {
                // An 8-bit image comes back indexed and GetPixel reads through the palette, so
                // equal R, G and B values need a grey palette.
                using (Bitmap back = ip.GetBitmap(o, out w, out h)) { Assert.AreEqual(PixelFormat.Format8bppIndexed, back.PixelFormat); AssertBitmap(back, 101, 13, gray); }
                using (Bitmap back = ip.GetBitmap1(o, out w, out h)) AssertBitmap(back, 101, 13, gray);
            }
        }

        static HObject LineImage(int w, int h, int lineCol)
        {
            var bytes = new byte[w * h];
            // One dark column (10) on 200, the same in every row, so any row shows a filter's
            // sideways effect.
            for (int i = 0; i < bytes.Length; i++) bytes[i] = (byte)(i % w == lineCol ? 10 : 200);
            HObject img;
            new ImageProcess().ByteToHImage(bytes, w, h, out img);
            return img;
        }

        static int[] Row(HObject img, int row, int w)
        {
            var r = new int[w];
            for (int c = 0; c < w; c++) { HTuple g; HOperatorSet.GetGrayval(img, row, c, out g); r[c] = g.I; }
            return r;
        }

        [Test]
        public void ImagePreProcessFiltersUseWidthHeightAndFactors()
        {
            var ip = new ImageProcess();
            HObject img = LineImage(12, 9, 5), res;
            int[] plain = Row(img, 4, 12);

            // mode 2: gray erosion FillW wide and FillH high widens the dark line sideways only
            Assert.IsTrue(ip.ImagePreProcess(2, 0, 0, 5, 1, 0, img, out res));
            Assert.AreEqual(new[] { 200, 200, 200, 10, 10, 10, 10, 10, 200, 200, 200, 200 }, Row(res, 4, 12));
            // Row 0 lies on the image border. Matching row 4 shows the border is filtered like the
            // interior.
            Assert.AreEqual(Row(res, 4, 12), Row(res, 0, 12));
            // ... and Ambig 12 (a 3 x 3 dilation) narrows it again
            Assert.IsTrue(ip.ImagePreProcess(2, 0, 0, 5, 1, 12, img, out res));
            // The 5-wide dark band loses one column on each side: 5 - 2 = 3.
            Assert.AreEqual(new[] { 200, 200, 200, 200, 10, 10, 10, 200, 200, 200, 200, 200 }, Row(res, 4, 12));

            // mode 1: both factors 0 give an unchanged copy that outlives the input
            HObject copy;
            // This copy is read again after img is disposed.
            Assert.IsTrue(ip.ImagePreProcess(1, 0, 0, 0, 0, 0, img, out copy));
            // a 3 x 3 mean spreads the line: (10 + 200 + 200) / 3 = 136.7 -> 137
            Assert.IsTrue(ip.ImagePreProcess(1, 3, 0, 0, 0, 0, img, out res));
            Assert.AreEqual(new[] { 200, 200, 200, 200, 137, 137, 137, 200, 200, 200, 200, 200 }, Row(res, 4, 12));
            // emphasize with factor 1 on the 7 x 7 mean: orig + (orig - mean)
            Assert.IsTrue(ip.ImagePreProcess(1, 0, 1, 0, 0, 0, img, out res));
            int[] e = Row(res, 4, 12);
            Assert.AreEqual(0, e[5]);                       // 10 + (10 - 172.9) saturates at 0
            // The 7 x 7 mean at column 3 spans columns 0..6 and holds one dark pixel: (6 * 200 +
            // 10) / 7 = 172.86, and 200 + 27.14 gives 227.
            Assert.AreEqual(200 + (int)Math.Round(200 - (6 * 200 + 10) / 7.0), e[3]);
            img.Dispose();
            // Matching the row read before filtering, after the input is disposed, shows the copy
            // does not depend on the input's storage.
            Assert.AreEqual(plain, Row(copy, 4, 12));
        }

        [Test]
        public void ContourChannelSelectionGivesGrayHueSaturationValue()
        {
            // Red, green and blue give hues 0, 120 and 240. Blue at 128 separates value from
            // saturation, and the grey has no saturation. Gray for red: 0.299 * 255 = 76.2, giving
            // 76.
            var colours = new[] { Color.FromArgb(255, 0, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 0, 128), Color.FromArgb(90, 90, 90) };
            HObject img;
            using (var b = new Bitmap(4, 1, PixelFormat.Format24bppRgb))
            {
                for (int c = 0; c < 4; c++) b.SetPixel(c, 0, colours[c]);
                new ImageProcess().Bitmap2HObjectBpp24S(b, out img);
            }
            var cc = new GetContourClass();
            int[][] expected =
            {
                new[] { 76, 150, 15, 90 },     // gray = 0.299 R + 0.587 G + 0.114 B
                new[] { 0, 85, 170, 0 },       // hue 0, 120, 240 degrees on 0..255
                new[] { 255, 255, 255, 0 },    // saturation
                new[] { 255, 255, 128, 90 },   // value
            };
            // Process types 0..3 give gray, hue, saturation and value, in the order of the rows
            // above.
            for (int t = 0; t < 4; t++)
            {
                HObject ch = cc.GetProcessImage(img, t);
                Assert.AreEqual(expected[t], Row(ch, 0, 4), "process type " + t);
            }
        }

        [Test]
        public void ContourCornerAcrossZeroDegreesIsOneTurn()
        {
            // a 160 degree turn whose angles pass 360 -> 0 is one corner; a gentle 18 degree bend there is none
            var num = new ArrayList(); var sum = new ArrayList();
            // Every step is 40 degrees in the same direction, including 20 -> 340 when taken
            // across zero, and 40 exceeds the threshold of 20.
            new GetContourClass().GetInterestPointSet(new double[] { 100, 100, 100, 60, 20, 340, 300, 260, 260, 260 }, 20, ref num, ref sum);
            Assert.AreEqual(new[] { 7 }, num.ToArray());
            Assert.AreEqual(new[] { 6 }, sum.ToArray());
            num.Clear(); sum.Clear();
            // Each step is 6 degrees, below the threshold of 20, so no point is reported.
            new GetContourClass().GetInterestPointSet(new double[] { 12, 12, 12, 6, 0, 354, 354, 354 }, 20, ref num, ref sum);
            Assert.AreEqual(0, num.Count);
        }

        [Test]
        public void ScannerCaliSortPairsOrdersByTheChosenTuple()
        {
            using (var frm = new FrmScannerCali())
            {
                HTuple rows = new HTuple(new[] { 30.0, 10.5, 20 }), cols = new HTuple(new[] { 1, 3, 2 }), s1, s2;
                // 1 sorts by the first tuple and carries the second along with it.
                frm.sort_pairs(rows, cols, 1, out s1, out s2);
                Assert.AreEqual(new[] { 10.5, 20, 30 }, (double[])s1);
                Assert.AreEqual(new[] { 3, 2, 1 }, (int[])s2);
                // "column" sorts by the second tuple, carrying the first along.
                frm.sort_pairs(rows, cols, "column", out s1, out s2);
                Assert.AreEqual(new[] { 30, 20, 10.5 }, (double[])s1);
                Assert.AreEqual(new[] { 1, 2, 3 }, (int[])s2);
                frm.sort_pairs(rows, cols, "row", out s1, out s2);
                Assert.AreEqual(0, s1.Length + s2.Length);
            }
        }
    }
}
