/*
 * Edits the route match options, the auto-result flag and the model position L or R, for a
 * Configure object alone or, in serial mode, for a SerialModelParamIn as well. Load reads from the
 * serial parameters when IsSerial is set and from the Configure otherwise, and FormClosed writes
 * the control values back on every close.
 */
using System;
using System.Windows.Forms;
using RenveBex;

namespace LargeFormatVisionProject
{
    public partial class FrmRouteMatchSetting : Form
    {
        //语言文本
        LanguageConfig MyLangConfig;
        //参数引用
        Configure myParam;
        SerialModelParamIn myParamS;
        //工具类型
        bool IsSerial;
        //当前图像缩减比例
        double ImageScare;

        //加载语言文本
        public void LoadLanguageText()
        {
            this.Text = MyLangConfig.FMatchSet_RouteMatchSet;
            checkAutoRes.Text = MyLangConfig.FMatchSet_RouAutoRes;
            labModelPos.Text = MyLangConfig.FMatchSet_RouModelPos;
        }

        /// <summary>
        /// myParamS is stored only in serial mode and otherwise stays null, so each access to it is
        /// guarded by IsSerial.
        /// </summary>
        public FrmRouteMatchSetting(LanguageConfig LangConfig, Configure MatchParam, SerialModelParamIn ParamS, double Scare, bool isSerial)
        {
            InitializeComponent();
            IsSerial = isSerial;
            if (IsSerial) myParamS = ParamS;
            myParam = MatchParam;
            MyLangConfig = LangConfig;
            LoadLanguageText();
            ImageScare = Scare;
        }

        private void FrmRouteMatchSetting_Load(object sender, EventArgs e)
        {
            if (IsSerial)
            {
                checkAutoRes.Checked = myParamS.M_IsAutoResult;
                // Only the exact string "L" selects index 0; any other value, including null,
                // selects R.
                if (myParamS.M_ModelPos == "L")
                {
                    combModelPos.SelectedIndex = 0;
                }
                else
                {
                    combModelPos.SelectedIndex = 1;
                }
            }
            else
            {
                checkAutoRes.Checked = myParam.M_IsAutoResult;
                if (myParam.M_ModelPos == "L")
                {
                    combModelPos.SelectedIndex = 0;
                }
                else
                {
                    combModelPos.SelectedIndex = 1;
                }
            }
        }

        private void FrmRouteMatchSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (IsSerial)
            {
                // In serial mode both objects receive the same values, so the Configure stays in
                // step with the serial parameters.
                myParamS.M_IsAutoResult = checkAutoRes.Checked;
                myParam.M_IsAutoResult = checkAutoRes.Checked;
                // Index 0 saves L; index 1 or no selection (-1) saves R.
                if (combModelPos.SelectedIndex == 0)
                {
                    myParamS.M_ModelPos = "L";
                    myParam.M_ModelPos = "L";
                }
                else
                {
                    myParamS.M_ModelPos = "R";
                    myParam.M_ModelPos = "R";
                }
            }
            else
            {
                myParam.M_IsAutoResult = checkAutoRes.Checked;
                if (combModelPos.SelectedIndex == 0)
                {
                    myParam.M_ModelPos = "L";
                }
                else
                {
                    myParam.M_ModelPos = "R";
                }
            }
        }
    }
}
