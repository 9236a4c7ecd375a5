using System;

namespace TPMSupport
{
    /// <summary>
    /// The hub's wireless settings, kept in TPMSettings.xml by WSSettingsManager.
    /// </summary>
    [Serializable()]
    public class WSSettings
    {
        public bool DGMSimulatedData = false;
        public bool DGMRfTestMode = false;
        public bool CustomFrequencySet = false;
        /// <summary>
        /// Row of FREQ_SETS in use; -1 until one is chosen.
        /// </summary>
        public int CurrentFrequencySet = -1;
        public byte[] CustomFreqs = new byte[TPM.EMG_PER_SENSOR];
        public string FirmwareVersion = "";
        public byte[] SerialAddress = new byte[6];
        public bool AudibleWarnings = false;

        /// <summary>
        /// The six frequency sets, one radio channel for each of the EMG_PER_SENSOR channels.
        /// </summary>
        public static byte[,] FREQ_SETS = new byte[6, TPM.EMG_PER_SENSOR]
        {
            { 2, 26, 50, 74 },
            { 6, 30, 54, 78 },
            { 10, 34, 58, 82 },
            { 14, 38, 62, 86 },
            { 18, 42, 66, 90 },
            { 22, 46, 70, 94 }
        };
    }
}
