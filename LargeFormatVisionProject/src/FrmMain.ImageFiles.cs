/*
 * Draws stored templates into the nine HALCON windows, opens and saves image files, runs the
 * settings menu and the width-measurement window, and handles wheel and move events for the
 * windows. The index i ties together one window's viewController, template image, matcher array
 * and label. DisplayModel2 reads one template's stored points and shifts them so the smallest
 * coordinates less 20 land at the origin. It then draws the outline, matched contours and search
 * windows, can write the trained models to disk, and finally labels the window. Open and save run
 * their file dialogs on separate STA threads and share ho_Image with the rest of the form; opening
 * replaces it, may undistort and correct it, and passes it on to the main window and to a
 * grayscale file. Several menu items share one click handler, which picks its action by item name.
 */
using System;
using System.Windows.Forms;
using HalconDotNet;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Collections;
using InteractiveROI;
using System.Drawing;
using RenveBex;
namespace LargeFormatVisionProject
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// 主界面显示匹配到的轮廓
        /// </summary>
        /// <param name="ModelPar"></param>
        /// <param name="ModelSCount"></param>
        /// <param name="IsWriteModel"></param>
        private void DisplayModel2(SerialModelParamIn ModelPar, int ModelSCount, bool IsWriteModel)
        {
            // i is the 0-based window slot whose view controller, template image and matcher array
            // are used below; it also selects which label is updated at the end.
            int i = ModelSCount;
            string ModName = ModelPar.ModelName;
            // The template image is added first, so the contours added after it are drawn on top
            // of it.
            viewController[i].addIconicVar((HObject)(HImage)ModelImagesArray[i]);
            // One matcher per template number; the write loop below indexes it by number.
            ShapeMatchTool.ShapeMatch[] MatchArray = (ShapeMatchTool.ShapeMatch[])ModelMatchArray[i];

            HObject ho_Model;
            HOperatorSet.GenEmptyObj(out ho_Model);
            HTuple RecPointY = new HTuple(), RecPointX = new HTuple();
            // FTCount polygons are packed end to end in FTPointsX/FTPointsY, and FTPLength holds
            // each polygon's point count.
            int FTCount = ModelPar.FTCount;

            HObject ho_FTRectangle;
            HOperatorSet.GenEmptyObj(out ho_FTRectangle);
            ArrayList FTPointXdouList = new ArrayList();
            ArrayList FTPointYdouList = new ArrayList();
            // sumLength is the offset of polygon ii's first point in the packed arrays. Example:
            // FTPLength = {4, 5} gives polygon 0 points 0..3 and polygon 1 points 4..8, because
            // the offset for ii = 1 becomes 0 + 4.
            int sumLength = 0;
            for (int ii = 0; ii < FTCount; ii++)
            {
                int FTPLength = ModelPar.FTPLength[ii];
                if (ii == 0) sumLength = 0;
                else sumLength = sumLength + ModelPar.FTPLength[ii - 1];
                // Each polygon is copied into its own arrays so it can be passed to
                // GenContourPolygonXld on its own.
                double[] FTdoubleX = new double[FTPLength];
                double[] FTdoubleY = new double[FTPLength];
                for (int j = 0; j < FTPLength; j++)
                {
                    FTdoubleX[j] = ModelPar.FTPointsX[sumLength + j];
                    FTdoubleY[j] = ModelPar.FTPointsY[sumLength + j];
                }
                FTPointXdouList.Add(FTdoubleX);
                FTPointYdouList.Add(FTdoubleY);
            }
            //计算最新的XY极限，生成刚性变换矩阵
            ArrayList PointsXArray = new ArrayList();
            // Outline and search-window points are pooled so the minima cover both sets; the
            // entries are later unboxed as double, so the stored arrays must hold doubles.
            ArrayList PointsYArray = new ArrayList();

            for (int ii = 0; ii < ModelPar.CounterPointsX.Length; ii++)
            {
                PointsXArray.Add(ModelPar.CounterPointsX[ii]);
                PointsYArray.Add(ModelPar.CounterPointsY[ii]);
            }
            for (int ii = 0; ii < ModelPar.FTPointsX.Length; ii++)
            {
                PointsXArray.Add(ModelPar.FTPointsX[ii]);
                PointsYArray.Add(ModelPar.FTPointsY[ii]);
            }
            // An ascending sort puts the minimum at index 0; X and Y are sorted separately, so the
            // two minima can come from different points.
            PointsXArray.Sort();
            PointsYArray.Sort();
            double minPointsX = (double)PointsXArray[0];
            double minPointsY = (double)PointsYArray[0];
            double maxPointsX = (double)PointsXArray[PointsXArray.Count - 1];
            double maxPointsY = (double)PointsYArray[PointsXArray.Count - 1];
            HTuple HomMat2D = null;
            HOperatorSet.HomMat2dIdentity(out HomMat2D);

            // A margin of 20 keeps the leftmost and topmost points off the edge. Example: a
            // smallest X of 120 becomes 100, so a column of 120 maps to 20.
            minPointsX = minPointsX - 20;
            minPointsY = minPointsY - 20;
            // HALCON takes the row shift first; here Y is the row and X the column, so rows move
            // by -minY and columns by -minX. The same matrix is used for every contour below,
            // which keeps them aligned.
            HOperatorSet.HomMat2dTranslate(HomMat2D, -minPointsY, -minPointsX, out HomMat2D);
            // Only the first MaxCarveNums outline points are used; RecPointX receives the Y values
            // and is passed as rows, while RecPointY receives the X values as columns.
            for (int ii = 0; ii < ModelPar.MaxCarveNums; ii++)
            {
                RecPointX[ii] = ModelPar.CounterPointsY[ii];
                RecPointY[ii] = ModelPar.CounterPointsX[ii];
            }
            // The empty object is released before GenContourPolygonXld creates a new one into the
            // same variable.
            ho_Model.Dispose();
            HOperatorSet.GenContourPolygonXld(out ho_Model, RecPointX, RecPointY);
            HOperatorSet.AffineTransContourXld(ho_Model, out ho_Model, HomMat2D);
            // The result is wrapped as an HXLD for the view, and the HObject is then disposed.
            HXLD ho_MRegion = new HXLD(ho_Model);
            ho_Model.Dispose();
            viewController[i].addIconicVarColor((HObject)ho_MRegion, "green");

            // One pass per template number. Shape matching (MatchType 1) draws its transformed
            // contours in red. When IsWriteModel is set, each matcher saves a shape model for type
            // 1 or an NCC model for type 2.
            for (int number = 0; number < ModelPar.ModelNums; number++)
            {

                if (ModelPar.MatchType == 1)
                {
                    HObject ho_MContours = new HObject();
                    HOperatorSet.AffineTransContourXld(ModelPar.ho_ContoursAffinTrans[number], out ho_MContours, HomMat2D);
                    HXLD ho_MC = new HXLD(ho_MContours);
                    ho_MContours.Dispose();
                    viewController[i].addIconicVarColor((HObject)ho_MC, "red");

                }
                if (IsWriteModel == true)
                {
                    if (ModelPar.MatchType == 1)
                    {
                        // The file name is "Model" followed by the window index and template
                        // number, e.g. window 2, template 0 gives Model20 in the Template folder.
                        // A failed write shows an error box and the loop continues.
                        if (!MatchArray[number].WriteShapeModel(strPath + "Template\\" + "Model" + i.ToString() + number.ToString()))
                            myMsg.Show(MyLangConfig.FMain_SaveTemErr, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    }
                    else if (ModelPar.MatchType == 2)
                    {
                        if (!MatchArray[number].WriteNccModel(strPath + "Template\\" + "Model" + i.ToString() + number.ToString()))
                            myMsg.Show(MyLangConfig.FMain_SaveTemErr, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                    }
                }
            }
            // Each search-window polygon gets the same shift as the outline, so windows and
            // outline stay aligned.
            for (int j = 0; j < ModelPar.FTCount; j++)
            {

                ho_FTRectangle.Dispose();
                HOperatorSet.GenContourPolygonXld(out ho_FTRectangle, (double[])FTPointYdouList[j], (double[])FTPointXdouList[j]);
                HOperatorSet.AffineTransContourXld(ho_FTRectangle, out ho_FTRectangle, HomMat2D);
                // MatchMode picks the colours. Mode 1 draws every window magenta. Mode 2 draws the
                // first in light cyan; mode 3 draws the one at index ModelNums - 1 in blue; mode 4
                // does both. The remaining windows are magenta.
                HXLD ho_Rectangle = new HXLD(ho_FTRectangle);
                //窗口颜色粉紫
                if (ModelPar.MatchMode == 1)
                {
                    viewController[i].addIconicVarColor((HObject)ho_Rectangle, "magenta");
                }
                else if (ModelPar.MatchMode == 2)
                {
                    if (j == 0)
                        viewController[i].addIconicVarColor((HObject)ho_Rectangle, "#BFFFFF");
                    else
                        viewController[i].addIconicVarColor((HObject)ho_Rectangle, "magenta");
                }
                else if (ModelPar.MatchMode == 3)
                {
                    if (j == ModelPar.ModelNums - 1)
                        viewController[i].addIconicVarColor((HObject)ho_Rectangle, "blue");
                    else
                        viewController[i].addIconicVarColor((HObject)ho_Rectangle, "magenta");
                }
                else if (ModelPar.MatchMode == 4)
                {
                    if (j == 0)
                        viewController[i].addIconicVarColor((HObject)ho_Rectangle, "#BFFFFF");
                    else if (j == ModelPar.ModelNums - 1)
                        viewController[i].addIconicVarColor((HObject)ho_Rectangle, "blue");
                    else
                        viewController[i].addIconicVarColor((HObject)ho_Rectangle, "magenta");
                }
                // Disposed again after wrapping, so the next iteration starts from a released
                // object.
                ho_FTRectangle.Dispose();
            }
            FTPointXdouList.Clear(); FTPointYdouList.Clear();
            // The controller is switched to its add-icon state, then reset and repainted so the
            // added objects appear.
            viewController[i].setViewState(InteractiveROI.HWndCtrl.EVENT_STATES.STATE_ADD_IOCN);
            viewController[i].resetWindow();
            viewController[i].repaint();
            // Slots 0..8 map to labels labN1..labN9. The text is the slot number plus the model
            // name, in red when IsSelected is true for that slot and blue otherwise. Other slot
            // values leave every label unchanged. The text is set through Invoke so it runs on the
            // UI thread.
            switch (ModelSCount + 1)
            {
                case 1:
                    this.Invoke((Action)(() => { this.labN1.Text = "1-" + ModName; }));
                    if (IsSelected[0])
                        this.labN1.ForeColor = Color.Red;
                    else
                        this.labN1.ForeColor = Color.Blue;
                    break;
                case 2:
                    this.Invoke((Action)(() => { this.labN2.Text = "2-" + ModName; }));
                    if (IsSelected[1])
                        this.labN2.ForeColor = Color.Red;
                    else
                        this.labN2.ForeColor = Color.Blue;
                    break;
                case 3:
                    this.Invoke((Action)(() => { this.labN3.Text = "3-" + ModName; }));
                    if (IsSelected[2])
                        this.labN3.ForeColor = Color.Red;
                    else
                        this.labN3.ForeColor = Color.Blue;
                    break;
                case 4:
                    this.Invoke((Action)(() => { this.labN4.Text = "4-" + ModName; }));
                    if (IsSelected[3])
                        this.labN4.ForeColor = Color.Red;
                    else
                        this.labN4.ForeColor = Color.Blue;
                    break;
                case 5:
                    this.Invoke((Action)(() => { this.labN5.Text = "5-" + ModName; }));
                    if (IsSelected[4])
                        this.labN5.ForeColor = Color.Red;
                    else
                        this.labN5.ForeColor = Color.Blue;
                    break;
                case 6:
                    this.Invoke((Action)(() => { this.labN6.Text = "6-" + ModName; }));
                    if (IsSelected[5])
                        this.labN6.ForeColor = Color.Red;
                    else
                        this.labN6.ForeColor = Color.Blue;
                    break;
                case 7:
                    this.Invoke((Action)(() => { this.labN7.Text = "7-" + ModName; }));
                    if (IsSelected[6])
                        this.labN7.ForeColor = Color.Red;
                    else
                        this.labN7.ForeColor = Color.Blue;
                    break;
                case 8:
                    this.Invoke((Action)(() => { this.labN8.Text = "8-" + ModName; }));
                    if (IsSelected[7])
                        this.labN8.ForeColor = Color.Red;
                    else
                        this.labN8.ForeColor = Color.Blue;
                    break;
                case 9:
                    this.Invoke((Action)(() => { this.labN9.Text = "9-" + ModName; }));
                    if (IsSelected[8])
                        this.labN9.ForeColor = Color.Red;
                    else
                        this.labN9.ForeColor = Color.Blue;
                    break;
            }
            // Forces a collection and waits for finalizers, so the HALCON objects dropped above
            // are freed, then pauses 100 ms before returning.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Thread.Sleep(100);

        }

        /// <summary>
        /// 主界面菜单栏-点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 打开图像toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // One handler serves several menu items; the item's Name selects the action, and
                // any exception is shown in a message box.
                ToolStripMenuItem Menu = (ToolStripMenuItem)sender;
                if (Menu.Name == "打开图像toolStripMenuItem1")
                {
                    // Opening and saving images are refused until calibration data exists.
                    if (!bExistCaliData)
                    {
                        myMsg.Show(MyLangConfig.FMain_CalDataErr, 0, "OK", "Cancel", "");
                        return;
                    }
                    // While an earlier open-dialog thread is still alive, the click is ignored.
                    if (OpenFile != null && OpenFile.IsAlive == true)
                        return;
                    OpenFile = new Thread(new ThreadStart(OpenFileDia));
                    // File dialogs need a single-threaded apartment, so the dialog runs on its own
                    // STA thread rather than blocking the UI thread.
                    OpenFile.ApartmentState = ApartmentState.STA;
                    OpenFile.Start();
                }
                else if (Menu.Name == "保存图像toolStripMenuItem1")
                {
                    if (!bExistCaliData)
                    {
                        myMsg.Show(MyLangConfig.FMain_CalDataErr, 0, "OK", "Cancel", "");
                        return;
                    }
                    // There is nothing to save until an image is present.
                    if (!ho_Image.IsInitialized())
                        return;
                    SaveFile = new Thread(new ThreadStart(SaveFileDia));
                    SaveFile.ApartmentState = ApartmentState.STA;
                    SaveFile.Start();
                }
                else if (Menu.Name == "补偿设置ToolStripMenuItem")
                {
                    // Compensation settings need the current image size; without an image, a
                    // message asks the user to capture one first.
                    if (!ho_Image.IsInitialized())
                    {
                        myMsg.Show("没有图片，请先拍照获取图片", 0, "OK", "Cancel", "");
                        return;
                    }
                    HTuple height = null, width = null;
                    // GetImageSize returns width first, but the form constructor takes height
                    // before width.
                    HOperatorSet.GetImageSize(ho_Image, out width, out height);
                    // MConfig is passed by ref, so the settings form can change the shared
                    // configuration; the dialog is modal and is disposed once closed.
                    FrmMSeniorSettingNew SeniorSetting = new FrmMSeniorSettingNew(MyLangConfig, ref MConfig, (int)height, (int)width);
                    SeniorSetting.ShowDialog();
                    SeniorSetting.Dispose();
                }
                else if (Menu.Name == "超幅面设置ToolStripMenuItem")
                {
                    if (!ho_Image.IsInitialized())
                    {
                        myMsg.Show("没有图片，请先拍照获取图片", 0, "OK", "Cancel", "");
                        return;
                    }
                    // The wide-format settings likewise require an image and work on the shared
                    // MConfig.
                    FrmMulWideSetting MulWideSetting = new FrmMulWideSetting(ref MConfig, MyLangConfig);
                    MulWideSetting.ShowDialog();
                    MulWideSetting.Dispose();
                }
                else if (Menu.Name == "视觉配置ToolStripMenuItem")
                {
                    // Vision parameters can be edited without an image.
                    FrmParamSetting ParamSet = new FrmParamSetting(ref MConfig, MyLangConfig);
                    ParamSet.ShowDialog();
                    ParamSet.Dispose();
                }
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
            }

        }

        /// <summary>
        /// 打开宽度测量界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async  void 宽度测量ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // When a width-measurement window already exists, it is restored and brought to
                // the front instead of creating another.
                if (MyWidthMeasure != null)
                {
                    MyWidthMeasure.WindowState = FormWindowState.Normal;
                    MyWidthMeasure.BringToFront();
                    return;
                }
                // NewMeasureFrm blocks in ShowDialog until its window closes; running it through
                // Task.Run keeps the UI thread free while this handler awaits it.
                await Task.Run(new Action(NewMeasureFrm));
            }
            catch (Exception ex)
            {
                myMsg.Show(ex.Message, 0, "OK", "Cancel", "");
            }
        }
        /// <summary>
        /// 实例化测量界面
        /// </summary>
        private void NewMeasureFrm()
        {
            // Receives the camera controller, the shared configuration and the base path.
            MyWidthMeasure = new FrmWidthMeasure(mCamComtrol,ref MConfig, strPath);
            MyWidthMeasure.ShowDialog();
            MyWidthMeasure.Dispose();
            // Reset to null after closing, so the next menu click creates a new window.
            MyWidthMeasure = null;
        }

        /// <summary>
        /// 导入当前窗口显示的图片
        /// </summary>
        private void OpenFileDia()
        {
            string FilePath = "";

            // Runs on the STA thread started by the open menu item; the filter limits the list to
            // bmp, png, jpg, jpeg and tif files.
            OpenFileDialog theDialog = new OpenFileDialog();
            theDialog.Filter = "(*.bmp; *.png; *.jpg;*.jpeg; *.tif)|*.bmp; *.png; *.jpg;*.jpeg; *.tif";
            theDialog.RestoreDirectory = true;
            theDialog.FilterIndex = 1;
            if (theDialog.ShowDialog() == DialogResult.OK)
            {

                // Tells the main window to change the capture button's state before loading.
                SendMessage(this.MainIntPtr, YM_GENERAL_EVENTS, YM_STARTPHOTO_STATUS, 0);//发送至主窗口修改采集按钮状态
                FilePath = theDialog.FileName;

                try
                {
                    // The old image is released before the new one is read into the shared
                    // ho_Image.
                    ho_Image.Dispose();

                    ho_Image = new HImage(FilePath);
                    // With calibration enabled, the image is remapped through the distortion map
                    // before any other use.
                    if (MConfig.C_EnabledCailb == true)
                    {
                        HOperatorSet.MapImage(ho_Image, ho_Map_Distortion, out ho_Image);
                    }
                    // Cleared for each newly opened image; the correction step then runs only in
                    // run mode 0.
                    bExistMapData = false;
                    if (MConfig.O_RunMode == 0)
                        CalibrationImage();//图像校正,根据采图模式进行判断是否进行图像校正

                    // The image goes to the main window. A grayscale copy is written as a bmp
                    // named MatchImage under strPath, and WM_SendImage is then sent to
                    // MemoryReceiveHandle.
                    SendImageToMain(ho_Image);
                    HObject temp = new HObject();
                    HOperatorSet.Rgb1ToGray(ho_Image, out temp);

                    HOperatorSet.WriteImage(temp, "bmp", 0, strPath + "MatchImage");
                    temp.Dispose();
                    SendMessage(this.MemoryReceiveHandle, WM_SendImage, 1, 1);
                    GC.Collect();
                }
                catch (Exception ex)
                {
                    // This code runs on the dialog thread, so the error box is shown through
                    // Invoke on the form's thread, and the thread then ends by returning.
                    this.Invoke((Action)(() => { myMsg.Show(ex.Message, 0, "OK", "Cancel", ""); }));
                    return;
                }
                // After a successful load, the dialog thread ends itself through Abort; a
                // cancelled dialog simply returns.
                OpenFile.Abort();
            }
        }
        /// <summary>
        /// Runs on the STA thread started by the save menu item and writes the shared ho_Image as a
        /// bmp to the chosen path; errors and thread ending are handled as in OpenFileDia.
        /// </summary>
        private void SaveFileDia()
        {
            string FilePath = "";
            SaveFileDialog theDialog = new SaveFileDialog();
            theDialog.Filter = "(*.bmp)|*.bmp";
            theDialog.RestoreDirectory = true;
            theDialog.FilterIndex = 1;
            if (theDialog.ShowDialog() == DialogResult.OK)
            {

                FilePath = theDialog.FileName;
                try
                {
                    HOperatorSet.WriteImage(ho_Image, "bmp", 0, FilePath);
                    GC.Collect();
                }
                catch (Exception ex)
                {
                    this.Invoke((Action)(() => { myMsg.Show(ex.Message, 0, "OK", "Cancel", ""); }));
                    return;
                }
                SaveFile.Abort();
            }

        }

        /// <summary>
        /// windows鼠标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hWindowC1_HMouseWheel(object sender, HMouseEventArgs e)
        {
            // Shared by all nine windows: the control name picks the controller, from hWindowC1 at
            // index 0 to hWindowC9 at index 8, and the wheel switches it to zoom mode. Any other
            // name does nothing.
            HWindowControl tempHwindowCtrl = (HWindowControl)sender;
            if (tempHwindowCtrl.Name == "hWindowC1")
                viewController[0].setViewState(HWndCtrl.EVENT_STATES.STATE_ZOOM_WND);
            else if (tempHwindowCtrl.Name == "hWindowC2")
                viewController[1].setViewState(HWndCtrl.EVENT_STATES.STATE_ZOOM_WND);
            else if (tempHwindowCtrl.Name == "hWindowC3")
                viewController[2].setViewState(HWndCtrl.EVENT_STATES.STATE_ZOOM_WND);
            else if (tempHwindowCtrl.Name == "hWindowC4")
                viewController[3].setViewState(HWndCtrl.EVENT_STATES.STATE_ZOOM_WND);
            else if (tempHwindowCtrl.Name == "hWindowC5")
                viewController[4].setViewState(HWndCtrl.EVENT_STATES.STATE_ZOOM_WND);
            else if (tempHwindowCtrl.Name == "hWindowC6")
                viewController[5].setViewState(HWndCtrl.EVENT_STATES.STATE_ZOOM_WND);
            else if (tempHwindowCtrl.Name == "hWindowC7")
                viewController[6].setViewState(HWndCtrl.EVENT_STATES.STATE_ZOOM_WND);
            else if (tempHwindowCtrl.Name == "hWindowC8")
                viewController[7].setViewState(HWndCtrl.EVENT_STATES.STATE_ZOOM_WND);
            else if (tempHwindowCtrl.Name == "hWindowC9")
                viewController[8].setViewState(HWndCtrl.EVENT_STATES.STATE_ZOOM_WND);
        }

        /// <summary>
        /// Shared move handler for the nine windows; it uses the same name-to-index mapping as the
        /// wheel handler and switches the matching controller to view-move mode.
        /// </summary>
        private void hWindowC1_HMouseMove(object sender, HMouseEventArgs e)
        {
            // Focus moves to labThick on every mouse move, before the name check.
            labThick.Focus();
            HWindowControl tempHwindowCtrl = (HWindowControl)sender;
            if (tempHwindowCtrl.Name == "hWindowC1")
                viewController[0].setViewState(HWndCtrl.EVENT_STATES.STATE_MOVE_VIEW);
            else if (tempHwindowCtrl.Name == "hWindowC2")
                viewController[1].setViewState(HWndCtrl.EVENT_STATES.STATE_MOVE_VIEW);
            else if (tempHwindowCtrl.Name == "hWindowC3")
                viewController[2].setViewState(HWndCtrl.EVENT_STATES.STATE_MOVE_VIEW);
            else if (tempHwindowCtrl.Name == "hWindowC4")
                viewController[3].setViewState(HWndCtrl.EVENT_STATES.STATE_MOVE_VIEW);
            else if (tempHwindowCtrl.Name == "hWindowC5")
                viewController[4].setViewState(HWndCtrl.EVENT_STATES.STATE_MOVE_VIEW);
            else if (tempHwindowCtrl.Name == "hWindowC6")
                viewController[5].setViewState(HWndCtrl.EVENT_STATES.STATE_MOVE_VIEW);
            else if (tempHwindowCtrl.Name == "hWindowC7")
                viewController[6].setViewState(HWndCtrl.EVENT_STATES.STATE_MOVE_VIEW);
            else if (tempHwindowCtrl.Name == "hWindowC8")
                viewController[7].setViewState(HWndCtrl.EVENT_STATES.STATE_MOVE_VIEW);
            else if (tempHwindowCtrl.Name == "hWindowC9")
                viewController[8].setViewState(HWndCtrl.EVENT_STATES.STATE_MOVE_VIEW);
        }
    }
}
