namespace TPMSupport
{
    partial class SmallStatusDialog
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBoxExternalBattery = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.PowerSource = new System.Windows.Forms.PictureBox();
            this.ChargingState = new System.Windows.Forms.PictureBox();
            this.ExternalBattery = new TPMSupport.TPMBatteryControl();
            this.InternalBattery = new TPMSupport.TPMBatteryControl();
            this.GPSTile = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExternalBattery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PowerSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChargingState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GPSTile)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.pictureBoxExternalBattery);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.PowerSource);
            this.panel1.Controls.Add(this.ChargingState);
            this.panel1.Controls.Add(this.ExternalBattery);
            this.panel1.Controls.Add(this.InternalBattery);
            this.panel1.Location = new System.Drawing.Point(5, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(145, 65);
            this.panel1.TabIndex = 21;
            // 
            // pictureBoxExternalBattery
            // 
            this.pictureBoxExternalBattery.Image = TPMSupport.Properties.Resources.battery_ex;
            this.pictureBoxExternalBattery.Location = new System.Drawing.Point(3, 35);
            this.pictureBoxExternalBattery.Name = "pictureBoxExternalBattery";
            this.pictureBoxExternalBattery.Size = new System.Drawing.Size(25, 25);
            this.pictureBoxExternalBattery.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxExternalBattery.TabIndex = 5;
            this.pictureBoxExternalBattery.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = TPMSupport.Properties.Resources.tpm_mainunit;
            this.pictureBox1.Location = new System.Drawing.Point(4, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(23, 25);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // PowerSource
            // 
            this.PowerSource.Image = TPMSupport.Properties.Resources.charge_source_usb;
            this.PowerSource.Location = new System.Drawing.Point(123, 3);
            this.PowerSource.Name = "PowerSource";
            this.PowerSource.Size = new System.Drawing.Size(15, 25);
            this.PowerSource.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PowerSource.TabIndex = 3;
            this.PowerSource.TabStop = false;
            // 
            // ChargingState
            // 
            this.ChargingState.Image = TPMSupport.Properties.Resources.charge;
            this.ChargingState.Location = new System.Drawing.Point(96, 7);
            this.ChargingState.Name = "ChargingState";
            this.ChargingState.Size = new System.Drawing.Size(18, 18);
            this.ChargingState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ChargingState.TabIndex = 2;
            this.ChargingState.TabStop = false;
            // 
            // ExternalBattery
            // 
            this.ExternalBattery.Location = new System.Drawing.Point(36, 40);
            this.ExternalBattery.Name = "ExternalBattery";
            this.ExternalBattery.Percent = 0;
            this.ExternalBattery.Size = new System.Drawing.Size(48, 18);
            this.ExternalBattery.TabIndex = 1;
            // 
            // InternalBattery
            // 
            this.InternalBattery.Location = new System.Drawing.Point(36, 7);
            this.InternalBattery.Name = "InternalBattery";
            this.InternalBattery.Percent = 0;
            this.InternalBattery.Size = new System.Drawing.Size(48, 18);
            this.InternalBattery.TabIndex = 0;
            // 
            // GPSTile
            // 
            this.GPSTile.Image = TPMSupport.Properties.Resources.gps_lock;
            this.GPSTile.Location = new System.Drawing.Point(73, 474);
            this.GPSTile.Name = "GPSTile";
            this.GPSTile.Size = new System.Drawing.Size(39, 36);
            this.GPSTile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.GPSTile.TabIndex = 22;
            this.GPSTile.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(5, 484);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 18);
            this.label1.TabIndex = 23;
            this.label1.Text = "GPS";
            // 
            // SmallStatusDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(152, 522);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.GPSTile);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SmallStatusDialog";
            this.Opacity = 0.8D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Trigno Status";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExternalBattery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PowerSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChargingState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GPSTile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox PowerSource;
        private System.Windows.Forms.PictureBox ChargingState;
        private TPMBatteryControl ExternalBattery;
        private TPMBatteryControl InternalBattery;
        private System.Windows.Forms.PictureBox GPSTile;
        private System.Windows.Forms.PictureBox pictureBoxExternalBattery;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
    }
}
