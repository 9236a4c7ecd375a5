/*
 * Draws a one-line sensor label whose look follows DisplayState: grey text when off, otherwise
 * black text next to a 12-pixel LED. The sensor number is read from Tag as a string, whose
 * designer default is "0", so Tag must hold a string. Setting DisplayState repaints only when the
 * value changes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace TPMSupport
{
    // Defines a control showing sensor number and information.
    public partial class SensorConnectControl : UserControl
    {
        private int displayState = 0; // 0=inactive, 1=unconnected, 2=badfirmware, 3=connected

        /// <summary>
        /// Named values for DisplayState; any other value paints only the base background.
        /// </summary>
        public static class States
        {
            public const int Off = 0;
            public const int NoSensor = 1;
            public const int OutOfRange = 2;
            public const int Connected = 3;
        }

        public SensorConnectControl()
        {
            InitializeComponent();
        }

        public int DisplayState
        {
            get { return displayState; }
            set
            {
                // Comparing with the saved value skips Invalidate, and the repaint it queues, when
                // the same state is set again.
                int savedState = displayState;
                displayState = value;
                if (savedState != displayState)
                    this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            string sensor = (string)this.Tag;

            // Base painting runs first so the label and LED land on top of the background.
            base.OnPaint(e);

            // The led bitmap is a vertical strip of 12x12 frames, and the source y is the frame
            // number times 12. NoSensor uses frame 2, OutOfRange frame 1 and Connected frame 0,
            // each drawn at 4,4.
            if (displayState == States.Off)
            {
                //Draw inactive label
                g.DrawString("Sensor " + sensor, SystemFonts.MessageBoxFont, SystemBrushes.ControlDark, 20, 4);
            }
            else if (displayState == States.NoSensor)
            {
                //Draw unconnected sensor
                using (Bitmap led = TPMSupport.Properties.Resources.led)
                    g.DrawImage(led, new Rectangle(4, 4, 12, 12), 0, (2 * 12), 12, 12, GraphicsUnit.Pixel);
                g.DrawString("Sensor " + sensor, SystemFonts.MessageBoxFont, Brushes.Black, 20, 4);
            }
            else if (displayState == States.OutOfRange)
            {
                //Draw unconnected bad firmware
                using (Bitmap led = TPMSupport.Properties.Resources.led)
                    g.DrawImage(led, new Rectangle(4, 4, 12, 12), 0, (1 * 12), 12, 12, GraphicsUnit.Pixel);
                g.DrawString("Sensor " + sensor, SystemFonts.MessageBoxFont, Brushes.Black, 20, 4);
            }
            else if(displayState == States.Connected)
            {
                //Draw connected
                using (Bitmap led = TPMSupport.Properties.Resources.led)
                    g.DrawImage(led, new Rectangle(4, 4, 12, 12), 0, (0 * 12), 12, 12, GraphicsUnit.Pixel);
                g.DrawString("Sensor " + sensor, SystemFonts.MessageBoxFont, Brushes.Black, 20, 4);
            }  
           
        }
    }
}
