/*
 * Draws a battery gauge from three layers: a 48x18 slice of a resource bitmap as the outline, a
 * green vertical gradient bar whose width follows the percentage, and the percentage text centred
 * on top. Setting Percent to a new value invalidates the control, which triggers the next OnPaint.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TPMSupport
{
    /// <summary>
    /// Represents TPM battery 'gauge'
    /// </summary>
    public partial class TPMBatteryControl : UserControl
    {
        Bitmap batt;
        int percent = 0;
        Font sfont = new Font("Arial", 9, FontStyle.Bold);
        public TPMBatteryControl()
        {
            InitializeComponent();
            batt = Properties.Resources.tpmbatt;
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            // Copies the 48x18 region that starts at y=72 of the resource bitmap onto the whole
            // control.
            g.DrawImage(batt, new Rectangle(0, 0, 48, 18), new Rectangle(0, 72, 48, 18), GraphicsUnit.Pixel);
            using (Brush back = new LinearGradientBrush(new Rectangle(0, 0, 48, 18), Utilities.Utilities.Lighten(Color.FromArgb(27, 171, 30), 0.3), Utilities.Utilities.Darken(Color.FromArgb(27, 171, 30),0.3),LinearGradientMode.Vertical))
            {
                // Integer arithmetic sets the bar width: 50 gives 21 pixels, 100 gives the full
                // 42-pixel interior, and anything under 3 gives 0.
                g.FillRectangle(back, 2, 2, percent * 42 / 100, 14);
            }
            using (Brush font = new SolidBrush(Utilities.Utilities.Darken(Color.FromArgb(27, 171, 30),0.6)))
            {
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    g.DrawString(percent.ToString() + "%", sfont, font, new Rectangle(0, 0, 48, 18), sf);
                }
            }

        }
        /// <summary>
        /// Gets or sets the battey percentage 0-100%
        /// </summary>
        public int Percent
        {
            get
            {
                return percent;
            }
            set
            {

                // Returning early on an unchanged value avoids a needless Invalidate and repaint.
                if (value == percent)
                    return;

                percent = value;
                Invalidate();
            }
        }


    }
}
