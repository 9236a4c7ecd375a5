/*
 * Shows a waiting dialog while TPM.PairSensor runs on a background thread started at Load, and
 * closes when that call returns: OK on success, Cancel on failure.
 */
namespace TPMSupport
{
    using System;
    using System.Threading;
    using System.Windows.Forms;

    public partial class PairingWait : System.Windows.Forms.Form
    {
        public TPM tpm;

        public byte sensorNumber;

        public uint  id = 0;

        public ushort fw = 0;

        public byte sensorType = (byte)TPMBaseTypes.ETpmType.TPM_NONE;

        public int number = -1;

        public WorkerDone wd;

        public PairingWait()
        {
            wd = new WorkerDone(WorkerDoneMethod);
            InitializeComponent();
        }

        public void WorkerDoneMethod(DialogResult result)
        {
            DialogResult = result;
        }

        private Thread commsThread;

        /// <summary>
        /// With ControlBox off and closing refused while DialogResult is None, only the worker's
        /// posted result closes the form.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.None)
                e.Cancel = true;

            base.OnClosing(e);
        }

        private void Abort_Click(object sender, EventArgs e)
        {
            // Only asks the TPM to stop; the form stays open until PairSensor returns on the
            // worker.
            tpm.PairSensorAbort();
        }

        private void PairingWait_Load(object sender, EventArgs e)
        {
            // sensorNumber is zero-based, so 0 is shown as Sensor 1.
            labelSensorNumber.Text = "Sensor " + (sensorNumber + 1).ToString();
            commsThread = new Thread(new ThreadStart(commsWorker));
            commsThread.IsBackground = true;
            commsThread.Start();
        }

        public delegate void WorkerDone(DialogResult result);

        private void commsWorker()
        {
            if (tpm.PairSensor(sensorNumber, out id, out fw, out sensorType))
            {
                // Invoke runs WorkerDoneMethod on the UI thread, where DialogResult must be set;
                // id, fw and sensorType are already filled for the caller to read.
                Invoke(wd, DialogResult.OK);
            }
            else
                Invoke(wd, DialogResult.Cancel);
        }
    }
}
