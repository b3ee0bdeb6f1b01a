namespace ZentaNia
{
    partial class Register
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts a caption and its text box on one row.
        /// </summary>
        private void AddField(string text, System.Windows.Forms.TextBox field, int y)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(16, y + 4);
            label.Text = text;
            field.Location = new System.Drawing.Point(100, y);
            field.Size = new System.Drawing.Size(300, 22);
            this.Controls.Add(label);
            this.Controls.Add(field);
        }

        private void InitializeComponent()
        {
            this.regCode = new System.Windows.Forms.TextBox();
            this.regCompany = new System.Windows.Forms.TextBox();
            this.regLicense = new System.Windows.Forms.TextBox();
            this.regSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // fields
            // 
            AddField("设备码：", this.regCode, 16);
            this.regCode.ReadOnly = true;
            AddField("公司名称：", this.regCompany, 48);
            AddField("注册码：", this.regLicense, 80);
            // 
            // regSave
            // 
            this.regSave.Location = new System.Drawing.Point(310, 116);
            this.regSave.Size = new System.Drawing.Size(90, 28);
            this.regSave.Text = "保存";
            this.regSave.Click += new System.EventHandler(this.regSave_Click);
            // 
            // Register
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 156);
            this.Controls.Add(this.regSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "注册";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox regCode;
        private System.Windows.Forms.TextBox regCompany;
        private System.Windows.Forms.TextBox regLicense;
        private System.Windows.Forms.Button regSave;
    }
}
