/*
 * Draws the status tile for one sensor: its number, an LED or error LED, battery and signal bars,
 * and, once a type is set and LedColor is 0, a type label and icon, each cut from a sprite bitmap
 * by pixel offset. Property setters store the new value and repaint only when it changes. When
 * battery or signal first becomes 4, the setter also registers a warning with
 * ErrorConditionWarning, passing a callback that rechecks the live state. A failed self-check
 * swaps the background image and registers a similar warning. The pair button forwards to the
 * parent control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base;

namespace TPMSupport
{
	///<summary> User control for displaying the status of a single sensor.
	/// </summary>
	public class SensorStatus : System.Windows.Forms.UserControl
	{		
		private Font sfont = new Font("Arial",11,FontStyle.Bold);
		private Bitmap batt = Properties.Resources.batt;
		private Bitmap signal = Properties.Resources.signal;
		private Bitmap led = Properties.Resources.led;
		private Bitmap typesprite = Properties.Resources.sensor_type_sprite;
		private Bitmap imuImg = Properties.Resources.SensorTypeLSmall;

		private int sensorNumber = 0;
		private int battBar = 4;
		private int signalBar = 4;
		private int sensorType = -1;

		private int ledColor = 1;
		private bool selfCheckPassed = true;

		private System.Windows.Forms.Button pairButton;
		private System.Windows.Forms.ToolTip toolTip1;
		private ToolTip toolTipSensorInfo;
		private System.ComponentModel.IContainer components = null;

		public SensorStatus()
		{
			InitializeComponent();
		}

		///<summary>Override of Form event handler to draw the state of the sensor</summary>
		///<param name="e">paint arguments from Windows</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			Graphics g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;			// Set this to see smoothly drawn images and text

			g.DrawString(sensorNumber.ToString(),sfont,Brushes.Black,5,5);
			// LED rows are 12 px tall and picked by 2-ledColor, so ledColor 2 reads y 0, 1 reads y
			// 12 and 0 reads y 24.
			if (selfCheckPassed)
				g.DrawImage(led,new Rectangle(17,32,12,12),0,12*(2-ledColor),12,12,GraphicsUnit.Pixel);
			else
				using (Bitmap ledError = Properties.Resources.sensor_led_error)
					g.DrawImage(ledError,new Rectangle(15,30,16,16),0,0,16,16,GraphicsUnit.Pixel );

			// Battery rows are 14 px tall, so battBar 4, the low level, reads from y 56.
			g.DrawImage(batt,new Rectangle(49,8,44,14),0,14*battBar,44,14,GraphicsUnit.Pixel );
			// Signal rows are 17 px tall, so signalBar 4 reads from y 68.
			g.DrawImage(signal,new Rectangle(53,30,26,17),0,17*signalBar,26,17,GraphicsUnit.Pixel );

			// The type label is drawn only when a type has been set and ledColor is 0.
			if (sensorType >=0 && ledColor == 0)
			{
				string s;
				// Types 0 to 25 map to one letter: 2 + 65 gives 'C'.
				if(sensorType <26) {
					s = ((char)(sensorType+65)).ToString();
				} else {
					// From 26 up the label is "A" plus a letter: 26 + 39 = 65 gives "AA", and 27
					// gives "AB".
					s = "A";
					s += ((char)(sensorType+39)).ToString();
				}
				g.DrawString(s ,sfont,Brushes.Black,5,56);
				// Type 11 uses its own image instead of the sprite column.
				if (sensorType == 11)		// special case for new IMU sensor
				{
					g.DrawImage(imuImg,new Rectangle(31,56,16,16));		
				}
				else
				{
					// Sprite columns are 16 px wide, so type 3 reads from x 48.
					g.DrawImage(typesprite,new Rectangle(31,56,16,16),16*sensorType,0,16,16,GraphicsUnit.Pixel );		
				}
			}
		}

		public void SetToolTip(string s)
		{
			toolTipSensorInfo.SetToolTip(this, s);
		}

		public int SensorNumber
		{ 
			get{ return sensorNumber; } 
			set{ sensorNumber = value; } 
		}
		public int BattBar
		{ 
			get{ return battBar; } 
			set
			{
				int savevalue = battBar;
				battBar = value; 
				if (battBar != savevalue)
					Invalidate();
				// The warning is raised only on the change into 4, so setting 4 again does not
				// register it twice.
				if ((battBar == 4) & (savevalue != 4))
				{
					ErrorConditionWarning.WarnLowBattery(new ErrorConditionWarning.WarnCallback(IsLowBatt));
				}
			}
		}
		public int SignalBar
		{ 
			get{ return signalBar; } 
			set{ int oldvalue = signalBar;
				 signalBar = value;
				 if (signalBar != oldvalue)
					 Invalidate(); 
				// As with the battery, the warning is raised only on the change into 4.
				if ((signalBar == 4) & (oldvalue != 4))
				{
					ErrorConditionWarning.WarnLowSignal(new ErrorConditionWarning.WarnCallback(IsLowSignal));
				}
			}
		}

		private bool IsLowSignal()
		{
			return SignalBar == 4;
		}
		private bool IsLowBatt()
		{
			// A low battery is not reported while the signal is also low.
			return BattBar == 4 && SignalBar != 4;
		}
		public int LedColor
		{ 
			get{ return ledColor; } 
			set{ 
				int oldLedColor = LedColor;
				ledColor = value; 
				if (ledColor != oldLedColor)
					Invalidate();
			}
		}

		public int SensorType
		{ 
			get{ return sensorType; } 
			set{
				int oldvalue = sensorType;
				sensorType = value; 
				if (SensorType != oldvalue) Invalidate();
			}
		}

		public bool IsFailSelfCheck()
		{
			return !selfCheckPassed;
		}

		private void pairButton_Click(object sender, System.EventArgs e)
		{
			// The cast throws if the parent is not a StatusControl.
			StatusControl sc = (StatusControl)Parent;
			sc.PairSensor(this.sensorNumber);
		}

		public void SetSelfCheckPassed(bool inSelfCheckPassed)
		{
			// A warning is registered only on a change from passed to failed.
			if (selfCheckPassed != inSelfCheckPassed)
			{
				selfCheckPassed = inSelfCheckPassed;
				if (selfCheckPassed)
					this.BackgroundImage = Properties.Resources.sensor;
				else 
				{
					ErrorConditionWarning.WarnSelfCheck(new ErrorConditionWarning.WarnCallback(IsFailSelfCheck));
					this.BackgroundImage = Properties.Resources.sensor_error;
				}
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The font and the sprite bitmaps are held in fields for the control's lifetime,
				// so they are released here.
				sfont.Dispose();
				batt.Dispose();
				signal.Dispose();
				led.Dispose();
				typesprite.Dispose();
				imuImg.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pairButton = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.toolTipSensorInfo = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// pairButton
			// 
			this.pairButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.pairButton.Image = global::TPMSupport.Properties.Resources.pair;
			this.pairButton.Location = new System.Drawing.Point(61, 53);
			this.pairButton.Margin = new System.Windows.Forms.Padding(0);
			this.pairButton.Name = "pairButton";
			this.pairButton.Size = new System.Drawing.Size(35, 20);
			this.pairButton.TabIndex = 0;
			this.toolTip1.SetToolTip(this.pairButton, "Associate a sensor with the base");
			this.pairButton.UseVisualStyleBackColor = true;
			this.pairButton.Click += new System.EventHandler(this.pairButton_Click);
			// 
			// toolTipSensorInfo
			// 
			this.toolTipSensorInfo.AutomaticDelay = 200;
			this.toolTipSensorInfo.ShowAlways = true;
			this.toolTipSensorInfo.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.toolTipSensorInfo.ToolTipTitle = "Sensor Information";
			// 
			// SensorStatus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.BackgroundImage = global::TPMSupport.Properties.Resources.sensor;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.Controls.Add(this.pairButton);
			this.DoubleBuffered = true;
			this.Name = "SensorStatus";
			this.Size = new System.Drawing.Size(107, 79);
			this.ResumeLayout(false);

		}
		#endregion
	}
} // end namespace
