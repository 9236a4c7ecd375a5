/*
 * Loads settings from TPMSettings.xml in a per-user folder, falling back to defaults, and aligns
 * the chosen frequency set with the device default. It then pushes the settings to the device and
 * rewrites the file. The static tpm field must be set before the first Get call, because the
 * constructor and SaveSettings both use it. Get returns one shared instance built by the Nested
 * type initializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;


namespace TPMSupport
{
    public class WSSettingsManager
    {
        public WSSettings Settings;
        public static TPM tpm;
        byte status;

        class Nested
        {
            static internal readonly WSSettingsManager instance = new WSSettingsManager();
        }

        public static WSSettingsManager Get()
        {
            return Nested.instance;
        }

        public WSSettingsManager()
        {
            string settingsPath = GetSettingsBasePath() + "TPMSettings.xml";
            byte[] curFreqSet;

            try
            {
                // A missing file makes FileMode.Open throw, and that or any read or
                // deserialisation error falls to the catch and yields a default WSSettings.
                using (StreamReader reader = new StreamReader(new FileStream(settingsPath, FileMode.Open, FileAccess.Read)))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(WSSettings));
                    Settings = (WSSettings)serializer.Deserialize(reader);
                }
            }
            catch
            {
                Settings = new WSSettings();
            }

            // Simulated data is turned off at every load, whatever the file held.
            Settings.DGMSimulatedData = false;

            curFreqSet = tpm.GetDefaultFrequencySet();

            // Compares the first four bytes of six FREQ_SETS rows with the device default and
            // takes the first match. With no match the loaded value stays, with -1 replaced by 0
            // below.
            for (int x = 0; x < 6; x++)
            {
                if (WSSettings.FREQ_SETS[x, 0] == curFreqSet[0] &&
                    WSSettings.FREQ_SETS[x, 1] == curFreqSet[1] &&
                    WSSettings.FREQ_SETS[x, 2] == curFreqSet[2] &&
                    WSSettings.FREQ_SETS[x, 3] == curFreqSet[3])
                {
                    Settings.CurrentFrequencySet = x;
                    break;
                }
            }

            if (Settings.CurrentFrequencySet == -1)
                Settings.CurrentFrequencySet = 0; // Set a valid default.

            // With persist true the settings reach the device and the file is written, so the file
            // exists after the first successful load.
            SaveSettings(true);

            Base.ErrorConditionWarning.SetAudibleWarnings(Settings.AudibleWarnings);
        }

        private static string GetSettingsBasePath()
        {
            string path = Application.UserAppDataPath;
            if (path.Contains("EW4App"))
            {
                return path + System.IO.Path.DirectorySeparatorChar;
            }
            else
            {
                path = path.Substring(0, path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            path = path.Substring(0, path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            path = path.Substring(0, path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            path = path + System.IO.Path.DirectorySeparatorChar + "EW4App" + System.IO.Path.DirectorySeparatorChar + "EW4App" +
                System.IO.Path.DirectorySeparatorChar + "4.0.0.0" + System.IO.Path.DirectorySeparatorChar;
                Directory.CreateDirectory(path);
                return path;
            }
        }


        /// <summary>
        /// Sends gathering options and the frequency set to the device and reads its firmware
        /// version and serial back into Settings. Only when persist is true does it overwrite the
        /// XML file, which FileMode.Create truncates.
        /// </summary>
        public void SaveSettings(bool persist)
        {
            byte[] frequency = new byte[TPM.EMG_PER_SENSOR];
            string serialNumber, settingsPath;

            // Store simulated data mode.

            tpm.SetGatheringOptions(Settings.DGMSimulatedData, false, Settings.DGMRfTestMode, false);

            // Store frequency
            if (Settings.CustomFrequencySet == false)
            {
                for (int i = 0; i < TPM.EMG_PER_SENSOR; i++)
                {
                    frequency[i] = WSSettings.FREQ_SETS[Settings.CurrentFrequencySet, i];
                }
            }
            else
            {
                for (int i = 0; i < TPM.EMG_PER_SENSOR; i++)
                {
                    frequency[i] = Settings.CustomFreqs[i];
                }
            }

            tpm.SetFrequencySet(frequency);

            // Store firmware version.

            Settings.FirmwareVersion = tpm.GetFirmwareVersion();

            // serial

            Settings.SerialAddress = new byte[6];
            serialNumber = tpm.GetSerialNumber();
            // Hex digits from index 6 on give a number whose low three bytes go big-endian into
            // SerialAddress 0 to 2, so "1A2B3C" yields 0x1A, 0x2B, 0x3C, and bytes 3 to 5 stay 0.
            // A serial of fewer than 7 characters throws.
            uint lower = Convert.ToUInt32(serialNumber.Substring(6), 16);
            Settings.SerialAddress[2] = (byte)(lower & 0xFF);
            lower >>= 8;
            Settings.SerialAddress[1] = (byte)(lower & 0xFF);
            lower >>= 8;
            Settings.SerialAddress[0] = (byte)(lower & 0xFF);
            

            
            // Write settings file.

            settingsPath = GetSettingsBasePath() + "TPMSettings.xml";

            if (persist)
            {
                StreamWriter streamw = new StreamWriter(new FileStream(settingsPath, FileMode.Create, FileAccess.Write));
                XmlSerializer serializer = new XmlSerializer(typeof(WSSettings));
                serializer.Serialize(streamw, Settings);
                streamw.Close();
                streamw.Dispose();
            }
        }



    };

}
