/*
 * Drives sensor pairing through StatusControl against a HubDevice, with Dialogs clicking through
 * the pairing windows. Each test gets a new hub, a TPM over it and application data in a new
 * temporary folder, so flash and the calibration cache start empty. Tile numbers are 1-based, so
 * PairSensor(1) fills slot 0. Results are read from the TPM's sensorInfo, the hub's flash records
 * and SmartCache.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Stubs;
using TPMSupport;
using Xunit;

public class PairingTests
{
    readonly HubDevice hub = new HubDevice();
    readonly TPM tpm;
    readonly StatusControl sc = new StatusControl();

    public PairingTests()
    {
        // Redirected before the TPM is built, so anything it keeps under application data lands in
        // the empty folder.
        Hub.UseTempAppData();
        tpm = new TPM(hub);
        sc.tpm = tpm;
    }

    /// <summary>
    /// A factory code: serial and four (gain, offset) pairs, in two halves that each end in the XOR
    /// of their bytes.
    /// </summary>
    static string FactoryCode(uint serial, float gain, byte check = 0, int pairs = 4)
    {
        // With four pairs the data is 4 + 4 × 6 = 28 bytes, so each half is 14 bytes and the code
        // is 30 bytes: first half, its XOR, second half, its XOR. A nonzero check spoils the
        // second checksum.
        MemoryStream ms = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(ms);
        bw.Write(serial);
        for (int i = 0; i < pairs; i++)
        {
            // Gains run gain, gain + 1, … and offsets run -2, -1, 0, 1, the values asserted after
            // a successful entry.
            bw.Write(gain + i);
            bw.Write((short)(i - 2));
        }
        byte[] data = ms.ToArray();
        int half = data.Length / 2;
        byte[] code = new byte[data.Length + 2];
        Array.Copy(data, 0, code, 0, half);
        Array.Copy(data, half, code, half + 1, half);
        code[half] = data.Take(half).Aggregate((a, b) => (byte)(a ^ b));
        code[code.Length - 1] = (byte)(data.Skip(half).Aggregate((a, b) => (byte)(a ^ b)) ^ check);
        // Written as space-separated uppercase hex pairs, the form typed into the dialog.
        return BitConverter.ToString(code).Replace("-", " ");
    }

    [Fact]
    public void PairingATileStoresTheSensorInTheHub()
    {
        hub.InReach.Add(Hub.Sensor(1201, signal: 92));
        using (new Dialogs().Click("PairComplete", "Default"))
            sc.PairSensor(1);

        Assert.Equal(1201u, tpm.sensorInfo[0].Serial);
        Assert.Equal(0x3008, tpm.sensorInfo[0].Firmware);
        Assert.Equal(1201u, Hub.FlashSerial(hub, 0));
        // Pairing returns the TPM to monitor mode.
        Assert.True(tpm.InMonitorMode());
        sc.Start();
        // Once polling runs, signal 92 shows as bar 1 with LED colour 0.
        Hub.Until(() => sc.SensorStatus[0].SignalBar == 1 && sc.SensorStatus[0].LedColor == 0, 3000);
        sc.Stop();
    }

    [Fact]
    public void AbortAndNewerFirmwarePairNothing()
    {
        // Firmware 30-10, newer than the 30-08 used elsewhere.
        hub.InReach.Add(Hub.Sensor(1305, fwLow: 10));
        using (new Dialogs().Click("PairingWait", "Abort"))
            sc.PairSensor(1);
        Assert.Null(hub.Slots[0]);
        Assert.Equal(0u, tpm.sensorInfo[0].Serial);
        Assert.True(tpm.InMonitorMode());

        string link = null;
        using (new Dialogs().Then("PairOutOfDate", f => link = Hub.Find<LinkLabel>(f, "linkLabel1").Text).Click("PairOutOfDate", "Default"))
            sc.PairSensor(1);
        Assert.Equal("http://data.vendor.example", link);
        Assert.Equal(0u, tpm.sensorInfo[0].Serial);
        Assert.Equal(0u, Hub.FlashSerial(hub, 0));
        Assert.Equal(1305u, tpm.GetSensorId(0));
        Assert.True(tpm.InMonitorMode());
    }

    [Fact]
    public void FactoryCodeIsCheckedAndWrittenToCacheAndFlash()
    {
        hub.InReach.Add(Hub.Sensor(1201));
        // A sensor cached with a factory calibration offers a new code.
        SensorInfo cached = new SensorInfo { Serial = 1201, Type = 2, Firmware = 0x3008 };
        cached.Gain[0] = 1.25f;
        SmartCache cache = new SmartCache();
        cache.Add(cached, true);
        cache.SaveTable();

        // Three attempts: a spoiled checksum and a valid code for another serial are each refused
        // with a message, and then a valid code is accepted.
        Dialogs dialogs = new Dialogs()
            .FactoryCode(FactoryCode(1201, 2.5f, check: 1)).Message()
            .FactoryCode(FactoryCode(999, 2.5f)).Message()
            .FactoryCode(FactoryCode(1201, 2.5f));
        using (dialogs)
            sc.PairSensor(1);

        Assert.Equal(new[] { "You have entered and invalid code.",
            "The serial number for this factory code does not match the sensor you have paired." }, dialogs.Messages);
        // The accepted code replaces the cached gains and offsets.
        SensorInfo found = new SmartCache().Find(1201);
        Assert.Equal(new[] { 2.5f, 3.5f, 4.5f, 5.5f }, found.Gain);
        Assert.Equal(new short[] { -2, -1, 0, 1 }, found.Offset);
        // The first gain also lands in the slot's flash record at offset 7, after serial (0–3),
        // firmware (4–5) and type (6).
        Assert.Equal(2.5f, BitConverter.ToSingle(hub.Flash[0], 7));
        Sensor s;
        // The new calibration also reaches the live sensor status.
        tpm.GetStatus(0, out s);
        Assert.Equal(3.5f, s.gain[1]);
        Assert.Equal(-1, s.offset[1]);

        // A code too short for four pairs changes nothing; the user keeps the found calibration.
        dialogs = new Dialogs().FactoryCode(FactoryCode(1201, 7.5f, pairs: 2)).Message().Click("PairComplete", "Default");
        using (dialogs)
            sc.PairSensor(1);
        Assert.Equal("You have entered and invalid code.", dialogs.Messages.Single());
        Assert.Equal(new[] { 2.5f, 3.5f, 4.5f, 5.5f }, new SmartCache().Find(1201).Gain);
        Assert.Equal(2.5f, BitConverter.ToSingle(hub.Flash[0], 7));
    }

    [Fact]
    public void PairingASensorFromAnotherSlotClearsThatSlot()
    {
        hub.InReach.Add(Hub.Sensor(1201));
        using (new Dialogs().Click("PairComplete", "Default"))
            sc.PairSensor(1);
        // The same sensor paired again from tile 3, slot 2.
        using (new Dialogs().Click("PairComplete", "Default"))
            sc.PairSensor(3);

        // Slot 0 is emptied in sensorInfo, flash and the hub, and slot 1 is untouched.
        Assert.Equal(new uint[] { 0, 0, 1201 }, tpm.sensorInfo.Take(3).Select(si => si.Serial));
        Assert.Equal(0u, Hub.FlashSerial(hub, 0));
        Assert.Equal(1201u, Hub.FlashSerial(hub, 2));
        Assert.Null(hub.Slots[0]);
        Assert.Null(tpm.GetSensorInfo(0));
    }
}
