namespace TPMSupport {
 using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Base;

    public class TpmMassStorage {
        /// <summary>
        /// The letter of the drive this volume maps to (e.g. D:\)
        /// </summary>
        public String DriveLetter;
        /// <summary>
        /// -1 means not yet counted.
        /// </summary>
        public int DataFileCount = -1;
        public int ProtocolWirelessFileCount = -1;
        bool mLocked = false;
        private DirectoryInfo mDataDirectory = null;
        private DirectoryInfo mProtocolWirelessDirectory = null;
        private DirectoryInfo mProtocolTetheredDirectory = null;
        private DirectoryInfo mSoundDirectory = null;

        public DirectoryInfo DataDirectory
        {
            get
            {
                // When the folder is unknown the getter asks the user; if the user cancels it
                // stays null and will ask again on the next read.
                if (mDataDirectory == null)
                    mDataDirectory = ManuallySelectDirectory("data", false);
                return mDataDirectory;
            }
            set { mDataDirectory = value; }
        }

        public DirectoryInfo ProtocolWirelessDirectory
        {
            get
            {
                if (mProtocolWirelessDirectory == null)
                    mProtocolWirelessDirectory = ManuallySelectDirectory("wireless protocol", false);
                return mProtocolWirelessDirectory;
            }
            set { mProtocolWirelessDirectory = value; }
        }

        public DirectoryInfo ProtocolTetheredDirectory
        {
            get
            {
                if (mProtocolTetheredDirectory == null)
                    mProtocolTetheredDirectory = ManuallySelectDirectory("tethered protocol", false);
                return mProtocolTetheredDirectory;
            }
            set { mProtocolTetheredDirectory = value; }
        }

        public DirectoryInfo SoundDirectory
        {
            get
            {
                if (mSoundDirectory == null)
                    mSoundDirectory = ManuallySelectDirectory("audio file", false);
                return mSoundDirectory;
            }
            set { mSoundDirectory = value; }
        }

        /// <summary>
        /// Where the app should expect to find the corresponding windows device. It would be better
        /// to track the windows volume itself, rather than its path name. For mass storage support we
        /// now track an integer volume handle.
        /// </summary>
        public IntPtr Handle;

        /// <summary>
        /// Moves onto the UI thread through the most recently opened form, so at least one form
        /// must be open, and the call blocks until the user answers.
        /// </summary>
        private DirectoryInfo ManuallySelectDirectory(string name, bool invoked) {

            if (!invoked) {
                DirectoryInfo di = null;
                Application.OpenForms[Application.OpenForms.Count - 1].Invoke(new MethodInvoker(() => {
                    di = ManuallySelectDirectory(name, true);
                }));
                return di;
            } else {
                // This method should only be invoked from the UI thread to prevent a deadlock
                Sysout.Get().DisplayUserMessage(EMessageSeverity.Warning, "TPM " + name + " directory not found");

                // Answering No, or cancelling the folder picker, returns null.
                DialogResult result = MessageBox.Show("There was a problem locating the " + name + " directory for the Trigno Personal Monitor.  Would you like to select it manually?", "TPM Directory Not Found", MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                    return null;
                using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog()) {
                    folderBrowser.Description = "Select " + name + " directory";
                    if (folderBrowser.ShowDialog() == DialogResult.OK) {
                        return new DirectoryInfo(folderBrowser.SelectedPath);
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// mLocked keeps repeated Lock or Unlock calls from reaching MassStorage again.
        /// </summary>
        public void Lock() {
            if (!mLocked) {
                MassStorage.LockVolume(this);
                mLocked = true;
            }
        }

        public void Unlock() {
            if (mLocked) {
                MassStorage.UnlockVolume(this);
                mLocked = false;
            }
        }
        /// <summary>
        /// Checks the mass storage's protocol directory to see if any file names existing in the 
        /// data directory are associated with the given protocol
        /// </summary>
        /// <param name="protocolName">the name of the protocol</param>
        /// <returns></returns>
        public bool ContainsDataForProtocol(string protocolName) {
            // Reading DataDirectory can show dialogs; if the user cancels it returns null and no
            // data is found.
            DirectoryInfo dataDirectory = DataDirectory;
            if (dataDirectory == null)
                return false;
            FileInfo[] files = dataDirectory.GetFiles();
            foreach (FileInfo file in files) {
                using (FileStream fs = File.OpenRead(file.FullName)) {
                    // A file must start with 0xFF followed by a length byte; the protocol name comes
                    // after 5 skipped bytes and takes the rest of that length.
                    if(fs.ReadByte() != 0xFF) //if this isn't the magic X byte, then we aren't reading a supported TPM file, move on
                    {
                        fs.Close();
                        continue;
                    }
                    int firstMetadataLength = fs.ReadByte();
                    // A length below 5 would give a negative buffer size, so such files are skipped.
                    if (firstMetadataLength < 5)
                    {
                        fs.Close();
                        continue;
                    }
                    byte[] protocolNameBuf = new byte[firstMetadataLength - 5];
                    for (int i = 0; i < 5; i++) fs.ReadByte();
                    fs.Read(protocolNameBuf, 0, firstMetadataLength - 5);
                    string filenameProtocol = Encoding.ASCII.GetString(protocolNameBuf);
                    // Only the text after the last '/' is compared, and the comparison is exact and
                    // case-sensitive.
                    filenameProtocol = filenameProtocol.Substring(filenameProtocol.LastIndexOf('/') + 1);
                    fs.Close();
                    if (protocolName.Equals(filenameProtocol)) return true;
                }
            }
            return false;
        }
    }
} // namespace TPMSupport
