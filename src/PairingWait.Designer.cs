namespace TPMSupport
{
    using System.Windows.Forms;

    public partial class PairingWait
    {
        private System.Windows.Forms.Button Abort;
        private System.Windows.Forms.Label label1;
        private Label labelSensorNumber;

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
            this.Abort = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSensorNumber = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Abort
            // 
            this.Abort.Location = new System.Drawing.Point(66, 75);
            this.Abort.Name = "Abort";
            this.Abort.Size = new System.Drawing.Size(75, 23);
            this.Abort.TabIndex = 0;
            this.Abort.Text = "Abort";
            this.Abort.UseVisualStyleBackColor = true;
            this.Abort.Click += new System.EventHandler(this.Abort_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(44, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Waiting for sensor to pair.";
            // 
            // labelSensorNumber
            // 
            this.labelSensorNumber.Location = new System.Drawing.Point(12, 37);
            this.labelSensorNumber.Name = "labelSensorNumber";
            this.labelSensorNumber.Size = new System.Drawing.Size(179, 23);
            this.labelSensorNumber.TabIndex = 3;
            this.labelSensorNumber.Text = "Sensor: 00";
            this.labelSensorNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PairingWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(203, 110);
            this.ControlBox = false;
            this.Controls.Add(this.labelSensorNumber);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Abort);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PairingWait";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pairing Wait";
            this.Load += new System.EventHandler(this.PairingWait_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
