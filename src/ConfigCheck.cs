/*
 * Shows a modal grid of sensor slots and polls the TPM once a second, starting when the form is
 * shown. It closes itself with OK once every enabled slot holds a matching sensor with good
 * signal. AllSensorsPresent recolours each slot's SensorConnectControl and returns the overall
 * verdict. The user can also leave early with Continue Anyway (OK) or Cancel Test (Cancel).
 */
namespace TPMSupport
{
    using System.Windows.Forms;

    public partial class ConfigCheck : Form
    {

        private TPM tpm;

        public ConfigCheck(TPM tpm)
        {
            this.tpm = tpm;
            scc = new SensorConnectControl[TPM.SENSORS_PER_PAN];
            this.InitializeComponent();
            // Slot i is shown by control number i+1, so scc[0] is sensorConnectControl1, whose Tag
            // is "1".
            this.scc[0] = this.sensorConnectControl1;
            this.scc[1] = this.sensorConnectControl2;
            this.scc[2] = this.sensorConnectControl3;
            this.scc[3] = this.sensorConnectControl4;
            this.scc[4] = this.sensorConnectControl5;
            this.scc[5] = this.sensorConnectControl6;
            this.scc[6] = this.sensorConnectControl7;
            this.scc[7] = this.sensorConnectControl8;
            this.scc[8] = this.sensorConnectControl9;
            this.scc[9] = this.sensorConnectControl10;
            this.scc[10] = this.sensorConnectControl11;
            this.scc[11] = this.sensorConnectControl12;
            this.scc[12] = this.sensorConnectControl13;
            this.scc[13] = this.sensorConnectControl14;
            this.scc[14] = this.sensorConnectControl15;
            this.scc[15] = this.sensorConnectControl16;
        }

        /// <summary>
        /// A slot counts toward the result only if at least one of its four channelMask entries is
        /// set; disabled or uncovered slots show Off and never make the result false.
        /// </summary>
        public bool AllSensorsPresent()
        {
            bool sensorsPresent = true;
            for (int i = 0; i < TPM.SENSORS_PER_PAN; i++)
            {
                // Each slot owns four consecutive mask entries, so slot 1 reads indices 4 to 7; a
                // mask of length 8 covers slots 0 and 1, and from slot 2 on every slot is shown
                // Off.
                if (tpm.channelMask.Length / 4 <= i)
                    scc[i].DisplayState = SensorConnectControl.States.Off;
                else if (tpm.channelMask[i * 4] || tpm.channelMask[i * 4 + 1] || tpm.channelMask[i * 4 + 2] ||
                    tpm.channelMask[i * 4 + 3])
                {
                    if (tpm.GetSensorInfo(i) == null)
                    {
                        scc[i].DisplayState = SensorConnectControl.States.NoSensor;
                        sensorsPresent = false;
                    }
                    else
                    {
                        // if there is a sensor there, check its serial number against the sensor map
                        if (tpm.GetSensorInfo(i).Serial == tpm.GetSensorId(i) || tpm.GetSensorId(i) == 0)
                        {
                            // Reached when the paired serial equals the mapped id, or the map
                            // holds 0 for this slot; a different serial falls to the NoSensor
                            // branch below.
                            tpm.GetStatus(i, out Sensor sensor);

                            float signal = sensor.signal.Value;

                            // A signal of 70 or less counts as out of range, so 70 shows orange
                            // and 70.5 shows Connected.
                            if (signal <= 70)
                            {
                                scc[i].DisplayState = SensorConnectControl.States.OutOfRange;
                                sensorsPresent = false;
                            }
                            else
                                scc[i].DisplayState = SensorConnectControl.States.Connected;
                        }
                        else
                        {
                            scc[i].DisplayState = SensorConnectControl.States.NoSensor;
                            sensorsPresent = false;
                        }
                    }
                }
                else
                    scc[i].DisplayState = SensorConnectControl.States.Off;
            }
            return sensorsPresent;
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Stopping the timer before setting DialogResult keeps later ticks from polling again
            // while the form closes.
            if (AllSensorsPresent())
            {
                timer1.Enabled = false;
                DialogResult = DialogResult.OK;
            }
        }

        private void ConfigCheck_Shown(object sender, System.EventArgs e)
        {
            timer1.Enabled = true;
        }
    }
}
