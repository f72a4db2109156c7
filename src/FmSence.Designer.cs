namespace MMSenceV2Moudle
{
    partial class FmSence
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmSence));
            this.senceEditor1 = new SenceEditor();
            this.SuspendLayout();
            // 
            // senceEditor1
            // 
            this.senceEditor1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.senceEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.senceEditor1.FmSence = null;
            this.senceEditor1.Location = new System.Drawing.Point(0, 0);
            this.senceEditor1.Name = "senceEditor1";
            this.senceEditor1.Size = new System.Drawing.Size(616, 395);
            this.senceEditor1.TabIndex = 0;
            this.senceEditor1.Text = "senceEditor1";
            // 
            // FmSence
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(616, 395);
            this.Controls.Add(this.senceEditor1);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FmSence";
            this.Text = "场景";
            this.ResumeLayout(false);

        }

        #endregion

        private SenceEditor senceEditor1;
    }
}
