/*
 * Shows a live status panel for sixteen sensor inputs and for the monitor's own batteries and
 * power source, and runs the workflow that pairs a sensor to an input. A one-second timer calls
 * the tick handler, which asks the tpm object for each input's status and turns the signal,
 * battery voltage, pairing and self-test data into LED colours, bar levels and tooltips on the
 * matching tile. PairSensor stops monitor mode, runs the pairing dialogs, moves or creates the
 * slot's SensorInfo, writes it to flash and restarts monitor mode. The public tpm field is
 * dereferenced by the tick handler, PairSensor and the Sensors Off button, so it must be assigned
 * before Start is called or pairing begins.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TPMSupport.Properties;

namespace TPMSupport
{
    public class StatusControl : UserControl
    {
        /// <summary>
        /// Assigned from outside this class; nothing here sets it, and the tick handler throws if
        /// the timer runs while it is null.
        /// </summary>
        public TPM tpm;					// TPM object associated with this control

        /// <summary>
        /// Fixes how many tiles the tick handler walks; it must equal the sixteen designer tiles
        /// copied into the array in the constructor.
        /// </summary>
        private const int nSensors = 16;
        /// <summary>
        /// Zero-based: index i holds the tile for input i + 1, so index 0 is s1.
        /// </summary>
        SensorStatus[] sensor;

        /// <summary>
        /// Returns the control's own array, so callers that change its elements change what the
        /// tick handler updates.
        /// </summary>
        public SensorStatus[] SensorStatus
        {
            get { return sensor; }
        }

        /// <summary>
        /// timer1 is created with this container, so disposing it in Dispose also disposes the
        /// timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public StatusControl()
        {
            InitializeComponent();

            // This must come after InitializeComponent, because s1 to s16 are still null before
            // the designer code creates them.
            sensor = new SensorStatus[nSensors];

            // populate the array of sensor status controls
            sensor[0] = s1;
            sensor[1] = s2;
            sensor[2] = s3;
            sensor[3] = s4;
            sensor[4] = s5;
            sensor[5] = s6;
            sensor[6] = s7;
            sensor[7] = s8;
            sensor[8] = s9;
            sensor[9] = s10;
            sensor[10] = s11;
            sensor[11] = s12;
            sensor[12] = s13;
            sensor[13] = s14;
            sensor[14] = s15;
            sensor[15] = s16;
        }

        /// <summary>
        /// Exposes the designer timer so a caller can change its Interval, which is 1000 ms as set
        /// in InitializeComponent.
        /// </summary>
        public System.Windows.Forms.Timer RefreshTimer
        {
            get { return timer1; }
        }

        public void Start()
        {
            timer1.Start();
        }

        public void Stop()
        {
            timer1.Stop();
        }

        /// <summary>
        /// Runs on the UI thread once per timer interval and redraws every tile plus the battery
        /// and power indicators from fresh tpm queries.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // In DataLogger simulated tpm we don't want to overwrite the data stored there
            if (this.tpm.UsingDataloggerData)
                return;

            Sensor s;
            float signal, batterylevel;
            bool testpassed;

            // Get the status of all 16 inputs
            for (int i = 0; i < nSensors; i++)
            {
                // Each pass reads one input's latest status; the values are copied into locals and
                // then mapped onto tile i.
                tpm.GetStatus(i, out s);

                signal = s.signal.Value;
                batterylevel = s.batteryVoltage;
                testpassed = s.selfTestPassed;

                // When set, the regular update further down is skipped for this input, so the
                // pairing warning stays on the tile.
                bool matching = false;

                SensorInfo pairedSensor = tpm.GetSensorInfo(i);
                // The warning is shown only when the slot has no stored pairing or its stored
                // serial differs from the id the TPM reports, and the signal is above 70. Example:
                // signal 85, stored serial 1234, reported id 1250 gives LED 2, both bars at 4 and
                // a tooltip that names both sensors. With the same mismatch at signal 60, the
                // regular branch runs instead.
                if (pairedSensor == null || pairedSensor.Serial != tpm.GetSensorId(i))
                {
                    if (signal > 70)
                    {
                        matching = true;
                        sensor[i].LedColor = 2;
                        sensor[i].SignalBar = 4;
                        sensor[i].BattBar = 4;
                        // Firmware is shown as high byte, then low byte, in two-digit hex;
                        // sensorFw 0x0302 gives "firmware 03-02".
                        sensor[i].SetToolTip("Current sensor does not match last paired sensor.  Re-pair the sensor."
                        + Environment.NewLine + "Current sensor: " + String.Format("SID-{0:0000}", s.sensorID) + String.Format(" firmware {0:x2}-{1:x2}", s.sensorFw >> 8, s.sensorFw & 0xff)
                        + Environment.NewLine + "Last paired sensor: " + (pairedSensor == null ? "none" : String.Format("SID-{0:0000}", pairedSensor.Serial) + String.Format(" firmware {0:x2}-{1:x2}", pairedSensor.Firmware >> 8, pairedSensor.Firmware & 0xff)));
                    }
                }

                if (!matching)
                {
                    // A higher signal value selects a lower bar index. Example: 97 gives 0, 92
                    // gives 1, 85 gives 2, 75 gives 3, and exactly 70 gives 4 because every test
                    // is a strict greater-than.
                    if (signal > 95)
                        sensor[i].SignalBar = 0;
                    else if (signal > 90)
                        sensor[i].SignalBar = 1;
                    else if (signal > 80)
                        sensor[i].SignalBar = 2;
                    else if (signal > 70)
                        sensor[i].SignalBar = 3;
                    else
                        sensor[i].SignalBar = 4;

                    // LED 1 goes with bar 4 (signal at most 70), and LED 0 with any higher signal.
                    if (signal <= 70)
                        sensor[i].LedColor = 1;
                    else
                        sensor[i].LedColor = 0;

                    // Voltage thresholds also use strict greater-than. Example: 3.8 V fails 4.05
                    // and 3.9 but passes 3.75, so BattBar is 2; exactly 3.6 V gives 4.
                    if (batterylevel > 4.05)
                        sensor[i].BattBar = 0;
                    else if (batterylevel > 3.9)
                        sensor[i].BattBar = 1;
                    else if (batterylevel > 3.75)
                        sensor[i].BattBar = 2;
                    else if (batterylevel > 3.6)
                        sensor[i].BattBar = 3;
                    else
                        sensor[i].BattBar = 4;
                   
                    sensor[i].SensorType = tpm.GetSensorType(i);

                    // A zero in either the id or the firmware is treated as an empty input.
                    if (s.sensorID == 0 || s.sensorFw == 0)
                        sensor[i].SetToolTip("No sensor");
                    else
                        sensor[i].SetToolTip("Current sensor: " + String.Format("SID-{0:0000}", s.sensorID) + String.Format(" firmware {0:x2}-{1:x2}", s.sensorFw >> 8, s.sensorFw & 0xff));
                
                    sensor[i].SetSelfCheckPassed(testpassed);
                }

                // This query sits inside the per-input loop, so the monitor data is fetched again
                // on each of the sixteen passes and written to the same controls.
                byte internalBatteryPercent, externalBatteryPercent, chargingState, powerSource;
                tpm.GetTPMData(out internalBatteryPercent, out externalBatteryPercent, out chargingState, out powerSource);
                InternalBattery.Percent = internalBatteryPercent;
                ExternalBattery.Percent = externalBatteryPercent;

                // Both the level control and its icon are hidden when the reported percentage is
                // 0, and shown for any other value.
                if (ExternalBattery.Percent == 0)
                {
                    ExternalBattery.Visible = false;
                    pictureBoxExternalBattery.Visible = false;
                }
                else
                {
                    ExternalBattery.Visible = true;
                    pictureBoxExternalBattery.Visible = true;
                }

                // Values outside 0 to 3 match no case and leave the previous image in place; the
                // power source switch below does the same for values outside 0 to 2.
                switch (chargingState)
                {
                    case 0:
                        ChargingState.Image = null;
                        break;
                    case 1:
                        ChargingState.Image = Resources.ok;
                        break;
                    case 2:
                        ChargingState.Image = Resources.charge_fast;
                        break;
                    case 3:
                        ChargingState.Image = Resources.charge;
                        break;
                }

                switch (powerSource)
                {
                    case 0:
                        PowerSource.Image = null;
                        break;
                    case 1:
                        PowerSource.Image = Resources.charge_source_usb;
                        break;
                    case 2:
                        PowerSource.Image = Resources.charge_source_ac;
                        break;
                }

                // Sensors Off is clickable only while the TPM reports monitor mode.
                if (tpm.InMonitorMode())
                {
                    SensorsOff.Enabled = true;
                }
                else
                {
                    SensorsOff.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Compares two dot delimited versions to see which is greater
        /// </summary>
        /// <param name="strA"></param>
        /// <param name="strB"></param>
        /// <returns>
        ///     -1    if      strA < strB
        ///     0     if      A == B
        ///     1     if      strA > strB
        /// </returns>
        public static int CompareVersions(String strA, String strB)
        {
            // Parts may be split by dots or commas; RemoveEmptyEntries drops empty pieces, so
            // "3..8" reads as 3.8 and an empty string reads as 0.0.0.
            char[] delimiters = new char[] { '.', ',' };
            string[] parsedVersionStrA = strA.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            string[] parsedVersionStrB = strB.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            int[] parsedIntsA = new int[3];
            int[] parsedIntsB = new int[3];

            for (int i = 0; i < 3; i++)
            {
                parsedIntsA[i] = (i + 1 > parsedVersionStrA.Length) ? 0 : Convert.ToInt32(parsedVersionStrA[i]);
                parsedIntsB[i] = (i + 1 > parsedVersionStrB.Length) ? 0 : Convert.ToInt32(parsedVersionStrB[i]);
            }

            return RecursiveCompareArrays(parsedIntsA, parsedIntsB, 0);
        }

        /// <summary>
        /// Main driver for the comparasion of two version, parsed into int arrays
        /// </summary>
        /// <param name="versionA"></param>
        /// <param name="versionB"></param>
        /// <param name="idx"></param>
        /// <returns></returns>
        private static int RecursiveCompareArrays(int[] versionA, int[] versionB, int idx)
        {
            // Returns at the first index where the arrays differ, so earlier parts outweigh later
            // ones. It returns 0 only after the last index also compares equal. Both arrays must
            // be at least as long as versionA.
            if (versionA[idx] < versionB[idx])
                return -1;
            else if (versionA[idx] > versionB[idx])
                return 1;


            if (idx == versionA.Length - 1)
                return 0;
            else
                return RecursiveCompareArrays(versionA, versionB, idx + 1);
        }

        /// <summary>
        /// Pairs the sensor that the user brings up to input n (1 based).
        /// </summary>
        public void PairSensor(int n)
        {
            // Make sure the TPM is connected if we're trying to pair.
            if (tpm.IsConnected() == false)
            {
                // Nothing is changed on the device on this path; pairing is refused outright.
                MessageBox.Show("Can't pair while Trigno Personal Monitor is not connected!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                SensorInfo sensorInfo;
                SensorInfo recentlyPairedSensor = null;
                SmartCache smartCache = new SmartCache();

                // Pairing is allowed only from monitor mode. Once monitor mode is stopped below,
                // every return path that follows restarts it.
                if (!tpm.InMonitorMode())
                {
                    MessageBox.Show("Can't pair while acquiring data!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                tpm.StopMonitorMode();
                PairingWait pairingForm = new PairingWait();
                // The dialog takes the zero-based input number, so input 1 is sent as 0.
                pairingForm.sensorNumber = (byte)(n - 1);
                pairingForm.tpm = tpm;

                pairingForm.ShowDialog();

                if (pairingForm.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    tpm.StartMonitorMode();
                    return;
                }

                // rip out the version so that we can pull out the leading zeros
                String firmwareVersion;
                // For type 14 and above, each firmware byte's decimal text is read back as hex, so
                // its decimal digits survive the x2 format: fw 0x0C09 gives "12" and "09", which
                // makes "1209". Lower types format the raw bytes, so 0x3010 gives "3010".
                if (pairingForm.sensorType >= 14)
                    firmwareVersion = String.Format("{0:x2}{1:x2}", (short.Parse((pairingForm.fw >> 8).ToString(), System.Globalization.NumberStyles.HexNumber)), short.Parse((pairingForm.fw & 0xff).ToString(), System.Globalization.NumberStyles.HexNumber));
                else
                    firmwareVersion = String.Format("{0:x2}{1:x2}", pairingForm.fw >> 8, pairingForm.fw & 0xff);

                // The string has no dots, so CompareVersions treats it as one number. Example:
                // "3010" is 3010, which is more than 3008, so a type 5 sensor is sent to
                // PairOutOfDate. Type 11 uses a 2508 limit, and type 14 always takes the third
                // branch. None of these branches changes sensorInfo.
                if (CompareVersions(firmwareVersion, "3008") > 0
                    && pairingForm.sensorType < 14
                    && pairingForm.sensorType != 11)
                {
                    PairOutOfDate pairForm = new PairOutOfDate();
                    pairForm.sn = n;
                    pairForm.fw = pairingForm.fw;
                    pairForm.serial = pairingForm.id;
                    pairForm.type = pairingForm.sensorType;
                    pairForm.ShowDialog();

                    // Put monitor mode back on (losing all the settings) so we dont have an invalid sensor in the 1st slot
                    tpm.StartMonitorMode();
                    return;
                }
                else if (CompareVersions(firmwareVersion, "2508") > 0 && pairingForm.sensorType == 11)
                {
                    PairOutOfDate pairForm = new PairOutOfDate();
                    pairForm.sn = n;
                    pairForm.fw = pairingForm.fw;
                    pairForm.serial = pairingForm.id;
                    pairForm.type = pairingForm.sensorType;
                    pairForm.ShowDialog();
                
                    // Put monitor mode back on (losing all the settings) so we dont have an invalid sensor in the 1st slot
                    tpm.StartMonitorMode();
                    return;
                }
                else if (pairingForm.sensorType == 14)
                {
                    PairOutOfDate pairForm = new PairOutOfDate();
                    pairForm.sn = n;
                    pairForm.fw = pairingForm.fw;
                    pairForm.serial = pairingForm.id;
                    pairForm.type = pairingForm.sensorType;
                    pairForm.ShowDialog();
                
                    // Put monitor mode back on (losing all the settings) so we dont have an invalid sensor in the 1st slot
                    tpm.StartMonitorMode();
                    return;
                }

                // trays are not paired to a sensor input
                if (pairingForm.sensorType != 31)
                {
                    // Any slot that already holds this serial is cleared and written to flash, so
                    // a serial ends up in only one slot. The last matching record is kept so it
                    // can move to the new input.
                    for (int i = 0; i < tpm.sensorInfo.Length; i++)
                        if (tpm.sensorInfo[i].Serial == pairingForm.id)
                        {
                            recentlyPairedSensor = tpm.sensorInfo[i];
                            tpm.sensorInfo[i] = new SensorInfo();
                            tpm.WriteFlashSensorData(i);
                        }

                    // When no slot held the serial, the record is looked up in the local cache by
                    // id.
                    if (recentlyPairedSensor == null)
                        recentlyPairedSensor = smartCache.Find(pairingForm.id);

                    if (recentlyPairedSensor != null)
                        tpm.sensorInfo[n - 1] = recentlyPairedSensor;

                    // When no earlier record was found, the type and serial of whatever the TPM
                    // returns for the slot are overwritten with the dialog's values.
                    sensorInfo = tpm.GetSensorInfo(n - 1);

                    if (recentlyPairedSensor == null)
                    {
                        sensorInfo.Type = pairingForm.sensorType;
                        sensorInfo.Serial = pairingForm.id;
                    }

                    // Firmware and type always come from the dialog, even for a record carried
                    // over from another slot or from the cache.
                    sensorInfo.Firmware = pairingForm.fw;
                    sensorInfo.Type = pairingForm.sensorType;

                    PairComplete pair = new PairComplete();
                    pair.si = sensorInfo;
                    pair.sn = n;
                    pair.factory = sensorInfo.Factory;
                    pair.ShowDialog();

                    // Factory is read after PairComplete closes. Factory records are stored in the
                    // cache and saved before gains and offsets are sent. Other records get a gain
                    // of 1 and an offset of 0 on each of the EMG_PER_SENSOR channels.
                    if (sensorInfo.Factory)
                    {
                        smartCache.Add(sensorInfo, true);
                        smartCache.SaveTable();
                        tpm.sensorInfo[n - 1] = sensorInfo;
                        tpm.UpdateGainAndOffset(n - 1, sensorInfo);
                    }
                    else   // use defaults
                    {
                        for (int i = 0; i < TPM.EMG_PER_SENSOR; i++)
                        {
                            sensorInfo.Gain[i] = 1.0f;
                            sensorInfo.Offset[i] = 0;
                        }
                        tpm.sensorInfo[n - 1] = sensorInfo;
                        tpm.UpdateGainAndOffset(n - 1, sensorInfo);
                    }

                    // store pairing info in flash (in case we remove TPM control, so we can get it back when we're plugged in).
                    tpm.WriteFlashSensorData(n - 1);
                }

                // Restore the TPM to continue reading data
                tpm.StartMonitorMode();
            }
        }

    
        /// <summary>
        /// Wired to the Sensors Off button, which the tick handler enables only in monitor mode.
        /// </summary>
        public void SensorsOff_Click(object sender, EventArgs e)
        {
            tpm.AllSensorsOff();
        }

        /// <summary>
        /// The rectangle is pulled in by 1 pixel so that the 2-pixel pen, which straddles the edge,
        /// is not clipped at the panel border.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = panel1.ClientRectangle;
            rect.Inflate(-1, -1);
            using (Pen pen = new Pen(Brushes.Black, 2.0f))
            {

                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        #region Designer generated code
        /// <summary>
        /// Disposes the container first, which disposes the timer so no tick reaches a disposed
        /// control, then lets the base class release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tiles in a 4 by 4 grid starting at (6, 91), with 113 pixels between columns
        /// and 85 between rows. Each tile starts with LedColor 1, both bars at 4 and SensorType -1
        /// until the first tick updates it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusControl));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panelBaseDivider = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ExternalBattery = new TPMSupport.TPMBatteryControl();
            this.InternalBattery = new TPMSupport.TPMBatteryControl();
            this.pictureBoxExternalBattery = new System.Windows.Forms.PictureBox();
            this.pictureBoxInternalBattery = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.PowerSource = new System.Windows.Forms.PictureBox();
            this.ChargingState = new System.Windows.Forms.PictureBox();
            this.SensorsOff = new System.Windows.Forms.Button();
            this.s16 = new TPMSupport.SensorStatus();
            this.s15 = new TPMSupport.SensorStatus();
            this.s14 = new TPMSupport.SensorStatus();
            this.s13 = new TPMSupport.SensorStatus();
            this.s12 = new TPMSupport.SensorStatus();
            this.s11 = new TPMSupport.SensorStatus();
            this.s10 = new TPMSupport.SensorStatus();
            this.s9 = new TPMSupport.SensorStatus();
            this.s8 = new TPMSupport.SensorStatus();
            this.s7 = new TPMSupport.SensorStatus();
            this.s6 = new TPMSupport.SensorStatus();
            this.s5 = new TPMSupport.SensorStatus();
            this.s4 = new TPMSupport.SensorStatus();
            this.s3 = new TPMSupport.SensorStatus();
            this.s2 = new TPMSupport.SensorStatus();
            this.s1 = new TPMSupport.SensorStatus();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExternalBattery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInternalBattery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PowerSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChargingState)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panelBaseDivider
            // 
            this.panelBaseDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelBaseDivider.BackColor = System.Drawing.Color.Black;
            this.panelBaseDivider.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBaseDivider.Location = new System.Drawing.Point(453, 56);
            this.panelBaseDivider.Name = "panelBaseDivider";
            this.panelBaseDivider.Size = new System.Drawing.Size(3, 456);
            this.panelBaseDivider.TabIndex = 18;
            this.panelBaseDivider.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.pictureBoxExternalBattery);
            this.panel1.Controls.Add(this.pictureBoxInternalBattery);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.PowerSource);
            this.panel1.Controls.Add(this.ChargingState);
            this.panel1.Controls.Add(this.ExternalBattery);
            this.panel1.Controls.Add(this.InternalBattery);
            this.panel1.Location = new System.Drawing.Point(6, 45);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(443, 40);
            this.panel1.TabIndex = 20;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // ExternalBattery
            // 
            this.ExternalBattery.Location = new System.Drawing.Point(235, 11);
            this.ExternalBattery.Name = "ExternalBattery";
            this.ExternalBattery.Percent = ((byte)(0));
            this.ExternalBattery.Size = new System.Drawing.Size(48, 18);
            this.ExternalBattery.TabIndex = 1;
            // 
            // InternalBattery
            // 
            this.InternalBattery.Location = new System.Drawing.Point(77, 11);
            this.InternalBattery.Name = "InternalBattery";
            this.InternalBattery.Percent = ((byte)(0));
            this.InternalBattery.Size = new System.Drawing.Size(48, 18);
            this.InternalBattery.TabIndex = 0;
            // 
            // pictureBoxExternalBattery
            // 
            this.pictureBoxExternalBattery.Image = global::TPMSupport.Properties.Resources.battery_ex;
            this.pictureBoxExternalBattery.Location = new System.Drawing.Point(198, 3);
            this.pictureBoxExternalBattery.Name = "pictureBoxExternalBattery";
            this.pictureBoxExternalBattery.Size = new System.Drawing.Size(31, 34);
            this.pictureBoxExternalBattery.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxExternalBattery.TabIndex = 6;
            this.pictureBoxExternalBattery.TabStop = false;
            // 
            // pictureBoxInternalBattery
            // 
            this.pictureBoxInternalBattery.Image = global::TPMSupport.Properties.Resources.battery;
            this.pictureBoxInternalBattery.Location = new System.Drawing.Point(40, 3);
            this.pictureBoxInternalBattery.Name = "pictureBoxInternalBattery";
            this.pictureBoxInternalBattery.Size = new System.Drawing.Size(31, 34);
            this.pictureBoxInternalBattery.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxInternalBattery.TabIndex = 5;
            this.pictureBoxInternalBattery.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::TPMSupport.Properties.Resources.tpm_mainunit;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(31, 34);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // PowerSource
            // 
            this.PowerSource.Image = global::TPMSupport.Properties.Resources.charge_source_usb;
            this.PowerSource.Location = new System.Drawing.Point(149, 7);
            this.PowerSource.Name = "PowerSource";
            this.PowerSource.Size = new System.Drawing.Size(15, 25);
            this.PowerSource.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PowerSource.TabIndex = 3;
            this.PowerSource.TabStop = false;
            // 
            // ChargingState
            // 
            this.ChargingState.Image = global::TPMSupport.Properties.Resources.charge;
            this.ChargingState.Location = new System.Drawing.Point(131, 11);
            this.ChargingState.Name = "ChargingState";
            this.ChargingState.Size = new System.Drawing.Size(18, 18);
            this.ChargingState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ChargingState.TabIndex = 2;
            this.ChargingState.TabStop = false;
            // 
            // SensorsOff
            // 
            this.SensorsOff.Image = global::TPMSupport.Properties.Resources.turnoff;
            this.SensorsOff.Location = new System.Drawing.Point(342, 3);
            this.SensorsOff.Name = "SensorsOff";
            this.SensorsOff.Size = new System.Drawing.Size(107, 36);
            this.SensorsOff.TabIndex = 17;
            this.SensorsOff.Text = "Sensors Off";
            this.SensorsOff.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SensorsOff.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.SensorsOff.UseVisualStyleBackColor = true;
            this.SensorsOff.Click += new System.EventHandler(this.SensorsOff_Click);
            // 
            // s16
            // 
            this.s16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s16.BackgroundImage")));
            this.s16.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s16.BattBar = 4;
            this.s16.LedColor = 1;
            this.s16.Location = new System.Drawing.Point(345, 346);
            this.s16.Name = "s16";
            this.s16.SensorNumber = 16;
            this.s16.SensorType = -1;
            this.s16.SignalBar = 4;
            this.s16.Size = new System.Drawing.Size(107, 79);
            this.s16.TabIndex = 15;
            // 
            // s15
            // 
            this.s15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s15.BackgroundImage")));
            this.s15.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s15.BattBar = 4;
            this.s15.LedColor = 1;
            this.s15.Location = new System.Drawing.Point(232, 346);
            this.s15.Name = "s15";
            this.s15.SensorNumber = 15;
            this.s15.SensorType = -1;
            this.s15.SignalBar = 4;
            this.s15.Size = new System.Drawing.Size(107, 79);
            this.s15.TabIndex = 14;
            // 
            // s14
            // 
            this.s14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s14.BackgroundImage")));
            this.s14.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s14.BattBar = 4;
            this.s14.LedColor = 1;
            this.s14.Location = new System.Drawing.Point(119, 346);
            this.s14.Name = "s14";
            this.s14.SensorNumber = 14;
            this.s14.SensorType = -1;
            this.s14.SignalBar = 4;
            this.s14.Size = new System.Drawing.Size(107, 79);
            this.s14.TabIndex = 13;
            // 
            // s13
            // 
            this.s13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s13.BackgroundImage")));
            this.s13.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s13.BattBar = 4;
            this.s13.LedColor = 1;
            this.s13.Location = new System.Drawing.Point(6, 346);
            this.s13.Name = "s13";
            this.s13.SensorNumber = 13;
            this.s13.SensorType = -1;
            this.s13.SignalBar = 4;
            this.s13.Size = new System.Drawing.Size(107, 79);
            this.s13.TabIndex = 12;
            // 
            // s12
            // 
            this.s12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s12.BackgroundImage")));
            this.s12.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s12.BattBar = 4;
            this.s12.LedColor = 1;
            this.s12.Location = new System.Drawing.Point(345, 261);
            this.s12.Name = "s12";
            this.s12.SensorNumber = 12;
            this.s12.SensorType = -1;
            this.s12.SignalBar = 4;
            this.s12.Size = new System.Drawing.Size(107, 79);
            this.s12.TabIndex = 11;
            // 
            // s11
            // 
            this.s11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s11.BackgroundImage")));
            this.s11.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s11.BattBar = 4;
            this.s11.LedColor = 1;
            this.s11.Location = new System.Drawing.Point(232, 261);
            this.s11.Name = "s11";
            this.s11.SensorNumber = 11;
            this.s11.SensorType = -1;
            this.s11.SignalBar = 4;
            this.s11.Size = new System.Drawing.Size(107, 79);
            this.s11.TabIndex = 10;
            // 
            // s10
            // 
            this.s10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s10.BackgroundImage")));
            this.s10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s10.BattBar = 4;
            this.s10.LedColor = 1;
            this.s10.Location = new System.Drawing.Point(119, 261);
            this.s10.Name = "s10";
            this.s10.SensorNumber = 10;
            this.s10.SensorType = -1;
            this.s10.SignalBar = 4;
            this.s10.Size = new System.Drawing.Size(107, 79);
            this.s10.TabIndex = 9;
            // 
            // s9
            // 
            this.s9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s9.BackgroundImage")));
            this.s9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s9.BattBar = 4;
            this.s9.LedColor = 1;
            this.s9.Location = new System.Drawing.Point(6, 261);
            this.s9.Name = "s9";
            this.s9.SensorNumber = 9;
            this.s9.SensorType = -1;
            this.s9.SignalBar = 4;
            this.s9.Size = new System.Drawing.Size(107, 79);
            this.s9.TabIndex = 8;
            // 
            // s8
            // 
            this.s8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s8.BackgroundImage")));
            this.s8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s8.BattBar = 4;
            this.s8.LedColor = 1;
            this.s8.Location = new System.Drawing.Point(345, 176);
            this.s8.Name = "s8";
            this.s8.SensorNumber = 8;
            this.s8.SensorType = -1;
            this.s8.SignalBar = 4;
            this.s8.Size = new System.Drawing.Size(107, 79);
            this.s8.TabIndex = 7;
            // 
            // s7
            // 
            this.s7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s7.BackgroundImage")));
            this.s7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s7.BattBar = 4;
            this.s7.LedColor = 1;
            this.s7.Location = new System.Drawing.Point(232, 176);
            this.s7.Name = "s7";
            this.s7.SensorNumber = 7;
            this.s7.SensorType = -1;
            this.s7.SignalBar = 4;
            this.s7.Size = new System.Drawing.Size(107, 79);
            this.s7.TabIndex = 6;
            // 
            // s6
            // 
            this.s6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s6.BackgroundImage")));
            this.s6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s6.BattBar = 4;
            this.s6.LedColor = 1;
            this.s6.Location = new System.Drawing.Point(119, 176);
            this.s6.Name = "s6";
            this.s6.SensorNumber = 6;
            this.s6.SensorType = -1;
            this.s6.SignalBar = 4;
            this.s6.Size = new System.Drawing.Size(107, 79);
            this.s6.TabIndex = 5;
            // 
            // s5
            // 
            this.s5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s5.BackgroundImage")));
            this.s5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s5.BattBar = 4;
            this.s5.LedColor = 1;
            this.s5.Location = new System.Drawing.Point(6, 176);
            this.s5.Name = "s5";
            this.s5.SensorNumber = 5;
            this.s5.SensorType = -1;
            this.s5.SignalBar = 4;
            this.s5.Size = new System.Drawing.Size(107, 79);
            this.s5.TabIndex = 4;
            // 
            // s4
            // 
            this.s4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s4.BackgroundImage")));
            this.s4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s4.BattBar = 4;
            this.s4.LedColor = 1;
            this.s4.Location = new System.Drawing.Point(345, 91);
            this.s4.Name = "s4";
            this.s4.SensorNumber = 4;
            this.s4.SensorType = -1;
            this.s4.SignalBar = 4;
            this.s4.Size = new System.Drawing.Size(107, 79);
            this.s4.TabIndex = 3;
            // 
            // s3
            // 
            this.s3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s3.BackgroundImage")));
            this.s3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s3.BattBar = 4;
            this.s3.LedColor = 1;
            this.s3.Location = new System.Drawing.Point(232, 91);
            this.s3.Name = "s3";
            this.s3.SensorNumber = 3;
            this.s3.SensorType = -1;
            this.s3.SignalBar = 4;
            this.s3.Size = new System.Drawing.Size(107, 79);
            this.s3.TabIndex = 2;
            // 
            // s2
            // 
            this.s2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s2.BackgroundImage")));
            this.s2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s2.BattBar = 4;
            this.s2.LedColor = 1;
            this.s2.Location = new System.Drawing.Point(119, 91);
            this.s2.Name = "s2";
            this.s2.SensorNumber = 2;
            this.s2.SensorType = -1;
            this.s2.SignalBar = 4;
            this.s2.Size = new System.Drawing.Size(107, 79);
            this.s2.TabIndex = 1;
            // 
            // s1
            // 
            this.s1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("s1.BackgroundImage")));
            this.s1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.s1.BattBar = 4;
            this.s1.LedColor = 1;
            this.s1.Location = new System.Drawing.Point(6, 91);
            this.s1.Name = "s1";
            this.s1.SensorNumber = 1;
            this.s1.SensorType = -1;
            this.s1.SignalBar = 4;
            this.s1.Size = new System.Drawing.Size(107, 79);
            this.s1.TabIndex = 0;
            // 
            // StatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelBaseDivider);
            this.Controls.Add(this.SensorsOff);
            this.Controls.Add(this.s16);
            this.Controls.Add(this.s15);
            this.Controls.Add(this.s14);
            this.Controls.Add(this.s13);
            this.Controls.Add(this.s12);
            this.Controls.Add(this.s11);
            this.Controls.Add(this.s10);
            this.Controls.Add(this.s9);
            this.Controls.Add(this.s8);
            this.Controls.Add(this.s7);
            this.Controls.Add(this.s6);
            this.Controls.Add(this.s5);
            this.Controls.Add(this.s4);
            this.Controls.Add(this.s3);
            this.Controls.Add(this.s2);
            this.Controls.Add(this.s1);
            this.Name = "StatusControl";
            this.Size = new System.Drawing.Size(453, 515);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExternalBattery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInternalBattery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PowerSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChargingState)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Its Tick event is wired to timer1_Tick; Start and Stop on this control start and stop
        /// it.
        /// </summary>
        private Timer timer1;
        /// <summary>
        /// Tiles s1 to s16 are reached through the sensor array built in the constructor, with s1
        /// at index 0.
        /// </summary>
        private SensorStatus s1;
        private SensorStatus s2;
        private SensorStatus s3;
        private SensorStatus s4;
        private SensorStatus s5;
        private SensorStatus s6;
        private SensorStatus s7;
        private SensorStatus s8;
        private SensorStatus s9;
        private SensorStatus s10;
        private SensorStatus s11;
        private SensorStatus s12;
        private SensorStatus s13;
        private SensorStatus s14;
        private SensorStatus s15;
        private SensorStatus s16;
        private System.Windows.Forms.Button SensorsOff;
        private System.Windows.Forms.Panel panelBaseDivider;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox PowerSource;
        private System.Windows.Forms.PictureBox ChargingState;
        /// <summary>
        /// Percent is set from the monitor's internal and external battery readings on each tick;
        /// the external one is hidden at 0.
        /// </summary>
        private TPMBatteryControl InternalBattery;
        private TPMBatteryControl ExternalBattery;
        private System.Windows.Forms.PictureBox pictureBoxInternalBattery;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBoxExternalBattery;
    }
}
