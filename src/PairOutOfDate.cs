/*
 * Shows a fixed modal notice that a paired sensor's firmware can't be used. The caller sets type,
 * fw and serial before showing it, and the Load handler turns them into the status line and an
 * info block. OK returns DialogResult.OK, and the link opens a web page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;


namespace TPMSupport
{
    public partial class PairOutOfDate : Form
    {
        public int     sn;
        public int     type;
        public ushort  fw;
        public uint    serial;

        private void Default_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes it and returns this
            // value.
            this.DialogResult = DialogResult.OK;
        }

        public PairOutOfDate()
        {
            InitializeComponent();
        }

        private void PairOutOfDate_Load(object sender, EventArgs e)
        {
            string str;
            // Type 14 gets its own message and hides the downgrade hint and link.
            if (type == 14)
            {
                str = "Avanti Sensors (T14) are not supported with the Trigno Personal Monitor";
                this.label1.Visible = false;
                this.linkLabel1.Visible = false;
            }
            else
            {
                str = "New firmware is not supported with the Trigno Personal Monitor";
            }

            this.Default.Text = "OK";
            this.Status.Text = str;

            string sensorType;
            // Types 0 to 25 map to one letter and higher ones to A plus a letter: 2 gives "C" and
            // 27 gives "AB".
            if (type < 26) 
                sensorType =((char)(type + 'A')).ToString();
            else             
                sensorType = "A" + ((char)(type + 'A' - 26)).ToString();


            this.pictureBox1.Image = TPMSupport.Properties.Resources.sensor_out_of_range;

            // From type 14 up, each firmware byte's decimal digits are reread as hex, so fw 0x0C0A
            // prints "12-10"; below 14 it prints true hex "0c-0a".
            if (type >= 14)
                str = string.Format("SID-{0:0000}\nFirmware {1:x2}-{2:x2}\nType {3}",
                             serial, Int16.Parse((fw >> 8).ToString(), System.Globalization.NumberStyles.HexNumber),
                             Int16.Parse((fw & 0xFF).ToString(), System.Globalization.NumberStyles.HexNumber), sensorType);
            else
                str = string.Format("SID-{0:0000}\nFirmware {1:x2}-{2:x2}\nType {3}",
                             serial, (fw >> 8), (fw & 0xFF), sensorType);

            this.Info.Text = str;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://data.vendor.example");
        }
    }
}
