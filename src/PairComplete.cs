/*
 * Shows the result of pairing one sensor and, when a factory calibration was auto-detected, lets
 * the user keep it or type a factory code that replaces its gains and offsets. The caller fills
 * si, sn and factory before showing the form, since Load reads them to build the status text, type
 * letter and picture. A typed code is checked with two XOR checksums and a serial match, then
 * written into si, and either accepting path closes the form with OK.
 */
namespace TPMSupport
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public partial class PairComplete : System.Windows.Forms.Form
    {
        public bool oldBase = false;

        /// <summary>
        /// The paired sensor's details; the factory path overwrites its Gain and Offset entries and
        /// sets Factory.
        /// </summary>
        public SensorInfo si;

        public int sn;

        /// <summary>
        /// True shows both calibration choices; false hides the factory button and relabels the
        /// other one as OK.
        /// </summary>
        public bool factory;

        public PairComplete()
        {
            InitializeComponent();
        }

        private void FactoryCalibration_Click(object sender, EventArgs e)
        {
            FactoryInfoDlg d = new FactoryInfoDlg();
            if (d.ShowDialog() == DialogResult.OK)
            {
                byte xor = 0;
                string calibration = d.CalibrationString.Text;
                calibration = calibration.Replace(" ", "");
                calibration = calibration.Replace("\r", "");
                calibration = calibration.Replace("\n", "");

                // Two hex digits make one byte, so a trailing odd digit is dropped; fewer than
                // four digits give fewer than two bytes and are rejected.
                byte[] newCalibration = new byte[calibration.Length / 2];
                if(newCalibration.Length < 2)
                {
                    MessageBox.Show("You have entered and invalid code.", "Error!", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                }
                else
                {
                    // The code is two blocks, each followed by an XOR checksum byte; data keeps
                    // both blocks without their checksums, so it is two bytes shorter than the
                    // code.
                    byte[] data = new byte[newCalibration.Length - 2];
                    try
                    {
                        // A pair that is not hex makes byte.Parse throw, which lands in the catch
                        // below and shows the invalid-code message.
                        for (int i = 0; i < calibration.Length / 2; i++)
                            newCalibration[i] = byte.Parse(calibration.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);

                        int index;
                        // With 30 bytes the first block is bytes 0 to 13 with its checksum at 14;
                        // the second is 15 to 28, copied to data 14 to 27 and checked against byte
                        // 29, leaving 28 data bytes.
                        for (index = 0; index < newCalibration.Length / 2 - 1; index++)
                        {
                            xor = (byte)(xor ^ newCalibration[index]);
                            data[index] = newCalibration[index];
                        }
                        if (xor != newCalibration[index])
                            throw new Exception();
                        index++;
                        xor = 0;

                        // The second block starts after the first checksum, so each byte is stored
                        // one place earlier in data to close the gap.
                        for (; index < newCalibration.Length - 1; index++)
                        {
                            xor = (byte)(xor ^ newCalibration[index]);
                            data[index - 1] = newCalibration[index];
                        }
                        if (xor != newCalibration[index])
                            throw new Exception();

                        // Read little-endian: a 4-byte serial, then four pairs of float gain and
                        // Int16 offset, 28 bytes in all. A shorter code is reported as invalid
                        // before any gain or offset is changed.
                        MemoryStream ms = new MemoryStream(data);
                        BinaryReader br = new BinaryReader(ms);
                        // A code with fewer than four data bytes makes this read throw and is
                        // reported as invalid.
                        uint serial = br.ReadUInt32();
                        if (serial != si.Serial)
                        {
                            MessageBox.Show("The serial number for this factory code does not match the sensor you have paired.", "Error!", 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // This path disposes the dialog itself because it returns before the
                            // shared Dispose at the end.
                            d.Dispose();
                            return;
                        }
                        if (data.Length < 28)
                            throw new Exception();

                        for (int i = 0; i < TPM.EMG_PER_SENSOR; i++)
                        {
                            si.Gain[i] = br.ReadSingle();
                            si.Offset[i] = br.ReadInt16();
                        }
                        si.Factory = true;
                        DialogResult = DialogResult.OK;
                    }
                    catch
                    {
                        MessageBox.Show("You have entered and invalid code.", "Error!", MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
                    }
                }
            }
            // Reached after an accepted code, a rejected code, a caught exception or a cancelled
            // dialog.
            d.Dispose();
        }

        private void Default_Click(object sender, EventArgs e)
        {
            // Keeps si unchanged and closes with OK.
            DialogResult = DialogResult.OK;
        }

        private void PairComplete_Load(object sender, EventArgs e)
        {
            string status;
            if (factory)
            {
                status = string.Format("Sensor {0} Paired. Calibration auto-detected.", sn);                
            }
            else
            {
                status = string.Format("Sensor {0} Paired.", sn);
                Default.Text = "OK";
                FactoryCalibration.Hide();
            }
            Status.Text = status;

            string sensorType;
            // Types 0 to 25 map to one letter, so 3 gives D; from 26 on a leading A is added, so
            // 27 gives AB.
            if (si.Type < 26)
            {
                sensorType = ((char)('A' + si.Type)).ToString();
            }
            else 
            {
                sensorType = "A" + ((char)('A' + (si.Type - 26))).ToString();
            }

            // Serial is padded to four digits and firmware is split into high and low bytes in
            // hex, so 42 and 0x0123 give SID-0042 and Firmware 01-23.
            status = string.Format("SID-{0:0000}\nFirmware {1:x2}-{2:x2}\nType {3}", si.Serial, si.Firmware >> 8, si.Firmware & 0xff,
                sensorType);

            Info.Text = status;
            // Types 0 to 13 get their own picture; any other type keeps the image set in
            // InitializeComponent.
            switch (si.Type)
            {
                case 0:
                    pictureBox1.Image = Properties.Resources.SensorTypeA;
                    break;
                case 1:
                    pictureBox1.Image = Properties.Resources.SensorTypeB;
                    break;
                case 2:
                    pictureBox1.Image = Properties.Resources.SensorTypeC;
                    break;
                case 3:
                    pictureBox1.Image = Properties.Resources.SensorTypeD;
                    break;
                case 4:
                    pictureBox1.Image = Properties.Resources.SensorTypeE;
                    break;
                case 5:
                    pictureBox1.Image = Properties.Resources.SensorTypeF;
                    break;
                case 6:
                    pictureBox1.Image = Properties.Resources.SensorTypeG;
                    break;
                case 7:
                    pictureBox1.Image = Properties.Resources.SensorTypeH;
                    break;
                case 8:
                    pictureBox1.Image = Properties.Resources.SensorTypeI;
                    break;
                case 9:
                    pictureBox1.Image = Properties.Resources.SensorTypeJ;
                    break;
                case 10:
                    pictureBox1.Image = Properties.Resources.SensorTypeK;
                    break;
                case 11:
                    pictureBox1.Image = Properties.Resources.SensorTypeL;
                    break;
                case 12:
                    pictureBox1.Image = Properties.Resources.SensorTypeM;
                    break;
                case 13:
                    pictureBox1.Image = Properties.Resources.SensorTypeN;
                    break;
            }
        }
    }
}
