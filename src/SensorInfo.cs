/*
 * Holds one sensor's type, serial, firmware and per-channel calibration; a new instance has type
 * TPM_NONE, zero serial and firmware, and gain 1 with offset 0 on each of TPM.EMG_PER_SENSOR
 * channels.
 */
using System;


namespace TPMSupport
{
    // Stores information about a connected sensor.
    public class SensorInfo
    {
        public byte     Type;
        public uint     Serial;
        public ushort   Firmware;
        public float[]  Gain = new float[TPM.EMG_PER_SENSOR];
        public short[]  Offset = new short[TPM.EMG_PER_SENSOR];
        public bool     Factory = false;

        public SensorInfo()
        {
            Type        = (byte)TPMBaseTypes.ETpmType.TPM_NONE;
            Serial      = 0;
            Firmware    = 0;
            for(int i = 0; i < TPM.EMG_PER_SENSOR; i++ )
            {
                Gain[i] = 1.0f;
                Offset[i] = 0;
            }
        }

    };

}
