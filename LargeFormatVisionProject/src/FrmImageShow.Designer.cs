namespace LargeFormatVisionProject
{
    partial class FrmImageShow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.viewPort1 = new HalconDotNet.HWindowControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ConSnap = new System.Windows.Forms.Button();
            this.CloseConSnap = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewPort1
            // 
            this.viewPort1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.viewPort1.ImagePart = new System.Drawing.Rectangle(0, 0, 640, 480);
            this.viewPort1.Location = new System.Drawing.Point(3, 3);
            this.viewPort1.Name = "viewPort1";
            this.viewPort1.Size = new System.Drawing.Size(1171, 735);
            this.viewPort1.TabIndex = 0;
            this.viewPort1.WindowSize = new System.Drawing.Size(1171, 735);
            this.viewPort1.HMouseMove += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseMove);
            this.viewPort1.HMouseUp += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseUp);
            this.viewPort1.HMouseWheel += new HalconDotNet.HMouseEventHandler(this.viewPort1_HMouseWheel);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panel1.Controls.Add(this.viewPort1);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1194, 747);
            this.panel1.TabIndex = 37;
            // 
            // ConSnap
            // 
            this.ConSnap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ConSnap.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ConSnap.Location = new System.Drawing.Point(447, 765);
            this.ConSnap.Name = "ConSnap";
            this.ConSnap.Size = new System.Drawing.Size(85, 23);
            this.ConSnap.TabIndex = 38;
            this.ConSnap.Text = "预览";
            this.ConSnap.UseVisualStyleBackColor = true;
            this.ConSnap.Click += new System.EventHandler(this.ConSnap_Click);
            // 
            // CloseConSnap
            // 
            this.CloseConSnap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CloseConSnap.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CloseConSnap.Location = new System.Drawing.Point(644, 765);
            this.CloseConSnap.Name = "CloseConSnap";
            this.CloseConSnap.Size = new System.Drawing.Size(85, 23);
            this.CloseConSnap.TabIndex = 38;
            this.CloseConSnap.Text = "关闭预览";
            this.CloseConSnap.UseVisualStyleBackColor = true;
            this.CloseConSnap.Click += new System.EventHandler(this.CloseConSnap_Click);
            // 
            // FrmImageShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1210, 789);
            this.Controls.Add(this.CloseConSnap);
            this.Controls.Add(this.ConSnap);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.Name = "FrmImageShow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmImageShow";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmImageShow_FormClosed);
            this.Load += new System.EventHandler(this.FrmImageShow_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private HalconDotNet.HWindowControl viewPort1;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Button ConSnap;
        public System.Windows.Forms.Button CloseConSnap;
    }
}
