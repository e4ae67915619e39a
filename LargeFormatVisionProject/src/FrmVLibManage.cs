/*
 * Lists .vlib library files found in the Config folder and lets the user import, save, delete or
 * apply them. The list box and the ListPaths array are index-aligned: the name shown at index i
 * has its full path at index i of ListPaths. Saving and applying are passed to the main window
 * through Win32 SendMessage with custom message numbers, carrying this form's handle. Replies
 * arrive under the same message numbers and are handled in DefWndProc, where wParam 1 means
 * success. Applying first passes the chosen path to the DelTest delegate supplied by the caller,
 * then sends the load request.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LargeFormatVisionProject
{
    public class FrmVLibManage : System.Windows.Forms.Form
    {
        /// <summary>
        /// SendMessage is synchronous: it returns only after the target window's procedure has
        /// handled the message.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
        extern private static int SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);
        /// <summary>
        /// Custom message numbers shared with the main window; each value identifies both the
        /// request sent there and the reply handled in DefWndProc.
        /// </summary>
        const int LIB_SaveData = 510;
        const int LIB_LoadData = 511;
        /// <summary>
        /// Button-layout codes passed as the second argument of myMsg.Show.
        /// </summary>
        const int MsgOK = 0; //仅确认按键
        const int MsgOKCancel = 1; //确认和取消按键
        IntPtr VisionLibHandle = IntPtr.Zero;
        IntPtr VisionMainHandle = IntPtr.Zero;
        Msg myMsg = new Msg();

        private System.Threading.Thread LoadVLib = null;
        /// <summary>
        /// Application base directory, used to build the Config folder path for the open-file
        /// dialog.
        /// </summary>
        string strPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
        /// <summary>
        /// Evaluated once when the form object is created. It uses the relative path "Config",
        /// which resolves against the current working directory rather than strPath.
        /// </summary>
        string[] LibPaths = System.IO.Directory.Exists("Config") ? System.IO.Directory.GetFiles("Config", "*.vlib") : new string[0];
        /// <summary>
        /// Holds full paths index-aligned with listBoxLib.Items, so any add or remove must change
        /// both collections.
        /// </summary>
        System.Collections.ArrayList ListPaths = new System.Collections.ArrayList();
        public DelTest _del = null;
        //视野参数获取
        private Configure myConfigure;
        //语言引用类对象
        private LanguageConfig MyLangConfig;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnImportVLib;
        private System.Windows.Forms.Button btnSaveVLib;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnDeleteVLib;
        private System.Windows.Forms.Label lblVlibFile;
        private System.Windows.Forms.ListBox listBoxLib;
        public FrmVLibManage(ref Configure config, ref LanguageConfig Language, IntPtr MainHandle, DelTest del)
        {
            InitializeComponent();
            myConfigure = config;
            MyLangConfig = Language;
            // Reading Handle forces the window handle to be created here, so it can be sent to the
            // main window as the reply address.
            VisionLibHandle = this.Handle;
            VisionMainHandle = MainHandle;
            _del = del;
            SetBackColor(myConfigure.O_ColorR, myConfigure.O_ColorG, myConfigure.O_ColorB);
            myMsg.SetColor(myConfigure.O_ColorR, myConfigure.O_ColorG, myConfigure.O_ColorB);
            LoadLanguageText();
        }

        //动态设置界面颜色
        public void SetBackColor(int ColorR, int ColorG, int ColorB)
        {
            System.Drawing.Color Col = System.Drawing.Color.FromArgb(ColorR, ColorG, ColorB);
            this.BackColor = Col;
            listBoxLib.BackColor = Col;
        }

        public void LoadLanguageText()
        {
            this.Text = MyLangConfig.FVlib_Text;//视觉库管理
            lblVlibFile.Text = MyLangConfig.FVlib_lblVlibFile;//本地库文件
            btnImportVLib.Text = MyLangConfig.FVlib_btnImportVLib;//导入文件
            btnSaveVLib.Text = MyLangConfig.FVlib_btnSaveVLib;//保存文件
            btnApply.Text = MyLangConfig.FVlib_btnApply;//应用
            btnDeleteVLib.Text = MyLangConfig.FVlib_btnDeleteVLib;//删除文件
        }

        private void btnSaveVLib_Click(object sender, System.EventArgs e)
        {
            // lParam carries this form's handle so the main window knows where to reply; the
            // result is handled in DefWndProc under LIB_SaveData.
            SendMessage(VisionMainHandle, LIB_SaveData, 0, VisionLibHandle);
        }

        private void btnImportVLib_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only one import thread runs at a time; a click while its dialog is open is
                // ignored.
                if (LoadVLib != null && LoadVLib.IsAlive == true)
                    return;
                LoadVLib = new System.Threading.Thread(LoadLib);
                LoadVLib.SetApartmentState(System.Threading.ApartmentState.STA);//创建文件对话框需要STA模式
                LoadVLib.Start();
            }
            catch (System.Exception ex)
            {
                myMsg.Show(ex.Message, MsgOK, "OK", "Cancel", "");
            }
        }
        /// <summary>
        /// Runs on the STA worker thread and hands the listBoxLib update to the UI thread, which
        /// owns the control.
        /// </summary>
        public void LoadLib()
        {
            System.Windows.Forms.OpenFileDialog OpenFile = new System.Windows.Forms.OpenFileDialog();
            OpenFile.Filter = "(*.vlib)|*.vlib";
            OpenFile.InitialDirectory = strPath + "Config";
            OpenFile.FilterIndex = 1;
            if (OpenFile.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                if (LoadVLib != null)
                    LoadVLib.Abort();
            }
            string fileName = OpenFile.FileName;
            // Invoke runs the update on the UI thread and blocks this worker until it finishes.
            this.Invoke((MethodInvoker)delegate
            {
                listBoxLib.Items.Add(System.IO.Path.GetFileName(fileName));
                ListPaths.Add(fileName);
            });
            if (LoadVLib != null)
                LoadVLib.Abort();
        }

        /// <summary>
        /// Fills the list from the LibPaths snapshot taken at construction, showing the file name
        /// and storing the full path.
        /// </summary>
        private void FrmVLibManage_Load(object sender, System.EventArgs e)
        {
            if (!System.IO.Directory.Exists("Config"))
                return;
            int PathLength = LibPaths.Length;
            for (int i = 0; i < PathLength; i++)
            {
                listBoxLib.Items.Add(Path.GetFileName(LibPaths[i]));
                ListPaths.Add(Path.GetFullPath(LibPaths[i]));
            }
        }

        private void btnDeleteVLib_Click(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected.
            if (-1 == listBoxLib.SelectedIndex)
                return;
            // The result is reset before Show, so the check below sees OK only if the user
            // confirmed in this dialog.
            myMsg.MsgDialogResult = DialogResult.Cancel;
            myMsg.Show(MyLangConfig.FVlib_WhetherDeleteFile, MsgOKCancel, MyLangConfig.FMsg_YesButton, MyLangConfig.FMsg_NoButton, "");
            if (myMsg.MsgDialogResult == DialogResult.OK)
                File.Delete(ListPaths[listBoxLib.SelectedIndex].ToString());
            myMsg.MsgDialogResult = DialogResult.Cancel;
            ListPaths.RemoveAt(listBoxLib.SelectedIndex);
            listBoxLib.Items.RemoveAt(listBoxLib.SelectedIndex);
        }

        private void btnApply_Click(object sender, System.EventArgs e)
        {
            if (-1 == listBoxLib.SelectedIndex)
                return;
            // The selected list index maps straight into ListPaths because both collections are
            // kept in step.
            string VlibPath = ListPaths[listBoxLib.SelectedIndex].ToString();
            // The delegate is called synchronously, before the load request is sent.
            _del.Invoke(VlibPath);
            SendMessage(VisionMainHandle, LIB_LoadData, 0, VisionLibHandle);
        }

        /// <summary>
        /// Overriding DefWndProc catches the custom replies; all other messages fall through to the
        /// base handler.
        /// </summary>
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            int WP = (int)m.WParam; //1为成功
            switch (m.Msg)
            {
                case LIB_SaveData:
                    if (1 == WP)
                    {
                        myMsg.Show(MyLangConfig.FVlib_SaveFileSucceed, MsgOK, "OK", "Cancel", "");
                        // lParam is read as a pointer to a UTF-16 string holding the saved file's
                        // path, and the new entry is appended to both collections.
                        string VLibPath = System.Runtime.InteropServices.Marshal.PtrToStringUni(m.LParam);
                        listBoxLib.Items.Add(Path.GetFileName(VLibPath));
                        ListPaths.Add(VLibPath);
                    }
                    break;
                case LIB_LoadData:
                    if (1 == WP)
                    {
                        myMsg.Show(MyLangConfig.FVlib_ApplyFileSucceed, MsgOK, "OK", "Cancel", "");
                    }
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        #region contractive code that ide needs

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmVLibManage));
            this.btnImportVLib = new System.Windows.Forms.Button();
            this.btnSaveVLib = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnDeleteVLib = new System.Windows.Forms.Button();
            this.lblVlibFile = new System.Windows.Forms.Label();
            this.listBoxLib = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // btnImportVLib
            // 
            this.btnImportVLib.Location = new System.Drawing.Point(346, 61);
            this.btnImportVLib.Name = "btnImportVLib";
            this.btnImportVLib.Size = new System.Drawing.Size(94, 23);
            this.btnImportVLib.TabIndex = 0;
            this.btnImportVLib.Text = "导入库文件";
            this.btnImportVLib.UseVisualStyleBackColor = true;
            this.btnImportVLib.Click += new System.EventHandler(this.btnImportVLib_Click);
            // 
            // btnSaveVLib
            // 
            this.btnSaveVLib.Location = new System.Drawing.Point(346, 122);
            this.btnSaveVLib.Name = "btnSaveVLib";
            this.btnSaveVLib.Size = new System.Drawing.Size(94, 23);
            this.btnSaveVLib.TabIndex = 1;
            this.btnSaveVLib.Text = "保存库文件";
            this.btnSaveVLib.UseVisualStyleBackColor = true;
            this.btnSaveVLib.Click += new System.EventHandler(this.btnSaveVLib_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(346, 191);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(94, 23);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "应用";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnDeleteVLib
            // 
            this.btnDeleteVLib.Location = new System.Drawing.Point(346, 261);
            this.btnDeleteVLib.Name = "btnDeleteVLib";
            this.btnDeleteVLib.Size = new System.Drawing.Size(94, 23);
            this.btnDeleteVLib.TabIndex = 3;
            this.btnDeleteVLib.Text = "删除库文件";
            this.btnDeleteVLib.UseVisualStyleBackColor = true;
            this.btnDeleteVLib.Click += new System.EventHandler(this.btnDeleteVLib_Click);
            // 
            // lblVlibFile
            // 
            this.lblVlibFile.AutoSize = true;
            this.lblVlibFile.Location = new System.Drawing.Point(24, 34);
            this.lblVlibFile.Name = "lblVlibFile";
            this.lblVlibFile.Size = new System.Drawing.Size(79, 15);
            this.lblVlibFile.TabIndex = 4;
            this.lblVlibFile.Text = "本地库文件：";
            // 
            // listBoxLib
            // 
            this.listBoxLib.FormattingEnabled = true;
            this.listBoxLib.ItemHeight = 15;
            this.listBoxLib.Location = new System.Drawing.Point(27, 61);
            this.listBoxLib.Name = "listBoxLib";
            this.listBoxLib.Size = new System.Drawing.Size(288, 259);
            this.listBoxLib.TabIndex = 6;
            // 
            // FrmVLibManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(471, 451);
            this.Controls.Add(this.listBoxLib);
            this.Controls.Add(this.lblVlibFile);
            this.Controls.Add(this.btnDeleteVLib);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnSaveVLib);
            this.Controls.Add(this.btnImportVLib);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVLibManage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmVLibManage";
            this.Load += new System.EventHandler(this.FrmVLibManage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
