/*
 * Shows and edits the main vision settings held in a Configure object. The constructor fills
 * labels and lists from a LanguageConfig, Load copies the stored values into the controls, and
 * FormClosed copies them back and calls SaveIniFile. Most combo boxes exchange their SelectedIndex
 * directly with an integer setting, so the order of the items added in ReLoadFrmParamSetting
 * defines what each stored number means.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LargeFormatVisionProject
{
    public partial class FrmParamSetting : Form
    {
        Configure MyConfig;
        LanguageConfig MyLanguageConfig;
        /// <summary>
        /// ReLoadFrmParamSetting replaces the designer's item lists, and it has to run before Load
        /// because Load selects by index in these new lists.
        /// </summary>
        public FrmParamSetting(ref Configure InConfig,LanguageConfig InLanguageC)
        {
            InitializeComponent();
            MyConfig = InConfig;
            MyLanguageConfig = InLanguageC;
            ReLoadFrmParamSetting();
        }
        private void ReLoadFrmParamSetting()
        {
            this.Text = MyLanguageConfig.FMain_VisionSet;
            labRunMode.Text = MyLanguageConfig.FMain_RunMode;
            combRunMode.Items.Clear();
            combRunMode.Items.AddRange(new object[] { MyLanguageConfig.FMain_OnLineMode, MyLanguageConfig.FMain_OffLineMode });

            labCamType.Text = MyLanguageConfig.FMain_CameraType;
            combCamType.Items.Clear();
            // Index 2 of these six entries is the one combCamType_SelectedIndexChanged treats as
            // the mosaic camera, so reordering the entries changes what a stored O_CameraType
            // means.
            combCamType.Items.AddRange(new object[] { MyLanguageConfig.FMain_SLR,
                                                      MyLanguageConfig.FMain_Industrial,
                                                      MyLanguageConfig.FMain_MosaicCamera,
                                                      MyLanguageConfig.FMain_LMatchCamera,
                                                      "硬触发相机",
                                                      "单反工业相机"});
            combMosCamRot.Items.Clear();
            combMosCamRot.Items.AddRange(new object[] { MyLanguageConfig.FMain_ShortCamMos, MyLanguageConfig.FMain_LongCamMos });

            combUseType.Items.Clear();
            combUseType.Items.AddRange(new object[] { "常规应用","蕾丝切割" });

            labCamRot.Text = MyLanguageConfig.FMain_CameraAngle;
           
            ChekCutImg.Text = MyLanguageConfig.FMain_IsCutImg;                       
            labCutImgH.Text = MyLanguageConfig.FMain_CutImgHeight;

            labMosCamDir.Text = MyLanguageConfig.FMain_MosCamDirection;
        }
       
        private void FrmParamSetting_Load(object sender, EventArgs e)
        {
            // Setting SelectedIndex throws ArgumentOutOfRangeException for a stored value outside
            // -1 to item count minus one. Setting combCamType raises SelectedIndexChanged, which
            // sets whether the mosaic controls are enabled.
            combRunMode.SelectedIndex = MyConfig.O_RunMode;
            combCamType.SelectedIndex = MyConfig.O_CameraType;
            // Degrees map to list positions, e.g. 180 selects index 2; any other angle leaves the
            // selection unchanged.
            switch (MyConfig.O_Cam1RotAngle)
            {
                case 0:
                    combCamRot.SelectedIndex = 0;
                    break;
                case 90:
                    combCamRot.SelectedIndex = 1;
                    break;
                case 180:
                    combCamRot.SelectedIndex = 2;
                    break;
                case 270:
                    combCamRot.SelectedIndex = 3;
                    break;
            }

            combUseType.SelectedIndex = MyConfig.O_UseType;
            combMosCamRot.SelectedIndex = MyConfig.O_CamMosaicRot;
            ChekCutImg.Checked = MyConfig.O_IsCutImg;      
            // NumericUpDown throws for values outside the designer range of 100 to 10000.
            numCutImgH.Value = (decimal)MyConfig.O_CutImgHeight;        
        }

        private void FrmParamSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Every close writes all values back and saves; there is no cancel path, and an
            // unselected list stores -1.
            MyConfig.O_RunMode = combRunMode.SelectedIndex;
            MyConfig.O_CameraType = combCamType.SelectedIndex;
            // Reverse of Load's mapping: index 1 gives 90; with no selection the stored angle is
            // kept.
            switch (combCamRot.SelectedIndex)
            {
                case 0:
                    MyConfig.O_Cam1RotAngle = 0;
                    break;
                case 1:
                    MyConfig.O_Cam1RotAngle = 90;
                    break;
                case 2:
                    MyConfig.O_Cam1RotAngle = 180;
                    break;
                case 3:
                    MyConfig.O_Cam1RotAngle = 270;
                    break;
            }
            MyConfig.O_UseType = combUseType.SelectedIndex;
            MyConfig.O_CamMosaicRot = combMosCamRot.SelectedIndex;
            MyConfig.O_IsCutImg = ChekCutImg.Checked;    
            MyConfig.O_CutImgHeight = (int)numCutImgH.Value;
            MyConfig.SaveIniFile();
        }

        private void combCamType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the third camera type enables the mosaic direction list and its label; a
            // disabled list's value is still saved on close.
            if (combCamType.SelectedIndex == 2)
            {
                combMosCamRot.Enabled = true;
                labMosCamDir.Enabled = true;
            }
            else
            {
                combMosCamRot.Enabled = false;
                labMosCamDir.Enabled = false;
            }
        }
    }
}
