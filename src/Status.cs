/*
 * Tray-resident window that hosts a StatusControl and shows whether monitoring is running. The
 * constructor reduces the client height, passes the TPM to the control, hooks the control's
 * refresh timer to update the running label, and starts the control. It also adds one "Pair sensor
 * N..." menu item per sensor. The user's close button hides the window rather than closing it. The
 * tray icon's double-click and "Show Status..." bring the window back, and moving the mouse over
 * the icon shows a SmallStatusDialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TPMSupport
{
	/// <summary> Control for the display of the wireless sensors.
	/// </summary>
	public class Status : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelRunning;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTurnOff;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemShow;
		private System.ComponentModel.IContainer components = null;

		const int GPSTileHeight = 104;
		private SmallStatusDialog mSmallStatus = null;	///< separate control to display mouse-over version
		public StatusControl MainControl;
		private TPM tpm;

		public Status(TPM tpm)
		{
			InitializeComponent();
			Size cs = this.ClientSize;
			// The designer height of 566 becomes 462.
			cs.Height -= GPSTileHeight;
			this.ClientSize = cs;
			this.tpm = tpm;
			this.MainControl.tpm = tpm;
			this.MainControl.RefreshTimer.Tick += new EventHandler(RefreshTimer_Tick);
			this.MainControl.Start();

			// Counting down while inserting at 0 leaves the items in order 1..N ahead of the two
			// fixed items. Each Tag holds the sensor number that pair_Click reads.
			for (int i = TPM.SENSORS_PER_PAN; i > 0; i--)
			{
				ToolStripMenuItem tsmi = new ToolStripMenuItem("Pair sensor " + i + "...");
				tsmi.Tag = i;
				tsmi.Click += new EventHandler(pair_Click);
				contextMenuStrip1.Items.Insert(0, tsmi); 
			}
		}
		private void pair_Click(object sender, System.EventArgs e)
		{
			MainControl.PairSensor((int)((ToolStripMenuItem)sender).Tag);
		}
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);
			// The control is stopped only on a real close, because a user close is cancelled and
			// hidden.
			MainControl.Stop();
		}

		private void RefreshTimer_Tick(object sender, System.EventArgs e)
		{
			// Monitor mode is shown as "Stopped"; any other state is shown as "Running".
			if (!tpm.InMonitorMode())
			{
				labelRunning.Text = "Running";
				labelRunning.BackColor = Color.LimeGreen;
			}
			else
			{
				labelRunning.Text = "Stopped";
				labelRunning.BackColor = Color.Orange;
			}
		}

		private void toolStripMenuItemTurnOff_Click(object sender, System.EventArgs e)
		{
			MainControl.SensorsOff_Click(sender, e);
		}
		
		private void toolStripMenuItemShow_Click(object sender, System.EventArgs e)
		{
			if (!Visible)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
				this.BringToFront();
			}
		}

		private void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
		{
			if (!Visible)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
				this.BringToFront();
			}
		}

		private void notifyIcon1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((mSmallStatus == null) || (!mSmallStatus.Visible))
			{
				// A dialog that has been disposed is replaced before it is shown again.
				if (mSmallStatus == null || mSmallStatus.IsDisposed)
					mSmallStatus = new SmallStatusDialog(MainControl);
				mSmallStatus.Show();
			}
			else
			{
				// While the dialog is visible, each further mouse move raises its opacity by 0.1.
				mSmallStatus.Opacity += 0.1;
			}
		}

		public void showStatusWin()
		{
			if (!Visible)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
				this.BringToFront();
			}
		}

		private void Status_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Hide window instead of exiting app when the user closes it; an application exit
			// or a Windows logoff closes it.
			if (e.CloseReason != CloseReason.UserClosing)
				return;
			e.Cancel = true;				// don't actually close form
			this.Hide();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The tray icon is hidden whether or not disposing is true.
			notifyIcon1.Visible = false;
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Status));
			this.labelRunning = new System.Windows.Forms.Label();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemTurnOff = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemShow = new System.Windows.Forms.ToolStripMenuItem();
			this.MainControl = new TPMSupport.StatusControl();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelRunning
			// 
			this.labelRunning.BackColor = System.Drawing.Color.Orange;
			this.labelRunning.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelRunning.Location = new System.Drawing.Point(19, 16);
			this.labelRunning.Name = "labelRunning";
			this.labelRunning.Size = new System.Drawing.Size(328, 36);
			this.labelRunning.TabIndex = 7;
			this.labelRunning.Text = "Stopped";
			this.labelRunning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "Trigno Sensor Status";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
			this.notifyIcon1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseMove);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTurnOff,
            this.toolStripMenuItemShow});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(180, 48);
			// 
			// toolStripMenuItemTurnOff
			// 
			this.toolStripMenuItemTurnOff.Name = "toolStripMenuItemTurnOff";
			this.toolStripMenuItemTurnOff.Size = new System.Drawing.Size(179, 22);
			this.toolStripMenuItemTurnOff.Text = "Turn Off All Sensors";
			this.toolStripMenuItemTurnOff.Click += new System.EventHandler(this.toolStripMenuItemTurnOff_Click);
			// 
			// toolStripMenuItemShow
			// 
			this.toolStripMenuItemShow.Name = "toolStripMenuItemShow";
			this.toolStripMenuItemShow.Size = new System.Drawing.Size(179, 22);
			this.toolStripMenuItemShow.Text = "Show Status...";
			this.toolStripMenuItemShow.Click += new System.EventHandler(this.toolStripMenuItemShow_Click);
			// 
			// MainControl
			// 
			this.MainControl.Location = new System.Drawing.Point(13, 12);
			this.MainControl.Name = "MainControl";
			this.MainControl.Size = new System.Drawing.Size(450, 513);
			this.MainControl.TabIndex = 0;
			// 
			// Status
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(475, 566);
			this.Controls.Add(this.labelRunning);
			this.Controls.Add(this.MainControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Status";
			this.ShowInTaskbar = false;
			this.Text = "Trigno Sensor Status";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Status_FormClosing);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
} // end namespace
