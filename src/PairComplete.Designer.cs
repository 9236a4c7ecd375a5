namespace TPMSupport
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class PairComplete
    {
        private System.Windows.Forms.Button FactoryCalibration;
        private System.Windows.Forms.Button Default;
        private System.Windows.Forms.Label Status;
        private System.Windows.Forms.Label Info;
        private PictureBox pictureBox1;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.FactoryCalibration = new System.Windows.Forms.Button();
            this.Default = new System.Windows.Forms.Button();
            this.Status = new System.Windows.Forms.Label();
            this.Info = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // FactoryCalibration
            // 
            this.FactoryCalibration.AutoSize = true;
            this.FactoryCalibration.Location = new System.Drawing.Point(88, 148);
            this.FactoryCalibration.Name = "FactoryCalibration";
            this.FactoryCalibration.Size = new System.Drawing.Size(190, 23);
            this.FactoryCalibration.TabIndex = 0;
            this.FactoryCalibration.Text = "Enter Evrelix Factory Calibration";
            this.FactoryCalibration.UseVisualStyleBackColor = true;
            this.FactoryCalibration.Click += new System.EventHandler(this.FactoryCalibration_Click);
            // 
            // Default
            // 
            this.Default.Location = new System.Drawing.Point(300, 148);
            this.Default.Name = "Default";
            this.Default.Size = new System.Drawing.Size(190, 23);
            this.Default.TabIndex = 1;
            this.Default.Text = "Use Auto-detected Calibration";
            this.Default.UseVisualStyleBackColor = true;
            this.Default.Click += new System.EventHandler(this.Default_Click);
            // 
            // Status
            // 
            this.Status.AutoSize = true;
            this.Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Status.Location = new System.Drawing.Point(12, 9);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(133, 16);
            this.Status.TabIndex = 2;
            this.Status.Text = "Status goes here.";
            // 
            // Info
            // 
            this.Info.AutoSize = true;
            this.Info.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Info.Location = new System.Drawing.Point(85, 40);
            this.Info.Name = "Info";
            this.Info.Size = new System.Drawing.Size(29, 16);
            this.Info.TabIndex = 3;
            this.Info.Text = "Info";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::TPMSupport.Properties.Resources.trigno_sensor;
            this.pictureBox1.Location = new System.Drawing.Point(15, 40);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // PairComplete
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(502, 183);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.Info);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.Default);
            this.Controls.Add(this.FactoryCalibration);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PairComplete";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pairing Completed";
            this.Load += new System.EventHandler(this.PairComplete_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
