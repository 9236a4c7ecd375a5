// The host application's part, and no more: a TPM on the hub stand-in with three sensors in
// reach, the wireless settings, the configuration check for slots 1 and 2, then the status window.
using System;
using System.Windows.Forms;
using Stubs;
using TPMSupport;

static class Program
{
    [STAThread]
    static void Main()
    {
        HubDevice hub = new HubDevice();
        hub.InReach.Add(new HubDevice.StandInSensor { Serial = 1201, FirmwareHigh = 30, FirmwareLow = 8, Type = 2, Signal = 92, BatteryVolts = 4.0 });
        hub.InReach.Add(new HubDevice.StandInSensor { Serial = 1202, FirmwareHigh = 30, FirmwareLow = 8, Type = 3, Signal = 65, BatteryVolts = 3.7 });
        // Firmware 30.10 is newer than 30.08, so pairing it shows PairOutOfDate.
        hub.InReach.Add(new HubDevice.StandInSensor { Serial = 1305, FirmwareHigh = 30, FirmwareLow = 10, Type = 2, Signal = 97, BatteryVolts = 4.1 });

        TPM tpm = new TPM(hub);
        WSSettingsManager.tpm = tpm;
        WSSettingsManager.Get();

        tpm.channelMask[0] = true;      // slot 1
        tpm.channelMask[4] = true;      // slot 2
        new ConfigCheck(tpm).ShowDialog();

        Status status = new Status(tpm);
        status.WindowState = FormWindowState.Normal;
        Application.Run(status);
    }
}
