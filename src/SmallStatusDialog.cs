/*
 * A borderless, topmost, 80% opaque status panel pinned to the top-right of the primary screen's
 * working area. Each paint pulls battery, charging and power-source codes from the device behind
 * the StatusControl, then draws one row per sensor from its SensorStatus array. A timer started by
 * the designer lowers opacity on every tick and closes the form once opacity reaches zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace TPMSupport
{
    public partial class SmallStatusDialog : Form
    {
        int sensorCount;
        StatusControl mSensorDataSource;
        Bitmap batt = TPMSupport.Properties.Resources.batt;
        Bitmap signal = TPMSupport.Properties.Resources.signal;
        Bitmap led = TPMSupport.Properties.Resources.led;
        Bitmap typesprite = TPMSupport.Properties.Resources.sensor_type_sprite;
        Bitmap typeImu = TPMSupport.Properties.Resources.SensorTypeLSmall;
        const int GPSTileHeight = 40;

        public SmallStatusDialog(StatusControl inSensorDataSource)
        {
            InitializeComponent();
            mSensorDataSource = inSensorDataSource;
            sensorCount = TPM.SENSORS_PER_PAN;
            this.DoubleBuffered = true;

            Size size = this.ClientSize;
            // Dropping 40 pixels takes the client height from 522 to 482, so the GPS label at y
            // 484 lies outside and only the top 8 pixels of the tile at y 474 stay visible.
            size.Height -= GPSTileHeight;
            this.ClientSize = size;
        }

        protected override void OnShown(EventArgs e)
        {
            Rectangle screenRect = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            // This runs in OnShown so Width is final, and the form's right edge then meets the
            // working area's right edge.
            this.Location = new System.Drawing.Point(screenRect.Right - this.Width, screenRect.Top);
            base.OnShown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Font boldFont = new Font("Arial", 11, FontStyle.Bold);
            byte internalBat;
            byte externalBat;
            byte charging;
            byte powerSource;


            mSensorDataSource.tpm.GetTPMData(out internalBat, out externalBat, out charging, out powerSource);
            this.InternalBattery.Percent = internalBat;
            this.ExternalBattery.Percent = externalBat;
            if (this.ExternalBattery.Percent == 0)
            {
                this.ExternalBattery.Visible = false;
                this.pictureBoxExternalBattery.Visible = false;
            }
            else
            {
                this.ExternalBattery.Visible = true;
                this.pictureBoxExternalBattery.Visible = true;
            }

            // Codes outside 0 to 3 here, and outside 0 to 2 for the power source, leave the
            // previous image in place.
            switch( charging )
            {
                case 0: this.ChargingState.Image = null;  break;
                case 1: this.ChargingState.Image = TPMSupport.Properties.Resources.ok;  break;
                case 2: this.ChargingState.Image = TPMSupport.Properties.Resources.charge_fast; break;
                case 3: this.ChargingState.Image = TPMSupport.Properties.Resources.charge; break;
            }
            switch( powerSource )
            {
                case 0: this.PowerSource.Image = null; break;
                case 1: this.PowerSource.Image = TPMSupport.Properties.Resources.charge_source_usb; break;
                case 2: this.PowerSource.Image = TPMSupport.Properties.Resources.charge_source_ac;  break;
            }

            // Rows start at y 77, below the panel that ends at 68, and step 25 pixels.
            int y = 77;
            for( int i = 0; i < sensorCount; i++ )
            {
                g.DrawString((i + 1).ToString(), boldFont, Brushes.Black, 5, y);

                // The led frame is 2 minus LedColor, so LedColor 0 reads source y 24. The 16-pixel
                // error icon sits 2 pixels up and left so it stays centred on the 12-pixel LED
                // spot.
                if( !mSensorDataSource.SensorStatus[i].IsFailSelfCheck() )
                    g.DrawImage(led, new Rectangle(30, y + 3, 12, 12), 0, (12 * (2 - mSensorDataSource.SensorStatus[i].LedColor)), 12, 12, GraphicsUnit.Pixel);
                else
                    g.DrawImage(TPMSupport.Properties.Resources.sensor_led_error, new Rectangle(28, y + 1, 16, 16), 0, 0, 16, 16, GraphicsUnit.Pixel);

                g.DrawImage(signal, new Rectangle(50, y + 1, 26, 17), 0, (17 * mSensorDataSource.SensorStatus[i].SignalBar), 26, 17, GraphicsUnit.Pixel);

                // The type icon shows only for a non-negative SensorType while LedColor is 0. Type
                // 0xB uses typeImu, and other types take the 16-pixel column at 16 times the type.
                if( mSensorDataSource.SensorStatus[i].SensorType >= 0 && mSensorDataSource.SensorStatus[i].LedColor == 0 )
                {
                    if( mSensorDataSource.SensorStatus[i].SensorType == 0xB )
                        g.DrawImage(typeImu, new Rectangle(86, y + 1, 16, 16));
                    else
                        g.DrawImage(typesprite, new Rectangle(86, y + 1, 16, 16), (16 * mSensorDataSource.SensorStatus[i].SensorType), 0, 16, 16, GraphicsUnit.Pixel);
                }
                g.DrawImage(batt, new Rectangle(104, y+2, 44, 14), 0, (14 * mSensorDataSource.SensorStatus[i].BattBar), 44, 14, GraphicsUnit.Pixel);

                y += 25;
            }

            boldFont.Dispose();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // With the designer's 0.8 opacity and the Timer's default 100 ms interval, this takes
            // about 20 ticks, roughly two seconds.
            this.Opacity -= 0.04;
            if (Opacity <= 0.0)
                this.Close();
        }
    }
}
