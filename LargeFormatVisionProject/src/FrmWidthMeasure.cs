/*
 * Lets the operator open, save or grab an image and measure either the width of one line or the
 * distance between two lines, each line found by gray-value thresholding inside a rotated
 * rectangle drawn on a HALCON window. Load builds the display and ROI controllers, restores
 * rectangles and parameters from the shared configuration and reads Cali.param; this must happen
 * before any camera grab, because CalibrationImage uses those values to build and cache a
 * rectification map. DispImage1 is the one working image shared by the open, grab, save and
 * measure paths. The rectangle objects are shared by the ROI controller, the measuring code, the
 * timer readout and the configuration written back on close. Pixel results become millimetres
 * through scaleX/scaleY, which are the calibrated scale plus a user offset.
 */
using HalconDotNet;
using InteractiveROI;
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LargeFormatVisionProject
{
    public partial class FrmWidthMeasure : Form
    {
        /// <summary>
        /// Only stores the camera controller, configuration and working directory; all image, ROI
        /// and calibration work waits for the Load event. strWorkDirPath is later joined to file
        /// names by plain concatenation, so it must end with a path separator.
        /// </summary>
        public FrmWidthMeasure(CameraControl MainCamControl, ref Configure InConfig, string Path)
        {
            InitializeComponent();

            mCamComtrol = MainCamControl;
            MConfig = InConfig;
            strWorkDirPath = Path;
        }

        #region 变量
        /// <summary>
        /// Wraps viewPort1 for display, zoom and pan; it is created in Load, so a handler running
        /// before Load would find it null.
        /// </summary>
        public HWndCtrl viewController1;
        /// <summary>
        /// Holds the interactive ROIs drawn on viewPort1; each display reset clears and refills its
        /// ROIList, so the same rectangle objects stay on screen.
        /// </summary>
        public InteractiveROI.ROIController roiController1;
        CameraControl mCamComtrol;
        private Configure MConfig;
        string strWorkDirPath;
        /// <summary>
        /// Set from the result of ReadCalibrationParam in Load.
        /// </summary>
        bool bExistCaliData = false;
        /// <summary>
        /// Tells whether ho_Map holds a built rectification map; CalibrationImage builds the map
        /// only while this is false and clears it again on failure.
        /// </summary>
        bool bExistMapData = false;
        /// <summary>
        /// Camera parameters (the first 14 lines of Cali.param) and pose (its other non-scale
        /// lines); both feed ImagePointsToWorldPlane and GenImageToWorldPlaneMap.
        /// </summary>
        HTuple hv_CameraParam = new HTuple();
        HTuple hv_NFinalPose = new HTuple();
        /// <summary>
        /// Millimetres per pixel along columns and rows, as HTuples; read from Cali.param, then
        /// overwritten by CalibrationImage when it builds the map.
        /// </summary>
        HTuple hv_scaleX = new HTuple();
        HTuple hv_scaleY = new HTuple();
        /// <summary>
        /// The working image that is measured, saved and shown; OpenFileDia and CamSnap_Click each
        /// dispose the previous one before replacing it.
        /// </summary>
        HObject DispImage1 = new HObject();
        HObject ho_Map = new HObject();
        HTuple hv_Width = new HTuple();
        HTuple hv_Height = new HTuple();
        /// <summary>
        /// Mode argument for myMsg.Show; only MsgOK is passed in this class.
        /// </summary>
        private const int MsgOK = 0;
        private const int MsgOKCancel = 1;
        Msg myMsg = new Msg();
        /// <summary>
        /// Millimetres per pixel used for every result: calibrated scale plus the tOffsetmmpixel
        /// offset. Recomputed only in Load and in tOffsetmmpixel_ValueChanged.
        /// </summary>
        double scaleX = 0;
        double scaleY = 0;
        /// <summary>
        /// The two rotated measuring rectangles, with centre row/column, angle phi and half-lengths
        /// length1/length2; their geometry is restored from and saved back to the configuration.
        /// </summary>
        ROIRectangle2 RectRegion = new ROIRectangle2();
        ROIRectangle2 RectRegion2 = new ROIRectangle2();
        /// <summary>
        /// Axis-aligned box whose size the timer shows in millimetres; the measurement itself does
        /// not read it.
        /// </summary>
        ROIRectangle1 RectRegionMea = new ROIRectangle1();
        /// <summary>
        /// Threads for the open and save dialogs; each click starts a new thread and overwrites the
        /// reference.
        /// </summary>
        Thread OpenFile = null;
        Thread SaveFile = null;

        double Zoomfactor = 1;  //显示窗口的缩放系数 
        /// <summary>
        /// Set by setViewPortPartKeepZoom and reused by the middle-click reset, so the reset
        /// restores the size fitted to the last loaded image.
        /// </summary>
        int dispWidth, dispHeight; //显示窗口当前大小
        /// <summary>
        /// Stays 0 until an image is opened or grabbed; the wheel handler treats 0 as no image.
        /// </summary>
        int ImageW, ImageH;    //图像原始大小
        /// <summary>
        /// Green overlay from the last measurement; it is disposed before each replacement.
        /// </summary>
        HXLD DisXld = null;
        /// <summary>
        /// Position for viewPort1 computed by setViewPortPartKeepZoom and restored on middle-click.
        /// </summary>
        Point StartShow = new Point(0, 0);   //图像显示的左上坐标
        #endregion

        #region 窗口控规
        /// <summary>
        /// Wires the display and ROI controllers, restores saved ROI geometry and parameters, reads
        /// the calibration file and starts the ROI readout timer. Any exception, such as a saved
        /// offset outside the -10..10 range of tOffsetmmpixel, ends the method early, so the ROIs
        /// are not added and the timer never starts.
        /// </summary>
        private void FrmWidthMeasure_Load(object sender, EventArgs e)
        {
            try
            {
                viewController1 = new HWndCtrl(viewPort1);
                roiController1 = new ROIController();
                viewController1.useROIController(roiController1);        //视图控制器用ROI控制器
                // Starts with no pan or zoom mode; the mouse handlers switch mode on demand.
                viewController1.setViewState(HWndCtrl.MODE_VIEW_NONE);

                RectRegion.length1 = MConfig.O_RectReglen1;
                RectRegion.length2 = MConfig.O_RectReglen2;
                RectRegion.midR = MConfig.O_RectRegmidR;
                RectRegion.midC = MConfig.O_RectRegmidC;
                RectRegion.phi = MConfig.O_RectRegPhi;

                RectRegion2.length1 = MConfig.O_RectReglen21;
                RectRegion2.length2 = MConfig.O_RectReglen22;
                RectRegion2.midR = MConfig.O_RectRegmidR2;
                RectRegion2.midC = MConfig.O_RectRegmidC2;
                RectRegion2.phi = MConfig.O_RectRegPhi2;

                // Low is set before high, and each assignment fires the ValueChanged handlers. A
                // saved low above the designer default high of 50 first pushes high to low+1, and
                // the next line then sets the saved high; saved 60/100 goes 60/61, then 60/100.
                nOffsetX.Value = MConfig.O_MeaLineLowThr;
                nOffsetY.Value = MConfig.O_MeaLineHeightThr;
                // Setting this fires tOffsetmmpixel_ValueChanged before hv_scaleX has been read;
                // that handler swallows any error, and scaleX/scaleY are computed properly further
                // down.
                tOffsetmmpixel.Value = (decimal)MConfig.O_Offmmpixel;
                if (MConfig.O_MeasureType == 0)
                {
                    radioMeaLineW.Checked = true;
                }
                else
                {
                    radioMeaLineDis.Checked = true;
                }


                // Region 1 goes in first and region 2 second; every later rebuild of ROIList keeps
                // this order.
                roiController1.ROIList.Add(RectRegion);
                roiController1.activeROIidx = roiController1.ROIList.Count - 1;
                // Region 2 is drawn blue so it stands apart from region 1.
                RectRegion2.ROIColor = "blue";
                roiController1.ROIList.Add(RectRegion2);
                roiController1.activeROIidx = roiController1.ROIList.Count - 1;
                viewController1.repaint();

                // Must run before the scales are computed, since it fills hv_scaleX and hv_scaleY
                // from Cali.param.
                bExistCaliData = ReadCalibrationParam();
                // Example: a file scale of 0.05 mm/pixel and an offset of 0.0010 give scaleX =
                // 0.051.
                scaleX = (double)hv_scaleX + MConfig.O_Offmmpixel;
                scaleY = (double)hv_scaleY + MConfig.O_Offmmpixel;
                timer1.Start();
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                return;
            }
        }

        /// <summary>
        /// Moving the mouse with the right button held puts the view into pan mode; nothing here
        /// switches it back.
        /// </summary>
        private void viewPort1_HMouseMove(object sender, HMouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)      //鼠标右键滚动
            {
                viewController1.setViewState(HWndCtrl.MODE_VIEW_MOVE);
            }
        }

        private void viewPort1_HMouseUp(object sender, HMouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Middle)      //鼠标中键复原
            {
                // Releasing the middle button puts viewPort1 back to the position and size fitted
                // to the last image; before any image these are (0,0) and 0×0.
                viewPort1.Location = StartShow;
                viewPort1.WindowSize = new System.Drawing.Size((int)(dispWidth), (int)(dispHeight));
                // Passes view state 10, then resets the window part and redraws.
                viewController1.setViewState(10);     //切换视图模式
                viewController1.resetWindow();
                viewController1.repaint();
            }
        }

        private void viewPort1_HMouseWheel(object sender, HMouseEventArgs e)
        {
            // Zoom is enabled only after an image has set ImageW.
            if (ImageW != 0)
            {
                viewController1.setViewState(HWndCtrl.MODE_VIEW_ZOOM);
            }
        }
        #endregion

        /// <summary>
        /// The dialog runs on its own STA thread, because Windows Forms file dialogs need a
        /// single-threaded apartment; the click handler returns at once.
        /// </summary>
        private void OpenImage_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFile = new Thread(OpenFileDia);
                OpenFile.ApartmentState = ApartmentState.STA;
                OpenFile.Start();
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                return;
            }
        }
        /// <summary>
        /// Runs on the thread started by OpenImage_Click. On OK it replaces DispImage1 with the
        /// chosen file, records its size, fits viewPort1 to its aspect ratio, shows it and puts
        /// back both measuring rectangles.
        /// </summary>
        private void OpenFileDia()
        {
            try
            {
                HTuple imgWidth, imgHeight;
                OpenFileDialog sfd = new OpenFileDialog();
                sfd.Filter = "(*.bmp; *.png; *.jpg;*.jpeg; *.tif)|*.bmp; *.png; *.jpg;*.jpeg; *.tif";
                sfd.RestoreDirectory = true;
                sfd.FilterIndex = 1;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // The display list is cleared first, so the old image is no longer shown by
                    // the time it is disposed.
                    viewController1.clearList();
                    DispImage1.Dispose();
                    DispImage1 = new HImage(sfd.FileName);
                    HOperatorSet.GetImageSize(DispImage1, out imgWidth, out imgHeight);
                    ImageW = (int)imgWidth;
                    ImageH = (int)imgHeight;
                    setViewPortPartKeepZoom((int)imgWidth, (int)imgHeight);
                    viewController1.addIconicVar(new HImage(DispImage1));
                    // Rebuilding the ROI list drops the measurement box RectRegionMea until the
                    // next measurement adds it back.
                    roiController1.ROIList.Clear();
                    roiController1.ROIList.Add(RectRegion);
                    roiController1.ROIList.Add(RectRegion2);
                    viewController1.repaint();
                }
            }
            catch (Exception)
            {
                // Any failure while loading, such as an unreadable file, shows a message box with
                // empty text.
                myMsg.Show("", MsgOK, "OK", "Cancel", "");
                return;
            }
        }

        /// <summary>
        /// Uses the same STA-thread pattern as OpenImage_Click.
        /// </summary>
        private void SaveImage_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFile = new Thread(SaveFileDia);
                SaveFile.ApartmentState = ApartmentState.STA;
                SaveFile.Start();
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
                return;
            }
        }
        private void SaveFileDia()
        {
            try
            {
                string FilePath = "patras";
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "(*.bmp)|*.bmp";
                sfd.RestoreDirectory = true;
                sfd.FilterIndex = 1;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    FilePath = sfd.FileName;
                    // Saves whatever DispImage1 holds now, which after a camera grab is the
                    // rectified image.
                    HOperatorSet.WriteImage(DispImage1, "bmp", 0, FilePath);
                }
            }
            catch (Exception)
            {
                // Any failure, including an empty DispImage1, shows a message box with empty text.
                myMsg.Show("", MsgOK, "OK", "Cancel", "");
                return;
            }
        }

        private void bntMeasure_Click(object sender, EventArgs e)
        {
            // Every exception in this measurement is swallowed, leaving the label cleared and
            // showing no message.
            try
            {
                // Cleared first, so a run that finds nothing in region 2 leaves an empty result
                // instead of an old value.
                labResultDis.Text = "";
                HObject ImageReduced, Regions, ConnRegion;
                HObject SelRegion, RegContour, ObjContour;
                HObject ho_RegionLines;
                HOperatorSet.GenEmptyObj(out Regions);
                HOperatorSet.GenEmptyObj(out ImageReduced);
                HOperatorSet.GenEmptyObj(out ObjContour);
                HOperatorSet.GenEmptyObj(out RegContour);
                HOperatorSet.GenEmptyObj(out ho_RegionLines);
                HOperatorSet.GenEmptyObj(out ConnRegion);
                HOperatorSet.GenEmptyObj(out SelRegion);

                HTuple hv_Area = null, hv_Row = null, hv_Column = null;
                HTuple hv_RectRow = null, hv_RectColumn = null, hv_Phi = null;
                HTuple hv_Length1 = null, hv_Length2 = null;

                // Turns off region clipping, so a rectangle reaching past the image border keeps
                // its full shape.
                HOperatorSet.SetSystem("clip_region", "false");
                Regions.Dispose();
                // The ROI angle is negated when building the HALCON rectangle, so the region has
                // the same orientation as the drawn ROI; region 2 below is built the same way.
                HOperatorSet.GenRectangle2(out Regions, RectRegion.midR, RectRegion.midC, ((-RectRegion.phi)),
           RectRegion.length1, RectRegion.length2);
                ImageReduced.Dispose();
                HOperatorSet.ReduceDomain(DispImage1, Regions, out ImageReduced);
                ho_RegionLines.Dispose();
                HTuple hv_MsgWin;
                int offx = (int)nOffsetX.Value;
                int offy = (int)nOffsetY.Value;
                // Keeps pixels whose gray value lies between the low and high thresholds
                // inclusive; the nOffsetX/nOffsetY handlers keep low no higher than high.
                HOperatorSet.Threshold(ImageReduced, out ho_RegionLines, offx, offy);
                ConnRegion.Dispose();
                HOperatorSet.Connection(ho_RegionLines, out ConnRegion);
                // hv_MsgWin receives the number of connected components; zero means no pixel fell
                // inside the threshold band.
                HOperatorSet.CountObj(ConnRegion, out hv_MsgWin);
                if (hv_MsgWin > 0)
                {
                    // Resets the display to the bare image and all three ROIs, dropping the
                    // previous overlay before a new one is added.
                    viewController1.clearList();
                    viewController1.addIconicVar(new HImage(DispImage1));
                    roiController1.ROIList.Clear();
                    roiController1.ROIList.Add(RectRegion);
                    roiController1.ROIList.Add(RectRegion2);
                    roiController1.ROIList.Add(RectRegionMea);
                    SelRegion.Dispose();
                    // Keeps only the largest-area component as the line being measured.
                    HOperatorSet.SelectShapeStd(ConnRegion, out SelRegion, "max_area", 70);
                    HOperatorSet.AreaCenter(SelRegion, out hv_Area, out hv_Row, out hv_Column);
                    // Length1 and Length2 are half-lengths of the smallest rotated rectangle
                    // around the blob; only the width branch uses these values for region 1, and
                    // the distance branch recomputes them further down.
                    HOperatorSet.SmallestRectangle2(SelRegion, out hv_RectRow, out hv_RectColumn, out hv_Phi,
                        out hv_Length1, out hv_Length2);
                    if (radioMeaLineW.Checked)
                    {
                        ObjContour.Dispose();
                        // The blob's outline is the overlay shown for a width result.
                        HOperatorSet.GenContourRegionXld(SelRegion, out ObjContour, "border");
                        if (DisXld != null)
                        {
                            DisXld.Dispose();
                        }
                        DisXld = new HXLD(ObjContour);
                        viewController1.addIconicVarColor(DisXld, "green");
                        viewController1.repaint();

                        // Length2 is the shorter half-axis of the smallest enclosing rectangle of
                        // the blob, so the width is twice it, times scaleX (mm per pixel), rounded
                        // to 6 places.
                        double lineWidth = Math.Round(hv_Length2.D * 2 * scaleX, 6);
                        labResultDis.Text = "宽度为：" + Convert.ToString(lineWidth) + "mm";
                    }
                    else if (radioMeaLineDis.Checked)
                    {
                        // Distance mode puts region 2 through the same reduce, threshold and
                        // connection steps, reusing Regions, ImageReduced and offx/offy.
                        HObject SelRegion2;
                        HOperatorSet.GenEmptyObj(out SelRegion2);

                        HTuple hv_Area1 = null, hv_Area2 = null;
                        HTuple hv_Row1 = null, hv_Column1 = null, hv_Phi1 = null;
                        HTuple hv_Length11 = null, hv_Length21 = null;
                        HTuple hv_Row2 = null, hv_Column2 = null, hv_Phi2 = null;
                        HTuple hv_Length12 = null, hv_Length22 = null;

                        HOperatorSet.SetSystem("clip_region", "false");

                        Regions.Dispose();
                        HOperatorSet.GenRectangle2(out Regions, RectRegion2.midR, RectRegion2.midC, ((-RectRegion2.phi)),
                   RectRegion2.length1, RectRegion2.length2);
                        ImageReduced.Dispose();
                        HOperatorSet.ReduceDomain(DispImage1, Regions, out ImageReduced);
                        ho_RegionLines.Dispose();
                        HOperatorSet.Threshold(ImageReduced, out ho_RegionLines, offx, offy);
                        ConnRegion.Dispose();
                        HOperatorSet.Connection(ho_RegionLines, out ConnRegion);
                        HOperatorSet.CountObj(ConnRegion, out hv_MsgWin);
                        // If region 2 has no component, nothing is drawn and the result label
                        // stays empty; no failure message appears in this case.
                        if (hv_MsgWin > 0)
                        {
                            viewController1.clearList();
                            viewController1.addIconicVar(new HImage(DispImage1));
                            roiController1.ROIList.Clear();
                            roiController1.ROIList.Add(RectRegion);
                            roiController1.ROIList.Add(RectRegion2);
                            roiController1.ROIList.Add(RectRegionMea);

                            SelRegion2.Dispose();
                            HOperatorSet.SelectShapeStd(ConnRegion, out SelRegion2, "max_area", 70);
                            HOperatorSet.AreaCenter(SelRegion2, out hv_Area, out hv_Row, out hv_Column);
                            HOperatorSet.SmallestRectangle2(SelRegion2, out hv_RectRow, out hv_RectColumn, out hv_Phi,
                                out hv_Length1, out hv_Length2);
                            RegContour.Dispose();
                            HOperatorSet.GenContourRegionXld(SelRegion2, out RegContour, "border");
                            HOperatorSet.AreaCenter(SelRegion, out hv_Area1, out hv_Row1, out hv_Column1);
                            HOperatorSet.SmallestRectangle2(SelRegion, out hv_Row1, out hv_Column1, out hv_Phi1,
                                out hv_Length11, out hv_Length21);
                            HOperatorSet.AreaCenter(SelRegion2, out hv_Area2, out hv_Row2, out hv_Column2);
                            HOperatorSet.SmallestRectangle2(SelRegion2, out hv_Row2, out hv_Column2, out hv_Phi2,
                                out hv_Length12, out hv_Length22);

                            #region 第一条线的中线
                            HTuple hv_RectX = hv_Column1;
                            HTuple hv_RectY = hv_Row1;
                            HTuple hv_Theta = -hv_Phi1;
                            HTuple hv_RectLength1 = hv_Length11;
                            HTuple hv_RectLength2 = hv_Length21;
                            HTuple hv_Cos, hv_Sin, hv_CornerX, hv_CornerY;
                            HTuple hv_CornersX = new HTuple();
                            HTuple hv_CornersY = new HTuple();
                            //Calculate entry positions
                            HOperatorSet.TupleCos(hv_Theta, out hv_Cos);
                            HOperatorSet.TupleSin(hv_Theta, out hv_Sin);
                            hv_CornerX = hv_RectX - hv_RectLength1 * hv_Cos - hv_RectLength2 * hv_Sin;
                            hv_CornerY = hv_RectY - (-hv_RectLength1 * hv_Sin + hv_RectLength2 * hv_Cos);
                            hv_CornersY = hv_CornersY.TupleConcat(hv_CornerY);
                            hv_CornersX = hv_CornersX.TupleConcat(hv_CornerX);
                            hv_CornerX = hv_RectX + hv_RectLength1 * hv_Cos - hv_RectLength2 * hv_Sin;
                            hv_CornerY = hv_RectY - (hv_RectLength1 * hv_Sin + hv_RectLength2 * hv_Cos);
                            hv_CornersY = hv_CornersY.TupleConcat(hv_CornerY);
                            hv_CornersX = hv_CornersX.TupleConcat(hv_CornerX);
                            hv_CornerX = hv_RectX + hv_RectLength1 * hv_Cos + hv_RectLength2 * hv_Sin;
                            hv_CornerY = hv_RectY - (hv_RectLength1 * hv_Sin - hv_RectLength2 * hv_Cos);
                            hv_CornersY = hv_CornersY.TupleConcat(hv_CornerY);
                            hv_CornersX = hv_CornersX.TupleConcat(hv_CornerX);
                            hv_CornerX = hv_RectX - hv_RectLength1 * hv_Cos + hv_RectLength2 * hv_Sin;
                            hv_CornerY = hv_RectY - (-hv_RectLength1 * hv_Sin - hv_RectLength2 * hv_Cos);
                            hv_CornersY = hv_CornersY.TupleConcat(hv_CornerY);
                            hv_CornersX = hv_CornersX.TupleConcat(hv_CornerX);
                            // Averaging corners 0 and 3 cancels the Length2 terms and leaves the
                            // centre minus Length1 along the axis; corners 1 and 2 give the centre
                            // plus Length1.
                            HTuple hv_Line1Col1 = (hv_CornersX[0].D + hv_CornersX[3].D) / 2.0;
                            HTuple hv_Line1Row1 = (hv_CornersY[0].D + hv_CornersY[3].D) / 2.0;
                            HTuple hv_Line1Col2 = (hv_CornersX[1].D + hv_CornersX[2].D) / 2.0;
                            HTuple hv_Line1Row2 = (hv_CornersY[1].D + hv_CornersY[2].D) / 2.0;

                            ObjContour.Dispose();
                            // The axis is stored as a two-point polygon in ObjContour for display.
                            HOperatorSet.GenContourPolygonXld(out ObjContour, hv_Line1Row1.TupleConcat(hv_Line1Row2),
                                hv_Line1Col1.TupleConcat(hv_Line1Col2));
                            #endregion

                            #region 第二条线的中线
                            hv_RectX = hv_Column2;
                            hv_RectY = hv_Row2;
                            hv_Theta = -hv_Phi2;
                            hv_RectLength1 = hv_Length12;
                            hv_RectLength2 = hv_Length22;
                            hv_CornersX = new HTuple();
                            hv_CornersY = new HTuple();
                            //Calculate entry positions
                            HOperatorSet.TupleCos(hv_Theta, out hv_Cos);
                            HOperatorSet.TupleSin(hv_Theta, out hv_Sin);
                            hv_CornerX = hv_RectX - hv_RectLength1 * hv_Cos - hv_RectLength2 * hv_Sin;
                            hv_CornerY = hv_RectY - (-hv_RectLength1 * hv_Sin + hv_RectLength2 * hv_Cos);
                            hv_CornersY = hv_CornersY.TupleConcat(hv_CornerY);
                            hv_CornersX = hv_CornersX.TupleConcat(hv_CornerX);
                            hv_CornerX = hv_RectX + hv_RectLength1 * hv_Cos - hv_RectLength2 * hv_Sin;
                            hv_CornerY = hv_RectY - (hv_RectLength1 * hv_Sin + hv_RectLength2 * hv_Cos);
                            hv_CornersY = hv_CornersY.TupleConcat(hv_CornerY);
                            hv_CornersX = hv_CornersX.TupleConcat(hv_CornerX);
                            hv_CornerX = hv_RectX + hv_RectLength1 * hv_Cos + hv_RectLength2 * hv_Sin;
                            hv_CornerY = hv_RectY - (hv_RectLength1 * hv_Sin - hv_RectLength2 * hv_Cos);
                            hv_CornersY = hv_CornersY.TupleConcat(hv_CornerY);
                            hv_CornersX = hv_CornersX.TupleConcat(hv_CornerX);
                            hv_CornerX = hv_RectX - hv_RectLength1 * hv_Cos + hv_RectLength2 * hv_Sin;
                            hv_CornerY = hv_RectY - (-hv_RectLength1 * hv_Sin - hv_RectLength2 * hv_Cos);
                            hv_CornersY = hv_CornersY.TupleConcat(hv_CornerY);
                            hv_CornersX = hv_CornersX.TupleConcat(hv_CornerX);
                            HTuple hv_Line2Col1 = (hv_CornersX[0].D + hv_CornersX[3].D) / 2.0;
                            HTuple hv_Line2Row1 = (hv_CornersY[0].D + hv_CornersY[3].D) / 2.0;
                            HTuple hv_Line2Col2 = (hv_CornersX[1].D + hv_CornersX[2].D) / 2.0;
                            HTuple hv_Line2Row2 = (hv_CornersY[1].D + hv_CornersY[2].D) / 2.0;

                            RegContour.Dispose();
                            HOperatorSet.GenContourPolygonXld(out RegContour, hv_Line2Row1.TupleConcat(hv_Line2Row2),
                                hv_Line2Col1.TupleConcat(hv_Line2Col2));
                            #endregion

                            HTuple hv_Distance = null;
                            HOperatorSet.DistancePl((hv_Line1Row1 + hv_Line1Row2) / 2, (hv_Line1Col1 + hv_Line1Col2) / 2,
                                hv_Line2Row1, hv_Line2Col1, hv_Line2Row2, hv_Line2Col2, out hv_Distance);
                            // The row scale is used whatever direction the lines run.
                            double lineDistance = Math.Round(hv_Distance.D * scaleY, 6);
                            labResultDis.Text = "线距离为：" + Convert.ToString(lineDistance) + "mm";

                            // Both axes are joined into one object and shown together in green.
                            HOperatorSet.ConcatObj(ObjContour, RegContour, out ObjContour);

                            SelRegion2.Dispose();
                            if (DisXld != null)
                            {
                                DisXld.Dispose();
                            }
                            DisXld = new HXLD(ObjContour);
                            viewController1.addIconicVarColor(DisXld, "green");
                            viewController1.repaint();
                        }
                    }
                }
                else
                {
                    // Shown only when region 1 yields no component.
                    myMsg.Show(" 测量失败，请调整参数", MsgOK, "OK", "Cancel", "");
                }
                // Frees the temporary HALCON objects; this runs only when no exception occurred.
                ObjContour.Dispose();
                Regions.Dispose();
                ImageReduced.Dispose();
                ho_RegionLines.Dispose();
                ConnRegion.Dispose();
                SelRegion.Dispose();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Keeps low below high: raising low past high lifts high to low+1, capped at 255. Example:
        /// with high 50, setting low to 80 makes high 81; that assignment fires
        /// nOffsetY_ValueChanged, which then has nothing to do. At low 255 both end at 255.
        /// </summary>
        private void nOffsetX_ValueChanged(object sender, EventArgs e)
        {
            if (Convert.ToInt32(nOffsetX.Value) > Convert.ToInt32(nOffsetY.Value))
            {
                nOffsetY.Value = Math.Min(nOffsetX.Value + 1, nOffsetY.Maximum);
            }
        }

        /// <summary>
        /// The mirror rule: lowering high below low pulls low down to high-1, but not below the
        /// control's minimum. Example: low 80, high set to 40 makes low 39.
        /// </summary>
        private void nOffsetY_ValueChanged(object sender, EventArgs e)
        {
            if (Convert.ToInt32(nOffsetY.Value) < Convert.ToInt32(nOffsetX.Value))
            {
                nOffsetX.Value = Math.Max(nOffsetY.Value - 1, nOffsetX.Minimum);
            }
        }

        /// <summary>
        /// Writes thresholds, offset, both rectangles and the measurement mode into the
        /// configuration and saves the ini file, so the next Load restores them; the measurement
        /// box is not saved.
        /// </summary>
        private void FrmWidthMeasure_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Both thresholds fit Int16 because their controls are capped at 255.
            MConfig.O_MeaLineLowThr = Convert.ToInt16(nOffsetX.Value);
            MConfig.O_MeaLineHeightThr = Convert.ToInt16(nOffsetY.Value);
            MConfig.O_Offmmpixel = Convert.ToDouble(tOffsetmmpixel.Value);
            MConfig.O_RectReglen1 = RectRegion.length1;
            MConfig.O_RectReglen2 = RectRegion.length2;
            MConfig.O_RectRegmidR = RectRegion.midR;
            MConfig.O_RectRegmidC = RectRegion.midC;
            MConfig.O_RectRegPhi = RectRegion.phi;

            MConfig.O_RectReglen21 = RectRegion2.length1;
            MConfig.O_RectReglen22 = RectRegion2.length2;
            MConfig.O_RectRegmidR2 = RectRegion2.midR;
            MConfig.O_RectRegmidC2 = RectRegion2.midC;
            MConfig.O_RectRegPhi2 = RectRegion2.phi;

            // Mode 0 means width and any other value means distance, matching the test in Load.
            if (radioMeaLineW.Checked)
            {
                MConfig.O_MeasureType = 0;
            }
            else
            {
                MConfig.O_MeasureType = 1;
            }
            MConfig.SaveIniFile();

            // The timer is stopped only after the settings are saved.
            timer1.Stop();
        }

        /// <summary>
        /// Refreshes the text boxes with each ROI's geometry in millimetres; it runs on the UI
        /// thread at the Timer's default 100 ms interval, since no interval is set.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabled during the update, so a message box shown from the catch cannot let further
            // ticks run on top of it; it is switched back on at the end in every case.
            timer1.Enabled = false;
            try
            {
                // Centre column and row are multiplied by scaleX and scaleY, the angle goes from
                // radians to degrees, and width and height are twice the half-lengths times the
                // scale. Example: length1 100 pixels with scaleX 0.05 shows a width of 10 mm.
                textROIX.Text = Math.Round(RectRegion.midC * scaleX, 4).ToString();
                textROIY.Text = Math.Round(RectRegion.midR * scaleY, 4).ToString();
                textROIT.Text = Math.Round(RectRegion.phi * 180.0 / Math.PI, 2).ToString();
                textROIW.Text = Math.Round((RectRegion.length1 * scaleX * 2), 4).ToString();
                textROIH.Text = Math.Round((RectRegion.length2 * scaleY * 2), 4).ToString();

                textROIX2.Text = Math.Round(RectRegion2.midC * scaleX, 4).ToString();
                textROIY2.Text = Math.Round(RectRegion2.midR * scaleY, 4).ToString();
                textROIT2.Text = Math.Round(RectRegion2.phi * 180.0 / Math.PI, 2).ToString();
                textROIW2.Text = Math.Round((RectRegion2.length1 * scaleX * 2), 4).ToString();
                textROIH2.Text = Math.Round((RectRegion2.length2 * scaleY * 2), 4).ToString();


                textROIX3.Text = Math.Round(RectRegionMea.midC * scaleX, 4).ToString();
                textROIY3.Text = Math.Round(RectRegionMea.midR * scaleY, 4).ToString();
                // The measurement box is given by corner coordinates, so its width is col2 - col1
                // times scaleX, with no doubling.
                textROIW3.Text = Math.Round((RectRegionMea.col2 - RectRegionMea.col1) * scaleX, 4).ToString();
                textROIH3.Text = Math.Round((RectRegionMea.row2 - RectRegionMea.row1) * scaleY, 4).ToString();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                timer1.Enabled = false;
            }
            timer1.Enabled = true;

        }

        /// <summary>
        /// Recolours region 1 yellow, calls createROI(100, 100) on it and passes it to the ROI
        /// controller's setROIShape; region 2 and the measurement box follow the same steps with
        /// their own colours.
        /// </summary>
        private void btnRegion1_Click(object sender, EventArgs e)
        {
            RectRegion.ROIColor = "yellow";
            RectRegion.createROI(100, 100);
            roiController1.setROIShape(RectRegion);     //激活的ROIList

        }

        private void btnRegion2_Click(object sender, EventArgs e)
        {
            RectRegion2.ROIColor = "blue";
            RectRegion2.createROI(100, 100);
            roiController1.setROIShape(RectRegion2);     //激活的ROIList
        }

        /// <summary>
        /// Recombines the calibrated scale with the new offset on every change; if the conversion
        /// throws, the error is swallowed and the previous scales remain.
        /// </summary>
        private void tOffsetmmpixel_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                scaleX = (double)hv_scaleX + (double)tOffsetmmpixel.Value;
                scaleY = (double)hv_scaleY + (double)tOffsetmmpixel.Value;
            }
            catch (Exception)
            {

            }
        }

        private void btnRegionMea_Click(object sender, EventArgs e)
        {
            RectRegionMea.ROIColor = "green";
            RectRegionMea.createROI(100, 100);
            roiController1.setROIShape(RectRegionMea);     //激活的ROIList
        }

        #region 显示控规
        /// <summary>
        /// Fits viewPort1 into panel1 without changing the image's aspect ratio: the side whose
        /// ratio dominates fills the panel, the other shrinks by the same factor, and the viewport
        /// is centred along the shorter side. Example: a 2000×1000 image in the 1005×759 panel has
        /// ratio 2.0 ≥ 1.32, giving width 1005, Zoomfactor ≈1.99, height 502, X = 1 - 8 = -7 and Y
        /// = (759 - 502) / 2 = 128.
        /// </summary>
        private void setViewPortPartKeepZoom(int picwidth, int picheight)
        {
            double radioSize = (double)picwidth / picheight;        //原始的长宽比
            double dispRadio = ((double)panel1.Width / (double)panel1.Height);
            if (radioSize >= dispRadio)
            {
                dispWidth = panel1.Width;
                Zoomfactor = (double)picwidth / dispWidth;
                dispHeight = (int)((double)picheight / Zoomfactor);
            }
            // The second test is the complement of the first, so one of the two branches sets
            // dispWidth, dispHeight and Zoomfactor.
            if (radioSize < dispRadio)
            {
                dispHeight = panel1.Height;
                Zoomfactor = (double)picheight / dispHeight;
                dispWidth = (int)((double)picwidth / Zoomfactor);
            }
            viewPort1.WindowSize = new System.Drawing.Size((int)(dispWidth), (int)dispHeight);
            Point Starttemp = panel1.Location;
            // When the width fills the panel the image is centred vertically, otherwise
            // horizontally; both cases apply the same -8 shift to X.
            if (dispWidth >= panel1.Width)
            {
                StartShow.X = Starttemp.X - 8;
                StartShow.Y = (panel1.Height - dispHeight) / 2;
            }
            else
            {
                StartShow.X = (panel1.Width - dispWidth) / 2 - 8;
                StartShow.Y = Starttemp.Y;
            }

            viewPort1.Location = StartShow;
        }
        #endregion

        /// <summary>
        /// Grabs a camera frame, rotates it if configured, rectifies it with the calibration map,
        /// then writes it to a BMP in the working directory and reads it back before display. Every
        /// exception is swallowed silently.
        /// </summary>
        private void CamSnap_Click(object sender, EventArgs e)
        {
            try
            {
                mCamComtrol.GrapPicture();
                HTuple wWidth = null, hHeight = null;
                DispImage1.Dispose();
                DispImage1 = mCamComtrol.ho_Image;
                // The rotation angle comes from the configuration; 0 skips the rotation.
                if (MConfig.O_Cam1RotAngle != 0)
                {
                    HOperatorSet.RotateImage(DispImage1, out DispImage1, MConfig.O_Cam1RotAngle, "constant");
                }
                // Rectifies DispImage1 in place, building the calibration map on the first call.
                CalibrationImage();
                // write_image appends the .bmp extension, which is why the read below uses the
                // name with it.
                HOperatorSet.WriteImage(DispImage1, "bmp", 0, strWorkDirPath + "CaliSacannerImage");
                Thread.Sleep(100);
                // The image that is shown and measured is the copy read back from disk.
                HOperatorSet.ReadImage(out DispImage1, strWorkDirPath + "CaliSacannerImage.bmp");
                HOperatorSet.GetImageSize(DispImage1, out wWidth, out hHeight);
                ImageW = (int)wWidth;
                ImageH = (int)hHeight;
                setViewPortPartKeepZoom((int)wWidth, (int)hHeight);
                viewController1.clearList();
                viewController1.addIconicVar(new HImage(DispImage1));
                viewController1.repaint();
                // Forces a garbage collection to release image objects no longer referenced.
                GC.Collect();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rectifies DispImage1 onto the world plane. On the first call, or after a failure, it
        /// derives millimetres per pixel from the calibration and builds ho_Map; every call then
        /// maps the image and rescales its height. If any step throws, it shows a message, logs the
        /// exception and returns false.
        /// </summary>
        public bool CalibrationImage()
        {
            try
            {
                HObject ho_ImageScaled;
                if (bExistMapData == false)
                {
                    HTuple hv_WorldX = null, hv_WorldY = null;
                    HTuple hv_Msg = null;
                    HOperatorSet.GetImageSize(DispImage1, out hv_Width, out hv_Height);
                    // Projects three image points to the world plane in metres: the image centre,
                    // one column to its right, and one row below it.
                    HOperatorSet.ImagePointsToWorldPlane(hv_CameraParam, hv_NFinalPose,
                        (hv_Height / 2).TupleConcat(hv_Height / 2).TupleConcat(hv_Height / 2 + 1),
                        (hv_Width / 2).TupleConcat(hv_Width / 2 + 1).TupleConcat(hv_Width / 2),
                        "m", out hv_WorldX, out hv_WorldY);
                    // Distances from the centre to the right-hand and lower neighbours give the
                    // world size of one pixel along columns and along rows.
                    HOperatorSet.DistancePp((hv_WorldX.TupleSelect(0)).TupleConcat(hv_WorldX.TupleSelect(
                        0)), (hv_WorldY.TupleSelect(0)).TupleConcat(hv_WorldY.TupleSelect(0)),
                        (hv_WorldX.TupleSelect(1)).TupleConcat(hv_WorldX.TupleSelect(2)), (hv_WorldY.TupleSelect(
                        1)).TupleConcat(hv_WorldY.TupleSelect(2)), out hv_Msg);
                    HOperatorSet.DistancePp((hv_WorldX.TupleSelect(0)).TupleConcat(hv_WorldX.TupleSelect(
                       0)), (hv_WorldY.TupleSelect(0)).TupleConcat(hv_WorldY.TupleSelect(0)),
                       (hv_WorldX.TupleSelect(1)).TupleConcat(hv_WorldX.TupleSelect(2)), (hv_WorldY.TupleSelect(
                       1)).TupleConcat(hv_WorldY.TupleSelect(2)), out hv_Msg);
                    // Converts metres to millimetres per pixel, replacing the scales read from
                    // Cali.param; 0.00005 m becomes 0.05 mm/pixel. The double fields scaleX/scaleY
                    // used for results are not changed here.
                    hv_scaleX = hv_Msg.TupleSelect(0) * 1000;
                    hv_scaleY = hv_Msg.TupleSelect(1) * 1000;

                    ho_Map.Dispose();
                    // Cut mode fixes the output height at O_CutImgHeight rows and shrinks the
                    // width by the same factor. Example: areaHeight 600 mm, areaWidth 800 mm, 0.1
                    // mm/pixel both ways and cut height 200 give height1 6000, width1 8000,
                    // height2 30, width2 266, and hv_scaleX = 600 / 200 = 3.
                    if (MConfig.O_IsCutImg)
                    {
                        double height = hv_scaleY.D;
                        double width = hv_scaleX.D;
                        var height1 = MConfig.C_areaHeight / height;//图像生成像素后的高度
                        var width1 = MConfig.C_areaWidth / width;

                        var height2 = height1 / MConfig.O_CutImgHeight;
                        var width2 = (int)(width1 / height2);

                        // The pixel sizes are recomputed from the output size, and hv_scaleX,
                        // converted back to metres, becomes the map's pixel size.
                        hv_scaleX = MConfig.C_areaHeight / MConfig.O_CutImgHeight;
                        hv_scaleY = MConfig.C_areaWidth / width2;

                        HOperatorSet.GenImageToWorldPlaneMap(out ho_Map, hv_CameraParam, hv_NFinalPose, hv_Width, hv_Height, width2, MConfig.O_CutImgHeight, hv_scaleX / 1000, "bilinear");
                    }
                    else
                    {
                        // Without cutting, the map covers C_areaWidth by C_areaHeight millimetres
                        // at the calibrated column scale, giving areaWidth/scaleX by
                        // areaHeight/scaleY pixels.
                        HOperatorSet.GenImageToWorldPlaneMap(out ho_Map, hv_CameraParam, hv_NFinalPose, hv_Width,
                            hv_Height, MConfig.C_areaWidth / hv_scaleX, MConfig.C_areaHeight / hv_scaleY, hv_scaleX / 1000, "bilinear");
                    }
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    ho_ImageScaled = new HObject();
                    // C_Coordinate selects the flip: 0 mirrors rows, 1 leaves the map as it is, 2
                    // mirrors columns, and 3 mirrors both. Flipping the map flips every image
                    // later mapped with it.
                    if (MConfig.C_Coordinate == 0)
                    {
                        ho_ImageScaled.Dispose();
                        HOperatorSet.CopyObj(ho_Map, out ho_ImageScaled, 1, 1);
                        ho_Map.Dispose();
                        HOperatorSet.MirrorImage(ho_ImageScaled, out ho_Map, "row");
                    }
                    else if (MConfig.C_Coordinate == 1)
                    {
                        //第四象限；图像跟坐标一致，在产品左下角；
                    }
                    else if (MConfig.C_Coordinate == 2)
                    {
                        ho_ImageScaled.Dispose();
                        HOperatorSet.CopyObj(ho_Map, out ho_ImageScaled, 1, 1);
                        ho_Map.Dispose();
                        HOperatorSet.MirrorImage(ho_ImageScaled, out ho_Map, "column");
                    }
                    else if (MConfig.C_Coordinate == 3)
                    {
                        //第三象限
                        ho_ImageScaled.Dispose();
                        HOperatorSet.MirrorImage(ho_Map, out ho_ImageScaled, "row");
                        ho_Map.Dispose();
                        HOperatorSet.MirrorImage(ho_ImageScaled, out ho_Map, "column");
                    }
                    ho_ImageScaled.Dispose();
                    // Marks the map as built, so later calls go straight to MapImage.
                    bExistMapData = true;
                    Logger.Instance.WriteLog("重新获取标定Map成功！", Logger.LogType.Information, null);
                }
                HObject ImageMapped = new HObject();
                ImageMapped.Dispose();
                // The map was built for the size of the image seen on the first call, so later
                // images are expected to have that size.
                HOperatorSet.MapImage(DispImage1, ho_Map, out ImageMapped);

                DispImage1.Dispose();
                // Keeps the width and multiplies the height by hv_scaleX/hv_scaleY; equal scales
                // leave the size unchanged.
                HOperatorSet.ZoomImageFactor(ImageMapped, out DispImage1, 1, hv_scaleX / hv_scaleY,
                    "bilinear"); ImageMapped.Dispose();
                Logger.Instance.WriteLog("标定图片成功！", Logger.LogType.Information, null);
                return true;
            }
            catch (Exception ex)
            {
                // Dropping the map and clearing the flag makes the next call rebuild it from
                // scratch.
                ho_Map.Dispose();
                bExistMapData = false;
                myMsg.Show("标定数据不正确，请重新标定！", MsgOK, "OK", "Cancel", "");
                Logger.Instance.WriteException(ex, "标定数据不正确，请重新标定！");
                return false;

            }
        }

        public bool ReadCalibrationParam()
        {
            try
            {
                StreamReader sr;
                string filePath = strWorkDirPath;
                filePath += "Cali.param";
                if (File.Exists(filePath))
                {
                    sr = new StreamReader(filePath, Encoding.Default);
                    string strLine;
                    int lineCount = 0;
                    hv_CameraParam = null;
                    hv_CameraParam = new HTuple();
                    hv_NFinalPose = null;
                    hv_NFinalPose = new HTuple();
                    hv_scaleX = null;
                    hv_scaleX = null;
                    hv_scaleY = new HTuple();
                    hv_scaleY = new HTuple();
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        HTuple Num = null;
                        if (lineCount < 14)
                        {
                            // TupleNumber converts the text to a number; text that is not numeric
                            // stays a string in the tuple.
                            HOperatorSet.TupleNumber(strLine, out Num);
                            hv_CameraParam.Append(Num);
                        }
                        else if (lineCount == 21)
                        {
                            HOperatorSet.TupleNumber(strLine, out Num);
                            hv_scaleX = Num;
                        }
                        else if (lineCount == 22)
                        {
                            HOperatorSet.TupleNumber(strLine, out Num);
                            hv_scaleY = Num;
                        }
                        else
                        {
                            HOperatorSet.TupleNumber(strLine, out Num);
                            hv_NFinalPose.Append(Num);
                        }
                        lineCount++;
                    }
                    // Reached only when every line was read without an exception.
                    sr.Close();
                    sr.Dispose();
                    return true;
                }
                else
                {
                    myMsg.Show("标定数据不正确，请重新标定！", MsgOK, "OK", "Cancel", "");
                    return false;
                }
            }
            catch
            {
                myMsg.Show("读取标定数据失败", MsgOK, "OK", "Cancel", "");
                return false;
            }
        }
    }
}
