using System;

namespace TPMSupport
{
    // Live state of one sensor slot, kept by the TPM from the hub's frames.
    public class Sensor
    {
        public int      SensorType = (int)TPMBaseTypes.ETpmType.TPM_NONE;
        public uint     sensorID = 0;
        public ushort   sensorFw = 0;
        /// <summary>
        /// Indexed by channel: the EMG channel is 0, and GetImuData reads channels 1 to 9.
        /// </summary>
        public float[]  gain = new float[10];
        public short[]  offset = new short[10];
        public bool     selfTestPassed = true;
        public float?   signal = 0;
        public float    batteryVoltage = 0;

        public Sensor()
        {
            for (int i = 0; i < gain.Length; i++)
                gain[i] = 1.0f;
        }
    };

}
