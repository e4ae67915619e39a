/*
 * Stitches two images of a flat grid of dark lines into one picture. ImageMosaicProcess finds the
 * grid junctions in each image, or takes them from the parameter struct. It orders them to match
 * one generated world grid and calibrates each image against that grid on its own. From the two
 * results it builds one rectification map per image, with equal size and scale, so the rectified
 * tiles sit edge to edge. The maps stay in OutMapSingle1 and OutMapSingle2, which TwoImagesMosaic
 * reuses for later pairs, so a successful ImageMosaicProcess call must come first.
 */
using System;
using HalconDotNet;


namespace MosiacLine
{
    /// <summary>
    /// Holds the state of one stitching setup. Maps, junctions, line copies and markers written by
    /// ImageMosaicProcess stay in the fields until the next run. Each method writes OutMosaicImage,
    /// so calls on one instance overwrite each other's results.
    /// </summary>
    public class MosaicClass
    {
        /// <summary>
        /// Result of the latest stitch. Both methods dispose the previous image before writing a
        /// new one, so a caller that still holds the old object must copy it beforehand.
        /// </summary>
        public HObject OutMosaicImage = new HObject();
        /// <summary>
        /// X-shaped markers at the junctions found in image 1 and image 2, and the horizontal line
        /// copies of image 1. Nothing in this class reads them again. In the struct overload with
        /// bModifyParam false they are left as the fresh empty objects made at the start of the
        /// run.
        /// </summary>
        public HObject ho_Cross1, ho_Cross2, ho_LinesHorizontal1;
        /// <summary>
        /// Vertical lines of image 1 and both line sets of image 2. Each is made with CopyObj, so
        /// it stays valid after the method disposes its own working line objects.
        /// </summary>
        public HObject ho_LinesVertical1, ho_LinesHorizontal2, ho_LinesVertical2;
        /// <summary>
        /// Rectification maps for image 1 and image 2, built by ImageMosaicProcess and read by
        /// TwoImagesMosaic. They are null until the first ImageMosaicProcess call, which resets
        /// them to empty objects at its start. A run that fails after that point can leave one or
        /// both empty.
        /// </summary>
        public HObject OutMapSingle1, OutMapSingle2;
        /// <summary>
        /// Junction image coordinates of image 1 and image 2, paired by index. Within each
        /// horizontal line the points are in increasing column order. Entry k is matched with world
        /// point k of the generated grid, so this order decides which image point calibrates
        /// against which grid point.
        /// </summary>
        public HTuple hv_RowRealJunction, hv_ColRealJunction, hv_RowRealJunction2, hv_ColRealJunction2;
        /// <summary>
        /// Set from the images by both branches of the struct overload and then used for the
        /// camera parameters.
        /// </summary>
        HTuple hv_Width1, hv_Height1, hv_Width2, hv_Height2;
        /// <summary>
        /// 拼接参数结构体
        /// </summary>
        public struct MosiacDataStruct
        {
            /// <summary>
            /// Grid spacing in world units. Point (row r, column c), counted from 1, gets X =
            /// nGridLen·(c−1) and Y = nGridLen·(r−1). It also sets the output pixel size through
            /// the distance between two junctions.
            /// </summary>
            public double nGridLen;
            /// <summary>
            /// Shift along world X that is taken away when placing the second map. It uses the same
            /// units as nGridLen.
            /// </summary>
            public double nGridsDis;
            /// <summary>
            /// Grid size. Each image's junction count is compared with nGridRowNum·nGridColumnNum
            /// when the pose is estimated. The error message shows both numbers, and the method
            /// returns false.
            /// </summary>
            public int nGridRowNum;
            /// <summary>
            /// Points per grid line. It is also the block size when given points are sorted by
            /// column, so the given count must be a whole multiple of it.
            /// </summary>
            public int nGridColumnNum;
            /// <summary>
            /// Percent trimmed from image 1 at the top, left and bottom. For example, 5 on a
            /// 2048-row image keeps rows 102.4 to 1945.6.
            /// </summary>
            public int BorderInPer;
            /// <summary>
            /// The right edge of the image 1 area lies at (100 − OverlapInPer/2) percent of the
            /// width. For example, 20 gives 90 percent, so 2448 columns end at column 2203.2.
            /// </summary>
            public int OverlapInPer;
            /// <summary>
            /// Added to the world X start of the second map. Together with OffSetY it moves image
            /// 2's tile against image 1's, in world units.
            /// </summary>
            public double OffSetX;
            public double OffSetY;

            /// <summary>
            /// Line detection settings for image 1. The first three are the smoothing sigma and the
            /// low and high contrast limits for LinesGauss. dGridLineMin1A1 is the shortest
            /// straight piece kept before merging, and dGridLineMin2A1 is the shortest merged line
            /// kept.
            /// </summary>
            public double dGridSmoothA1;
            public double dGridContractLowA1;
            public double dGridContractHeighA1;
            public double dGridLineMin1A1;
            public double dGridLineMin2A1;

            /// <summary>
            /// The same five settings for image 2. They are used only in the detection branch.
            /// </summary>
            public double dGridSmoothA2;
            public double dGridContractLowA2;
            public double dGridContractHeighA2;
            public double dGridLineMin1A2;
            public double dGridLineMin2A2;

            /// <summary>
            /// True detects the lines and junctions in both images. False takes the junctions from
            /// the four arrays below and only sorts them.
            /// </summary>
            public bool bModifyParam;

            /// <summary>
            /// Given junction columns (x) and rows (y) of image 1, paired by index. The copy loop
            /// runs over xArrayA's length and reads yArrayA at each index, so yArrayA needs at
            /// least as many entries.
            /// </summary>
            public double[] xArrayA;
            public double[] yArrayA;
            /// <summary>
            /// Given junction columns and rows of image 2, paired by index like the image 1 arrays.
            /// </summary>
            public double[] xArrayB;
            public double[] yArrayB;
        }
        /// <summary>
        /// 将图像拼成一个大图像
        /// </summary>
        public bool TwoImagesMosaic(HObject InputImage1, HObject InputImage2) 
        {
            // Rectifies both inputs with the stored maps and tiles the results without
            // recalibrating. The catch takes every exception, including missing maps before a
            // successful ImageMosaicProcess, and returns false.
            try
            {
                HObject ho_map_image;
                HOperatorSet.GenEmptyObj(out ho_map_image);
                HObject ho_Image_Add;
                HOperatorSet.GenEmptyObj(out ho_Image_Add);
                HObject ho_Image1_Th1;
                HOperatorSet.GenEmptyObj(out ho_Image1_Th1);
                HObject ho_Image_Two;
                HObject ho_Image_Concat;
                HOperatorSet.GenEmptyObj(out ho_Image_Concat);
                HOperatorSet.GenEmptyObj(out ho_Image_Two);
                HObject ho_Image_Tile;
                HOperatorSet.GenEmptyObj(out ho_Image_Tile);
                HTuple hv_Width1 = null;
                HTuple hv_Height1 = null;
                //第1幅图像
                ho_Image_Add.Dispose();
                // MapImage resamples the input through the map. The output has the map's size
                // (hv_NewW by hv_NewH from the last calibration), and the input is expected to
                // have the size of the image the map was built from.
                HOperatorSet.MapImage(InputImage1, OutMapSingle1, out ho_Image_Add);
                //第2幅图像
                ho_Image1_Th1.Dispose();
                HOperatorSet.MapImage(InputImage2, OutMapSingle2, out ho_Image1_Th1);
                //拼接以上两图
                ho_Image_Two.Dispose();
                HOperatorSet.ConcatObj(ho_Image_Add, ho_Image1_Th1, out ho_Image_Two);
                //图像沿两图像竖直方向拉升
                OutMosaicImage.Dispose();
                // With two images and two columns, TileImages puts both in one row, image 1 on the
                // left. The mosaic is twice the map width and as high as one map.
                HOperatorSet.TileImages(ho_Image_Two, out OutMosaicImage, 2, "vertical");
                HOperatorSet.GetImageSize(OutMosaicImage, out hv_Width1, out hv_Height1);
                ho_Image_Add.Dispose();
                ho_Image1_Th1.Dispose();
                ho_Image_Two.Dispose();
                ho_Image_Tile.Dispose();
                return true;
            }
            catch 
            {
                return false;
            }
        }
        /// <summary>
        /// 对数组乱序中行列排序
        /// </summary>
        public void sort_pairs(HTuple hv_T1, HTuple hv_T2, HTuple hv_SortMode, out HTuple hv_Sorted1, out HTuple hv_Sorted2)
        {
            // Reorders both tuples by the ascending order of one key, so each (T1, T2) pair stays
            // together. The sort works through an index permutation instead of sorting each tuple
            // on its own.
            HTuple hv_Indices1 = new HTuple(), hv_Indices2 = new HTuple();

            // Start empty, so a mode that matches neither test returns two empty tuples.
            hv_Sorted1 = new HTuple();
            hv_Sorted2 = new HTuple();
            // Mode "1" or 1 sorts by T1.
            if ((int)(new HTuple(hv_SortMode.TupleEqual("1")).TupleOr(new HTuple(hv_SortMode.TupleEqual(
                1)))) != 0)
            {
                // Example: T1 = [30, 10, 20] and T2 = [a, b, c] give indices [1, 2, 0]. Selecting
                // with them yields [10, 20, 30] and [b, c, a].
                HOperatorSet.TupleSortIndex(hv_T1, out hv_Indices1);
                hv_Sorted1 = hv_T1.TupleSelect(hv_Indices1);
                hv_Sorted2 = hv_T2.TupleSelect(hv_Indices1);
                return;
            }
            // Mode "column", "2" or 2 sorts by T2 instead. The same index list reorders both
            // tuples.
            if ((int)(new HTuple(new HTuple(hv_SortMode.TupleEqual("column")).TupleOr(new HTuple(hv_SortMode.TupleEqual(
                "2")))).TupleOr(new HTuple(hv_SortMode.TupleEqual(2)))) != 0)
            {
                HOperatorSet.TupleSortIndex(hv_T2, out hv_Indices2);
                hv_Sorted1 = hv_T1.TupleSelect(hv_Indices2);
                hv_Sorted2 = hv_T2.TupleSelect(hv_Indices2);
            }
        }

        /// <summary>
        /// 两图拼接
        /// </summary>
        public bool ImageMosaicProcess(HObject InputImage1, HObject InputImage2, MosiacDataStruct MyDatas)
        {
            // Finds or takes the junctions of both images and calibrates each image against one
            // generated world grid. It derives a shared pixel scale and output size from image 1,
            // builds the two maps and tiles the rectified images. It returns true on success. A
            // failed pose estimate or any exception outside the inner handlers shows a message box
            // and returns false.
            HObject ho_GrayImage = null, ho_Lines;
            HObject  ho_UnionLines;
            HOperatorSet.GenEmptyObj(out ho_GrayImage);
            HOperatorSet.GenEmptyObj(out ho_Lines);
            HObject  ho_SelectedLines, ho_SegmentLines;
            HObject  ho_UnionLines1;
            HOperatorSet.GenEmptyObj(out ho_UnionLines);
            HOperatorSet.GenEmptyObj(out ho_SelectedLines);
            HOperatorSet.GenEmptyObj(out ho_SegmentLines);
            HOperatorSet.GenEmptyObj(out ho_UnionLines1);
            HObject ho_inputLines = null, ho_Lines1 = null, ho_ObjectSelected = null;
            HObject ho_RowLine, ho_Image;
            HOperatorSet.GenEmptyObj(out ho_inputLines);
            HOperatorSet.GenEmptyObj(out ho_Lines1);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HOperatorSet.GenEmptyObj(out ho_LinesVertical1);
            HOperatorSet.GenEmptyObj(out ho_LinesHorizontal1);
            HOperatorSet.GenEmptyObj(out ho_LinesVertical2);
            HOperatorSet.GenEmptyObj(out ho_LinesHorizontal2);
            HOperatorSet.GenEmptyObj(out ho_RowLine);
            HOperatorSet.GenEmptyObj(out ho_Cross1);
            HOperatorSet.GenEmptyObj(out ho_Image);
            HObject ho_ColumnLine = null;
            HObject ho_ImageMosaic;
            HObject ho_Image_Add, ho_Image1_Th1;
            HOperatorSet.GenEmptyObj(out ho_Image_Add);
            HOperatorSet.GenEmptyObj(out ho_Image1_Th1);
            HOperatorSet.GenEmptyObj(out ho_ColumnLine);
            HOperatorSet.GenEmptyObj(out ho_Cross2);
            HOperatorSet.GenEmptyObj(out ho_ImageMosaic);
            HOperatorSet.GenEmptyObj(out OutMapSingle1);
            HOperatorSet.GenEmptyObj(out OutMapSingle2);
            HTuple hv_RowCross11 = null;
            HTuple hv_ColCross11 = null;
            HTuple hv_RowCross12 = null;
            HTuple hv_ColCross12 = null, hv_RowCross13 = null, hv_ColCross13 = null;
            HTuple hv_RowCross12_Tempe = null;
            HTuple hv_ColCross12_Tempe = null, hv_IntersectionSort = null;

            HTuple hv_Cnt1 = new HTuple(), hv_Cnt = new HTuple();
            HTuple hv_RowJuncCol_li_col = new HTuple(), hv_ColJuncCol_li_col = new HTuple();
            HTuple hv_RowJuncRow_li_col = new HTuple(), hv_ColJuncRow_li_col = new HTuple();
            HTuple hv_indices11 = null;
            HTuple hv_Index = new HTuple();
            HTuple hv_Index2 = null, hv_Number = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_ColumnLineCount = new HTuple();
            HTuple hv_RowBegin = null, hv_ColBegin = null, hv_RowEnd = null, hv_ColEnd = null;
            HTuple hv_Nr = null, hv_Nc = null, hv_Dist = null;
            HTuple hv_Length = new HTuple(), hv_Phi = new HTuple();
            HTuple hv_RowRealJunction2Sorte = new HTuple(), hv_ColRealJunction2Sorte = new HTuple();
            HTuple hv_RowRealJunctionSorte = new HTuple(), hv_ColRealJunctionSorte = new HTuple();
            HTuple hv_SortedRows = new HTuple(), hv_SortedCols = new HTuple();
            HTuple hv_PeErr = new HTuple();
            HTuple hv_ReZhiBiao = new HTuple(), hv_Dis = new HTuple();
            HTuple hv_RowMosaicMap = new HTuple(), hv_ColMosaicMap = new HTuple();
            HTuple hv_WorldPose = new HTuple(), hv_CovParm1 = new HTuple();
            HTuple hv_CovParm2 = new HTuple(), hv_Errors = new HTuple(), hv_PeErr21 = new HTuple();
            HTuple hv_Errors1 = new HTuple();
            HTuple hv_ReZhiBiao1 = new HTuple();
            HTuple hv_Wear = new HTuple();
            HTuple hv_DetHomMat3d = new HTuple();
            HTuple hv_RowsFuxErr = new HTuple();
            HTuple hv_CovParm11 = new HTuple();
            HTuple hv_CovParm22 = new HTuple();
            HTuple hv_Distance1 = new HTuple();
            HTuple hv_Distance2 = new HTuple();
            HTuple hv_JudDist1 = new HTuple();
            HTuple hv_JudDist2 = new HTuple();
            HTuple hv_BorderInPer = new HTuple(), hv_OverlapInPer = new HTuple();
            HTuple hv_BorderYTop = new HTuple(), hv_BorderXLeft = new HTuple();
            HTuple hv_NewW1 = new HTuple(), hv_NewH1 = new HTuple();
            HTuple hv_NewWRow2 = new HTuple(), hv_NewHRow2 = new HTuple();
            HTuple hv_NewH = new HTuple(), hv_NewW = new HTuple(), hv_NewWRow2_1 = new HTuple();
            HTuple hv_NewHRow2_1 = new HTuple(), hv_NewWCol2 = new HTuple(), hv_NewHCol2 = new HTuple();
            HTuple hv_HomMat3dIdentity = new HTuple();
            HTuple hv_MosaicMap = new HTuple(), hv_Pose1 = new HTuple();
            HTuple hv_HomMat3dXLeft = new HTuple();
            HTuple hv_HomMat3dCompose = new HTuple(), hv_HomMat3dYTop = new HTuple();
            HTuple hv_HomMat3dInvert = new HTuple();
            HTuple hv_HomMat3dCompose2 = new HTuple(), hv_PoseR = new HTuple();
            HTuple hv_ImageWidth = new HTuple();
            HTuple hv_ImageHeight = new HTuple();
            try
            {
                int nPointCount1, nPointCount2;
                // Choose where the junctions come from. Both paths leave the junction fields in
                // the same line-by-line, left-to-right layout that the world grid below expects.
                if (MyDatas.bModifyParam)
                {
                    HOperatorSet.GetImageSize(InputImage1, out hv_Width1, out hv_Height1);

                    ho_GrayImage.Dispose();
                    // Rgb1ToGray passes a one-channel image through unchanged, so gray and colour
                    // inputs both work.
                    HOperatorSet.Rgb1ToGray(InputImage1, out ho_GrayImage);

                    ho_Lines.Dispose();
                    // LinesGauss extracts dark line centres as sub-pixel contours. A larger sigma
                    // smooths more, and lower contrast limits let fainter lines through.
                    HOperatorSet.LinesGauss(ho_GrayImage, out ho_Lines, MyDatas.dGridSmoothA1, MyDatas.dGridContractLowA1,
                    MyDatas.dGridContractHeighA1, "dark", "false", "none", "true");
                    ho_UnionLines.Dispose();
                    // Splits the raw contours into straight pieces, so curves and bends at
                    // crossings break apart before the length filter.
                    HOperatorSet.SegmentContoursXld(ho_Lines, out ho_UnionLines, "lines", 5, 2, 1);
                    ho_SelectedLines.Dispose();
                    // Keeps pieces from dGridLineMin1A1 to 1000 pixels long. Shorter fragments and
                    // longer pieces are both removed.
                    HOperatorSet.SelectContoursXld(ho_UnionLines, out ho_SelectedLines, "contour_length",
                        MyDatas.dGridLineMin1A1, 1000, -0.5, 0.5);
                    ho_SegmentLines.Dispose();
                    // Joins pieces that lie on one line, within the distance limits given and an
                    // angle limit of 10 degrees. A grid line broken at each crossing becomes one
                    // long contour again.
                    HOperatorSet.UnionCollinearContoursXld(ho_SelectedLines, out ho_SegmentLines,
                        100, 10, 100, (new HTuple(10)).TupleRad(), "attr_keep");
                    ho_UnionLines1.Dispose();
                    // A second length filter, from dGridLineMin2A1 to 15000 pixels, keeps only the
                    // long merged contours. Smoothing then evens out small wiggles before the line
                    // fits.
                    HOperatorSet.SelectContoursXld(ho_SegmentLines, out ho_UnionLines1, "contour_length", MyDatas.dGridLineMin2A1, 15000, -0.5, 0.5);
                    HOperatorSet.SmoothContoursXld(ho_UnionLines1, out ho_UnionLines1, 9);
                    HOperatorSet.CountObj(ho_UnionLines1, out hv_Cnt1);
                    ho_inputLines.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_inputLines);
                    ho_Lines1.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Lines1);
                    //区分横纵轴
                    HTuple end_val40 = hv_Cnt1;
                    HTuple step_val40 = 1;
                    // Each contour is classed by the direction of its fitted line. The Tukey fit
                    // gives the unit normal (Nr, Nc), and Phi = atan2(−Nr, Nc). A line running
                    // down the image has normal (0, 1) and Phi 0, so it goes to ho_Lines1
                    // (vertical). A line running across has normal (±1, 0) and |Phi| 90°, so it
                    // goes to ho_inputLines (horizontal). Contours tilted more than 5° from both,
                    // or not longer than dGridLineMin2A1, are dropped.
                    for (hv_Index = 1; hv_Index.Continue(end_val40, step_val40); hv_Index = hv_Index.TupleAdd(step_val40))
                    {
                        ho_ObjectSelected.Dispose();
                        HOperatorSet.SelectObj(ho_UnionLines1, out ho_ObjectSelected, hv_Index);
                        HOperatorSet.FitLineContourXld(ho_ObjectSelected, "tukey", -1, 0, 5, 2, out hv_RowBegin,
                            out hv_ColBegin, out hv_RowEnd, out hv_ColEnd, out hv_Nr, out hv_Nc, out hv_Dist);
                        HOperatorSet.LengthXld(ho_ObjectSelected, out hv_Length);
                        hv_Phi = (-hv_Nr).TupleAtan2(hv_Nc);
                        if ((int)(new HTuple(hv_Phi.TupleAbs().TupleLess((new HTuple(5)).TupleRad())).TupleAnd(
                            new HTuple(hv_Length.TupleGreater(MyDatas.dGridLineMin2A1)))) != 0)
                        {
                            HObject ho_ExpTmpOutVar;
                            // ConcatObj returns a new collection, so the old one is disposed and
                            // replaced. Otherwise each pass would leave the previous collection
                            // alive.
                            HOperatorSet.ConcatObj(ho_Lines1, ho_ObjectSelected, out ho_ExpTmpOutVar);
                            ho_Lines1.Dispose();
                            ho_Lines1 = ho_ExpTmpOutVar;
                        }
                        if ((int)(new HTuple(new HTuple(((new HTuple(85)).TupleRad()).TupleLess(hv_Phi.TupleAbs())).TupleAnd(
                            new HTuple(hv_Phi.TupleAbs().TupleLess((new HTuple(95)).TupleRad())))).TupleAnd(
                            new HTuple(hv_Length.TupleGreater(MyDatas.dGridLineMin2A1)))) != 0)
                        {
                            HObject ho_ExpTmpOutVar;
                            HOperatorSet.ConcatObj(ho_inputLines, ho_ObjectSelected, out ho_ExpTmpOutVar);
                            ho_inputLines.Dispose();
                            ho_inputLines = ho_ExpTmpOutVar;
                        }
                    }
                    // Reset the junction fields first. Points are only appended below, so
                    // leftovers from an earlier run would otherwise sit ahead of the new ones.
                    hv_RowJuncCol_li_col = new HTuple();
                    hv_ColJuncCol_li_col = new HTuple();
                    hv_RowRealJunction = new HTuple();
                    hv_ColRealJunction = new HTuple();
                    // Orders the horizontal lines by the row of their upper-left point, so
                    // junctions are produced line by line from the top. This matches the world
                    // grid, whose Y grows with the line number.
                    HOperatorSet.SortContoursXld(ho_inputLines, out ho_inputLines, "upper_left", "true", "row");
                    HOperatorSet.CountObj(ho_inputLines, out hv_Cnt);
                    HOperatorSet.CountObj(ho_Lines1, out hv_ColumnLineCount);
                    ho_LinesVertical1.Dispose();
                    // Copies from index 1 over the full count and hands them out in the public
                    // fields. ho_Lines1 and ho_inputLines are disposed later in this method.
                    HOperatorSet.CopyObj(ho_Lines1, out ho_LinesVertical1, 1, hv_ColumnLineCount);
                    ho_LinesHorizontal1.Dispose();
                    HOperatorSet.CopyObj(ho_inputLines, out ho_LinesHorizontal1, 1, hv_Cnt);
                    HTuple end_val60 = hv_Cnt;
                    HTuple step_val60 = 1;
                    // One pass per horizontal line. Its crossings with every vertical line are
                    // collected and then sorted by column, so junctions come out one line at a
                    // time. The lines themselves are taken from top to bottom.
                    for (hv_Index = 1; hv_Index.Continue(end_val60, step_val60); hv_Index = hv_Index.TupleAdd(step_val60))
                    {
                        // Per-line lists, cleared for each horizontal line so that the column sort
                        // below works on this line's crossings only.
                        hv_RowJuncRow_li_col = new HTuple();
                        hv_ColJuncRow_li_col = new HTuple();
                        //横线获取
                        ho_RowLine.Dispose();
                        HOperatorSet.SelectObj(ho_inputLines, out ho_RowLine, hv_Index);
                        HOperatorSet.GetContourXld(ho_RowLine, out hv_RowCross11, out hv_ColCross11);
                        HTuple end_val68 = hv_ColumnLineCount;
                        HTuple step_val68 = 1;
                        for (hv_Index2 = 1; hv_Index2.Continue(end_val68, step_val68); hv_Index2 = hv_Index2.TupleAdd(step_val68))
                        {
                            //纵线
                            ho_ColumnLine.Dispose();
                            HOperatorSet.SelectObj(ho_Lines1, out ho_ColumnLine, hv_Index2);
                            HOperatorSet.GetContourXld(ho_ColumnLine, out hv_RowCross12, out hv_ColCross12);
                            // In "mutual" mode the result holds the points where both contours
                            // actually cross. A bent contour can cross more than once, and lines
                            // that do not reach each other give no point.
                            HOperatorSet.IntersectionContoursXld(ho_RowLine, ho_ColumnLine, "mutual", out hv_RowCross13, out hv_ColCross13, out hv_IntersectionSort);
                            // Several hits are averaged into one junction; for example, (100, 200)
                            // and (102, 204) become (101, 202). One hit is appended as is, and no
                            // hit appends nothing. A missed crossing therefore shortens the list,
                            // and the count no longer equals rows times columns.
                            if ((int)(new HTuple((new HTuple(hv_RowCross13.TupleLength())).TupleGreater(
                                1))) != 0)
                            {
                                // The sums start at 0. The loop counts from 1 to n and reads entry
                                // Number−1, then both sums are divided by n.
                                hv_RowCross12_Tempe = 0;
                                hv_ColCross12_Tempe = 0;
                                HTuple end_val81 = new HTuple(hv_RowCross13.TupleLength());
                                HTuple step_val81 = 1;
                                for (hv_Number = 1; hv_Number.Continue(end_val81, step_val81); hv_Number = hv_Number.TupleAdd(step_val81))
                                {
                                    hv_RowCross12_Tempe = hv_RowCross12_Tempe + (hv_RowCross13.TupleSelect(
                                        hv_Number - 1));
                                    hv_ColCross12_Tempe = hv_ColCross12_Tempe + (hv_ColCross13.TupleSelect(
                                        hv_Number - 1));
                                }
                                hv_RowCross12_Tempe = hv_RowCross12_Tempe / (new HTuple(hv_RowCross13.TupleLength()
                                    ));
                                hv_ColCross12_Tempe = hv_ColCross12_Tempe / (new HTuple(hv_ColCross13.TupleLength()
                                    ));
                                hv_RowJuncCol_li_col = hv_RowJuncCol_li_col.TupleConcat(hv_RowCross12_Tempe);
                                hv_ColJuncCol_li_col = hv_ColJuncCol_li_col.TupleConcat(hv_ColCross12_Tempe);

                                hv_RowJuncRow_li_col = hv_RowJuncRow_li_col.TupleConcat(hv_RowCross12_Tempe);
                                hv_ColJuncRow_li_col = hv_ColJuncRow_li_col.TupleConcat(hv_ColCross12_Tempe);
                            }
                            else
                            {
                                hv_RowJuncCol_li_col = hv_RowJuncCol_li_col.TupleConcat(hv_RowCross13);
                                hv_ColJuncCol_li_col = hv_ColJuncCol_li_col.TupleConcat(hv_ColCross13);
                                hv_RowJuncRow_li_col = hv_RowJuncRow_li_col.TupleConcat(hv_RowCross13);
                                hv_ColJuncRow_li_col = hv_ColJuncRow_li_col.TupleConcat(hv_ColCross13);
                            }
                        }
                        // The index list starts as 0..n−1 and gets the same swaps as the columns.
                        // This records which original entry each sorted column came from.
                        hv_indices11 = new HTuple();
                        HTuple end_val110 = (new HTuple(hv_ColJuncRow_li_col.TupleLength())
                            ) - 1;
                        HTuple step_val110 = 1;
                        for (hv_Index2 = 0; hv_Index2.Continue(end_val110, step_val110); hv_Index2 = hv_Index2.TupleAdd(step_val110))
                        {
                            if (hv_indices11 == null)
                                hv_indices11 = new HTuple();
                            hv_indices11[hv_Index2] = hv_Index2;
                        }
                        HTuple end_val112 = (new HTuple(hv_ColJuncRow_li_col.TupleLength())
                            ) - 1;
                        HTuple step_val112 = 1;
                        // Selection sort by column: for each position i, the smallest column in
                        // i..n−1 is swapped into i. Example: [300, 100, 200] becomes [100, 300,
                        // 200] with indices [1, 0, 2], then [100, 200, 300] with indices [1, 2,
                        // 0].
                        for (hv_Index2 = 0; hv_Index2.Continue(end_val112, step_val112); hv_Index2 = hv_Index2.TupleAdd(step_val112))
                        {
                            hv_Number = hv_Index2.Clone();
                            HTuple end_val114 = (new HTuple(hv_ColJuncRow_li_col.TupleLength())
                                ) - 1;
                            HTuple step_val114 = 1;
                            for (hv_Row = hv_Index2; hv_Row.Continue(end_val114, step_val114); hv_Row = hv_Row.TupleAdd(step_val114))
                            {
                                // Strict less-than keeps the earliest of equal minima, so equal
                                // columns are not swapped past each other.
                                if ((int)(new HTuple(((hv_ColJuncRow_li_col.TupleSelect(
                                    hv_Row))).TupleLess(hv_ColJuncRow_li_col.TupleSelect(hv_Number)))) != 0)
                                {
                                    hv_Number = hv_Row.Clone();
                                }
                            }
                            hv_Column = hv_ColJuncRow_li_col.TupleSelect(hv_Number);
                            hv_ColJuncRow_li_col[hv_Number] = hv_ColJuncRow_li_col.TupleSelect(
                                hv_Index2);
                            hv_ColJuncRow_li_col[hv_Index2] = hv_Column;
                            hv_Row = hv_indices11.TupleSelect(hv_Number);
                            hv_indices11[hv_Number] = hv_indices11.TupleSelect(hv_Index2);
                            hv_indices11[hv_Index2] = hv_Row;
                        }
                        HTuple end_val129 = (new HTuple(hv_indices11.TupleLength())
                            ) - 1;
                        HTuple step_val129 = 1;
                        // Rows were not swapped, so they are read through the index list. With
                        // indices [1, 2, 0] the rows come out as row[1], row[2], row[0], in step
                        // with the sorted columns.
                        for (hv_Index2 = 0; hv_Index2.Continue(end_val129, step_val129); hv_Index2 = hv_Index2.TupleAdd(step_val129))
                        {
                            hv_RowRealJunction = hv_RowRealJunction.TupleConcat(hv_RowJuncRow_li_col.TupleSelect(
                                hv_indices11.TupleSelect(hv_Index2)));
                            hv_ColRealJunction = hv_ColRealJunction.TupleConcat(hv_ColJuncRow_li_col.TupleSelect(
                                hv_Index2));
                        }
                    }
                    ho_Cross1.Dispose();
                    // Draws a cross of size 30 at every junction, turned by 0.785398 rad, a
                    // quarter of π, so it looks like an X.
                    HOperatorSet.GenCrossContourXld(out ho_Cross1, hv_RowRealJunction, hv_ColRealJunction,
                        30, 0.785398);

                    //第2幅图像处理
                    HOperatorSet.GetImageSize(InputImage2, out hv_Width2, out hv_Height2);
                    // Image 2 goes through the same steps as image 1 with the A2 settings. Its
                    // junctions go to the ...2 fields and its lines to the ...2 copies.
                    ho_Image.Dispose();
                    HOperatorSet.Rgb1ToGray(InputImage2, out ho_Image);
                    ho_Lines.Dispose();
                    HOperatorSet.LinesGauss(ho_Image, out ho_Lines, MyDatas.dGridSmoothA2, MyDatas.dGridContractLowA2,
                    MyDatas.dGridContractHeighA2, "dark", "false", "none", "true");
                    HOperatorSet.SegmentContoursXld(ho_Lines, out ho_UnionLines, "lines", 5, 2, 1);
                    ho_SelectedLines.Dispose();
                    HOperatorSet.SelectContoursXld(ho_UnionLines, out ho_SelectedLines, "contour_length",
                        MyDatas.dGridLineMin1A2, 1000, -0.5, 0.5);
                    ho_SegmentLines.Dispose();
                    HOperatorSet.UnionCollinearContoursXld(ho_SelectedLines, out ho_SegmentLines,
                        100, 10, 100, (new HTuple(10)).TupleRad(), "attr_keep");
                    ho_UnionLines1.Dispose();
                    HOperatorSet.SelectContoursXld(ho_SegmentLines, out ho_UnionLines1, "contour_length",
                        MyDatas.dGridLineMin2A2, 15000, -0.5, 0.5);
                    // Same smoothing as for image 1, done before counting and classing the merged
                    // contours.
                    HOperatorSet.SmoothContoursXld(ho_UnionLines1, out ho_UnionLines1, 9);
                    HOperatorSet.CountObj(ho_UnionLines1, out hv_Cnt1);
                    ho_inputLines.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_inputLines);
                    ho_Lines1.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Lines1);
                    //区分横纵轴
                    HTuple end_val160 = hv_Cnt1;
                    HTuple step_val160 = 1;
                    for (hv_Index = 1; hv_Index.Continue(end_val160, step_val160); hv_Index = hv_Index.TupleAdd(step_val160))
                    {
                        ho_ObjectSelected.Dispose();
                        HOperatorSet.SelectObj(ho_UnionLines1, out ho_ObjectSelected, hv_Index);
                        HOperatorSet.FitLineContourXld(ho_ObjectSelected, "tukey", -1, 0, 5, 2, out hv_RowBegin,
                            out hv_ColBegin, out hv_RowEnd, out hv_ColEnd, out hv_Nr, out hv_Nc, out hv_Dist);
                        HOperatorSet.LengthXld(ho_ObjectSelected, out hv_Length);
                        hv_Phi = (-hv_Nr).TupleAtan2(hv_Nc);
                        // The length test repeats dGridLineMin2A2, as for image 1.
                        if ((int)(new HTuple(hv_Phi.TupleAbs().TupleLess((new HTuple(5)).TupleRad())).TupleAnd(
                            new HTuple(hv_Length.TupleGreater(MyDatas.dGridLineMin2A2)))) != 0)
                        {
                            HObject ho_ExpTmpOutVar;
                            HOperatorSet.ConcatObj(ho_Lines1, ho_ObjectSelected, out ho_ExpTmpOutVar);
                            ho_Lines1.Dispose();
                            ho_Lines1 = ho_ExpTmpOutVar;
                        }
                        if ((int)(new HTuple(new HTuple(((new HTuple(85)).TupleRad()).TupleLess(hv_Phi.TupleAbs())).TupleAnd(
                            new HTuple(hv_Phi.TupleAbs().TupleLess((new HTuple(95)).TupleRad())))).TupleAnd(
                            new HTuple(hv_Length.TupleGreater(MyDatas.dGridLineMin2A2)))) != 0)
                        {
                            HObject ho_ExpTmpOutVar;
                            HOperatorSet.ConcatObj(ho_inputLines, ho_ObjectSelected, out ho_ExpTmpOutVar);
                            ho_inputLines.Dispose();
                            ho_inputLines = ho_ExpTmpOutVar;
                        }
                    }
                    hv_RowJuncCol_li_col = new HTuple();
                    hv_ColJuncCol_li_col = new HTuple();
                    // Reset before appending, for the same reason as the image 1 fields.
                    hv_RowRealJunction2 = new HTuple();
                    hv_ColRealJunction2 = new HTuple();
                    // Top-to-bottom order of image 2's lines. It gives the same line-by-line
                    // layout as image 1, so both images pair with the same world grid.
                    HOperatorSet.SortContoursXld(ho_inputLines, out ho_inputLines, "upper_left", "true", "row");
                    HOperatorSet.CountObj(ho_inputLines, out hv_Cnt);
                    HOperatorSet.CountObj(ho_Lines1, out hv_ColumnLineCount);
                    ho_LinesVertical2.Dispose();
                    HOperatorSet.CopyObj(ho_Lines1, out ho_LinesVertical2, 1, hv_ColumnLineCount);
                    ho_LinesHorizontal2.Dispose();
                    HOperatorSet.CopyObj(ho_inputLines, out ho_LinesHorizontal2, 1, hv_Cnt);
                    HTuple end_val173 = hv_Cnt;
                    HTuple step_val173 = 1;
                    for (hv_Index = 1; hv_Index.Continue(end_val173, step_val173); hv_Index = hv_Index.TupleAdd(step_val173))
                    {
                        hv_RowJuncRow_li_col = new HTuple();
                        hv_ColJuncRow_li_col = new HTuple();
                        //横线获取
                        ho_RowLine.Dispose();
                        HOperatorSet.SelectObj(ho_inputLines, out ho_RowLine, hv_Index);
                        HOperatorSet.GetContourXld(ho_RowLine, out hv_RowCross11, out hv_ColCross11);
                        HTuple end_val181 = hv_ColumnLineCount;
                        HTuple step_val181 = 1;
                        for (hv_Index2 = 1; hv_Index2.Continue(end_val181, step_val181); hv_Index2 = hv_Index2.TupleAdd(step_val181))
                        {
                            //纵线
                            ho_ColumnLine.Dispose();
                            HOperatorSet.SelectObj(ho_Lines1, out ho_ColumnLine, hv_Index2);
                            HOperatorSet.GetContourXld(ho_ColumnLine, out hv_RowCross12, out hv_ColCross12);
                            HOperatorSet.IntersectionContoursXld(ho_RowLine, ho_ColumnLine, "mutual", out hv_RowCross13, out hv_ColCross13, out hv_IntersectionSort);
                            // Averaging of several hits as for image 1. For example, three hits at
                            // columns 400, 401 and 405 give column 402.
                            if ((int)(new HTuple((new HTuple(hv_RowCross13.TupleLength())).TupleGreater(
                                1))) != 0)
                            {
                                hv_RowCross12_Tempe = 0;
                                hv_ColCross12_Tempe = 0;
                                HTuple end_val194 = new HTuple(hv_RowCross13.TupleLength());
                                HTuple step_val194 = 1;
                                for (hv_Number = 1; hv_Number.Continue(end_val194, step_val194); hv_Number = hv_Number.TupleAdd(step_val194))
                                {
                                    hv_RowCross12_Tempe = hv_RowCross12_Tempe + (hv_RowCross13.TupleSelect(
                                        hv_Number - 1));
                                    hv_ColCross12_Tempe = hv_ColCross12_Tempe + (hv_ColCross13.TupleSelect(
                                        hv_Number - 1));
                                }
                                hv_RowCross12_Tempe = hv_RowCross12_Tempe / (new HTuple(hv_RowCross13.TupleLength()
                                    ));
                                hv_ColCross12_Tempe = hv_ColCross12_Tempe / (new HTuple(hv_ColCross13.TupleLength()
                                    ));
                                hv_RowJuncCol_li_col = hv_RowJuncCol_li_col.TupleConcat(hv_RowCross12_Tempe);
                                hv_ColJuncCol_li_col = hv_ColJuncCol_li_col.TupleConcat(hv_ColCross12_Tempe);

                                hv_RowJuncRow_li_col = hv_RowJuncRow_li_col.TupleConcat(hv_RowCross12_Tempe);
                                hv_ColJuncRow_li_col = hv_ColJuncRow_li_col.TupleConcat(hv_ColCross12_Tempe);
                            }
                            else
                            {
                                hv_RowJuncCol_li_col = hv_RowJuncCol_li_col.TupleConcat(hv_RowCross13);
                                hv_ColJuncCol_li_col = hv_ColJuncCol_li_col.TupleConcat(hv_ColCross13);
                                hv_RowJuncRow_li_col = hv_RowJuncRow_li_col.TupleConcat(hv_RowCross13);
                                hv_ColJuncRow_li_col = hv_ColJuncRow_li_col.TupleConcat(hv_ColCross13);
                            }
                        }
                        hv_indices11 = new HTuple();
                        HTuple end_val223 = (new HTuple(hv_ColJuncRow_li_col.TupleLength())
                            ) - 1;
                        HTuple step_val223 = 1;
                        for (hv_Index2 = 0; hv_Index2.Continue(end_val223, step_val223); hv_Index2 = hv_Index2.TupleAdd(step_val223))
                        {
                            if (hv_indices11 == null)
                                hv_indices11 = new HTuple();
                            hv_indices11[hv_Index2] = hv_Index2;
                        }
                        HTuple end_val225 = (new HTuple(hv_ColJuncRow_li_col.TupleLength())
                            ) - 1;
                        HTuple step_val225 = 1;
                        // The same column selection sort as for image 1. For example, columns [50,
                        // 40] swap to [40, 50] with indices [1, 0].
                        for (hv_Index2 = 0; hv_Index2.Continue(end_val225, step_val225); hv_Index2 = hv_Index2.TupleAdd(step_val225))
                        {
                            hv_Number = hv_Index2.Clone();
                            HTuple end_val227 = (new HTuple(hv_ColJuncRow_li_col.TupleLength())
                                ) - 1;
                            HTuple step_val227 = 1;
                            for (hv_Row = hv_Index2; hv_Row.Continue(end_val227, step_val227); hv_Row = hv_Row.TupleAdd(step_val227))
                            {
                                if ((int)(new HTuple(((hv_ColJuncRow_li_col.TupleSelect(
                                    hv_Row))).TupleLess(hv_ColJuncRow_li_col.TupleSelect(hv_Number)))) != 0)
                                {
                                    hv_Number = hv_Row.Clone();
                                }
                            }
                            hv_Column = hv_ColJuncRow_li_col.TupleSelect(hv_Number);
                            hv_ColJuncRow_li_col[hv_Number] = hv_ColJuncRow_li_col.TupleSelect(
                                hv_Index2);
                            hv_ColJuncRow_li_col[hv_Index2] = hv_Column;
                            hv_Row = hv_indices11.TupleSelect(hv_Number);
                            hv_indices11[hv_Number] = hv_indices11.TupleSelect(hv_Index2);
                            hv_indices11[hv_Index2] = hv_Row;
                        }
                        HTuple end_val242 = (new HTuple(hv_indices11.TupleLength())
                            ) - 1;
                        HTuple step_val242 = 1;
                        // Append this line's junctions in column order, with rows fetched through
                        // the permuted indices.
                        for (hv_Index2 = 0; hv_Index2.Continue(end_val242, step_val242); hv_Index2 = hv_Index2.TupleAdd(step_val242))
                        {
                            hv_RowRealJunction2 = hv_RowRealJunction2.TupleConcat(hv_RowJuncRow_li_col.TupleSelect(
                                hv_indices11.TupleSelect(hv_Index2)));
                            hv_ColRealJunction2 = hv_ColRealJunction2.TupleConcat(hv_ColJuncRow_li_col.TupleSelect(
                                hv_Index2));
                        }
                    }
                    ho_Cross2.Dispose();
                    // Markers for image 2, with the same size and angle as image 1.
                    HOperatorSet.GenCrossContourXld(out ho_Cross2, hv_RowRealJunction2, hv_ColRealJunction2,
                        30, 0.785398);
                }
                else
                {
                    // Given points: the sizes still come from the images for the camera parameters
                    // and maps. The line and marker fields stay empty on this path.
                    HOperatorSet.GetImageSize(InputImage1, out hv_Width1, out hv_Height1);
                    HOperatorSet.GetImageSize(InputImage2, out hv_Width2, out hv_Height2);
                    hv_ColRealJunction = new HTuple();
                    hv_RowRealJunction = new HTuple();
                    // Copies each (x, y) pair in turn: x is the column and y the row.
                    for (int i = 0; i < MyDatas.xArrayA.Length; i++)
                    {
                        hv_ColRealJunction = hv_ColRealJunction.TupleConcat(MyDatas.xArrayA[i]);
                        hv_RowRealJunction = hv_RowRealJunction.TupleConcat(MyDatas.yArrayA[i]);
                    }
                    hv_ColRealJunction2 = new HTuple();
                    hv_RowRealJunction2 = new HTuple();
                    for (int i = 0; i < MyDatas.xArrayB.Length; i++)
                    {
                        hv_ColRealJunction2 = hv_ColRealJunction2.TupleConcat(MyDatas.xArrayB[i]);
                        hv_RowRealJunction2 = hv_RowRealJunction2.TupleConcat(MyDatas.yArrayB[i]);
                    }
                    HTuple end_val405 = (new HTuple(hv_RowRealJunction.TupleLength()
                        )) - 1;
                    // The loop steps by one grid line, so each pass handles one block of
                    // nGridColumnNum points.
                    HTuple step_val405 = MyDatas.nGridColumnNum;
                    // First all points are sorted by row, so the first nGridColumnNum points form
                    // the top line, the next block the second, and so on. This holds while every
                    // point of a line lies above every point of the next line. Each block is then
                    // sorted by column.
                    hv_RowRealJunctionSorte = hv_RowRealJunction.Clone();
                    hv_ColRealJunctionSorte = hv_ColRealJunction.Clone();
                    //优先选横坐标排序
                    sort_pairs(hv_RowRealJunctionSorte,
                        hv_ColRealJunctionSorte, "1", out hv_RowRealJunctionSorte,
                        out hv_ColRealJunctionSorte);
                    //再选纵坐标排序
                    for (hv_Index = 0; hv_Index.Continue(end_val405, step_val405); hv_Index = hv_Index.TupleAdd(step_val405))
                    {
                        // Example with 3 columns: rows sorted to [10, 12, 11, 50, 49, 51] make
                        // positions 0..2 the top line and 3..5 the next, each reordered by column.
                        // If the total is not a multiple of the block size, the last range runs
                        // past the end, which raises an error that the outer catch handles.
                        sort_pairs(hv_RowRealJunctionSorte.TupleSelectRange(hv_Index, hv_Index + (MyDatas.nGridColumnNum - 1)),
                            hv_ColRealJunctionSorte.TupleSelectRange(hv_Index, hv_Index + (MyDatas.nGridColumnNum - 1)),
                            "2", out hv_SortedRows, out hv_SortedCols);
                        // Writes the sorted block back into the same positions, using the index
                        // sequence Index .. Index+nGridColumnNum−1.
                        hv_RowRealJunctionSorte[HTuple.TupleGenSequence(hv_Index, hv_Index + (MyDatas.nGridColumnNum - 1), 1)] = hv_SortedRows;
                        hv_ColRealJunctionSorte[HTuple.TupleGenSequence(hv_Index, hv_Index + (MyDatas.nGridColumnNum - 1), 1)] = hv_SortedCols;
                    }
                    // The sorted copies replace the field values used by the calibration below.
                    hv_RowRealJunction = hv_RowRealJunctionSorte.Clone();
                    hv_ColRealJunction = hv_ColRealJunctionSorte.Clone();
                    HTuple end_val418 = (new HTuple(hv_RowRealJunction2.TupleLength()
                        )) - 1;
                    HTuple step_val418 = MyDatas.nGridColumnNum;
                    // The same two-stage sort for image 2's given points.
                    hv_RowRealJunction2Sorte = hv_RowRealJunction2.Clone();
                    hv_ColRealJunction2Sorte = hv_ColRealJunction2.Clone();
                    //优先选横坐标排序
                    sort_pairs(hv_RowRealJunction2Sorte,
                        hv_ColRealJunction2Sorte, "1", out hv_RowRealJunction2Sorte,
                        out hv_ColRealJunction2Sorte);
                    //再选纵坐标排序
                    for (hv_Index = 0; hv_Index.Continue(end_val418, step_val418); hv_Index = hv_Index.TupleAdd(step_val418))
                    {
                        sort_pairs(hv_RowRealJunction2Sorte.TupleSelectRange(hv_Index, hv_Index + (MyDatas.nGridColumnNum - 1)),
                            hv_ColRealJunction2Sorte.TupleSelectRange(hv_Index, hv_Index + (MyDatas.nGridColumnNum - 1)),
                            "2", out hv_SortedRows, out hv_SortedCols);
                        hv_RowRealJunction2Sorte[HTuple.TupleGenSequence(hv_Index, hv_Index + (MyDatas.nGridColumnNum - 1), 1)] = hv_SortedRows;
                        hv_ColRealJunction2Sorte[HTuple.TupleGenSequence(hv_Index, hv_Index + (MyDatas.nGridColumnNum - 1), 1)] = hv_SortedCols;
                    }
                    hv_RowRealJunction2 = hv_RowRealJunction2Sorte.Clone();
                    hv_ColRealJunction2 = hv_ColRealJunction2Sorte.Clone();
                }

                // World grid shared by both images, with Z = 0. For row r and column c counted
                // from 1, index nGridColumnNum·(r−1)+(c−1) gets X = nGridLen·(c−1) and Y =
                // nGridLen·(r−1). Example with 3 columns and nGridLen 5: row 2, column 3 is index
                // 5 at (10, 5, 0).
                hv_RowsFuxErr = new HTuple();
                hv_Pose1 = new HTuple();
                hv_Wear = new HTuple();
                HTuple end_val494 = new HTuple(MyDatas.nGridRowNum);
                HTuple step_val494 = 1;
                for (hv_Index = 1; hv_Index.Continue(end_val494, step_val494); hv_Index = hv_Index.TupleAdd(step_val494))
                {
                    HTuple end_val495 = new HTuple(MyDatas.nGridColumnNum);
                    HTuple step_val495 = 1;
                    for (hv_Index2 = 1; hv_Index2.Continue(end_val495, step_val495); hv_Index2 = hv_Index2.TupleAdd(step_val495))
                    {
                        if (hv_Pose1 == null)
                            hv_Pose1 = new HTuple();
                        hv_Pose1[(MyDatas.nGridColumnNum * (hv_Index - 1)) + (hv_Index2 - 1)] = (MyDatas.nGridLen * hv_Index2) - MyDatas.nGridLen;
                        if (hv_RowsFuxErr == null)
                            hv_RowsFuxErr = new HTuple();
                        hv_RowsFuxErr[(MyDatas.nGridColumnNum * (hv_Index - 1)) + (hv_Index2 - 1)] = (MyDatas.nGridLen * hv_Index) - MyDatas.nGridLen;
                        if (hv_Wear == null)
                            hv_Wear = new HTuple();
                        hv_Wear[(MyDatas.nGridColumnNum * (hv_Index - 1)) + (hv_Index2 - 1)] = 0;
                    }
                }

                // Start camera parameters of twelve values: eight fixed entries, then half the
                // image width and height, then the width and height themselves. For example, a
                // 2448 × 2048 image gives 1224, 1024, 2448, 2048.
                hv_ReZhiBiao = new HTuple();
                hv_ReZhiBiao[0] = 0.012;
                hv_ReZhiBiao[1] = 0;
                hv_ReZhiBiao[2] = 0;
                hv_ReZhiBiao[3] = 0;
                hv_ReZhiBiao[4] = 0;
                hv_ReZhiBiao[5] = 0;
                hv_ReZhiBiao[6] = 0.0000024;
                hv_ReZhiBiao[7] = 0.0000024;
                hv_ReZhiBiao = hv_ReZhiBiao.TupleConcat(hv_Width1 / 2);
                hv_ReZhiBiao = hv_ReZhiBiao.TupleConcat(hv_Height1 / 2);
                hv_ReZhiBiao = hv_ReZhiBiao.TupleConcat(hv_Width1);
                hv_ReZhiBiao = hv_ReZhiBiao.TupleConcat(hv_Height1);
                // Kept only to report the found count if the pose estimate fails.
                nPointCount1 = hv_RowRealJunction.Length;
                try
                {
                    // VectorToPose estimates the pose of the grid plane from the world–image point
                    // pairs and the start parameters. That pose is the starting point for
                    // CameraCalibration. If it throws, the message shows the found and required
                    // counts and the method returns false at once.
                    HOperatorSet.VectorToPose(hv_Pose1, hv_RowsFuxErr, hv_Wear, hv_RowRealJunction, hv_ColRealJunction, hv_ReZhiBiao, "iterative", "error", out hv_WorldPose, out hv_PeErr);

                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("第1幅图提取点数为:" + nPointCount1 + "  实际要求提取的点数为：" + hv_Pose1.Length);
                    return false;
                }
                try
                {
                    // CameraCalibration with "all" refines every camera parameter and the pose
                    // from the same pairs. hv_CovParm1 receives the camera parameters and
                    // hv_CovParm2 the pose of image 1. A failure here only shows a message, and
                    // execution goes on.
                    HOperatorSet.CameraCalibration(hv_Pose1, hv_RowsFuxErr, hv_Wear, hv_RowRealJunction,
                        hv_ColRealJunction, hv_ReZhiBiao, hv_WorldPose, "all", out hv_CovParm1, out hv_CovParm2,
                        out hv_Errors);
                }
                catch (System.Exception ex1)
                {
                    System.Windows.Forms.MessageBox.Show(ex1.Message);
                }
                // The same fixed start values for image 2, combined with image 2's own size.
                hv_ReZhiBiao1 = new HTuple();
                hv_ReZhiBiao1[0] = 0.012;
                hv_ReZhiBiao1[1] = 0;
                hv_ReZhiBiao1[2] = 0;
                hv_ReZhiBiao1[3] = 0;
                hv_ReZhiBiao1[4] = 0;
                hv_ReZhiBiao1[5] = 0;
                hv_ReZhiBiao1[6] = 0.0000024;
                hv_ReZhiBiao1[7] = 0.0000024;
                hv_ReZhiBiao1 = hv_ReZhiBiao1.TupleConcat(hv_Width2 / 2);
                hv_ReZhiBiao1 = hv_ReZhiBiao1.TupleConcat(hv_Height2 / 2);
                hv_ReZhiBiao1 = hv_ReZhiBiao1.TupleConcat(hv_Width2);
                hv_ReZhiBiao1 = hv_ReZhiBiao1.TupleConcat(hv_Height2);
                nPointCount2 = hv_RowRealJunction2.Length;
                try
                {
                    // hv_WorldPose is overwritten with image 2's start pose. Only the calibrated
                    // outputs of each image are used after this point.
                    HOperatorSet.VectorToPose(hv_Pose1, hv_RowsFuxErr, hv_Wear, hv_RowRealJunction2, hv_ColRealJunction2, hv_ReZhiBiao1, "iterative", "error", out hv_WorldPose, out hv_PeErr21);

                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("第2幅图提取点数为:" + nPointCount2 + "  实际要求提取的点数为：" + hv_Pose1.Length);
                    return false;
                }
                // Image 2's calibration has no local handler, so a failure goes straight to the
                // outer catch. hv_CovParm11 and hv_CovParm22 receive its camera parameters and
                // pose.
                HOperatorSet.CameraCalibration(hv_Pose1, hv_RowsFuxErr, hv_Wear, hv_RowRealJunction2,
                    hv_ColRealJunction2, hv_ReZhiBiao1, hv_WorldPose, "all", out hv_CovParm11, out hv_CovParm22,
                    out hv_Errors1);

                HOperatorSet.ImagePointsToWorldPlane(hv_CovParm11, hv_CovParm22, 816.5, 2392, "m", out hv_RowMosaicMap, out hv_ColMosaicMap);
                // World shift applied, by inversion, when the second map is placed.
                hv_Dis = MyDatas.nGridsDis;

                // Output scale in world units per pixel: 2·nGridLen divided by the pixel distance
                // between entries nGridNum/2−5 and nGridNum/2−3. Example: 64 points on an 8-column
                // grid give indices 27 and 29, two cells apart on one line. At 250 pixels apart
                // with nGridLen 5, the scale is 10/250 = 0.04. At least 10 points are needed so
                // the first index is not negative.
                HTuple nGridNum = new HTuple(hv_RowRealJunction.TupleLength());
                HOperatorSet.DistancePp(
                    hv_RowRealJunction.TupleSelect(nGridNum / 2 - 5), hv_ColRealJunction.TupleSelect(nGridNum / 2 - 5),
                    hv_RowRealJunction.TupleSelect(nGridNum / 2 - 3), hv_ColRealJunction.TupleSelect(nGridNum / 2 - 3),
                    out hv_Distance1);

                hv_JudDist1 = (MyDatas.nGridLen * 2 / hv_Distance1);

                // Image 2 uses the same two positions, taken from image 1's count. Both lists have
                // that count when each matches the grid size.
                HOperatorSet.DistancePp(hv_RowRealJunction2.TupleSelect(nGridNum / 2 - 5), hv_ColRealJunction2.TupleSelect(nGridNum / 2 - 5), hv_RowRealJunction2.TupleSelect(nGridNum / 2 - 3), hv_ColRealJunction2.TupleSelect(nGridNum / 2 - 3), out hv_Distance2);
                hv_JudDist2 = (MyDatas.nGridLen * 2) / hv_Distance2;
                // Average of both scales; for example, 0.040 and 0.042 give 0.041. Both maps use
                // it, so their pixels cover the same world size.
                hv_JudDist1 = (hv_JudDist1 + hv_JudDist2) / 2;

                hv_BorderInPer = MyDatas.BorderInPer;//边界百分比
                hv_OverlapInPer = MyDatas.OverlapInPer;//重叠百分比


                // Image 1 area in pixels: the top and left edges lie at BorderInPer percent of
                // height and width. For example, 5 percent of 2048 × 2448 gives row 102.4 and
                // column 122.4. The projection returns world X, then Y, so hv_NewH1 is X and
                // hv_NewW1 is Y.
                hv_BorderYTop = hv_Height1 * hv_BorderInPer / 100.0;
                hv_BorderXLeft = hv_Width1 * hv_BorderInPer / 100.0;
                HOperatorSet.ImagePointsToWorldPlane(hv_CovParm1, hv_CovParm2, hv_BorderYTop, hv_BorderXLeft, "m", out hv_NewH1, out hv_NewW1);//获取左上角的坐标

                // Bottom-left point: row at (100 − BorderInPer) percent of the height, same left
                // column. Only its Y, hv_NewWRow2_1, is used.
                hv_NewHRow2 = hv_Height1 * (100 - hv_BorderInPer) / 100.0;
                // Right edge column at (100 − OverlapInPer/2) percent. With 20 percent and 2448
                // columns, that is 2203.2.
                hv_NewWRow2 = hv_Width1 * (100 - hv_OverlapInPer / 2.0) / 100.0;
                HOperatorSet.ImagePointsToWorldPlane(hv_CovParm1, hv_CovParm2, hv_NewHRow2, hv_BorderXLeft, "m", out hv_NewHRow2_1, out hv_NewWRow2_1);

                // Top-right point. Only its X, hv_NewHCol2, is used.
                HOperatorSet.ImagePointsToWorldPlane(hv_CovParm1, hv_CovParm2, hv_BorderYTop, hv_NewWRow2, "m", out hv_NewHCol2, out hv_NewWCol2);

                // Map height is the world Y span from top-left to bottom-left divided by the
                // scale. Map width is the X span from top-left to top-right divided by the scale.
                // For example, a span of 36 at 0.04 gives 900. TupleInt drops the fraction.
                hv_NewH = ((hv_NewWRow2_1 - hv_NewW1) / hv_JudDist1).TupleInt();
                hv_NewW = ((hv_NewHCol2 - hv_NewH1) / hv_JudDist1).TupleInt();
                // Moves the pose origin to the top-left world point (X hv_NewH1, Y hv_NewW1), so
                // the map's first pixel starts there.
                HOperatorSet.SetOriginPose(hv_CovParm2, hv_NewH1, hv_NewW1, 0, out hv_MosaicMap);

                OutMapSingle1.Dispose();
                // Input size is the full image 1. The output is hv_NewW × hv_NewH pixels, each
                // hv_JudDist1 world units wide, with bilinear interpolation.
                HOperatorSet.GenImageToWorldPlaneMap(out OutMapSingle1, hv_CovParm1, hv_MosaicMap    
                    , hv_Width1, hv_Height1, hv_NewW, hv_NewH, hv_JudDist1, "bilinear");

                //第2幅图像
                HOperatorSet.HomMat3dIdentity(out hv_HomMat3dIdentity);
                // The second map starts where the first one ends: X = hv_NewH1 +
                // hv_JudDist1·hv_NewW + OffSetX and Y = hv_NewW1 + OffSetY. The inverse shift by
                // hv_Dis is then composed in. All of these are pure translations, so the net start
                // X is reduced by hv_Dis. Example: 2 + 36 + 0 − 30 = 8.
                HOperatorSet.HomMat3dTranslateLocal(hv_HomMat3dIdentity, hv_NewH1 + (hv_JudDist1 * hv_NewW) + MyDatas.OffSetX, hv_NewW1 + MyDatas.OffSetY, 0, out hv_HomMat3dXLeft);
                HOperatorSet.HomMat3dTranslateLocal(hv_HomMat3dIdentity, hv_Dis, 0, 0, out hv_HomMat3dYTop);
                HOperatorSet.HomMat3dInvert(hv_HomMat3dYTop, out hv_HomMat3dInvert);
                HOperatorSet.HomMat3dCompose(hv_HomMat3dInvert, hv_HomMat3dXLeft, out hv_HomMat3dCompose);
                // Image 2's pose becomes a matrix and is composed on the left, so the translation
                // acts first. The new origin is therefore that shifted point in image 2's grid
                // frame, and converting back gives the map pose.
                HOperatorSet.PoseToHomMat3d(hv_CovParm22, out hv_DetHomMat3d);


                HOperatorSet.HomMat3dCompose(hv_DetHomMat3d, hv_HomMat3dCompose, out hv_HomMat3dCompose2);
                HOperatorSet.HomMat3dToPose(hv_HomMat3dCompose2, out hv_PoseR);

                OutMapSingle2.Dispose();
                // The second map has the same size and scale as the first, so the two tiles have
                // matching dimensions for tiling.
                HOperatorSet.GenImageToWorldPlaneMap(out OutMapSingle2, hv_CovParm11, hv_PoseR
                    , hv_Width2, hv_Height2, hv_NewW, hv_NewH, hv_JudDist1, "bilinear");
                //实施拼图
                ho_Image_Add.Dispose();
                // Applies the new maps. TwoImagesMosaic repeats these same steps for later image
                // pairs.
                HOperatorSet.MapImage(InputImage1, OutMapSingle1, out ho_Image_Add);
                ho_Image1_Th1.Dispose();
                HOperatorSet.MapImage(InputImage2, OutMapSingle2, out ho_Image1_Th1);
                ho_ImageMosaic.Dispose();
                HOperatorSet.ConcatObj(ho_Image_Add, ho_Image1_Th1, out ho_ImageMosaic);

                System.GC.Collect();
                //拼接之后使两图像竖直对齐
                OutMosaicImage.Dispose();
                // Image 1 goes on the left and image 2 on the right. The result is 2·hv_NewW wide
                // and hv_NewH high.
                HOperatorSet.TileImages(ho_ImageMosaic, out OutMosaicImage, 2, "vertical");
                HOperatorSet.GetImageSize(OutMosaicImage, out hv_ImageWidth, out hv_ImageHeight);


                // Working objects are disposed on both exits. The public fields and the two maps
                // stay alive for the caller and for TwoImagesMosaic.
                ho_GrayImage.Dispose();
                ho_Lines.Dispose();
                ho_UnionLines.Dispose();
                ho_SelectedLines.Dispose();
                ho_SegmentLines.Dispose();
                ho_UnionLines1.Dispose();
                ho_inputLines.Dispose();
                ho_Lines1.Dispose();
                ho_ObjectSelected.Dispose();
                ho_RowLine.Dispose();
                ho_ColumnLine.Dispose();
                ho_Image.Dispose();
                ho_ImageMosaic.Dispose();
                ho_Image_Add.Dispose();
                ho_Image1_Th1.Dispose();
                GC.Collect();
                return true;
            }
            catch (System.Exception ex)
            {
                // Exceptions outside the local handlers end here: the same disposals, a message
                // box with the error text, and false.
                ho_GrayImage.Dispose();
                ho_Lines.Dispose();
                ho_UnionLines.Dispose();
                ho_SelectedLines.Dispose();
                ho_SegmentLines.Dispose();
                ho_UnionLines1.Dispose();
                ho_inputLines.Dispose();
                ho_Lines1.Dispose();
                ho_ObjectSelected.Dispose();
                ho_RowLine.Dispose();
                ho_ColumnLine.Dispose();
                ho_Image.Dispose();
                ho_ImageMosaic.Dispose();
                ho_Image_Add.Dispose();
                ho_Image1_Th1.Dispose();
                GC.Collect();
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 两图拼接
        /// </summary>
        public bool ImageMosaicProcess(HObject InputImage1, HObject InputImage2, HObject Region1
            , HObject Region2
            , int GridNumsRow, int GridNumsCol, double GridLen, double GridsDis,
             int MeanLeft, int DynTheshLeft, int MinLenLeft, int MeanRight, int DynTheshRight, int MinLenRight,
             int BorderInPer, int OverlapInPer,
            double OffSetX, double OffSetY)
        {
            // Same calibration and stitching as the struct overload. Here the grid is found by
            // thresholding each image inside a given region, and the settings are passed one by
            // one. GridNumsRow × GridNumsCol world points with spacing GridLen are generated.
            HObject ho_GrayImage = null, ho_Lines;
            HObject ho_UnionLines;
            HOperatorSet.GenEmptyObj(out ho_GrayImage);
            HOperatorSet.GenEmptyObj(out ho_Lines);
            HObject ho_SelectedLines, ho_SegmentLines;
            HObject ho_UnionLines1;
            HOperatorSet.GenEmptyObj(out ho_UnionLines);
            HOperatorSet.GenEmptyObj(out ho_SelectedLines);
            HOperatorSet.GenEmptyObj(out ho_SegmentLines);
            HOperatorSet.GenEmptyObj(out ho_UnionLines1);
            HObject ho_inputLines = null, ho_Lines1 = null, ho_SelectedLines2 = null, ho_ObjectSelected = null;
            HObject ho_SegmentLines1;
            HObject ho_SelectedLines3;
            HObject ho_RowLine, ho_Skeleton, ho_Image;
            HOperatorSet.GenEmptyObj(out ho_inputLines);
            HOperatorSet.GenEmptyObj(out ho_Lines1);
            HOperatorSet.GenEmptyObj(out ho_SelectedLines2);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HOperatorSet.GenEmptyObj(out ho_SegmentLines1);
            HOperatorSet.GenEmptyObj(out ho_SelectedLines3);
            HOperatorSet.GenEmptyObj(out ho_LinesVertical1);
            HOperatorSet.GenEmptyObj(out ho_LinesHorizontal1);
            HOperatorSet.GenEmptyObj(out ho_LinesVertical2);
            HOperatorSet.GenEmptyObj(out ho_LinesHorizontal2);
            HOperatorSet.GenEmptyObj(out ho_RowLine);
            HOperatorSet.GenEmptyObj(out ho_Cross1);
            HOperatorSet.GenEmptyObj(out ho_Skeleton);
            HOperatorSet.GenEmptyObj(out ho_Image);
            HObject ho_ColumnLine = null;
            HObject ho_ImageMosaic;
            HObject ho_Image_Add, ho_Image1_Th1;
            HOperatorSet.GenEmptyObj(out ho_Image_Add);
            HOperatorSet.GenEmptyObj(out ho_Image1_Th1);
            HOperatorSet.GenEmptyObj(out ho_ColumnLine);
            HOperatorSet.GenEmptyObj(out ho_Cross2);
            HOperatorSet.GenEmptyObj(out ho_ImageMosaic);
            HOperatorSet.GenEmptyObj(out OutMapSingle1);
            HOperatorSet.GenEmptyObj(out OutMapSingle2);
            // These locals hide the fields of the same names, so this overload leaves the size
            // fields unchanged.
            HTuple hv_Width1 = null, hv_Height1 = null;
            HTuple hv_Width2 = null, hv_Height2 = null;
            HTuple hv_RowCross11 = null;
            HTuple hv_ColCross11 = null;
            HTuple hv_RowCross12 = null;
            HTuple hv_ColCross12 = null, hv_RowCross13 = null, hv_ColCross13 = null;
            HTuple hv_RowCross12_Tempe = null;
            HTuple hv_ColCross12_Tempe = null, hv_IntersectionSort = null;

            HTuple hv_Cnt1 = new HTuple(), hv_Cnt = new HTuple();
            HTuple hv_RowJuncCol_li_col = new HTuple(), hv_ColJuncCol_li_col = new HTuple();
            HTuple hv_RowJuncRow_li_col = new HTuple(), hv_ColJuncRow_li_col = new HTuple();
            HTuple hv_indices11 = null;
            HTuple hv_Index = new HTuple();
            HTuple hv_Index2 = null, hv_Number = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            //垂直方向上的线条数量
            HTuple hv_ColumnLineCount = new HTuple();
            HTuple hv_RowBegin = null, hv_ColBegin = null, hv_RowEnd = null, hv_ColEnd = null;
            HTuple hv_Nr = null, hv_Nc = null, hv_Dist = null;
            HTuple hv_Length = new HTuple(), hv_Phi = new HTuple();

            HTuple hv_PeErr = new HTuple();
            HTuple hv_ReZhiBiao = new HTuple(), hv_Dis = new HTuple();
            HTuple hv_RowMosaicMap = new HTuple(), hv_ColMosaicMap = new HTuple();
            HTuple hv_WorldPose = new HTuple(), hv_CovParm1 = new HTuple();
            HTuple hv_CovParm2 = new HTuple(), hv_Errors = new HTuple(), hv_PeErr21 = new HTuple();
            HTuple hv_Errors1 = new HTuple();
            HTuple hv_ReZhiBiao1 = new HTuple();
            HTuple hv_Wear = new HTuple();
            HTuple hv_DetHomMat3d = new HTuple();
            HTuple hv_RowsFuxErr = new HTuple();
            HTuple hv_CovParm11 = new HTuple();
            HTuple hv_CovParm22 = new HTuple();
            HTuple hv_Distance1 = new HTuple();
            HTuple hv_Distance2 = new HTuple();
            HTuple hv_JudDist1 = new HTuple();
            HTuple hv_JudDist2 = new HTuple();
            HTuple hv_BorderInPer = new HTuple(), hv_OverlapInPer = new HTuple();
            HTuple hv_BorderYTop = new HTuple(), hv_BorderXLeft = new HTuple();
            HTuple hv_NewW1 = new HTuple(), hv_NewH1 = new HTuple();
            HTuple hv_NewWRow2 = new HTuple(), hv_NewHRow2 = new HTuple();
            HTuple hv_NewH = new HTuple(), hv_NewW = new HTuple(), hv_NewWRow2_1 = new HTuple();
            HTuple hv_NewHRow2_1 = new HTuple(), hv_NewWCol2 = new HTuple(), hv_NewHCol2 = new HTuple();
            HTuple hv_HomMat3dIdentity = new HTuple();
            HTuple hv_MosaicMap = new HTuple(), hv_Pose1 = new HTuple();
            HTuple hv_HomMat3dXLeft = new HTuple();
            HTuple hv_HomMat3dCompose = new HTuple(), hv_HomMat3dYTop = new HTuple();
            HTuple hv_HomMat3dInvert = new HTuple();
            HTuple hv_HomMat3dCompose2 = new HTuple(), hv_PoseR = new HTuple();
            HTuple hv_ImageWidth = new HTuple();
            HTuple hv_ImageHeight = new HTuple();
            try
            {
                int nPointCount1, nPointCount2;
                HOperatorSet.GetImageSize(InputImage1, out hv_Width1, out hv_Height1);

                ho_GrayImage.Dispose();
                HOperatorSet.Rgb1ToGray(InputImage1, out ho_GrayImage);
                ho_Image_Add.Dispose();
                // The mean image is computed only inside Region1. The threshold below then
                // compares the gray image against that local background.
                HOperatorSet.ReduceDomain(ho_GrayImage, Region1, out ho_Image_Add);

                ho_Lines1.Dispose();
                // A MeanLeft × MeanLeft mean filter gives the local background brightness around
                // each pixel.
                HOperatorSet.MeanImage(ho_Image_Add, out ho_Lines1, MeanLeft, MeanLeft);
                
                ho_Lines.Dispose();
                // "dark" keeps pixels at least DynTheshLeft gray values darker than the local
                // mean. For example, a mean of 120 with offset 15 keeps pixels of 105 or less.
                HOperatorSet.DynThreshold(ho_GrayImage, ho_Lines1, out ho_Lines, DynTheshLeft, "dark");
                
                ho_Lines1.Dispose();
                // Dilation with a 6-wide, 2-high rectangle bridges small gaps before the region is
                // split into connected parts.
                HOperatorSet.DilationRectangle1(ho_Lines, out ho_Lines1, 6, 2);
                
                ho_SegmentLines.Dispose();
                HOperatorSet.Connection(ho_Lines1, out ho_SegmentLines);
                
                ho_Lines1.Dispose();
                // Keeps connected parts whose bounding box is between 500 and 10000 pixels both
                // wide and high. Small specks drop out, and the large connected grid stays.
                HOperatorSet.SelectShape(ho_SegmentLines, out ho_Lines1, (new HTuple("width")).TupleConcat(
                    "height"), "and", (new HTuple(500)).TupleConcat(500), (new HTuple(10000)).TupleConcat(
                    10000));
                
                ho_ColumnLine.Dispose();
                // A closing with radius 2.5 fills small holes, so the skeleton below thins a solid
                // region into one-pixel lines.
                HOperatorSet.ClosingCircle(ho_Lines1, out ho_ColumnLine, 2.5);

                
                ho_Skeleton.Dispose();
                HOperatorSet.Skeleton(ho_ColumnLine, out ho_Skeleton);
                
                ho_UnionLines.Dispose();
                // Traces the skeleton into contours, which then go through the same straight-piece
                // segmentation as in the struct overload.
                HOperatorSet.GenContoursSkeletonXld(ho_Skeleton, out ho_UnionLines, 1, "filter");
                
                ho_UnionLines1.Dispose();
                HOperatorSet.SegmentContoursXld(ho_UnionLines, out ho_UnionLines1, "lines", 5,
                    2, 1);
                
                ho_SelectedLines.Dispose();
                // Keeps pieces from MinLenLeft to 1000 pixels and merges them along lines. No
                // smoothing step follows in this overload.
                HOperatorSet.SelectContoursXld(ho_UnionLines1, out ho_SelectedLines, "contour_length",
                    MinLenLeft, 1000, -0.5, 0.5);
                
                ho_SegmentLines1.Dispose();
                HOperatorSet.UnionCollinearContoursXld(ho_SelectedLines, out ho_SegmentLines1,
                    100, 10, 100, (new HTuple(10)).TupleRad(), "attr_keep");
                
                HOperatorSet.CountObj(ho_SegmentLines1, out hv_Cnt1);
                ho_inputLines.Dispose();
                HOperatorSet.GenEmptyObj(out ho_inputLines);
                
                ho_Lines1.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Lines1);
                
                //区分横纵轴
                HTuple end_val40 = hv_Cnt1;
                HTuple step_val40 = 1;
                // Classed by normal angle as in the struct overload, but with a fixed minimum
                // length of 1000 pixels. For example, a merged line of 950 pixels is dropped
                // whatever MinLenLeft is.
                for (hv_Index = 1; hv_Index.Continue(end_val40, step_val40); hv_Index = hv_Index.TupleAdd(step_val40))
                {
                    ho_ObjectSelected.Dispose();
                    HOperatorSet.SelectObj(ho_SegmentLines1, out ho_ObjectSelected, hv_Index);
                    HOperatorSet.FitLineContourXld(ho_ObjectSelected, "tukey", -1, 0, 5, 2, out hv_RowBegin,
                        out hv_ColBegin, out hv_RowEnd, out hv_ColEnd, out hv_Nr, out hv_Nc, out hv_Dist);
                    HOperatorSet.LengthXld(ho_ObjectSelected, out hv_Length);
                    hv_Phi = (-hv_Nr).TupleAtan2(hv_Nc);
                    if ((int)(new HTuple(hv_Phi.TupleAbs().TupleLess((new HTuple(5)).TupleRad())).TupleAnd(
                        new HTuple(hv_Length.TupleGreater(1000)))) != 0)
                    {
                        HObject ho_ExpTmpOutVar;
                        HOperatorSet.ConcatObj(ho_Lines1, ho_ObjectSelected, out ho_ExpTmpOutVar);
                        ho_Lines1.Dispose();
                        ho_Lines1 = ho_ExpTmpOutVar;
                    }
                    if ((int)(new HTuple(new HTuple(((new HTuple(85)).TupleRad()).TupleLess(hv_Phi.TupleAbs())).TupleAnd(
                        new HTuple(hv_Phi.TupleAbs().TupleLess((new HTuple(95)).TupleRad())))).TupleAnd(
                        new HTuple(hv_Length.TupleGreater(1000)))) != 0)
                    {
                        HObject ho_ExpTmpOutVar;
                        HOperatorSet.ConcatObj(ho_inputLines, ho_ObjectSelected, out ho_ExpTmpOutVar);
                        ho_inputLines.Dispose();
                        ho_inputLines = ho_ExpTmpOutVar;
                    }
                }
                
                hv_RowJuncCol_li_col = new HTuple();
                hv_ColJuncCol_li_col = new HTuple();
                hv_RowRealJunction = new HTuple();
                hv_ColRealJunction = new HTuple();
                // No row sort is done here, so the lines are walked in the order ho_SegmentLines1
                // left them.
                HOperatorSet.CountObj(ho_inputLines, out hv_Cnt);
                HOperatorSet.CountObj(ho_Lines1, out hv_ColumnLineCount);
                ho_LinesVertical1.Dispose();
                HOperatorSet.CopyObj(ho_Lines1, out ho_LinesVertical1, 1, hv_ColumnLineCount);
                ho_LinesHorizontal1.Dispose();
                HOperatorSet.CopyObj(ho_inputLines, out ho_LinesHorizontal1, 1, hv_Cnt);
                HTuple end_val60 = hv_Cnt;
                HTuple step_val60 = 1;
                for (hv_Index = 1; hv_Index.Continue(end_val60, step_val60); hv_Index = hv_Index.TupleAdd(step_val60))
                {
                    // Per-line lists, cleared so that the column sort covers only this horizontal
                    // line.
                    hv_RowJuncRow_li_col = new HTuple();
                    hv_ColJuncRow_li_col = new HTuple();
                    //横线获取
                    ho_RowLine.Dispose();
                    HOperatorSet.SelectObj(ho_inputLines, out ho_RowLine, hv_Index);
                    HOperatorSet.GetContourXld(ho_RowLine, out hv_RowCross11, out hv_ColCross11);
                    HTuple end_val68 = hv_ColumnLineCount;
                    HTuple step_val68 = 1;
                    for (hv_Index2 = 1; hv_Index2.Continue(end_val68, step_val68); hv_Index2 = hv_Index2.TupleAdd(step_val68))
                    {
                        //纵线
                        ho_ColumnLine.Dispose();
                        HOperatorSet.SelectObj(ho_Lines1, out ho_ColumnLine, hv_Index2);
                        HOperatorSet.GetContourXld(ho_ColumnLine, out hv_RowCross12, out hv_ColCross12);
                        HOperatorSet.IntersectionContoursXld(ho_RowLine, ho_ColumnLine, "mutual", out hv_RowCross13, out hv_ColCross13, out hv_IntersectionSort);
                        // Several hits are averaged into one junction, one hit is appended as is,
                        // and no hit adds nothing, as in the struct overload.
                        if ((int)(new HTuple((new HTuple(hv_RowCross13.TupleLength())).TupleGreater(1))) != 0)
                        {
                            hv_RowCross12_Tempe = 0;
                            hv_ColCross12_Tempe = 0;
                            HTuple end_val81 = new HTuple(hv_RowCross13.TupleLength());
                            HTuple step_val81 = 1;
                            for (hv_Number = 1; hv_Number.Continue(end_val81, step_val81); hv_Number = hv_Number.TupleAdd(step_val81))
                            {
                                hv_RowCross12_Tempe = hv_RowCross12_Tempe + (hv_RowCross13.TupleSelect(
                                    hv_Number - 1));
                                hv_ColCross12_Tempe = hv_ColCross12_Tempe + (hv_ColCross13.TupleSelect(
                                    hv_Number - 1));
                            }
                            hv_RowCross12_Tempe = hv_RowCross12_Tempe / (new HTuple(hv_RowCross13.TupleLength()
                                ));
                            hv_ColCross12_Tempe = hv_ColCross12_Tempe / (new HTuple(hv_ColCross13.TupleLength()
                                ));
                            hv_RowJuncCol_li_col = hv_RowJuncCol_li_col.TupleConcat(hv_RowCross12_Tempe);
                            hv_ColJuncCol_li_col = hv_ColJuncCol_li_col.TupleConcat(hv_ColCross12_Tempe);

                            hv_RowJuncRow_li_col = hv_RowJuncRow_li_col.TupleConcat(hv_RowCross12_Tempe);
                            hv_ColJuncRow_li_col = hv_ColJuncRow_li_col.TupleConcat(hv_ColCross12_Tempe);
                        }
                        else
                        {
                            hv_RowJuncCol_li_col = hv_RowJuncCol_li_col.TupleConcat(hv_RowCross13);
                            hv_ColJuncCol_li_col = hv_ColJuncCol_li_col.TupleConcat(hv_ColCross13);
                            hv_RowJuncRow_li_col = hv_RowJuncRow_li_col.TupleConcat(hv_RowCross13);
                            hv_ColJuncRow_li_col = hv_ColJuncRow_li_col.TupleConcat(hv_ColCross13);
                        }
                    }
                    // Index list 0..n−1, permuted alongside the columns so the rows can be fetched
                    // in sorted order.
                    hv_indices11 = new HTuple();
                    HTuple end_val110 = (new HTuple(hv_ColJuncRow_li_col.TupleLength()))
                        - 1;
                    HTuple step_val110 = 1;
                    for (hv_Index2 = 0; hv_Index2.Continue(end_val110, step_val110); hv_Index2 = hv_Index2.TupleAdd(step_val110))
                    {
                        if (hv_indices11 == null)
                            hv_indices11 = new HTuple();
                        hv_indices11[hv_Index2] = hv_Index2;
                    }
                    HTuple end_val112 = (new HTuple(hv_ColJuncRow_li_col.TupleLength()))
                        - 1;
                    HTuple step_val112 = 1;
                    // Column selection sort with a matching index swap. For example, [220, 80,
                    // 150] becomes [80, 150, 220] with indices [1, 2, 0].
                    for (hv_Index2 = 0; hv_Index2.Continue(end_val112, step_val112); hv_Index2 = hv_Index2.TupleAdd(step_val112))
                    {
                        hv_Number = hv_Index2.Clone();
                        HTuple end_val114 = (new HTuple(hv_ColJuncRow_li_col.TupleLength()))
                            - 1;
                        HTuple step_val114 = 1;
                        for (hv_Row = hv_Index2; hv_Row.Continue(end_val114, step_val114); hv_Row = hv_Row.TupleAdd(step_val114))
                        {
                            if ((int)(new HTuple(((hv_ColJuncRow_li_col.TupleSelect(
                                hv_Row))).TupleLess(hv_ColJuncRow_li_col.TupleSelect(hv_Number)))) != 0)
                            {
                                hv_Number = hv_Row.Clone();
                            }
                        }
                        hv_Column = hv_ColJuncRow_li_col.TupleSelect(hv_Number);
                        hv_ColJuncRow_li_col[hv_Number] = hv_ColJuncRow_li_col.TupleSelect(
                            hv_Index2);
                        hv_ColJuncRow_li_col[hv_Index2] = hv_Column;
                        hv_Row = hv_indices11.TupleSelect(hv_Number);
                        hv_indices11[hv_Number] = hv_indices11.TupleSelect(hv_Index2);
                        hv_indices11[hv_Index2] = hv_Row;
                    }
                    HTuple end_val129 = (new HTuple(hv_indices11.TupleLength()))
                        - 1;
                    HTuple step_val129 = 1;
                    for (hv_Index2 = 0; hv_Index2.Continue(end_val129, step_val129); hv_Index2 = hv_Index2.TupleAdd(step_val129))
                    {
                        // The row comes through the sorted index, and the column is already in
                        // place.
                        hv_RowRealJunction = hv_RowRealJunction.TupleConcat(hv_RowJuncRow_li_col.TupleSelect(
                            hv_indices11.TupleSelect(hv_Index2)));
                        hv_ColRealJunction = hv_ColRealJunction.TupleConcat(hv_ColJuncRow_li_col.TupleSelect(
                            hv_Index2));
                    }
                }
                ho_Cross1.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_Cross1, hv_RowRealJunction, hv_ColRealJunction,
                    30, 0.785398);
                //第2幅图像处理
                ho_UnionLines.Dispose();
                ho_SelectedLines.Dispose();
                ho_SegmentLines1.Dispose();
                ho_SelectedLines3.Dispose(); ho_Lines.Dispose();
                HOperatorSet.GetImageSize(InputImage2, out hv_Width2, out hv_Height2);
                ho_Image.Dispose();
                HOperatorSet.Rgb1ToGray(InputImage2, out ho_Image);
                ho_Image_Add.Dispose();
                // Image 2 is thresholded inside Region2 with the Right settings.
                HOperatorSet.ReduceDomain(ho_Image, Region2, out ho_Image_Add);
                
                ho_Lines.Dispose();
                HOperatorSet.MeanImage(ho_Image_Add, out ho_Lines, MeanRight, MeanRight);
                ho_Lines1.Dispose();
                // Here ho_Lines holds the mean image and ho_Lines1 the thresholded region, the
                // reverse of the image 1 roles. The offset is DynTheshRight.
                HOperatorSet.DynThreshold(ho_Image, ho_Lines, out ho_Lines1, DynTheshRight, "dark");
                ho_SelectedLines2.Dispose();
                HOperatorSet.DilationRectangle1(ho_Lines1, out ho_SelectedLines2, 6, 2);
                ho_UnionLines.Dispose();
                HOperatorSet.Connection(ho_SelectedLines2, out ho_UnionLines);
                ho_Lines.Dispose();
                HOperatorSet.SelectShape(ho_UnionLines, out ho_Lines, (new HTuple("width")).TupleConcat(
                    "height"), "and", (new HTuple(500)).TupleConcat(500), (new HTuple(10000)).TupleConcat(
                    10000));
                ho_UnionLines1.Dispose();
                HOperatorSet.ClosingCircle(ho_Lines, out ho_UnionLines1, 2.5);

                ho_UnionLines.Dispose();
                HOperatorSet.Skeleton(ho_UnionLines1, out ho_UnionLines);
                ho_SelectedLines.Dispose();
                HOperatorSet.GenContoursSkeletonXld(ho_UnionLines, out ho_SelectedLines, 1, "filter");
                ho_UnionLines1.Dispose();
                HOperatorSet.SegmentContoursXld(ho_SelectedLines, out ho_UnionLines1, "lines", 5,
                    2, 1);
                ho_SelectedLines3.Dispose();
                // Length window from MinLenRight to 1000 pixels, before merging.
                HOperatorSet.SelectContoursXld(ho_UnionLines1, out ho_SelectedLines3, "contour_length", MinLenRight, 1000, -0.5, 0.5);
                ho_SegmentLines1.Dispose();
                HOperatorSet.UnionCollinearContoursXld(ho_SelectedLines3, out ho_SegmentLines1,
                    100, 10, 100, (new HTuple(10)).TupleRad(), "attr_keep");
                HOperatorSet.CountObj(ho_SegmentLines1, out hv_Cnt1);
                ho_inputLines.Dispose();
                HOperatorSet.GenEmptyObj(out ho_inputLines);
                ho_Lines1.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Lines1);
                //区分横纵轴
                HTuple end_val160 = hv_Cnt1;
                HTuple step_val160 = 1;
                // The same angle classing with the fixed 1000-pixel minimum as for image 1.
                for (hv_Index = 1; hv_Index.Continue(end_val160, step_val160); hv_Index = hv_Index.TupleAdd(step_val160))
                {
                    ho_ObjectSelected.Dispose();
                    HOperatorSet.SelectObj(ho_SegmentLines1, out ho_ObjectSelected, hv_Index);
                    HOperatorSet.FitLineContourXld(ho_ObjectSelected, "tukey", -1, 0, 5, 2, out hv_RowBegin,
                        out hv_ColBegin, out hv_RowEnd, out hv_ColEnd, out hv_Nr, out hv_Nc, out hv_Dist);
                    HOperatorSet.LengthXld(ho_ObjectSelected, out hv_Length);
                    hv_Phi = (-hv_Nr).TupleAtan2(hv_Nc);
                    if ((int)(new HTuple(hv_Phi.TupleAbs().TupleLess((new HTuple(5)).TupleRad())).TupleAnd(
                        new HTuple(hv_Length.TupleGreater(1000)))) != 0)
                    {
                        HObject ho_ExpTmpOutVar;
                        HOperatorSet.ConcatObj(ho_Lines1, ho_ObjectSelected, out ho_ExpTmpOutVar);
                        ho_Lines1.Dispose();
                        ho_Lines1 = ho_ExpTmpOutVar;
                    }
                    if ((int)(new HTuple(new HTuple(((new HTuple(85)).TupleRad()).TupleLess(hv_Phi.TupleAbs())).TupleAnd(
                        new HTuple(hv_Phi.TupleAbs().TupleLess((new HTuple(95)).TupleRad())))).TupleAnd(
                        new HTuple(hv_Length.TupleGreater(1000)))) != 0)
                    {
                        HObject ho_ExpTmpOutVar;
                        HOperatorSet.ConcatObj(ho_inputLines, ho_ObjectSelected, out ho_ExpTmpOutVar);
                        ho_inputLines.Dispose();
                        ho_inputLines = ho_ExpTmpOutVar;
                    }
                }
                hv_RowJuncCol_li_col = new HTuple();
                hv_ColJuncCol_li_col = new HTuple();
                hv_RowRealJunction2 = new HTuple();
                hv_ColRealJunction2 = new HTuple();

                HOperatorSet.CountObj(ho_inputLines, out hv_Cnt);
                HOperatorSet.CountObj(ho_Lines1, out hv_ColumnLineCount);
                ho_LinesVertical2.Dispose();
                HOperatorSet.CopyObj(ho_Lines1, out ho_LinesVertical2, 1, hv_ColumnLineCount);
                ho_LinesHorizontal2.Dispose();
                HOperatorSet.CopyObj(ho_inputLines, out ho_LinesHorizontal2, 1, hv_Cnt);
                HTuple end_val173 = hv_Cnt;
                HTuple step_val173 = 1;
                for (hv_Index = 1; hv_Index.Continue(end_val173, step_val173); hv_Index = hv_Index.TupleAdd(step_val173))
                {
                    hv_RowJuncRow_li_col = new HTuple();
                    hv_ColJuncRow_li_col = new HTuple();

                    ho_RowLine.Dispose();
                    HOperatorSet.SelectObj(ho_inputLines, out ho_RowLine, hv_Index);
                    HOperatorSet.GetContourXld(ho_RowLine, out hv_RowCross11, out hv_ColCross11);
                    HTuple end_val181 = hv_ColumnLineCount;
                    HTuple step_val181 = 1;
                    for (hv_Index2 = 1; hv_Index2.Continue(end_val181, step_val181); hv_Index2 = hv_Index2.TupleAdd(step_val181))
                    {
                        //纵线
                        ho_ColumnLine.Dispose();
                        HOperatorSet.SelectObj(ho_Lines1, out ho_ColumnLine, hv_Index2);
                        HOperatorSet.GetContourXld(ho_ColumnLine, out hv_RowCross12, out hv_ColCross12);
                        // Mutual crossings of this horizontal line with each vertical line;
                        // several hits are averaged.
                        HOperatorSet.IntersectionContoursXld(ho_RowLine, ho_ColumnLine, "mutual", out hv_RowCross13, out hv_ColCross13, out hv_IntersectionSort);
                        if ((int)(new HTuple((new HTuple(hv_RowCross13.TupleLength())).TupleGreater(1))) != 0)
                        {
                            hv_RowCross12_Tempe = 0;
                            hv_ColCross12_Tempe = 0;
                            HTuple end_val194 = new HTuple(hv_RowCross13.TupleLength());
                            HTuple step_val194 = 1;
                            for (hv_Number = 1; hv_Number.Continue(end_val194, step_val194); hv_Number = hv_Number.TupleAdd(step_val194))
                            {
                                hv_RowCross12_Tempe = hv_RowCross12_Tempe + (hv_RowCross13.TupleSelect(
                                    hv_Number - 1));
                                hv_ColCross12_Tempe = hv_ColCross12_Tempe + (hv_ColCross13.TupleSelect(
                                    hv_Number - 1));
                            }
                            hv_RowCross12_Tempe = hv_RowCross12_Tempe / (new HTuple(hv_RowCross13.TupleLength()
                                ));
                            hv_ColCross12_Tempe = hv_ColCross12_Tempe / (new HTuple(hv_ColCross13.TupleLength()
                                ));
                            hv_RowJuncCol_li_col = hv_RowJuncCol_li_col.TupleConcat(hv_RowCross12_Tempe);
                            hv_ColJuncCol_li_col = hv_ColJuncCol_li_col.TupleConcat(hv_ColCross12_Tempe);

                            hv_RowJuncRow_li_col = hv_RowJuncRow_li_col.TupleConcat(hv_RowCross12_Tempe);
                            hv_ColJuncRow_li_col = hv_ColJuncRow_li_col.TupleConcat(hv_ColCross12_Tempe);
                        }
                        else
                        {
                            hv_RowJuncCol_li_col = hv_RowJuncCol_li_col.TupleConcat(hv_RowCross13);
                            hv_ColJuncCol_li_col = hv_ColJuncCol_li_col.TupleConcat(hv_ColCross13);
                            hv_RowJuncRow_li_col = hv_RowJuncRow_li_col.TupleConcat(hv_RowCross13);
                            hv_ColJuncRow_li_col = hv_ColJuncRow_li_col.TupleConcat(hv_ColCross13);
                        }
                    }
                    hv_indices11 = new HTuple();
                    HTuple end_val223 = (new HTuple(hv_ColJuncRow_li_col.TupleLength()))
                        - 1;
                    HTuple step_val223 = 1;
                    for (hv_Index2 = 0; hv_Index2.Continue(end_val223, step_val223); hv_Index2 = hv_Index2.TupleAdd(step_val223))
                    {
                        if (hv_indices11 == null)
                            hv_indices11 = new HTuple();
                        hv_indices11[hv_Index2] = hv_Index2;
                    }
                    HTuple end_val225 = (new HTuple(hv_ColJuncRow_li_col.TupleLength()))
                        - 1;
                    HTuple step_val225 = 1;
                    // The same column sort as for image 1. For example, [60, 60, 10] becomes [10,
                    // 60, 60] with indices [2, 1, 0].
                    for (hv_Index2 = 0; hv_Index2.Continue(end_val225, step_val225); hv_Index2 = hv_Index2.TupleAdd(step_val225))
                    {
                        hv_Number = hv_Index2.Clone();
                        HTuple end_val227 = (new HTuple(hv_ColJuncRow_li_col.TupleLength()))
                            - 1;
                        HTuple step_val227 = 1;
                        for (hv_Row = hv_Index2; hv_Row.Continue(end_val227, step_val227); hv_Row = hv_Row.TupleAdd(step_val227))
                        {
                            if ((int)(new HTuple(((hv_ColJuncRow_li_col.TupleSelect(
                                hv_Row))).TupleLess(hv_ColJuncRow_li_col.TupleSelect(hv_Number)))) != 0)
                            {
                                hv_Number = hv_Row.Clone();
                            }
                        }
                        hv_Column = hv_ColJuncRow_li_col.TupleSelect(hv_Number);
                        hv_ColJuncRow_li_col[hv_Number] = hv_ColJuncRow_li_col.TupleSelect(
                            hv_Index2);
                        hv_ColJuncRow_li_col[hv_Index2] = hv_Column;
                        hv_Row = hv_indices11.TupleSelect(hv_Number);
                        hv_indices11[hv_Number] = hv_indices11.TupleSelect(hv_Index2);
                        hv_indices11[hv_Index2] = hv_Row;
                    }
                    HTuple end_val242 = (new HTuple(hv_indices11.TupleLength()))
                        - 1;
                    HTuple step_val242 = 1;
                    for (hv_Index2 = 0; hv_Index2.Continue(end_val242, step_val242); hv_Index2 = hv_Index2.TupleAdd(step_val242))
                    {
                        hv_RowRealJunction2 = hv_RowRealJunction2.TupleConcat(hv_RowJuncRow_li_col.TupleSelect(
                            hv_indices11.TupleSelect(hv_Index2)));
                        hv_ColRealJunction2 = hv_ColRealJunction2.TupleConcat(hv_ColJuncRow_li_col.TupleSelect(
                            hv_Index2));
                    }
                }
                ho_Cross2.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_Cross2, hv_RowRealJunction2, hv_ColRealJunction2,
                    30, 0.785398);

                hv_Wear = new HTuple();
                hv_RowsFuxErr = new HTuple();
                hv_Pose1 = new HTuple();

                // World grid with r and l counted from 0: index GridNumsCol·r + l gets X =
                // GridLen·l, Y = GridLen·r, Z = 0. This is the same layout as the struct overload.
                // For example, 4 columns with r = 1 and l = 2 give index 6 at (2·GridLen,
                // GridLen).
                for (int r = 0; r < GridNumsRow; r++)
                {
                    for (int l = 0; l < GridNumsCol; l++)
                    {
                        if (hv_Pose1 == null)
                            hv_Pose1 = new HTuple();
                        hv_Pose1[(GridNumsCol * r) + l] = GridLen * l;

                        if (hv_RowsFuxErr == null)
                            hv_RowsFuxErr = new HTuple();
                        hv_RowsFuxErr[(GridNumsCol * r) + l] = GridLen * r;

                        if (hv_Wear == null)
                            hv_Wear = new HTuple();
                        hv_Wear[(GridNumsCol * r) + l] = 0;
                    }
                }
                // The same twelve start values as in the struct overload, with image 1's principal
                // point and size appended.
                hv_ReZhiBiao = new HTuple();
                hv_ReZhiBiao[0] = 0.012;
                hv_ReZhiBiao[1] = 0;
                hv_ReZhiBiao[2] = 0;
                hv_ReZhiBiao[3] = 0;
                hv_ReZhiBiao[4] = 0;
                hv_ReZhiBiao[5] = 0;
                hv_ReZhiBiao[6] = 0.0000024;
                hv_ReZhiBiao[7] = 0.0000024;
                hv_ReZhiBiao = hv_ReZhiBiao.TupleConcat(hv_Width1 / 2);
                hv_ReZhiBiao = hv_ReZhiBiao.TupleConcat(hv_Height1 / 2);
                hv_ReZhiBiao = hv_ReZhiBiao.TupleConcat(hv_Width1);
                hv_ReZhiBiao = hv_ReZhiBiao.TupleConcat(hv_Height1);
                nPointCount1 = hv_RowRealJunction.Length;
                try
                {
                    // If the pose estimate fails, the message shows the found and required counts,
                    // and the method returns false at once.
                    HOperatorSet.VectorToPose(hv_Pose1, hv_RowsFuxErr, hv_Wear, hv_RowRealJunction, hv_ColRealJunction, hv_ReZhiBiao, "iterative", "error", out hv_WorldPose, out hv_PeErr);

                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("第1幅图提取点数为:" + nPointCount1 + "  实际要求提取的点数为：" + hv_Pose1.Length);
                    return false;
                }
                // No local handler here: a calibration failure for image 1 goes straight to the
                // outer catch.
                HOperatorSet.CameraCalibration(hv_Pose1, hv_RowsFuxErr, hv_Wear, hv_RowRealJunction,
                    hv_ColRealJunction, hv_ReZhiBiao, hv_WorldPose, "all", out hv_CovParm1, out hv_CovParm2,
                    out hv_Errors);
                hv_ReZhiBiao1 = new HTuple();
                hv_ReZhiBiao1[0] = 0.012;
                hv_ReZhiBiao1[1] = 0;
                hv_ReZhiBiao1[2] = 0;
                hv_ReZhiBiao1[3] = 0;
                hv_ReZhiBiao1[4] = 0;
                hv_ReZhiBiao1[5] = 0;
                hv_ReZhiBiao1[6] = 0.0000024;
                hv_ReZhiBiao1[7] = 0.0000024;
                hv_ReZhiBiao1 = hv_ReZhiBiao1.TupleConcat(hv_Width2 / 2);
                hv_ReZhiBiao1 = hv_ReZhiBiao1.TupleConcat(hv_Height2 / 2);
                hv_ReZhiBiao1 = hv_ReZhiBiao1.TupleConcat(hv_Width2);
                hv_ReZhiBiao1 = hv_ReZhiBiao1.TupleConcat(hv_Height2);
                nPointCount2 = hv_RowRealJunction2.Length;
                try
                {
                    // Image 2's start pose, from the same world grid and image 2's own start
                    // parameters.
                    HOperatorSet.VectorToPose(hv_Pose1, hv_RowsFuxErr, hv_Wear, hv_RowRealJunction2, hv_ColRealJunction2, hv_ReZhiBiao1, "iterative", "error", out hv_WorldPose, out hv_PeErr21);

                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("第2幅图提取点数为:" + nPointCount2 + "  实际要求提取的点数为：" + hv_Pose1.Length);
                    return false;
                }
                HOperatorSet.CameraCalibration(hv_Pose1, hv_RowsFuxErr, hv_Wear, hv_RowRealJunction2,
                    hv_ColRealJunction2, hv_ReZhiBiao1, hv_WorldPose, "all", out hv_CovParm11, out hv_CovParm22,
                    out hv_Errors1);

                HOperatorSet.ImagePointsToWorldPlane(hv_CovParm11, hv_CovParm22, 816.5, 2392, "m", out hv_RowMosaicMap, out hv_ColMosaicMap);
                hv_Dis = GridsDis;

                // Scale from two junctions two positions apart, as in the struct overload. For
                // example, 2·GridLen = 20 over 400 pixels gives 0.05 world units per pixel.
                HTuple nGridNum = new HTuple(hv_RowRealJunction.TupleLength());
                HOperatorSet.DistancePp(
                    hv_RowRealJunction.TupleSelect(nGridNum / 2 - 5), hv_ColRealJunction.TupleSelect(nGridNum / 2 - 5),
                    hv_RowRealJunction.TupleSelect(nGridNum / 2 - 3), hv_ColRealJunction.TupleSelect(nGridNum / 2 - 3),
                    out hv_Distance1);

                hv_JudDist1 = (GridLen * 2 / hv_Distance1);

                HOperatorSet.DistancePp(hv_RowRealJunction2.TupleSelect(nGridNum / 2 - 5), hv_ColRealJunction2.TupleSelect(nGridNum / 2 - 5), hv_RowRealJunction2.TupleSelect(nGridNum / 2 - 3), hv_ColRealJunction2.TupleSelect(nGridNum / 2 - 3), out hv_Distance2);
                hv_JudDist2 = (GridLen * 2) / hv_Distance2;
                // The mean of both images' scales is used for both maps.
                hv_JudDist1 = (hv_JudDist1 + hv_JudDist2) / 2;

                hv_BorderInPer = BorderInPer;//边界百分比
                hv_OverlapInPer = OverlapInPer;//重叠百分比


                // The same border and overlap construction as in the struct overload. For example,
                // BorderInPer 10 on 1000 rows puts the top edge at row 100 and the bottom edge at
                // row 900.
                hv_BorderYTop = hv_Height1 * hv_BorderInPer / 100.0;
                hv_BorderXLeft = hv_Width1 * hv_BorderInPer / 100.0;
                HOperatorSet.ImagePointsToWorldPlane(hv_CovParm1, hv_CovParm2, hv_BorderYTop, hv_BorderXLeft, "m", out hv_NewH1, out hv_NewW1);//获取左上角的坐标

                hv_NewHRow2 = hv_Height1 * (100 - hv_BorderInPer) / 100.0;
                hv_NewWRow2 = hv_Width1 * (100 - hv_OverlapInPer / 2.0) / 100.0;
                HOperatorSet.ImagePointsToWorldPlane(hv_CovParm1, hv_CovParm2, hv_NewHRow2, hv_BorderXLeft, "m", out hv_NewHRow2_1, out hv_NewWRow2_1);

                HOperatorSet.ImagePointsToWorldPlane(hv_CovParm1, hv_CovParm2, hv_BorderYTop, hv_NewWRow2, "m", out hv_NewHCol2, out hv_NewWCol2);

                // Map size is the world span divided by the scale. For example, a Y span of 45 at
                // 0.05 gives a map height of 900.
                hv_NewH = ((hv_NewWRow2_1 - hv_NewW1) / hv_JudDist1).TupleInt();
                hv_NewW = ((hv_NewHCol2 - hv_NewH1) / hv_JudDist1).TupleInt();
                HOperatorSet.SetOriginPose(hv_CovParm2, hv_NewH1, hv_NewW1, 0, out hv_MosaicMap);

                OutMapSingle1.Dispose();
                HOperatorSet.GenImageToWorldPlaneMap(out OutMapSingle1, hv_CovParm1, hv_MosaicMap,
                    hv_Width1, hv_Height1, hv_NewW, hv_NewH, hv_JudDist1, "bilinear");

                //第2幅图像
                HOperatorSet.HomMat3dIdentity(out hv_HomMat3dIdentity);
                // The second map starts at the right edge of image 1's area plus OffSetX, less
                // GridsDis, and at Y hv_NewW1 + OffSetY, in image 2's grid frame.
                HOperatorSet.HomMat3dTranslateLocal(hv_HomMat3dIdentity, hv_NewH1 + (hv_JudDist1 * hv_NewW) + OffSetX, hv_NewW1 + OffSetY, 0, out hv_HomMat3dXLeft);
                HOperatorSet.HomMat3dTranslateLocal(hv_HomMat3dIdentity, hv_Dis, 0, 0, out hv_HomMat3dYTop);
                HOperatorSet.HomMat3dInvert(hv_HomMat3dYTop, out hv_HomMat3dInvert);
                HOperatorSet.HomMat3dCompose(hv_HomMat3dInvert, hv_HomMat3dXLeft, out hv_HomMat3dCompose);
                HOperatorSet.PoseToHomMat3d(hv_CovParm22, out hv_DetHomMat3d);
                HOperatorSet.HomMat3dCompose(hv_DetHomMat3d, hv_HomMat3dCompose, out hv_HomMat3dCompose2);
                HOperatorSet.HomMat3dToPose(hv_HomMat3dCompose2, out hv_PoseR);

                OutMapSingle2.Dispose();
                HOperatorSet.GenImageToWorldPlaneMap(out OutMapSingle2, hv_CovParm11, hv_PoseR
                    , hv_Width2, hv_Height2, hv_NewW, hv_NewH, hv_JudDist1, "bilinear");

                ho_Image_Add.Dispose();
                // Rectifies both images with the new maps before tiling.
                HOperatorSet.MapImage(InputImage1, OutMapSingle1, out ho_Image_Add);
                ho_Image1_Th1.Dispose();
                HOperatorSet.MapImage(InputImage2, OutMapSingle2, out ho_Image1_Th1);
                ho_ImageMosaic.Dispose();
                HOperatorSet.ConcatObj(ho_Image_Add, ho_Image1_Th1, out ho_ImageMosaic);

                System.GC.Collect();
                //拼接之后使两图像竖直对齐
                OutMosaicImage.Dispose();
                // Side-by-side tiling: image 1 on the left, image 2 on the right.
                HOperatorSet.TileImages(ho_ImageMosaic, out OutMosaicImage, 2, "vertical");
                HOperatorSet.GetImageSize(OutMosaicImage, out hv_ImageWidth, out hv_ImageHeight);


                // Disposes every working object. The public results and the maps are left alive.
                ho_GrayImage.Dispose();
                ho_Lines.Dispose();
                ho_UnionLines.Dispose();
                ho_SelectedLines.Dispose();
                ho_SegmentLines.Dispose();
                ho_UnionLines1.Dispose();
                ho_inputLines.Dispose();
                ho_Lines1.Dispose();
                ho_SelectedLines2.Dispose();
                ho_ObjectSelected.Dispose();
                ho_SegmentLines1.Dispose();
                ho_SelectedLines3.Dispose();
                ho_RowLine.Dispose();
                ho_Skeleton.Dispose();
                ho_ColumnLine.Dispose();
                ho_Image.Dispose();
                ho_ImageMosaic.Dispose();
                ho_Image_Add.Dispose();
                ho_Image1_Th1.Dispose();
                GC.Collect();
                return true;
            }
            catch (System.Exception ex)
            {
                // Same cleanup on failure, then the error text is shown and the method returns
                // false.
                ho_GrayImage.Dispose();
                ho_Lines.Dispose();
                ho_UnionLines.Dispose();
                ho_SelectedLines.Dispose();
                ho_SegmentLines.Dispose();
                ho_UnionLines1.Dispose();
                ho_inputLines.Dispose();
                ho_Lines1.Dispose();
                ho_SelectedLines2.Dispose();
                ho_ObjectSelected.Dispose();
                ho_SegmentLines1.Dispose();
                ho_SelectedLines3.Dispose();
                ho_RowLine.Dispose();
                ho_Skeleton.Dispose();
                ho_ColumnLine.Dispose();
                ho_Image.Dispose();
                ho_ImageMosaic.Dispose();
                ho_Image_Add.Dispose();
                ho_Image1_Th1.Dispose();
                GC.Collect();
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return false;
            }


        }



    }
}
