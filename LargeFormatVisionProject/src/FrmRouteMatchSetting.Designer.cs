namespace LargeFormatVisionProject
{
    partial class FrmRouteMatchSetting
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.checkAutoRes = new System.Windows.Forms.CheckBox();
            this.combModelPos = new System.Windows.Forms.ComboBox();
            this.labModelPos = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkAutoRes
            // 
            this.checkAutoRes.AutoSize = true;
            this.checkAutoRes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.checkAutoRes.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkAutoRes.Location = new System.Drawing.Point(59, 22);
            this.checkAutoRes.Name = "checkAutoRes";
            this.checkAutoRes.Size = new System.Drawing.Size(134, 19);
            this.checkAutoRes.TabIndex = 31;
            this.checkAutoRes.Text = "超幅面的下一版起点";
            this.checkAutoRes.UseVisualStyleBackColor = true;
            // 
            // combModelPos
            // 
            this.combModelPos.FormattingEnabled = true;
            this.combModelPos.Items.AddRange(new object[] {
            "L",
            "R"});
            this.combModelPos.Location = new System.Drawing.Point(128, 71);
            this.combModelPos.Name = "combModelPos";
            this.combModelPos.Size = new System.Drawing.Size(73, 20);
            this.combModelPos.TabIndex = 32;
            this.combModelPos.Text = "L";
            // 
            // labModelPos
            // 
            this.labModelPos.Location = new System.Drawing.Point(57, 74);
            this.labModelPos.Name = "labModelPos";
            this.labModelPos.Size = new System.Drawing.Size(65, 12);
            this.labModelPos.TabIndex = 33;
            this.labModelPos.Text = "模板位置：";
            this.labModelPos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FrmRouteMatchSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(289, 147);
            this.Controls.Add(this.labModelPos);
            this.Controls.Add(this.combModelPos);
            this.Controls.Add(this.checkAutoRes);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRouteMatchSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "路线匹配设置";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmRouteMatchSetting_FormClosed);
            this.Load += new System.EventHandler(this.FrmRouteMatchSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.CheckBox checkAutoRes;
        private System.Windows.Forms.ComboBox combModelPos;
        private System.Windows.Forms.Label labModelPos;
    }
}
