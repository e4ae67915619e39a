/*
 * A settings dialog for the per-plate feed compensation values. It copies a Configure object's
 * compensation flag, plate count and six offsets into the controls on Load. It shows only as many
 * offset rows as the chosen plate count. It writes every control back into the same object and
 * saves the INI file when the form closes. O_WideOffValues must therefore hold at least six
 * entries, and O_WideNums must lie between 2 and 6 for the combo index to be valid.
 */
using System;
using System.Windows.Forms;

namespace LargeFormatVisionProject
{
    public partial class FrmMulWideSetting : Form
    {
        /// <summary>
        /// Configuration read on Load and written on FormClosed; the constructor stores it and does
        /// not copy any values from it.
        /// </summary>
        private Configure MyConfig;
        /// <summary>
        /// Source of localized captions; it is only read, in ReLoadMulWideSetting.
        /// </summary>
        private LanguageConfig MyLanguageConfig;
        /// <summary>
        /// InitializeComponent must run first, because ReLoadMulWideSetting writes to controls that
        /// it creates.
        /// </summary>
        public FrmMulWideSetting(ref Configure InConfig, LanguageConfig InLanguageC)
        {
            InitializeComponent();
            MyConfig = InConfig;
            MyLanguageConfig = InLanguageC;
            ReLoadMulWideSetting();
        }
        /// <summary>
        /// Replaces the designer's fixed captions with the language config's strings; the per-row
        /// labels and the unit suffix keep their designer text.
        /// </summary>
        private void ReLoadMulWideSetting()
        {
            this.Text = MyLanguageConfig.FMulWideS_Text;
            this.checkbIsOff.Text = MyLanguageConfig.FMulWideS_IsOff;
            this.labUnit.Text = MyLanguageConfig.FMulWideS_Unit;
            this.groupBox1.Text = MyLanguageConfig.FMulWideS_EachWideOff;
            this.labNum.Text = MyLanguageConfig.FMulWideS_WideNum;
             
        }
        /// <summary>
        /// Runs after the constructor, so the captions are already localized when the values are
        /// filled in.
        /// </summary>
        private void FrmMulWideSetting_Load(object sender, EventArgs e)
        {
            this.checkbIsOff.Checked = MyConfig.O_IsResOff;
            // Combo items run "2".."6", so index = count − 2: a count of 4 selects index 2; a
            // count outside 2..6 gives an index the ComboBox rejects with an exception.
            this.combWideNums.SelectedIndex = MyConfig.O_WideNums - 2;
            // This block sets rows for a count of 2; other counts are set only by
            // combWideNums_SelectedIndexChanged.
            if (MyConfig.O_WideNums == 2)
            {
                this.labO1.Visible = true;
                this.labO2.Visible = true;
                this.labO3.Visible = false;
                this.labO4.Visible = false;
                this.labO5.Visible = false;
                this.labO6.Visible = false;
                this.numOff1.Visible = true;
                this.numOff2.Visible = true;
                this.numOff3.Visible = false;
                this.numOff4.Visible = false;
                this.numOff5.Visible = false;
                this.numOff6.Visible = false;
            }
            // All six boxes are filled even when hidden; each box accepts −1000..1000, and a
            // stored value outside that range makes the Value setter throw.
            this.numOff1.Value = (decimal)MyConfig.O_WideOffValues[0];
            this.numOff2.Value = (decimal)MyConfig.O_WideOffValues[1];
            this.numOff3.Value = (decimal)MyConfig.O_WideOffValues[2];
            this.numOff4.Value = (decimal)MyConfig.O_WideOffValues[3];
            this.numOff5.Value = (decimal)MyConfig.O_WideOffValues[4];
            this.numOff6.Value = (decimal)MyConfig.O_WideOffValues[5];
        }

        /// <summary>
        /// Shows rows 1..n and hides the rest, where n is the selected plate count.
        /// </summary>
        private void combWideNums_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 maps to 2 rows and index 4 to 6; with no selection (−1) the result is 1, no
            // case matches, and visibility stays as it was.
            switch (this.combWideNums.SelectedIndex + 2)
            {
                case 2:
                    {
                        this.labO1.Visible = true;
                        this.labO2.Visible = true;
                        this.labO3.Visible = false;
                        this.labO4.Visible = false;
                        this.labO5.Visible = false;
                        this.labO6.Visible = false;
                        this.numOff1.Visible = true;
                        this.numOff2.Visible = true;
                        this.numOff3.Visible = false;
                        this.numOff4.Visible = false;
                        this.numOff5.Visible = false;
                        this.numOff6.Visible = false;
                    }
                    break;
                case 3:
                    {
                        this.labO1.Visible = true;
                        this.labO2.Visible = true;
                        this.labO3.Visible = true;
                        this.labO4.Visible = false;
                        this.labO5.Visible = false;
                        this.labO6.Visible = false;
                        this.numOff1.Visible = true;
                        this.numOff2.Visible = true;
                        this.numOff3.Visible = true;
                        this.numOff4.Visible = false;
                        this.numOff5.Visible = false;
                        this.numOff6.Visible = false;
                    }
                    break;
                case 4:
                    {
                        this.labO1.Visible = true;
                        this.labO2.Visible = true;
                        this.labO3.Visible = true;
                        this.labO4.Visible = true;
                        this.labO5.Visible = false;
                        this.labO6.Visible = false;
                        this.numOff1.Visible = true;
                        this.numOff2.Visible = true;
                        this.numOff3.Visible = true;
                        this.numOff4.Visible = true;
                        this.numOff5.Visible = false;
                        this.numOff6.Visible = false;
                    }
                    break;
                case 5:
                    {
                        this.labO1.Visible = true;
                        this.labO2.Visible = true;
                        this.labO3.Visible = true;
                        this.labO4.Visible = true;
                        this.labO5.Visible = true;
                        this.labO6.Visible = false;
                        this.numOff1.Visible = true;
                        this.numOff2.Visible = true;
                        this.numOff3.Visible = true;
                        this.numOff4.Visible = true;
                        this.numOff5.Visible = true;
                        this.numOff6.Visible = false;
                    }
                    break;
                case 6:
                    {
                        this.labO1.Visible = true;
                        this.labO2.Visible = true;
                        this.labO3.Visible = true;
                        this.labO4.Visible = true;
                        this.labO5.Visible = true;
                        this.labO6.Visible = true;
                        this.numOff1.Visible = true;
                        this.numOff2.Visible = true;
                        this.numOff3.Visible = true;
                        this.numOff4.Visible = true;
                        this.numOff5.Visible = true;
                        this.numOff6.Visible = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Saving happens on every close, with no cancel path, so closing the dialog always commits
        /// its state.
        /// </summary>
        private void FrmMulWideSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyConfig.O_IsResOff = this.checkbIsOff.Checked;
            // Inverse of the Load mapping: index 3 stores 5 plates; with no item selected, −1
            // stores 1.
            MyConfig.O_WideNums = this.combWideNums.SelectedIndex + 2;
            // Hidden rows are written too, so offsets for plates beyond the current count survive
            // a later increase of the count.
            MyConfig.O_WideOffValues[0] = (int)this.numOff1.Value;
            MyConfig.O_WideOffValues[1] = (int)this.numOff2.Value;
            MyConfig.O_WideOffValues[2] = (int)this.numOff3.Value;
            MyConfig.O_WideOffValues[3] = (int)this.numOff4.Value;
            MyConfig.O_WideOffValues[4] = (int)this.numOff5.Value;
            MyConfig.O_WideOffValues[5] = (int)this.numOff6.Value;
            // Persists after all fields are updated, so the saved file reflects the complete
            // edited state.
            MyConfig.SaveIniFile();
        }
    }
}
