using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using HalconDotNet;
using InteractiveROI;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// 提边设置界面：编辑配置中的提边参数（E_开头的字段），在主界面当前图像上预览轮廓提取结果，
    /// 关闭时写回配置文件，并把提边及标定参数另存到给定的XML记录文件。
    /// </summary>
    public class FrmEdgeSetting : Form
    {
        #region 声明
        private Configure MyConfig;             //配置文件（与主界面共用）
        private LanguageConfig MyLangConfig;    //语言文件
        private HObject ho_Image;               //预览使用的图像
        private double ScaleX, ScaleY;          //像素精度 mm/像素
        private string strConfigPath;           //提边及标定参数XML记录文件
        private Msg myMsg = new Msg();
        private bool IsGetting = false;         //正在提取轮廓
        private bool ParamLoaded = false;       //参数已显示到界面（读取出错时关闭不写回）
        private HObject ho_Contours = null;     //预览得到的轮廓

        public HWndCtrl viewController1;        //显示窗体控制对象
        public ROIController roiController1;
        private ROIRectangle2 RectScaleImg = new ROIRectangle2();   //亮度补偿区域
        private ROIRectangle1 RectSubRegion = new ROIRectangle1();  //区域处理框

        //平滑等级（smooth_contours_xld的回归点数，奇数）
        private static readonly string[] SmoothItems = { "3", "5", "7", "9", "11", "13", "15", "17", "19", "21", "31", "41", "51" };
        #endregion

        #region 控件定义声明区
        private HWindowControl viewPort1;
        private TabControl tabControl1;
        private TabPage tPageImgProcess, tPageProcessing;
        private Label labelProcessType, labelContourTreshold, labelWidth, labelHeight, labelSmooth, labelZoom, lblOCoperation;
        private ComboBox combProcessType, combSmooth;
        private NumericUpDown numThreshold, numMinWidth, numMaxWidth, numMinHeight, numMaxHeight, numZoom, numOCoperation, numScaleImgValue;
        private TrackBar tBarThreshold;
        private CheckBox cBoxHoldInnerContour, cBoxHoldAngle, cBoxHoldOpenEdge, cBoxInvert, cBoxScaleImg, cBoxSubRegion;
        private GroupBox groupBoxSetGetEdge, groupBoxHoldAngle;
        private Label labelA_MinAngle, labelA_PointsBetween, labelA_LineLimitDeg, labelA_GapPointNum, labelA_FitLinePointNum, labelA_DivNum;
        private NumericUpDown numA_MinAngle, numA_PointsBetween, numA_LineLimitDeg, numA_GapPointNum, numA_FitLinePointNum, numA_DivNum;
        private Button btnDrawScaleImg, btnSubRegion, btnDrawFinish, btnEdgePre, btnClearContour;
        private Label labelWidthTo, labelHeightTo;
        #endregion

        //构造函数
        public FrmEdgeSetting(ref Configure InputConfig, ref LanguageConfig LConfig, HObject Image, double ScaleX, double ScaleY, string Path)
        {
            InitializeComponent();
            MyConfig = InputConfig;
            MyLangConfig = LConfig;
            ho_Image = Image;
            this.ScaleX = ScaleX;
            this.ScaleY = ScaleY;
            strConfigPath = Path;
            LoadLanguageText();
            SetBackColor(MyConfig.O_ColorR, MyConfig.O_ColorG, MyConfig.O_ColorB);
            myMsg.SetColor(MyConfig.O_ColorR, MyConfig.O_ColorG, MyConfig.O_ColorB);
        }

        /// <summary>
        /// 语言加载
        /// </summary>
        public void LoadLanguageText()
        {
            this.Text = MyLangConfig.FEdgeSet_FrmEdgeSetting;
            tPageImgProcess.Text = MyLangConfig.FEdgeSet_tPageImgProcess;
            tPageProcessing.Text = MyLangConfig.FEdgeSet_tPageProcessing;
            labelProcessType.Text = MyLangConfig.FEdgeSet_labelProcessType;
            labelContourTreshold.Text = MyLangConfig.FEdgeSet_labelContourTreshold;
            cBoxHoldInnerContour.Text = MyLangConfig.FEdgeSet_cBoxHoldInnerContour;
            cBoxHoldAngle.Text = MyLangConfig.FEdgeSet_cBoxHoldAngle;
            cBoxHoldOpenEdge.Text = MyLangConfig.FEdgeSet_cBoxHoldOpenEdge;
            groupBoxSetGetEdge.Text = MyLangConfig.FEdgeSet_groupBoxSetGetEdge;
            labelWidth.Text = MyLangConfig.FEdgeSet_labelWidth;
            labelHeight.Text = MyLangConfig.FEdgeSet_labelHeight;
            labelSmooth.Text = MyLangConfig.FEdgeSet_labelSmooth;
            labelZoom.Text = MyLangConfig.FEdgeSet_labelZoom;
            lblOCoperation.Text = MyLangConfig.FEdgeSet_lblOCoperation;
            cBoxInvert.Text = MyLangConfig.FEdgeSet_cBoxInvert;
            cBoxScaleImg.Text = MyLangConfig.FEdgeSet_cBoxScaleImg;
            btnDrawScaleImg.Text = MyLangConfig.FEdgeSet_btnDrawScaleImg;
            cBoxSubRegion.Text = MyLangConfig.FEdgeSet_cBoxSubRegion;
            btnSubRegion.Text = MyLangConfig.FEdgeSet_btnSubRegion;
            btnDrawFinish.Text = MyLangConfig.FEdgeSet_btnDrawFinish;
            btnEdgePre.Text = MyLangConfig.FEdgeSet_btnEdgePre;
            btnClearContour.Text = MyLangConfig.FEdgeSet_btnClearContour;
            groupBoxHoldAngle.Text = MyLangConfig.FEdgeSet_FrmEdgeSettingA;
            labelA_MinAngle.Text = MyLangConfig.FEdgeSet_A_MinAngle;
            labelA_PointsBetween.Text = MyLangConfig.FEdgeSet_A_PointsBetween;
            labelA_LineLimitDeg.Text = MyLangConfig.FEdgeSet_A_LineLimitDeg;
            labelA_GapPointNum.Text = MyLangConfig.FEdgeSet_A_GapPointNum;
            labelA_FitLinePointNum.Text = MyLangConfig.FEdgeSet_A_FitLinePointNum;
            labelA_DivNum.Text = MyLangConfig.FEdgeSet_A_DivNum;
        }

        //动态设置界面颜色
        public void SetBackColor(int ColorR, int ColorG, int ColorB)
        {
            Color Col = Color.FromArgb(ColorR, ColorG, ColorB);
            this.BackColor = Col;
            tPageImgProcess.BackColor = Col;
            tPageProcessing.BackColor = Col;
        }

        #region 窗口加载与关闭
        private void FrmEdgeSetting_Load(object sender, EventArgs e)
        {
            try
            {
                // ParamLoaded stays false if any assignment throws part way through.
                LoadParam();
                ParamLoaded = true;
            }
            catch (Exception)
            {
                myMsg.Show(MyLangConfig.FEdgeSet_ReadWrongEdgeParam, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
            // The view is created after LoadParam. Setting check boxes there raises
            // cBox_CheckedChanged before viewController1 exists.
            viewController1 = new HWndCtrl(viewPort1);
            roiController1 = new ROIController();
            viewController1.useROIController(roiController1);
            viewController1.setViewState(HWndCtrl.MODE_VIEW_NONE);
            ShowImage();
        }

        /// <summary>
        /// 关闭时参数写回配置并保存；无论以何种方式关闭都会保存。
        /// </summary>
        private void FrmEdgeSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            // If loading failed, the controls still hold their designer defaults, and writing them
            // back would overwrite the stored parameters.
            if (!ParamLoaded)
                return;
            // Control values go into the config first, so the INI file and the XML record both
            // reflect them. An XML failure is reported through the same message as an INI failure.
            SaveParam();
            bool Saved = MyConfig.SaveIniFile();
            try
            {
                SaveXmlConfig();
            }
            catch (Exception ex)
            {
                Saved = false;
                Logger.Instance.WriteException(ex, "提边参数XML保存失败");
            }
            if (!Saved)
            {
                myMsg.Show(MyLangConfig.FEdgeSet_SaveParamFailed, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
        }

        /// <summary>
        /// 配置参数显示到界面。数值超出控件范围时抛出异常。
        /// </summary>
        private void LoadParam()
        {
            // An index beyond the four items throws, which the Load handler catches. Only -1 is
            // accepted without error.
            combProcessType.SelectedIndex = MyConfig.E_ProcessType;
            // A value outside a control's Minimum and Maximum throws. For example, the threshold
            // must be 0 to 255, and E_OCoperation must be -50 to 50.
            numThreshold.Value = (decimal)MyConfig.E_ThresholdLevel;
            cBoxHoldInnerContour.Checked = MyConfig.E_HoldInnerContour;
            cBoxHoldAngle.Checked = MyConfig.E_HoldAngle;
            cBoxHoldOpenEdge.Checked = MyConfig.E_HoldOpenEdge;
            numMinWidth.Value = (decimal)MyConfig.E_MinWidth;
            numMaxWidth.Value = (decimal)MyConfig.E_MaxWidth;
            numMinHeight.Value = (decimal)MyConfig.E_MinHeight;
            numMaxHeight.Value = (decimal)MyConfig.E_MaxHeight;
            // A smoothing value not in SmoothItems gives index -1 and an empty selection.
            // SaveParam then keeps the old value, and preview refuses to run.
            combSmooth.SelectedIndex = Array.IndexOf(SmoothItems, MyConfig.E_Smooth.ToString());
            numZoom.Value = (decimal)MyConfig.E_ScaleDistance;
            numOCoperation.Value = MyConfig.E_OCoperation;
            cBoxInvert.Checked = MyConfig.E_IsInvert;
            cBoxScaleImg.Checked = MyConfig.E_ScaleImg;
            numScaleImgValue.Value = MyConfig.E_ScaleImgValue;
            cBoxSubRegion.Checked = MyConfig.E_SubRegion;
            numA_MinAngle.Value = MyConfig.E_A_MinAngle;
            numA_PointsBetween.Value = MyConfig.E_A_PointsBetween;
            numA_LineLimitDeg.Value = MyConfig.E_A_LineLimitDeg;
            numA_GapPointNum.Value = MyConfig.E_A_GapPointNum;
            numA_FitLinePointNum.Value = MyConfig.E_A_FitLinePointNum;
            numA_DivNum.Value = MyConfig.E_A_DivNum;
        }

        /// <summary>
        /// 界面参数写回配置。区域坐标字符串由绘制完成按钮写入。
        /// </summary>
        private void SaveParam()
        {
            // An empty selection keeps the previous config value.
            if (combProcessType.SelectedIndex >= 0)
                MyConfig.E_ProcessType = combProcessType.SelectedIndex;
            MyConfig.E_ThresholdLevel = (double)numThreshold.Value;
            MyConfig.E_HoldInnerContour = cBoxHoldInnerContour.Checked;
            MyConfig.E_HoldAngle = cBoxHoldAngle.Checked;
            MyConfig.E_HoldOpenEdge = cBoxHoldOpenEdge.Checked;
            MyConfig.E_MinWidth = (double)numMinWidth.Value;
            MyConfig.E_MaxWidth = (double)numMaxWidth.Value;
            MyConfig.E_MinHeight = (double)numMinHeight.Value;
            MyConfig.E_MaxHeight = (double)numMaxHeight.Value;
            if (combSmooth.SelectedIndex >= 0)
                MyConfig.E_Smooth = Convert.ToDouble(SmoothItems[combSmooth.SelectedIndex]);
            MyConfig.E_ScaleDistance = (double)numZoom.Value;
            MyConfig.E_OCoperation = (int)numOCoperation.Value;
            MyConfig.E_IsInvert = cBoxInvert.Checked;
            MyConfig.E_ScaleImg = cBoxScaleImg.Checked;
            MyConfig.E_ScaleImgValue = (int)numScaleImgValue.Value;
            MyConfig.E_SubRegion = cBoxSubRegion.Checked;
            MyConfig.E_A_MinAngle = (int)numA_MinAngle.Value;
            MyConfig.E_A_PointsBetween = (int)numA_PointsBetween.Value;
            MyConfig.E_A_LineLimitDeg = (int)numA_LineLimitDeg.Value;
            MyConfig.E_A_GapPointNum = (int)numA_GapPointNum.Value;
            MyConfig.E_A_FitLinePointNum = (int)numA_FitLinePointNum.Value;
            MyConfig.E_A_DivNum = (int)numA_DivNum.Value;
        }

        /// <summary>
        /// 提边及标定参数（E_、C_开头的字段）另存为XML记录，数组以逗号分隔。
        /// </summary>
        private void SaveXmlConfig()
        {
            XmlWriterSettings Settings = new XmlWriterSettings();
            Settings.Indent = true;
            // XmlWriter.Create replaces any existing file at this path.
            using (XmlWriter Writer = XmlWriter.Create(strConfigPath, Settings))
            {
                Writer.WriteStartElement("EdgeAndCalibConfig");
                // GetFields returns public fields only, so properties with these prefixes are not
                // written.
                foreach (FieldInfo Field in typeof(Configure).GetFields())
                {
                    if (!Field.Name.StartsWith("E_") && !Field.Name.StartsWith("C_"))
                        continue;
                    object Value = Field.GetValue(MyConfig);
                    Array Values = Value as Array;
                    // Non-array values are written with Convert.ToString, and a null field becomes
                    // an empty element.
                    Writer.WriteElementString(Field.Name, Values == null ? Convert.ToString(Value) : string.Join(",", Values.Cast<object>()));
                }
                Writer.WriteEndElement();
            }
        }
        #endregion

        #region 显示
        /// <summary>
        /// 显示图像、勾选的亮度补偿区域（黄色）、区域处理框（蓝色）以及预览轮廓（绿色）。
        /// </summary>
        private void ShowImage()
        {
            viewController1.clearList();
            if (ho_Image != null && ho_Image.IsInitialized())
            {
                viewController1.addIconicVar(ho_Image);
            }
            try
            {
                if (cBoxScaleImg.Checked && MyConfig.E_ScaleImgX != "")
                {
                    HObject ho_ScaleArea;
                    // GenContourPolygonXld takes rows before columns, so the Y string comes first.
                    HOperatorSet.GenContourPolygonXld(out ho_ScaleArea, SplitValues(MyConfig.E_ScaleImgY, true), SplitValues(MyConfig.E_ScaleImgX, true));
                    viewController1.addIconicVarColor(ho_ScaleArea, "yellow");
                }
                if (cBoxSubRegion.Checked && MyConfig.E_SubRectRow != "")
                {
                    double[] Rows = SplitValues(MyConfig.E_SubRectRow, false), Cols = SplitValues(MyConfig.E_SubRectCol, false);
                    HObject ho_SubRect;
                    // Two stored corners are expanded into five points that return to the start.
                    // Fewer than two values in either string throws, and the catch below only logs
                    // it.
                    HOperatorSet.GenContourPolygonXld(out ho_SubRect, new double[] { Rows[0], Rows[0], Rows[1], Rows[1], Rows[0] }, new double[] { Cols[0], Cols[1], Cols[1], Cols[0], Cols[0] });
                    viewController1.addIconicVarColor(ho_SubRect, "blue");
                }
            }
            catch (Exception ex)
            {
                // A bad stored region is only logged, so the image and the preview contours are
                // still drawn.
                Logger.Instance.WriteException(ex, "提边区域显示出错");
            }
            if (ho_Contours != null)
            {
                viewController1.addIconicVarColor(ho_Contours, "green");
            }
            viewController1.repaint();
        }

        /// <summary>
        /// 逗号分隔的坐标字符串转为数组；Closed为true时首点重复到末尾。
        /// </summary>
        private static double[] SplitValues(string Values, bool Closed)
        {
            double[] Array1 = Values.Split(',').Select(v => Convert.ToDouble(v)).ToArray();
            return Closed ? Array1.Concat(new[] { Array1[0] }).ToArray() : Array1;
        }

        private void viewPort1_HMouseDown(object sender, HMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)      //鼠标右键拖动
            {
                viewController1.setViewState(HWndCtrl.MODE_VIEW_MOVE);
            }
        }

        private void viewPort1_HMouseUp(object sender, HMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)      //鼠标中键复原
            {
                viewController1.setViewState(HWndCtrl.MODE_VIEW_NONE);
                viewController1.resetWindow();
                viewController1.repaint();
            }
            else if (e.Button == MouseButtons.Right)
            {
                viewController1.setViewState(HWndCtrl.MODE_VIEW_NONE);
            }
        }

        private void viewPort1_HMouseWheel(object sender, HMouseEventArgs e)
        {
            // Zoom mode stays active until a middle or right button release resets the state.
            viewController1.setViewState(HWndCtrl.MODE_VIEW_ZOOM);
        }
        #endregion

        #region 轮廓预览
        /// <summary>
        /// 以当前界面参数在图像上提取轮廓并显示。提取在后台线程运行，运行期间再次点击只提示等待。
        /// </summary>
        private async void btnEdgePre_Click(object sender, EventArgs e)
        {
            // The handler is async void, so a second click can arrive while the task is running.
            if (IsGetting)
            {
                myMsg.Show(MyLangConfig.FEdgeSet_WaitGettingEdge, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmInfo);
                return;
            }
            if (combProcessType.SelectedIndex < 0)
            {
                myMsg.Show(MyLangConfig.FEdgeSet_SeclectPicType, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                return;
            }
            if (combSmooth.SelectedIndex < 0)
            {
                myMsg.Show(MyLangConfig.FEdgeSet_SeclectSmooth, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                return;
            }
            // GetContours reads MyConfig on a worker thread, so the control values must be written
            // into the config before the task starts.
            SaveParam();
            // Once the user has previewed, the controls hold values that were actually used, so
            // closing writes them back even if the initial load failed.
            ParamLoaded = true;
            IsGetting = true;
            HObject Contours = null;
            string Error = null;
            try
            {
                Contours = await Task.Run(() => GetContours());
                if (Contours == null)
                    Error = MyLangConfig.FEdgeSet_GetEdgeFailed;
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteException(ex, "提边预览出错");
                Error = MyLangConfig.FEdgeSet_GetEdgeRunFailed;
            }
            // The flag is cleared before any message is shown, so a failed run does not block the
            // next preview. A failure also replaces the old preview with nothing.
            IsGetting = false;
            ho_Contours = Contours;
            ShowImage();
            if (Error != null)
            {
                myMsg.Show(Error, 0, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
            }
        }

        /// <summary>
        /// 运行GetContourClass，把分组的轮廓点转为XLD轮廓；提取失败返回null。
        /// </summary>
        private HObject GetContours()
        {
            if (ho_Image == null || !ho_Image.IsInitialized())
                return null;
            ArrayList PointsX = new ArrayList(), PointsY = new ArrayList(), IdxPointsNum = new ArrayList();
            GetContourClass Contour = new GetContourClass();
            // GetContour takes the image by ref, so a local copy is passed and any reassignment
            // inside cannot replace ho_Image.
            HObject Image = ho_Image;
            if (!Contour.GetContour(ref Image, MyConfig, ScaleX, ScaleY, ref PointsX, ref PointsY, ref IdxPointsNum))
                return null;
            HObject Contours;
            // Starting from an empty object means zero contour groups give an empty result rather
            // than null, and only null is reported as a failure.
            HOperatorSet.GenEmptyObj(out Contours);
            int Start = 0;
            foreach (int Num in IdxPointsNum)
            {
                HObject TempContour;
                // Each count in IdxPointsNum takes the next run of points. For example, counts 4
                // and 3 build one contour from points 0 to 3 and another from points 4 to 6. Y is
                // passed as rows and X as columns. The elements must be boxed doubles, or the
                // typed ToArray throws.
                HOperatorSet.GenContourPolygonXld(out TempContour, (double[])PointsY.GetRange(Start, Num).ToArray(typeof(double)), (double[])PointsX.GetRange(Start, Num).ToArray(typeof(double)));
                HOperatorSet.ConcatObj(Contours, TempContour, out Contours);
                Start += Num;
            }
            return Contours;
        }

        private void btnClearContour_Click(object sender, EventArgs e)
        {
            ho_Contours = null;
            ShowImage();
        }
        #endregion

        #region 区域绘制
        //亮度补偿区域：下一次在图像上单击放置旋转矩形
        private void btnDrawScaleImg_Click(object sender, EventArgs e)
        {
            RectScaleImg.ROIColor = "yellow";
            roiController1.setROIShape(RectScaleImg);
        }

        //区域处理框：下一次在图像上单击放置矩形
        private void btnSubRegion_Click(object sender, EventArgs e)
        {
            RectSubRegion.ROIColor = "blue";
            roiController1.setROIShape(RectSubRegion);
        }

        /// <summary>
        /// 绘制完成：把已放置的区域写入配置并启用对应处理。亮度补偿区域存为四个顶点
        /// （E_ScaleImgX为列坐标，E_ScaleImgY为行坐标），区域处理框存为"行1,行2"与"列1,列2"。
        /// </summary>
        private void btnDrawFinish_Click(object sender, EventArgs e)
        {
            // A region is written only if it is still in the ROI list. Otherwise the previously
            // stored strings remain.
            if (roiController1.ROIList.Contains(RectScaleImg))
            {
                double Sin = Math.Sin(RectScaleImg.phi), Cos = Math.Cos(RectScaleImg.phi);
                // The sign pairs (-1,-1), (1,-1), (1,1), (-1,1) walk the corners in order around
                // the rectangle, so the stored polygon does not cross itself. For example, phi =
                // 0, midR = 100, midC = 200, length1 = 50 and length2 = 20 give a first corner at
                // row 80, column 150.
                double[] S1 = { -1, 1, 1, -1 }, S2 = { -1, -1, 1, 1 };
                string[] Xs = new string[4], Ys = new string[4];
                for (int i = 0; i < 4; i++)
                {
                    // 长轴方向(行,列) = (sin phi, cos phi)，短轴方向 = (cos phi, -sin phi)
                    Ys[i] = Math.Round(RectScaleImg.midR + S1[i] * RectScaleImg.length1 * Sin + S2[i] * RectScaleImg.length2 * Cos, 2).ToString();
                    Xs[i] = Math.Round(RectScaleImg.midC + S1[i] * RectScaleImg.length1 * Cos - S2[i] * RectScaleImg.length2 * Sin, 2).ToString();
                }
                MyConfig.E_ScaleImgX = string.Join(",", Xs);
                MyConfig.E_ScaleImgY = string.Join(",", Ys);
                // Checking the box raises cBox_CheckedChanged, which already redraws.
                cBoxScaleImg.Checked = true;
            }
            if (roiController1.ROIList.Contains(RectSubRegion))
            {
                // Math.Round rounds to the nearest even number on a tie, so row1 10.5 and row2
                // 200.6 are stored as "10,201".
                MyConfig.E_SubRectRow = Math.Round(RectSubRegion.row1) + "," + Math.Round(RectSubRegion.row2);
                MyConfig.E_SubRectCol = Math.Round(RectSubRegion.col1) + "," + Math.Round(RectSubRegion.col2);
                cBoxSubRegion.Checked = true;
            }
            // Clearing the ROIs means the next draw starts from nothing. The saved regions are
            // then drawn from the config strings.
            roiController1.reset();
            ShowImage();
        }

        private void cBox_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxHoldAngle.Enabled = cBoxHoldAngle.Checked;
            // viewController1 is null while LoadParam runs during Load.
            if (viewController1 != null)
                ShowImage();
        }

        //阈值滑块与数值框同步
        private void tBarThreshold_Scroll(object sender, EventArgs e)
        {
            numThreshold.Value = tBarThreshold.Value;
        }

        private void numThreshold_ValueChanged(object sender, EventArgs e)
        {
            // The threshold control has no decimal places, so the cast loses nothing.
            tBarThreshold.Value = (int)numThreshold.Value;
        }
        #endregion

        private void InitializeComponent()
        {
            this.viewPort1 = new HWindowControl();
            this.tabControl1 = new TabControl();
            this.tPageImgProcess = new TabPage();
            this.labelProcessType = new Label();
            this.combProcessType = new ComboBox();
            this.labelContourTreshold = new Label();
            this.numThreshold = new NumericUpDown();
            this.tBarThreshold = new TrackBar();
            this.cBoxHoldInnerContour = new CheckBox();
            this.cBoxHoldOpenEdge = new CheckBox();
            this.cBoxHoldAngle = new CheckBox();
            this.groupBoxSetGetEdge = new GroupBox();
            this.labelWidth = new Label();
            this.numMinWidth = new NumericUpDown();
            this.labelWidthTo = new Label();
            this.numMaxWidth = new NumericUpDown();
            this.labelHeight = new Label();
            this.numMinHeight = new NumericUpDown();
            this.labelHeightTo = new Label();
            this.numMaxHeight = new NumericUpDown();
            this.labelSmooth = new Label();
            this.combSmooth = new ComboBox();
            this.labelZoom = new Label();
            this.numZoom = new NumericUpDown();
            this.groupBoxHoldAngle = new GroupBox();
            this.labelA_MinAngle = new Label();
            this.numA_MinAngle = new NumericUpDown();
            this.labelA_PointsBetween = new Label();
            this.numA_PointsBetween = new NumericUpDown();
            this.labelA_LineLimitDeg = new Label();
            this.numA_LineLimitDeg = new NumericUpDown();
            this.labelA_GapPointNum = new Label();
            this.numA_GapPointNum = new NumericUpDown();
            this.labelA_FitLinePointNum = new Label();
            this.numA_FitLinePointNum = new NumericUpDown();
            this.labelA_DivNum = new Label();
            this.numA_DivNum = new NumericUpDown();
            this.tPageProcessing = new TabPage();
            this.lblOCoperation = new Label();
            this.numOCoperation = new NumericUpDown();
            this.cBoxInvert = new CheckBox();
            this.cBoxScaleImg = new CheckBox();
            this.numScaleImgValue = new NumericUpDown();
            this.btnDrawScaleImg = new Button();
            this.cBoxSubRegion = new CheckBox();
            this.btnSubRegion = new Button();
            this.btnDrawFinish = new Button();
            this.btnEdgePre = new Button();
            this.btnClearContour = new Button();
            this.tabControl1.SuspendLayout();
            this.tPageImgProcess.SuspendLayout();
            this.groupBoxSetGetEdge.SuspendLayout();
            this.groupBoxHoldAngle.SuspendLayout();
            this.tPageProcessing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_MinAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_PointsBetween)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_LineLimitDeg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_GapPointNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_FitLinePointNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_DivNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOCoperation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScaleImgValue)).BeginInit();
            this.SuspendLayout();
            // 
            // viewPort1
            // 
            this.viewPort1.BackColor = Color.LightSkyBlue;
            this.viewPort1.BorderColor = Color.LightSkyBlue;
            this.viewPort1.Location = new Point(8, 8);
            this.viewPort1.Name = "viewPort1";
            this.viewPort1.Size = new Size(640, 520);
            this.viewPort1.HMouseDown += new HMouseEventHandler(this.viewPort1_HMouseDown);
            this.viewPort1.HMouseUp += new HMouseEventHandler(this.viewPort1_HMouseUp);
            this.viewPort1.HMouseWheel += new HMouseEventHandler(this.viewPort1_HMouseWheel);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tPageImgProcess);
            this.tabControl1.Controls.Add(this.tPageProcessing);
            this.tabControl1.Location = new Point(656, 8);
            this.tabControl1.Size = new Size(340, 480);
            // 
            // tPageImgProcess 图像处理
            // 
            this.tPageImgProcess.Controls.Add(this.labelProcessType);
            this.tPageImgProcess.Controls.Add(this.combProcessType);
            this.tPageImgProcess.Controls.Add(this.labelContourTreshold);
            this.tPageImgProcess.Controls.Add(this.numThreshold);
            this.tPageImgProcess.Controls.Add(this.tBarThreshold);
            this.tPageImgProcess.Controls.Add(this.cBoxHoldInnerContour);
            this.tPageImgProcess.Controls.Add(this.cBoxHoldOpenEdge);
            this.tPageImgProcess.Controls.Add(this.cBoxHoldAngle);
            this.tPageImgProcess.Controls.Add(this.groupBoxSetGetEdge);
            this.tPageImgProcess.Controls.Add(this.groupBoxHoldAngle);
            // 
            // labelProcessType
            // 
            this.labelProcessType.Location = new Point(4, 12);
            this.labelProcessType.Size = new Size(104, 20);
            this.labelProcessType.TextAlign = ContentAlignment.MiddleRight;
            // 
            // combProcessType
            // 
            this.combProcessType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.combProcessType.Items.AddRange(new object[] {
            "灰度",
            "H通道",
            "S通道",
            "V通道"});
            this.combProcessType.Location = new Point(112, 10);
            this.combProcessType.Size = new Size(100, 20);
            // 
            // labelContourTreshold
            // 
            this.labelContourTreshold.Location = new Point(4, 42);
            this.labelContourTreshold.Size = new Size(104, 20);
            this.labelContourTreshold.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numThreshold
            // 
            this.numThreshold.Location = new Point(112, 40);
            this.numThreshold.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numThreshold.Size = new Size(76, 21);
            this.numThreshold.ValueChanged += new EventHandler(this.numThreshold_ValueChanged);
            // 
            // tBarThreshold
            // 
            this.tBarThreshold.AutoSize = false;
            this.tBarThreshold.Location = new Point(192, 38);
            this.tBarThreshold.Maximum = 255;
            this.tBarThreshold.Size = new Size(136, 27);
            this.tBarThreshold.TickStyle = TickStyle.None;
            this.tBarThreshold.Scroll += new EventHandler(this.tBarThreshold_Scroll);
            // 
            // cBoxHoldInnerContour
            // 
            this.cBoxHoldInnerContour.Location = new Point(16, 70);
            this.cBoxHoldInnerContour.Size = new Size(140, 22);
            this.cBoxHoldInnerContour.CheckedChanged += new EventHandler(this.cBox_CheckedChanged);
            // 
            // cBoxHoldOpenEdge
            // 
            this.cBoxHoldOpenEdge.Location = new Point(168, 70);
            this.cBoxHoldOpenEdge.Size = new Size(140, 22);
            this.cBoxHoldOpenEdge.CheckedChanged += new EventHandler(this.cBox_CheckedChanged);
            // 
            // cBoxHoldAngle
            // 
            this.cBoxHoldAngle.Location = new Point(16, 96);
            this.cBoxHoldAngle.Size = new Size(140, 22);
            this.cBoxHoldAngle.CheckedChanged += new EventHandler(this.cBox_CheckedChanged);
            // 
            // groupBoxSetGetEdge
            // 
            this.groupBoxSetGetEdge.Controls.Add(this.labelWidth);
            this.groupBoxSetGetEdge.Controls.Add(this.numMinWidth);
            this.groupBoxSetGetEdge.Controls.Add(this.labelWidthTo);
            this.groupBoxSetGetEdge.Controls.Add(this.numMaxWidth);
            this.groupBoxSetGetEdge.Controls.Add(this.labelHeight);
            this.groupBoxSetGetEdge.Controls.Add(this.numMinHeight);
            this.groupBoxSetGetEdge.Controls.Add(this.labelHeightTo);
            this.groupBoxSetGetEdge.Controls.Add(this.numMaxHeight);
            this.groupBoxSetGetEdge.Controls.Add(this.labelSmooth);
            this.groupBoxSetGetEdge.Controls.Add(this.combSmooth);
            this.groupBoxSetGetEdge.Controls.Add(this.labelZoom);
            this.groupBoxSetGetEdge.Controls.Add(this.numZoom);
            this.groupBoxSetGetEdge.Location = new Point(6, 124);
            this.groupBoxSetGetEdge.Size = new Size(320, 146);
            // 
            // labelWidth
            // 
            this.labelWidth.Location = new Point(4, 24);
            this.labelWidth.Size = new Size(90, 20);
            this.labelWidth.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numMinWidth
            // 
            this.numMinWidth.DecimalPlaces = 2;
            this.numMinWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numMinWidth.Location = new Point(98, 22);
            this.numMinWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numMinWidth.Size = new Size(76, 21);
            // 
            // labelWidthTo
            // 
            this.labelWidthTo.Location = new Point(174, 24);
            this.labelWidthTo.Size = new Size(24, 20);
            this.labelWidthTo.Text = "~";
            this.labelWidthTo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numMaxWidth
            // 
            this.numMaxWidth.DecimalPlaces = 2;
            this.numMaxWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numMaxWidth.Location = new Point(200, 22);
            this.numMaxWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numMaxWidth.Size = new Size(76, 21);
            // 
            // labelHeight
            // 
            this.labelHeight.Location = new Point(4, 54);
            this.labelHeight.Size = new Size(90, 20);
            this.labelHeight.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numMinHeight
            // 
            this.numMinHeight.DecimalPlaces = 2;
            this.numMinHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numMinHeight.Location = new Point(98, 52);
            this.numMinHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numMinHeight.Size = new Size(76, 21);
            // 
            // labelHeightTo
            // 
            this.labelHeightTo.Location = new Point(174, 54);
            this.labelHeightTo.Size = new Size(24, 20);
            this.labelHeightTo.Text = "~";
            this.labelHeightTo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numMaxHeight
            // 
            this.numMaxHeight.DecimalPlaces = 2;
            this.numMaxHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numMaxHeight.Location = new Point(200, 52);
            this.numMaxHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numMaxHeight.Size = new Size(76, 21);
            // 
            // labelSmooth
            // 
            this.labelSmooth.Location = new Point(4, 84);
            this.labelSmooth.Size = new Size(90, 20);
            this.labelSmooth.TextAlign = ContentAlignment.MiddleRight;
            // 
            // combSmooth
            // 
            this.combSmooth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.combSmooth.Items.AddRange(SmoothItems);
            this.combSmooth.Location = new Point(98, 82);
            this.combSmooth.Size = new Size(100, 20);
            // 
            // labelZoom
            // 
            this.labelZoom.Location = new Point(4, 114);
            this.labelZoom.Size = new Size(90, 20);
            this.labelZoom.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numZoom
            // 
            this.numZoom.DecimalPlaces = 2;
            this.numZoom.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numZoom.Location = new Point(98, 112);
            this.numZoom.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.numZoom.Size = new Size(76, 21);
            // 
            // groupBoxHoldAngle
            // 
            this.groupBoxHoldAngle.Controls.Add(this.labelA_MinAngle);
            this.groupBoxHoldAngle.Controls.Add(this.numA_MinAngle);
            this.groupBoxHoldAngle.Controls.Add(this.labelA_PointsBetween);
            this.groupBoxHoldAngle.Controls.Add(this.numA_PointsBetween);
            this.groupBoxHoldAngle.Controls.Add(this.labelA_LineLimitDeg);
            this.groupBoxHoldAngle.Controls.Add(this.numA_LineLimitDeg);
            this.groupBoxHoldAngle.Controls.Add(this.labelA_GapPointNum);
            this.groupBoxHoldAngle.Controls.Add(this.numA_GapPointNum);
            this.groupBoxHoldAngle.Controls.Add(this.labelA_FitLinePointNum);
            this.groupBoxHoldAngle.Controls.Add(this.numA_FitLinePointNum);
            this.groupBoxHoldAngle.Controls.Add(this.labelA_DivNum);
            this.groupBoxHoldAngle.Controls.Add(this.numA_DivNum);
            this.groupBoxHoldAngle.Location = new Point(6, 278);
            this.groupBoxHoldAngle.Size = new Size(320, 116);
            // 
            // labelA_MinAngle
            // 
            this.labelA_MinAngle.Location = new Point(4, 24);
            this.labelA_MinAngle.Size = new Size(80, 20);
            this.labelA_MinAngle.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numA_MinAngle
            // 
            this.numA_MinAngle.Location = new Point(86, 22);
            this.numA_MinAngle.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.numA_MinAngle.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numA_MinAngle.Size = new Size(70, 21);
            // 
            // labelA_PointsBetween
            // 
            this.labelA_PointsBetween.Location = new Point(160, 24);
            this.labelA_PointsBetween.Size = new Size(80, 20);
            this.labelA_PointsBetween.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numA_PointsBetween
            // 
            this.numA_PointsBetween.Location = new Point(242, 22);
            this.numA_PointsBetween.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numA_PointsBetween.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numA_PointsBetween.Size = new Size(70, 21);
            // 
            // labelA_LineLimitDeg
            // 
            this.labelA_LineLimitDeg.Location = new Point(4, 54);
            this.labelA_LineLimitDeg.Size = new Size(80, 20);
            this.labelA_LineLimitDeg.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numA_LineLimitDeg
            // 
            this.numA_LineLimitDeg.Location = new Point(86, 52);
            this.numA_LineLimitDeg.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.numA_LineLimitDeg.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numA_LineLimitDeg.Size = new Size(70, 21);
            // 
            // labelA_GapPointNum
            // 
            this.labelA_GapPointNum.Location = new Point(160, 54);
            this.labelA_GapPointNum.Size = new Size(80, 20);
            this.labelA_GapPointNum.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numA_GapPointNum
            // 
            this.numA_GapPointNum.Location = new Point(242, 52);
            this.numA_GapPointNum.Size = new Size(70, 21);
            // 
            // labelA_FitLinePointNum
            // 
            this.labelA_FitLinePointNum.Location = new Point(4, 84);
            this.labelA_FitLinePointNum.Size = new Size(80, 20);
            this.labelA_FitLinePointNum.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numA_FitLinePointNum
            // 
            this.numA_FitLinePointNum.Location = new Point(86, 82);
            this.numA_FitLinePointNum.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numA_FitLinePointNum.Size = new Size(70, 21);
            // 
            // labelA_DivNum
            // 
            this.labelA_DivNum.Location = new Point(160, 84);
            this.labelA_DivNum.Size = new Size(80, 20);
            this.labelA_DivNum.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numA_DivNum
            // 
            this.numA_DivNum.Location = new Point(242, 82);
            this.numA_DivNum.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numA_DivNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numA_DivNum.Size = new Size(70, 21);
            // 
            // tPageProcessing 图像预处理
            // 
            this.tPageProcessing.Controls.Add(this.lblOCoperation);
            this.tPageProcessing.Controls.Add(this.numOCoperation);
            this.tPageProcessing.Controls.Add(this.cBoxInvert);
            this.tPageProcessing.Controls.Add(this.cBoxScaleImg);
            this.tPageProcessing.Controls.Add(this.numScaleImgValue);
            this.tPageProcessing.Controls.Add(this.btnDrawScaleImg);
            this.tPageProcessing.Controls.Add(this.cBoxSubRegion);
            this.tPageProcessing.Controls.Add(this.btnSubRegion);
            this.tPageProcessing.Controls.Add(this.btnDrawFinish);
            // 
            // lblOCoperation
            // 
            this.lblOCoperation.Location = new Point(4, 12);
            this.lblOCoperation.Size = new Size(104, 20);
            this.lblOCoperation.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numOCoperation
            // 
            this.numOCoperation.Location = new Point(112, 10);
            this.numOCoperation.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numOCoperation.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            -2147483648});
            this.numOCoperation.Size = new Size(76, 21);
            // 
            // cBoxInvert
            // 
            this.cBoxInvert.Location = new Point(16, 42);
            this.cBoxInvert.Size = new Size(140, 22);
            this.cBoxInvert.CheckedChanged += new EventHandler(this.cBox_CheckedChanged);
            // 
            // cBoxScaleImg
            // 
            this.cBoxScaleImg.Location = new Point(16, 74);
            this.cBoxScaleImg.Size = new Size(90, 22);
            this.cBoxScaleImg.CheckedChanged += new EventHandler(this.cBox_CheckedChanged);
            // 
            // numScaleImgValue
            // 
            this.numScaleImgValue.Location = new Point(112, 74);
            this.numScaleImgValue.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numScaleImgValue.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.numScaleImgValue.Size = new Size(76, 21);
            // 
            // btnDrawScaleImg
            // 
            this.btnDrawScaleImg.Location = new Point(200, 70);
            this.btnDrawScaleImg.Size = new Size(110, 28);
            this.btnDrawScaleImg.UseVisualStyleBackColor = true;
            this.btnDrawScaleImg.Click += new EventHandler(this.btnDrawScaleImg_Click);
            // 
            // cBoxSubRegion
            // 
            this.cBoxSubRegion.Location = new Point(16, 108);
            this.cBoxSubRegion.Size = new Size(140, 22);
            this.cBoxSubRegion.CheckedChanged += new EventHandler(this.cBox_CheckedChanged);
            // 
            // btnSubRegion
            // 
            this.btnSubRegion.Location = new Point(200, 104);
            this.btnSubRegion.Size = new Size(110, 28);
            this.btnSubRegion.UseVisualStyleBackColor = true;
            this.btnSubRegion.Click += new EventHandler(this.btnSubRegion_Click);
            // 
            // btnDrawFinish
            // 
            this.btnDrawFinish.Location = new Point(200, 138);
            this.btnDrawFinish.Size = new Size(110, 28);
            this.btnDrawFinish.UseVisualStyleBackColor = true;
            this.btnDrawFinish.Click += new EventHandler(this.btnDrawFinish_Click);
            // 
            // btnEdgePre
            // 
            this.btnEdgePre.Location = new Point(680, 496);
            this.btnEdgePre.Size = new Size(110, 28);
            this.btnEdgePre.UseVisualStyleBackColor = true;
            this.btnEdgePre.Click += new EventHandler(this.btnEdgePre_Click);
            // 
            // btnClearContour
            // 
            this.btnClearContour.Location = new Point(840, 496);
            this.btnClearContour.Size = new Size(110, 28);
            this.btnClearContour.UseVisualStyleBackColor = true;
            this.btnClearContour.Click += new EventHandler(this.btnClearContour_Click);
            // 
            // FrmEdgeSetting
            // 
            this.ClientSize = new Size(1004, 536);
            this.Controls.Add(this.viewPort1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnEdgePre);
            this.Controls.Add(this.btnClearContour);
            this.Font = new Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmEdgeSetting";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosed += new FormClosedEventHandler(this.FrmEdgeSetting_FormClosed);
            this.Load += new EventHandler(this.FrmEdgeSetting_Load);
            this.tabControl1.ResumeLayout(false);
            this.tPageImgProcess.ResumeLayout(false);
            this.groupBoxSetGetEdge.ResumeLayout(false);
            this.groupBoxHoldAngle.ResumeLayout(false);
            this.tPageProcessing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tBarThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_MinAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_PointsBetween)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_LineLimitDeg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_GapPointNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_FitLinePointNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA_DivNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOCoperation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScaleImgValue)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
